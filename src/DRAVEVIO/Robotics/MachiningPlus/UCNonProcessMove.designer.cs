using DRAVEVIO.Robotics.Process.UIControls;
namespace DRAVEVIO.Robotics.MachiningPlus
{
    partial class UCNonProcessMove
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
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnPreview = new System.Windows.Forms.Button();
            this.m_grpOther = new CollapsibleGroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_cbMoveJ = new System.Windows.Forms.CheckBox();
            this.m_numDistance = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_cbNonProcessMove = new System.Windows.Forms.CheckBox();
            this.m_lblBufferDistance = new System.Windows.Forms.Label();
            this.m_grpTransfer = new CollapsibleGroupBox();
            this.m_cbTransfer = new System.Windows.Forms.ComboBox();
            this.m_lblTransferType = new System.Windows.Forms.Label();
            this.m_numSafeZ = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_lblSafeHeight = new System.Windows.Forms.Label();
            this.m_grpDeparting = new CollapsibleGroupBox();
            this.m_comDepart = new System.Windows.Forms.ComboBox();
            this.m_lblDepartingType = new System.Windows.Forms.Label();
            this.m_panDepartingArc = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_numArcRadius2 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_numArcAngle2 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_pbDepartingArc = new System.Windows.Forms.PictureBox();
            this.m_panDeparting = new System.Windows.Forms.Panel();
            this.m_lblDepartingRz = new System.Windows.Forms.Label();
            this.m_numAngle22 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_lblDepartingRy = new System.Windows.Forms.Label();
            this.m_lblDepartingLength = new System.Windows.Forms.Label();
            this.m_pbDeparting = new System.Windows.Forms.PictureBox();
            this.m_numLength2 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_numAngle2 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_lvDeparting = new System.Windows.Forms.ListView();
            this.num = new System.Windows.Forms.ColumnHeader();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.note = new System.Windows.Forms.ColumnHeader();
            this.m_grpApproach = new CollapsibleGroupBox();
            this.m_panApproachArc = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_numArcRadius1 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_numArcAngle1 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_pbApproachArc = new System.Windows.Forms.PictureBox();
            this.m_panApproach = new System.Windows.Forms.Panel();
            this.m_lblApproachRz = new System.Windows.Forms.Label();
            this.m_numAngle12 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_lblApproachRy = new System.Windows.Forms.Label();
            this.m_lblApproachLength = new System.Windows.Forms.Label();
            this.m_pbApproach = new System.Windows.Forms.PictureBox();
            this.m_numLength1 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_numAngle1 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_lvApproach = new System.Windows.Forms.ListView();
            this.num1 = new System.Windows.Forms.ColumnHeader();
            this.name1 = new System.Windows.Forms.ColumnHeader();
            this.note1 = new System.Windows.Forms.ColumnHeader();
            this.m_comApproach = new System.Windows.Forms.ComboBox();
            this.m_lblApproachType = new System.Windows.Forms.Label();
            this.m_grpOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.m_grpTransfer.SuspendLayout();
            this.m_grpDeparting.SuspendLayout();
            this.m_panDepartingArc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDepartingArc)).BeginInit();
            this.m_panDeparting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDeparting)).BeginInit();
            this.m_grpApproach.SuspendLayout();
            this.m_panApproachArc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbApproachArc)).BeginInit();
            this.m_panApproach.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbApproach)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(85, 588);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(165, 588);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 4;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnPreview
            // 
            this.m_btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreview.Location = new System.Drawing.Point(6, 588);
            this.m_btnPreview.Name = "m_btnPreview";
            this.m_btnPreview.Size = new System.Drawing.Size(75, 23);
            this.m_btnPreview.TabIndex = 16;
            this.m_btnPreview.Text = "Preview";
            this.m_btnPreview.UseVisualStyleBackColor = true;
            this.m_btnPreview.Click += new System.EventHandler(this.m_btnPreview_Click);
            // 
            // m_grpOther
            // 
            this.m_grpOther.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpOther.Collapsed = false;
            this.m_grpOther.CollapseHeight = 22;
            this.m_grpOther.Controls.Add(this.pictureBox1);
            this.m_grpOther.Controls.Add(this.m_cbMoveJ);
            this.m_grpOther.Controls.Add(this.m_numDistance);
            this.m_grpOther.Controls.Add(this.m_cbNonProcessMove);
            this.m_grpOther.Controls.Add(this.m_lblBufferDistance);
            this.m_grpOther.Location = new System.Drawing.Point(0, 443);
            this.m_grpOther.Name = "m_grpOther";
            this.m_grpOther.Size = new System.Drawing.Size(240, 140);
            this.m_grpOther.TabIndex = 15;
            this.m_grpOther.TabStop = false;
            this.m_grpOther.Text = "Other";
            this.m_grpOther.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(this.collapsibleGroupBox4_CollapseChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::DRAVEVIO.Robotics.MachiningPlus.Resources.operation_non_process_move_buffer;
            this.pictureBox1.Location = new System.Drawing.Point(8, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(218, 68);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 19;
            this.pictureBox1.TabStop = false;
            // 
            // m_cbMoveJ
            // 
            this.m_cbMoveJ.AutoSize = true;
            this.m_cbMoveJ.Location = new System.Drawing.Point(12, 49);
            this.m_cbMoveJ.Name = "m_cbMoveJ";
            this.m_cbMoveJ.Size = new System.Drawing.Size(201, 17);
            this.m_cbMoveJ.TabIndex = 18;
            this.m_cbMoveJ.Text = "Use MoveJ for all Non-process Move";
            this.m_cbMoveJ.UseVisualStyleBackColor = true;
            // 
            // m_numDistance
            // 
            this.m_numDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numDistance.ErrorProviderControl = null;
            this.m_numDistance.ExpressionErrorString = "Bad Expression";
            this.m_numDistance.LabelText = null;
            this.m_numDistance.Location = new System.Drawing.Point(113, 93);
            this.m_numDistance.MaxValue = 1000000000D;
            this.m_numDistance.MaxValueErrorString = "Value exceeds maximum";
            this.m_numDistance.MinValue = 0D;
            this.m_numDistance.MinValueErrorString = "Value is below minimum";
            this.m_numDistance.Name = "m_numDistance";
            this.m_numDistance.NumDecimals = 3;
            this.m_numDistance.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.m_numDistance.ReadOnly = false;
            this.m_numDistance.ShowLabel = false;
            this.m_numDistance.Size = new System.Drawing.Size(117, 20);
            this.m_numDistance.StepSize = 1D;
            this.m_numDistance.TabIndex = 11;
            this.m_numDistance.Text = "numericTextBox1";
            this.m_numDistance.UserEdited = false;
            this.m_numDistance.Value = 0D;
            // 
            // m_cbNonProcessMove
            // 
            this.m_cbNonProcessMove.AutoSize = true;
            this.m_cbNonProcessMove.Location = new System.Drawing.Point(13, 119);
            this.m_cbNonProcessMove.Name = "m_cbNonProcessMove";
            this.m_cbNonProcessMove.Size = new System.Drawing.Size(202, 17);
            this.m_cbNonProcessMove.TabIndex = 17;
            this.m_cbNonProcessMove.Text = "Add Non-process move at breakpoint";
            this.m_cbNonProcessMove.UseVisualStyleBackColor = true;
            // 
            // m_lblBufferDistance
            // 
            this.m_lblBufferDistance.AutoSize = true;
            this.m_lblBufferDistance.Location = new System.Drawing.Point(9, 96);
            this.m_lblBufferDistance.Name = "m_lblBufferDistance";
            this.m_lblBufferDistance.Size = new System.Drawing.Size(105, 13);
            this.m_lblBufferDistance.TabIndex = 12;
            this.m_lblBufferDistance.Text = "Buffer Distance (mm)";
            // 
            // m_grpTransfer
            // 
            this.m_grpTransfer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpTransfer.Collapsed = false;
            this.m_grpTransfer.CollapseHeight = 22;
            this.m_grpTransfer.Controls.Add(this.m_cbTransfer);
            this.m_grpTransfer.Controls.Add(this.m_lblTransferType);
            this.m_grpTransfer.Controls.Add(this.m_numSafeZ);
            this.m_grpTransfer.Controls.Add(this.m_lblSafeHeight);
            this.m_grpTransfer.Location = new System.Drawing.Point(0, 374);
            this.m_grpTransfer.Name = "m_grpTransfer";
            this.m_grpTransfer.Size = new System.Drawing.Size(240, 68);
            this.m_grpTransfer.TabIndex = 14;
            this.m_grpTransfer.TabStop = false;
            this.m_grpTransfer.Text = "Transfer";
            this.m_grpTransfer.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(this.collapsibleGroupBox3_CollapseChanged);
            // 
            // m_cbTransfer
            // 
            this.m_cbTransfer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cbTransfer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbTransfer.FormattingEnabled = true;
            this.m_cbTransfer.Items.AddRange(new object[] {
            "Use Approach/Departing",
            "Lift for safe height",
            "Direct connect"});
            this.m_cbTransfer.Location = new System.Drawing.Point(113, 17);
            this.m_cbTransfer.Name = "m_cbTransfer";
            this.m_cbTransfer.Size = new System.Drawing.Size(117, 21);
            this.m_cbTransfer.TabIndex = 9;
            this.m_cbTransfer.SelectedIndexChanged += new System.EventHandler(this.m_cbTransfer_SelectedIndexChanged);
            // 
            // m_lblTransferType
            // 
            this.m_lblTransferType.AutoSize = true;
            this.m_lblTransferType.Location = new System.Drawing.Point(9, 20);
            this.m_lblTransferType.Name = "m_lblTransferType";
            this.m_lblTransferType.Size = new System.Drawing.Size(73, 13);
            this.m_lblTransferType.TabIndex = 10;
            this.m_lblTransferType.Text = "Transfer Type";
            // 
            // m_numSafeZ
            // 
            this.m_numSafeZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numSafeZ.ErrorProviderControl = null;
            this.m_numSafeZ.ExpressionErrorString = "Bad Expression";
            this.m_numSafeZ.LabelText = null;
            this.m_numSafeZ.Location = new System.Drawing.Point(113, 43);
            this.m_numSafeZ.MaxValue = 1000000000D;
            this.m_numSafeZ.MaxValueErrorString = "Value exceeds maximum";
            this.m_numSafeZ.MinValue = 0D;
            this.m_numSafeZ.MinValueErrorString = "Value is below minimum";
            this.m_numSafeZ.Name = "m_numSafeZ";
            this.m_numSafeZ.NumDecimals = 3;
            this.m_numSafeZ.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.m_numSafeZ.ReadOnly = false;
            this.m_numSafeZ.ShowLabel = false;
            this.m_numSafeZ.Size = new System.Drawing.Size(117, 20);
            this.m_numSafeZ.StepSize = 1D;
            this.m_numSafeZ.TabIndex = 11;
            this.m_numSafeZ.Text = "numericTextBox1";
            this.m_numSafeZ.UserEdited = false;
            this.m_numSafeZ.Value = 0D;
            // 
            // m_lblSafeHeight
            // 
            this.m_lblSafeHeight.AutoSize = true;
            this.m_lblSafeHeight.Location = new System.Drawing.Point(9, 46);
            this.m_lblSafeHeight.Name = "m_lblSafeHeight";
            this.m_lblSafeHeight.Size = new System.Drawing.Size(88, 13);
            this.m_lblSafeHeight.TabIndex = 12;
            this.m_lblSafeHeight.Text = "Safe Height (mm)";
            // 
            // m_grpDeparting
            // 
            this.m_grpDeparting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpDeparting.Collapsed = false;
            this.m_grpDeparting.CollapseHeight = 22;
            this.m_grpDeparting.Controls.Add(this.m_comDepart);
            this.m_grpDeparting.Controls.Add(this.m_lblDepartingType);
            this.m_grpDeparting.Controls.Add(this.m_panDepartingArc);
            this.m_grpDeparting.Controls.Add(this.m_panDeparting);
            this.m_grpDeparting.Controls.Add(this.m_lvDeparting);
            this.m_grpDeparting.Location = new System.Drawing.Point(0, 191);
            this.m_grpDeparting.Name = "m_grpDeparting";
            this.m_grpDeparting.Size = new System.Drawing.Size(240, 183);
            this.m_grpDeparting.TabIndex = 7;
            this.m_grpDeparting.TabStop = false;
            this.m_grpDeparting.Text = "Departing";
            this.m_grpDeparting.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(this.collapsibleGroupBox2_CollapseChanged);
            // 
            // m_comDepart
            // 
            this.m_comDepart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comDepart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comDepart.FormattingEnabled = true;
            this.m_comDepart.Items.AddRange(new object[] {
            "Linear",
            "Circle",
            "Select Template",
            "Same as Approach"});
            this.m_comDepart.Location = new System.Drawing.Point(113, 16);
            this.m_comDepart.Name = "m_comDepart";
            this.m_comDepart.Size = new System.Drawing.Size(117, 21);
            this.m_comDepart.TabIndex = 7;
            this.m_comDepart.SelectedIndexChanged += new System.EventHandler(this.m_comDepart_SelectedIndexChanged);
            // 
            // m_lblDepartingType
            // 
            this.m_lblDepartingType.AutoSize = true;
            this.m_lblDepartingType.Location = new System.Drawing.Point(9, 20);
            this.m_lblDepartingType.Name = "m_lblDepartingType";
            this.m_lblDepartingType.Size = new System.Drawing.Size(80, 13);
            this.m_lblDepartingType.TabIndex = 8;
            this.m_lblDepartingType.Text = "Departing Type";
            // 
            // m_panDepartingArc
            // 
            this.m_panDepartingArc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panDepartingArc.Controls.Add(this.label3);
            this.m_panDepartingArc.Controls.Add(this.label4);
            this.m_panDepartingArc.Controls.Add(this.m_numArcRadius2);
            this.m_panDepartingArc.Controls.Add(this.m_numArcAngle2);
            this.m_panDepartingArc.Controls.Add(this.m_pbDepartingArc);
            this.m_panDepartingArc.Location = new System.Drawing.Point(12, 43);
            this.m_panDepartingArc.Name = "m_panDepartingArc";
            this.m_panDepartingArc.Size = new System.Drawing.Size(218, 108);
            this.m_panDepartingArc.TabIndex = 19;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-1, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 21;
            this.label3.Text = "Angle (deg)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(-1, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Radius (mm)";
            // 
            // m_numArcRadius2
            // 
            this.m_numArcRadius2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numArcRadius2.ErrorProviderControl = null;
            this.m_numArcRadius2.ExpressionErrorString = "Bad Expression";
            this.m_numArcRadius2.LabelText = null;
            this.m_numArcRadius2.Location = new System.Drawing.Point(101, 54);
            this.m_numArcRadius2.MaxValue = 1000000000D;
            this.m_numArcRadius2.MaxValueErrorString = "Value exceeds maximum";
            this.m_numArcRadius2.MinValue = 0D;
            this.m_numArcRadius2.MinValueErrorString = "Value is below minimum";
            this.m_numArcRadius2.Name = "m_numArcRadius2";
            this.m_numArcRadius2.NumDecimals = 3;
            this.m_numArcRadius2.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.m_numArcRadius2.ReadOnly = false;
            this.m_numArcRadius2.ShowLabel = false;
            this.m_numArcRadius2.Size = new System.Drawing.Size(117, 20);
            this.m_numArcRadius2.StepSize = 1D;
            this.m_numArcRadius2.TabIndex = 20;
            this.m_numArcRadius2.Text = "numericTextBox2";
            this.m_numArcRadius2.UserEdited = false;
            this.m_numArcRadius2.Value = 0D;
            // 
            // m_numArcAngle2
            // 
            this.m_numArcAngle2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numArcAngle2.ErrorProviderControl = null;
            this.m_numArcAngle2.ExpressionErrorString = "Bad Expression";
            this.m_numArcAngle2.LabelText = "Length";
            this.m_numArcAngle2.Location = new System.Drawing.Point(101, 77);
            this.m_numArcAngle2.MaxValue = 180D;
            this.m_numArcAngle2.MaxValueErrorString = "Value exceeds maximum";
            this.m_numArcAngle2.MinValue = -180D;
            this.m_numArcAngle2.MinValueErrorString = "Value is below minimum";
            this.m_numArcAngle2.Name = "m_numArcAngle2";
            this.m_numArcAngle2.NumDecimals = 3;
            this.m_numArcAngle2.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.DimensionlessRatioAngle;
            this.m_numArcAngle2.ReadOnly = false;
            this.m_numArcAngle2.ShowLabel = false;
            this.m_numArcAngle2.Size = new System.Drawing.Size(117, 20);
            this.m_numArcAngle2.StepSize = 1D;
            this.m_numArcAngle2.TabIndex = 18;
            this.m_numArcAngle2.Text = "numericTextBox1";
            this.m_numArcAngle2.UserEdited = false;
            this.m_numArcAngle2.Value = 0D;
            // 
            // m_pbDepartingArc
            // 
            this.m_pbDepartingArc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbDepartingArc.Location = new System.Drawing.Point(0, 0);
            this.m_pbDepartingArc.Name = "m_pbDepartingArc";
            this.m_pbDepartingArc.Size = new System.Drawing.Size(217, 50);
            this.m_pbDepartingArc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pbDepartingArc.TabIndex = 0;
            this.m_pbDepartingArc.TabStop = false;
            // 
            // m_panDeparting
            // 
            this.m_panDeparting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panDeparting.Controls.Add(this.m_lblDepartingRz);
            this.m_panDeparting.Controls.Add(this.m_numAngle22);
            this.m_panDeparting.Controls.Add(this.m_lblDepartingRy);
            this.m_panDeparting.Controls.Add(this.m_lblDepartingLength);
            this.m_panDeparting.Controls.Add(this.m_pbDeparting);
            this.m_panDeparting.Controls.Add(this.m_numLength2);
            this.m_panDeparting.Controls.Add(this.m_numAngle2);
            this.m_panDeparting.Location = new System.Drawing.Point(12, 43);
            this.m_panDeparting.Name = "m_panDeparting";
            this.m_panDeparting.Size = new System.Drawing.Size(218, 137);
            this.m_panDeparting.TabIndex = 18;
            // 
            // m_lblDepartingRz
            // 
            this.m_lblDepartingRz.AutoSize = true;
            this.m_lblDepartingRz.Location = new System.Drawing.Point(-1, 118);
            this.m_lblDepartingRz.Name = "m_lblDepartingRz";
            this.m_lblDepartingRz.Size = new System.Drawing.Size(47, 13);
            this.m_lblDepartingRz.TabIndex = 19;
            this.m_lblDepartingRz.Text = "Rz (deg)";
            // 
            // m_numAngle22
            // 
            this.m_numAngle22.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numAngle22.ErrorProviderControl = null;
            this.m_numAngle22.ExpressionErrorString = "Bad Expression";
            this.m_numAngle22.LabelText = "Length";
            this.m_numAngle22.Location = new System.Drawing.Point(101, 114);
            this.m_numAngle22.MaxValue = 180D;
            this.m_numAngle22.MaxValueErrorString = "Value exceeds maximum";
            this.m_numAngle22.MinValue = -180D;
            this.m_numAngle22.MinValueErrorString = "Value is below minimum";
            this.m_numAngle22.Name = "m_numAngle22";
            this.m_numAngle22.NumDecimals = 3;
            this.m_numAngle22.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.DimensionlessRatioAngle;
            this.m_numAngle22.ReadOnly = false;
            this.m_numAngle22.ShowLabel = false;
            this.m_numAngle22.Size = new System.Drawing.Size(117, 20);
            this.m_numAngle22.StepSize = 1D;
            this.m_numAngle22.TabIndex = 18;
            this.m_numAngle22.Text = "numericTextBox1";
            this.m_numAngle22.UserEdited = false;
            this.m_numAngle22.Value = 0D;
            // 
            // m_lblDepartingRy
            // 
            this.m_lblDepartingRy.AutoSize = true;
            this.m_lblDepartingRy.Location = new System.Drawing.Point(-1, 95);
            this.m_lblDepartingRy.Name = "m_lblDepartingRy";
            this.m_lblDepartingRy.Size = new System.Drawing.Size(47, 13);
            this.m_lblDepartingRy.TabIndex = 17;
            this.m_lblDepartingRy.Text = "Ry (deg)";
            // 
            // m_lblDepartingLength
            // 
            this.m_lblDepartingLength.AutoSize = true;
            this.m_lblDepartingLength.Location = new System.Drawing.Point(-1, 72);
            this.m_lblDepartingLength.Name = "m_lblDepartingLength";
            this.m_lblDepartingLength.Size = new System.Drawing.Size(65, 13);
            this.m_lblDepartingLength.TabIndex = 13;
            this.m_lblDepartingLength.Text = "Length (mm)";
            // 
            // m_pbDeparting
            // 
            this.m_pbDeparting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbDeparting.Location = new System.Drawing.Point(0, 0);
            this.m_pbDeparting.Name = "m_pbDeparting";
            this.m_pbDeparting.Size = new System.Drawing.Size(218, 64);
            this.m_pbDeparting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pbDeparting.TabIndex = 16;
            this.m_pbDeparting.TabStop = false;
            // 
            // m_numLength2
            // 
            this.m_numLength2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numLength2.ErrorProviderControl = null;
            this.m_numLength2.ExpressionErrorString = "Bad Expression";
            this.m_numLength2.LabelText = null;
            this.m_numLength2.Location = new System.Drawing.Point(101, 68);
            this.m_numLength2.MaxValue = 1000000000D;
            this.m_numLength2.MaxValueErrorString = "Value exceeds maximum";
            this.m_numLength2.MinValue = 0D;
            this.m_numLength2.MinValueErrorString = "Value is below minimum";
            this.m_numLength2.Name = "m_numLength2";
            this.m_numLength2.NumDecimals = 3;
            this.m_numLength2.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.m_numLength2.ReadOnly = false;
            this.m_numLength2.ShowLabel = false;
            this.m_numLength2.Size = new System.Drawing.Size(117, 20);
            this.m_numLength2.StepSize = 1D;
            this.m_numLength2.TabIndex = 13;
            this.m_numLength2.Text = "numericTextBox2";
            this.m_numLength2.UserEdited = false;
            this.m_numLength2.Value = 0D;
            // 
            // m_numAngle2
            // 
            this.m_numAngle2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numAngle2.ErrorProviderControl = null;
            this.m_numAngle2.ExpressionErrorString = "Bad Expression";
            this.m_numAngle2.LabelText = "Length";
            this.m_numAngle2.Location = new System.Drawing.Point(101, 91);
            this.m_numAngle2.MaxValue = 180D;
            this.m_numAngle2.MaxValueErrorString = "Value exceeds maximum";
            this.m_numAngle2.MinValue = -180D;
            this.m_numAngle2.MinValueErrorString = "Value is below minimum";
            this.m_numAngle2.Name = "m_numAngle2";
            this.m_numAngle2.NumDecimals = 3;
            this.m_numAngle2.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.DimensionlessRatioAngle;
            this.m_numAngle2.ReadOnly = false;
            this.m_numAngle2.ShowLabel = false;
            this.m_numAngle2.Size = new System.Drawing.Size(117, 20);
            this.m_numAngle2.StepSize = 1D;
            this.m_numAngle2.TabIndex = 12;
            this.m_numAngle2.Text = "numericTextBox1";
            this.m_numAngle2.UserEdited = false;
            this.m_numAngle2.Value = 0D;
            // 
            // m_lvDeparting
            // 
            this.m_lvDeparting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lvDeparting.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.num,
            this.name,
            this.note});
            this.m_lvDeparting.FullRowSelect = true;
            this.m_lvDeparting.GridLines = true;
            this.m_lvDeparting.HideSelection = false;
            this.m_lvDeparting.Location = new System.Drawing.Point(12, 43);
            this.m_lvDeparting.Name = "m_lvDeparting";
            this.m_lvDeparting.Size = new System.Drawing.Size(218, 137);
            this.m_lvDeparting.TabIndex = 16;
            this.m_lvDeparting.UseCompatibleStateImageBehavior = false;
            this.m_lvDeparting.View = System.Windows.Forms.View.Details;
            // 
            // num
            // 
            this.num.Text = "No.";
            this.num.Width = 31;
            // 
            // name
            // 
            this.name.Text = "Name";
            this.name.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.name.Width = 126;
            // 
            // note
            // 
            this.note.Text = "Note";
            this.note.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.note.Width = 36;
            // 
            // m_grpApproach
            // 
            this.m_grpApproach.Collapsed = false;
            this.m_grpApproach.CollapseHeight = 22;
            this.m_grpApproach.Controls.Add(this.m_panApproachArc);
            this.m_grpApproach.Controls.Add(this.m_panApproach);
            this.m_grpApproach.Controls.Add(this.m_lvApproach);
            this.m_grpApproach.Controls.Add(this.m_comApproach);
            this.m_grpApproach.Controls.Add(this.m_lblApproachType);
            this.m_grpApproach.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_grpApproach.Location = new System.Drawing.Point(0, 0);
            this.m_grpApproach.Name = "m_grpApproach";
            this.m_grpApproach.Size = new System.Drawing.Size(240, 189);
            this.m_grpApproach.TabIndex = 13;
            this.m_grpApproach.TabStop = false;
            this.m_grpApproach.Text = "Approach";
            this.m_grpApproach.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(this.collapsibleGroupBox1_CollapseChanged);
            // 
            // m_panApproachArc
            // 
            this.m_panApproachArc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panApproachArc.Controls.Add(this.label1);
            this.m_panApproachArc.Controls.Add(this.label2);
            this.m_panApproachArc.Controls.Add(this.m_numArcRadius1);
            this.m_panApproachArc.Controls.Add(this.m_numArcAngle1);
            this.m_panApproachArc.Controls.Add(this.m_pbApproachArc);
            this.m_panApproachArc.Location = new System.Drawing.Point(12, 43);
            this.m_panApproachArc.Name = "m_panApproachArc";
            this.m_panApproachArc.Size = new System.Drawing.Size(218, 108);
            this.m_panApproachArc.TabIndex = 18;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-1, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "Angle (deg)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-1, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Radius (mm)";
            // 
            // m_numArcRadius1
            // 
            this.m_numArcRadius1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numArcRadius1.ErrorProviderControl = null;
            this.m_numArcRadius1.ExpressionErrorString = "Bad Expression";
            this.m_numArcRadius1.LabelText = null;
            this.m_numArcRadius1.Location = new System.Drawing.Point(101, 54);
            this.m_numArcRadius1.MaxValue = 1000000000D;
            this.m_numArcRadius1.MaxValueErrorString = "Value exceeds maximum";
            this.m_numArcRadius1.MinValue = 0D;
            this.m_numArcRadius1.MinValueErrorString = "Value is below minimum";
            this.m_numArcRadius1.Name = "m_numArcRadius1";
            this.m_numArcRadius1.NumDecimals = 3;
            this.m_numArcRadius1.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.m_numArcRadius1.ReadOnly = false;
            this.m_numArcRadius1.ShowLabel = false;
            this.m_numArcRadius1.Size = new System.Drawing.Size(117, 20);
            this.m_numArcRadius1.StepSize = 1D;
            this.m_numArcRadius1.TabIndex = 20;
            this.m_numArcRadius1.Text = "numericTextBox2";
            this.m_numArcRadius1.UserEdited = false;
            this.m_numArcRadius1.Value = 0D;
            // 
            // m_numArcAngle1
            // 
            this.m_numArcAngle1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numArcAngle1.ErrorProviderControl = null;
            this.m_numArcAngle1.ExpressionErrorString = "Bad Expression";
            this.m_numArcAngle1.LabelText = "Length";
            this.m_numArcAngle1.Location = new System.Drawing.Point(101, 77);
            this.m_numArcAngle1.MaxValue = 180D;
            this.m_numArcAngle1.MaxValueErrorString = "Value exceeds maximum";
            this.m_numArcAngle1.MinValue = -180D;
            this.m_numArcAngle1.MinValueErrorString = "Value is below minimum";
            this.m_numArcAngle1.Name = "m_numArcAngle1";
            this.m_numArcAngle1.NumDecimals = 3;
            this.m_numArcAngle1.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.DimensionlessRatioAngle;
            this.m_numArcAngle1.ReadOnly = false;
            this.m_numArcAngle1.ShowLabel = false;
            this.m_numArcAngle1.Size = new System.Drawing.Size(117, 20);
            this.m_numArcAngle1.StepSize = 1D;
            this.m_numArcAngle1.TabIndex = 18;
            this.m_numArcAngle1.Text = "numericTextBox1";
            this.m_numArcAngle1.UserEdited = false;
            this.m_numArcAngle1.Value = 0D;
            // 
            // m_pbApproachArc
            // 
            this.m_pbApproachArc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbApproachArc.Location = new System.Drawing.Point(0, 0);
            this.m_pbApproachArc.Name = "m_pbApproachArc";
            this.m_pbApproachArc.Size = new System.Drawing.Size(217, 50);
            this.m_pbApproachArc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pbApproachArc.TabIndex = 0;
            this.m_pbApproachArc.TabStop = false;
            // 
            // m_panApproach
            // 
            this.m_panApproach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panApproach.Controls.Add(this.m_lblApproachRz);
            this.m_panApproach.Controls.Add(this.m_numAngle12);
            this.m_panApproach.Controls.Add(this.m_lblApproachRy);
            this.m_panApproach.Controls.Add(this.m_lblApproachLength);
            this.m_panApproach.Controls.Add(this.m_pbApproach);
            this.m_panApproach.Controls.Add(this.m_numLength1);
            this.m_panApproach.Controls.Add(this.m_numAngle1);
            this.m_panApproach.Location = new System.Drawing.Point(12, 43);
            this.m_panApproach.Name = "m_panApproach";
            this.m_panApproach.Size = new System.Drawing.Size(218, 138);
            this.m_panApproach.TabIndex = 17;
            // 
            // m_lblApproachRz
            // 
            this.m_lblApproachRz.AutoSize = true;
            this.m_lblApproachRz.Location = new System.Drawing.Point(-1, 118);
            this.m_lblApproachRz.Name = "m_lblApproachRz";
            this.m_lblApproachRz.Size = new System.Drawing.Size(47, 13);
            this.m_lblApproachRz.TabIndex = 19;
            this.m_lblApproachRz.Text = "Rz (deg)";
            // 
            // m_numAngle12
            // 
            this.m_numAngle12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numAngle12.ErrorProviderControl = null;
            this.m_numAngle12.ExpressionErrorString = "Bad Expression";
            this.m_numAngle12.LabelText = "Length";
            this.m_numAngle12.Location = new System.Drawing.Point(101, 114);
            this.m_numAngle12.MaxValue = 180D;
            this.m_numAngle12.MaxValueErrorString = "Value exceeds maximum";
            this.m_numAngle12.MinValue = -180D;
            this.m_numAngle12.MinValueErrorString = "Value is below minimum";
            this.m_numAngle12.Name = "m_numAngle12";
            this.m_numAngle12.NumDecimals = 3;
            this.m_numAngle12.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.DimensionlessRatioAngle;
            this.m_numAngle12.ReadOnly = false;
            this.m_numAngle12.ShowLabel = false;
            this.m_numAngle12.Size = new System.Drawing.Size(117, 20);
            this.m_numAngle12.StepSize = 1D;
            this.m_numAngle12.TabIndex = 18;
            this.m_numAngle12.Text = "numericTextBox1";
            this.m_numAngle12.UserEdited = false;
            this.m_numAngle12.Value = 0D;
            // 
            // m_lblApproachRy
            // 
            this.m_lblApproachRy.AutoSize = true;
            this.m_lblApproachRy.Location = new System.Drawing.Point(-1, 95);
            this.m_lblApproachRy.Name = "m_lblApproachRy";
            this.m_lblApproachRy.Size = new System.Drawing.Size(47, 13);
            this.m_lblApproachRy.TabIndex = 17;
            this.m_lblApproachRy.Text = "Ry (deg)";
            // 
            // m_lblApproachLength
            // 
            this.m_lblApproachLength.AutoSize = true;
            this.m_lblApproachLength.Location = new System.Drawing.Point(-1, 72);
            this.m_lblApproachLength.Name = "m_lblApproachLength";
            this.m_lblApproachLength.Size = new System.Drawing.Size(65, 13);
            this.m_lblApproachLength.TabIndex = 13;
            this.m_lblApproachLength.Text = "Length (mm)";
            // 
            // m_pbApproach
            // 
            this.m_pbApproach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbApproach.Location = new System.Drawing.Point(0, 0);
            this.m_pbApproach.Name = "m_pbApproach";
            this.m_pbApproach.Size = new System.Drawing.Size(218, 64);
            this.m_pbApproach.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pbApproach.TabIndex = 16;
            this.m_pbApproach.TabStop = false;
            // 
            // m_numLength1
            // 
            this.m_numLength1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numLength1.ErrorProviderControl = null;
            this.m_numLength1.ExpressionErrorString = "Bad Expression";
            this.m_numLength1.LabelText = null;
            this.m_numLength1.Location = new System.Drawing.Point(101, 68);
            this.m_numLength1.MaxValue = 1000000000D;
            this.m_numLength1.MaxValueErrorString = "Value exceeds maximum";
            this.m_numLength1.MinValue = 0D;
            this.m_numLength1.MinValueErrorString = "Value is below minimum";
            this.m_numLength1.Name = "m_numLength1";
            this.m_numLength1.NumDecimals = 3;
            this.m_numLength1.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.m_numLength1.ReadOnly = false;
            this.m_numLength1.ShowLabel = false;
            this.m_numLength1.Size = new System.Drawing.Size(117, 20);
            this.m_numLength1.StepSize = 1D;
            this.m_numLength1.TabIndex = 13;
            this.m_numLength1.Text = "numericTextBox2";
            this.m_numLength1.UserEdited = false;
            this.m_numLength1.Value = 0D;
            // 
            // m_numAngle1
            // 
            this.m_numAngle1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numAngle1.ErrorProviderControl = null;
            this.m_numAngle1.ExpressionErrorString = "Bad Expression";
            this.m_numAngle1.LabelText = "Length";
            this.m_numAngle1.Location = new System.Drawing.Point(101, 91);
            this.m_numAngle1.MaxValue = 180D;
            this.m_numAngle1.MaxValueErrorString = "Value exceeds maximum";
            this.m_numAngle1.MinValue = -180D;
            this.m_numAngle1.MinValueErrorString = "Value is below minimum";
            this.m_numAngle1.Name = "m_numAngle1";
            this.m_numAngle1.NumDecimals = 3;
            this.m_numAngle1.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.DimensionlessRatioAngle;
            this.m_numAngle1.ReadOnly = false;
            this.m_numAngle1.ShowLabel = false;
            this.m_numAngle1.Size = new System.Drawing.Size(117, 20);
            this.m_numAngle1.StepSize = 1D;
            this.m_numAngle1.TabIndex = 12;
            this.m_numAngle1.Text = "numericTextBox1";
            this.m_numAngle1.UserEdited = false;
            this.m_numAngle1.Value = 0D;
            // 
            // m_lvApproach
            // 
            this.m_lvApproach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lvApproach.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.num1,
            this.name1,
            this.note1});
            this.m_lvApproach.FullRowSelect = true;
            this.m_lvApproach.GridLines = true;
            this.m_lvApproach.HideSelection = false;
            this.m_lvApproach.Location = new System.Drawing.Point(12, 43);
            this.m_lvApproach.MultiSelect = false;
            this.m_lvApproach.Name = "m_lvApproach";
            this.m_lvApproach.Size = new System.Drawing.Size(218, 138);
            this.m_lvApproach.TabIndex = 15;
            this.m_lvApproach.UseCompatibleStateImageBehavior = false;
            this.m_lvApproach.View = System.Windows.Forms.View.Details;
            // 
            // num1
            // 
            this.num1.Text = "No.";
            this.num1.Width = 30;
            // 
            // name1
            // 
            this.name1.Text = "Name";
            this.name1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.name1.Width = 125;
            // 
            // note1
            // 
            this.note1.Text = "Note";
            this.note1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.note1.Width = 45;
            // 
            // m_comApproach
            // 
            this.m_comApproach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comApproach.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comApproach.FormattingEnabled = true;
            this.m_comApproach.Items.AddRange(new object[] {
            "Linear",
            "Arc",
            "Select Template"});
            this.m_comApproach.Location = new System.Drawing.Point(113, 16);
            this.m_comApproach.Name = "m_comApproach";
            this.m_comApproach.Size = new System.Drawing.Size(117, 21);
            this.m_comApproach.TabIndex = 5;
            this.m_comApproach.SelectedIndexChanged += new System.EventHandler(this.m_comApproach_SelectedIndexChanged);
            // 
            // m_lblApproachType
            // 
            this.m_lblApproachType.AutoSize = true;
            this.m_lblApproachType.Location = new System.Drawing.Point(9, 20);
            this.m_lblApproachType.Name = "m_lblApproachType";
            this.m_lblApproachType.Size = new System.Drawing.Size(74, 13);
            this.m_lblApproachType.TabIndex = 6;
            this.m_lblApproachType.Text = "Aproach Type";
            // 
            // UCNonProcessMove
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_btnPreview);
            this.Controls.Add(this.m_grpOther);
            this.Controls.Add(this.m_grpTransfer);
            this.Controls.Add(this.m_grpDeparting);
            this.Controls.Add(this.m_grpApproach);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Name = "UCNonProcessMove";
            this.Size = new System.Drawing.Size(240, 617);
            this.m_grpOther.ResumeLayout(false);
            this.m_grpOther.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.m_grpTransfer.ResumeLayout(false);
            this.m_grpTransfer.PerformLayout();
            this.m_grpDeparting.ResumeLayout(false);
            this.m_grpDeparting.PerformLayout();
            this.m_panDepartingArc.ResumeLayout(false);
            this.m_panDepartingArc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDepartingArc)).EndInit();
            this.m_panDeparting.ResumeLayout(false);
            this.m_panDeparting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDeparting)).EndInit();
            this.m_grpApproach.ResumeLayout(false);
            this.m_grpApproach.PerformLayout();
            this.m_panApproachArc.ResumeLayout(false);
            this.m_panApproachArc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbApproachArc)).EndInit();
            this.m_panApproach.ResumeLayout(false);
            this.m_panApproach.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbApproach)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Label m_lblApproachType;
        private System.Windows.Forms.ComboBox m_comApproach;
        private System.Windows.Forms.Label m_lblDepartingType;
        private System.Windows.Forms.ComboBox m_comDepart;
        private System.Windows.Forms.Label m_lblTransferType;
        private System.Windows.Forms.ComboBox m_cbTransfer;
        private System.Windows.Forms.Label m_lblSafeHeight;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numSafeZ;
        private CollapsibleGroupBox m_grpApproach;
        private CollapsibleGroupBox m_grpDeparting;
        private CollapsibleGroupBox m_grpTransfer;
        private System.Windows.Forms.ListView m_lvApproach;
        private System.Windows.Forms.ListView m_lvDeparting;
        private System.Windows.Forms.ColumnHeader num1;
        private System.Windows.Forms.ColumnHeader name1;
        private System.Windows.Forms.ColumnHeader note1;
        private System.Windows.Forms.ColumnHeader num;
        private System.Windows.Forms.ColumnHeader name;
        private System.Windows.Forms.ColumnHeader note;
        private System.Windows.Forms.Panel m_panApproach;
        private System.Windows.Forms.PictureBox m_pbApproach;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numLength1;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numAngle1;
        private System.Windows.Forms.Label m_lblApproachRy;
        private System.Windows.Forms.Label m_lblApproachLength;
        private System.Windows.Forms.Panel m_panDeparting;
        private System.Windows.Forms.Label m_lblDepartingRy;
        private System.Windows.Forms.Label m_lblDepartingLength;
        private System.Windows.Forms.PictureBox m_pbDeparting;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numLength2;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numAngle2;
        private CollapsibleGroupBox m_grpOther;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numDistance;
        private System.Windows.Forms.Label m_lblBufferDistance;
        private System.Windows.Forms.Label m_lblDepartingRz;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numAngle22;
        private System.Windows.Forms.Label m_lblApproachRz;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numAngle12;
        private System.Windows.Forms.Button m_btnPreview;
        private System.Windows.Forms.CheckBox m_cbMoveJ;
        private System.Windows.Forms.CheckBox m_cbNonProcessMove;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel m_panApproachArc;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numArcRadius1;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numArcAngle1;
        private System.Windows.Forms.PictureBox m_pbApproachArc;
        private System.Windows.Forms.Panel m_panDepartingArc;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numArcRadius2;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numArcAngle2;
        private System.Windows.Forms.PictureBox m_pbDepartingArc;
    }
}
