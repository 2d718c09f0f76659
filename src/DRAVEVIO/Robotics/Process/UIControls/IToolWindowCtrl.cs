using DRAVEVIO.Robotics.RobotStudio.Environment;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    /// <summary>
    /// 
    /// Specifies states and behaviors of tool window to be contained in the user control.
    /// </summary>
    public interface IToolWindowCtrl
    {
        /// <summary>
        /// 
        /// Specifies how to set contained user control before showing as a tool window.
        /// </summary>
        /// <param name="tw">Tool window to be specified states and behaviors of tool window.</param>
        void BeforeShowToolWindow(ToolWindow tw);
        /// <summary>
        /// 
        /// Specifies how to set contained user control ater showing as a tool window.
        /// </summary>
        /// <param name="tw">Tool window to be specified states and behaviors of tool window.</param>
        void AfterHideToolWindow(ToolWindow tw);
    }
}
