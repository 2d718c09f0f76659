// Stand-in for the host's tool bar in a tool window and the command bar controls it holds
// (DRAVEVIO.Robotics.RobotStudio.Environment): a header as a plain object (the combo box and the
// separator are in CommandBarComboBox.cs). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    /// <summary>A caption between the controls of a bar.</summary>
    public class CommandBarHeader : CommandBarControl
    {
        public CommandBarHeader(string caption) : base(null, caption) { }
    }

    /// <summary>The controls of a tool bar.</summary>
    public class CommandBar
    {
        private readonly List<CommandBarControl> _controls = new List<CommandBarControl>();

        public List<CommandBarControl> Controls { get { return _controls; } }
    }

    /// <summary>A tool bar at the top of a tool window.</summary>
    public class ToolBarControl : Control
    {
        private readonly CommandBar _commandBar = new CommandBar();

        public CommandBar CommandBar { get { return _commandBar; } }
    }
}
