namespace DRAVEVIO.Robotics.Process.PathEdit
{
    partial class UCPathPlayer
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCPathPlayer));
            this._playAndPauseImageList = new System.Windows.Forms.ImageList(this.components);
            this._processBar = new System.Windows.Forms.TrackBar();
            this._infoPictureBox = new System.Windows.Forms.PictureBox();
            this._stopButton = new System.Windows.Forms.Button();
            this._playButton = new System.Windows.Forms.Button();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._processBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._infoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _playAndPauseImageList
            // 
            this._playAndPauseImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_playAndPauseImageList.ImageStream")));
            this._playAndPauseImageList.TransparentColor = System.Drawing.Color.Transparent;
            this._playAndPauseImageList.Images.SetKeyName(0, "player_start.png");
            this._playAndPauseImageList.Images.SetKeyName(1, "player_pause.png");
            // 
            // _processBar
            // 
            this._processBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._processBar.Location = new System.Drawing.Point(55, 10);
            this._processBar.Name = "_processBar";
            this._processBar.Size = new System.Drawing.Size(170, 45);
            this._processBar.TabIndex = 0;
            this._processBar.TabStop = false;
            this._processBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this._processBar.ValueChanged += new System.EventHandler(this._processBar_ValueChanged);
            // 
            // _infoPictureBox
            // 
            this._infoPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._infoPictureBox.Image = global::DRAVEVIO.Robotics.Process.PathEdit.Resources.info;
            this._infoPictureBox.Location = new System.Drawing.Point(231, 10);
            this._infoPictureBox.Name = "_infoPictureBox";
            this._infoPictureBox.Size = new System.Drawing.Size(20, 20);
            this._infoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._infoPictureBox.TabIndex = 3;
            this._infoPictureBox.TabStop = false;
            // 
            // _stopButton
            // 
            this._stopButton.FlatAppearance.BorderSize = 0;
            this._stopButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._stopButton.Image = global::DRAVEVIO.Robotics.Process.PathEdit.Resources.player_stop;
            this._stopButton.Location = new System.Drawing.Point(34, 11);
            this._stopButton.Name = "_stopButton";
            this._stopButton.Size = new System.Drawing.Size(20, 20);
            this._stopButton.TabIndex = 1;
            this._stopButton.UseVisualStyleBackColor = true;
            this._stopButton.Click += new System.EventHandler(this._stopButton_Click);
            // 
            // _playButton
            // 
            this._playButton.FlatAppearance.BorderSize = 0;
            this._playButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._playButton.Image = global::DRAVEVIO.Robotics.Process.PathEdit.Resources.player_start;
            this._playButton.Location = new System.Drawing.Point(8, 11);
            this._playButton.Name = "_playButton";
            this._playButton.Size = new System.Drawing.Size(20, 20);
            this._playButton.TabIndex = 0;
            this._playButton.UseVisualStyleBackColor = true;
            this._playButton.Click += new System.EventHandler(this._playButton_Click);
            // 
            // UCPathPlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._infoPictureBox);
            this.Controls.Add(this._stopButton);
            this.Controls.Add(this._playButton);
            this.Controls.Add(this._processBar);
            this.Name = "UCPathPlayer";
            this.Size = new System.Drawing.Size(259, 41);
            ((System.ComponentModel.ISupportInitialize)(this._processBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._infoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _playButton;
        private System.Windows.Forms.Button _stopButton;
        private System.Windows.Forms.ImageList _playAndPauseImageList;
        private System.Windows.Forms.TrackBar _processBar;
        private System.Windows.Forms.PictureBox _infoPictureBox;
        private System.Windows.Forms.ToolTip _toolTip;
    }
}
