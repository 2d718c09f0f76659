using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.Machining;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Edits a zone of the export settings, or makes a new one: its name and the six zonedata
    /// values. OK keeps the entries only when the name is a valid RAPID name that no other listed
    /// zone has and every value is a number not below zero.
    /// </summary>
    public class FrmNewZone : Form
    {
        /// <summary>
        /// The zonedata components after finep, in RAPID order.
        /// </summary>
        private static readonly string[] kComponents = { "pzone_tcp", "pzone_ori", "pzone_eax", "zone_ori", "zone_leax", "zone_reax" };

        private List<string> _names;
        private Zoneinfo _zone;

        private Label m_lblName;
        private TextBox m_txtName;
        private TextBox[] m_txtValues;
        private Button m_btnOK;
        private Button m_btnCancel;

        /// <summary>
        /// names are the zones already listed, the edited one among them; zone is the zone to
        /// edit, or null for a new one.
        /// </summary>
        public FrmNewZone(List<string> names, Zoneinfo zone)
        {
            InitializeComponent();
            _names = names;
            _zone = zone;
            this.Text = AppResources.EXPORT_ZONE_TITLE;
            m_lblName.Text = AppResources.EXPORT_ZONE_NAME;
            m_btnOK.Text = AppResources.OK;
            m_btnCancel.Text = AppResources.Cancel;

            m_txtValues = new TextBox[kComponents.Length];
            for (int i = 0; i < kComponents.Length; i++)
            {
                Label label = new Label();
                label.AutoSize = true;
                label.Location = new System.Drawing.Point(12, 44 + i * 26);
                label.Text = kComponents[i];
                m_txtValues[i] = new TextBox();
                m_txtValues[i].Location = new System.Drawing.Point(110, 41 + i * 26);
                m_txtValues[i].Name = "m_txt" + kComponents[i];
                m_txtValues[i].Size = new System.Drawing.Size(150, 20);
                this.Controls.Add(label);
                this.Controls.Add(m_txtValues[i]);
            }

            if (zone != null)
            {
                m_txtName.Text = zone.Name;
                double[] values = { zone.PathTcpPath, zone.PathOrientation, zone.PathExiAxis, zone.Orientation, zone.LinearAxis, zone.RotatingAxis };
                for (int i = 0; i < values.Length; i++)
                {
                    m_txtValues[i].Text = values[i].ToString();
                }
            }
        }

        /// <summary>
        /// After OK: the zone that was given, holding the entered name and values, or a new zone
        /// made from them. Otherwise the zone that was given.
        /// </summary>
        public Zoneinfo GetZone()
        {
            return _zone;
        }

        /// <summary>
        /// The message for the first entry that cannot be kept, or null when all can.
        /// </summary>
        private string _checkZone(out double[] values)
        {
            values = new double[kComponents.Length];
            string name = m_txtName.Text;
            if (RASyntaxChecker.Check(InputType.String, name) != string.Empty)
            {
                return AppResources.EXPORT_ZONE_NAME_ERROR;
            }
            // The edited zone may keep its own name.
            if (_names.Contains(name) && (_zone == null || _zone.Name != name))
            {
                return AppResources.EXPORT_ZONE_NAME_SAME;
            }
            string[] errors = { AppResources.EXPORT_ZONE_PATHTCP_ERROR, AppResources.EXPORT_ZONE_PATHORI_ERROR, AppResources.EXPORT_ZONE_PATHEXI_ERROR,
                                AppResources.EXPORT_ZONE_ORI_ERROR, AppResources.EXPORT_ZONE_LAXIS_ERROR, AppResources.EXPORT_ZONE_RAXIS_ERROR };
            for (int i = 0; i < values.Length; i++)
            {
                if (!double.TryParse(m_txtValues[i].Text, out values[i]) || values[i] < 0)
                {
                    return errors[i];
                }
            }
            return null;
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            double[] values;
            string error = _checkZone(out values);
            if (error != null)
            {
                MessageBox.Show(error);
                return;
            }
            if (_zone == null)
            {
                _zone = new Zoneinfo();
            }
            _zone.Name = m_txtName.Text;
            _zone.PathTcpPath = values[0];
            _zone.PathOrientation = values[1];
            _zone.PathExiAxis = values[2];
            _zone.Orientation = values[3];
            _zone.LinearAxis = values[4];
            _zone.RotatingAxis = values[5];
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_txtName = new System.Windows.Forms.TextBox();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Location = new System.Drawing.Point(12, 15);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.TabIndex = 0;
            // 
            // m_txtName
            // 
            this.m_txtName.Location = new System.Drawing.Point(110, 12);
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.Size = new System.Drawing.Size(150, 20);
            this.m_txtName.TabIndex = 1;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Location = new System.Drawing.Point(104, 206);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 8;
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(185, 206);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 9;
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmNewZone
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(272, 241);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNewZone";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
