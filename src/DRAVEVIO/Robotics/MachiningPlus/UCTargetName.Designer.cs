namespace DRAVEVIO.Robotics.MachiningPlus
{
    using System;
    using System.Windows.Forms;

    partial class UCTargetName : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label _lblSelected;
        private Label _lblAvailable;
        private Button _btnMoveDown;
        private Button _btnMoveUp;
        private Button _btnSelect;
        private Button _btnUnselect;
        private ListBox _lbSelected;
        private ListBox _lbAvailable;
        private TextBox _tbNotice;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblSelected = new System.Windows.Forms.Label();
            this._lblAvailable = new System.Windows.Forms.Label();
            this._btnMoveDown = new System.Windows.Forms.Button();
            this._btnMoveUp = new System.Windows.Forms.Button();
            this._btnSelect = new System.Windows.Forms.Button();
            this._btnUnselect = new System.Windows.Forms.Button();
            this._lbSelected = new System.Windows.Forms.ListBox();
            this._lbAvailable = new System.Windows.Forms.ListBox();
            this._tbNotice = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _lblSelected
            // 
            this._lblSelected.AutoSize = true;
            this._lblSelected.Location = new System.Drawing.Point(250, 10);
            this._lblSelected.Name = "_lblSelected";
            this._lblSelected.Size = new System.Drawing.Size(142, 13);
            this._lblSelected.TabIndex = 15;
            this._lblSelected.Text = "Selected Name Components";
            // 
            // _lblAvailable
            // 
            this._lblAvailable.AutoSize = true;
            this._lblAvailable.Location = new System.Drawing.Point(11, 10);
            this._lblAvailable.Name = "_lblAvailable";
            this._lblAvailable.Size = new System.Drawing.Size(143, 13);
            this._lblAvailable.TabIndex = 14;
            this._lblAvailable.Text = "Available Name Components";
            // 
            // _btnMoveDown
            // 
            this._btnMoveDown.Location = new System.Drawing.Point(443, 72);
            this._btnMoveDown.Name = "_btnMoveDown";
            this._btnMoveDown.Size = new System.Drawing.Size(30, 30);
            this._btnMoveDown.TabIndex = 13;
            this._btnMoveDown.UseVisualStyleBackColor = true;
            this._btnMoveDown.Click += new System.EventHandler(this._btnMoveDown_Click);
            // 
            // _btnMoveUp
            // 
            this._btnMoveUp.Location = new System.Drawing.Point(443, 36);
            this._btnMoveUp.Name = "_btnMoveUp";
            this._btnMoveUp.Size = new System.Drawing.Size(30, 30);
            this._btnMoveUp.TabIndex = 12;
            this._btnMoveUp.UseVisualStyleBackColor = true;
            this._btnMoveUp.Click += new System.EventHandler(this._btnMoveUp_Click);
            // 
            // _btnSelect
            // 
            this._btnSelect.Location = new System.Drawing.Point(207, 150);
            this._btnSelect.Name = "_btnSelect";
            this._btnSelect.Size = new System.Drawing.Size(30, 30);
            this._btnSelect.TabIndex = 11;
            this._btnSelect.UseVisualStyleBackColor = true;
            this._btnSelect.Click += new System.EventHandler(this._btnSelect_Click);
            // 
            // _btnUnselect
            // 
            this._btnUnselect.Location = new System.Drawing.Point(207, 114);
            this._btnUnselect.Name = "_btnUnselect";
            this._btnUnselect.Size = new System.Drawing.Size(30, 30);
            this._btnUnselect.TabIndex = 10;
            this._btnUnselect.UseVisualStyleBackColor = true;
            this._btnUnselect.Click += new System.EventHandler(this._btnUnselect_Click);
            // 
            // _lbSelected
            // 
            this._lbSelected.FormattingEnabled = true;
            this._lbSelected.Location = new System.Drawing.Point(250, 36);
            this._lbSelected.Name = "_lbSelected";
            this._lbSelected.Size = new System.Drawing.Size(180, 225);
            this._lbSelected.TabIndex = 9;
            this._lbSelected.SelectedIndexChanged += new System.EventHandler(this._lbSelected_SelectedIndexChanged);
            // 
            // _lbAvailable
            // 
            this._lbAvailable.FormattingEnabled = true;
            this._lbAvailable.Location = new System.Drawing.Point(14, 36);
            this._lbAvailable.Name = "_lbAvailable";
            this._lbAvailable.Size = new System.Drawing.Size(180, 225);
            this._lbAvailable.TabIndex = 8;
            this._lbAvailable.SelectedIndexChanged += new System.EventHandler(this._lbAvailable_SelectedIndexChanged);
            // 
            // _tbNotice
            // 
            this._tbNotice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._tbNotice.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this._tbNotice.Location = new System.Drawing.Point(14, 274);
            this._tbNotice.Multiline = true;
            this._tbNotice.Name = "_tbNotice";
            this._tbNotice.ReadOnly = true;
            this._tbNotice.Size = new System.Drawing.Size(416, 65);
            this._tbNotice.TabIndex = 1;
            this._tbNotice.Text = "Please give priority to ID compnents, because the length of component name is mo" +
    "re longer.";
            // 
            // UCTargetName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tbNotice);
            this.Controls.Add(this._lblSelected);
            this.Controls.Add(this._lblAvailable);
            this.Controls.Add(this._btnMoveDown);
            this.Controls.Add(this._btnMoveUp);
            this.Controls.Add(this._btnSelect);
            this.Controls.Add(this._btnUnselect);
            this.Controls.Add(this._lbSelected);
            this.Controls.Add(this._lbAvailable);
            this.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Name = "UCTargetName";
            this.Size = new System.Drawing.Size(485, 356);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
