/*
 * Modal dialog that shows a ProcessData as a check-box tree and hands back the filtered copy. The
 * constructor wraps the data in a FilterTreeModel and expands every node, and the check column is
 * bound to each node's IsChecked. Clicking OK asks the model for the selection and stores it
 * before closing, so GetSelectedData returns null unless the dialog ended through OK.
 */
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MacShopfloorSync
{
    public class UCFilter : Form
    {
        private ProcessData _data;

        private IContainer components;

        private TreeViewAdv treeViewAdv1;

        private TreeColumn treeColumn1;

        private TreeColumn treeColumn2;

        private NodeTextBox nodeTextBox1;

        private NodeCheckBox nodeCheckBox1;

        private Button OK;

        private Button Cancel;

        private GroupBox groupBox1;

        public UCFilter(ProcessData data)
        {
            this.InitializeComponent();
            this.treeViewAdv1.resizeScrollBarPostion(this.groupBox1);
            this.treeViewAdv1.Model = new FilterTreeModel(data);
            this.treeViewAdv1.ExpandAll();
        }

        private void ok_Click(object sender, System.EventArgs e)
        {
            // The selection is taken at click time, while the model still holds the user's ticks.
            _data = (this.treeViewAdv1.Model as FilterTreeModel).GetSelectedData();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public ProcessData GetSelectedData()
        {
            return _data;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.OK = new Button();
            this.Cancel = new Button();
            this.groupBox1 = new GroupBox();
            this.treeViewAdv1 = new TreeViewAdv();
            this.treeColumn1 = new TreeColumn();
            this.treeColumn2 = new TreeColumn();
            this.nodeTextBox1 = new NodeTextBox();
            this.nodeCheckBox1 = new NodeCheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();

            // OK
            this.OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.OK.Location = new Point(260, 426);
            this.OK.Name = "OK";
            this.OK.Size = new Size(93, 34);
            this.OK.TabIndex = 1;
            this.OK.Text = Resources.OK;
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.ok_Click);

            // Cancel
            this.Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Cancel.Location = new Point(375, 425);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new Size(81, 34);
            this.Cancel.TabIndex = 2;
            this.Cancel.Text = Resources.Cancel;
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.cancel_Click);

            // groupBox1
            this.groupBox1.Controls.Add(this.treeViewAdv1);
            this.groupBox1.Controls.Add(this.Cancel);
            this.groupBox1.Controls.Add(this.OK);
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(483, 488);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;

            // treeViewAdv1
            this.treeViewAdv1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.treeViewAdv1.BackColor = SystemColors.Window;
            this.treeViewAdv1.Columns.Add(this.treeColumn1);
            this.treeViewAdv1.Columns.Add(this.treeColumn2);
            this.treeViewAdv1.DefaultToolTipProvider = null;
            this.treeViewAdv1.DragDropMarkColor = Color.Black;
            this.treeViewAdv1.FullRowSelect = true;
            this.treeViewAdv1.LineColor = SystemColors.ControlDark;
            this.treeViewAdv1.Location = new Point(6, 21);
            this.treeViewAdv1.Model = null;
            this.treeViewAdv1.Name = "treeViewAdv1";
            this.treeViewAdv1.NodeControls.Add(this.nodeTextBox1);
            this.treeViewAdv1.NodeControls.Add(this.nodeCheckBox1);
            this.treeViewAdv1.SelectedNode = null;
            this.treeViewAdv1.Size = new Size(450, 389);
            this.treeViewAdv1.TabIndex = 0;
            this.treeViewAdv1.Text = "treeViewAdv1";
            this.treeViewAdv1.UseColumns = true;

            // treeColumn1
            this.treeColumn1.Header = Resources.Name;
            this.treeColumn1.SortOrder = SortOrder.None;
            this.treeColumn1.TextAlign = HorizontalAlignment.Center;
            this.treeColumn1.TooltipText = null;
            this.treeColumn1.Width = 300;

            // treeColumn2
            this.treeColumn2.Header = Resources.Sync;
            this.treeColumn2.SortOrder = SortOrder.None;
            this.treeColumn2.TextAlign = HorizontalAlignment.Center;
            this.treeColumn2.TooltipText = null;

            // nodeTextBox1
            this.nodeTextBox1.DataPropertyName = "Text";
            this.nodeTextBox1.IncrementalSearchEnabled = true;
            this.nodeTextBox1.LeftMargin = 3;
            this.nodeTextBox1.ParentColumn = this.treeColumn1;
            this.nodeTextBox1.Trimming = StringTrimming.EllipsisCharacter;
            this.nodeTextBox1.UseCompatibleTextRendering = true;

            // nodeCheckBox1
            this.nodeCheckBox1.DataPropertyName = "IsChecked";
            this.nodeCheckBox1.EditEnabled = true;
            this.nodeCheckBox1.LeftMargin = 15;
            this.nodeCheckBox1.ParentColumn = this.treeColumn2;

            // UCFilter
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(489, 485);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "UCFilter";
            this.Text = Resources.SynctoHMI;
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
