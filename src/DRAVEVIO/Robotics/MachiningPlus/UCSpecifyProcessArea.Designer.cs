namespace DRAVEVIO.Robotics.MachiningPlus
{
    partial class UCSpecifyProcessArea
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCSpecifyProcessArea));
            this.m_btnSpecifyBoundary = new System.Windows.Forms.Button();
            this.m_btnSelectFace = new System.Windows.Forms.Button();
            this.m_btnPreviewSurface = new System.Windows.Forms.Button();
            this.m_lblBoundary = new System.Windows.Forms.Label();
            this.m_lblProcessArea = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_btnDelete = new System.Windows.Forms.Button();
            this.m_lboxSelList = new System.Windows.Forms.ListBox();
            this.m_btnPreviewBoundary = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnSpecifyBoundary
            // 
            this.m_btnSpecifyBoundary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSpecifyBoundary.Image = Resources.robotpatheditor_32;
            this.m_btnSpecifyBoundary.Location = new System.Drawing.Point(157, 56);
            this.m_btnSpecifyBoundary.Name = "m_btnSpecifyBoundary";
            this.m_btnSpecifyBoundary.Size = new System.Drawing.Size(32, 32);
            this.m_btnSpecifyBoundary.TabIndex = 36;
            this.m_btnSpecifyBoundary.UseVisualStyleBackColor = true;
            this.m_btnSpecifyBoundary.Click += new System.EventHandler(this.m_btnSpecifyBoundary_Click);
            // 
            // m_btnSelectFace
            // 
            this.m_btnSelectFace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSelectFace.Image = Resources.optimizerobotpath_32;
            this.m_btnSelectFace.Location = new System.Drawing.Point(157, 18);
            this.m_btnSelectFace.Name = "m_btnSelectFace";
            this.m_btnSelectFace.Size = new System.Drawing.Size(32, 32);
            this.m_btnSelectFace.TabIndex = 31;
            this.m_btnSelectFace.UseVisualStyleBackColor = true;
            this.m_btnSelectFace.Click += new System.EventHandler(this.m_btnSelectFace_Click);
            // 
            // m_btnPreviewSurface
            // 
            this.m_btnPreviewSurface.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreviewSurface.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnPreviewSurface.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_btnPreviewSurface.FlatAppearance.BorderSize = 0;
            this.m_btnPreviewSurface.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Yellow;
            this.m_btnPreviewSurface.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPreviewSurface.Image")));
            this.m_btnPreviewSurface.Location = new System.Drawing.Point(195, 18);
            this.m_btnPreviewSurface.Name = "m_btnPreviewSurface";
            this.m_btnPreviewSurface.Size = new System.Drawing.Size(32, 32);
            this.m_btnPreviewSurface.TabIndex = 33;
            this.m_btnPreviewSurface.UseVisualStyleBackColor = false;
            this.m_btnPreviewSurface.Click += new System.EventHandler(this.m_btnPreviewSurface_Click);
            // 
            // m_lblBoundary
            // 
            this.m_lblBoundary.AutoSize = true;
            this.m_lblBoundary.Location = new System.Drawing.Point(4, 66);
            this.m_lblBoundary.Name = "m_lblBoundary";
            this.m_lblBoundary.Size = new System.Drawing.Size(90, 13);
            this.m_lblBoundary.TabIndex = 34;
            this.m_lblBoundary.Text = "Specify Boundary";
            // 
            // m_lblProcessArea
            // 
            this.m_lblProcessArea.AutoSize = true;
            this.m_lblProcessArea.Location = new System.Drawing.Point(4, 28);
            this.m_lblProcessArea.Name = "m_lblProcessArea";
            this.m_lblProcessArea.Size = new System.Drawing.Size(67, 13);
            this.m_lblProcessArea.TabIndex = 35;
            this.m_lblProcessArea.Text = "Specify Area";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.m_btnDelete);
            this.groupBox1.Controls.Add(this.m_lboxSelList);
            this.groupBox1.Controls.Add(this.m_lblProcessArea);
            this.groupBox1.Controls.Add(this.m_lblBoundary);
            this.groupBox1.Controls.Add(this.m_btnPreviewSurface);
            this.groupBox1.Controls.Add(this.m_btnSelectFace);
            this.groupBox1.Controls.Add(this.m_btnPreviewBoundary);
            this.groupBox1.Controls.Add(this.m_btnSpecifyBoundary);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(233, 278);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Settings";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.DarkGray;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Location = new System.Drawing.Point(6, 98);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(224, 1);
            this.panel1.TabIndex = 47;
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDelete.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_btnDelete.FlatAppearance.BorderSize = 0;
            this.m_btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Yellow;
            this.m_btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("m_btnDelete.Image")));
            this.m_btnDelete.Location = new System.Drawing.Point(195, 107);
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.Size = new System.Drawing.Size(32, 32);
            this.m_btnDelete.TabIndex = 46;
            this.m_btnDelete.UseVisualStyleBackColor = false;
            this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
            // 
            // m_lboxSelList
            // 
            this.m_lboxSelList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lboxSelList.FormattingEnabled = true;
            this.m_lboxSelList.Location = new System.Drawing.Point(7, 107);
            this.m_lboxSelList.Name = "m_lboxSelList";
            this.m_lboxSelList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_lboxSelList.Size = new System.Drawing.Size(182, 160);
            this.m_lboxSelList.TabIndex = 45;
            this.m_lboxSelList.SelectedIndexChanged += new System.EventHandler(this.m_lboxSelList_SelectedIndexChanged);
            // 
            // m_btnPreviewBoundary
            // 
            this.m_btnPreviewBoundary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreviewBoundary.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPreviewBoundary.Image")));
            this.m_btnPreviewBoundary.Location = new System.Drawing.Point(195, 56);
            this.m_btnPreviewBoundary.Name = "m_btnPreviewBoundary";
            this.m_btnPreviewBoundary.Size = new System.Drawing.Size(32, 32);
            this.m_btnPreviewBoundary.TabIndex = 37;
            this.m_btnPreviewBoundary.UseVisualStyleBackColor = true;
            this.m_btnPreviewBoundary.Click += new System.EventHandler(this.m_btnPreviewBoundary_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.AccessibleDescription = "_refreshListBox";
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(157, 282);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 46;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnOK
            // 
            this.m_btnOK.AccessibleDescription = "_refreshListBox";
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(79, 282);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 45;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // UCSpecifyProcessArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.groupBox1);
            this.Name = "UCSpecifyProcessArea";
            this.Size = new System.Drawing.Size(236, 307);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_btnSpecifyBoundary;
        private System.Windows.Forms.Button m_btnSelectFace;
        private System.Windows.Forms.Button m_btnPreviewSurface;
        private System.Windows.Forms.Label m_lblBoundary;
        private System.Windows.Forms.Label m_lblProcessArea;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button m_btnDelete;
        private System.Windows.Forms.ListBox m_lboxSelList;
        private System.Windows.Forms.Button m_btnPreviewBoundary;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Panel panel1;
    }
}
