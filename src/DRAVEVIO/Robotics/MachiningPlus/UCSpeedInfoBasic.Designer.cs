using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio.Stations;
namespace DRAVEVIO.Robotics.MachiningPlus
{
  partial class UCSpeedInfoBasic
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
      this._speedDataGrid = new System.Windows.Forms.DataGridView();
      this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.m_grpSpeedSetting = new System.Windows.Forms.GroupBox();
      _motionSpeedCombo = new ComboBox();
      _resetButton = new Button();
      _nonProcessMotionSpeedCombo = new ComboBox();
      m_lblNonProcessSpeed = new Label();
      m_lblProcessSpeed = new Label();
      ((System.ComponentModel.ISupportInitialize)(this._speedDataGrid)).BeginInit();
      this.m_grpSpeedSetting.SuspendLayout();
      this.SuspendLayout();
      // 
      // _speedDataGrid
      // 
      this._speedDataGrid.AllowUserToResizeRows = false;
      this._speedDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._speedDataGrid.BackgroundColor = System.Drawing.Color.White;
      this._speedDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this._speedDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            Column5,
            Column6,
            Column7,
            Column8,
            Column9});
      this._speedDataGrid.Location = new System.Drawing.Point(3, 3);
      this._speedDataGrid.Name = "_speedDataGrid";
      this._speedDataGrid.RowHeadersWidth = 36;
      this._speedDataGrid.Size = new System.Drawing.Size(420, 237);
      this._speedDataGrid.TabIndex = 37;
      this._speedDataGrid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this._speedDataGrid_CellEnter);
      this._speedDataGrid.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this._speedDataGrid_RowValidating);
      this._speedDataGrid.UserDeletingRow += new DataGridViewRowCancelEventHandler(this._speedDataGrid_UserDeletingRow);
      // 
      // Column5
      // 
      this.Column5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column5.HeaderText = "Name";
      this.Column5.Name = "Column5";
      // 
      // Column6
      // 
      this.Column6.HeaderText = "TCP";
      this.Column6.Name = "Column6";
      this.Column6.Width = 60;
      // 
      // Column7
      // 
      this.Column7.HeaderText = "Ori";
      this.Column7.Name = "Column7";
      this.Column7.Width = 60;
      // 
      // Column8
      // 
      this.Column8.HeaderText = "Leax";
      this.Column8.Name = "Column8";
      this.Column8.Width = 60;
      // 
      // Column9
      // 
      this.Column9.HeaderText = "Reax";
      this.Column9.Name = "Column9";
      this.Column9.Width = 60;
      // 
      // m_grpSpeedSetting
      // 
      this.m_grpSpeedSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.m_grpSpeedSetting.Controls.Add(this._motionSpeedCombo);
      this.m_grpSpeedSetting.Controls.Add(this._resetButton);
      this.m_grpSpeedSetting.Controls.Add(this._nonProcessMotionSpeedCombo);
      this.m_grpSpeedSetting.Controls.Add(this.m_lblNonProcessSpeed);
      this.m_grpSpeedSetting.Controls.Add(this.m_lblProcessSpeed);
      this.m_grpSpeedSetting.Location = new System.Drawing.Point(3, 246);
      this.m_grpSpeedSetting.Name = "m_grpSpeedSetting";
      this.m_grpSpeedSetting.Size = new System.Drawing.Size(420, 118);
      this.m_grpSpeedSetting.TabIndex = 38;
      this.m_grpSpeedSetting.TabStop = false;
      this.m_grpSpeedSetting.Text = "Global Speed Settings";
      // 
      // _motionSpeedCombo
      // 
      this._motionSpeedCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._motionSpeedCombo.FormattingEnabled = true;
      this._motionSpeedCombo.Location = new System.Drawing.Point(147, 20);
      this._motionSpeedCombo.Margin = new System.Windows.Forms.Padding(2);
      this._motionSpeedCombo.Name = "_motionSpeedCombo";
      this._motionSpeedCombo.Size = new System.Drawing.Size(163, 21);
      this._motionSpeedCombo.TabIndex = 43;
      // 
      // _resetButton
      // 
      this._resetButton.Location = new System.Drawing.Point(8, 80);
      this._resetButton.Name = "_resetButton";
      this._resetButton.Size = new System.Drawing.Size(133, 23);
      this._resetButton.TabIndex = 47;
      this._resetButton.Text = "Overwrite All Targets";
      this._resetButton.UseVisualStyleBackColor = true;
      this._resetButton.Click += new System.EventHandler(this._resetButton_Click);
      // 
      // _nonProcessMotionSpeedCombo
      // 
      this._nonProcessMotionSpeedCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._nonProcessMotionSpeedCombo.FormattingEnabled = true;
      this._nonProcessMotionSpeedCombo.Location = new System.Drawing.Point(147, 49);
      this._nonProcessMotionSpeedCombo.Name = "_nonProcessMotionSpeedCombo";
      this._nonProcessMotionSpeedCombo.Size = new System.Drawing.Size(163, 21);
      this._nonProcessMotionSpeedCombo.TabIndex = 46;
      // 
      // m_lblNonProcessSpeed
      // 
      this.m_lblNonProcessSpeed.AutoSize = true;
      this.m_lblNonProcessSpeed.Location = new System.Drawing.Point(6, 52);
      this.m_lblNonProcessSpeed.Name = "m_lblNonProcessSpeed";
      this.m_lblNonProcessSpeed.Size = new System.Drawing.Size(135, 13);
      this.m_lblNonProcessSpeed.TabIndex = 45;
      this.m_lblNonProcessSpeed.Text = "Non Process Move Speed:";
      // 
      // m_lblProcessSpeed
      // 
      this.m_lblProcessSpeed.AutoSize = true;
      this.m_lblProcessSpeed.Location = new System.Drawing.Point(6, 26);
      this.m_lblProcessSpeed.Name = "m_lblProcessSpeed";
      this.m_lblProcessSpeed.Size = new System.Drawing.Size(112, 13);
      this.m_lblProcessSpeed.TabIndex = 44;
      this.m_lblProcessSpeed.Text = "Process Move Speed:";
      // 
      // UCSpeedInfoBasic
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_grpSpeedSetting);
      this.Controls.Add(this._speedDataGrid);
      this.Name = "UCSpeedInfoBasic";
      this.Size = new System.Drawing.Size(426, 377);
      ((System.ComponentModel.ISupportInitialize)(this._speedDataGrid)).EndInit();
      this.m_grpSpeedSetting.ResumeLayout(false);
      this.m_grpSpeedSetting.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private DataGridView _speedDataGrid;
    private DataGridViewTextBoxColumn Column5;
    private DataGridViewTextBoxColumn Column6;
    private DataGridViewTextBoxColumn Column7;
    private DataGridViewTextBoxColumn Column8;
    private DataGridViewTextBoxColumn Column9;
    private GroupBox m_grpSpeedSetting;
    private ComboBox _motionSpeedCombo;
    private Button _resetButton;
    private ComboBox _nonProcessMotionSpeedCombo;
    private Label m_lblNonProcessSpeed;
    private Label m_lblProcessSpeed;
  }
}
