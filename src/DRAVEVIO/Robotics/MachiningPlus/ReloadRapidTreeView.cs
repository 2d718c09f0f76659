using System;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// The RAPID reload view of ReloadRapidForm: the controllers of the station with their tasks,
    /// modules and routines (MppTreeModel, read by RapidReader when the view is loaded), each with a
    /// check box; Close raises CloseEvent.
    /// </summary>
    public class ReloadRapidTreeView : UserControl
    {
        private TreeViewAdv m_tree;
        private NodeCheckBox m_nodeCheck;
        private NodeTextBox m_nodeText;
        private Button m_btnClose;

        public event EventHandler CloseEvent;

        public ReloadRapidTreeView()
        {
            InitializeComponent();
            m_btnClose.Text = AppResources.Close;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Controllers are read here rather than in the constructor, so creating the control
            // reads nothing; the model is set before base.OnLoad so Load handlers already see a
            // filled tree.
            m_tree.Model = new MppTreeModel(new RapidReader().GetInfoFromControllers());
            base.OnLoad(e);
        }

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            // With no subscribers the event is null, and invoking it would throw.
            if (CloseEvent != null)
            {
                CloseEvent(this, e);
            }
        }

        private void InitializeComponent()
        {
            this.m_tree = new Aga.Controls.Tree.TreeViewAdv();
            this.m_nodeCheck = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
            this.m_nodeText = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.m_btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.m_nodeCheck.DataPropertyName = "IsChecked";
            this.m_nodeCheck.EditEnabled = true;
            this.m_nodeText.DataPropertyName = "Text";
            this.m_tree.NodeControls.Add(this.m_nodeCheck);
            this.m_tree.NodeControls.Add(this.m_nodeText);
            this.m_tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tree.Name = "m_tree";
            this.m_btnClose.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            this.Controls.Add(this.m_tree);
            this.Controls.Add(this.m_btnClose);
            this.Name = "ReloadRapidTreeView";
            this.ResumeLayout(false);
        }
    }
}
