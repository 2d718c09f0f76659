using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Sub-dialog of the geometry window for UV curves: curves along U or along V, the part of the
    /// face they cover (start and end as fractions of the other parameter, 0 to 1) and their count.
    /// OK hands the values on through ClickOK; closing raises DialogClosed.
    /// </summary>
    public class UCSpecifyUV : UserControl, IToolWindowCtrl
    {
        private RadioButton m_radioU;
        private RadioButton m_radioV;
        private NumericTextBox m_numStart;
        private NumericTextBox m_numEnd;
        private NumericTextBox m_numRepeat;
        private Label m_lblStart;
        private Label m_lblEnd;
        private Label m_lblRepeat;
        private Button m_btnOK;
        private Button m_btnCancel;

        public event CommitUVParam ClickOK;

        public event EventHandler DialogClosed;

        public UCSpecifyUV()
        {
            InitializeComponent();
            m_radioU.Text = AppResources.UCurve;
            m_radioV.Text = AppResources.VCurve;
            m_lblStart.Text = AppResources.Start;
            m_lblEnd.Text = AppResources.End;
            m_lblRepeat.Text = AppResources.CountxN;
            m_btnOK.Text = AppResources.OK;
            m_btnCancel.Text = AppResources.Cancel;
        }

        public void Init(UVCurveGeometry geom)
        {
            // A null geometry leaves the defaults: U checked and the boxes as created.
            if (geom == null)
            {
                return;
            }
            // Both radio buttons are set, so the pair never keeps a stale state from an earlier
            // call.
            m_radioU.Checked = geom.IsUCurve;
            m_radioV.Checked = !geom.IsUCurve;
            m_numStart.Value = geom.Start;
            m_numEnd.Value = geom.End;
            m_numRepeat.Value = geom.Repeat;
        }

        /// <summary>The start must lie before the end, both within the face, and at least one curve is made.</summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // The value checks run only after all three boxes read their text.
            if (!m_numStart.ReadText() || !m_numEnd.ReadText() || !m_numRepeat.ReadText()
                || m_numStart.Value >= m_numEnd.Value || m_numRepeat.Value < 1)
            {
                MessageBox.Show(AppResources.UVParametersErrorPrompt);
                return;
            }
            CommitUVParam handler = ClickOK;
            if (handler != null)
            {
                // The count box has no decimals, so the cast to int drops nothing.
                handler(m_numStart.Value, m_numEnd.Value, (int)m_numRepeat.Value, m_radioU.Checked);
            }
            // Hiding runs AfterHideToolWindow, which raises DialogClosed and removes the window,
            // so OK and Cancel both close the same way.
            ToolWindowManager.Hide("BtnSpecifyUVParam");
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            ToolWindowManager.Hide("BtnSpecifyUVParam");
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }
            // The window is removed on every hide, so each instance is shown once.
            UIEnvironment.Windows.Remove(tw);
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
        }

        private static NumericTextBox NewNumber(string name, int y, int decimals, double max)
        {
            NumericTextBox box = new NumericTextBox();
            box.Location = new System.Drawing.Point(110, y);
            box.Name = name;
            box.NumDecimals = decimals;
            // All boxes accept 0 up to max. A count of 0 passes the box but is rejected by OK.
            box.MinValue = 0D;
            box.MaxValue = max;
            box.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.None;
            box.Size = new System.Drawing.Size(120, 20);
            return box;
        }

        private void InitializeComponent()
        {
            this.m_radioU = new System.Windows.Forms.RadioButton();
            this.m_radioV = new System.Windows.Forms.RadioButton();
            this.m_lblStart = new System.Windows.Forms.Label();
            this.m_lblEnd = new System.Windows.Forms.Label();
            this.m_lblRepeat = new System.Windows.Forms.Label();
            this.m_numStart = NewNumber("m_numStart", 36, 3, 1D);
            this.m_numEnd = NewNumber("m_numEnd", 62, 3, 1D);
            this.m_numRepeat = NewNumber("m_numRepeat", 88, 0, 1000D);
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.m_radioU.Location = new System.Drawing.Point(6, 8);
            this.m_radioU.Name = "m_radioU";
            this.m_radioU.Size = new System.Drawing.Size(100, 20);
            this.m_radioU.Checked = true;
            this.m_radioV.Location = new System.Drawing.Point(110, 8);
            this.m_radioV.Name = "m_radioV";
            this.m_radioV.Size = new System.Drawing.Size(100, 20);
            this.m_lblStart.Location = new System.Drawing.Point(6, 39);
            this.m_lblStart.Size = new System.Drawing.Size(100, 20);
            this.m_lblEnd.Location = new System.Drawing.Point(6, 65);
            this.m_lblEnd.Size = new System.Drawing.Size(100, 20);
            this.m_lblRepeat.Location = new System.Drawing.Point(6, 91);
            this.m_lblRepeat.Size = new System.Drawing.Size(100, 20);
            this.m_btnOK.Location = new System.Drawing.Point(74, 120);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            this.m_btnCancel.Location = new System.Drawing.Point(155, 120);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            this.Controls.AddRange(new Control[] { this.m_radioU, this.m_radioV, this.m_lblStart, this.m_numStart,
                this.m_lblEnd, this.m_numEnd, this.m_lblRepeat, this.m_numRepeat, this.m_btnOK, this.m_btnCancel });
            this.Name = "UCSpecifyUV";
            this.Size = new System.Drawing.Size(240, 150);
            this.ResumeLayout(false);
        }
    }
}
