/*
 * A small dialog that shows an export message in a read-only text box, with a button that opens
 * the export folder through the shell. The captions set by the designer code are replaced with
 * localized resource strings in the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.Calibration
{
    public class CalibrationExportResult : Form
    {
        private string _exportDir;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _groupBox;
        private System.Windows.Forms.Button _openDirLocationButton;
        private System.Windows.Forms.RichTextBox _textBox;
        private System.Windows.Forms.Panel panel1;

        public CalibrationExportResult(string message, string dir)
        {
            InitializeComponent();
            _exportDir = dir;
            _textBox.Text = message;
            _textBox.ReadOnly = true;

            // These assignments must follow InitializeComponent, which sets fixed English captions
            // that they overwrite.
            Text = App.Resources.CalibrationExportResult;
            _groupBox.Text = App.Resources.Result;
            _openDirLocationButton.Text = App.Resources.EXPORT_OPEN_LOCATION;
        }

        private void _openDirLocationButton_Click(object sender, EventArgs e)
        {
            // Starting a process on a directory path opens it in the shell's default folder view.
            System.Diagnostics.Process.Start(_exportDir);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._textBox = new System.Windows.Forms.RichTextBox();
            this._openDirLocationButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this._groupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(this._textBox);
            this._groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBox.Location = new System.Drawing.Point(0, 0);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Size = new System.Drawing.Size(517, 216);
            this._groupBox.TabIndex = 0;
            this._groupBox.TabStop = false;
            this._groupBox.Text = "Result";
            // 
            // _textBox
            // 
            this._textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._textBox.Location = new System.Drawing.Point(3, 16);
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(511, 197);
            this._textBox.TabIndex = 0;
            this._textBox.Text = "";
            // 
            // _openDirLocationButton
            // 
            this._openDirLocationButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._openDirLocationButton.Location = new System.Drawing.Point(363, 3);
            this._openDirLocationButton.Name = "_openDirLocationButton";
            this._openDirLocationButton.Size = new System.Drawing.Size(151, 23);
            this._openDirLocationButton.TabIndex = 0;
            this._openDirLocationButton.Text = "Open Export Location";
            this._openDirLocationButton.UseVisualStyleBackColor = true;
            this._openDirLocationButton.Click += new System.EventHandler(this._openDirLocationButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._openDirLocationButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 216);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(517, 29);
            this.panel1.TabIndex = 1;
            // 
            // CalibrationExportResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 245);
            this.Controls.Add(this._groupBox);
            this.Controls.Add(this.panel1);
            this.Name = "FrmExportResult";
            this.Text = "Export Result";
            this._groupBox.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
