using System.Linq;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Updates Machining+ setup created in MA 6.02 to work in MA 6.02.SP1.
    /// </summary>
    public class Updater_6_02_to_6_02_01 : Updater
    {
        /// <summary>
        /// Constructor with from and to versions
        /// </summary>
        public Updater_6_02_to_6_02_01() :
            base("6.02", "6.02.01")
        {
        }

        /// <summary>
        /// Update from version 6.02 to version 6.02.SP1
        /// </summary>
        /// <returns>Always returns true</returns>
        public override bool Update()
        {
            // Every positive approach and departing value is raised by one; zero or negative
            // values are left unchanged.
            CAMOperation[] oprs = ((CAMGroup)CAMSetup.Instance.GeomRoot).GetAllOperations();
            foreach (CAMOperation opr in oprs)
            {
                if (opr.Approach > 0)
                {
                    // For example, an approach of 3 becomes 4. Running this updater a second time
                    // would add one again.
                    opr.Approach = opr.Approach + 1;
                }
                if (opr.Departing > 0)
                {
                    opr.Departing = opr.Departing + 1;
                }
            }
            return true;
        }
    }
}
