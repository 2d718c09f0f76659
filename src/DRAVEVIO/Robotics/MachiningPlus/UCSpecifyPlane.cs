/*
 * A tool-window control where the user sets up cutting planes over a geometry's cut area. The user
 * picks parallel or cylinder planes, places a frame with the embedded frame picker, and sets an
 * interval or angle plus a count. Each edit redraws the planes through the shared preview object.
 * OK raises UpdateParameters with the current values, then DialogClosed, then hides the window.
 * Cancel only raises DialogClosed and hides it. When the window is hidden, the preview is disposed
 * and the picker is cleaned up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
	public class UCSpecifyPlane : UserControl, IToolWindowCtrl
	{
		#region Dialog Controls
		private System.ComponentModel.IContainer components = null;
		private NumericTextBox m_numRepeat;
		private Button m_btnOK;
		private Button m_btnCancel;
		private NumericTextBox m_numDistance;
		private GroupBox m_grpType;
		private GroupBox m_grpParameters;
		private UCFramePicker ucVectorPicker1;
		private Button m_btnReset;
		private Panel m_panel1;
		private RadioButton m_parallelPlane;
		private RadioButton m_cylinderPlane;
		private PictureBox m_pictureBox;
		private NumericTextBox m_numAngleFromX;
		private Button m_btnOverlap;
		#endregion

		/// <summary>
		/// Geometry given at construction; it supplies the starting angle in Init and the cut area
		/// for Recommend.
		/// </summary>
		private IntersectionGeometry _geom;
		/// <summary>
		/// Set only by the radio-button handlers, so it follows whichever radio button was last
		/// checked.
		/// </summary>
		private PlaneCreationType _type;
		public UCSpecifyPlane(IntersectionGeometry geom)
		{
			_geom = geom;
			InitializeComponent();

			// apply the UI resources 
			m_grpType.Text = DRAVEVIO.Robotics.Process.App.Resources.Type;
			m_cylinderPlane.Text = DRAVEVIO.Robotics.Process.App.Resources.CylinderPlanes;
			m_parallelPlane.Text = DRAVEVIO.Robotics.Process.App.Resources.ParallelPlanes;
			m_grpParameters.Text = DRAVEVIO.Robotics.Process.App.Resources.Parameters;
			m_numAngleFromX.LabelText = DRAVEVIO.Robotics.Process.App.Resources.AngleFromXdeg;
			m_numRepeat.LabelText = DRAVEVIO.Robotics.Process.App.Resources.CountxN;
			m_btnReset.Text = DRAVEVIO.Robotics.Process.App.Resources.Recommend;
			m_btnOK.Text = DRAVEVIO.Robotics.Process.App.Resources.OK;
			m_btnCancel.Text = DRAVEVIO.Robotics.Process.App.Resources.Cancel;
			m_numDistance.LabelText = DRAVEVIO.Robotics.Process.App.Resources.Interval;

			m_btnOverlap.Image = ResManager.GetImage("overlapping ratio");

			// The picker starts collapsed, and every frame change redraws the preview.
			ucVectorPicker1.Collapsed(true);
			ucVectorPicker1.ValueChanged += Preview;
		}

		public void Init(PlaneCreationType type,
						  Math.Matrix4 mtx, double interval,
						  int repeat, GeometryGroup geom)
		{
			// The picker is limited to surface-normal selection on the work object and cut area of
			// the group passed here, not of _geom.
			ucVectorPicker1.Init(VectorSelectionType.SurfaceNormal, mtx, geom.WorkObj,geom.GetCutArea());
			// Setting Checked fires the CheckedChanged handlers, and those assign _type. For
			// example, with Cylinder, checking m_cylinderPlane sets _type to Cylinder.
			m_cylinderPlane.Checked = type == PlaneCreationType.Cylinder;
			m_parallelPlane.Checked = !m_cylinderPlane.Checked;
			m_numRepeat.Value = repeat;
			m_numDistance.Value = interval;
			m_numAngleFromX.Value = _geom.AngleFromX;
			ucVectorPicker1.ActiveFreeHand(FreehandMode.Position);
			_updateUISensitivity();
		}

		/// <summary>
		/// Parallel planes use the interval and the overlap helper, while cylinder planes use only
		/// the angle from X. The count stays visible in both modes.
		/// </summary>
		void _updateUISensitivity()
		{
			if (!m_cylinderPlane.Checked)
			{
				m_numDistance.Visible = true;
				m_btnOverlap.Visible = true;
				m_numAngleFromX.Visible = false;
			}
			else
			{
				m_btnOverlap.Visible = m_numDistance.Visible = false;
				m_numAngleFromX.Visible = true;
			}
		}

		/// <summary>
		/// One preview object is shared by every redraw and is disposed when the window hides.
		/// </summary>
		GeometryElementPreview _prev = new GeometryElementPreview();
		public void Preview(object sender, EventArgs e)
		{
			// The old drawing is cleared first so the previews do not pile up on each other.
			_prev.Clear();
			// The count box holds a double and is cast to int here, so any fraction is dropped.
			_prev.DrawCuttingPlanes(ucVectorPicker1.FrameInGlobal, _type, m_numDistance.Value, m_numAngleFromX.Value, (int)m_numRepeat.Value,0.5);
		}

		public event UpdatePlaneParameters UpdateParameters;

		private void m_btnOK_Click(object sender, EventArgs e)
		{
			// Update plane parameters
			UpdatePlaneParameters updateHandler = UpdateParameters;
			// Subscribers receive the type, the frame in global coordinates, the interval, the
			// angle and the count, in that order.
			if (updateHandler != null)
			{
				updateHandler.Invoke(_type, ucVectorPicker1.FrameInGlobal, m_numDistance.Value, m_numAngleFromX.Value, (int)m_numRepeat.Value);
			}

			EventHandler closedHandler = DialogClosed;
			if (closedHandler != null)
			{
				closedHandler(this, EventArgs.Empty);
			}
			// Cancel hides the same window key, so both paths end in AfterHideToolWindow.
			ToolWindowManager.Hide("BtnSpecifyPlane");
		}

		public event EventHandler DialogClosed;

		void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
		{
			// Runs after the window is hidden. It notifies listeners, releases the preview
			// drawing, and removes the window from the environment's window list.
			if (DialogClosed != null)
				DialogClosed(this, EventArgs.Empty);

			_prev.Dispose();
			ucVectorPicker1.CleanBeforeExit();
			UIEnvironment.Windows.Remove(tw);
		}

		void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
		{
		}

		private void m_numDiatance_ValueChanged(object sender, EventArgs e)
		{
			Preview(this, EventArgs.Empty);
		}

		private void m_numRepeat_ValueChanged(object sender, EventArgs e)
		{
			Preview(this, EventArgs.Empty);
		}

		private void m_ucVectorPicker1_ValueChanged(object sender, EventArgs e)
		{
			Preview(this, EventArgs.Empty);
		}

		private void m_btnCancel_Click(object sender, EventArgs e)
		{
			if (DialogClosed != null)
				DialogClosed(this, EventArgs.Empty);
			ToolWindowManager.Hide("BtnSpecifyPlane");
		}

		private void m_btnReset_Click(object sender, EventArgs e)
		{
			// Without geometry or faces to cut, the current values are left unchanged.
			if (_geom == null)
				return;
			List<Face> faceList = _geom.GetCutArea();
			if (faceList == null || faceList.Count == 0)
				return;
			Math.Matrix4 mtx = Math.Matrix4.Identity;
			double dis = 0;
			int recomCount = 0;
			// The out values start as identity, 0 and 0, and are filled in by the recommendation.
			IntersectSurfaceByPlane.RecommendPlanesForArea(faceList, ref mtx, ref dis, ref recomCount);

			// A recommendation is always a parallel-plane setup with the angle reset to zero.
			m_cylinderPlane.Checked = false;
			m_parallelPlane.Checked = true;
			m_numDistance.Value = dis;
			m_numAngleFromX.Value = 0;
			m_numRepeat.Value = recomCount;
			// The recommended matrix is split into a position and ZYX Euler angles for the picker.
			ucVectorPicker1.PointInGlobal = mtx.Translation;
			ucVectorPicker1.OrientationInGlobal = mtx.EulerZYX;

		}

		private void ucVectorPicker1_SizeChanged(object sender, EventArgs e)
		{
			// Keeps the lower panel 3 px below the picker as it grows or shrinks. With the picker
			// at Y=154 and height 156, the panel goes to Y=313.
			m_panel1.Location = new Point(m_panel1.Location.X, ucVectorPicker1.Location.Y + ucVectorPicker1.Size.Height + 3);
		}


		private void m_cylinderPlane_CheckedChanged(object sender, EventArgs e)
		{
			m_pictureBox.Image = m_cylinderPlane.Checked ? ResManager.GetImage("_38_Cutting_plane_schema_Planes_as_cylinder_205_93"):
				ResManager.GetImage("_37_Cutting_plane_schema_parallel_planes_209_93");
			_type = m_cylinderPlane.Checked ? PlaneCreationType.Cylinder:PlaneCreationType.Parallel;
			_updateUISensitivity();
			Preview(this, EventArgs.Empty);
		}

		private void m_parallelPlane_CheckedChanged(object sender, EventArgs e)
		{
			m_pictureBox.Image = !m_parallelPlane.Checked ? ResManager.GetImage("_38_Cutting_plane_schema_Planes_as_cylinder_205_93"):
				ResManager.GetImage("_37_Cutting_plane_schema_parallel_planes_209_93");
			_type = !m_parallelPlane.Checked ? PlaneCreationType.Cylinder:PlaneCreationType.Parallel;
			_updateUISensitivity();
			Preview(this, EventArgs.Empty);
		}

		private void m_numAngleFromX_ValueChanged(object sender, EventArgs e)
		{
			Preview(this, EventArgs.Empty);
		}

		private void m_btnOverlap_Click(object sender, EventArgs e)
		{
			FormOverlapCalc frm = new FormOverlapCalc();
			frm.ClickOK += new OnClickOK((interval) =>
			{
				// The computed interval is rounded to 5 decimals, so 12.3456789 becomes 12.34568.
				m_numDistance.Value = (System.Math.Round(interval,5));
			});
			frm.ShowDialog();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. It sets defaults of count 4, interval 0.1, and angle 0 limited to
		/// 0–180. The constructor then overwrites the captions with resource strings.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_numRepeat = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_numDistance = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
			this.m_grpType = new System.Windows.Forms.GroupBox();
			this.m_parallelPlane = new System.Windows.Forms.RadioButton();
			this.m_cylinderPlane = new System.Windows.Forms.RadioButton();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_grpParameters = new System.Windows.Forms.GroupBox();
			this.m_numAngleFromX = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
			this.m_btnReset = new System.Windows.Forms.Button();
			this.m_panel1 = new System.Windows.Forms.Panel();
			this.ucVectorPicker1 = new DRAVEVIO.Robotics.MachiningPlus.UCFramePicker();
			this.m_btnOverlap = new System.Windows.Forms.Button();
			this.m_grpType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
			this.m_grpParameters.SuspendLayout();
			this.m_panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_numRepeat
			// 
			this.m_numRepeat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_numRepeat.ErrorProviderControl = null;
			this.m_numRepeat.ExpressionErrorString = "Bad Expression";
			this.m_numRepeat.LabelText = "Count (xN)";
			this.m_numRepeat.Location = new System.Drawing.Point(116, 19);
			this.m_numRepeat.MaxValue = 1000000000D;
			this.m_numRepeat.MaxValueErrorString = "Value exceeds maximum";
			this.m_numRepeat.MinValue = 0D;
			this.m_numRepeat.MinValueErrorString = "Value is below minimum";
			this.m_numRepeat.Name = "m_numRepeat";
			this.m_numRepeat.NumDecimals = 3;
			this.m_numRepeat.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.None;
			this.m_numRepeat.ReadOnly = false;
			this.m_numRepeat.ShowLabel = true;
			this.m_numRepeat.Size = new System.Drawing.Size(102, 34);
			this.m_numRepeat.StepSize = 1D;
			this.m_numRepeat.TabIndex = 4;
			this.m_numRepeat.Text = "numericTextBox1";
			this.m_numRepeat.UserEdited = false;
			this.m_numRepeat.Value = 4D;
			this.m_numRepeat.ValueChanged += new System.EventHandler(this.m_numRepeat_ValueChanged);
			// 
			// m_btnOK
			// 
			this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnOK.Location = new System.Drawing.Point(80, 74);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(75, 23);
			this.m_btnOK.TabIndex = 5;
			this.m_btnOK.Text = "OK";
			this.m_btnOK.UseVisualStyleBackColor = true;
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnCancel.Location = new System.Drawing.Point(157, 74);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 6;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// m_numDistance
			// 
			this.m_numDistance.ErrorProviderControl = null;
			this.m_numDistance.ExpressionErrorString = "Bad Expression";
			this.m_numDistance.LabelText = "Interval";
			this.m_numDistance.Location = new System.Drawing.Point(13, 19);
			this.m_numDistance.MaxValue = 1000000000D;
			this.m_numDistance.MaxValueErrorString = "Value exceeds maximum";
			this.m_numDistance.MinValue = 0D;
			this.m_numDistance.MinValueErrorString = "Value is below minimum";
			this.m_numDistance.Name = "m_numDistance";
			this.m_numDistance.NumDecimals = 3;
			this.m_numDistance.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
			this.m_numDistance.ReadOnly = false;
			this.m_numDistance.ShowLabel = true;
			this.m_numDistance.Size = new System.Drawing.Size(74, 34);
			this.m_numDistance.StepSize = 5D;
			this.m_numDistance.TabIndex = 7;
			this.m_numDistance.Text = "numericTextBox1";
			this.m_numDistance.UserEdited = false;
			this.m_numDistance.Value = 0.1D;
			this.m_numDistance.ValueChanged += new System.EventHandler(this.m_numDiatance_ValueChanged);
			// 
			// m_grpType
			// 
			this.m_grpType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_grpType.Controls.Add(this.m_parallelPlane);
			this.m_grpType.Controls.Add(this.m_cylinderPlane);
			this.m_grpType.Controls.Add(this.m_pictureBox);
			this.m_grpType.Location = new System.Drawing.Point(3, 3);
			this.m_grpType.Name = "m_grpType";
			this.m_grpType.Size = new System.Drawing.Size(228, 145);
			this.m_grpType.TabIndex = 8;
			this.m_grpType.TabStop = false;
			this.m_grpType.Text = "Type";
			// 
			// m_parallelPlane
			// 
			this.m_parallelPlane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_parallelPlane.AutoSize = true;
			this.m_parallelPlane.Location = new System.Drawing.Point(124, 19);
			this.m_parallelPlane.Name = "m_parallelPlane";
			this.m_parallelPlane.Size = new System.Drawing.Size(94, 17);
			this.m_parallelPlane.TabIndex = 3;
			this.m_parallelPlane.TabStop = true;
			this.m_parallelPlane.Text = "Parallel Planes";
			this.m_parallelPlane.UseVisualStyleBackColor = true;
			this.m_parallelPlane.CheckedChanged += new System.EventHandler(this.m_parallelPlane_CheckedChanged);
			// 
			// m_cylinderPlane
			// 
			this.m_cylinderPlane.AutoSize = true;
			this.m_cylinderPlane.Location = new System.Drawing.Point(13, 19);
			this.m_cylinderPlane.Name = "m_cylinderPlane";
			this.m_cylinderPlane.Size = new System.Drawing.Size(97, 17);
			this.m_cylinderPlane.TabIndex = 2;
			this.m_cylinderPlane.TabStop = true;
			this.m_cylinderPlane.Text = "Cylinder Planes";
			this.m_cylinderPlane.UseVisualStyleBackColor = true;
			this.m_cylinderPlane.CheckedChanged += new System.EventHandler(this.m_cylinderPlane_CheckedChanged);
			// 
			// m_pictureBox
			// 
			this.m_pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pictureBox.Image = global::DRAVEVIO.Robotics.MachiningPlus.Resources.parallelcuttingplanes2;
			this.m_pictureBox.InitialImage = global::DRAVEVIO.Robotics.MachiningPlus.Resources.parallelcuttingplanes;
			this.m_pictureBox.Location = new System.Drawing.Point(13, 46);
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.Size = new System.Drawing.Size(205, 93);
			this.m_pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.m_pictureBox.TabIndex = 1;
			this.m_pictureBox.TabStop = false;
			// 
			// m_grpParameters
			// 
			this.m_grpParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_grpParameters.Controls.Add(this.m_numAngleFromX);
			this.m_grpParameters.Controls.Add(this.m_btnOverlap);
			this.m_grpParameters.Controls.Add(this.m_numDistance);
			this.m_grpParameters.Controls.Add(this.m_numRepeat);
			this.m_grpParameters.Location = new System.Drawing.Point(3, 3);
			this.m_grpParameters.Name = "m_grpParameters";
			this.m_grpParameters.Size = new System.Drawing.Size(228, 64);
			this.m_grpParameters.TabIndex = 9;
			this.m_grpParameters.TabStop = false;
			this.m_grpParameters.Text = "Parameters";
			// 
			// m_numAngleFromX
			// 
			this.m_numAngleFromX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_numAngleFromX.ErrorProviderControl = null;
			this.m_numAngleFromX.ExpressionErrorString = "Bad Expression";
			this.m_numAngleFromX.LabelText = "AngleFromX (deg)";
			this.m_numAngleFromX.Location = new System.Drawing.Point(13, 19);
			this.m_numAngleFromX.MaxValue = 180;
			this.m_numAngleFromX.MaxValueErrorString = "Value exceeds maximum";
			this.m_numAngleFromX.MinValue = 0D;
			this.m_numAngleFromX.MinValueErrorString = "Value is below minimum";
			this.m_numAngleFromX.Name = "m_numAngleFromX";
			this.m_numAngleFromX.NumDecimals = 3;
			this.m_numAngleFromX.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Angle;
			this.m_numAngleFromX.ReadOnly = false;
			this.m_numAngleFromX.ShowLabel = true;
			this.m_numAngleFromX.Size = new System.Drawing.Size(97, 34);
			this.m_numAngleFromX.StepSize = 5D;
			this.m_numAngleFromX.TabIndex = 8;
			this.m_numAngleFromX.Text = "numericTextBox1";
			this.m_numAngleFromX.UserEdited = false;
			this.m_numAngleFromX.Value = 0D;
			this.m_numAngleFromX.ValueChanged += new System.EventHandler(this.m_numAngleFromX_ValueChanged);
			// 
			// m_btnReset
			// 
			this.m_btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnReset.Location = new System.Drawing.Point(3, 74);
			this.m_btnReset.Name = "m_btnReset";
			this.m_btnReset.Size = new System.Drawing.Size(75, 23);
			this.m_btnReset.TabIndex = 10;
			this.m_btnReset.Text = "Recommend";
			this.m_btnReset.UseVisualStyleBackColor = true;
			this.m_btnReset.Click += new System.EventHandler(this.m_btnReset_Click);
			// 
			// m_panel1
			// 
			this.m_panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_panel1.Controls.Add(this.m_grpParameters);
			this.m_panel1.Controls.Add(this.m_btnReset);
			this.m_panel1.Controls.Add(this.m_btnOK);
			this.m_panel1.Controls.Add(this.m_btnCancel);
			this.m_panel1.Location = new System.Drawing.Point(0, 311);
			this.m_panel1.Name = "m_panel1";
			this.m_panel1.Size = new System.Drawing.Size(240, 102);
			this.m_panel1.TabIndex = 11;
			// 
			// ucVectorPicker1
			// 
			this.ucVectorPicker1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ucVectorPicker1.Location = new System.Drawing.Point(3, 154);
			this.ucVectorPicker1.Name = "ucVectorPicker1";
			this.ucVectorPicker1.Size = new System.Drawing.Size(228, 156);
			this.ucVectorPicker1.TabIndex = 1;
			this.ucVectorPicker1.SizeChanged += new System.EventHandler(this.ucVectorPicker1_SizeChanged);
			// 
			// m_btnOverlap
			// 
			this.m_btnOverlap.Location = new System.Drawing.Point(87, 31);
			this.m_btnOverlap.Name = "m_btnOverlap";
			this.m_btnOverlap.Size = new System.Drawing.Size(22, 22);
			this.m_btnOverlap.TabIndex = 8;
			this.m_btnOverlap.UseVisualStyleBackColor = true;
			this.m_btnOverlap.Click += new System.EventHandler(this.m_btnOverlap_Click);
			// 
			// UCSpecifyPlane
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.ucVectorPicker1);
			this.Controls.Add(this.m_grpType);
			this.Controls.Add(this.m_panel1);
			this.Name = "UCSpecifyPlane";
			this.Size = new System.Drawing.Size(240, 420);
			this.m_grpType.ResumeLayout(false);
			this.m_grpType.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
			this.m_grpParameters.ResumeLayout(false);
			this.m_panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}

}
