/*
 * A tool-window control for editing the feature curves of a geometry group: the user can reorder,
 * reverse, split and delete the wire faces shown in one flat list box. On construction each
 * geometry curve is mirrored into a working curve in _curves that shares the same WireFace
 * objects. The list box shows every wire face in curve order, so a list index is a running
 * position across all working curves. Edits change _curves and the list box; reversals change the
 * wires at once and are recorded in _reversedWires so Cancel can undo them, while deleted and
 * split-away wires collect in _deletedWires. OK writes the working curves back to the geometry,
 * adds the bodies of split pieces and removes bodies of deleted wires, and hiding the window
 * unhooks the pick handler and disposes the preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Process;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.UIControls;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
	public class UCFeatureCurveEditor : System.Windows.Forms.UserControl, IToolWindowCtrl
	{
		/// <summary>
		/// Texts and images are set after InitializeComponent because the designer only creates the
		/// controls. The pick handler and the edge-only selection mode let a pick on an edge fill
		/// the position control that Split reads. _init runs last, and its selecting of every item
		/// already triggers a first preview.
		/// </summary>
		public UCFeatureCurveEditor(GeometryGroup geom)
		{
			_geom = geom;

			InitializeComponent();

			m_grp.Text = AppResources.EditFeatureCurves;
			m_btnOK.Text = AppResources.OK;
			m_btnCancel.Text = AppResources.Cancel;
			toolTip1.SetToolTip(m_btnSplit, AppResources.SplitTheSelectedWire);
			toolTip1.SetToolTip(m_btnReverse, AppResources.ReverseTheSelectedWire);
			toolTip1.SetToolTip(m_btnDel, AppResources.Delete);
			toolTip1.SetToolTip(m_btnDown, AppResources.MoveDown);
			toolTip1.SetToolTip(m_btnUp, AppResources.MoveUp);
			toolTip1.SetToolTip(positionControl1, AppResources.ThePointIsBasedOnGeometryWobj);

			positionControl1.ReferenceMatrix = Matrix4.Identity;
			m_btnSplit.Image = ResManager.GetImage("_10_Split_28_28");
			m_btnDel.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");
			m_btnReverse.Image = ResManager.GetImage("_11_Reverse_28_28");
			m_btnUp.Image = ResManager.GetImage("_14_Move_Up_28_28");
			m_btnDown.Image = ResManager.GetImage("_15_Move_Down_28_28");

			GraphicPicker.GraphicPick += new GraphicPickEventHandler(_graphicPick);
			GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Edges;
			GraphicControl.ActiveGraphicControl.Picker.SnapMode = SnapMode.None;

			_init();
		}

		/// <summary>
		/// Wires reversed in the geometry during this session; a wire reversed twice is removed
		/// again, so Cancel reverses each listed wire once to restore it.
		/// </summary>
		private List<WireFace> _reversedWires = new List<WireFace>();
		/// <summary>
		/// Wire faces removed by Delete or replaced by Split; OK uses them to drop stale entries
		/// from the order comparison and to remove their bodies.
		/// </summary>
		private List<WireFace> _deletedWires = new List<WireFace>();
		/// <summary>
		/// Leaves the list empty when there is no geometry. Unnamed curves are numbered by a
		/// counter that counts only unnamed curves, so curves unnamed, named, unnamed become
		/// FeatureCurve 0 and FeatureCurve 1. Unnamed wire faces are numbered by their position in
		/// their curve. Each working curve is a new FeatureCurve holding the same WireFace
		/// references, so reordering _curves leaves the geometry alone but reversing a wire does
		/// not.
		/// </summary>
		private void _init()
		{
			if (_geom == null ||
				_geom.Entity == null ||
				_geom.Entity.Empty)
			{
				return;
			}

			int index = 0;
			foreach (FeatureCurve fc in _geom.Entity.GeomCurves)
			{
				if (string.IsNullOrEmpty(fc.Name))
				{
					fc.Name = string.Format("FeatureCurve {0}", index++);
				}

				FeatureCurve tmp = new FeatureCurve();
				tmp.Name = fc.Name;
				for (int i = 0; i < fc.WireFaces.Count; i++)
				{
					WireFace wf = fc.WireFaces[i];
					if (string.IsNullOrEmpty(wf.Name))
					{
						wf.Name = string.Format("WireFace {0}", i);
					}
					tmp.WireFaces.Add(wf);
				}
				_curves.Add(tmp);
			}

			foreach (FeatureCurve fc in _geom.Entity.GeomCurves)
			{
				m_lbCurves.Items.AddRange(fc.WireFaces.ToArray());
			}
			
			// Selecting every index fires SelectedIndexChanged, which draws the initial preview.
			m_lbCurves.ClearSelected();
			for (int i = 0; i < m_lbCurves.Items.Count; i++)
			{
				m_lbCurves.SelectedIndices.Add(i);
			}
		}

		/// <summary>
		/// The picked point is shown in the position control, where Split reads it as the split
		/// position.
		/// </summary>
		private void _graphicPick(object sender, GraphicPickEventArgs e)
		{
			positionControl1.Value = e.PickedPosition;
		}

		/// <summary>
		/// Writes the working curves back first, then removes the body of each deleted wire from
		/// the geometry container, but only when the container holds that body and the body has at
		/// most one wire. Status is then updated and the selected node is unselected and reselected
		/// before the window is hidden.
		/// </summary>
		private void m_btnOK_Click(object sender, System.EventArgs e)
		{
			_updateGeometryCurves();
			
			foreach (WireFace i in _deletedWires)
			{
				Part geomPart = _geom.GetGeomContainer();
				if (geomPart.Bodies.Contains(i.Wire.Body))
				{
					if (i.Wire.Body.Wires.Count <= 1)
					{
						geomPart.Bodies.Remove(i.Wire.Body);
					}
				}
			}
			_geom.SetChildrenStatus(CAMStatus.Invalid);
			ONT.Instance.UpdateStatus();
			if (ONT.Instance.SelectedNode != null)
			{
				ONT.Instance.SelectedNode.OnUnselect();
				ONT.Instance.SelectedNode.OnSelect();
			}
			ToolWindowManager.Hide("BtnFratureCurveEditor");			
		}

		/// <summary>
		/// Compares each working curve with the geometry curve at the same index. Wires already in
		/// the geometry are matched in order against that curve's wires minus deleted ones; the
		/// first mismatch sets changed, and later existing wires are no longer compared. Wires not
		/// in the geometry are split pieces, whose bodies are added to the container. Example:
		/// original [A,B] with A split into A1 and A2 gives working [A1,A2,B]; A1 and A2 are added,
		/// the filtered list is [B], and B matches at 0, so changed stays false.
		/// </summary>
		private bool _updateGeometryCurves()
		{
			bool changed = false;
			for (int i = 0; i < _curves.Count; i++)
			{
				//compare the edited guide wires with before edited
				WireFaceCollection wires = new WireFaceCollection();
				wires.AddRange(_geom.Entity.GeomCurves[i].WireFaces);

				FeatureCurve fc = _curves[i];
				int wireIndex = 0;
				int total = 0;
				foreach (WireFace wfd in _deletedWires)
				{
					wires.Remove(wfd);
				}
				for (; total < fc.WireFaces.Count; total++)
				{
					WireFace wf = fc.WireFaces[total];
					if (GeometryContainWireFace(wf))
					{
						if (changed)
						{
							continue;
						}
						if (wireIndex >= wires.Count || wires[wireIndex] != wf)
						{
							changed = true;
						}
						wireIndex++;
					}
					else
					{
						//wf is a new wireface
						//move geom feature editor's origin to original point, then add the new wireface to geom feature
						Matrix4 matx = _geom.GetGeomContainer().Transform.GlobalMatrix;
						// Sets the body's matrix to its placement relative to the geometry
						// container, using the inverse of the container's global matrix, before
						// the body is added to that container.
						wf.Wire.Body.Transform.GlobalMatrix = matx.Inverse().Multiply(wf.Wire.Body.Transform.GlobalMatrix);

						_geom.GetGeomContainer().Bodies.Add(wf.Wire.Body);						
						continue;
					}
				}
			}

			//if changed then merge all the FeatureCurve to one item
			//if not changed then generate a new geoms.
			if (changed)
			{
				// When the order changed, all working curves are concatenated into one
				// FeatureCurve that replaces every geometry curve.
				WireFaceCollection wires = new WireFaceCollection();
				_curves.ForEach(delegate(FeatureCurve c)
				{
					wires.AddRange(c.WireFaces);
				});
				FeatureCurve fc = new FeatureCurve(wires);
				_geom.Entity.GeomCurves = new FeatureCurve[] { fc };
			}
			else
			{
				// Otherwise each geometry curve object is kept and takes over its working curve's
				// list. Curves left empty by deletion are dropped, and the array is replaced only
				// when one was dropped.
				List<FeatureCurve> geoms = new List<FeatureCurve>();
				for (int i = 0; i < _geom.Entity.GeomCurves.Length; i++)
				{
					FeatureCurve oldFc = _geom.Entity.GeomCurves[i];
					oldFc.WireFaces = _curves[i].WireFaces;
					if (_curves[i].WireFaces.Count > 0)
					{
						geoms.Add(oldFc);
					}
				}
				if (geoms.Count != _geom.Entity.GeomCurves.Length)
				{
					_geom.Entity.GeomCurves = geoms.ToArray();
				}
			}
			return changed;
		}

		/// <summary>
		/// Only reversals are applied to the geometry's wires while editing; splits, deletions and
		/// reordering reach the geometry only through the OK handler, so Cancel just reverses the
		/// recorded wires back.
		/// </summary>
		private void m_btnCancel_Click(object sender, System.EventArgs e)
		{
			if (_reversedWires.Count > 0)
			{
				foreach (WireFace wf in _reversedWires)
				{
					wf.Wire.ReverseDirection();
				}
			}
			ToolWindowManager.Hide("BtnFratureCurveEditor");
		}

		#region IToolWindowCtrl Implementation

		/// <summary>
		/// Unsubscribing with a new delegate of the same method removes the handler added in the
		/// constructor; the preview graphics are then disposed and the window is removed from the
		/// environment.
		/// </summary>
		void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
		{
			GraphicPicker.GraphicPick -= new GraphicPickEventHandler(_graphicPick);
			_preview.Dispose();

			UIEnvironment.Windows.Remove(tw);
		}

		void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
		{}
		
		#endregion

		/// <summary>
		/// Reference check against the geometry's current curves; returns false for null input or
		/// empty geometry. Split pieces are never found here, so their reversals are not recorded.
		/// </summary>
		private bool _isWireFaceInGeom(WireFace wf)
		{
			if (wf == null ||
				_geom == null ||
				_geom.Entity == null ||
				_geom.Entity.Empty)
			{
				return false;
			}

			foreach (FeatureCurve fc in _geom.Entity.GeomCurves)
			{
				foreach (WireFace tmp in fc.WireFaces)
				{
					if (tmp == wf)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Needs exactly one selected item. The point from the position control is transformed with
		/// the wire body's global matrix before Body.SplitCurve. When pieces come back, the
		/// original is removed from the list and from its working curve and recorded as deleted.
		/// Each piece becomes a new WireFace on the same face, with the original body's matrix.
		/// </summary>
		private void m_btnSplit_Click(object sender, System.EventArgs e)
		{
			if (m_lbCurves.SelectedIndices.Count != 1)
			{
				MessageBox.Show("Please select one curve in list box.");
				return;
			}

			Vector3 v3 = this.positionControl1.Value;
			WireFace wf = m_lbCurves.SelectedItem as WireFace;
			Matrix4 m4 = wf.Wire.Body.Transform.GlobalMatrix;
			v3 = v3.TransformPoint(Matrix4.Identity, m4);

			m_lbCurves.SelectedItems.Clear();
			if (wf != null)
			{
				FeatureCurve fc = FindFeatureCurve(wf);
				int wfIndex = fc.WireFaces.IndexOf(wf);
				Body[] bodies = Body.SplitCurve(wf.Wire, v3);
				if (bodies.Length > 0)
				{
					int index = m_lbCurves.Items.IndexOf(wf);
					m_lbCurves.Items.Remove(wf);
					fc.WireFaces.Remove(wf);
					_deletedWires.Add(wf);
					// Inserting from the last piece backwards at the same index leaves the pieces
					// in order: list [A,B,C] with B split into B1 and B2 gives [A,B2,C], then
					// [A,B1,B2,C].
					for (int i = bodies.Length - 1; i >= 0; i--)
					{
						bodies[i].Transform.GlobalMatrix = wf.Wire.Body.Transform.GlobalMatrix;
						WireFace wfi = new WireFace(bodies[i].Wires[0], wf.Face);
						m_lbCurves.Items.Insert(index, wfi);
						m_lbCurves.SelectedItems.Add(wfi);
						fc.WireFaces.Insert(wfIndex, wfi);
					}
				}
			}
		}

		/// <summary>
		/// Reverses every selected wire at once and toggles its entry in _reversedWires, so
		/// reversing the same wire twice leaves nothing for Cancel to undo.
		/// </summary>
		private void m_btnReverse_Click(object sender, System.EventArgs e)
		{
			if (m_lbCurves.SelectedIndices.Count <= 0)
			{
				return;
			}
			object[] arr = new object[m_lbCurves.SelectedItems.Count];
			m_lbCurves.SelectedItems.CopyTo(arr, 0);
			foreach (object obj in m_lbCurves.SelectedItems)
			{
				WireFace wf = obj as WireFace;
				wf.Wire.ReverseDirection();
				if (_isWireFaceInGeom(wf))
				{
					if (_reversedWires.Contains(wf))
					{
						_reversedWires.Remove(wf);
					}
					else
					{
						_reversedWires.Add(wf);
					}
				}
			}

			Preview();
		}

		/// <summary>
		/// Returns the first working curve holding the wire face, or null when none does.
		/// </summary>
		private FeatureCurve FindFeatureCurve(WireFace wf)
		{
			FeatureCurve fc = null;
			foreach (FeatureCurve fc1 in _curves)
			{
				if (fc1.WireFaces.Contains(wf))
				{
					fc = fc1;
					break;
				}
			}
			return fc;
		}

		/// <summary>
		/// Same test as _isWireFaceInGeom but without its null and empty checks, so it needs a
		/// non-empty geometry.
		/// </summary>
		private bool GeometryContainWireFace(WireFace wf)
		{
			foreach (FeatureCurve fc in _geom.Entity.GeomCurves)
			{
				if (fc.WireFaces.Contains(wf))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Moves the wire face at a flat list index one place later within _curves. The index is
		/// mapped to a curve by subtracting the lengths of earlier curves. When the item is last in
		/// its curve, the following curves are merged into that curve until the item has a
		/// successor. Example: curves [A,B] and [C] with index 1: B is last, so C is merged to give
		/// [A,B,C] with one curve left, and then B moves to give [A,C,B]. The index must not be the
		/// last item overall, which both move handlers ensure.
		/// </summary>
		private void SwapWireFaceWithFollowingItem(int globalIndex)
		{
			//转换出FeatureCurve index和要swap的本身的index
			int curveIndexBeginAt = 0;
			for (int i = 0; i < _curves.Count; i++)
			{
				FeatureCurve fc = _curves[i];
				int wireFaceIndex = globalIndex - curveIndexBeginAt;
				if (wireFaceIndex < fc.WireFaces.Count)
				{
					WireFace wf = fc.WireFaces[wireFaceIndex];
					while (wireFaceIndex + 1 >= fc.WireFaces.Count
						&& i < _curves.Count - 1)
					{
						fc.WireFaces.AddRange(_curves[i + 1].WireFaces);
						_curves.RemoveAt(i + 1);
					}

					fc.WireFaces.RemoveAt(wireFaceIndex);
					fc.WireFaces.Insert(wireFaceIndex + 1, wf);

					break;
				}
				else
				{
					curveIndexBeginAt += fc.WireFaces.Count;
				}
			}
		}

		/// <summary>
		/// Processes the selection top-down; moving an item up is the same as moving its
		/// predecessor down, hence the swap at index - 1. It stops at the first item already at the
		/// top, leaving later selected items in place, and restores the selection afterwards.
		/// </summary>
		private void m_btnUp_Click(object sender, System.EventArgs e)
		{
			if (m_lbCurves.SelectedIndices.Count <= 0)
			{
				return;
			}
			object[] arr = new object[m_lbCurves.SelectedItems.Count];
			m_lbCurves.SelectedItems.CopyTo(arr, 0);

			m_lbCurves.SelectedItems.Clear();
			for (int i = 0; i <= arr.Length - 1; i++)
			{
				int index = m_lbCurves.Items.IndexOf(arr[i]);
				if (index <= 0
					|| index > m_lbCurves.Items.Count - 1)
				{
					break;
				}

				m_lbCurves.Items.Remove(arr[i]);
				m_lbCurves.Items.Insert(index - 1, arr[i]);
				SwapWireFaceWithFollowingItem(index - 1);
			}
			foreach (object obj in arr)
			{
				m_lbCurves.SelectedItems.Add(obj);
			}
		}

		/// <summary>
		/// Mirror of Up, processed bottom-up so a block of selected items keeps its order; it stops
		/// at the first item already at the bottom.
		/// </summary>
		private void m_btnDown_Click(object sender, System.EventArgs e)
		{
			if (m_lbCurves.SelectedIndices.Count <= 0)
			{
				return;
			}
			object[] arr = new object[m_lbCurves.SelectedItems.Count];
			m_lbCurves.SelectedItems.CopyTo(arr, 0);

			m_lbCurves.SelectedItems.Clear();
			for (int i = arr.Length - 1; i >= 0; i--)
			{
				int index = m_lbCurves.Items.IndexOf(arr[i]);
				if (index < 0 ||
					index >= m_lbCurves.Items.Count - 1)
				{
					break;
				}

				m_lbCurves.Items.Remove(arr[i]);
				m_lbCurves.Items.Insert(index + 1, arr[i]);
				SwapWireFaceWithFollowingItem(index);
			}
			foreach (object obj in arr)
			{
				m_lbCurves.SelectedItems.Add(obj);
			}
		}

		/// <summary>
		/// Indices are sorted before removal so that the smallest deleted index picks the item to
		/// focus afterwards.
		/// </summary>
		private void m_btnDel_Click(object sender, System.EventArgs e)
		{
			if (m_lbCurves.SelectedIndices.Count <= 0)
			{
				return;
			}
			List<int> deletedIndex = new List<int>();
			foreach (int index in m_lbCurves.SelectedIndices)
			{
				deletedIndex.Add(index);
			}
			deletedIndex.Sort();
			object[] arr = new object[m_lbCurves.SelectedItems.Count];
			m_lbCurves.SelectedItems.CopyTo(arr, 0);

			foreach (WireFace wf in arr)
			{
				m_lbCurves.Items.Remove(wf);
				_deletedWires.Add(wf);
				
				//remove the wf also from the _curves
				FeatureCurve fc = FindFeatureCurve(wf);
				fc.WireFaces.Remove(wf);				
			}
			m_lbCurves.SelectedIndices.Clear();
			Selection.SelectedObjects.Clear();

			//Try set the focus to the item !
			if (m_lbCurves.Items.Count > 0)
			{
				// Example: five items with indices 3 and 4 deleted leave three items, so index 3
				// is out of range and index 2 is selected.
				if (m_lbCurves.Items.Count > deletedIndex[0])
				{
					m_lbCurves.SelectedIndex = deletedIndex[0];
				}
				else
				{
					m_lbCurves.SelectedIndex = deletedIndex[0] - 1;
				}
			}

			Preview();
		}

		/// <summary>
		/// An empty selection skips the redraw, so the last preview stays on screen.
		/// </summary>
		private void m_lbCurves_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_lbCurves.SelectedIndices.Count > 0)
			{
				Preview();
				UIHelper.RefreshGraphicView();
			}
		}

		/// <summary>
		/// Redraws from scratch: all geometry feature curves as a pickable graphic, then a start
		/// arrow and red edges for each selected wire.
		/// </summary>
		private void Preview()
		{
			_preview.Clear();

			TemporaryGraphic tg = _preview.DrawFeatureCurves(_geom);
			if (tg != null)
			{
				tg.Pickable = true;
			}
			//preview the selected wires
			List<Body> wireBodies = new List<Body>();
			List<Wire> selectedWires = new List<Wire>();
			List<Edge> selectedWireEdges = new List<Edge>();
			foreach (object obj in m_lbCurves.SelectedItems)
			{
				WireFace wf = obj as WireFace;
				wireBodies.Add(wf.Wire.Body);
				selectedWires.Add(wf.Wire);
				selectedWireEdges.AddRange(wf.Wire.GetEdges());
			}
			_preview.DrawArrowOnStart(selectedWires.ToArray());
			_preview.DrawEdgePreview(selectedWireEdges.ToArray(), Color.Red);			
		}

		/// <summary>
		/// The Delete key runs the same handler as the delete button.
		/// </summary>
		private void m_lbCurves_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				m_btnDel_Click(null, null);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Designer layout; the list box allows extended multi-selection, which the move, reverse
		/// and delete handlers work on.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_lbCurves = new System.Windows.Forms.ListBox();
			this.m_grp = new System.Windows.Forms.GroupBox();
			this.m_btnDel = new System.Windows.Forms.Button();
			this.m_btnDown = new System.Windows.Forms.Button();
			this.m_btnUp = new System.Windows.Forms.Button();
			this.positionControl1 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl();
			this.m_btnReverse = new System.Windows.Forms.Button();
			this.m_btnSplit = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.m_grp.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lbCurves
			// 
			this.m_lbCurves.FormattingEnabled = true;
			this.m_lbCurves.Location = new System.Drawing.Point(6, 65);
			this.m_lbCurves.Name = "m_lbCurves";
			this.m_lbCurves.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.m_lbCurves.Size = new System.Drawing.Size(242, 173);
			this.m_lbCurves.TabIndex = 0;
			this.m_lbCurves.SelectedIndexChanged += new System.EventHandler(this.m_lbCurves_SelectedIndexChanged);
			this.m_lbCurves.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_lbCurves_KeyDown);
			// 
			// m_grp
			// 
			this.m_grp.Controls.Add(this.m_btnDel);
			this.m_grp.Controls.Add(this.m_btnDown);
			this.m_grp.Controls.Add(this.m_btnUp);
			this.m_grp.Controls.Add(this.positionControl1);
			this.m_grp.Controls.Add(this.m_btnReverse);
			this.m_grp.Controls.Add(this.m_lbCurves);
			this.m_grp.Controls.Add(this.m_btnSplit);
			this.m_grp.Location = new System.Drawing.Point(3, 3);
			this.m_grp.Name = "m_grp";
			this.m_grp.Size = new System.Drawing.Size(254, 278);
			this.m_grp.TabIndex = 1;
			this.m_grp.TabStop = false;
			this.m_grp.Text = "Edit Feature Curves";
			// 
			// m_btnDel
			// 
			this.m_btnDel.Location = new System.Drawing.Point(218, 243);
			this.m_btnDel.Name = "m_btnDel";
			this.m_btnDel.Size = new System.Drawing.Size(32, 32);
			this.m_btnDel.TabIndex = 21;
			this.m_btnDel.UseVisualStyleBackColor = true;
			this.m_btnDel.Click += new System.EventHandler(this.m_btnDel_Click);
			// 
			// m_btnDown
			// 
			this.m_btnDown.Location = new System.Drawing.Point(186, 243);
			this.m_btnDown.Name = "m_btnDown";
			this.m_btnDown.Size = new System.Drawing.Size(32, 32);
			this.m_btnDown.TabIndex = 20;
			this.m_btnDown.UseVisualStyleBackColor = true;
			this.m_btnDown.Click += new System.EventHandler(this.m_btnDown_Click);
			// 
			// m_btnUp
			// 
			this.m_btnUp.Location = new System.Drawing.Point(154, 243);
			this.m_btnUp.Name = "m_btnUp";
			this.m_btnUp.Size = new System.Drawing.Size(32, 32);
			this.m_btnUp.TabIndex = 19;
			this.m_btnUp.UseVisualStyleBackColor = true;
			this.m_btnUp.Click += new System.EventHandler(this.m_btnUp_Click);
			// 
			// positionControl1
			// 
			this.positionControl1.ErrorProviderControl = null;
			this.positionControl1.ExpressionErrorString = "Bad Expression";
			this.positionControl1.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
			this.positionControl1.LabelText = null;
			this.positionControl1.Location = new System.Drawing.Point(6, 19);
			this.positionControl1.MaxValueErrorString = "Value exceeds maximum";
			this.positionControl1.MinValueErrorString = "Value is below minimum";
			this.positionControl1.Name = "positionControl1";
			this.positionControl1.NumTextBoxes = 3;
			this.positionControl1.ReadOnly = false;
			this.positionControl1.RefCoordSys = null;
			this.positionControl1.ShowLabel = true;
			this.positionControl1.Size = new System.Drawing.Size(242, 34);
			this.positionControl1.TabIndex = 2;
			this.positionControl1.Text = "positionControl1";
			this.positionControl1.VerticalLayout = false;
			// 
			// m_btnReverse
			// 
			this.m_btnReverse.Location = new System.Drawing.Point(122, 243);
			this.m_btnReverse.Name = "m_btnReverse";
			this.m_btnReverse.Size = new System.Drawing.Size(32, 32);
			this.m_btnReverse.TabIndex = 18;
			this.m_btnReverse.UseVisualStyleBackColor = true;
			this.m_btnReverse.Click += new System.EventHandler(this.m_btnReverse_Click);
			// 
			// m_btnSplit
			// 
			this.m_btnSplit.Location = new System.Drawing.Point(90, 243);
			this.m_btnSplit.Name = "m_btnSplit";
			this.m_btnSplit.Size = new System.Drawing.Size(32, 32);
			this.m_btnSplit.TabIndex = 17;
			this.m_btnSplit.UseVisualStyleBackColor = true;
			this.m_btnSplit.Click += new System.EventHandler(this.m_btnSplit_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_btnCancel.Location = new System.Drawing.Point(181, 287);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 16;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// m_btnOK
			// 
			this.m_btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_btnOK.Location = new System.Drawing.Point(100, 287);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(75, 23);
			this.m_btnOK.TabIndex = 15;
			this.m_btnOK.Text = "OK";
			this.m_btnOK.UseVisualStyleBackColor = true;
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// UCFeatureCurveEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_grp);
			this.Name = "UCFeatureCurveEditor";
			this.Size = new System.Drawing.Size(260, 317);
			this.m_grp.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Vars

		private DRAVEVIO.Robotics.MachiningApplication.GeometryGroup _geom;
		/// <summary>
		/// Working copies of the geometry curves, edited until OK writes them back.
		/// </summary>
		private List<DRAVEVIO.Robotics.MachiningApplication.FeatureCurve> _curves = new List<FeatureCurve>();
		private ListBox m_lbCurves;
		private GroupBox m_grp;
		private PositionControl positionControl1;
		private Button m_btnCancel;
		private Button m_btnOK;
		private Button m_btnDel;
		private Button m_btnDown;
		private Button m_btnUp;
		private Button m_btnReverse;
		private Button m_btnSplit;
		private ToolTip toolTip1;
		/// <summary>
		/// Temporary preview graphics, disposed when the window is hidden.
		/// </summary>
		private GeometryPreview _preview = new GeometryPreview();

		#endregion
	}
}
