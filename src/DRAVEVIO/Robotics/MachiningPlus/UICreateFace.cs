/*
 * Collects an ordered list of 3D points, lets the user tick four of them as corners, and builds
 * one surface body bounded by splines through those points. Points come from the constructor, from
 * a pick in the position control, or from the Add/Modify button. Coordinates are kept in
 * _vector3s, and the list view rows hold their checked state, so every change redraws the
 * temporary graphics. Preview and Apply both run UpdateFace, which splits the points into four
 * spline runs, joins them and fills the loop, then replaces any station component carrying the
 * generated name with a new part. Apply raises Applied and closes the window, while Cancel and
 * hiding also show the "BtnSpecifyFace" window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.MachiningApplication;
using App = DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.MachiningPlus
{
	/// <summary>
	/// UI for specify body and pick points.
	/// </summary>
	public class UICreateFace : System.Windows.Forms.UserControl, DRAVEVIO.Robotics.Process.UIControls.IToolWindowCtrl
	{
        /// <summary>
        /// Specify body.
        /// </summary>
        private Body m_Body = null;
		/// <summary>
		/// Handles returned by the temporary-graphics drawing calls; ClearTempGfx deletes each one
		/// before every redraw, so a drawing not added here would stay on screen.
		/// </summary>
		private System.Collections.ArrayList m_TempGfx = new System.Collections.ArrayList();  // temporary objects.
		private GeometryElementPreview _prev = new GeometryElementPreview();
        /// <summary>
        /// Part last added to the active station by Preview; RemovePart finds it by name, not
        /// through this reference.
        /// </summary>
        private DRAVEVIO.Robotics.RobotStudio.Stations.Part m_PreviewPart = null;
        /// <summary>
        /// Generated once per control and given to the part, body, face and shell, so each new
        /// preview replaces the earlier one by name.
        /// </summary>
        private string m_Name;
        /// <summary>
        /// Point coordinates kept index-for-index with the rows of Points; the list view holds only
        /// text and the checked flag, so both must change together.
        /// </summary>
        private List<Vector3> _vector3s = new List<Vector3>();

        private System.ComponentModel.IContainer components = null;
        private PositionControl positionControl1;
        private System.Windows.Forms.ListView Points;
        private System.Windows.Forms.ColumnHeader _orignialIndex;
        private System.Windows.Forms.ColumnHeader Point;
        private System.Windows.Forms.Button addCoordinatesButton;
        private System.Windows.Forms.Button m_btn_Apply;
        private System.Windows.Forms.Button m_btn_CLearBTN;
        private System.Windows.Forms.Button m_btn_Preview;
        private System.Windows.Forms.Button m_btn_Cancel;
        private System.Windows.Forms.PictureBox m_pbInfo;
        private System.Windows.Forms.ToolTip toolTip2;

        public event EventHandler Applied;

        public UICreateFace(List<PointWapper> pointWappers)
		{
			InitializeComponent();
			Points.SelectedIndexChanged += new EventHandler(Points_SelectedIndexChanged);
			Points.ItemChecked += new ItemCheckedEventHandler(Item_Check);
			positionControl1.Pick += new EventHandler(positionControl1_Pick);
            m_Name = SyntaxChecker.GetUniquePartName("MPPCustomizedFace");
            toolTip2.SetToolTip(m_pbInfo, App.Resources.Tip_Create2DSurface);
            toolTip2.SetToolTip(m_btn_Preview, App.Resources.Preview);
            toolTip2.SetToolTip(m_btn_Apply, App.Resources.Apply);
            toolTip2.SetToolTip(m_btn_Cancel, App.Resources.Cancel);

			// Each incoming point becomes a row whose ID is the row count at insertion and keeps
			// its checked flag; no graphics are drawn here.
			if (pointWappers != null)
			{
				foreach (PointWapper pw in pointWappers)
				{
					ListViewItem lvi=new ListViewItem();
					lvi.SubItems[0].Text=Points.Items.Count.ToString();
					lvi.SubItems.Add(pw.vector3.ToString());
					lvi.Checked=pw.Checked;
					Points.Items.Add(lvi);
					_vector3s.Add(pw.vector3);
				}
			}
		}

		/// <summary>
		/// A check change alters which points appear in the blue cloud and which become corners, so
		/// the drawing is rebuilt.
		/// </summary>
		private void Item_Check(object sender, ItemCheckedEventArgs e)
		{
			this.UpdateTempGfx();
		}

		#region Temporary graphics
		/// <summary>
		/// Updates the Temporary drawings
		/// </summary>
		private void Points_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A selected row loads its point into the position control and relabels the button
			// Modify, so the next Add or pick overwrites that row instead of appending.
			if (Points.SelectedItems.Count > 0)
			{
				int index = Points.SelectedItems[0].Index;
				positionControl1.Value = _vector3s[index];
				addCoordinatesButton.Text=App.Resources.Modify;
				this.UpdateTempGfx();
			}
			else
			{
				positionControl1.SetFocus();
				addCoordinatesButton.Text=App.Resources.Add;
			}
		}

		private void positionControl1_Pick(object sender, EventArgs e)
		{
			this.addOrModifyObjectToList();
		}

		private void m_btn_Add(object sender, EventArgs e)
		{
			this.addOrModifyObjectToList();
		}

		/// <summary>
		/// With a row selected, the point replaces that entry in both _vector3s and the row text;
		/// otherwise a row is appended whose ID is the current count, e.g. the third point gets
		/// "2".
		/// </summary>
		private void addOrModifyObjectToList()
		{
			Vector3 point=positionControl1.Value;
			// modify
			if (Points.SelectedItems.Count > 0)
			{
				int index = Points.SelectedItems[0].Index;
				_vector3s[index] = point;
				Points.SelectedItems[0].SubItems[1].Text = point.ToString();
				this.UpdateTempGfx();
				return;
			}
			else
			{
				// add new point
				_vector3s.Add(point);
				ListViewItem lvi=new ListViewItem();
				lvi.SubItems[0].Text=Points.Items.Count.ToString();
                lvi.SubItems.Add(point.ToString());

				// set the first point 
				if (Points.Items.Count == 0)
				{
					lvi.Checked=true;
				}
				Points.Items.Add(lvi);
			}
			positionControl1.SetFocus();
		}

		private void ClearTempGfx()
		{
			foreach (TemporaryGraphic tgfx in m_TempGfx)
			{
				tgfx.Delete();
			}
			m_TempGfx.Clear();
		}

		/// <summary>
		/// Rebuilds from scratch: yellow segments between consecutive points, a green closing
		/// segment, a red marker on the selected point, and a blue cloud of the checked points.
		/// </summary>
		private void UpdateTempGfx()
		{
			GraphicControl gc = GraphicControl.ActiveGraphicControl;

			// Clear any TemporaryGraphics
			this.ClearTempGfx();

			// With no active graphics view the old drawings are still removed, but nothing new is
			// drawn.
			if (gc == null)
				return;

			int count=Points.Items.Count;
			if (count >= 2)
			{
				for (int i = 1; i < count; i++)
				{
					m_TempGfx.Add(gc.TemporaryGraphics.DrawLine(_vector3s[i - 1], _vector3s[i],2,Color.Yellow));
				}
				// With exactly two points a closing segment would lie on top of the single yellow
				// one.
				if (count > 2)
				{
					m_TempGfx.Add(gc.TemporaryGraphics.DrawLine(_vector3s[0 ], _vector3s[count-1],2,Color.Green));
				}
				if (Points.SelectedItems.Count > 0)
				{
					int index = Points.SelectedItems[0].Index;
					m_TempGfx.Add(gc.TemporaryGraphics.DrawMarker(_vector3s[index],40,2,true,Color.Red));
				}
			}

			List<Vector3 > checkedItems=new List<Vector3>();
			for (int i = 0; i < Points.CheckedItems.Count; i++)
			{
				int index = Points.CheckedItems[i].Index;
				checkedItems.Add(_vector3s[index]);
			}
			m_TempGfx.Add(gc.TemporaryGraphics.DrawPointCloud(new Matrix4(new Vector3(0,0,0)) ,checkedItems.ToArray(),Color.Blue,10));
		}
		#endregion

		/// <summary>
		/// Passes only when exactly four rows are checked and row 0 is among them, e.g. rows
		/// 0,3,5,8 pass while rows 1,3,5,8 fail.
		/// </summary>
		private bool ValidateData()
		{ 
			if (Points.Items.Count > 0)
			{
				int checkedcount=0;
				foreach (ListViewItem lvi in Points.Items)
				{
					if (lvi.Checked)
						checkedcount++;
				}

				if (checkedcount == 4 && Points.Items[0].Checked)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Create face with points.
		/// </summary>
		private void m_btn_Create(object sender, EventArgs e)
		{
			// Preview(false) builds the face and adds the part hidden; Applied then lets the owner
			// read GetFaceBody, GetPoints and GetPartName.
			if (this.Preview(false))
			{
				// say we have applied an update
				if (Applied != null)
					Applied(this, EventArgs.Empty);
				ClearTempGfx();
                ToolWindowManager.Remove("BtnCreateFace");
			}
		}

		/// <summary>
		/// Each run starts at a checked row and takes the unchecked rows after it. Example: nine
		/// points with rows 0,3,5,8 checked give runs 0-2, 3-4, 5-7 and 8.
		/// </summary>
		private bool UpdateFace()
		{
			// ensure we have correct number of points
			if (!ValidateData())
			{
				Logger.AddMessage(new LogMessage("You need to check four points.The first point must be checked.", LogMessageSeverity.Error));
				return false;
			}

			List<Vector3> controlPoints1 = new List<Vector3>();
			List<Vector3> controlPoints2 = new List<Vector3>();
			List<Vector3> controlPoints3 = new List<Vector3>();
			List<Vector3> controlPoints4 = new List<Vector3>();
			int cnt = 0;
			for (int j = 0; j < this._vector3s.Count; j++)
			{ 
				if(Points.Items[j].Checked)
					cnt++;
				// Row 0 is checked, so cnt is already 1 on the first pass and every point lands in
				// exactly one run.
				if (cnt == 1)
				{
					controlPoints1.Add(this._vector3s[j]);
				}
				if (cnt == 2)
				{
					controlPoints2.Add(this._vector3s[j]);
				}
				if (cnt == 3)
				{
					controlPoints3.Add(this._vector3s[j]);
				}
				if (cnt == 4)
				{
					controlPoints4.Add(this._vector3s[j]);
				}
			}
			// Each run gets the next run's first point and the last run wraps to the first, so the
			// four splines share end points and close the loop; in the example run 8 becomes 8,0.
			controlPoints1.Add(controlPoints2[0]);
			controlPoints2.Add(controlPoints3[0]);
			controlPoints3.Add(controlPoints4[0]);
			controlPoints4.Add(controlPoints1[0]);

			// create curves and add to body
            List<Body> bodies = new List<Body>();
			List<Wire> wire4Curve =new List<Wire>();
			Body curve1 = Body.CreateSpline(controlPoints1.ToArray(), 0);
            bodies.Add(curve1);
			foreach (Shell sh in curve1.Shells)
			{
				foreach (Wire wire in sh.Wires)
				{
					wire4Curve.Add(wire);
				}
            }

			Body curve2 =Body.CreateSpline(controlPoints2.ToArray(), 0);
            bodies.Add(curve1);
			foreach (Shell sh in curve2.Shells)
			{
				foreach (Wire wire in sh.Wires)
				{
					wire4Curve.Add(wire);
				}
            }
            Body curve3 = Body.CreateSpline(controlPoints3.ToArray(), 0);
            bodies.Add(curve1);
			foreach (Shell sh in curve3.Shells)
			{
				foreach (Wire wire in sh.Wires)
				{
					wire4Curve.Add(wire);
				}
			}
            Body curve4 = Body.CreateSpline(controlPoints4.ToArray(), 0);
            bodies.Add(curve1);
			foreach (Shell sh in curve4.Shells)
			{
				foreach (Wire wire in sh.Wires)
				{
					wire4Curve.Add(wire);
				}
            }

			try
			{
	            // The first joined body and its first wire become the boundary; if joining or
	            // filling throws, the message is shown and m_Body keeps its previous value.
	            Body curve=Body.JoinCurves(wire4Curve.ToArray())[0];
				Body body = Body.CreateSurfaceFromCurve(curve.Shells[0].Wires[0]);

				body.Name = m_Name;
				body.Faces[0].Name = m_Name;
				body.Shells[0].Name = m_Name;
				m_Body = body;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
                return false;
			}


			return true;
        }

        public Body GetFaceBody()
        {
            return m_Body;
        }

        /// <summary>
        /// Pairs each stored point with its row's checked flag in current order, the same shape the
        /// constructor accepts.
        /// </summary>
        public List<PointWapper> GetPoints()
        {
            List<PointWapper> pointWappers = new List<PointWapper>();
            for (int i = 0; i < this._vector3s.Count; i++)
			{
				PointWapper p=new PointWapper();
				p.vector3 = _vector3s[i];
				p.Checked=this.Points.Items[i].Checked;
                pointWappers.Add(p);
            }
            return pointWappers;
        }

        public string GetPartName()
        {
            return m_Name;
        }

        /// <summary>
        /// When the face cannot be built the station is left untouched; otherwise the same-named
        /// component is removed first, so repeated previews don't stack copies.
        /// </summary>
        private bool Preview(bool visible)
        {
            if (!this.UpdateFace())
            {
                return false;
            }
            this.RemovePart();
            m_PreviewPart = new DRAVEVIO.Robotics.RobotStudio.Stations.Part();
            m_PreviewPart.Name = m_Name;
            m_PreviewPart.Bodies.Add(m_Body);
            ((GraphicComponent)m_PreviewPart).Visible = visible;
            Station.ActiveStation.GraphicComponents.Add(m_PreviewPart);

            return true;
        }

        /// <summary>
        /// All components are scanned and only the last one whose name matches is removed.
        /// </summary>
        private void RemovePart()
        {
            GraphicComponent gcRemoved = null;
            foreach (GraphicComponent gc in Station.ActiveStation.GraphicComponents)
            {
                if (gc.Name == m_Name)
                {
                    gcRemoved = gc;
                }
            }
            if (gcRemoved != null)
            {
                Station.ActiveStation.GraphicComponents.Remove(gcRemoved);
            }
        }

        private void HidePart()
        {
            foreach (GraphicComponent gc in Station.ActiveStation.GraphicComponents)
            {
                if (gc.Name == m_Name)
                {
                    gc.Visible = false;
                }
            }
        }

        /// <summary>
        /// Both point stores are emptied together, then the selection handler runs with nothing
        /// selected to restore the Add caption and focus, before graphics and any previewed part
        /// are removed.
        /// </summary>
        private void m_btn_Clear(object sender, EventArgs e)
        {
            _prev.Clear();
            _vector3s.Clear();
            this.Points.Items.Clear();
            this.Points_SelectedIndexChanged(null,null);
			this.ClearTempGfx();
			RemovePart();
        }

        #region IToolWindowCtrl 成员

        public void BeforeShowToolWindow(ToolWindow tw)
        {
        }

        /// <summary>
        /// A hidden part left by Apply stays in the station; only a visible one from Preview is
        /// removed when the window hides.
        /// </summary>
        public void AfterHideToolWindow(ToolWindow tw)
        {
            this.ClearTempGfx();
            if (m_PreviewPart != null && ((GraphicComponent)m_PreviewPart).Visible)
                this.RemovePart();
            ToolWindowManager.Remove("BtnCreateFace");
            ToolWindowManager.Show("BtnSpecifyFace", true);
        }
        #endregion

        private void m_btn_Preview_Click(object sender, EventArgs e)
        {
            Preview(true);
        }

        private void m_btn_Cancel_Click(object sender, EventArgs e)
        {
            // Drops the drawings and any previewed part without raising Applied, then returns to
            // the face-specifying window.
            this.ClearTempGfx();
            this.RemovePart();
            ToolWindowManager.Remove("BtnCreateFace");
            ToolWindowManager.Show("BtnSpecifyFace", true);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; temporary graphics and the station
            // part are removed by Cancel, Apply or hiding the window.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.positionControl1 = new PositionControl();
            this.Points = new System.Windows.Forms.ListView();
            this._orignialIndex = new System.Windows.Forms.ColumnHeader();
            this.Point = new System.Windows.Forms.ColumnHeader();
            this.addCoordinatesButton = new System.Windows.Forms.Button();
            this.m_btn_Apply = new System.Windows.Forms.Button();
            this.m_btn_CLearBTN = new System.Windows.Forms.Button();
            this.m_btn_Preview = new System.Windows.Forms.Button();
            this.m_btn_Cancel = new System.Windows.Forms.Button();
            this.m_pbInfo = new System.Windows.Forms.PictureBox();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // positionControl1
            // 
            this.positionControl1.AccessibleName = "Point";
            this.positionControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.positionControl1.ErrorProviderControl = null;
            this.positionControl1.ExpressionErrorString = "Bad Expression";
            this.positionControl1.LabelQuantity = BuiltinQuantity.Length;
            this.positionControl1.LabelText = "Point";
            this.positionControl1.Location = new System.Drawing.Point(10, 17);
            this.positionControl1.MaxValueErrorString = "Value exceeds maximum";
            this.positionControl1.MinValueErrorString = "Value is below minimum";
            this.positionControl1.Name = "positionControl1";
            this.positionControl1.NumTextBoxes = 3;
            this.positionControl1.ReadOnly = false;
            this.positionControl1.RefCoordSys = null;
            this.positionControl1.ShowLabel = true;
            this.positionControl1.Size = new System.Drawing.Size(251, 34);
            this.positionControl1.TabIndex = 10;
            this.positionControl1.Text = "positionControl1";
            this.positionControl1.VerticalLayout = false;
            // 
            // Points
            // 
            this.Points.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Points.CheckBoxes = true;
            this.Points.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._orignialIndex,
            this.Point});
            this.Points.FullRowSelect = true;
            this.Points.GridLines = true;
            this.Points.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.Points.HideSelection = false;
            this.Points.Location = new System.Drawing.Point(10, 80);
            this.Points.Name = "Points";
            this.Points.Size = new System.Drawing.Size(251, 336);
            this.Points.TabIndex = 11;
            this.Points.UseCompatibleStateImageBehavior = false;
            this.Points.View = System.Windows.Forms.View.Details;
            // 
            // _orignialIndex
            // 
            this._orignialIndex.Text = "ID";
            this._orignialIndex.Width = 30;
            // 
            // Point
            // 
            this.Point.Text = "Point";
            this.Point.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Point.Width = 190;
            // 
            // addCoordinatesButton
            // 
            this.addCoordinatesButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.addCoordinatesButton.Location = new System.Drawing.Point(116, 54);
            this.addCoordinatesButton.Margin = new System.Windows.Forms.Padding(2);
            this.addCoordinatesButton.Name = "addCoordinatesButton";
            this.addCoordinatesButton.Size = new System.Drawing.Size(64, 21);
            this.addCoordinatesButton.TabIndex = 12;
            this.addCoordinatesButton.Text = "Add";
            this.addCoordinatesButton.UseVisualStyleBackColor = true;
            this.addCoordinatesButton.Click += new System.EventHandler(this.m_btn_Add);
            // 
            // m_btn_Apply
            // 
            this.m_btn_Apply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_btn_Apply.Location = new System.Drawing.Point(117, 436);
            this.m_btn_Apply.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn_Apply.Name = "m_btn_Apply";
            this.m_btn_Apply.Size = new System.Drawing.Size(70, 19);
            this.m_btn_Apply.TabIndex = 14;
            this.m_btn_Apply.Text = "Apply";
            this.m_btn_Apply.UseVisualStyleBackColor = true;
            this.m_btn_Apply.Click += new System.EventHandler(this.m_btn_Create);
            // 
            // m_btn_CLearBTN
            // 
            this.m_btn_CLearBTN.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_btn_CLearBTN.Location = new System.Drawing.Point(196, 54);
            this.m_btn_CLearBTN.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn_CLearBTN.Name = "m_btn_CLearBTN";
            this.m_btn_CLearBTN.Size = new System.Drawing.Size(65, 21);
            this.m_btn_CLearBTN.TabIndex = 15;
            this.m_btn_CLearBTN.Text = "Clear";
            this.m_btn_CLearBTN.UseVisualStyleBackColor = true;
            this.m_btn_CLearBTN.Click += new System.EventHandler(this.m_btn_Clear);
            // 
            // m_btn_Preview
            // 
            this.m_btn_Preview.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_btn_Preview.Location = new System.Drawing.Point(43, 436);
            this.m_btn_Preview.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn_Preview.Name = "m_btn_Preview";
            this.m_btn_Preview.Size = new System.Drawing.Size(70, 19);
            this.m_btn_Preview.TabIndex = 16;
            this.m_btn_Preview.Text = "Preview";
            this.m_btn_Preview.UseVisualStyleBackColor = true;
            this.m_btn_Preview.Click += new System.EventHandler(this.m_btn_Preview_Click);
            // 
            // m_btn_Cancel
            // 
            this.m_btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_btn_Cancel.Location = new System.Drawing.Point(191, 436);
            this.m_btn_Cancel.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn_Cancel.Name = "m_btn_Cancel";
            this.m_btn_Cancel.Size = new System.Drawing.Size(70, 19);
            this.m_btn_Cancel.TabIndex = 17;
            this.m_btn_Cancel.Text = "Cancel";
            this.m_btn_Cancel.UseVisualStyleBackColor = true;
            this.m_btn_Cancel.Click += new System.EventHandler(this.m_btn_Cancel_Click);
            // 
            // m_pbInfo
            // 
            this.m_pbInfo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_pbInfo.Location = new System.Drawing.Point(4, 430);
            this.m_pbInfo.Name = "m_pbInfo";
            this.m_pbInfo.Size = new System.Drawing.Size(24, 24);
            this.m_pbInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pbInfo.TabIndex = 18;
            this.m_pbInfo.TabStop = false;
            // 
            // UICreateFace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_pbInfo);
            this.Controls.Add(this.m_btn_Cancel);
            this.Controls.Add(this.m_btn_Preview);
            this.Controls.Add(this.m_btn_CLearBTN);
            this.Controls.Add(this.m_btn_Apply);
            this.Controls.Add(this.addCoordinatesButton);
            this.Controls.Add(this.Points);
            this.Controls.Add(this.positionControl1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UICreateFace";
            this.Size = new System.Drawing.Size(273, 481);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
