namespace DRAVEVIO.Robotics.Process.PathEdit
{
    partial class UCSetToolContact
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._applyButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this._slider = new DRAVEVIO.Robotics.Process.UIControls.SliderEx();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._graphicView = new DRAVEVIO.Robotics.Process.PathEdit.LineGraphView();
            this._dynamicPreviewButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._fixedAxisCombo = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // _applyButton
            // 
            this._applyButton.Location = new System.Drawing.Point(172, 380);
            this._applyButton.Name = "_applyButton";
            this._applyButton.Size = new System.Drawing.Size(75, 23);
            this._applyButton.TabIndex = 10;
            this._applyButton.Text = "Apply";
            this._applyButton.UseVisualStyleBackColor = true;
            this._applyButton.Click += new System.EventHandler(this._applyButton_Click);
            // 
            // _closeButton
            // 
            this._closeButton.Location = new System.Drawing.Point(253, 380);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 9;
            this._closeButton.Text = "Close";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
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
            this._slider.Location = new System.Drawing.Point(8, 306);
            this._slider.Name = "_slider";
            this._slider.OuterMaxLimit = 100D;
            this._slider.OuterMinLimit = 0D;
            this._slider.RubberBandMode = false;
            this._slider.ShowButtons = true;
            this._slider.ShowLimits = true;
            this._slider.ShowSliderValue = true;
            this._slider.Size = new System.Drawing.Size(319, 18);
            this._slider.SmallDelta = 1D;
            this._slider.TabIndex = 1;
            this._slider.Text = "sliderEx1";
            this._slider.Value = 0D;
            this._slider.ValueChanged += new System.EventHandler(this._slider_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 62);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Selected targets:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 288);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Target contact height:";
            // 
            // _graphicView
            // 
            this._graphicView.CanChangeIndex = true;
            this._graphicView.dataSource = null;
            this._graphicView.Location = new System.Drawing.Point(9, 78);
            this._graphicView.Name = "_graphicView";
            this._graphicView.SelectedIndex = -1;
            this._graphicView.SelectedIndexChanged = null;
            this._graphicView.Size = new System.Drawing.Size(319, 207);
            this._graphicView.TabIndex = 11;
            // 
            // _dynamicPreviewButton
            // 
            this._dynamicPreviewButton.Location = new System.Drawing.Point(9, 340);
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
            this.label1.Location = new System.Drawing.Point(8, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Fixed Axis: ";
            // 
            // _fixedAxisCombo
            // 
            this._fixedAxisCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._fixedAxisCombo.FormattingEnabled = true;
            this._fixedAxisCombo.Items.AddRange(new object[] {
            "Tool Axis",
            "Normal Axis"});
            this._fixedAxisCombo.Location = new System.Drawing.Point(93, 20);
            this._fixedAxisCombo.Name = "_fixedAxisCombo";
            this._fixedAxisCombo.Size = new System.Drawing.Size(234, 21);
            this._fixedAxisCombo.TabIndex = 15;
            // 
            // UCSetToolContact
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._fixedAxisCombo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._dynamicPreviewButton);
            this.Controls.Add(this._graphicView);
            this.Controls.Add(this._slider);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._applyButton);
            this.Controls.Add(this._closeButton);
            this.Name = "UCSetToolContact";
            this.Size = new System.Drawing.Size(336, 412);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _applyButton;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private UIControls.SliderEx _slider;
        private LineGraphView _graphicView;
        private System.Windows.Forms.Button _dynamicPreviewButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _fixedAxisCombo;
    }
}
