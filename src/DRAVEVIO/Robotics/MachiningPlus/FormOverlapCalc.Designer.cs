namespace DRAVEVIO.Robotics.MachiningPlus
{
    partial class FormOverlapCalc
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_comboSel = new System.Windows.Forms.ComboBox();
            this.m_lbRatio = new System.Windows.Forms.Label();
            this.m_numericTextBoxRatio = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_comboSel
            // 
            this.m_comboSel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboSel.FormattingEnabled = true;
            this.m_comboSel.Location = new System.Drawing.Point(12, 19);
            this.m_comboSel.Name = "m_comboSel";
            this.m_comboSel.Size = new System.Drawing.Size(218, 21);
            this.m_comboSel.TabIndex = 0;
            this.m_comboSel.Text = "Select Tool";
            // 
            // m_lbRatio
            // 
            this.m_lbRatio.AllowDrop = true;
            this.m_lbRatio.AutoSize = true;
            this.m_lbRatio.Location = new System.Drawing.Point(9, 54);
            this.m_lbRatio.Name = "m_lbRatio";
            this.m_lbRatio.Size = new System.Drawing.Size(49, 13);
            this.m_lbRatio.TabIndex = 1;
            this.m_lbRatio.Text = "Ratio (%)";
            // 
            // m_numericTextBoxRatio
            // 
            this.m_numericTextBoxRatio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericTextBoxRatio.ErrorProviderControl = null;
            this.m_numericTextBoxRatio.ExpressionErrorString = "Bad Expression";
            this.m_numericTextBoxRatio.LabelText = null;
            this.m_numericTextBoxRatio.Location = new System.Drawing.Point(132, 37);
            this.m_numericTextBoxRatio.MaxValue = 1e+13;
            this.m_numericTextBoxRatio.MaxValueErrorString = "Value exceeds maximum";
            this.m_numericTextBoxRatio.MinValue = -1e+12;
            this.m_numericTextBoxRatio.MinValueErrorString = "Value is below minimum";
            this.m_numericTextBoxRatio.Name = "m_numericTextBoxRatio";
            this.m_numericTextBoxRatio.NumDecimals = 3;
            this.m_numericTextBoxRatio.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.None;
            this.m_numericTextBoxRatio.ReadOnly = false;
            this.m_numericTextBoxRatio.ShowLabel = true;
            this.m_numericTextBoxRatio.Size = new System.Drawing.Size(98, 34);
            this.m_numericTextBoxRatio.StepSize = 1;
            this.m_numericTextBoxRatio.TabIndex = 2;
            this.m_numericTextBoxRatio.Text = "numericTextBox1";
            this.m_numericTextBoxRatio.UserEdited = false;
            this.m_numericTextBoxRatio.Value = 50;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(80, 86);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 3;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(161, 86);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 4;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_comboSel);
            this.groupBox1.Controls.Add(this.m_btnCancel);
            this.groupBox1.Controls.Add(this.m_lbRatio);
            this.groupBox1.Controls.Add(this.m_btnOK);
            this.groupBox1.Controls.Add(this.m_numericTextBoxRatio);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(251, 127);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Overlap";
            // 
            // FormOverlapCalc
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(251, 127);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormOverlapCalc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Overlapping Calculation";
            this.Load += new System.EventHandler(this.FormOverlapCalc_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox m_comboSel;
        private System.Windows.Forms.Label m_lbRatio;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numericTextBoxRatio;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
