/*
 * Assigns one speed setting to a group of robot instruction nodes from a tool window. SetSpeedList
 * fills the combo with speed names in list order, and Apply uses the combo's selected index to
 * pick the matching Speedinfo for every node, then raises DidUpdate.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;

#endregion

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public partial class UCSetSpeed : UserControl, IToolWindowCtrl
    {
        private ToolWindow _toolWindow;
        private List<RobotInstructionNode> _nodes;
        private List<Speedinfo> _speedList;

        public UCSetSpeed()
        {
            InitializeComponent();
            label1.Text = App.Resources.SpeedInfo;
            _applyButton.Text = App.Resources.Apply;
            _closeButton.Text = App.Resources.Close;
        }

        public void SetSpeedList(List<Speedinfo> speedList)
        {
            _speedList = speedList;
            _comboBox.Items.AddRange(_speedList.Select(item => item.Name).ToArray());
        }

        public List<RobotInstructionNode> Nodes
        {
            get { return _nodes; }
            set
            {
                _nodes = value;
                // Caption and preselection update only once the tool window is known, so
                // BeforeShowToolWindow must run before Nodes is set for them to appear.
                if (_toolWindow != null)
                {
                    int c = _nodes.Count;
                    if (c > 0)
                    {
                        if (c == 1)
                            _toolWindow.Caption = String.Format("{0}: {1}", CAPTION, _nodes[0].Name);
                        else
                            _toolWindow.Caption = String.Format("{0}: {1}", CAPTION, "Multiple");
                        
                        // Preselects the first node's speed by matching its name against the combo
                        // items.
                        _comboBox.Text = _nodes[0].SpeedInfo.Name;
                    }
                }
            }
        }

        public static string CAPTION = App.Resources.MenuSetSpeed;
        public const string ID = "SetSpeed";

        public Action DidUpdate
        {
            get;
            set;
        }

        private void _applyButton_Click(object sender, EventArgs e)
        {
            if (_comboBox.SelectedIndex < 0)
                return;

            foreach (var node in Nodes)
            {
                // The combo index lines up with _speedList because SetSpeedList added the names in
                // the list's order.
                node.SpeedInfo = _speedList[_comboBox.SelectedIndex];
            }
            
            if (DidUpdate != null)
                DidUpdate();
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            // Closes the window found through ID rather than the stored _toolWindow.
            var tw = ToolWindowManager.SearchToolWindow(ID);
            if (tw != null)
                tw.Close();
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {            
            _toolWindow = tw;
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            UIEnvironment.Windows.Remove(tw);
        }
    }
}
