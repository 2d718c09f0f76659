/*
 * Provides a tool-window panel where the user gathers edges for an EdgeGeometry by picking in the
 * 3D view, then writes them back as a chain on OK. A pick on a face is resolved to its nearest
 * edge. Depending on the combo mode, that edge is kept alone, grown into a tangent-continuous run,
 * or grown into the open boundary of the geometry's initial cut area. A pick on a wire takes one
 * edge. Hover picks draw a yellow preview, while edges in the list box are drawn red when
 * highlighted and yellow-green otherwise. Tangent and boundary picks go through a modal
 * confirmation dialog, during which the picker handlers are detached; hiding the window detaches
 * all handlers and clears the three previews.
 */
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{

    /// <summary>
    /// Hosted as a tool window; the IToolWindowCtrl hook AfterHideToolWindow does the teardown when
    /// the window is hidden.
    /// </summary>
    public class UCGeomFromEdge : System.Windows.Forms.UserControl, IToolWindowCtrl
    {
        /// <summary>
        /// 选线实现方式
        /// </summary>
        public enum EdgeExtractMode
        {
            /// <summary>
            /// Member order matches the combo items, so index 0 is single edge, 1 is tangent run
            /// and 2 is boundary.
            /// </summary>
            SingleEdge,
            TangentEdges,
            Boundary
        }
        public UCGeomFromEdge(EdgeGeometry geom)
        {
            // With a null geometry the constructor returns before subscribing to any event or
            // building the child controls.
            if (geom == null)
            {
                return;
            }
            _geom = geom;
            // The active view's picker is kept so the mode combo can set its selection and snap
            // modes. It must be assigned before the combo index is set below, because that
            // assignment raises the change handler.
            _picker = GraphicControl.ActiveGraphicControl.Picker;
            // Static picker events; they stay subscribed until AfterHideToolWindow removes them,
            // and are detached for as long as the confirmation dialog is open.
            GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
            GraphicPicker.GraphicPickPreview += GraphicPicker_GraphicPickPreview;
            Selection.SelectedObjects.ObjectAdded += _objectSelected;
            InitializeComponent();

            m_grpEdges.Text = AppResources.SelectedEdges;
            m_grpSelection.Text = AppResources.SelectionMode;
            m_lblSelection.Text = AppResources.SelectionMode;
            m_btnOK.Text = AppResources.OK;
            m_btnCancel.Text = AppResources.Cancel;
            m_btnSelectAll.Image = ResManager.GetImage("_13_Select_all_items_in_list_28_28");
            m_btnDelete.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");

            // Assigning index 0 raises m_comboMode_SelectedIndexChanged, which puts the picker
            // into edge mode and shows the single-edge diagram.
            m_comboMode.SelectedIndex = 0;
            // Edges already stored in the geometry seed the list, so reopening the tool continues
            // from the previous chain.
            m_listEdge.Items.AddRange(_geom.SelectedEdges.Edges);
            m_listEdge.ClearSelected();
            // Each added index raises the list's selection handler, so on open every existing edge
            // is drawn red by _updatePreview.
            for (int i = 0; i < m_listEdge.Items.Count; i++)
            {
                m_listEdge.SelectedIndices.Add(i);
            }
        }

        /// <summary>
        /// 清空other object的选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _objectSelected(object sender, SelectionEventArgs e)
        {
            // Anything added to the global selection while this handler is subscribed is cleared
            // at once, so host highlights do not mix with the edge previews.
            Selection.SelectedObjects.Clear();
        }
        #region extract edges
        /// <summary>
        /// 实现线条的单一选取模式
        /// </summary>
        /// <param name="face"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        private Edge[] _pickSingleEdge(Face face, Vector3 position)
        {
            // Returns at most one edge. An empty array means nothing usable was hit, and the hover
            // preview is then erased.
            List<Edge> edges = new List<Edge>();
            if (face == null)
            {
                return edges.ToArray();
            }
            // Picked positions arrive in world coordinates. Multiplying by the inverse of the
            // body's global matrix moves the point into the body's own frame before the
            // nearest-edge search on the face.
            Matrix4 inverseMatrix = face.Body.Transform.GlobalMatrix.Inverse();
            Edge nearestEdge = GeometryHelper.FindEdgeByPoint(face, inverseMatrix.MultiplyPoint(position));
            // Edges outside the geometry's initial cut area are rejected, so only faces of that
            // area yield picks.
            if (nearestEdge != null && _isEdgeBelongsToArea(nearestEdge, ((GeometryGroup)_geom).GetInitialCutArea()))
            {
                edges.Add(nearestEdge);
            }
            return edges.ToArray();
        }
        /// <summary>
        /// 选取曲面上切线方向连续线条的实现
        /// </summary>
        /// <param name="face"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        private Edge[] _pickTangentEdges(Face face, Vector3 position)
        {
            // Seeds the result with the picked edge and lets _getTangentEdges grow it, so the
            // array starts with the clicked edge followed by connected edges in discovery order.
            List<Edge> edges = new List<Edge>();
            if (face == null)
            {
                return edges.ToArray();
            }
            Matrix4 inverseMatrix = face.Body.Transform.GlobalMatrix.Inverse();
            Edge nearestEdge = GeometryHelper.FindEdgeByPoint(face, inverseMatrix.MultiplyPoint(position));
            if (nearestEdge != null && _isEdgeBelongsToArea(nearestEdge, ((GeometryGroup)_geom).GetInitialCutArea()))
            {
                edges.Add(nearestEdge);
                _getTangentEdges(ref edges, nearestEdge, ((GeometryGroup)_geom).GetInitialCutArea());
            }
            return edges.ToArray();
        }
        /// <summary>
        /// 选取曲面区域的边界线
        /// </summary>
        /// <param name="face"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        private Edge[] _pickBoundary(Face face, Vector3 position)
        {
            // Produces the chain of unshared edges that contains the clicked edge.
            List<Edge> edges = new List<Edge>();
            if (face == null)
            {
                return edges.ToArray();
            }
            Matrix4 inverseMatrix = face.Body.Transform.GlobalMatrix.Inverse();
            Edge nearestEdge = GeometryHelper.FindEdgeByPoint(face, inverseMatrix.MultiplyPoint(position));
            // A picked edge that two or more area faces share is interior to the area and yields
            // nothing. Only edges used by a single area face start a walk.
            if (nearestEdge != null && _isEdgeBelongsToArea(nearestEdge, ((GeometryGroup)_geom).GetInitialCutArea()) &&
                !_isEdgeSharedByFaces(nearestEdge, ((GeometryGroup)_geom).GetInitialCutArea().ToArray()))
            {
                edges.Add(nearestEdge);

                // The walk follows endpoint contacts from the clicked edge and adds only edges
                // that are also unshared.
                _getBounday(ref edges, nearestEdge, ((GeometryGroup)_geom).GetInitialCutArea());
            }
            return edges.ToArray();
        }
        #endregion
        #region RobotStudio picker event
        /// <summary>
        /// selection preview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphicPicker_GraphicPickPreview(object sender, GraphicPickEventArgs e)
        {
            // The hover preview is cleared first, so moving off a valid target or hitting nothing
            // erases the yellow highlight.
            _previewToBeSel.Clear();
            if (e.PickedObject == null)
            {
                return;
            }
            try
            {
                if (e.PickedObject is Face)
                {
                    Face face = e.PickedObject as Face;
                    // Combo indices map 0 to single edge, 1 to tangent run and 2 to boundary; any
                    // other index draws nothing.
                    if (m_comboMode.SelectedIndex == 0)
                    {
                        _previewEdges(_previewToBeSel, _pickSingleEdge((face), e.PickedPosition), Color.Yellow);
                    }
                    else if (m_comboMode.SelectedIndex == 2)
                    {
                        _previewEdges(_previewToBeSel, _pickBoundary(face, e.PickedPosition), Color.Yellow);
                    }
                    else if (m_comboMode.SelectedIndex == 1)
                    {
                        _previewEdges(_previewToBeSel, _pickTangentEdges(face, e.PickedPosition), Color.Yellow);
                    }
                }
                else if (e.PickedObject is Wire)
                {
                    Wire wire = e.PickedObject as Wire;
                    // A wire has no face to test, so its nearest edge is taken without the
                    // cut-area check.
                    Matrix4 inverseMatrix = wire.Body.Transform.GlobalMatrix.Inverse();
                    Edge nearestEdge = GeometryHelper.FindEdgeByPoint(wire, inverseMatrix.MultiplyPoint(e.PickedPosition));
                    List<Edge> edges = new List<Edge>();
                    edges.Add(nearestEdge);
                    _previewEdges(_previewToBeSel, edges.ToArray(), Color.Yellow);
                }
            }
            catch
            {
                // Any failure during hover is logged and swallowed, so the picker event returns
                // normally.
                Logger.AddMessage("Get an error when preview edge");
            }
        }
        /// <summary>
        /// selection confirm
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            if (e.PickedObject == null)
            {
                return;
            }
            try
            {
                if (e.PickedObject is Face)
                {
                    Face face = e.PickedObject as Face;
                    // Single-edge picks go straight into the list without a dialog; duplicates are
                    // dropped by _addEdges.
                    if (m_comboMode.SelectedIndex == 0)
                    {
                        _addEdges(_pickSingleEdge((face), e.PickedPosition));
                    }
                    else if (m_comboMode.SelectedIndex == 2)
                    {
                        var edges = _pickBoundary(face, e.PickedPosition);
                        var confirmEdges = new List<Edge>();
                        // Walking the picked array backwards puts the last-discovered edge first
                        // in the dialog and filters out edges already listed. For picks [a, b, c]
                        // with b already listed, the dialog gets [c, a].
                        for (var i = edges.Length - 1; i >= 0; i--)
                        {
                            if (!m_listEdge.Items.Contains(edges[i]))
                            {
                                confirmEdges.Add(edges[i]);
                            }
                        }
                        // If every edge is already listed the array is empty and _confirmEdges
                        // does nothing.
                        _confirmEdges(confirmEdges.ToArray());
                    }
                    else if (m_comboMode.SelectedIndex == 1)
                    {
                        var edges = _pickTangentEdges(face, e.PickedPosition);

                        var confirmEdges = new List<Edge>();
                        for (var i = edges.Length - 1; i >= 0; i--)
                        {
                            if (!m_listEdge.Items.Contains(edges[i]))
                            {
                                confirmEdges.Add(edges[i]);
                            }
                        }
                        _confirmEdges(confirmEdges.ToArray());

                    }
                }
                else if (e.PickedObject is Wire)
                {
                    Wire wire = e.PickedObject as Wire;
                    Matrix4 inverseMatrix = wire.Body.Transform.GlobalMatrix.Inverse();
                    Edge nearestEdge = GeometryHelper.FindEdgeByPoint(wire, inverseMatrix.MultiplyPoint(e.PickedPosition));
                    List<Edge> edges = new List<Edge>();
                    edges.Add(nearestEdge);
                    _addEdges(edges.ToArray());
                }
                // Redraws the list previews after the list may have changed. New items are not
                // highlighted, so they appear yellow-green.
                _updatePreview();
            }
            catch
            {
                // Errors from any pick branch end up here and are only logged.
                Logger.AddMessage("Get an error when calculating the vector!");
            }
        }
        #endregion
        /// <summary>
        /// confirm selected edges
        /// </summary>
        /// <param name="edges"></param>
        private void _confirmEdges(Edge[] edges)
        {
            // A null or empty input skips the dialog entirely, and the handlers stay attached.
            if (edges != null && edges.Length > 0)
            {
                // All three previews are cleared before the modal dialog opens. When the dialog
                // was reached from a pick, the _updatePreview call that follows in
                // GraphicPicker_GraphicPick redraws them.
                _previewSelectedInList.Clear();
                _previewSeled.Clear();
                _previewToBeSel.Clear();
                // Detaching the picker handlers while ShowDialog blocks keeps view picks from
                // re-entering this code and opening a second dialog. They are reattached once the
                // dialog returns, whatever its result.
                GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
                GraphicPicker.GraphicPickPreview -= GraphicPicker_GraphicPickPreview;


                FmConfirmEdges fm = new FmConfirmEdges(edges);
                // Whatever edges the dialog passes to its confirm event are appended through
                // _addEdges.
                fm.confirm += new ConfirmEdges(_addEdges);
                fm.ShowDialog();

                GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
                GraphicPicker.GraphicPickPreview += GraphicPicker_GraphicPickPreview;
            }

        }
        /// <summary>
        /// 预添加线条
        /// </summary>
        /// <param name="edges"></param>
        private void _addEdges(Edge[] edges)
        {
            // Keeps list entries unique as ListBox.Items.Contains decides, by Equals, and
            // preserves the order of first appearance.
            foreach (var item in edges)
            {
                if (!m_listEdge.Items.Contains(item))
                {
                    m_listEdge.Items.Add(item);
                }
            }

        }
        /// <summary>
        /// preview selected edges
        /// </summary>
        /// <param name="preview"></param>
        /// <param name="edges"></param>
        private void _previewEdges(TempPreview preview, Edge[] edges, Color col)
        {
            // Clearing comes before the empty check, so passing no edges erases what the preview
            // showed.
            preview.Clear();
            if (edges == null || edges.Length <= 0 || preview == null)
            {
                return;
            }
            preview.DrawEdgePreview(edges, col);
        }
        /// <summary>
        /// delete selected edges
        /// </summary>
        /// <param name="edges"></param>
        private void _deleteEdges(List<Edge> edges)
        {
            // Removes only edges that are present; edges not in the list are ignored.
            foreach (var item in edges)
            {
                if (m_listEdge.Items.Contains(item))
                {
                    m_listEdge.Items.Remove(item);
                }
            }
        }
        /// <summary>
        /// get all edges in the list
        /// </summary>
        /// <returns></returns>
        private List<Edge> _getSelectedEdges()
        {
            // Returns every Edge in the list, highlighted or not, in list order, and skips items
            // that are not edges. This list is the input to BuildChain on OK.
            List<Edge> edges = new List<Edge>();
            foreach (var obj in m_listEdge.Items)
            {
                if (obj is Edge)
                {
                    edges.Add(obj as Edge);
                }
            }
            return edges;
        }
        #region IToolWindowCtrl Members

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            // Teardown order: DialogClosed is raised, then the three handlers are detached, all
            // previews are cleared, and the window is removed from the environment.
            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }
            GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
            GraphicPicker.GraphicPickPreview -= GraphicPicker_GraphicPickPreview;
            Selection.SelectedObjects.ObjectAdded -= _objectSelected;
            _previewSeled.Clear();
            _previewToBeSel.Clear();
            _previewSelectedInList.Clear();
            UIEnvironment.Windows.Remove(tw);
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {

        }

        #endregion
        /// <summary>
        /// _previewSeled draws listed edges that are not highlighted (yellow-green),
        /// _previewSelectedInList the highlighted ones (red), and _previewToBeSel the hover
        /// candidate (yellow).
        /// </summary>
        private TempPreview _previewSeled = new TempPreview();
        private TempPreview _previewSelectedInList = new TempPreview();
        private TempPreview _previewToBeSel = new TempPreview();
        /// <summary>
        /// Target geometry; its SelectedEdges seeds the list and receives the chain on OK.
        /// </summary>
        private EdgeGeometry _geom;
        private GraphicPicker _picker;
        /// <summary>
        /// Raised after the chain is rebuilt and before DialogClosed.
        /// </summary>
        public event EventHandler ClickOK;
        public event EventHandler DialogClosed;

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // The chain is built from all listed edges, not just the highlighted ones.
            _geom.SelectedEdges.BuildChain(_getSelectedEdges());
            if (this.ClickOK != null)
            {
                this.ClickOK(this, EventArgs.Empty);
            }
            if (this.DialogClosed != null)
            {
                this.DialogClosed(this, EventArgs.Empty);
            }
            // Hides the tool window by its key; the control is not disposed here.
            ToolWindowManager.Hide("BtnExtractCurve");
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            if (this.DialogClosed != null)
            {
                this.DialogClosed(this, EventArgs.Empty);
            }
            ToolWindowManager.Hide("BtnExtractCurve");
        }

        private void m_comboMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Without a picker there is nothing to configure.
            if (_picker == null)
            {
                return;
            }
            // All three modes set edge selection and edge snapping; only the diagram differs. The
            // mode itself is read from the combo index at pick time.
            switch (m_comboMode.SelectedIndex)
            {
                case 0:
                    _picker.SelectionMode = SelectionModes.Edge;
                    _picker.SnapMode = SnapMode.Edge;
                    this.pictureBox1.Image = ResManager.GetImage("_42_Select_edge_Single_Edge_schema_221_114");
                    break;
                case 2:
                    _picker.SelectionMode = SelectionModes.Edge;
                    _picker.SnapMode = SnapMode.Edge;
                    this.pictureBox1.Image = ResManager.GetImage("_43_Select_edge_boundary_221_114");
                    break;
                case 1:
                default:
                    _picker.SelectionMode = SelectionModes.Edge;
                    _picker.SnapMode = SnapMode.Edge;
                    this.pictureBox1.Image = ResManager.GetImage("_44_Select_edge_tangent_edges_schema_221_114");
                    break;
            }
        }
        /// <summary>
        /// Counts the area faces whose edge list contains the edge. For an edge shared by faces F1
        /// and F2 the count is 2 and the result is true; an edge of F1 alone gives 1 and false.
        /// </summary>
        private bool _isEdgeSharedByFaces(Edge edge, Face[] faces)
        {
            if (edge == null || faces == null || faces.Length == 0)
            {
                return false;
            }
            int m = 0;
            foreach (Face face in faces)
            {
                if (face.GetEdges().Contains(edge))
                {
                    m++;
                }
            }
            return (m >= 2) ? true : false;
        }
        /// <summary>
        /// True as soon as any face of the area contains the edge. A null edge or a null or empty
        /// face list gives false.
        /// </summary>
        private bool _isEdgeBelongsToArea(Edge edge, List<Face> faces)
        {
            if (edge == null || faces == null || faces.Count == 0)
            {
                return false;
            }
            foreach (Face face in faces)
            {
                if (face.GetEdges().Contains(edge))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Membership test that returns false for a null face or a null or empty list.
        /// </summary>
        private bool _isFaceBelongsToArea(Face face, List<Face> faces)
        {
            if (face == null || faces == null || faces.Count == 0)
            {
                return false;
            }
            return faces.Contains(face);
        }
        /// <summary>
        /// 获取切线选线模式的全部线条
        /// </summary>
        /// <param name="allEdges"></param>
        /// <param name="edge"></param>
        /// <param name="faces"></param>
        private void _getTangentEdges(ref List<Edge> allEdges, Edge edge, List<Face> faces)
        {
            // Depth-first growth: each area edge not yet collected that meets this edge at an
            // endpoint with a matching tangent is added and becomes the next seed. The Contains
            // check on allEdges prevents duplicates, and it ends a closed tangent loop when the
            // walk returns to a collected edge.
            if (allEdges == null || edge == null || faces == null || faces.Count == 0)
            {
                return;
            }
            Vector3 v1Start = edge.StartVertex.Position;
            // Tangents are taken at both ends because a neighbouring edge may meet either end.
            Vector3 v1StartT = edge.GetTangent(v1Start);
            Vector3 v1End = edge.EndVertex.Position;
            Vector3 v1EndT = edge.GetTangent(v1End);
            foreach (Face face in faces)
            {
                foreach (Edge edgef in face.GetEdges())
                {
                    if (!allEdges.Contains(edgef))
                    {
                        Vector3 v2Start = edgef.StartVertex.Position;
                        Vector3 v2StartT = edgef.GetTangent(v2Start);
                        Vector3 v2End = edgef.EndVertex.Position;
                        Vector3 v2EndT = edgef.GetTangent(v2End);
                        // Four endpoint pairings cover every relative orientation of the two
                        // edges. For example, when this edge ends where edgef also ends, the two
                        // end tangents are compared, and _isTangent accepts them even if they
                        // point opposite ways.
                        if ((v1Start.AlmostEquals(v2End) && _isTangent(v1StartT, v2EndT)) ||
                            (v1End.AlmostEquals(v2Start) && _isTangent(v1EndT, v2StartT)) ||
                            (v1Start.AlmostEquals(v2Start) && _isTangent(v1StartT, v2StartT)) ||
                            (v1End.AlmostEquals(v2End) && _isTangent(v1EndT, v2EndT)))
                        {
                            allEdges.Add(edgef);
                            // Recursion depth grows with chain length, one frame per added edge.
                            _getTangentEdges(ref allEdges, edgef, faces);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取边界选线模式的全部线条
        /// </summary>
        /// <param name="allEdges"></param>
        /// <param name="edge"></param>
        /// <param name="faces"></param>
        private void _getBounday(ref List<Edge> allEdges, Edge edge, List<Face> faces)
        {
            // Same depth-first walk as _getTangentEdges, but any endpoint contact qualifies and no
            // tangent test is made.
            if (allEdges == null || edge == null || faces == null || faces.Count == 0)
            {
                return;
            }
            Vector3 v1Start = edge.StartVertex.Position;
            Vector3 v1End = edge.EndVertex.Position;
            foreach (Face face in faces)
            {
                foreach (Edge edgef in face.GetEdges())
                {
                    if (!allEdges.Contains(edgef))
                    {
                        Vector3 v2Start = edgef.StartVertex.Position;
                        Vector3 v2End = edgef.EndVertex.Position;
                        if (v1Start.AlmostEquals(v2End) ||
                            v1End.AlmostEquals(v2Start) ||
                            v1Start.AlmostEquals(v2Start) ||
                            v1End.AlmostEquals(v2End))
                        {
                            // Only edges used by fewer than two area faces are followed. This
                            // keeps the walk off interior edges that touch the same vertex.
                            if (!_isEdgeSharedByFaces(edgef, faces.ToArray()))
                            {
                                allEdges.Add(edgef);
                                _getBounday(ref allEdges, edgef, faces);
                            }
                        }
                    }
                }
            }
        }
        private bool _isTangent(Vector3 vec1, Vector3 vec2)
        {
            // Accepts angles below π/60 (3 degrees) or above π − π/60 (177 degrees), so both
            // parallel and antiparallel tangents count. Angles of 2 or 178 degrees pass; 10
            // degrees fails.
            double angle = vec1.Angle(vec2);
            if (vec1.Angle(vec2) < (System.Math.PI / 60) ||
                vec1.Angle(vec2) > (System.Math.PI - System.Math.PI / 60))
            {
                return true;
            }
            return false;
        }

        private void m_btnDelete_Click(object sender, EventArgs e)
        {
            if (m_listEdge.SelectedIndices.Count == 0)
            {
                return;
            }
            // Indices are copied and sorted so the smallest removed position is still known after
            // removal.
            List<int> indices = new List<int>();
            foreach (int i in m_listEdge.SelectedIndices)
            {
                indices.Add(i);
            }
            indices.Sort();
            // Selected items are copied first because removing from Items changes SelectedItems
            // while it is being iterated.
            object[] selectedEdges = new object[m_listEdge.SelectedItems.Count];
            m_listEdge.SelectedItems.CopyTo(selectedEdges, 0);
            foreach (object o in selectedEdges)
            {
                m_listEdge.Items.Remove(o);
            }
            m_listEdge.SelectedIndices.Clear();
            Selection.SelectedObjects.Clear();
            // Selection moves to the first removed position, or to the item before it when that
            // position is now past the end. With five items and indices 3 and 4 removed, three
            // items remain; 3 is not less than 3, so index 2 is selected.
            if (m_listEdge.Items.Count > 0)
            {
                if (m_listEdge.Items.Count > indices[0])
                {
                    m_listEdge.SelectedIndex = indices[0];
                }
                else
                {
                    m_listEdge.SelectedIndex = indices[0] - 1;
                }
            }
        }

        private void m_btnSelectAll_Click(object sender, EventArgs e)
        {
            // Each Add raises SelectedIndexChanged, so the previews are redrawn once per item.
            m_listEdge.SelectedIndices.Clear();
            int cnt = m_listEdge.Items.Count;
            for (int i = 0; i < cnt; i++)
            {
                m_listEdge.SelectedIndices.Add(i);
            }
        }

        private void m_listEdge_SelectedIndexChanged(object sender, EventArgs e)
        {
            _updatePreview();
        }
        /// <summary>
        /// Splits list items into highlighted and not highlighted. Each preview is cleared before
        /// it is drawn, so repeated calls leave a single drawing in each.
        /// </summary>
        private void _updatePreview()
        {
            List<Edge> selected = new List<Edge>();
            foreach (object obj in m_listEdge.SelectedItems)
            {
                if (obj is Edge)
                {
                    selected.Add(obj as Edge);
                }
            }
            List<Edge> unSelected = new List<Edge>();
            foreach (object obj in m_listEdge.Items)
            {
                if (obj is Edge && !selected.Contains(obj as Edge))
                {
                    unSelected.Add(obj as Edge);
                }
            }
            _previewEdges(_previewSelectedInList, selected.ToArray(), Color.Red);
            _previewEdges(_previewSeled, unSelected.ToArray(), Color.YellowGreen);
        }

        private void m_listEdge_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // The Delete key reuses the button handler with null arguments, which that handler
                // does not read.
                m_btnDelete_Click(null, null);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Container for the tooltip; it is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox m_grpEdges;
        private System.Windows.Forms.ComboBox m_comboMode;
        private System.Windows.Forms.ListBox m_listEdge;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnDelete;
        private System.Windows.Forms.Button m_btnSelectAll;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label m_lblSelection;
        private System.Windows.Forms.GroupBox m_grpSelection;
        private System.Windows.Forms.PictureBox pictureBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls. The combo items here must stay in the order 0 single, 1
        /// tangent, 2 boundary, which the pick handlers and the mode handler rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_grpEdges = new System.Windows.Forms.GroupBox();
            this.m_btnSelectAll = new System.Windows.Forms.Button();
            this.m_btnDelete = new System.Windows.Forms.Button();
            this.m_listEdge = new System.Windows.Forms.ListBox();
            this.m_lblSelection = new System.Windows.Forms.Label();
            this.m_comboMode = new System.Windows.Forms.ComboBox();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_grpSelection = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_grpEdges.SuspendLayout();
            this.m_grpSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grpEdges
            // 
            this.m_grpEdges.Controls.Add(this.m_btnSelectAll);
            this.m_grpEdges.Controls.Add(this.m_btnDelete);
            this.m_grpEdges.Controls.Add(this.m_listEdge);
            this.m_grpEdges.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_grpEdges.Location = new System.Drawing.Point(0, 0);
            this.m_grpEdges.Name = "m_grpEdges";
            this.m_grpEdges.Size = new System.Drawing.Size(240, 202);
            this.m_grpEdges.TabIndex = 0;
            this.m_grpEdges.TabStop = false;
            this.m_grpEdges.Text = "Selected Edges";
            // 
            // m_btnSelectAll
            // 
            this.m_btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSelectAll.Location = new System.Drawing.Point(172, 167);
            this.m_btnSelectAll.Name = "m_btnSelectAll";
            this.m_btnSelectAll.Size = new System.Drawing.Size(32, 32);
            this.m_btnSelectAll.TabIndex = 5;
            this.toolTip1.SetToolTip(this.m_btnSelectAll, "Select all edges in the list");
            this.m_btnSelectAll.UseVisualStyleBackColor = true;
            this.m_btnSelectAll.Click += new System.EventHandler(this.m_btnSelectAll_Click);
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDelete.Location = new System.Drawing.Point(204, 167);
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.Size = new System.Drawing.Size(32, 32);
            this.m_btnDelete.TabIndex = 3;
            this.toolTip1.SetToolTip(this.m_btnDelete, "Delete selected edge(s).");
            this.m_btnDelete.UseVisualStyleBackColor = true;
            this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
            // 
            // m_listEdge
            // 
            this.m_listEdge.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_listEdge.FormattingEnabled = true;
            this.m_listEdge.Location = new System.Drawing.Point(3, 16);
            this.m_listEdge.Name = "m_listEdge";
            this.m_listEdge.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_listEdge.Size = new System.Drawing.Size(234, 147);
            this.m_listEdge.TabIndex = 0;
            this.m_listEdge.SelectedIndexChanged += new System.EventHandler(this.m_listEdge_SelectedIndexChanged);
            this.m_listEdge.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_listEdge_KeyDown);
            // 
            // m_lblSelection
            // 
            this.m_lblSelection.AutoSize = true;
            this.m_lblSelection.Location = new System.Drawing.Point(10, 22);
            this.m_lblSelection.Name = "m_lblSelection";
            this.m_lblSelection.Size = new System.Drawing.Size(81, 13);
            this.m_lblSelection.TabIndex = 6;
            this.m_lblSelection.Text = "Selection Mode";
            // 
            // m_comboMode
            // 
            this.m_comboMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboMode.FormattingEnabled = true;
            this.m_comboMode.Items.AddRange(new object[] {
            "Single Edge",
            "Tangent Edges",
            "Boundary"});
            this.m_comboMode.Location = new System.Drawing.Point(118, 19);
            this.m_comboMode.Name = "m_comboMode";
            this.m_comboMode.Size = new System.Drawing.Size(119, 21);
            this.m_comboMode.TabIndex = 1;
            this.m_comboMode.SelectedIndexChanged += new System.EventHandler(this.m_comboMode_SelectedIndexChanged);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(86, 378);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 1;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(162, 378);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_grpSelection
            // 
            this.m_grpSelection.Controls.Add(this.pictureBox1);
            this.m_grpSelection.Controls.Add(this.m_comboMode);
            this.m_grpSelection.Controls.Add(this.m_lblSelection);
            this.m_grpSelection.Location = new System.Drawing.Point(0, 202);
            this.m_grpSelection.Name = "m_grpSelection";
            this.m_grpSelection.Size = new System.Drawing.Size(240, 170);
            this.m_grpSelection.TabIndex = 7;
            this.m_grpSelection.TabStop = false;
            this.m_grpSelection.Text = "Selection Mode";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(13, 48);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(221, 114);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // UCGeomFromEdge
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_grpSelection);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_grpEdges);
            this.Name = "UCGeomFromEdge";
            this.Size = new System.Drawing.Size(240, 404);
            this.m_grpEdges.ResumeLayout(false);
            this.m_grpSelection.ResumeLayout(false);
            this.m_grpSelection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
