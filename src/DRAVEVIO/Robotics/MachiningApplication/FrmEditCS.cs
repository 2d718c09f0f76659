using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Edits the simulation's collision check tolerance, in millimetres as 005's TargetConfiguration
    /// takes it. OK keeps the value typed in; a value below zero is refused by the box.
    /// </summary>
    public class FrmEditCS : Form
    {
        private NumericTextBox m_numTolerance;
        private Label m_lblTolerance;
        private Button m_btnOK;
        private Button m_btnCancel;

        public FrmEditCS()
        {
            InitializeComponent();
            this.Text = AppResources.SimulationSetting;
            m_lblTolerance.Text = AppResources.CollisionCheckTolerance;
            m_btnOK.Text = AppResources.OK;
            m_btnCancel.Text = AppResources.Cancel;
        }

        /// <summary>The tolerance in millimetres.</summary>
        public double Tolerance
        {
            get { return m_numTolerance.Value; }
            set { m_numTolerance.Value = value; }
        }

        /// <summary>
        /// OK has no DialogResult of its own, so the dialog stays open while ReadText refuses the
        /// typed text.
        /// </summary>
        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            // Text typed but not yet left is read before the dialog closes.
            if (m_numTolerance.ReadText())
            {
                // Setting DialogResult closes the modal dialog with OK.
                DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.m_lblTolerance = new System.Windows.Forms.Label();
            this.m_numTolerance = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lblTolerance
            // 
            this.m_lblTolerance.AutoSize = true;
            this.m_lblTolerance.Location = new System.Drawing.Point(12, 15);
            this.m_lblTolerance.Name = "m_lblTolerance";
            // 
            // m_numTolerance
            // 
            this.m_numTolerance.Location = new System.Drawing.Point(170, 12);
            this.m_numTolerance.MinValue = 0D;
            this.m_numTolerance.Name = "m_numTolerance";
            this.m_numTolerance.NumDecimals = 3;
            this.m_numTolerance.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.None;
            this.m_numTolerance.Size = new System.Drawing.Size(100, 20);
            this.m_numTolerance.TabIndex = 0;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Location = new System.Drawing.Point(114, 48);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 1;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(195, 48);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            // 
            // FrmEditCS
            // 
            this.AcceptButton = this.m_btnOK;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 83);
            this.Controls.Add(this.m_lblTolerance);
            this.Controls.Add(this.m_numTolerance);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEditCS";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
