using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.AutoTest;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Creates a program group in the program view, or edits one: its name and whether the robot
    /// starts and ends at the program's home position. Edits go to a clone; OK copies them back.
    /// </summary>
    public class UIProgramGroup : UserControl, IToolWindowCtrl
    {
        private CAMProgramGroup _localProg;
        private CAMProgramGroup _targetProg;
        private Label m_lblName;
        private TextBox m_name;
        private CheckBox m_chkHome;
        private Button m_btnOK;
        private Button m_btnCancel;

        public UIProgramGroup(CAMProgramGroup prog)
        {
            InitializeComponent();
            m_lblName.Text = AppResources.Name;
            m_chkHome.Text = AppResources.HomePosition;
            m_btnOK.Text = AppResources.OK;
            m_btnCancel.Text = AppResources.Cancel;

            if (prog != null)
            {
                _localProg = prog.Clone() as CAMProgramGroup;
            }
            else
            {
                _localProg = OperationHelper.CreateProgram("Program");
            }
            // As in UICAMWorkobject, the working copy stays out of its parent's children until OK.
            _localProg.Parent.Children.Remove(_localProg);
            // A null target means a new program is being created.
            _targetProg = prog;

            m_name.Text = _localProg.Name;
            m_chkHome.Checked = _localProg.enableHome;
            UIHelper.EnableRibbonAndTree(false);
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            // Hiding the window by any means counts as cancel.
            m_btnCancel_Click(this, EventArgs.Empty);
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
        }

        /// <summary>
        /// The name must be given and used by no other machining object. A new program gets a tree
        /// node, a recorded test action and an undo entry.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            string name = m_name.Text.Trim();
            // An edit that keeps the target's own name, even with different case such as "Prog1"
            // to "PROG1", skips the uniqueness check, since the target itself already holds that
            // name.
            bool ownName = _targetProg != null && string.Equals(name, _targetProg.Name, StringComparison.OrdinalIgnoreCase);
            if (name.Length == 0 || (!ownName && !SyntaxChecker.IsUniqueCAMName(name)))
            {
                MessageBox.Show(AppResources.UseValidName);
                return;
            }
            _localProg.Name = name;
            _localProg.enableHome = m_chkHome.Checked;
            if (_targetProg == null)
            {
                _localProg.Parent.Children.Add(_localProg);
                NodeProgramGroup node = new NodeProgramGroup(_localProg, NodeSuffixType.ShowSolvability);
                ONT.Instance.ProgramView.Model.Nodes.Add(node);
                TestContext.Instance.Record(new CreateProgramAction(node));
                MainClass.UndoContext.AddChange(new CreateGroupChange("Create Program: " + name, node));
            }
            else
            {
                _targetProg.Name = _localProg.Name;
                _targetProg.enableHome = _localProg.enableHome;
                // The target already holds the new values and keeps its own tree node, so the
                // working copy is only detached here.
                _localProg.Parent = null;
                NodeCAM node = ONT.Instance.ProgramView.FindNodeByObject(_targetProg);
                if (node != null)
                {
                    node.Update();
                }
            }
            Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            if (_targetProg == null)
            {
                // Only a newly created program is deleted. When editing, the real program was
                // never changed, so there is nothing to undo.
                _localProg.Delete();
            }
            Close();
        }

        private void Close()
        {
            UIHelper.EnableRibbonAndTree(true);
            // The window is found by the create-program button ID for both creating and editing.
            UIEnvironment.Windows.Remove(ToolWindowManager.SearchToolWindow(RibbonMenu.BTN_CREATE_PROGRAM));
        }

        private void InitializeComponent()
        {
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_name = new System.Windows.Forms.TextBox();
            this.m_chkHome = new System.Windows.Forms.CheckBox();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lblName
            // 
            this.m_lblName.Location = new System.Drawing.Point(6, 12);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(60, 20);
            // 
            // m_name
            // 
            this.m_name.Location = new System.Drawing.Point(70, 9);
            this.m_name.Name = "m_name";
            this.m_name.Size = new System.Drawing.Size(160, 20);
            this.m_name.TabIndex = 0;
            // 
            // m_chkHome
            // 
            this.m_chkHome.Location = new System.Drawing.Point(6, 38);
            this.m_chkHome.Name = "m_chkHome";
            this.m_chkHome.Size = new System.Drawing.Size(224, 20);
            this.m_chkHome.TabIndex = 1;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Location = new System.Drawing.Point(74, 68);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Location = new System.Drawing.Point(155, 68);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 3;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // UIProgramGroup
            // 
            this.Controls.Add(this.m_lblName);
            this.Controls.Add(this.m_name);
            this.Controls.Add(this.m_chkHome);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Name = "UIProgramGroup";
            this.Size = new System.Drawing.Size(240, 100);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
