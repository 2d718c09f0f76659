// Stand-in for the host's ribbon combo boxes, separators and control layouts
// (DRAVEVIO.Robotics.RobotStudio.Environment): a combo box keeps its items and the chosen one and
// raises SelectionChanged when the choice changes.
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public enum RibbonControlLayout
    {
        Large,
        Small
    }

    public class CommandBarComboBoxItem
    {
        public string Text { get; set; }

        public CommandBarComboBoxItem(string text) { Text = text; }

        public override string ToString() { return Text; }
    }

    public class CommandBarComboBox : CommandBarControl
    {
        private readonly List<CommandBarComboBoxItem> _items = new List<CommandBarComboBoxItem>();
        private int _selectedIndex = -1;

        public int Width { get; set; }
        public IList<CommandBarComboBoxItem> Items { get { return _items; } }

        public event EventHandler SelectionChanged;

        public CommandBarComboBox(string id) : base(id, id) { }

        /// <summary>The chosen item's index, -1 for none; choosing another raises SelectionChanged.</summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (value < -1 || value >= _items.Count)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                if (_selectedIndex != value)
                {
                    _selectedIndex = value;
                    SelectionChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }

    public class CommandBarSeparator : CommandBarControl
    {
        public CommandBarSeparator() : base("Separator", "") { }
    }
}
