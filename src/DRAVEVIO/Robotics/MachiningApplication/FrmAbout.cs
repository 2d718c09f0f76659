using System.Windows.Forms;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Help › About: the add-in and its version.
    /// </summary>
    public class FrmAbout : Form
    {
        private Label m_lblProduct;
        private Label m_lblVersion;
        private Button m_btnOK;

        public FrmAbout()
        {
            InitializeComponent();
            this.Text = AppResources.About;
            m_lblProduct.Text = AppResources.AboutMachining;
            // Prefix, version number and suffix are joined in that order with single spaces.
            m_lblVersion.Text = string.Join(" ", AppResources.TXT_ASSEMBLY_VERSION_PREFIX, AppResources.CURRENT_VERSION_NUMBER, AppResources.TXT_ASSEMBLY_VERSION_SUFFIX);
            m_btnOK.Text = AppResources.OK;
        }

        private void InitializeComponent()
        {
            this.m_lblProduct = new System.Windows.Forms.Label();
            this.m_lblVersion = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lblProduct
            // 
            this.m_lblProduct.AutoSize = true;
            this.m_lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblProduct.Location = new System.Drawing.Point(12, 12);
            this.m_lblProduct.Name = "m_lblProduct";
            this.m_lblProduct.TabIndex = 0;
            // 
            // m_lblVersion
            // 
            this.m_lblVersion.AutoSize = true;
            this.m_lblVersion.Location = new System.Drawing.Point(12, 40);
            this.m_lblVersion.Name = "m_lblVersion";
            this.m_lblVersion.TabIndex = 1;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Location = new System.Drawing.Point(237, 72);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.UseVisualStyleBackColor = true;
            // 
            // FrmAbout
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 107);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_lblVersion);
            this.Controls.Add(this.m_lblProduct);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
