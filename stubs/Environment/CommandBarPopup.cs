// Stand-in for the host's context menu (DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarPopup):
// its buttons as plain objects; Show opens them as a WinForms context menu whose items execute them.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public class CommandBarPopup : CommandBarControl
    {
        private readonly List<CommandBarControl> _controls = new List<CommandBarControl>();

        public CommandBarPopupEnableMode Enabled { get; set; }
        public IList<CommandBarControl> Controls { get { return _controls; } }

        public CommandBarPopup(string id, string caption) : base(id, caption) { }

        /// <summary>Shows the popup at a screen point.</summary>
        public void Show(int x, int y)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (CommandBarControl control in _controls)
            {
                CommandBarButton button = control as CommandBarButton;
                if (button != null)
                {
                    menu.Items.Add(button.Caption, button.Image, (s, e) => button.Execute());
                }
            }
            menu.Show(new System.Drawing.Point(x, y));
        }
    }
}
