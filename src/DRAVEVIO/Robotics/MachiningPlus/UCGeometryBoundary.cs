/*
 * Provides a tool-window control for editing a boundary: a plane frame from ucFramePicker, an
 * ordered list of points in that frame, and a material side. The constructor copies the given
 * Boundary into a working copy and keeps the original as _targetBoundary. Every edit changes
 * _localPointSets and the rows of m_lvPointSet together, with row i matching list index i, and
 * then calls PreviewCurves to redraw the plane, the curve, the side face and markers on selected
 * points. BeforeShowToolWindow attaches the graphics pick, freehand and double-click handlers, and
 * AfterHideToolWindow detaches them. OK writes the working copy back to the original only when it
 * validates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
	public partial class UCGeometryBoundary : UserControl, IToolWindowCtrl
	{
		
		public event EventHandler DialogClosed;

		public event EventHandler ClickOK;

        #region instance users

		/// <summary>
		/// Working copy edited by the dialog; it is written into _targetBoundary only in
		/// m_btnOK_Click, after IsValidBoundary passes.
		/// </summary>
		private Boundary _localBoundary = new Boundary();

		/// <summary>
		/// Replaced in the constructor by the caller's boundary, so the initial instance is never
		/// used for output.
		/// </summary>
		private Boundary _targetBoundary = new Boundary();

        /// <summary>
        /// Points in the picker frame, in row order; m_lvPointSet displays Point1 x and y times
        /// 1000 as mm, so stored lengths are metres. Any insert or remove must be made here and in
        /// the list view at the same index.
        /// </summary>
        private List<PointSet> _localPointSets = new List<PointSet>();

		/// <summary>
		/// Preview graphics; cleared at the start of every PreviewCurves and disposed in
		/// AfterHideToolWindow.
		/// </summary>
		private GeometryElementPreview _prev = new GeometryElementPreview();
		private GraphicPicker _picker = GraphicControl.ActiveGraphicControl.Picker;
		/// <summary>
		/// When false, m_lvPointSet_SelectedIndexChanged does not move or select _rsTarget;
		/// _addPointToList and m_btnDel1_Click clear it while they change the selection themselves.
		/// </summary>
		private bool _changeIndex = true;
        #endregion

        #region Instance Constructors

		public UCGeometryBoundary(Boundary bnd, List<Face> selFaces, RsWorkObject wobj)
        {
	
            InitializeComponent();

			m_btnAdd1.Image = ResManager.GetImage("_12_Context_Menu_Insert_28_28");
			m_btnDel1.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");
			m_btnModify1.Image = ResManager.GetImage("_08_Context_menu_Edit_28_28");
			m_btnOriTo.Image = ResManager.GetImage("zoom_to_plane");

			//Native resource
			m_grpSpline.Text = AppResources.SpecifyPoints;
			positionControl1.LabelText = AppResources.Origin;
			m_lvPointSet.Columns[0].Text = AppResources.Name;
			m_grpSide.Text = AppResources.MaterialSide;			
			label1.Text = AppResources.MaterialSide;
			m_comMaterialSide.Items.Add(AppResources.MaterialInside);
			m_comMaterialSide.Items.Add(AppResources.MaterialOutside);
			m_btnOK.Text = AppResources.OK;
			m_btnCancel.Text = AppResources.Cancel;

			_localBoundary.CopyParam(bnd);
	        _targetBoundary = bnd;
			
			_faces = selFaces;
			_wobj = wobj;
	        double size;
			Matrix4 def;
			// Gets a default plane matrix relative to wobj and a size; the size becomes _width,
			// half the side of the preview square.
			GeometryHelper.GetDefaultMatrix(selFaces, wobj, out def, out size);
            _width = size;
          
            // The freehand target starts at the default plane in global coordinates (work object
            // frame times def); _rsTargetMove reacts only to drags of this object.
            RsRobTarget rt = new RsRobTarget();
			rt.Frame.GlobalMatrix = wobj.ObjectFrame.GlobalMatrix.Multiply(def);
			_rsTarget = new RsTarget(wobj, rt);
                                   	          
           // _init sets the material combo index, which raises its SelectedIndexChanged and draws
           // a preview; _updateSensitivity then stacks the groups below the frame picker.
           _init();          
		   _updateSensitivity();
		   PreviewCurves();
		   ucFramePicker.ActiveFreeHand(FreehandMode.Translate);
        }
		#endregion

        #region Event Handlers


		private void _init()
		{	
			 ucFramePicker.Init(VectorSelectionType.SurfaceNormal, _localBoundary.PlaneMatrix, _wobj, _faces);
			// Builds new PointSet objects from each pair, so the working list holds its own
			// PointSet instances and not those in the boundary's list.
			_localBoundary.PointSets.ForEach(
			delegate(PointSet item)
			{
				_localPointSets.Add(new PointSet(item.Point1,item.Point2));
			});
           
		    _initPointSets();
			// Index 0 is MaterialInside because it was added first, so DesiredSide true maps to
			// inside.
			m_comMaterialSide.SelectedIndex = _localBoundary.DesiredSide ? 0 : 1;
		}

		/// <summary>
		/// Rebuilds every row from _localPointSets; for example x = 0.0125 is shown as "12.500".
		/// The z value is not displayed.
		/// </summary>
		private void _initPointSets()
		{
		    m_lvPointSet.Items.Clear();
			for (int i = 0; i < _localPointSets.Count; i++)
			{
			   ListViewItem item =  m_lvPointSet.Items.Add("Point");
				PointSet ps = _localPointSets[i];
				item.SubItems.Add((ps.Point1.x * 1000).ToString("f3"));
				item.SubItems.Add((ps.Point1.y * 1000).ToString("f3"));
		
			}
		}
		/// <summary>
		/// Besides enabling buttons, lays the groups out vertically: the spline group sits directly
		/// under the frame picker (Y 0, height 158 gives Y 158), each later group 3 px lower than
		/// the one above, and the control height grows to fit the button panel.
		/// </summary>
		private void _updateSensitivity()
		{
			m_btnDel1.Enabled = m_lvPointSet.SelectedIndices.Count > 0;
			m_btnModify1.Enabled = m_lvPointSet.SelectedIndices.Count == 1;		
			m_grpSpline.Location = new Point(m_grpSpline.Location.X, ucFramePicker.Location.Y + ucFramePicker.Size.Height);
			m_grpSide.Location = new Point(m_grpSide.Location.X, m_grpSpline.Location.Y + m_grpSpline.Size.Height + 3);
			m_panel1.Location = new Point(m_panel1.Location.X, m_grpSide.Location.Y + m_grpSide.Size.Height + 3);
			this.Size = new Size(this.Size.Width, m_panel1.Location.Y + m_panel1.Height + 3);
		}

		private void _mouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				_addPointToList(positionControl1.Value);
			}
		}
		/// <summary>
		/// Converts the picked global position into the picker frame, so positionControl1 always
		/// holds frame coordinates.
		/// </summary>
		private void _pickPoint(object sender, GraphicPickEventArgs e)
		{
			positionControl1.Value = e.PickedPosition.TransformPoint(Matrix4.Identity, ucFramePicker.FrameInGlobal);
		}
		
		private RsTarget _rsTarget = null;
		private List<Face> _faces = null;
		private RsWorkObject _wobj = null;
		private double _width = 0;
		/// <summary>
		/// Moves every selected point by the same motion the user gave _rsTarget. A start matrix is
		/// built at the first selected point in global coordinates with the frame's orientation;
		/// trans is the relative matrix from it to the target's new global matrix and is applied to
		/// each selected point. A point whose result leaves the plane (local |z| at least 1e-5)
		/// keeps its old value.
		/// </summary>
		private void _rsTargetMove(object sender, AfterFreehandEventArgs e)
		{
			if(e.Object is RsTarget)
			{
				if(e.Object == _rsTarget)
					if (m_lvPointSet.SelectedIndices.Count > 0)
					{
						PointSet ps = _localPointSets[m_lvPointSet.SelectedIndices[0]];
						    
						Vector3 pos = ps.Point1;

						Matrix4 startMtrxInGobal = new Matrix4(pos.TransformPoint(ucFramePicker.FrameInGlobal, Matrix4.Identity), ucFramePicker.FrameInGlobal.EulerZYX);
						Matrix4 endMtrxInGlobal = _rsTarget.RobTarget.Frame.GlobalMatrix;
						Matrix4 trans = Matrix4.RelativeMatrix(startMtrxInGobal,endMtrxInGlobal); 
						// Indices are copied first because removing and reinserting rows below
						// changes SelectedIndices.
						List<int> indice = new List<int>();
						foreach (int index in m_lvPointSet.SelectedIndices)
						{
							indice.Add(index);

						}
						foreach (int index in indice)
						{
							PointSet ps1 = _localPointSets[index];
							ListViewItem item = m_lvPointSet.Items[index];
							Vector3 pos1 = ps1.Point1;
							
							Matrix4 startMtrxInGobal1 = new Matrix4(pos1.TransformPoint(ucFramePicker.FrameInGlobal, Matrix4.Identity), ucFramePicker.FrameInGlobal.EulerZYX);
							Matrix4 endMtrxInGlobal1 = startMtrxInGobal1.Multiply(trans);

							if (_isPointOnXYPlane(endMtrxInGlobal1.Translation, ucFramePicker.FrameInGlobal))
							{
								ps1.Point1 = endMtrxInGlobal1.Translation.TransformPoint(Matrix4.Identity, ucFramePicker.FrameInGlobal);
								int row = index;
							    m_lvPointSet.Items.Remove(item);
								ListViewItem lvItem = m_lvPointSet.Items.Insert(row, "Point");
								lvItem.SubItems.Add((ps1.Point1.x * 1000).ToString("f3"));
								lvItem.SubItems.Add((ps1.Point1.y * 1000).ToString("f3"));
							}
						}
						m_lvPointSet.SelectedIndices.Clear();
						// Restores the selection, redraws, then reruns the selection handler so
						// positionControl1 and the target match the moved points.
						indice.ForEach( item=> m_lvPointSet.SelectedIndices.Add(item));
						PreviewCurves();
						m_lvPointSet_SelectedIndexChanged(null,System.EventArgs.Empty);
					}
			}
		}
		/// <summary>
		/// Takes a point in frame coordinates, checks it lies on the plane, forces z to 0 and
		/// rejects near-duplicates with a message. It inserts after the last selected row; with
		/// rows 0..3 and selection {1,2} the new point goes to index 3. Returns true only when a
		/// point was added.
		/// </summary>
		private bool _addPointToList(Vector3 pos)
		{
			_changeIndex = false;
			if (_isPointOnXYPlane(pos.TransformPoint(ucFramePicker.FrameInGlobal, Matrix4.Identity),ucFramePicker.FrameInGlobal))
			{
			    pos.z = 0;
				// Check if the point is duplicated
				PointSet ps = new PointSet(pos, Vector3.ZeroVector);
				if (!_isPointDuplicated(ps))
				{
					// With nothing selected the last row is selected, so the point is appended; on
					// an empty list currIndex stays -1 and the point goes to index 0.
					if (m_lvPointSet.SelectedIndices.Count == 0 && m_lvPointSet.Items.Count > 0)
						m_lvPointSet.SelectedIndices.Add(m_lvPointSet.Items.Count - 1);

					int currIndex = -1;

					if (m_lvPointSet.SelectedIndices.Count > 0)
						currIndex = m_lvPointSet.SelectedIndices[m_lvPointSet.SelectedIndices.Count - 1];
					
					_localPointSets.Insert(currIndex + 1, ps);
					ListViewItem item = m_lvPointSet.Items.Insert(currIndex + 1, "Point");
					item.SubItems.Add((pos.x * 1000).ToString("f3"));
                    item.SubItems.Add((pos.y * 1000).ToString("f3"));

					m_lvPointSet.SelectedIndices.Clear();
					m_lvPointSet.SelectedIndices.Add(currIndex + 1);
					PreviewCurves();
					_changeIndex = true;
					return true;
				}
				MessageBox.Show("The point is duplicated.");
			}
			_changeIndex = true;
			return false;
		}
		/// <summary>
		/// Compares only Point1 with AlmostEquals; Point2 is ignored.
		/// </summary>
		private bool _isPointDuplicated(PointSet ps)
		{
			foreach (PointSet item in _localPointSets)
			{
				if (item.Point1.AlmostEquals(ps.Point1))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Expects pos in global coordinates; it is expressed in the mtx frame and accepted when
		/// its local z is within 1e-5.
		/// </summary>
		private bool _isPointOnXYPlane(Vector3 pos, Matrix4 mtx)
		{
			//Check if the point can be project to the workobject frame directly
			if (System.Math.Abs(pos.TransformPoint(Matrix4.Identity,mtx).z) < 1e-05)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the PointSet objects themselves, in the order of SelectedIndices.
		/// </summary>
		private PointSet[] _getSelectedPointSets()
		{
			List<PointSet> psList = new List<PointSet>();
			foreach(int index in m_lvPointSet.SelectedIndices)
			{
				PointSet ps = _localPointSets[index];
				    psList.Add(ps);
			}
            			
			return psList.ToArray();
		}

		private PointSet[] _getAllPointSets()
		{
			return _localPointSets.ToArray();
		}

		/// <summary>
		/// Draws a square of side 2*_width centred on the frame origin in its XY plane; the corner
		/// is shifted by -_width in x and y, so with _width 0.1 it spans -0.1 to 0.1. Pickable lets
		/// clicks on it raise GraphicPick for _pickPoint.
		/// </summary>
		private void _drawPlane()
		{
			Matrix4 mtx = ucFramePicker.FrameInGlobal;
			Matrix4 mtxLocal = Matrix4.Identity;
			mtxLocal.Translate(-_width, -_width, 0);
			Body plane = Body.CreateSurfaceRectangle(mtx.Multiply(mtxLocal), 2*_width, 2*_width);
			var part = new Part();
			part.Bodies.Add(plane);
			part.Color = Color.Blue;
			var geometry = _prev.DrawPart(Matrix4.Identity, part, 0.3);
			geometry.Pickable = true;
		}
		/// <summary>
		/// Redraws all preview geometry from scratch: plane, curve through all points, the side
		/// face, then a red sphere of radius 0.005 at each selected point.
		/// </summary>
		private void PreviewCurves()
		{
			_prev.Clear();
			_drawPlane();
			PointSet[] psAll = _getAllPointSets();

			PointSet[] psAllTransfer = PointSet.TransformPointSet(psAll, ucFramePicker.FrameInGlobal, Matrix4.Identity);            
			
			Body curve = ProjectAlongVector.CreateNewProjectCurve(psAllTransfer, false, true);
			_prev.DrawGeometry(curve,Color.GreenYellow);

			// A failure while building the side face is only logged, so the curve and selection
			// markers are still drawn.
			try
			{
				List<Vector3> pos = new List<Vector3>();
				foreach (PointSet ps in psAllTransfer)
				{
					pos.Add(ps.Point1);
				}
				Body faceBody = null;
				// A face needs at least three points. Inside uses the points as a polygon; outside
				// uses the square as outer loop, with corners visited (+w,+w), (-w,+w), (-w,-w),
				// (+w,-w), and the points as a hole.
				if (pos.Count > 2)
				{
					if (m_comMaterialSide.SelectedIndex == 0)
					{
						faceBody = Body.CreateSurfacePolygon(pos.ToArray());
					}
					else
					{
				    List<Vector3> outter = new List<Vector3>();
					Matrix4 a = ucFramePicker.FrameInGlobal;
                    a.TranslateLocal(_width, _width, 0);
					outter.Add(a.Translation);
					a.TranslateLocal(-2 * _width, 0, 0);
					outter.Add(a.Translation);
					a.TranslateLocal(0, -2 * _width, 0);
					outter.Add(a.Translation);
					a.TranslateLocal(2 * _width, 0, 0);
					outter.Add(a.Translation);
					Vector3[][] innerArr = new Vector3[][] { pos.ToArray() };
					faceBody = Body.CreateSurfacePolygonWithHoles(outter.ToArray(), innerArr);
					}
					
				}
				if (faceBody != null)
				{
                    faceBody.Opacity = 0.8;
					_prev.DrawGeometry(faceBody, Color.GreenYellow);
				}
			}
			catch
			{
				Logger.AddMessage("Machining PowerPac: Failed to preview material side.");
			}
            

            PointSet[] psSel = _getSelectedPointSets();
            PointSet[] psSelTransfer = PointSet.TransformPointSet(psSel, ucFramePicker.FrameInGlobal, Matrix4.Identity);
            
			foreach(PointSet item in psSelTransfer)
				if(item!=null)
				_prev.DrawGeometry(Body.CreateSolidSphere(item.Point1, 0.005), Color.Red);
		}

		/// <summary>
		/// Undoes BeforeShowToolWindow: removes the handlers, disposes the preview, clears the
		/// selection that held _rsTarget, and removes the window.
		/// </summary>
		public void AfterHideToolWindow(ToolWindow tw)
		{
			if(DialogClosed!=null)
                DialogClosed(this,EventArgs.Empty);

			ucFramePicker.CleanBeforeExit();

			GraphicPicker.AfterFreehand -= _rsTargetMove;
			GraphicPicker.GraphicPick -= _pickPoint;

			GraphicControl.ActiveGraphicControl.MouseDoubleClick -= _mouseDoubleClick;
			
			_prev.Dispose();
		
			Selection.SelectedObjects.Clear();
			UIEnvironment.Windows.Remove(tw);
		}
		/// <summary>
		/// These are static events, so each subscription here must be removed in
		/// AfterHideToolWindow or the control stays referenced.
		/// </summary>
		public void BeforeShowToolWindow(ToolWindow tw)
		{
			GraphicPicker.AfterFreehand += _rsTargetMove;
			GraphicPicker.GraphicPick +=_pickPoint;

			GraphicControl.ActiveGraphicControl.MouseDoubleClick += _mouseDoubleClick;
		}
		/// <summary>
		/// On an invalid boundary the dialog stays open and _targetBoundary is untouched; on
		/// success ClickOK is raised before DialogClosed.
		/// </summary>
		private void m_btnOK_Click(object sender, EventArgs e)
		{
			//Update values
			_commitParameters();

			if (!_localBoundary.IsValidBoundary())
			{
				MessageBox.Show(AppResources.ERROR_BOUNDARY_TXT);
				return;
			}  
            _targetBoundary.CopyParam(_localBoundary);
			if (ClickOK != null)
				ClickOK(this, EventArgs.Empty);
			if (DialogClosed != null)
				DialogClosed(this, EventArgs.Empty);
			// Hide tool window
			ToolWindowManager.Hide("BtnSpecifyBoundary");
		}

		/// <summary>
		/// Zeroes z on every point and replaces the boundary's list with the working PointSet
		/// objects. The plane is stored relative to the work object.
		/// </summary>
		private void _commitParameters()
		{
				_localBoundary.DesiredSide = m_comMaterialSide.SelectedIndex == 0;
				_localBoundary.PlaneMatrix = new Matrix4(ucFramePicker.PointInWobj, ucFramePicker.OrientationInWobj);
				_localPointSets.ForEach(
					delegate(PointSet item)
					{
						item.Point1.z = 0;
					});
				_localBoundary.PointSets.Clear();
				_localBoundary.PointSets.AddRange(_localPointSets);

		}
		private void m_btnCancel_Click(object sender, EventArgs e)
		{
			if (DialogClosed != null)
				DialogClosed(this, EventArgs.Empty);
			
			ToolWindowManager.Hide("BtnSpecifyBoundary");
		}

		private void m_rtOpen_CheckedChanged(object sender, EventArgs e)
		{		
				PreviewCurves();
				_updateSensitivity();
		}

		private void ucFramePicker_ValueChanged(object sender, EventArgs e)
	    {
			PreviewCurves();
	    }

	    private void m_btnAdd1_Click(object sender, EventArgs e)
	    {
			 _addPointToList(positionControl1.Value);
	    }

	    /// <summary>
	    /// Gets the PointSets before removing rows, since row removal shifts the indices; rows are
	    /// collected from the last selected to the first, and PointSets are removed by reference.
	    /// Afterwards the first row, if any, is selected.
	    /// </summary>
	    private void m_btnDel1_Click(object sender, EventArgs e)
	    {
		    if(m_lvPointSet.SelectedIndices.Count==0)
		        return;
			_changeIndex = false;
			PointSet[] ppss = _getSelectedPointSets();
			List<ListViewItem> items = new List<ListViewItem>();
			for (int i = m_lvPointSet.SelectedIndices.Count-1;i>=0 ;i--)
			{
				int index = m_lvPointSet.SelectedIndices[i];
				items.Add(m_lvPointSet.Items[index]);
			}
            foreach (ListViewItem item in items)
            {
                m_lvPointSet.Items.Remove(item);
            }
			foreach (PointSet ps in ppss)
			{
			    _localPointSets.Remove(ps);
			}
			m_lvPointSet.SelectedIndices.Clear();
			if(m_lvPointSet.Items.Count>0)
				m_lvPointSet.SelectedIndices.Add(0);
			PreviewCurves();
			_changeIndex = true;
	    }

	    /// <summary>
	    /// Stores positionControl1's value as given, without the plane or duplicate checks of
	    /// _addPointToList; z is zeroed only when OK commits.
	    /// </summary>
	    private void m_btnModify1_Click(object sender, EventArgs e)
	    {
		   if(m_lvPointSet.SelectedIndices.Count!=1)
				   return;

			PointSet psSelect = _localPointSets[m_lvPointSet.SelectedIndices[0]];
			psSelect.Point1 = positionControl1.Value;
			int index = m_lvPointSet.SelectedIndices[0];
			ListViewItem item = m_lvPointSet.Items[index];
			m_lvPointSet.Items.Remove(item);
			ListViewItem lvItem = m_lvPointSet.Items.Insert(index, "Point");
			lvItem.SubItems.Add((psSelect.Point1.x * 1000).ToString("f3"));
			lvItem.SubItems.Add((psSelect.Point1.y * 1000).ToString("f3"));
			PreviewCurves();
	    }

	    private void m_comMaterialSide_SelectedIndexChanged(object sender, EventArgs e)
	    {
		  PreviewCurves();
	    }

	    /// <summary>
	    /// A single selection loads its point into positionControl1. When _changeIndex is true,
	    /// _rsTarget is moved to the first selected point in global coordinates, selected and put
	    /// in freehand translate, so dragging it reaches _rsTargetMove.
	    /// </summary>
	    private void m_lvPointSet_SelectedIndexChanged(object sender, EventArgs e)
	    {
		   _updateSensitivity();
			if(m_lvPointSet.SelectedIndices.Count == 1)
			{
				positionControl1.Value = _localPointSets[m_lvPointSet.SelectedIndices[0]].Point1;				
			}

			PreviewCurves();
			if (m_lvPointSet.SelectedIndices.Count > 0 && _changeIndex)
			{
				PointSet ps = _localPointSets[m_lvPointSet.SelectedIndices[0]];

				Vector3 pos = ps.Point1;

				_rsTarget.RobTarget.Frame.GlobalMatrix = new Matrix4(pos.TransformPoint(ucFramePicker.FrameInGlobal, Matrix4.Identity), ucFramePicker.FrameInGlobal.EulerZYX); 
				Selection.SelectedObjects.Clear();
				Selection.SelectedObjects.Add(_rsTarget);
     			UIHelper.ShowFreeHand();
				UIHelper.SetFreeHandMode(FreehandMode.Translate);
			}
	    }

	    private void ucFramePicker_SizeChanged(object sender, EventArgs e)
	    {
			_updateSensitivity();
	    }

	    /// <summary>
	    /// Builds a box of edge 1 around the frame origin, its diagonal starting at about 1.732,
	    /// and widens it by the fixed vecDir until the diagonal reaches twice ZoomRadius; each step
	    /// adds 1.732, so ZoomRadius 2 stops at about 5.196. The view's up vector is the frame's
	    /// negative Z axis.
	    /// </summary>
	    private void m_btnOriTo_Click(object sender, EventArgs e)
		{
			Vector3 pMin = Vector3.ZeroVector;
			Vector3 pMax = Vector3.ZeroVector;
			Vector3 upVector = Vector3.ZeroVector;
			Vector3 vecDir;
			// Move the center to the specified local planes			
			pMin = ucFramePicker.FrameInGlobal.Translation - new Vector3(0.5,0.5,0.5);
			pMax = ucFramePicker.FrameInGlobal.Translation + new Vector3(0.5, 0.5, 0.5);
			upVector = Vector3.ZeroVector;
            upVector = -ucFramePicker.FrameInGlobal.GetAxisVector(Axis.AxisZ);
			upVector.Normalize();            

			vecDir = pMax - pMin;

			while (pMax.Distance(pMin) <  (CAMSetup.Instance.Preferences.ZoomRadius * 2))
			{
				pMin = pMin - vecDir / 2;
				pMax = pMax + vecDir / 2;
			}
			RAHelper.FocusGraphicViewToBox(new BoundingBox(pMin, pMax), upVector, 1.0f);
		}

        #endregion
	}
}
