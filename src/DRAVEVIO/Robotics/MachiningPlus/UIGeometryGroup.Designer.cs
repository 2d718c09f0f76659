using DRAVEVIO.Robotics.Process.UIControls;
namespace DRAVEVIO.Robotics.MachiningPlus
{
    partial class UIGeometryGroup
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIGeometryGroup));
            this.m_lblCurve = new System.Windows.Forms.Label();
            this.m_lblProcessArea = new System.Windows.Forms.Label();
            this.m_lblProjectVector = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_grpSetting = new System.Windows.Forms.GroupBox();
            this.m_btnPreviewCus = new System.Windows.Forms.Button();
            this.m_lblType = new System.Windows.Forms.Label();
            this.m_btnCusCurve = new System.Windows.Forms.Button();
            this.m_comboGeomType = new System.Windows.Forms.ComboBox();
            this.m_btnPreviewEdge = new System.Windows.Forms.Button();
            this.m_btnSpecifyEdge = new System.Windows.Forms.Button();
            this.m_previewUV = new System.Windows.Forms.Button();
            this.m_specifyUV = new System.Windows.Forms.Button();
            this.m_btnPreviewPlane = new System.Windows.Forms.Button();
            this.m_btnSpecifyPlane = new System.Windows.Forms.Button();
            this.m_btnSelectCurves = new System.Windows.Forms.Button();
            this.m_btnSelectFace = new System.Windows.Forms.Button();
            this.m_btnSelectVector = new System.Windows.Forms.Button();
            this.m_btnPreviewCurve = new System.Windows.Forms.Button();
            this.m_btnPreviewSurface = new System.Windows.Forms.Button();
            this.m_btnPreviewVector = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_btnPreview = new System.Windows.Forms.Button();
            this.m_grpTargetConfig = new CollapsibleGroupBox();
            this.m_btnTCS = new System.Windows.Forms.Button();
            this.m_lblTargetConfig = new System.Windows.Forms.Label();
            this.m_grpBasicInfo = new CollapsibleGroupBox();
            this.m_name = new System.Windows.Forms.TextBox();
            this.m_comboWobj = new System.Windows.Forms.ComboBox();
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_lblWorkObject = new System.Windows.Forms.Label();
            this.m_grpTemplate = new CollapsibleGroupBox();
            this.m_lblExportImport = new System.Windows.Forms.Label();
            this.m_btnExport = new System.Windows.Forms.Button();
            this.m_btnImport = new System.Windows.Forms.Button();
            this.m_grpSetting.SuspendLayout();
            this.m_grpTargetConfig.SuspendLayout();
            this.m_grpBasicInfo.SuspendLayout();
            this.m_grpTemplate.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblCurve
            // 
            this.m_lblCurve.AutoSize = true;
            this.m_lblCurve.Location = new System.Drawing.Point(8, 99);
            this.m_lblCurve.Name = "m_lblCurve";
            this.m_lblCurve.Size = new System.Drawing.Size(73, 13);
            this.m_lblCurve.TabIndex = 7;
            this.m_lblCurve.Text = "Specify Curve";
            // 
            // m_lblProcessArea
            // 
            this.m_lblProcessArea.AutoSize = true;
            this.m_lblProcessArea.Location = new System.Drawing.Point(8, 61);
            this.m_lblProcessArea.Name = "m_lblProcessArea";
            this.m_lblProcessArea.Size = new System.Drawing.Size(108, 13);
            this.m_lblProcessArea.TabIndex = 8;
            this.m_lblProcessArea.Text = "Specify Process Area";
            // 
            // m_lblProjectVector
            // 
            this.m_lblProjectVector.AutoSize = true;
            this.m_lblProjectVector.Location = new System.Drawing.Point(8, 137);
            this.m_lblProjectVector.Name = "m_lblProjectVector";
            this.m_lblProjectVector.Size = new System.Drawing.Size(112, 13);
            this.m_lblProjectVector.TabIndex = 9;
            this.m_lblProjectVector.Text = "Specify Project Vector";
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(82, 389);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 13;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(162, 389);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 14;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_grpSetting
            // 
            this.m_grpSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpSetting.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_grpSetting.Controls.Add(this.m_btnPreviewCus);
            this.m_grpSetting.Controls.Add(this.m_lblType);
            this.m_grpSetting.Controls.Add(this.m_btnCusCurve);
            this.m_grpSetting.Controls.Add(this.m_comboGeomType);
            this.m_grpSetting.Controls.Add(this.m_btnPreviewEdge);
            this.m_grpSetting.Controls.Add(this.m_btnSpecifyEdge);
            this.m_grpSetting.Controls.Add(this.m_previewUV);
            this.m_grpSetting.Controls.Add(this.m_specifyUV);
            this.m_grpSetting.Controls.Add(this.m_btnPreviewPlane);
            this.m_grpSetting.Controls.Add(this.m_btnSpecifyPlane);
            this.m_grpSetting.Controls.Add(this.m_btnSelectCurves);
            this.m_grpSetting.Controls.Add(this.m_btnSelectFace);
            this.m_grpSetting.Controls.Add(this.m_btnSelectVector);
            this.m_grpSetting.Controls.Add(this.m_btnPreviewCurve);
            this.m_grpSetting.Controls.Add(this.m_btnPreviewSurface);
            this.m_grpSetting.Controls.Add(this.m_btnPreviewVector);
            this.m_grpSetting.Controls.Add(this.m_lblProjectVector);
            this.m_grpSetting.Controls.Add(this.m_lblCurve);
            this.m_grpSetting.Controls.Add(this.m_lblProcessArea);
            this.m_grpSetting.Location = new System.Drawing.Point(0, 155);
            this.m_grpSetting.Name = "m_grpSetting";
            this.m_grpSetting.Size = new System.Drawing.Size(240, 166);
            this.m_grpSetting.TabIndex = 15;
            this.m_grpSetting.TabStop = false;
            this.m_grpSetting.Text = "Settings";
            // 
            // m_btnPreviewCus
            // 
            this.m_btnPreviewCus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreviewCus.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPreviewCus.Image")));
            this.m_btnPreviewCus.Location = new System.Drawing.Point(200, 89);
            this.m_btnPreviewCus.Name = "m_btnPreviewCus";
            this.m_btnPreviewCus.Size = new System.Drawing.Size(32, 32);
            this.m_btnPreviewCus.TabIndex = 29;
            this.m_btnPreviewCus.UseVisualStyleBackColor = true;
            this.m_btnPreviewCus.Click += new System.EventHandler(this.m_btnPreviewCus_Click);
            // 
            // m_lblType
            // 
            this.m_lblType.AutoSize = true;
            this.m_lblType.Location = new System.Drawing.Point(8, 24);
            this.m_lblType.Name = "m_lblType";
            this.m_lblType.Size = new System.Drawing.Size(31, 13);
            this.m_lblType.TabIndex = 19;
            this.m_lblType.Text = "Type";
            // 
            // m_btnCusCurve
            // 
            this.m_btnCusCurve.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCusCurve.Image = Resources.robotpatheditor_32;
            this.m_btnCusCurve.Location = new System.Drawing.Point(162, 89);
            this.m_btnCusCurve.Name = "m_btnCusCurve";
            this.m_btnCusCurve.Size = new System.Drawing.Size(32, 32);
            this.m_btnCusCurve.TabIndex = 28;
            this.m_btnCusCurve.UseVisualStyleBackColor = true;
            this.m_btnCusCurve.Click += new System.EventHandler(this.m_btnCusCurve_Click);
            // 
            // m_comboGeomType
            // 
            this.m_comboGeomType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboGeomType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboGeomType.FormattingEnabled = true;
            this.m_comboGeomType.Location = new System.Drawing.Point(101, 21);
            this.m_comboGeomType.Name = "m_comboGeomType";
            this.m_comboGeomType.Size = new System.Drawing.Size(131, 21);
            this.m_comboGeomType.TabIndex = 17;
            this.m_comboGeomType.SelectedIndexChanged += new System.EventHandler(this.m_comboGeomType_SelectedIndexChanged);
            // 
            // m_btnPreviewEdge
            // 
            this.m_btnPreviewEdge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreviewEdge.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPreviewEdge.Image")));
            this.m_btnPreviewEdge.Location = new System.Drawing.Point(200, 89);
            this.m_btnPreviewEdge.Name = "m_btnPreviewEdge";
            this.m_btnPreviewEdge.Size = new System.Drawing.Size(32, 32);
            this.m_btnPreviewEdge.TabIndex = 25;
            this.m_btnPreviewEdge.UseVisualStyleBackColor = true;
            this.m_btnPreviewEdge.Click += new System.EventHandler(this.m_btnPreviewEdge_Click);
            // 
            // m_btnSpecifyEdge
            // 
            this.m_btnSpecifyEdge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSpecifyEdge.Image = Resources.robotpatheditor_32;
            this.m_btnSpecifyEdge.Location = new System.Drawing.Point(162, 89);
            this.m_btnSpecifyEdge.Name = "m_btnSpecifyEdge";
            this.m_btnSpecifyEdge.Size = new System.Drawing.Size(32, 32);
            this.m_btnSpecifyEdge.TabIndex = 24;
            this.m_btnSpecifyEdge.UseVisualStyleBackColor = true;
            this.m_btnSpecifyEdge.Click += new System.EventHandler(this.m_btnSpecifyEdge_Click);
            // 
            // m_previewUV
            // 
            this.m_previewUV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_previewUV.Image = ((System.Drawing.Image)(resources.GetObject("m_previewUV.Image")));
            this.m_previewUV.Location = new System.Drawing.Point(200, 89);
            this.m_previewUV.Name = "m_previewUV";
            this.m_previewUV.Size = new System.Drawing.Size(32, 32);
            this.m_previewUV.TabIndex = 23;
            this.m_previewUV.UseVisualStyleBackColor = true;
            this.m_previewUV.Click += new System.EventHandler(this.m_previewUV_Click);
            // 
            // m_specifyUV
            // 
            this.m_specifyUV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_specifyUV.Image = Resources.robotpatheditor_32;
            this.m_specifyUV.Location = new System.Drawing.Point(162, 89);
            this.m_specifyUV.Name = "m_specifyUV";
            this.m_specifyUV.Size = new System.Drawing.Size(32, 32);
            this.m_specifyUV.TabIndex = 22;
            this.m_specifyUV.UseVisualStyleBackColor = true;
            this.m_specifyUV.Click += new System.EventHandler(this.m_specifyUV_Click);
            // 
            // m_btnPreviewPlane
            // 
            this.m_btnPreviewPlane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreviewPlane.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPreviewPlane.Image")));
            this.m_btnPreviewPlane.Location = new System.Drawing.Point(200, 89);
            this.m_btnPreviewPlane.Name = "m_btnPreviewPlane";
            this.m_btnPreviewPlane.Size = new System.Drawing.Size(32, 32);
            this.m_btnPreviewPlane.TabIndex = 14;
            this.m_btnPreviewPlane.UseVisualStyleBackColor = true;
            this.m_btnPreviewPlane.Click += new System.EventHandler(this.m_btnPreviewPlane_Click);
            // 
            // m_btnSpecifyPlane
            // 
            this.m_btnSpecifyPlane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSpecifyPlane.Image = Resources.robotpatheditor_32;
            this.m_btnSpecifyPlane.Location = new System.Drawing.Point(162, 89);
            this.m_btnSpecifyPlane.Name = "m_btnSpecifyPlane";
            this.m_btnSpecifyPlane.Size = new System.Drawing.Size(32, 32);
            this.m_btnSpecifyPlane.TabIndex = 13;
            this.m_btnSpecifyPlane.UseVisualStyleBackColor = true;
            this.m_btnSpecifyPlane.Click += new System.EventHandler(this.m_btnSpecifyPlane_Click);
            // 
            // m_btnSelectCurves
            // 
            this.m_btnSelectCurves.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSelectCurves.Image = Resources.robotpatheditor_32;
            this.m_btnSelectCurves.Location = new System.Drawing.Point(162, 89);
            this.m_btnSelectCurves.Name = "m_btnSelectCurves";
            this.m_btnSelectCurves.Size = new System.Drawing.Size(32, 32);
            this.m_btnSelectCurves.TabIndex = 0;
            this.m_btnSelectCurves.UseVisualStyleBackColor = true;
            this.m_btnSelectCurves.Click += new System.EventHandler(this.m_btnSelectCurves_Click);
            // 
            // m_btnSelectFace
            // 
            this.m_btnSelectFace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSelectFace.Image = Resources.optimizerobotpath_32;
            this.m_btnSelectFace.Location = new System.Drawing.Point(162, 51);
            this.m_btnSelectFace.Name = "m_btnSelectFace";
            this.m_btnSelectFace.Size = new System.Drawing.Size(32, 32);
            this.m_btnSelectFace.TabIndex = 1;
            this.m_btnSelectFace.UseVisualStyleBackColor = true;
            this.m_btnSelectFace.Click += new System.EventHandler(this.m_btnSelectFace_Click);
            // 
            // m_btnSelectVector
            // 
            this.m_btnSelectVector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSelectVector.Image = Resources.toolsetup_32;
            this.m_btnSelectVector.Location = new System.Drawing.Point(162, 127);
            this.m_btnSelectVector.Name = "m_btnSelectVector";
            this.m_btnSelectVector.Size = new System.Drawing.Size(32, 32);
            this.m_btnSelectVector.TabIndex = 2;
            this.m_btnSelectVector.UseVisualStyleBackColor = true;
            this.m_btnSelectVector.Click += new System.EventHandler(this.m_btnSelectVector_Click);
            // 
            // m_btnPreviewCurve
            // 
            this.m_btnPreviewCurve.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreviewCurve.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPreviewCurve.Image")));
            this.m_btnPreviewCurve.Location = new System.Drawing.Point(200, 89);
            this.m_btnPreviewCurve.Name = "m_btnPreviewCurve";
            this.m_btnPreviewCurve.Size = new System.Drawing.Size(32, 32);
            this.m_btnPreviewCurve.TabIndex = 4;
            this.m_btnPreviewCurve.UseVisualStyleBackColor = true;
            this.m_btnPreviewCurve.Click += new System.EventHandler(this.m_btnPreviewCurve_Click);
            // 
            // m_btnPreviewSurface
            // 
            this.m_btnPreviewSurface.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreviewSurface.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnPreviewSurface.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_btnPreviewSurface.FlatAppearance.BorderSize = 0;
            this.m_btnPreviewSurface.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Yellow;
            this.m_btnPreviewSurface.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPreviewSurface.Image")));
            this.m_btnPreviewSurface.Location = new System.Drawing.Point(200, 51);
            this.m_btnPreviewSurface.Name = "m_btnPreviewSurface";
            this.m_btnPreviewSurface.Size = new System.Drawing.Size(32, 32);
            this.m_btnPreviewSurface.TabIndex = 5;
            this.m_btnPreviewSurface.UseVisualStyleBackColor = false;
            this.m_btnPreviewSurface.Click += new System.EventHandler(this.m_btnPreviewSurface_Click);
            // 
            // m_btnPreviewVector
            // 
            this.m_btnPreviewVector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreviewVector.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPreviewVector.Image")));
            this.m_btnPreviewVector.Location = new System.Drawing.Point(200, 127);
            this.m_btnPreviewVector.Name = "m_btnPreviewVector";
            this.m_btnPreviewVector.Size = new System.Drawing.Size(32, 32);
            this.m_btnPreviewVector.TabIndex = 6;
            this.m_btnPreviewVector.UseVisualStyleBackColor = true;
            this.m_btnPreviewVector.Click += new System.EventHandler(this.m_btnPreviewVector_Click);
            // 
            // m_btnPreview
            // 
            this.m_btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPreview.Location = new System.Drawing.Point(2, 389);
            this.m_btnPreview.Name = "m_btnPreview";
            this.m_btnPreview.Size = new System.Drawing.Size(75, 23);
            this.m_btnPreview.TabIndex = 22;
            this.m_btnPreview.Text = "Preview";
            this.m_btnPreview.UseVisualStyleBackColor = true;
            this.m_btnPreview.Click += new System.EventHandler(this.m_btnPreview_Click);
            // 
            // m_grpTargetConfig
            // 
            this.m_grpTargetConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpTargetConfig.Collapsed = false;
            this.m_grpTargetConfig.CollapseHeight = 22;
            this.m_grpTargetConfig.Controls.Add(this.m_btnTCS);
            this.m_grpTargetConfig.Controls.Add(this.m_lblTargetConfig);
            this.m_grpTargetConfig.Location = new System.Drawing.Point(0, 322);
            this.m_grpTargetConfig.Name = "m_grpTargetConfig";
            this.m_grpTargetConfig.Size = new System.Drawing.Size(240, 59);
            this.m_grpTargetConfig.TabIndex = 23;
            this.m_grpTargetConfig.TabStop = false;
            this.m_grpTargetConfig.Text = "Target";
            this.m_grpTargetConfig.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(this.m_grpConfig_CollapseChanged);
            // 
            // m_btnTCS
            // 
            this.m_btnTCS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnTCS.Image = Resources.toolsetup_32;
            this.m_btnTCS.Location = new System.Drawing.Point(200, 17);
            this.m_btnTCS.Name = "m_btnTCS";
            this.m_btnTCS.Size = new System.Drawing.Size(32, 32);
            this.m_btnTCS.TabIndex = 18;
            this.m_btnTCS.UseVisualStyleBackColor = true;
            this.m_btnTCS.Click += new System.EventHandler(this.m_btnTCS_Click);
            // 
            // m_lblTargetConfig
            // 
            this.m_lblTargetConfig.AutoSize = true;
            this.m_lblTargetConfig.Location = new System.Drawing.Point(6, 27);
            this.m_lblTargetConfig.Name = "m_lblTargetConfig";
            this.m_lblTargetConfig.Size = new System.Drawing.Size(103, 13);
            this.m_lblTargetConfig.TabIndex = 17;
            this.m_lblTargetConfig.Text = "Target Configuration";
            // 
            // m_grpBasicInfo
            // 
            this.m_grpBasicInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpBasicInfo.Collapsed = false;
            this.m_grpBasicInfo.CollapseHeight = 22;
            this.m_grpBasicInfo.Controls.Add(this.m_name);
            this.m_grpBasicInfo.Controls.Add(this.m_comboWobj);
            this.m_grpBasicInfo.Controls.Add(this.m_lblName);
            this.m_grpBasicInfo.Controls.Add(this.m_lblWorkObject);
            this.m_grpBasicInfo.Location = new System.Drawing.Point(0, 60);
            this.m_grpBasicInfo.Name = "m_grpBasicInfo";
            this.m_grpBasicInfo.Size = new System.Drawing.Size(240, 92);
            this.m_grpBasicInfo.TabIndex = 21;
            this.m_grpBasicInfo.TabStop = false;
            this.m_grpBasicInfo.Text = "Basic";
            this.m_grpBasicInfo.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(this.m_grpBasicInfo_CollapseChanged);
            // 
            // m_name
            // 
            this.m_name.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_name.Location = new System.Drawing.Point(101, 28);
            this.m_name.Name = "m_name";
            this.m_name.Size = new System.Drawing.Size(131, 20);
            this.m_name.TabIndex = 20;
            this.m_name.TextChanged += new System.EventHandler(this.m_name_TextChanged);
            // 
            // m_comboWobj
            // 
            this.m_comboWobj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboWobj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboWobj.FormattingEnabled = true;
            this.m_comboWobj.Location = new System.Drawing.Point(101, 60);
            this.m_comboWobj.Name = "m_comboWobj";
            this.m_comboWobj.Size = new System.Drawing.Size(131, 21);
            this.m_comboWobj.TabIndex = 12;
            this.m_comboWobj.SelectedIndexChanged += new System.EventHandler(this.m_comboWobj_SelectedIndexChanged);
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Location = new System.Drawing.Point(8, 31);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(35, 13);
            this.m_lblName.TabIndex = 18;
            this.m_lblName.Text = "Name";
            // 
            // m_lblWorkObject
            // 
            this.m_lblWorkObject.AutoSize = true;
            this.m_lblWorkObject.Location = new System.Drawing.Point(8, 63);
            this.m_lblWorkObject.Name = "m_lblWorkObject";
            this.m_lblWorkObject.Size = new System.Drawing.Size(67, 13);
            this.m_lblWorkObject.TabIndex = 21;
            this.m_lblWorkObject.Text = "Work Object";
            // 
            // m_grpTemplate
            // 
            this.m_grpTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpTemplate.Collapsed = false;
            this.m_grpTemplate.CollapseHeight = 22;
            this.m_grpTemplate.Controls.Add(this.m_lblExportImport);
            this.m_grpTemplate.Controls.Add(this.m_btnExport);
            this.m_grpTemplate.Controls.Add(this.m_btnImport);
            this.m_grpTemplate.Location = new System.Drawing.Point(0, 0);
            this.m_grpTemplate.Name = "m_grpTemplate";
            this.m_grpTemplate.Size = new System.Drawing.Size(240, 54);
            this.m_grpTemplate.TabIndex = 20;
            this.m_grpTemplate.TabStop = false;
            this.m_grpTemplate.Text = "Template";
            this.m_grpTemplate.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(this.m_grpTemplate_CollapseChanged);
            // 
            // m_lblExportImport
            // 
            this.m_lblExportImport.AutoSize = true;
            this.m_lblExportImport.Location = new System.Drawing.Point(6, 27);
            this.m_lblExportImport.Name = "m_lblExportImport";
            this.m_lblExportImport.Size = new System.Drawing.Size(118, 13);
            this.m_lblExportImport.TabIndex = 26;
            this.m_lblExportImport.Text = "Template Export/Import";
            // 
            // m_btnExport
            // 
            this.m_btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnExport.Image = Resources.exportrapid_32;
            this.m_btnExport.Location = new System.Drawing.Point(162, 17);
            this.m_btnExport.Name = "m_btnExport";
            this.m_btnExport.Size = new System.Drawing.Size(32, 32);
            this.m_btnExport.TabIndex = 19;
            this.m_btnExport.UseVisualStyleBackColor = true;
            this.m_btnExport.Click += new System.EventHandler(this.m_btnExport_Click);
            // 
            // m_btnImport
            // 
            this.m_btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnImport.Image = Resources.download_32;
            this.m_btnImport.Location = new System.Drawing.Point(200, 17);
            this.m_btnImport.Name = "m_btnImport";
            this.m_btnImport.Size = new System.Drawing.Size(32, 32);
            this.m_btnImport.TabIndex = 20;
            this.m_btnImport.UseVisualStyleBackColor = true;
            this.m_btnImport.Click += new System.EventHandler(this.m_btnImport_Click);
            // 
            // UIGeometryGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_grpTargetConfig);
            this.Controls.Add(this.m_btnPreview);
            this.Controls.Add(this.m_grpBasicInfo);
            this.Controls.Add(this.m_grpTemplate);
            this.Controls.Add(this.m_grpSetting);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Name = "UIGeometryGroup";
            this.Size = new System.Drawing.Size(240, 416);
            this.m_grpSetting.ResumeLayout(false);
            this.m_grpSetting.PerformLayout();
            this.m_grpTargetConfig.ResumeLayout(false);
            this.m_grpTargetConfig.PerformLayout();
            this.m_grpBasicInfo.ResumeLayout(false);
            this.m_grpBasicInfo.PerformLayout();
            this.m_grpTemplate.ResumeLayout(false);
            this.m_grpTemplate.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_btnSelectCurves;
        private System.Windows.Forms.Button m_btnSelectFace;
        private System.Windows.Forms.Button m_btnSelectVector;
        private System.Windows.Forms.Button m_btnPreviewCurve;
        private System.Windows.Forms.Button m_btnPreviewSurface;
        private System.Windows.Forms.Button m_btnPreviewVector;
        private System.Windows.Forms.Label m_lblCurve;
        private System.Windows.Forms.Label m_lblProcessArea;
        private System.Windows.Forms.Label m_lblProjectVector;
        private System.Windows.Forms.ComboBox m_comboWobj;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.GroupBox m_grpSetting;
        private System.Windows.Forms.ComboBox m_comboGeomType;
        private System.Windows.Forms.Button m_btnPreviewPlane;
        private System.Windows.Forms.Button m_btnSpecifyPlane;
        private System.Windows.Forms.Label m_lblWorkObject;
        private System.Windows.Forms.TextBox m_name;
        private System.Windows.Forms.Label m_lblType;
        private System.Windows.Forms.Label m_lblName;
        private System.Windows.Forms.Button m_previewUV;
        private System.Windows.Forms.Button m_specifyUV;
        private System.Windows.Forms.Button m_btnPreviewEdge;
        private System.Windows.Forms.Button m_btnSpecifyEdge;
        private System.Windows.Forms.Button m_btnExport;
        private System.Windows.Forms.Button m_btnImport;
        private System.Windows.Forms.Label m_lblExportImport;
        private System.Windows.Forms.Button m_btnPreviewCus;
        private System.Windows.Forms.Button m_btnCusCurve;
        private CollapsibleGroupBox m_grpTemplate;
        private CollapsibleGroupBox m_grpBasicInfo;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button m_btnPreview;
        private CollapsibleGroupBox m_grpTargetConfig;
        private System.Windows.Forms.Button m_btnTCS;
        private System.Windows.Forms.Label m_lblTargetConfig;
    }
}
