// Stand-in for the host's tool bar in a tool window and the command bar controls it holds
// (DRAVEVIO.Robotics.RobotStudio.Environment): a combo box, a header and a separator as plain
// objects; setting a combo box's selection raises SelectionChanged. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public class CommandBarComboBoxItem
    {
        public string Text { get; private set; }

        public CommandBarComboBoxItem(string text) { Text = text; }
    }

    public class CommandBarComboBox : CommandBarControl
    {
        private readonly List<CommandBarComboBoxItem> _items = new List<CommandBarComboBoxItem>();
        private int _selectedIndex = -1;

        public int Width { get; set; }

        public IList<CommandBarComboBoxItem> Items { get { return _items; } }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectionChanged;

        public CommandBarComboBox(string id) : base(id, id) { }
    }

    /// <summary>A caption between the controls of a bar.</summary>
    public class CommandBarHeader : CommandBarControl
    {
        public CommandBarHeader(string caption) : base(null, caption) { }
    }

    public class CommandBarSeparator : CommandBarControl
    {
        public CommandBarSeparator() : base(null, null) { }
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
