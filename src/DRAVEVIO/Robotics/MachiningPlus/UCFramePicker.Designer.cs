using DRAVEVIO.Robotics.Process.UIControls;
namespace DRAVEVIO.Robotics.MachiningPlus
{
    partial class UCFramePicker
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_grpSpecifyFrame = new CollapsibleGroupBox();
            this.m_orientation = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.OrientationControl();
            this.m_btnReverse = new System.Windows.Forms.Button();
            this.m_position = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this.m_selectType = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_grpSpecifyFrame.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpSpecifyFrame
            // 
            this.m_grpSpecifyFrame.Collapsed = false;
            this.m_grpSpecifyFrame.CollapseHeight = 100;
            this.m_grpSpecifyFrame.Controls.Add(this.m_orientation);
            this.m_grpSpecifyFrame.Controls.Add(this.m_btnReverse);
            this.m_grpSpecifyFrame.Controls.Add(this.m_position);
            this.m_grpSpecifyFrame.Controls.Add(this.m_selectType);
            this.m_grpSpecifyFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grpSpecifyFrame.Location = new System.Drawing.Point(0, 0);
            this.m_grpSpecifyFrame.Name = "m_grpSpecifyFrame";
            this.m_grpSpecifyFrame.Size = new System.Drawing.Size(271, 156);
            this.m_grpSpecifyFrame.TabIndex = 15;
            this.m_grpSpecifyFrame.TabStop = false;
            this.m_grpSpecifyFrame.Text = "Specify Frame";
            this.m_grpSpecifyFrame.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(this.groupBox1_CollapseChanged);
            // 
            // m_orientation
            // 
            this.m_orientation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_orientation.ErrorProviderControl = null;
            this.m_orientation.ExpressionErrorString = "Bad Expression";
            this.m_orientation.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Angle;
            this.m_orientation.LabelText = "Orientation";
            this.m_orientation.Location = new System.Drawing.Point(10, 85);
            this.m_orientation.MaxValueErrorString = "Value exceeds maximum";
            this.m_orientation.MinValueErrorString = "Value is below minimum";
            this.m_orientation.Name = "m_orientation";
            this.m_orientation.NumTextBoxes = 3;
            this.m_orientation.ReadOnly = false;
            this.m_orientation.ShowLabel = true;
            this.m_orientation.Size = new System.Drawing.Size(250, 34);
            this.m_orientation.TabIndex = 14;
            this.m_orientation.Text = "orientationControl1";
            this.toolTip1.SetToolTip(this.m_orientation, "This orientation is based on the workobject selected in the geometry");
            this.m_orientation.VerticalLayout = false;
            this.m_orientation.ValueChanged += new System.EventHandler(this.m_orientation_Click);
            this.m_orientation.Enter += new System.EventHandler(this.m_orientation_Enter);
            this.m_orientation.Leave += new System.EventHandler(this.m_orientation_Leave);
            // 
            // m_btnReverse
            // 
            this.m_btnReverse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnReverse.Location = new System.Drawing.Point(230, 122);
            this.m_btnReverse.Name = "m_btnReverse";
            this.m_btnReverse.Size = new System.Drawing.Size(32, 32);
            this.m_btnReverse.TabIndex = 5;
            this.m_btnReverse.UseVisualStyleBackColor = true;
            this.m_btnReverse.Click += new System.EventHandler(this.m_btnReverse_Click);
            // 
            // m_position
            // 
            this.m_position.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_position.ErrorProviderControl = null;
            this.m_position.ExpressionErrorString = "Bad Expression";
            this.m_position.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.m_position.LabelText = "Origin (mm)";
            this.m_position.Location = new System.Drawing.Point(11, 45);
            this.m_position.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_position.MaxValueErrorString = "Value exceeds maximum";
            this.m_position.MinValueErrorString = "Value is below minimum";
            this.m_position.Name = "m_position";
            this.m_position.NumTextBoxes = 3;
            this.m_position.ReadOnly = false;
            this.m_position.RefCoordSys = null;
            this.m_position.ShowLabel = true;
            this.m_position.Size = new System.Drawing.Size(250, 34);
            this.m_position.TabIndex = 12;
            this.m_position.Text = "positionControl2";
            this.toolTip1.SetToolTip(this.m_position, "This point is based on the workobject selected in the geometry");
            this.m_position.VerticalLayout = false;
            this.m_position.ValueChanged += new System.EventHandler(this.m_position_Change);
            this.m_position.Enter += new System.EventHandler(this.m_position_Enter);
            this.m_position.Leave += new System.EventHandler(this.m_position_Leave);
            // 
            // m_selectType
            // 
            this.m_selectType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_selectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_selectType.FormattingEnabled = true;
            this.m_selectType.Location = new System.Drawing.Point(11, 19);
            this.m_selectType.Name = "m_selectType";
            this.m_selectType.Size = new System.Drawing.Size(250, 21);
            this.m_selectType.TabIndex = 13;
            this.m_selectType.SelectedIndexChanged += new System.EventHandler(this.m_selectType_SelectedIndexChanged);
            // 
            // UCFramePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grpSpecifyFrame);
            this.Name = "UCFramePicker";
            this.Size = new System.Drawing.Size(271, 156);
            this.m_grpSpecifyFrame.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_btnReverse;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl m_position;
        private System.Windows.Forms.ComboBox m_selectType;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.OrientationControl m_orientation;
        private CollapsibleGroupBox m_grpSpecifyFrame;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
