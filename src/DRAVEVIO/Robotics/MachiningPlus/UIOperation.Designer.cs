using DRAVEVIO.Robotics.Process.UIControls;
namespace DRAVEVIO.Robotics.MachiningPlus
{
    partial class UIOperation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIOperation));
            this.m_grpParentSetting = new System.Windows.Forms.GroupBox();
            this.m_lblProgram = new System.Windows.Forms.Label();
            this.m_lblTool = new System.Windows.Forms.Label();
            this.m_lblGeometry = new System.Windows.Forms.Label();
            this.m_comboProg = new System.Windows.Forms.ComboBox();
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_name = new System.Windows.Forms.TextBox();
            this.m_comboTool = new System.Windows.Forms.ComboBox();
            this.m_comboGeom = new System.Windows.Forms.ComboBox();
            this.m_grpPathSetting = new System.Windows.Forms.GroupBox();
            this.m_lblPattern = new System.Windows.Forms.Label();
            this.m_btnToolAxis = new System.Windows.Forms.Button();
            this.m_comPattern = new System.Windows.Forms.ComboBox();
            this.m_panMoveSetting = new System.Windows.Forms.Panel();
            this.m_lblReversePath = new System.Windows.Forms.Label();
            this.m_btnRevPath = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.m_btnProcessMove = new System.Windows.Forms.Button();
            this.m_lblNonProcessMove = new System.Windows.Forms.Label();
            this.m_btnNonProcessMove = new System.Windows.Forms.Button();
            this.m_lblProcessMove = new System.Windows.Forms.Label();
            this.m_lblToolAxis = new System.Windows.Forms.Label();
            this.m_comToolAxis = new System.Windows.Forms.ComboBox();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnPreview = new System.Windows.Forms.Button();
            this.m_panOKCancel = new System.Windows.Forms.Panel();
            this._percentLabel = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_grpEvents = new CollapsibleGroupBox();
            this.m_btnServiceMove = new System.Windows.Forms.Button();
            this.m_lblStartEvent = new System.Windows.Forms.Label();
            this.m_grpTemplate = new CollapsibleGroupBox();
            this.m_btnExport = new System.Windows.Forms.Button();
            this.m_btnImport = new System.Windows.Forms.Button();
            this.m_lblExportImportTemplate = new System.Windows.Forms.Label();
            this.m_lbTemplateName = new System.Windows.Forms.Label();
            this.m_lblSelectTemplate = new System.Windows.Forms.Label();
            this.m_temList = new System.Windows.Forms.ComboBox();
            this.m_grpConfig = new CollapsibleGroupBox();
            this.m_btnTCS = new System.Windows.Forms.Button();
            this.m_lblTargetConfiguration = new System.Windows.Forms.Label();
            this.m_grpParentSetting.SuspendLayout();
            this.m_grpPathSetting.SuspendLayout();
            this.m_panMoveSetting.SuspendLayout();
            this.m_panOKCancel.SuspendLayout();
            this.m_grpEvents.SuspendLayout();
            this.m_grpTemplate.SuspendLayout();
            this.m_grpConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpParentSetting
            // 
            this.m_grpParentSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpParentSetting.Controls.Add(this.m_lblProgram);
            this.m_grpParentSetting.Controls.Add(this.m_lblTool);
            this.m_grpParentSetting.Controls.Add(this.m_lblGeometry);
            this.m_grpParentSetting.Controls.Add(this.m_comboProg);
            this.m_grpParentSetting.Controls.Add(this.m_lblName);
            this.m_grpParentSetting.Controls.Add(this.m_name);
            this.m_grpParentSetting.Controls.Add(this.m_comboTool);
            this.m_grpParentSetting.Controls.Add(this.m_comboGeom);
            this.m_grpParentSetting.Location = new System.Drawing.Point(0, 144);
            this.m_grpParentSetting.Name = "m_grpParentSetting";
            this.m_grpParentSetting.Size = new System.Drawing.Size(244, 121);
            this.m_grpParentSetting.TabIndex = 19;
            this.m_grpParentSetting.TabStop = false;
            this.m_grpParentSetting.Text = "Basic";
            // 
            // m_lblProgram
            // 
            this.m_lblProgram.AutoSize = true;
            this.m_lblProgram.Location = new System.Drawing.Point(13, 96);
            this.m_lblProgram.Name = "m_lblProgram";
            this.m_lblProgram.Size = new System.Drawing.Size(46, 13);
            this.m_lblProgram.TabIndex = 6;
            this.m_lblProgram.Text = "Program";
            // 
            // m_lblTool
            // 
            this.m_lblTool.AutoSize = true;
            this.m_lblTool.Location = new System.Drawing.Point(12, 69);
            this.m_lblTool.Name = "m_lblTool";
            this.m_lblTool.Size = new System.Drawing.Size(28, 13);
            this.m_lblTool.TabIndex = 5;
            this.m_lblTool.Text = "Tool";
            // 
            // m_lblGeometry
            // 
            this.m_lblGeometry.AutoSize = true;
            this.m_lblGeometry.Location = new System.Drawing.Point(12, 42);
            this.m_lblGeometry.Name = "m_lblGeometry";
            this.m_lblGeometry.Size = new System.Drawing.Size(52, 13);
            this.m_lblGeometry.TabIndex = 4;
            this.m_lblGeometry.Text = "Geometry";
            // 
            // m_comboProg
            // 
            this.m_comboProg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboProg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboProg.FormattingEnabled = true;
            this.m_comboProg.Items.AddRange(new object[] {
            "Program1"});
            this.m_comboProg.Location = new System.Drawing.Point(126, 93);
            this.m_comboProg.Name = "m_comboProg";
            this.m_comboProg.Size = new System.Drawing.Size(115, 21);
            this.m_comboProg.TabIndex = 3;
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Location = new System.Drawing.Point(12, 16);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(35, 13);
            this.m_lblName.TabIndex = 7;
            this.m_lblName.Text = "Name";
            // 
            // m_name
            // 
            this.m_name.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_name.Location = new System.Drawing.Point(127, 13);
            this.m_name.Name = "m_name";
            this.m_name.Size = new System.Drawing.Size(115, 20);
            this.m_name.TabIndex = 8;
            this.m_name.TextChanged += new System.EventHandler(this.m_name_TextChanged);
            // 
            // m_comboTool
            // 
            this.m_comboTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboTool.FormattingEnabled = true;
            this.m_comboTool.Items.AddRange(new object[] {
            "PolishingTool1"});
            this.m_comboTool.Location = new System.Drawing.Point(126, 66);
            this.m_comboTool.Name = "m_comboTool";
            this.m_comboTool.Size = new System.Drawing.Size(115, 21);
            this.m_comboTool.TabIndex = 2;
            // 
            // m_comboGeom
            // 
            this.m_comboGeom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboGeom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboGeom.FormattingEnabled = true;
            this.m_comboGeom.Items.AddRange(new object[] {
            "FacePolishing"});
            this.m_comboGeom.Location = new System.Drawing.Point(126, 39);
            this.m_comboGeom.Name = "m_comboGeom";
            this.m_comboGeom.Size = new System.Drawing.Size(115, 21);
            this.m_comboGeom.TabIndex = 1;
            // 
            // m_grpPathSetting
            // 
            this.m_grpPathSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpPathSetting.Controls.Add(this.m_lblPattern);
            this.m_grpPathSetting.Controls.Add(this.m_btnToolAxis);
            this.m_grpPathSetting.Controls.Add(this.m_comPattern);
            this.m_grpPathSetting.Controls.Add(this.m_panMoveSetting);
            this.m_grpPathSetting.Controls.Add(this.m_lblToolAxis);
            this.m_grpPathSetting.Controls.Add(this.m_comToolAxis);
            this.m_grpPathSetting.Location = new System.Drawing.Point(0, 265);
            this.m_grpPathSetting.Name = "m_grpPathSetting";
            this.m_grpPathSetting.Size = new System.Drawing.Size(244, 176);
            this.m_grpPathSetting.TabIndex = 18;
            this.m_grpPathSetting.TabStop = false;
            this.m_grpPathSetting.Text = "Path Setting";
            // 
            // m_lblPattern
            // 
            this.m_lblPattern.AutoSize = true;
            this.m_lblPattern.Location = new System.Drawing.Point(10, 16);
            this.m_lblPattern.Name = "m_lblPattern";
            this.m_lblPattern.Size = new System.Drawing.Size(41, 13);
            this.m_lblPattern.TabIndex = 25;
            this.m_lblPattern.Text = "Pattern";
            // 
            // m_btnToolAxis
            // 
            this.m_btnToolAxis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnToolAxis.Image = Resources.optimizerobotpath_32;
            this.m_btnToolAxis.Location = new System.Drawing.Point(215, 40);
            this.m_btnToolAxis.Name = "m_btnToolAxis";
            this.m_btnToolAxis.Size = new System.Drawing.Size(22, 22);
            this.m_btnToolAxis.TabIndex = 17;
            this.m_btnToolAxis.UseVisualStyleBackColor = true;
            this.m_btnToolAxis.Click += new System.EventHandler(this.m_btnToolAxis_Click);
            // 
            // m_comPattern
            // 
            this.m_comPattern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comPattern.FormattingEnabled = true;
            this.m_comPattern.Location = new System.Drawing.Point(126, 13);
            this.m_comPattern.Name = "m_comPattern";
            this.m_comPattern.Size = new System.Drawing.Size(115, 21);
            this.m_comPattern.TabIndex = 24;
            // 
            // m_panMoveSetting
            // 
            this.m_panMoveSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panMoveSetting.Controls.Add(this.m_lblReversePath);
            this.m_panMoveSetting.Controls.Add(this.m_btnRevPath);
            this.m_panMoveSetting.Controls.Add(this.label14);
            this.m_panMoveSetting.Controls.Add(this.m_btnProcessMove);
            this.m_panMoveSetting.Controls.Add(this.m_lblNonProcessMove);
            this.m_panMoveSetting.Controls.Add(this.m_btnNonProcessMove);
            this.m_panMoveSetting.Controls.Add(this.m_lblProcessMove);
            this.m_panMoveSetting.Location = new System.Drawing.Point(6, 65);
            this.m_panMoveSetting.Name = "m_panMoveSetting";
            this.m_panMoveSetting.Size = new System.Drawing.Size(235, 107);
            this.m_panMoveSetting.TabIndex = 23;
            // 
            // m_lblReversePath
            // 
            this.m_lblReversePath.AutoSize = true;
            this.m_lblReversePath.Location = new System.Drawing.Point(3, 81);
            this.m_lblReversePath.Name = "m_lblReversePath";
            this.m_lblReversePath.Size = new System.Drawing.Size(72, 13);
            this.m_lblReversePath.TabIndex = 20;
            this.m_lblReversePath.Text = "Reverse Path";
            // 
            // m_btnRevPath
            // 
            this.m_btnRevPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRevPath.Image = Resources.optimizerobotpath_32;
            this.m_btnRevPath.Location = new System.Drawing.Point(200, 71);
            this.m_btnRevPath.Name = "m_btnRevPath";
            this.m_btnRevPath.Size = new System.Drawing.Size(32, 32);
            this.m_btnRevPath.TabIndex = 19;
            this.m_btnRevPath.UseVisualStyleBackColor = true;
            this.m_btnRevPath.Click += new System.EventHandler(this.m_btnRevPath_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(7, 81);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(0, 13);
            this.label14.TabIndex = 18;
            // 
            // m_btnProcessMove
            // 
            this.m_btnProcessMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnProcessMove.Image = Resources.robotpatheditor_32;
            this.m_btnProcessMove.Location = new System.Drawing.Point(200, 5);
            this.m_btnProcessMove.Name = "m_btnProcessMove";
            this.m_btnProcessMove.Size = new System.Drawing.Size(32, 32);
            this.m_btnProcessMove.TabIndex = 15;
            this.m_btnProcessMove.UseVisualStyleBackColor = true;
            this.m_btnProcessMove.Click += new System.EventHandler(this.m_btnProcessMove_Click);
            // 
            // m_lblNonProcessMove
            // 
            this.m_lblNonProcessMove.AutoSize = true;
            this.m_lblNonProcessMove.Location = new System.Drawing.Point(4, 48);
            this.m_lblNonProcessMove.Name = "m_lblNonProcessMove";
            this.m_lblNonProcessMove.Size = new System.Drawing.Size(134, 13);
            this.m_lblNonProcessMove.TabIndex = 16;
            this.m_lblNonProcessMove.Text = "Non-Process Move Setting";
            // 
            // m_btnNonProcessMove
            // 
            this.m_btnNonProcessMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnNonProcessMove.Image = Resources.optimizerobotpath_32;
            this.m_btnNonProcessMove.Location = new System.Drawing.Point(200, 38);
            this.m_btnNonProcessMove.Name = "m_btnNonProcessMove";
            this.m_btnNonProcessMove.Size = new System.Drawing.Size(32, 32);
            this.m_btnNonProcessMove.TabIndex = 14;
            this.m_btnNonProcessMove.UseVisualStyleBackColor = true;
            this.m_btnNonProcessMove.Click += new System.EventHandler(this.m_btnNonProcessMove_Click);
            // 
            // m_lblProcessMove
            // 
            this.m_lblProcessMove.AutoSize = true;
            this.m_lblProcessMove.Location = new System.Drawing.Point(4, 15);
            this.m_lblProcessMove.Name = "m_lblProcessMove";
            this.m_lblProcessMove.Size = new System.Drawing.Size(111, 13);
            this.m_lblProcessMove.TabIndex = 7;
            this.m_lblProcessMove.Text = "Process Move Setting";
            // 
            // m_lblToolAxis
            // 
            this.m_lblToolAxis.AutoSize = true;
            this.m_lblToolAxis.Location = new System.Drawing.Point(8, 43);
            this.m_lblToolAxis.Name = "m_lblToolAxis";
            this.m_lblToolAxis.Size = new System.Drawing.Size(50, 13);
            this.m_lblToolAxis.TabIndex = 7;
            this.m_lblToolAxis.Text = "Tool Axis";
            // 
            // m_comToolAxis
            // 
            this.m_comToolAxis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comToolAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comToolAxis.FormattingEnabled = true;
            this.m_comToolAxis.Location = new System.Drawing.Point(126, 40);
            this.m_comToolAxis.Name = "m_comToolAxis";
            this.m_comToolAxis.Size = new System.Drawing.Size(85, 21);
            this.m_comToolAxis.TabIndex = 5;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(83, 3);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 9;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(163, 3);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 10;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnPreview
            // 
            this.m_btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreview.Location = new System.Drawing.Point(3, 3);
            this.m_btnPreview.Name = "m_btnPreview";
            this.m_btnPreview.Size = new System.Drawing.Size(75, 23);
            this.m_btnPreview.TabIndex = 21;
            this.m_btnPreview.Text = "Preview";
            this.m_btnPreview.UseVisualStyleBackColor = true;
            this.m_btnPreview.Click += new System.EventHandler(this.m_btnPreview_Click);
            // 
            // m_panOKCancel
            // 
            this.m_panOKCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panOKCancel.Controls.Add(this.m_btnOK);
            this.m_panOKCancel.Controls.Add(this.m_btnPreview);
            this.m_panOKCancel.Controls.Add(this.m_btnCancel);
            this.m_panOKCancel.Location = new System.Drawing.Point(3, 520);
            this.m_panOKCancel.Name = "m_panOKCancel";
            this.m_panOKCancel.Size = new System.Drawing.Size(241, 30);
            this.m_panOKCancel.TabIndex = 22;
            // 
            // _percentLabel
            // 
            this._percentLabel.AutoSize = true;
            this._percentLabel.ForeColor = System.Drawing.Color.Blue;
            this._percentLabel.Location = new System.Drawing.Point(3, 555);
            this._percentLabel.Name = "_percentLabel";
            this._percentLabel.Size = new System.Drawing.Size(69, 13);
            this._percentLabel.TabIndex = 23;
            this._percentLabel.Text = "Solved:100%";
            // 
            // m_grpEvents
            // 
            this.m_grpEvents.Collapsed = false;
            this.m_grpEvents.CollapseHeight = 22;
            this.m_grpEvents.Controls.Add(this.m_btnServiceMove);
            this.m_grpEvents.Controls.Add(this.m_lblStartEvent);
            this.m_grpEvents.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_grpEvents.Location = new System.Drawing.Point(0, 89);
            this.m_grpEvents.Name = "m_grpEvents";
            this.m_grpEvents.Size = new System.Drawing.Size(244, 50);
            this.m_grpEvents.TabIndex = 24;
            this.m_grpEvents.TabStop = false;
            this.m_grpEvents.Text = "Events";
            this.m_grpEvents.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(this.m_grpEvents_CollapseChanged);
            // 
            // m_btnServiceMove
            // 
            this.m_btnServiceMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnServiceMove.Image = Resources.robotpatheditor_32;
            this.m_btnServiceMove.Location = new System.Drawing.Point(205, 14);
            this.m_btnServiceMove.Name = "m_btnServiceMove";
            this.m_btnServiceMove.Size = new System.Drawing.Size(32, 32);
            this.m_btnServiceMove.TabIndex = 16;
            this.m_btnServiceMove.UseVisualStyleBackColor = true;
            this.m_btnServiceMove.Click += new System.EventHandler(this.m_btnServiceMove_Click);
            // 
            // m_lblStartEvent
            // 
            this.m_lblStartEvent.AutoSize = true;
            this.m_lblStartEvent.Location = new System.Drawing.Point(11, 23);
            this.m_lblStartEvent.Name = "m_lblStartEvent";
            this.m_lblStartEvent.Size = new System.Drawing.Size(73, 13);
            this.m_lblStartEvent.TabIndex = 2;
            this.m_lblStartEvent.Text = "Service Move";
            // 
            // m_grpTemplate
            // 
            this.m_grpTemplate.Collapsed = false;
            this.m_grpTemplate.CollapseHeight = 22;
            this.m_grpTemplate.Controls.Add(this.m_btnExport);
            this.m_grpTemplate.Controls.Add(this.m_btnImport);
            this.m_grpTemplate.Controls.Add(this.m_lblExportImportTemplate);
            this.m_grpTemplate.Controls.Add(this.m_lbTemplateName);
            this.m_grpTemplate.Controls.Add(this.m_lblSelectTemplate);
            this.m_grpTemplate.Controls.Add(this.m_temList);
            this.m_grpTemplate.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_grpTemplate.Location = new System.Drawing.Point(0, 0);
            this.m_grpTemplate.Name = "m_grpTemplate";
            this.m_grpTemplate.Size = new System.Drawing.Size(244, 89);
            this.m_grpTemplate.TabIndex = 20;
            this.m_grpTemplate.TabStop = false;
            this.m_grpTemplate.Text = "Template";
            this.m_grpTemplate.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(this.m_grpTemplate_CollapseChanged);
            // 
            // m_btnExport
            // 
            this.m_btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnExport.Image = Resources.convert_32;
            this.m_btnExport.Location = new System.Drawing.Point(173, 50);
            this.m_btnExport.Name = "m_btnExport";
            this.m_btnExport.Size = new System.Drawing.Size(32, 32);
            this.m_btnExport.TabIndex = 3;
            this.m_btnExport.UseVisualStyleBackColor = true;
            this.m_btnExport.Click += new System.EventHandler(this.m_btnExport_Click);
            // 
            // m_btnImport
            // 
            this.m_btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnImport.Image = ((System.Drawing.Image)(resources.GetObject("m_btnImport.Image")));
            this.m_btnImport.Location = new System.Drawing.Point(207, 50);
            this.m_btnImport.Name = "m_btnImport";
            this.m_btnImport.Size = new System.Drawing.Size(32, 32);
            this.m_btnImport.TabIndex = 10;
            this.m_btnImport.UseVisualStyleBackColor = true;
            this.m_btnImport.Click += new System.EventHandler(this.m_btnImport_Click);
            // 
            // m_lblExportImportTemplate
            // 
            this.m_lblExportImportTemplate.AutoSize = true;
            this.m_lblExportImportTemplate.Location = new System.Drawing.Point(14, 60);
            this.m_lblExportImportTemplate.Name = "m_lblExportImportTemplate";
            this.m_lblExportImportTemplate.Size = new System.Drawing.Size(118, 13);
            this.m_lblExportImportTemplate.TabIndex = 11;
            this.m_lblExportImportTemplate.Text = "Export/Import Template";
            // 
            // m_lbTemplateName
            // 
            this.m_lbTemplateName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbTemplateName.Location = new System.Drawing.Point(15, 22);
            this.m_lbTemplateName.Name = "m_lbTemplateName";
            this.m_lbTemplateName.Size = new System.Drawing.Size(223, 31);
            this.m_lbTemplateName.TabIndex = 14;
            this.m_lbTemplateName.Text = "Using Template : ";
            // 
            // m_lblSelectTemplate
            // 
            this.m_lblSelectTemplate.AutoSize = true;
            this.m_lblSelectTemplate.Location = new System.Drawing.Point(14, 24);
            this.m_lblSelectTemplate.Name = "m_lblSelectTemplate";
            this.m_lblSelectTemplate.Size = new System.Drawing.Size(84, 13);
            this.m_lblSelectTemplate.TabIndex = 13;
            this.m_lblSelectTemplate.Text = "Select Template";
            // 
            // m_temList
            // 
            this.m_temList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_temList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_temList.FormattingEnabled = true;
            this.m_temList.Location = new System.Drawing.Point(124, 21);
            this.m_temList.Name = "m_temList";
            this.m_temList.Size = new System.Drawing.Size(115, 21);
            this.m_temList.TabIndex = 12;
            // 
            // m_grpConfig
            // 
            this.m_grpConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpConfig.Collapsed = false;
            this.m_grpConfig.CollapseHeight = 22;
            this.m_grpConfig.Controls.Add(this.m_btnTCS);
            this.m_grpConfig.Controls.Add(this.m_lblTargetConfiguration);
            this.m_grpConfig.Location = new System.Drawing.Point(0, 440);
            this.m_grpConfig.Name = "m_grpConfig";
            this.m_grpConfig.Size = new System.Drawing.Size(244, 52);
            this.m_grpConfig.TabIndex = 17;
            this.m_grpConfig.TabStop = false;
            this.m_grpConfig.Text = "Target";
            this.m_grpConfig.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(this.m_grpConfig_CollapseChanged);
            // 
            // m_btnTCS
            // 
            this.m_btnTCS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnTCS.Image = Resources.toolsetup_32;
            this.m_btnTCS.Location = new System.Drawing.Point(206, 14);
            this.m_btnTCS.Name = "m_btnTCS";
            this.m_btnTCS.Size = new System.Drawing.Size(32, 32);
            this.m_btnTCS.TabIndex = 18;
            this.m_btnTCS.UseVisualStyleBackColor = true;
            this.m_btnTCS.Click += new System.EventHandler(this.m_btnTCS_Click);
            // 
            // m_lblTargetConfiguration
            // 
            this.m_lblTargetConfiguration.AutoSize = true;
            this.m_lblTargetConfiguration.Location = new System.Drawing.Point(7, 24);
            this.m_lblTargetConfiguration.Name = "m_lblTargetConfiguration";
            this.m_lblTargetConfiguration.Size = new System.Drawing.Size(103, 13);
            this.m_lblTargetConfiguration.TabIndex = 17;
            this.m_lblTargetConfiguration.Text = "Target Configuration";
            // 
            // UIOperation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_grpEvents);
            this.Controls.Add(this._percentLabel);
            this.Controls.Add(this.m_panOKCancel);
            this.Controls.Add(this.m_grpTemplate);
            this.Controls.Add(this.m_grpPathSetting);
            this.Controls.Add(this.m_grpConfig);
            this.Controls.Add(this.m_grpParentSetting);
            this.Name = "UIOperation";
            this.Size = new System.Drawing.Size(244, 575);
            this.m_grpParentSetting.ResumeLayout(false);
            this.m_grpParentSetting.PerformLayout();
            this.m_grpPathSetting.ResumeLayout(false);
            this.m_grpPathSetting.PerformLayout();
            this.m_panMoveSetting.ResumeLayout(false);
            this.m_panMoveSetting.PerformLayout();
            this.m_panOKCancel.ResumeLayout(false);
            this.m_grpEvents.ResumeLayout(false);
            this.m_grpEvents.PerformLayout();
            this.m_grpTemplate.ResumeLayout(false);
            this.m_grpTemplate.PerformLayout();
            this.m_grpConfig.ResumeLayout(false);
            this.m_grpConfig.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox m_grpParentSetting;
        private System.Windows.Forms.ComboBox m_comboProg;
        private System.Windows.Forms.ComboBox m_comboTool;
        private System.Windows.Forms.ComboBox m_comboGeom;
        private System.Windows.Forms.Label m_lblProgram;
        private System.Windows.Forms.Label m_lblTool;
        private System.Windows.Forms.Label m_lblGeometry;
        private System.Windows.Forms.Button m_btnProcessMove;
        private System.Windows.Forms.Button m_btnNonProcessMove;
        private System.Windows.Forms.GroupBox m_grpPathSetting;
        private System.Windows.Forms.Label m_lblTargetConfiguration;
        private System.Windows.Forms.Label m_lblProcessMove;
        private System.Windows.Forms.Button m_btnTCS;
        private System.Windows.Forms.Button m_btnExport;
        private System.Windows.Forms.Button m_btnImport;
        private System.Windows.Forms.Label m_lblExportImportTemplate;
        private System.Windows.Forms.TextBox m_name;
        private System.Windows.Forms.Label m_lblName;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private CollapsibleGroupBox m_grpTemplate;
        private CollapsibleGroupBox m_grpConfig;
        private System.Windows.Forms.Label m_lblNonProcessMove;
        private System.Windows.Forms.Label m_lblToolAxis;
        private System.Windows.Forms.ComboBox m_comToolAxis;
        private System.Windows.Forms.Button m_btnPreview;
        private System.Windows.Forms.Panel m_panOKCancel;
        private System.Windows.Forms.Panel m_panMoveSetting;
        private System.Windows.Forms.Label m_lblPattern;
        private System.Windows.Forms.ComboBox m_comPattern;
        private System.Windows.Forms.Label _percentLabel;
        private CollapsibleGroupBox m_grpEvents;
        private System.Windows.Forms.Label m_lblStartEvent;
        private System.Windows.Forms.Label m_lblSelectTemplate;
        private System.Windows.Forms.ComboBox m_temList;
        private System.Windows.Forms.Button m_btnToolAxis;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label m_lblReversePath;
        private System.Windows.Forms.Button m_btnRevPath;
        private System.Windows.Forms.Button m_btnServiceMove;
        private System.Windows.Forms.Label m_lbTemplateName;
    }
}
