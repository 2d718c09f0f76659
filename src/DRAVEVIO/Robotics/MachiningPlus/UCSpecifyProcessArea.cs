/*
 * Edits a machining cut area and its boundary in a docked tool window, working on private copies
 * so that nothing reaches the caller's objects until OK. The face picker and the boundary editor
 * open as separate tool windows while this one is hidden, and _restoreDialog brings it back when
 * they close. After each change, _ReCalculateBoundary refills the list with the faces left once
 * the boundary is applied. OK stores the listed faces as the boundary's cut area and copies both
 * working objects into the caller's. Before hiding for a sub-dialog, _closeDialog must be set
 * false so that AfterHideToolWindow does not remove the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    using Math = System.Math;
    public partial class UCSpecifyProcessArea : UserControl, IToolWindowCtrl
    {
        /// <summary>
        /// Working copies. Every edit goes into these, and the caller's objects are written only in
        /// m_btnOK_Click, so Cancel leaves them untouched.
        /// </summary>
        CutArea _localArea = new CutArea();
        CutArea _targetArea;
        Boundary _localBoundary = new Boundary();
        Boundary _targetBoundary;

        /// <summary>
        /// _bndPrev draws the boundary wire and _areaPrev draws the list's selected faces. Both are
        /// disposed in AfterHideToolWindow.
        /// </summary>
        GeometryElementPreview _bndPrev = new GeometryElementPreview();
        GeometryElementPreview _areaPrev = new GeometryElementPreview();
        /// <summary>
        /// Toggle states of the two preview buttons. _restoreDialog reapplies them after a
        /// sub-dialog closes.
        /// </summary>
        bool _showCutArea = false;
        bool _showBoundary = false;
        /// <summary>
        /// True means the next hide is a real close. A sub-dialog sets it false just before hiding
        /// this window, and BeforeShowToolWindow sets it true again.
        /// </summary>
        bool _closeDialog = true;
        /// <summary>
        /// Its ObjectFrame.GlobalMatrix is the reference frame for the boundary curve, the extruded
        /// boundary body and the seeded plane matrix.
        /// </summary>
        RsWorkObject _wobj = null;

        public event EventHandler ClickOK;
        public event EventHandler DialogClosed;

        /// <summary>
        /// The copies are made before InitializeComponent, and _init and _updateUISensitivity run
        /// last because they read both the copies and the built controls.
        /// </summary>
        public UCSpecifyProcessArea(CutArea area, Boundary bnd, RsWorkObject wobj)
        {
            _localArea.BuildArea(area.Faces);
            _localBoundary.CopyParam(bnd);
            _targetArea = area;
            _targetBoundary = bnd;
            _wobj = wobj;
            InitializeComponent();

            // These replace the images the designer assigned, and the label and button texts below
            // replace the designer's texts with resource strings.
            m_btnSpecifyBoundary.Image = ResManager.GetImage("geometry_boundary");
            m_btnSelectFace.Image = ResManager.GetImage("_22_Cut_Area_button_28_28");
            m_btnDelete.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");
            m_btnPreviewBoundary.Image = ResManager.GetImage("Preview button_28×28");
            m_btnPreviewSurface.Image = ResManager.GetImage("Preview button_28×28");

            m_lblBoundary.Text = DRAVEVIO.Robotics.Process.App.Resources.SpecifyBoundary;
            m_lblProcessArea.Text = DRAVEVIO.Robotics.Process.App.Resources.SpecifyArea;
            m_btnOK.Text = DRAVEVIO.Robotics.Process.App.Resources.OK;
            m_btnCancel.Text = DRAVEVIO.Robotics.Process.App.Resources.Cancel;
            this.groupBox1.Text = DRAVEVIO.Robotics.Process.App.Resources.Settings;

            _init();
            _updateUISensitivity();
        }

        /// <summary>
        /// Fills the list from the faces the boundary's own cut area holds, which are the listed
        /// faces an earlier OK stored, not the faces of _localArea.
        /// </summary>
        private void _init()
        {
            if (_localBoundary != null)
            {
                m_lboxSelList.Items.Clear();
                m_lboxSelList.Items.AddRange(_localBoundary.CutArea.Faces.ToArray());
            }
        }

        /// <summary>
        /// Surface preview needs at least one face, boundary preview a valid boundary, and Delete
        /// at least one selected list item.
        /// </summary>
        private void _updateUISensitivity()
        {
            m_btnPreviewSurface.Enabled = _localArea.Faces.Count > 0;
            m_btnPreviewBoundary.Enabled = _localBoundary.IsValidBoundary();
            m_btnDelete.Enabled = m_lboxSelList.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Passes the current faces to the picker, and the picker's OK reports its choice to
        /// _commitSelectCutArea. _closeDialog is cleared before Hide so that the hide is not
        /// treated as a close.
        /// </summary>
        private void m_btnSelectFace_Click(object sender, EventArgs e)
        {
            _enterSubDialog();
            GeometryPicker picker = new GeometryPicker(_localArea.Faces);
            picker.ClickOK +=new SelectCutAreaOKHandler(_commitSelectCutArea);
            picker.DialogClosed +=new EventHandler(_restoreDialog);
            ToolWindowManager.Add("BtnSpecifyFace", Robotics.Process.App.Resources.ProcessArea, picker, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _closeDialog = false;
            ToolWindowManager.Hide("BtnSpecifyArea");
        }

        /// <summary>
        /// Clears the cut-area highlight while a sub-dialog is open. _restoreDialog sets it back
        /// from _showCutArea.
        /// </summary>
        private void _enterSubDialog()
        {
            _localArea.Highlight = false;
        }

        private void _restoreDialog(object sender, EventArgs e)
        {
            ToolWindowManager.Show("BtnSpecifyArea", true);
            _localArea.Highlight = _showCutArea;
            if (_showBoundary)
            {
                Wire wire = _localBoundary.GetBoundaryDriveCurve(_wobj.ObjectFrame.GlobalMatrix);
                if (wire != null)
                {
                    _bndPrev.DrawWirePreview(new Wire[] { wire }, Color.Red);
                }
            }
            _updateUISensitivity();
        }

        /// <summary>
        /// Rebuilds the working area from the picked faces. When the boundary is not yet valid and
        /// its plane matrix is still the identity, it seeds a plane matrix. For example, two faces
        /// centered at (0,0,0) and (2,0,0), each with normal Z, give origin (1,0,0) and local z
        /// along Z. That origin is then raised by the height of the faces' bounding box.
        /// </summary>
        private void _commitSelectCutArea(List<Face> faces, bool updateGeom)
        {
            _localArea.BuildArea(faces);
            //calculate Boundary volume frame
            if (faces.Count > 0 && !_localBoundary.IsValidBoundary())
            {
                if (_localBoundary.PlaneMatrix.AlmostEquals(Matrix4.Identity))
                {
                    Vector3 ptPlaneSum = Vector3.ZeroVector;
                    Vector3 ptOnFace = Vector3.ZeroVector;
                    Vector3 normalPlaneSum = Vector3.ZeroVector;
                    foreach(Face f in faces)
                    {
                        f.GetCenterPoint(ref ptOnFace);
                        ptOnFace = ptOnFace.TransformPoint(f.Body.Transform.GlobalMatrix);
                        ptPlaneSum += ptOnFace;
                        Vector3 normal1 = Vector3.ZeroVector;
                        Vector3 normal2 = Vector3.ZeroVector;
                        f.GetNormalToSurface(ptOnFace, ref normal1, ref normal2);  //use normalplane instead of normalsurface !!!
                        normalPlaneSum += normal2;
                    }
                    // Averages the face centers. The normals are only summed and normalized, so
                    // faces whose normals cancel out fall back to the Z axis.
                    ptPlaneSum = ptPlaneSum / faces.Count;
                    normalPlaneSum.Normalize();
                    if (normalPlaneSum.AlmostEquals(Vector3.ZeroVector))
                    {
                        normalPlaneSum = Vector3.ZVector;
                    }
                    // The averaged normal becomes the third axis and two vectors derived from it
                    // become the first two, with the averaged center as the origin.
                    Vector3 normal3 = normalPlaneSum.Normal();
                    Vector3 normal4 = normalPlaneSum.Cross(normal3);
                    Matrix4 m4 = new Matrix4(normal3, normal4, normalPlaneSum, ptPlaneSum);
                    Part p = GeometryHelper.CreatePartFromFaces(faces.ToArray());
                    BoundingBox bb = p.GetBoundingBox(true);
                    double height = Math.Abs(bb.max.z - bb.min.z);
                    m4.TranslateLocal(0, 0, height);
                    // A NaN frame falls back to the identity, and the result is stored relative to
                    // the work object frame.
                    if (m4.IsNaN)
                    {
                        m4 = Matrix4.Identity;
                    }
                    _localBoundary.PlaneMatrix = Matrix4.RelativeMatrix(_wobj.ObjectFrame.GlobalMatrix, m4);
                }
            }
            _ReCalculateBoundary(null, null);
        }

        /// <summary>
        /// Also handles the boundary editor's ClickOK. With no faces the list stays empty. With an
        /// invalid boundary the list shows every face of the bodies made from the area. With a
        /// valid boundary each body is cut by the extruded boundary body, keeping the outside when
        /// DesiredSide is false and the intersection when it is true. The pieces' faces are then
        /// listed.
        /// </summary>
        private void _ReCalculateBoundary(object sender, EventArgs e)
        {
            m_lboxSelList.Items.Clear();
            if (_localBoundary == null || _localArea == null || _localArea.Faces == null || _localArea.Faces.Count < 1)
            {
                return;
            }
            if (_localBoundary == null || !_localBoundary.IsValidBoundary())
            {
                m_lboxSelList.Items.Clear();
                Part p = GeometryHelper.CreatePartFromFaces(_localArea.Faces.ToArray());
                for (int i = 0; i < p.Bodies.Count; i++)
                {
                    Body b = p.Bodies[i];
                    // Names come from the area face at the same index as the body, so this needs
                    // the part to have no more bodies than the area has faces.
                    b.Name = _localArea.Faces[i].ToString() + " - " + _localArea.Faces[i].GetHashCode().ToString();
                    m_lboxSelList.Items.AddRange(b.Faces.ToArray());
                }
                return;
            }
            List<Face> boundaryFaces = new List<Face>();
            // If no extruded body is returned, boundaryFaces stays empty and so does the list.
            Body boundary = _localBoundary.GetBoundaryExtrudeBody(_wobj.ObjectFrame.GlobalMatrix, _localArea.Faces.ToArray());
            if (boundary != null)
            {
                boundaryFaces.Clear();
                Part target = GeometryHelper.CreatePartFromFaces(_localArea.Faces.ToArray());
                for (int i = 0; i < target.Bodies.Count; i++)
                {
                    Body b = target.Bodies[i];
                    Body[] bset;
                    if (!_localBoundary.DesiredSide)
                        bset = b.Cut2(boundary);
                    else
                        bset = b.Intersect(boundary);
                    for (int j = 0; j < bset.Length; j++)
                    {
                        Body bb = bset[j];
                        // For example, the third piece cut from the second body gets the second
                        // face's text, its hash and the suffix " - 2".
                        bb.Name = _localArea.Faces[i].ToString() + " - " + _localArea.Faces[i].GetHashCode().ToString() + " - " + j.ToString();
                        boundaryFaces.AddRange(bb.Faces);
                    }
                }
            }
            boundaryFaces.ForEach(item => m_lboxSelList.Items.Add(item));
        }

        /// <summary>
        /// The editor receives _localBoundary itself, so its changes land in the working copy, and
        /// its OK triggers _ReCalculateBoundary.
        /// </summary>
        private void m_btnSpecifyBoundary_Click(object sender, EventArgs e)
        {
            _enterSubDialog();
            UCGeometryBoundary ctrl = new UCGeometryBoundary(_localBoundary, _localArea.Faces, _wobj);
            ctrl.ClickOK += new EventHandler(_ReCalculateBoundary);
            ctrl.DialogClosed += new EventHandler(_restoreDialog);
            ToolWindowManager.Add("BtnSpecifyBoundary", Robotics.Process.App.Resources.ProcessArea,ctrl, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _closeDialog = false;
            ToolWindowManager.Hide("BtnSpecifyArea");
        }

        /// <summary>
        /// On a real close it removes this window and clears the area highlight. On every hide it
        /// also clears the boundary highlight, disposes both previews and resets the part's
        /// opacity, which the selection handler set to 0.6.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            if (_closeDialog)
            {
                UIEnvironment.Windows.Remove(ToolWindowManager.SearchToolWindow("BtnSpecifyArea"));
                _localArea.Highlight = false;
            }
            _localBoundary.CutArea.Highlight = false;
            _bndPrev.Dispose();
            _areaPrev.Dispose();
            if (_localArea.Faces.Count > 0)
            {
                ((_localArea.Faces[0].Body.Parent as Part) as GraphicComponent).Opacity = 1.0;
            }
        }

        /// <summary>
        /// Resets the flag so that a later hide without a sub-dialog counts as a close.
        /// </summary>
        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            _closeDialog = true;
        }

        /// <summary>
        /// The faces still in the list, after any deletes, become the boundary's cut area. The
        /// working area and the boundary parameters are then copied into the caller's objects, and
        /// both events are raised before the hide, which, with _closeDialog true, removes the
        /// window.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            IEnumerable<Face> items = from f in m_lboxSelList.Items.Cast<Face>() select f;
            List<Face> ffs = new List<Face>();
            ffs.AddRange(items);
            _localBoundary.CutArea.BuildArea(ffs);

            _targetArea.BuildArea(_localArea.Faces);
            _targetBoundary.CopyParam(_localBoundary);
            if (ClickOK != null)
            {
                ClickOK(this, EventArgs.Empty);
            }
            if (DialogClosed != null)
                DialogClosed(this, EventArgs.Empty);
            ToolWindowManager.Hide("BtnSpecifyArea");
        }

        /// <summary>
        /// Raises only DialogClosed and copies nothing back.
        /// </summary>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            if (DialogClosed != null)
                DialogClosed(this, EventArgs.Empty);
            ToolWindowManager.Hide("BtnSpecifyArea");
        }

        /// <summary>
        /// Coral marks a preview as on and Lavender as off, and the graphics are refreshed so the
        /// highlight change shows.
        /// </summary>
        private void m_btnPreviewSurface_Click(object sender, EventArgs e)
        {

            _showCutArea = !_showCutArea;
            _localArea.Highlight = _showCutArea;
            m_btnPreviewSurface.BackColor = _showCutArea ? Color.Coral : Color.Lavender;
            GraphicControl.ActiveGraphicControl.Refresh();
        }

        /// <summary>
        /// The old wire is always cleared first, and a new one is drawn only when the toggle turns
        /// on and the boundary is valid.
        /// </summary>
        private void m_btnPreviewBoundary_Click(object sender, EventArgs e)
        {
            _bndPrev.Clear();
            _showBoundary = !_showBoundary;
            m_btnPreviewBoundary.BackColor = _showBoundary ? Color.Coral : Color.Lavender;
            if (_showBoundary && _localBoundary.IsValidBoundary())
            {
                Wire wire = _localBoundary.GetBoundaryDriveCurve(_wobj.ObjectFrame.GlobalMatrix);
                
                if (wire != null)
                {
                    _bndPrev.DrawWirePreview(new Wire[] { wire }, Color.Red);
                }
            }
        }

        /// <summary>
        /// Redraws the selected faces in Coral and dims the part to 0.6 opacity so that they stand
        /// out. With no selection it only clears the old preview.
        /// </summary>
        private void m_lboxSelList_SelectedIndexChanged(object sender, EventArgs e)
        {
            _areaPrev.Clear();
            if (m_lboxSelList.Items.Count == 0 || m_lboxSelList.SelectedIndices.Count == 0)
            {
                return;
            }
            IEnumerable<Face> source = m_lboxSelList.SelectedItems.Cast<Face>();
            _areaPrev.DrawFacePreview(source.ToArray(), Color.Coral);
            if (_localArea.Faces.Count > 0)
            {
                ((_localArea.Faces[0].Body.Parent as Part) as GraphicComponent).Opacity = 0.6;
            }
            UIHelper.RefreshGraphicView();

            _updateUISensitivity();
        }

        /// <summary>
        /// The selection is copied to an array before removal because removing items changes
        /// SelectedItems. Only the list changes, and OK takes the list as the boundary's cut area.
        /// </summary>
        private void m_btnDelete_Click(object sender, EventArgs e)
        {
            if (m_lboxSelList.Items.Count == 0 || m_lboxSelList.SelectedIndices.Count == 0)
            {
                return;
            }
            IEnumerable<Face> source = m_lboxSelList.SelectedItems.Cast<Face>();
            Face[] selFaces = source.ToArray();
            for (int i = selFaces.Length - 1; i >= 0; i--)
            {
                Face face = selFaces[i];
                m_lboxSelList.Items.Remove(face);
            }
            // Re-running the selection handler clears the old preview and updates the state of
            // Delete.
            m_lboxSelList_SelectedIndexChanged(this, EventArgs.Empty);
        }
    }
}
