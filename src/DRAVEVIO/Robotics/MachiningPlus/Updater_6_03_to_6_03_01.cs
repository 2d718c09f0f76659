/*
 * Moves a 6.03 setup to 6.03.01 by setting the target module name of the user-defined export
 * attributes, in the setup's RAPID generator, to the ExportUserDefinedAtts constant; it always
 * reports success.
 */
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class Updater_6_03_to_6_03_01 : Updater
    {
        public Updater_6_03_to_6_03_01() :
            base("6.03", "6.03.01")
        {
        }
        public override bool Update()
        {
            CAMSetup.Instance.RapidGenerator._ExportSettings.exportUserDefinedAtts.TargetModuleName = ExportUserDefinedAtts.TARGETMODULENAME;
            return true;
        }
    }


}
