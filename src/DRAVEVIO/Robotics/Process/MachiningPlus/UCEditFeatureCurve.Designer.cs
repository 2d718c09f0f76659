namespace DRAVEVIO.Robotics.Process.MachiningPlus
{
    partial class UCEditFeatureCurve
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("gfdgdhgfd");
            this.m_lvWires = new System.Windows.Forms.ListView();
            this._orignialIndex = new System.Windows.Forms.ColumnHeader();
            this._curve = new System.Windows.Forms.ColumnHeader();
            this.m_tbStartPoint = new System.Windows.Forms.TrackBar();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnSplit = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_lbPercent = new System.Windows.Forms.Label();
            this.m_lbSplitNote = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_tbStartPoint)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lvWires
            // 
            this.m_lvWires.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lvWires.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._orignialIndex,
            this._curve});
            this.m_lvWires.FullRowSelect = true;
            this.m_lvWires.GridLines = true;
            this.m_lvWires.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_lvWires.HideSelection = false;
            this.m_lvWires.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.m_lvWires.Location = new System.Drawing.Point(6, 19);
            this.m_lvWires.Name = "m_lvWires";
            this.m_lvWires.Size = new System.Drawing.Size(255, 214);
            this.m_lvWires.TabIndex = 0;
            this.m_lvWires.UseCompatibleStateImageBehavior = false;
            this.m_lvWires.View = System.Windows.Forms.View.Details;
            this.m_lvWires.SelectedIndexChanged += new System.EventHandler(this.m_lvWires_SelectedIndexChanged);
            // 
            // _orignialIndex
            // 
            this._orignialIndex.Text = "Index";
            this._orignialIndex.Width = 58;
            // 
            // _curve
            // 
            this._curve.Text = "Wire";
            this._curve.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._curve.Width = 178;
            // 
            // m_tbStartPoint
            // 
            this.m_tbStartPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tbStartPoint.Location = new System.Drawing.Point(3, 37);
            this.m_tbStartPoint.Maximum = 1000;
            this.m_tbStartPoint.Name = "m_tbStartPoint";
            this.m_tbStartPoint.Size = new System.Drawing.Size(217, 45);
            this.m_tbStartPoint.TabIndex = 1;
            this.m_tbStartPoint.ValueChanged += new System.EventHandler(this.m_tbStartPoint_ValueChanged);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(114, 320);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnSplit
            // 
            this.m_btnSplit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSplit.Location = new System.Drawing.Point(222, 29);
            this.m_btnSplit.Name = "m_btnSplit";
            this.m_btnSplit.Size = new System.Drawing.Size(32, 32);
            this.m_btnSplit.TabIndex = 3;
            this.toolTip1.SetToolTip(this.m_btnSplit, "Modify Start Point");
            this.m_btnSplit.UseVisualStyleBackColor = true;
            this.m_btnSplit.Click += new System.EventHandler(this.m_btnSplit_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(195, 320);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 4;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.m_lbPercent);
            this.panel1.Controls.Add(this.m_lbSplitNote);
            this.panel1.Controls.Add(this.m_tbStartPoint);
            this.panel1.Controls.Add(this.m_btnSplit);
            this.panel1.Location = new System.Drawing.Point(2, 231);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(261, 77);
            this.panel1.TabIndex = 5;
            // 
            // m_lbPercent
            // 
            this.m_lbPercent.AutoSize = true;
            this.m_lbPercent.Location = new System.Drawing.Point(8, 24);
            this.m_lbPercent.Name = "m_lbPercent";
            this.m_lbPercent.Size = new System.Drawing.Size(27, 13);
            this.m_lbPercent.TabIndex = 7;
            this.m_lbPercent.Text = "50%";
            // 
            // m_lbSplitNote
            // 
            this.m_lbSplitNote.AutoSize = true;
            this.m_lbSplitNote.Location = new System.Drawing.Point(3, 11);
            this.m_lbSplitNote.Name = "m_lbSplitNote";
            this.m_lbSplitNote.Size = new System.Drawing.Size(201, 13);
            this.m_lbSplitNote.TabIndex = 6;
            this.m_lbSplitNote.Text = "Scroll track bar to re-position start point(s)";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_lvWires);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(267, 315);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Modify Start Point";
            // 
            // UCEditFeatureCurve
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Name = "UCEditFeatureCurve";
            this.Size = new System.Drawing.Size(273, 354);
            this.SizeChanged += new System.EventHandler(this.UCEditFeatureCurve_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.m_tbStartPoint)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView m_lvWires;
        private System.Windows.Forms.ColumnHeader _orignialIndex;
        private System.Windows.Forms.ColumnHeader _curve;
        private System.Windows.Forms.TrackBar m_tbStartPoint;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnSplit;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label m_lbSplitNote;
        private System.Windows.Forms.Label m_lbPercent;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
