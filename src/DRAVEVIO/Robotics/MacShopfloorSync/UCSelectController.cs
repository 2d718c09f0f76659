using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Process.App;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MacShopfloorSync
{
    /// <summary>
    /// Controller choice dialog: lists the controllers that discovery finds; SelectedSystemId is
    /// the system id of the one chosen when OK was pressed.
    /// </summary>
    public class UCSelectController : Form
    {
        private IContainer components;

        private ListView listView1;

        private ColumnHeader columnName;

        private ColumnHeader columnSystemName;

        private Button OK;

        private Button Cancel;

        public UCSelectController()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The chosen controller's system id; empty until OK is pressed on a selected controller.
        /// </summary>
        public string SelectedSystemId { get; private set; } = string.Empty;

        /// <summary>
        /// Fills the list with the controllers that a scan finds.
        /// </summary>
        public void InitialControllerList()
        {
            NetworkScanner scanner = new NetworkScanner();
            scanner.Scan();
            this.listView1.Items.Clear();
            foreach (ControllerInfo info in scanner.Controllers)
            {
                // Values in column order: Name, then SystemName.
                ListViewItem item = new ListViewItem(new[] { info.Name, info.SystemName });
                // ok_Click reads the SystemId back from this ControllerInfo.
                item.Tag = info;
                this.listView1.Items.Add(item);
            }
            if (this.listView1.Items.Count > 0)
            {
                // Preselects the first controller so that OK alone picks it. With none found, OK
                // does nothing and only Cancel closes the dialog.
                this.listView1.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Also wired to a double-click on the list.
        /// </summary>
        private void ok_Click(object sender, System.EventArgs e)
        {
            // Without a selection the dialog stays open.
            if (this.listView1.SelectedItems.Count == 0)
            {
                return;
            }
            // MultiSelect is off, so SelectedItems holds at most one item.
            SelectedSystemId = ((ControllerInfo)this.listView1.SelectedItems[0].Tag).SystemId.ToString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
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
            this.listView1 = new ListView();
            this.columnName = new ColumnHeader();
            this.columnSystemName = new ColumnHeader();
            this.OK = new Button();
            this.Cancel = new Button();
            this.SuspendLayout();

            // listView1
            this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.columnName, this.columnSystemName });
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(6, 6);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(450, 220);
            this.listView1.TabIndex = 0;
            this.listView1.View = View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.ok_Click);

            // columnName
            this.columnName.Text = Resources.Name;
            this.columnName.Width = 220;

            // columnSystemName
            this.columnSystemName.Text = Resources.SystemName;
            this.columnSystemName.Width = 220;

            // OK
            this.OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OK.Location = new Point(260, 236);
            this.OK.Name = "OK";
            this.OK.Size = new Size(93, 34);
            this.OK.TabIndex = 1;
            this.OK.Text = Resources.OK;
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.ok_Click);

            // Cancel
            this.Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Cancel.Location = new Point(375, 236);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new Size(81, 34);
            this.Cancel.TabIndex = 2;
            this.Cancel.Text = Resources.Cancel;
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.cancel_Click);

            // UCSelectController
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(462, 278);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "UCSelectController";
            this.Text = Resources.SelectController;
            this.ResumeLayout(false);
        }
    }
}
