using System;
using System.IO;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.Machining;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Picks the export template of a RAPID generator among the export rule libraries of its
    /// template folder. OK makes the picked file the generator's template; Details shows what it
    /// writes.
    /// </summary>
    public class FrmExportTemplate : Form
    {
        private RapidGenerator _generator;

        private GroupBox m_grpTemplate;
        private Label m_lblActiveTemplate;
        private ComboBox m_cmbTemplate;
        private Button m_btnDetail;
        private Button m_btnOK;
        private Button m_btnCancel;

        public FrmExportTemplate(RapidGenerator generator)
        {
            InitializeComponent();
            _generator = generator;
            this.Text = AppResources.EXPORT_TEMPLATE_TITLE;
            m_grpTemplate.Text = AppResources.EXPORT_TEMPLATE_GROUP_TEXT;
            m_lblActiveTemplate.Text = AppResources.ActiveTemplate;
            m_btnDetail.Text = AppResources.Details;
            m_btnOK.Text = AppResources.OK;
            m_btnCancel.Text = AppResources.Cancel;

            // A missing folder leaves the list empty, which disables OK and Details below.
            if (Directory.Exists(generator.TemplateDir))
            {
                foreach (string file in Directory.GetFiles(generator.TemplateDir, "*.xml"))
                {
                    // Other XML files of the folder, such as the process parameters, are left out.
                    if (ExportRuleLibraryBuilder.CheckExportLibrary(file))
                    {
                        // Only file names are listed; Details and OK always pair them with
                        // TemplateDir.
                        m_cmbTemplate.Items.Add(Path.GetFileName(file));
                    }
                }
            }
            // A template name that is not listed leaves no selection, so the first listed file is
            // picked instead.
            m_cmbTemplate.SelectedItem = generator.TemplateFileName;
            if (m_cmbTemplate.SelectedIndex < 0 && m_cmbTemplate.Items.Count > 0)
            {
                m_cmbTemplate.SelectedIndex = 0;
            }
            // With no library listed, the combo text stays empty, and neither button can build
            // from it or store it.
            m_btnOK.Enabled = m_btnDetail.Enabled = m_cmbTemplate.Items.Count > 0;
        }

        private void m_btnDetail_Click(object sender, EventArgs e)
        {
            // A file that no longer builds into a library shows nothing.
            ExportRuleLibrary library = ExportRuleLibraryBuilder.BuildInitLibrary(_generator.TemplateDir, m_cmbTemplate.Text);
            if (library != null)
            {
                new FrmTemplateDetails(library, null).ShowDialog();
            }
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // The generator changes only here. Cancel leaves its template as it was.
            _generator.TemplateFileName = m_cmbTemplate.Text;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.m_grpTemplate = new System.Windows.Forms.GroupBox();
            this.m_lblActiveTemplate = new System.Windows.Forms.Label();
            this.m_cmbTemplate = new System.Windows.Forms.ComboBox();
            this.m_btnDetail = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_grpTemplate.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpTemplate
            // 
            this.m_grpTemplate.Controls.Add(this.m_lblActiveTemplate);
            this.m_grpTemplate.Controls.Add(this.m_cmbTemplate);
            this.m_grpTemplate.Controls.Add(this.m_btnDetail);
            this.m_grpTemplate.Location = new System.Drawing.Point(12, 12);
            this.m_grpTemplate.Name = "m_grpTemplate";
            this.m_grpTemplate.Size = new System.Drawing.Size(400, 60);
            this.m_grpTemplate.TabIndex = 0;
            this.m_grpTemplate.TabStop = false;
            // 
            // m_lblActiveTemplate
            // 
            this.m_lblActiveTemplate.AutoSize = true;
            this.m_lblActiveTemplate.Location = new System.Drawing.Point(6, 27);
            this.m_lblActiveTemplate.Name = "m_lblActiveTemplate";
            this.m_lblActiveTemplate.TabIndex = 0;
            // 
            // m_cmbTemplate
            // 
            this.m_cmbTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTemplate.Location = new System.Drawing.Point(110, 24);
            this.m_cmbTemplate.Name = "m_cmbTemplate";
            this.m_cmbTemplate.Size = new System.Drawing.Size(200, 21);
            this.m_cmbTemplate.TabIndex = 1;
            // 
            // m_btnDetail
            // 
            this.m_btnDetail.Location = new System.Drawing.Point(319, 23);
            this.m_btnDetail.Name = "m_btnDetail";
            this.m_btnDetail.Size = new System.Drawing.Size(75, 23);
            this.m_btnDetail.TabIndex = 2;
            this.m_btnDetail.UseVisualStyleBackColor = true;
            this.m_btnDetail.Click += new System.EventHandler(this.m_btnDetail_Click);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Location = new System.Drawing.Point(256, 82);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 1;
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(337, 82);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmExportTemplate
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 117);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_grpTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmExportTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.m_grpTemplate.ResumeLayout(false);
            this.m_grpTemplate.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
