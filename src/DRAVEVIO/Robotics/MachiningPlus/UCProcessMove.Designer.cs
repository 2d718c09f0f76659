using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.MachiningPlus
{
	using System.Drawing;
	using System.Windows.Forms;
	using DRAVEVIO.Robotics.Math;
	using DRAVEVIO.Robotics.MachiningApplication;
	using DRAVEVIO.Robotics.Process.Machining;
	using DRAVEVIO.Robotics.Process.UIControls;
	using DRAVEVIO.Robotics.RobotStudio;
	using DRAVEVIO.Robotics.RobotStudio.Environment;
	using DRAVEVIO.Robotics.RobotStudio.Stations;
	using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;


    public partial class UCProcessMove : System.Windows.Forms.UserControl, IToolWindowCtrl
    {
        private System.ComponentModel.IContainer components;

        private NumericTextBox m_numTor;

        private NumericTextBox m_numLen;

        private NumericTextBox m_numAng;

        private Button m_btnOK;

        private Button m_btnCancel;
        private GroupBox m_grpInterpolation;
        private Label m_lblMaxLength;
        private Label m_lblMaxAngle;
        private Label m_lblMaxTolerance;
        private PictureBox m_pbInterpolation;
        private Button m_btnPreview;
        private GroupBox m_grpContactArea;
        private Label m_lblWaveCycle;
        private CheckBox m_cbUseContactArea;
        private NumericUpDown m_numCycleTargets;
        private Label m_lblActive;
        private Label m_lblWidth;
        private NumericTextBox m_numContactAreaHeight;
        private PictureBox pictureBox1;

        public event System.EventHandler DialogClosed;

        private PathPreviewBase m_previewer = new PathPreviewBase();

        public UCProcessMove(CAMOperation opr)
        {
            _localOpr = opr;
            this.InitializeComponent();
            this.m_grpInterpolation.Text = DRAVEVIO.Robotics.Process.App.Resources.InterpolationSetting;
            this.m_lblMaxTolerance.Text = DRAVEVIO.Robotics.Process.App.Resources.MaxTolerancemm;
            this.m_lblMaxAngle.Text = DRAVEVIO.Robotics.Process.App.Resources.MaxAngledeg;
            this.m_lblMaxLength.Text = DRAVEVIO.Robotics.Process.App.Resources.MaxLengthmm;
            this.m_grpContactArea.Text = DRAVEVIO.Robotics.Process.App.Resources.WavePath;
            this.m_lblActive.Text = DRAVEVIO.Robotics.Process.App.Resources.ActiveWavePath;
            this.m_lblWaveCycle.Text = DRAVEVIO.Robotics.Process.App.Resources.WaveCycle;
            this.m_lblWidth.Text = DRAVEVIO.Robotics.Process.App.Resources.Widthmm;
            this.m_btnPreview.Text = DRAVEVIO.Robotics.Process.App.Resources.Preview;
            this.m_btnOK.Text = DRAVEVIO.Robotics.Process.App.Resources.OK;
            this.m_btnCancel.Text = DRAVEVIO.Robotics.Process.App.Resources.Cancel;
            this.m_pbInterpolation.Image = ResManager.GetImage("_52_Interpolation_schema_221_101");
            Init();
        }

        private void Init()
        {
            m_numTor.Value = _localOpr.InterTorlerance * 1000;
            m_numAng.Value = _localOpr.InterAngle * 180 / System.Math.PI;
            m_numLen.Value = _localOpr.InterDistance * 1000;
            m_cbUseContactArea.Checked = _localOpr.UseContactArea;
            m_numCycleTargets.Value = _localOpr.ContactAreaCycleTargetNumber;
            m_numContactAreaHeight.Value = _localOpr.ContactAreaHeight;

            _updateSensitivity();
        }

        private void _updateSensitivity()
        {
            m_numCycleTargets.Enabled = m_cbUseContactArea.Checked;
            m_numContactAreaHeight.Enabled = m_cbUseContactArea.Checked;
            m_lblWidth.Enabled = m_lblWaveCycle.Enabled = m_cbUseContactArea.Checked;
            CAMTool tool = _localOpr.ToolParent as CAMTool;
            if ((tool != null) && tool.SideMachining && _localOpr is FlexibleContactPointOperation)
                return;
            this.m_grpContactArea.Visible = false;
            this.m_btnPreview.Location = new Point(this.m_btnPreview.Location.X, this.m_grpInterpolation.Location.Y + this.m_grpInterpolation.Size.Height + 1);
            this.m_btnOK.Location = new Point(this.m_btnOK.Location.X, this.m_grpInterpolation.Location.Y + this.m_grpInterpolation.Size.Height + 1);
            this.m_btnCancel.Location = new Point(this.m_btnCancel.Location.X, this.m_grpInterpolation.Location.Y + this.m_grpInterpolation.Size.Height + 1);
        
        }

		private void m_btnOK_Click(object sender, EventArgs e)
		{
			
            _localOpr.InterTorlerance = m_numTor.Value / 1000;
            _localOpr.InterAngle = m_numAng.Value * System.Math.PI / 180;
            _localOpr.InterDistance = m_numLen.Value / 1000;
            _localOpr.UseContactArea = m_cbUseContactArea.Checked;
            _localOpr.ContactAreaCycleTargetNumber = (int)m_numCycleTargets.Value;
            _localOpr.ContactAreaHeight = m_numContactAreaHeight.Value;

            if (DialogClosed != null)
                DialogClosed(this, EventArgs.Empty);
            ToolWindowManager.Hide("BtnProcessMove");
		}

		private void m_btnCancel_Click(object sender, EventArgs e)
		{
            if(DialogClosed != null)
                DialogClosed(this, EventArgs.Empty);
            ToolWindowManager.Hide("BtnProcessMove");
		}

        #region IToolWindowCtrl 成员

        public void AfterHideToolWindow(ToolWindow tw)
        {
            if (DialogClosed != null)
                DialogClosed(this, EventArgs.Empty);
            m_previewer.Clear();
            UIEnvironment.Windows.Remove(tw);
        }

        public void BeforeShowToolWindow(ToolWindow tw)
        {
        }

        #endregion


        private void m_comToolAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            _updateSensitivity();
        }

        private void m_btnPreview_Click(object sender, EventArgs e)
        {
            if(_localOpr == null)
                return;
            CAMOperation localOpr = _localOpr.Clone() as CAMOperation;
            localOpr.GeomParent.Children.Remove(localOpr);
            localOpr.ToolParent.Children.Remove(localOpr);
            localOpr.ProgramParent.Children.Remove(localOpr);
            localOpr.InterTorlerance = m_numTor.Value / 1000;
            localOpr.InterAngle = m_numAng.Value * System.Math.PI / 180;
            localOpr.InterDistance = m_numLen.Value / 1000;
            localOpr.UseContactArea = m_cbUseContactArea.Checked;
            localOpr.ContactAreaCycleTargetNumber = (int)m_numCycleTargets.Value;
            localOpr.ContactAreaHeight = m_numContactAreaHeight.Value;
            int res = localOpr.GenerateOperation();
            if (res != 0)
            {
                MessageBox.Show(ErrorsManager.GetTextOfError(res));
                return;
            }

            m_previewer.Clear();
            {
                foreach (PosInfo posInfo in localOpr.PosInfoList)
                {
                    m_previewer.DrawFrame(posInfo.CCSMat, 2);
                }
            }
            PosInfoCollection posInfoList = localOpr.PosInfoList;
            Matrix4 lastTarget = posInfoList[0].RCSMat;
            int fCount = 0;
            for (int i = 0; i < posInfoList.Count - 1; i++)
            {
                Color c = Color.Turquoise;
                if (posInfoList[i + 1].IsApproach())
                    c = Color.Yellow;
                else if(posInfoList[i+1].IsDeparting())
                    c = Color.HotPink;
                Matrix4 curTarget = Matrix4.Identity;
                curTarget = posInfoList[i + 1].RCSMat;

                if (fCount == 0 || fCount == 20)
                {
                    m_previewer.DrawArrow(lastTarget.Translation / 1000, curTarget.Translation / 1000, 1, c);
                    fCount = 0;
                }
                else
                {
                    m_previewer.DrawLine(lastTarget.Translation / 1000, curTarget.Translation / 1000, 1, c);
                }

                lastTarget = curTarget;
                fCount++;
            }
            foreach (TemporaryGraphic tg in m_previewer._tgList)
            {
                tg.Matrix = localOpr.WorkobjectMtx* tg.Matrix;
            }

            Part geomContainer = (localOpr.GeomParent as GeometryGroup).GetGeomContainer();
            if (geomContainer != null)
            {
                Matrix4 inv = (localOpr.GeomParent as GeometryGroup).GetGeomContainer().Transform.GlobalMatrix.Inverse();
                foreach (TemporaryGraphic tg in m_previewer._tgList)
                {
                    tg.Matrix = inv.Multiply(tg.Matrix);
                    tg.Attach(geomContainer as Part);
                }
            }
            
        }

        private void m_cbUseContactArea_CheckedChanged(object sender, EventArgs e)
        {
            _updateSensitivity();
        }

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
            this.m_numTor = new NumericTextBox();
            this.m_numLen = new NumericTextBox();
            this.m_numAng = new NumericTextBox();
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.m_grpInterpolation = new GroupBox();
            this.m_pbInterpolation = new PictureBox();
            this.m_lblMaxLength = new Label();
            this.m_lblMaxAngle = new Label();
            this.m_lblMaxTolerance = new Label();
            this.m_btnPreview = new Button();
            this.m_grpContactArea = new GroupBox();
            this.pictureBox1 = new PictureBox();
            this.m_numContactAreaHeight = new NumericTextBox();
            this.m_lblActive = new Label();
            this.m_lblWidth = new Label();
            this.m_lblWaveCycle = new Label();
            this.m_cbUseContactArea = new CheckBox();
            this.m_numCycleTargets = new NumericUpDown();
            this.m_grpInterpolation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInterpolation)).BeginInit();
            this.m_grpContactArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numCycleTargets)).BeginInit();
            this.SuspendLayout();
            // 
            // m_numTor
            // 
            this.m_numTor.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_numTor.ErrorProviderControl = null;
            this.m_numTor.ExpressionErrorString = "Bad Expression";
            this.m_numTor.LabelText = "Maxium Torlerance";
            this.m_numTor.Location = new Point(124, 126);
            this.m_numTor.MaxValue = 1000000000D;
            this.m_numTor.MaxValueErrorString = "Value exceeds maximum";
            this.m_numTor.MinValue = 0D;
            this.m_numTor.MinValueErrorString = "Value is below minimum";
            this.m_numTor.Name = "m_numTor";
            this.m_numTor.NumDecimals = 3;
            this.m_numTor.Quantity = BuiltinQuantity.None;
            this.m_numTor.ReadOnly = false;
            this.m_numTor.RightToLeft = RightToLeft.No;
            this.m_numTor.ShowLabel = false;
            this.m_numTor.Size = new Size(106, 20);
            this.m_numTor.StepSize = 1D;
            this.m_numTor.TabIndex = 0;
            this.m_numTor.Text = "numericTextBox1";
            this.m_numTor.UserEdited = false;
            this.m_numTor.Value = 0D;
            // 
            // m_numLen
            // 
            this.m_numLen.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_numLen.ErrorProviderControl = null;
            this.m_numLen.ExpressionErrorString = "Bad Expression";
            this.m_numLen.LabelText = "Maxium Length";
            this.m_numLen.Location = new Point(124, 178);
            this.m_numLen.MaxValue = 1000000000D;
            this.m_numLen.MaxValueErrorString = "Value exceeds maximum";
            this.m_numLen.MinValue = 0D;
            this.m_numLen.MinValueErrorString = "Value is below minimum";
            this.m_numLen.Name = "m_numLen";
            this.m_numLen.NumDecimals = 3;
            this.m_numLen.Quantity = BuiltinQuantity.None;
            this.m_numLen.ReadOnly = false;
            this.m_numLen.ShowLabel = false;
            this.m_numLen.Size = new Size(106, 20);
            this.m_numLen.StepSize = 1D;
            this.m_numLen.TabIndex = 2;
            this.m_numLen.Text = "numericTextBox2";
            this.m_numLen.UserEdited = false;
            this.m_numLen.Value = 0D;
            // 
            // m_numAng
            // 
            this.m_numAng.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_numAng.ErrorProviderControl = null;
            this.m_numAng.ExpressionErrorString = "Bad Expression";
            this.m_numAng.LabelText = "Maxium Angle";
            this.m_numAng.Location = new Point(124, 152);
            this.m_numAng.MaxValue = 90D;
            this.m_numAng.MaxValueErrorString = "Value exceeds maximum";
            this.m_numAng.MinValue = 0D;
            this.m_numAng.MinValueErrorString = "Value is below minimum";
            this.m_numAng.Name = "m_numAng";
            this.m_numAng.NumDecimals = 3;
            this.m_numAng.Quantity = BuiltinQuantity.None;
            this.m_numAng.ReadOnly = false;
            this.m_numAng.ShowLabel = false;
            this.m_numAng.Size = new Size(106, 20);
            this.m_numAng.StepSize = 1D;
            this.m_numAng.TabIndex = 3;
            this.m_numAng.Text = "numericTextBox3";
            this.m_numAng.UserEdited = false;
            this.m_numAng.Value = 0D;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_btnOK.Location = new Point(88, 408);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new Size(75, 23);
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_btnCancel.Location = new Point(163, 408);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new Size(75, 23);
            this.m_btnCancel.TabIndex = 4;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_grpInterpolation
            // 
            this.m_grpInterpolation.Controls.Add(this.m_pbInterpolation);
            this.m_grpInterpolation.Controls.Add(this.m_lblMaxLength);
            this.m_grpInterpolation.Controls.Add(this.m_lblMaxAngle);
            this.m_grpInterpolation.Controls.Add(this.m_lblMaxTolerance);
            this.m_grpInterpolation.Controls.Add(this.m_numTor);
            this.m_grpInterpolation.Controls.Add(this.m_numLen);
            this.m_grpInterpolation.Controls.Add(this.m_numAng);
            this.m_grpInterpolation.Dock = DockStyle.Top;
            this.m_grpInterpolation.Location = new Point(0, 0);
            this.m_grpInterpolation.Name = "m_grpInterpolation";
            this.m_grpInterpolation.Size = new Size(240, 206);
            this.m_grpInterpolation.TabIndex = 2;
            this.m_grpInterpolation.TabStop = false;
            this.m_grpInterpolation.Text = "Interpolation Setting";
            // 
            // m_pbInterpolation
            // 
            this.m_pbInterpolation.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_pbInterpolation.Location = new Point(9, 19);
            this.m_pbInterpolation.Name = "m_pbInterpolation";
            this.m_pbInterpolation.Size = new Size(221, 101);
            this.m_pbInterpolation.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pbInterpolation.TabIndex = 7;
            this.m_pbInterpolation.TabStop = false;
            // 
            // m_lblMaxLength
            // 
            this.m_lblMaxLength.AutoSize = true;
            this.m_lblMaxLength.Location = new Point(6, 182);
            this.m_lblMaxLength.Name = "m_lblMaxLength";
            this.m_lblMaxLength.Size = new Size(88, 13);
            this.m_lblMaxLength.TabIndex = 6;
            this.m_lblMaxLength.Text = "Max Length (mm)";
            // 
            // m_lblMaxAngle
            // 
            this.m_lblMaxAngle.AutoSize = true;
            this.m_lblMaxAngle.Location = new Point(6, 156);
            this.m_lblMaxAngle.Name = "m_lblMaxAngle";
            this.m_lblMaxAngle.Size = new Size(84, 13);
            this.m_lblMaxAngle.TabIndex = 5;
            this.m_lblMaxAngle.Text = "Max Angle (deg)";
            // 
            // m_lblMaxTolerance
            // 
            this.m_lblMaxTolerance.AutoSize = true;
            this.m_lblMaxTolerance.Location = new Point(6, 130);
            this.m_lblMaxTolerance.Name = "m_lblMaxTolerance";
            this.m_lblMaxTolerance.Size = new Size(103, 13);
            this.m_lblMaxTolerance.TabIndex = 4;
            this.m_lblMaxTolerance.Text = "Max Tolerance (mm)";
            // 
            // m_btnPreview
            // 
            this.m_btnPreview.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_btnPreview.Location = new Point(13, 408);
            this.m_btnPreview.Name = "m_btnPreview";
            this.m_btnPreview.Size = new Size(75, 23);
            this.m_btnPreview.TabIndex = 8;
            this.m_btnPreview.Text = "Preview";
            this.m_btnPreview.UseVisualStyleBackColor = true;
            this.m_btnPreview.Click += new System.EventHandler(this.m_btnPreview_Click);
            // 
            // m_grpContactArea
            // 
            this.m_grpContactArea.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_grpContactArea.Controls.Add(this.pictureBox1);
            this.m_grpContactArea.Controls.Add(this.m_numContactAreaHeight);
            this.m_grpContactArea.Controls.Add(this.m_lblActive);
            this.m_grpContactArea.Controls.Add(this.m_lblWidth);
            this.m_grpContactArea.Controls.Add(this.m_lblWaveCycle);
            this.m_grpContactArea.Controls.Add(this.m_cbUseContactArea);
            this.m_grpContactArea.Controls.Add(this.m_numCycleTargets);
            this.m_grpContactArea.Location = new Point(0, 208);
            this.m_grpContactArea.Name = "m_grpContactArea";
            this.m_grpContactArea.Size = new Size(240, 196);
            this.m_grpContactArea.TabIndex = 9;
            this.m_grpContactArea.TabStop = false;
            this.m_grpContactArea.Text = "Wave Path";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.operation_process_move_wave_path;
            this.pictureBox1.Location = new Point(7, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(221, 98);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 21;
            this.pictureBox1.TabStop = false;
            // 
            // m_numContactAreaHeight
            // 
            this.m_numContactAreaHeight.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_numContactAreaHeight.ErrorProviderControl = null;
            this.m_numContactAreaHeight.ExpressionErrorString = "Bad Expression";
            this.m_numContactAreaHeight.LabelText = "";
            this.m_numContactAreaHeight.Location = new Point(127, 172);
            this.m_numContactAreaHeight.MaxValue = 9999999999999D;
            this.m_numContactAreaHeight.MaxValueErrorString = "Value exceeds maximum";
            this.m_numContactAreaHeight.MinValue = 0D;
            this.m_numContactAreaHeight.MinValueErrorString = "Value is below minimum";
            this.m_numContactAreaHeight.Name = "m_numContactAreaHeight";
            this.m_numContactAreaHeight.NumDecimals = 3;
            this.m_numContactAreaHeight.Quantity = BuiltinQuantity.Length;
            this.m_numContactAreaHeight.ReadOnly = false;
            this.m_numContactAreaHeight.ShowLabel = false;
            this.m_numContactAreaHeight.Size = new Size(106, 20);
            this.m_numContactAreaHeight.StepSize = 1D;
            this.m_numContactAreaHeight.TabIndex = 9;
            this.m_numContactAreaHeight.Text = "numericTextBox3";
            this.m_numContactAreaHeight.UserEdited = false;
            this.m_numContactAreaHeight.Value = 0D;
            // 
            // m_lblActive
            // 
            this.m_lblActive.AutoSize = true;
            this.m_lblActive.Location = new Point(10, 124);
            this.m_lblActive.Name = "m_lblActive";
            this.m_lblActive.Size = new Size(94, 13);
            this.m_lblActive.TabIndex = 20;
            this.m_lblActive.Text = "Active Wave Path";
            // 
            // m_lblWidth
            // 
            this.m_lblWidth.AutoSize = true;
            this.m_lblWidth.Location = new Point(9, 176);
            this.m_lblWidth.Name = "m_lblWidth";
            this.m_lblWidth.Size = new Size(60, 13);
            this.m_lblWidth.TabIndex = 19;
            this.m_lblWidth.Text = "Width (mm)";
            // 
            // m_lblWaveCycle
            // 
            this.m_lblWaveCycle.AutoSize = true;
            this.m_lblWaveCycle.Location = new Point(9, 150);
            this.m_lblWaveCycle.Name = "m_lblWaveCycle";
            this.m_lblWaveCycle.Size = new Size(65, 13);
            this.m_lblWaveCycle.TabIndex = 17;
            this.m_lblWaveCycle.Text = "Wave Cycle";
            // 
            // m_cbUseContactArea
            // 
            this.m_cbUseContactArea.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_cbUseContactArea.AutoSize = true;
            this.m_cbUseContactArea.Location = new Point(127, 123);
            this.m_cbUseContactArea.Name = "m_cbUseContactArea";
            this.m_cbUseContactArea.Size = new Size(15, 14);
            this.m_cbUseContactArea.TabIndex = 15;
            this.m_cbUseContactArea.UseVisualStyleBackColor = true;
            this.m_cbUseContactArea.CheckedChanged += new System.EventHandler(this.m_cbUseContactArea_CheckedChanged);
            // 
            // m_numCycleTargets
            // 
            this.m_numCycleTargets.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_numCycleTargets.Location = new Point(127, 146);
            this.m_numCycleTargets.Maximum = new decimal(new int[] {
            276447231,
            23283,
            0,
            0});
            this.m_numCycleTargets.Name = "m_numCycleTargets";
            this.m_numCycleTargets.Size = new Size(106, 20);
            this.m_numCycleTargets.TabIndex = 16;
            // 
            // UCProcessMove
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_grpContactArea);
            this.Controls.Add(this.m_btnPreview);
            this.Controls.Add(this.m_grpInterpolation);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Name = "UCProcessMove";
            this.Size = new Size(240, 433);
            this.m_grpInterpolation.ResumeLayout(false);
            this.m_grpInterpolation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInterpolation)).EndInit();
            this.m_grpContactArea.ResumeLayout(false);
            this.m_grpContactArea.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numCycleTargets)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
