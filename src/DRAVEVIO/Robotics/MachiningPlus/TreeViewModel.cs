/*
 * Declares TreeViewModel, a subclass of the Aga.Controls TreeModel that adds and overrides
 * nothing, so it behaves exactly like the base tree model.
 */
using Aga.Controls;
using Aga.Controls.Tree;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Simulation;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.Math;
using Microsoft.Win32;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class TreeViewModel : TreeModel
    {
        /// <summary>
        /// The empty body leaves all setup to TreeModel's parameterless constructor, which runs
        /// implicitly first.
        /// </summary>
        public TreeViewModel()
        {
        }

    }
}
