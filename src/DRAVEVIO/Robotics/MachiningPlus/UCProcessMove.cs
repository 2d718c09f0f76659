/*
 * Holds the operation this panel loads into its inputs when built and writes back to when OK is
 * clicked.
 */
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.Process.App;


namespace DRAVEVIO.Robotics.MachiningPlus
{
    public partial class UCProcessMove
    {
        /// <summary>
        /// The constructor sets this before Init reads it. Preview edits a clone, so only OK
        /// changes this operation.
        /// </summary>
        private CAMOperation _localOpr = null; 

    }
}
