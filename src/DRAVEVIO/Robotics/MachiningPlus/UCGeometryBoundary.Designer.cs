namespace DRAVEVIO.Robotics.MachiningPlus {
    partial class UCGeometryBoundary {
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.ucFramePicker = new DRAVEVIO.Robotics.MachiningPlus.UCFramePicker();
            this.m_grpSpline = new System.Windows.Forms.GroupBox();
            this.m_btnOriTo = new System.Windows.Forms.Button();
            this.m_lvPointSet = new System.Windows.Forms.ListView();
            this._name = new System.Windows.Forms.ColumnHeader();
            this._x = new System.Windows.Forms.ColumnHeader();
            this._y = new System.Windows.Forms.ColumnHeader();
            this.m_btnModify1 = new System.Windows.Forms.Button();
            this.m_btnDel1 = new System.Windows.Forms.Button();
            this.m_btnAdd1 = new System.Windows.Forms.Button();
            this.positionControl1 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this.m_grpSide = new System.Windows.Forms.GroupBox();
            this.m_comMaterialSide = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_panel1 = new System.Windows.Forms.Panel();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_txtWarning = new System.Windows.Forms.Label();
            this.m_grpSpline.SuspendLayout();
            this.m_grpSide.SuspendLayout();
            this.m_panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ucFramePicker
            // 
            this.ucFramePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucFramePicker.Location = new System.Drawing.Point(3, 0);
            this.ucFramePicker.Name = "ucFramePicker";
            this.ucFramePicker.Size = new System.Drawing.Size(266, 158);
            this.ucFramePicker.TabIndex = 14;
            this.ucFramePicker.ValueChanged += new ValueChangedHandler(this.ucFramePicker_ValueChanged);
            this.ucFramePicker.SizeChanged += new System.EventHandler(this.ucFramePicker_SizeChanged);
            // 
            // m_grpSpline
            // 
            this.m_grpSpline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpSpline.Controls.Add(this.m_btnOriTo);
            this.m_grpSpline.Controls.Add(this.m_lvPointSet);
            this.m_grpSpline.Controls.Add(this.m_btnModify1);
            this.m_grpSpline.Controls.Add(this.m_btnDel1);
            this.m_grpSpline.Controls.Add(this.m_btnAdd1);
            this.m_grpSpline.Controls.Add(this.positionControl1);
            this.m_grpSpline.Location = new System.Drawing.Point(1, 159);
            this.m_grpSpline.Name = "m_grpSpline";
            this.m_grpSpline.Size = new System.Drawing.Size(268, 227);
            this.m_grpSpline.TabIndex = 15;
            this.m_grpSpline.TabStop = false;
            this.m_grpSpline.Text = "Specify Points";
            // 
            // m_btnOriTo
            // 
            this.m_btnOriTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOriTo.Location = new System.Drawing.Point(133, 189);
            this.m_btnOriTo.Name = "m_btnOriTo";
            this.m_btnOriTo.Size = new System.Drawing.Size(32, 32);
            this.m_btnOriTo.TabIndex = 18;
            this.m_btnOriTo.UseVisualStyleBackColor = true;
            this.m_btnOriTo.Click += new System.EventHandler(this.m_btnOriTo_Click);
            // 
            // m_lvPointSet
            // 
            this.m_lvPointSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lvPointSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._name,
            this._x,
            this._y});
            this.m_lvPointSet.FullRowSelect = true;
            this.m_lvPointSet.GridLines = true;
            this.m_lvPointSet.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_lvPointSet.HideSelection = false;
            this.m_lvPointSet.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem(new string[] {
                            "test",
                            "na",
                            "x",
                            "y"}, -1),
            new System.Windows.Forms.ListViewItem("dh"),
            new System.Windows.Forms.ListViewItem("gfdhgd"),
            new System.Windows.Forms.ListViewItem("gfdhgdh")});
            this.m_lvPointSet.Location = new System.Drawing.Point(6, 62);
            this.m_lvPointSet.Name = "m_lvPointSet";
            this.m_lvPointSet.Size = new System.Drawing.Size(256, 122);
            this.m_lvPointSet.TabIndex = 18;
            this.m_lvPointSet.UseCompatibleStateImageBehavior = false;
            this.m_lvPointSet.View = System.Windows.Forms.View.Details;
            this.m_lvPointSet.SelectedIndexChanged += new System.EventHandler(this.m_lvPointSet_SelectedIndexChanged);
            // 
            // _name
            // 
            this._name.Text = "Name";
            this._name.Width = 61;
            // 
            // _x
            // 
            this._x.Text = "X (mm)";
            this._x.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._x.Width = 93;
            // 
            // _y
            // 
            this._y.Text = "Y (mm)";
            this._y.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._y.Width = 84;
            // 
            // m_btnModify1
            // 
            this.m_btnModify1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnModify1.Location = new System.Drawing.Point(226, 189);
            this.m_btnModify1.Name = "m_btnModify1";
            this.m_btnModify1.Size = new System.Drawing.Size(32, 32);
            this.m_btnModify1.TabIndex = 13;
            this.m_btnModify1.UseVisualStyleBackColor = true;
            this.m_btnModify1.Click += new System.EventHandler(this.m_btnModify1_Click);
            // 
            // m_btnDel1
            // 
            this.m_btnDel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDel1.Location = new System.Drawing.Point(195, 189);
            this.m_btnDel1.Name = "m_btnDel1";
            this.m_btnDel1.Size = new System.Drawing.Size(32, 32);
            this.m_btnDel1.TabIndex = 12;
            this.m_btnDel1.UseVisualStyleBackColor = true;
            this.m_btnDel1.Click += new System.EventHandler(this.m_btnDel1_Click);
            // 
            // m_btnAdd1
            // 
            this.m_btnAdd1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnAdd1.Location = new System.Drawing.Point(164, 189);
            this.m_btnAdd1.Name = "m_btnAdd1";
            this.m_btnAdd1.Size = new System.Drawing.Size(32, 32);
            this.m_btnAdd1.TabIndex = 9;
            this.m_btnAdd1.UseVisualStyleBackColor = true;
            this.m_btnAdd1.Click += new System.EventHandler(this.m_btnAdd1_Click);
            // 
            // positionControl1
            // 
            this.positionControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.positionControl1.ErrorProviderControl = null;
            this.positionControl1.ExpressionErrorString = "Bad Expression";
            this.positionControl1.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.positionControl1.LabelText = "Point";
            this.positionControl1.Location = new System.Drawing.Point(6, 21);
            this.positionControl1.MaxValueErrorString = "Value exceeds maximum";
            this.positionControl1.MinValueErrorString = "Value is below minimum";
            this.positionControl1.Name = "positionControl1";
            this.positionControl1.NumTextBoxes = 3;
            this.positionControl1.ReadOnly = false;
            this.positionControl1.RefCoordSys = null;
            this.positionControl1.ShowLabel = true;
            this.positionControl1.Size = new System.Drawing.Size(256, 34);
            this.positionControl1.TabIndex = 9;
            this.positionControl1.Text = "positionControl1";
            this.positionControl1.VerticalLayout = false;
            // 
            // m_grpSide
            // 
            this.m_grpSide.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpSide.Controls.Add(this.m_comMaterialSide);
            this.m_grpSide.Controls.Add(this.label1);
            this.m_grpSide.Location = new System.Drawing.Point(1, 389);
            this.m_grpSide.Name = "m_grpSide";
            this.m_grpSide.Size = new System.Drawing.Size(268, 43);
            this.m_grpSide.TabIndex = 16;
            this.m_grpSide.TabStop = false;
            this.m_grpSide.Text = "Material Side";
            // 
            // m_comMaterialSide
            // 
            this.m_comMaterialSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comMaterialSide.FormattingEnabled = true;
            this.m_comMaterialSide.Location = new System.Drawing.Point(156, 16);
            this.m_comMaterialSide.Name = "m_comMaterialSide";
            this.m_comMaterialSide.Size = new System.Drawing.Size(102, 21);
            this.m_comMaterialSide.TabIndex = 2;
            this.m_comMaterialSide.SelectedIndexChanged += new System.EventHandler(this.m_comMaterialSide_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Material side";
            // 
            // m_panel1
            // 
            this.m_panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panel1.Controls.Add(this.m_btnOK);
            this.m_panel1.Controls.Add(this.m_btnCancel);
            this.m_panel1.Location = new System.Drawing.Point(27, 436);
            this.m_panel1.Name = "m_panel1";
            this.m_panel1.Size = new System.Drawing.Size(234, 30);
            this.m_panel1.TabIndex = 17;
            // 
            // m_btnOK
            // 
            this.m_btnOK.AccessibleDescription = "_refreshListBox";
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(79, 3);
            this.m_btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 9;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.AccessibleDescription = "_refreshListBox";
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(157, 3);
            this.m_btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 10;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_txtWarning
            // 
            this.m_txtWarning.AutoSize = true;
            this.m_txtWarning.ForeColor = System.Drawing.Color.Red;
            this.m_txtWarning.Location = new System.Drawing.Point(4, 472);
            this.m_txtWarning.MaximumSize = new System.Drawing.Size(262, 0);
            this.m_txtWarning.Name = "m_txtWarning";
            this.m_txtWarning.Size = new System.Drawing.Size(53, 13);
            this.m_txtWarning.TabIndex = 25;
            this.m_txtWarning.Text = "Warning: ";
            this.m_txtWarning.Visible = false;
            // 
            // UCGeometryBoundary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_txtWarning);
            this.Controls.Add(this.m_panel1);
            this.Controls.Add(this.m_grpSide);
            this.Controls.Add(this.m_grpSpline);
            this.Controls.Add(this.ucFramePicker);
            this.Name = "UCGeometryBoundary";
            this.Size = new System.Drawing.Size(272, 492);
            this.m_grpSpline.ResumeLayout(false);
            this.m_grpSide.ResumeLayout(false);
            this.m_grpSide.PerformLayout();
            this.m_panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private UCFramePicker ucFramePicker;
        private System.Windows.Forms.GroupBox m_grpSpline;
        private System.Windows.Forms.Button m_btnModify1;
        private System.Windows.Forms.Button m_btnDel1;
        private System.Windows.Forms.Button m_btnAdd1;
        private RobotStudio.Stations.Forms.PositionControl positionControl1;
        private System.Windows.Forms.GroupBox m_grpSide;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel m_panel1;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.ComboBox m_comMaterialSide;
        private System.Windows.Forms.ListView m_lvPointSet;
        private System.Windows.Forms.ColumnHeader _name;
        private System.Windows.Forms.ColumnHeader _x;
        private System.Windows.Forms.ColumnHeader _y;
        private System.Windows.Forms.Button m_btnOriTo;
        private System.Windows.Forms.Label m_txtWarning;
    }
}
