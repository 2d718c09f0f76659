namespace DRAVEVIO.Robotics.MachiningPlus
{
    partial class UCToolAxis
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_grpToolAxis = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_dirControl = new DRAVEVIO.Robotics.MachiningPlus.CAMDirectionControl();
            this.m_lblType = new System.Windows.Forms.Label();
            this.m_comToolAxis = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_panAngles = new System.Windows.Forms.Panel();
            this.m_lblTiltAngle = new System.Windows.Forms.Label();
            this.m_numWorkAng = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_lblLeadAngle = new System.Windows.Forms.Label();
            this.m_numTravelAng = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_pbToolAxis = new System.Windows.Forms.PictureBox();
            this.m_grpContact = new System.Windows.Forms.GroupBox();
            this.m_lblReverseContact = new System.Windows.Forms.Label();
            this.m_cbContactPoint = new System.Windows.Forms.CheckBox();
            this.m_btnPreview = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_grpAngle = new System.Windows.Forms.GroupBox();
            this.m_grpToolAxis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            this.m_panAngles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbToolAxis)).BeginInit();
            this.m_grpContact.SuspendLayout();
            this.panel1.SuspendLayout();
            this.m_grpAngle.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpToolAxis
            // 
            this.m_grpToolAxis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpToolAxis.Controls.Add(this.pictureBox1);
            this.m_grpToolAxis.Controls.Add(this.m_dirControl);
            this.m_grpToolAxis.Controls.Add(this.m_lblType);
            this.m_grpToolAxis.Controls.Add(this.m_comToolAxis);
            this.m_grpToolAxis.Location = new System.Drawing.Point(0, 44);
            this.m_grpToolAxis.Name = "m_grpToolAxis";
            this.m_grpToolAxis.Size = new System.Drawing.Size(240, 191);
            this.m_grpToolAxis.TabIndex = 8;
            this.m_grpToolAxis.TabStop = false;
            this.m_grpToolAxis.Text = "Tool Axis";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(8, 82);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(221, 101);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // m_dirControl
            // 
            this.m_dirControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dirControl.LabelText = "Direction Vector";
            this.m_dirControl.Location = new System.Drawing.Point(12, 44);
            this.m_dirControl.Margin = new System.Windows.Forms.Padding(0);
            this.m_dirControl.Name = "m_dirControl";
            this.m_dirControl.ReadOnly = false;
            this.m_dirControl.Size = new System.Drawing.Size(215, 33);
            this.m_dirControl.TabIndex = 16;
            this.m_dirControl.Transform = null;
            // 
            // m_lblType
            // 
            this.m_lblType.AutoSize = true;
            this.m_lblType.Location = new System.Drawing.Point(9, 22);
            this.m_lblType.Name = "m_lblType";
            this.m_lblType.Size = new System.Drawing.Size(31, 13);
            this.m_lblType.TabIndex = 14;
            this.m_lblType.Text = "Type";
            // 
            // m_comToolAxis
            // 
            this.m_comToolAxis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comToolAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comToolAxis.FormattingEnabled = true;
            this.m_comToolAxis.Location = new System.Drawing.Point(120, 19);
            this.m_comToolAxis.Name = "m_comToolAxis";
            this.m_comToolAxis.Size = new System.Drawing.Size(110, 21);
            this.m_comToolAxis.TabIndex = 13;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.m_panAngles);
            this.panel2.Controls.Add(this.m_pbToolAxis);
            this.panel2.Location = new System.Drawing.Point(5, 14);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(229, 177);
            this.panel2.TabIndex = 0;
            // 
            // m_panAngles
            // 
            this.m_panAngles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panAngles.Controls.Add(this.m_lblTiltAngle);
            this.m_panAngles.Controls.Add(this.m_numWorkAng);
            this.m_panAngles.Controls.Add(this.m_lblLeadAngle);
            this.m_panAngles.Controls.Add(this.m_numTravelAng);
            this.m_panAngles.Location = new System.Drawing.Point(0, 113);
            this.m_panAngles.Name = "m_panAngles";
            this.m_panAngles.Size = new System.Drawing.Size(229, 56);
            this.m_panAngles.TabIndex = 12;
            // 
            // m_lblTiltAngle
            // 
            this.m_lblTiltAngle.AutoSize = true;
            this.m_lblTiltAngle.Location = new System.Drawing.Point(6, 9);
            this.m_lblTiltAngle.Name = "m_lblTiltAngle";
            this.m_lblTiltAngle.Size = new System.Drawing.Size(78, 13);
            this.m_lblTiltAngle.TabIndex = 9;
            this.m_lblTiltAngle.Text = "Tilt Angle (deg)";
            // 
            // m_numWorkAng
            // 
            this.m_numWorkAng.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numWorkAng.ErrorProviderControl = null;
            this.m_numWorkAng.ExpressionErrorString = "Bad Expression";
            this.m_numWorkAng.LabelText = "Maxium Angle";
            this.m_numWorkAng.Location = new System.Drawing.Point(113, 5);
            this.m_numWorkAng.MaxValue = 180;
            this.m_numWorkAng.MaxValueErrorString = "Value exceeds maximum";
            this.m_numWorkAng.MinValue = -180;
            this.m_numWorkAng.MinValueErrorString = "Value is below minimum";
            this.m_numWorkAng.Name = "m_numWorkAng";
            this.m_numWorkAng.NumDecimals = 3;
            this.m_numWorkAng.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.RevoluteAngle;
            this.m_numWorkAng.ReadOnly = false;
            this.m_numWorkAng.ShowLabel = false;
            this.m_numWorkAng.Size = new System.Drawing.Size(106, 20);
            this.m_numWorkAng.StepSize = 1;
            this.m_numWorkAng.TabIndex = 8;
            this.m_numWorkAng.Text = "numericTextBox3";
            this.m_numWorkAng.UserEdited = false;
            this.m_numWorkAng.Value = 0;
            // 
            // m_lblLeadAngle
            // 
            this.m_lblLeadAngle.AutoSize = true;
            this.m_lblLeadAngle.Location = new System.Drawing.Point(6, 36);
            this.m_lblLeadAngle.Name = "m_lblLeadAngle";
            this.m_lblLeadAngle.Size = new System.Drawing.Size(88, 13);
            this.m_lblLeadAngle.TabIndex = 11;
            this.m_lblLeadAngle.Text = "Lead Angle (deg)";
            // 
            // m_numTravelAng
            // 
            this.m_numTravelAng.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numTravelAng.ErrorProviderControl = null;
            this.m_numTravelAng.ExpressionErrorString = "Bad Expression";
            this.m_numTravelAng.LabelText = "Maxium Angle";
            this.m_numTravelAng.Location = new System.Drawing.Point(113, 32);
            this.m_numTravelAng.MaxValue = 180;
            this.m_numTravelAng.MaxValueErrorString = "Value exceeds maximum";
            this.m_numTravelAng.MinValue = -180;
            this.m_numTravelAng.MinValueErrorString = "Value is below minimum";
            this.m_numTravelAng.Name = "m_numTravelAng";
            this.m_numTravelAng.NumDecimals = 3;
            this.m_numTravelAng.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.RevoluteAngle;
            this.m_numTravelAng.ReadOnly = false;
            this.m_numTravelAng.ShowLabel = false;
            this.m_numTravelAng.Size = new System.Drawing.Size(106, 20);
            this.m_numTravelAng.StepSize = 1;
            this.m_numTravelAng.TabIndex = 10;
            this.m_numTravelAng.Text = "numericTextBox3";
            this.m_numTravelAng.UserEdited = false;
            this.m_numTravelAng.Value = 0;
            // 
            // m_pbToolAxis
            // 
            this.m_pbToolAxis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbToolAxis.Location = new System.Drawing.Point(4, 9);
            this.m_pbToolAxis.Name = "m_pbToolAxis";
            this.m_pbToolAxis.Size = new System.Drawing.Size(221, 101);
            this.m_pbToolAxis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pbToolAxis.TabIndex = 8;
            this.m_pbToolAxis.TabStop = false;
            // 
            // m_grpContact
            // 
            this.m_grpContact.Controls.Add(this.m_lblReverseContact);
            this.m_grpContact.Controls.Add(this.m_cbContactPoint);
            this.m_grpContact.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_grpContact.Location = new System.Drawing.Point(0, 0);
            this.m_grpContact.Name = "m_grpContact";
            this.m_grpContact.Size = new System.Drawing.Size(240, 43);
            this.m_grpContact.TabIndex = 9;
            this.m_grpContact.TabStop = false;
            this.m_grpContact.Text = "Contact Position";
            // 
            // m_lblReverseContact
            // 
            this.m_lblReverseContact.AutoSize = true;
            this.m_lblReverseContact.Location = new System.Drawing.Point(13, 20);
            this.m_lblReverseContact.Name = "m_lblReverseContact";
            this.m_lblReverseContact.Size = new System.Drawing.Size(114, 13);
            this.m_lblReverseContact.TabIndex = 17;
            this.m_lblReverseContact.Text = "Reverse Contact Point";
            // 
            // m_cbContactPoint
            // 
            this.m_cbContactPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cbContactPoint.AutoSize = true;
            this.m_cbContactPoint.Location = new System.Drawing.Point(205, 19);
            this.m_cbContactPoint.Name = "m_cbContactPoint";
            this.m_cbContactPoint.Size = new System.Drawing.Size(15, 14);
            this.m_cbContactPoint.TabIndex = 5;
            this.m_cbContactPoint.UseVisualStyleBackColor = true;
            // 
            // m_btnPreview
            // 
            this.m_btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreview.Location = new System.Drawing.Point(2, 3);
            this.m_btnPreview.Name = "m_btnPreview";
            this.m_btnPreview.Size = new System.Drawing.Size(75, 23);
            this.m_btnPreview.TabIndex = 12;
            this.m_btnPreview.Text = "Preview";
            this.m_btnPreview.UseVisualStyleBackColor = true;
            this.m_btnPreview.Click += new System.EventHandler(this.m_btnPreview_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(152, 3);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 11;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(77, 3);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 10;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.m_btnCancel);
            this.panel1.Controls.Add(this.m_btnPreview);
            this.panel1.Controls.Add(this.m_btnOK);
            this.panel1.Location = new System.Drawing.Point(9, 435);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(230, 30);
            this.panel1.TabIndex = 0;
            // 
            // m_grpAngle
            // 
            this.m_grpAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpAngle.Controls.Add(this.panel2);
            this.m_grpAngle.Location = new System.Drawing.Point(0, 236);
            this.m_grpAngle.Name = "m_grpAngle";
            this.m_grpAngle.Size = new System.Drawing.Size(240, 197);
            this.m_grpAngle.TabIndex = 13;
            this.m_grpAngle.TabStop = false;
            this.m_grpAngle.Text = "Angle Setting";
            // 
            // UCToolAxis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_grpAngle);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_grpContact);
            this.Controls.Add(this.m_grpToolAxis);
            this.Name = "UCToolAxis";
            this.Size = new System.Drawing.Size(240, 476);
            this.m_grpToolAxis.ResumeLayout(false);
            this.m_grpToolAxis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.m_panAngles.ResumeLayout(false);
            this.m_panAngles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbToolAxis)).EndInit();
            this.m_grpContact.ResumeLayout(false);
            this.m_grpContact.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.m_grpAngle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox m_grpToolAxis;
        private System.Windows.Forms.Panel m_panAngles;
        private System.Windows.Forms.Label m_lblTiltAngle;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numWorkAng;
        private System.Windows.Forms.Label m_lblLeadAngle;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numTravelAng;
        private System.Windows.Forms.PictureBox m_pbToolAxis;
        private System.Windows.Forms.Label m_lblType;
        private System.Windows.Forms.ComboBox m_comToolAxis;
        private System.Windows.Forms.GroupBox m_grpContact;
        private System.Windows.Forms.Button m_btnPreview;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private CAMDirectionControl m_dirControl;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label m_lblReverseContact;
        private System.Windows.Forms.CheckBox m_cbContactPoint;
        private System.Windows.Forms.GroupBox m_grpAngle;


        

    }
}
