namespace DRAVEVIO.Robotics.Process.PathEdit
{
    partial class UCSetPositionSmooth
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._applyButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._dynamicPreviewButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._elementCombo = new System.Windows.Forms.ComboBox();
            this._graphicView = new LineGraphView();
            this._slider = new DRAVEVIO.Robotics.Process.UIControls.SliderEx();
            this.SuspendLayout();
            // 
            // _applyButton
            // 
            this._applyButton.Location = new System.Drawing.Point(172, 378);
            this._applyButton.Name = "_applyButton";
            this._applyButton.Size = new System.Drawing.Size(75, 23);
            this._applyButton.TabIndex = 10;
            this._applyButton.Text = "Apply";
            this._applyButton.UseVisualStyleBackColor = true;
            this._applyButton.Click += new System.EventHandler(this._applyButton_Click);
            // 
            // _closeButton
            // 
            this._closeButton.Location = new System.Drawing.Point(253, 378);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 9;
            this._closeButton.Text = "Close";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Selected targets:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 291);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Current element value:";
            // 
            // _dynamicPreviewButton
            // 
            this._dynamicPreviewButton.Location = new System.Drawing.Point(9, 342);
            this._dynamicPreviewButton.Name = "_dynamicPreviewButton";
            this._dynamicPreviewButton.Size = new System.Drawing.Size(319, 23);
            this._dynamicPreviewButton.TabIndex = 12;
            this._dynamicPreviewButton.Text = "Dynamic Preview";
            this._dynamicPreviewButton.UseVisualStyleBackColor = true;
            this._dynamicPreviewButton.Click += new System.EventHandler(this._dynamicPreviewButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Position element:";
            // 
            // _elementCombo
            // 
            this._elementCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._elementCombo.FormattingEnabled = true;
            this._elementCombo.Items.AddRange(new object[] {
            "X",
            "Y",
            "Z",
            "Rx",
            "Ry",
            "Rz"});
            this._elementCombo.Location = new System.Drawing.Point(9, 26);
            this._elementCombo.Name = "_elementCombo";
            this._elementCombo.Size = new System.Drawing.Size(318, 21);
            this._elementCombo.TabIndex = 14;
            this._elementCombo.SelectedIndexChanged += new System.EventHandler(this._elementCombo_SelectedIndexChanged);
            // 
            // _graphicView
            // 
            this._graphicView.dataSource = null;
            this._graphicView.Location = new System.Drawing.Point(9, 76);
            this._graphicView.Name = "_graphicView";
            this._graphicView.SelectedIndexChanged = null;
            this._graphicView.Size = new System.Drawing.Size(319, 207);
            this._graphicView.TabIndex = 11;
            // 
            // _slider
            // 
            this._slider.AllowEdit = true;
            this._slider.BackColor = System.Drawing.Color.Transparent;
            this._slider.FineTune = false;
            this._slider.FineTuneDelta = 1D;
            this._slider.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this._slider.InnerMaxLimit = 100D;
            this._slider.InnerMinLimit = 0D;
            this._slider.IsExtAxis = false;
            this._slider.LargeDelta = 10D;
            this._slider.Location = new System.Drawing.Point(8, 312);
            this._slider.Name = "_slider";
            this._slider.OuterMaxLimit = 100D;
            this._slider.OuterMinLimit = 0D;
            this._slider.RubberBandMode = false;
            this._slider.ShowButtons = true;
            this._slider.ShowLimits = true;
            this._slider.ShowSliderValue = true;
            this._slider.Size = new System.Drawing.Size(319, 18);
            this._slider.SmallDelta = 1D;
            this._slider.TabIndex = 15;
            this._slider.Text = "sliderEx1";
            this._slider.Value = 0D;
            this._slider.ValueChanged += new System.EventHandler(this._slider_ValueChanged);
            // 
            // UCSetPositionSmooth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._slider);
            this.Controls.Add(this._elementCombo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._dynamicPreviewButton);
            this.Controls.Add(this._graphicView);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._applyButton);
            this.Controls.Add(this._closeButton);
            this.Name = "UCSetPositionSmooth";
            this.Size = new System.Drawing.Size(336, 413);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _applyButton;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private LineGraphView _graphicView;
        private System.Windows.Forms.Button _dynamicPreviewButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _elementCombo;
        private DRAVEVIO.Robotics.Process.UIControls.SliderEx _slider;
    }
}
