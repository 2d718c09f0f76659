/*
 * Edits one geometry group in a docked tool window. The group is either a clone of an existing
 * node's group or a new projection geometry under a work object, and all edits go to that working
 * copy in _localGeom. While editing, the copy keeps its Parent but is kept out of Parent.Children;
 * m_btnOK_Click either adds it to the tree or applies it to the original through an undoable
 * change. Each "specify" button clears the previews, docks a sub-window, sets _closeDialog to
 * false and hides "BtnCreateGeom". The sub-window's commit event writes into _localGeom, and its
 * DialogClosed event brings the main window and the previews back through _restoreDialog. The
 * preview buttons toggle flags that _clearPreview and _restorePreview read, and
 * UpdateUISensitivity re-lays out the controls after each change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

using DRAVEVIO.Robotics.Process.App;

using DRAVEVIO.Robotics.MachiningApplication;

using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.AppFx;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Create/Edit GeometryGroup
    /// </summary>
    public partial class UIGeometryGroup : UserControl, IToolWindowCtrl
    {
        private enum PreviewOption
        {
            None,
            SelectedCurve,
            SelectedSurface,
            ProjectionVector,
            PreviewPlanes,
            PreviweUVCurves,
            PreviewEdges,
            PreviewCustomizedCurve,
            Geometry,
        }

        /// <summary>
        /// Stays true until the constructor has set the work object DataSource and run Init, so
        /// m_comboWobj_SelectedIndexChanged ignores the selection changes those steps raise. Later
        /// calls to Init, from a type switch or an import, run with it false, so their SelectedItem
        /// assignment can re-parent the group and regenerate it.
        /// </summary>
        private bool _initializing = true;
        /// <summary>
        /// The values are cast to int and compared with m_comboGeomType.SelectedIndex, so their
        /// order must match the order of the strings added to the combo in the constructor.
        /// </summary>
        private enum GeometryType
        {
            ProjectionGeometry,
            IntersectionGeometry,
            UVCurve,
            EdgeCurve,
            CustomizedCurve,
            PointList,
        }

        /// <summary>
        /// Starts true and is only ever set to false, when the user declines the slow
        /// recommendation for a large process area in _commitSelectCutArea. From then on, type
        /// switches also skip _recommendParamFromCutArea for the rest of this control's life.
        /// </summary>
        private bool _recommendParam = true;
        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="node">Input current node.
        /// If [null], Create new GeometryGroup, else Edit GeometryGroup.</param>
        public UIGeometryGroup(NodeCAM node)
        {
            // Both casts give null for any other node type or for a null node. A geometry group
            // node means edit mode. A work object node means create under it. Anything else means
            // create under CAMSetup's last work object.
            NodeGeometryGroup gNode = node as NodeGeometryGroup;
            NodeWorkobject wNode = node as NodeWorkobject;
            if (gNode == null)
            {
                _localGeom = new ProjectionGeometry(wNode == null ? CAMSetup.Instance.GetLastWorkobject() as CAMGroup : wNode.Tag as CAMGroup);
            }
            else
            {
                // In edit mode the form works on a clone, so Cancel leaves the node's own group
                // untouched. The clone starts with no GeomCurves and gets a fresh geometry
                // container of its own.
                _localGeom = ((gNode.GetTag() as CAMObject).Clone()) as GeometryGroup;
                _localGeom.Entity.GeomCurves = null;
                _localGeom.CreateGeomContainer();
            }

            // Sets up the editing invariant: Parent is set, but the group is not in
            // Parent.Children. m_btnOK_Click adds it back only when a new group is created.
            if (_localGeom.Parent.Children.Contains(_localGeom))
                _localGeom.Parent.Children.Remove(_localGeom);
            // Null marks create mode. UpdateUISensitivity, _checkParameters and m_btnOK_Click
            // branch on this value.
            _targetGeomNode = gNode;

            InitializeComponent();

            // The index of each string is the matching GeometryType value. Init and
            // UpdateUISensitivity rely on this, so a new type needs an entry in both places at the
            // same position.
            m_comboGeomType.Items.AddRange(new object[] { "Projection Geometry", 
                "Intersection Geometry", "UV Curve", "Edge Curve", "Customized Curve", "Point List"});

            // Replaces the designer's literal captions with the application's resource strings.
            m_grpTemplate.Text = DRAVEVIO.Robotics.Process.App.Resources.Template;
            m_lblExportImport.Text = DRAVEVIO.Robotics.Process.App.Resources.ExportImportTemplate;
            m_grpBasicInfo.Text = DRAVEVIO.Robotics.Process.App.Resources.Basic;
            m_lblName.Text = DRAVEVIO.Robotics.Process.App.Resources.Name;
            m_lblWorkObject.Text = DRAVEVIO.Robotics.Process.App.Resources.WorkObject;
            m_grpSetting.Text = DRAVEVIO.Robotics.Process.App.Resources.Settings;
            m_lblType.Text = DRAVEVIO.Robotics.Process.App.Resources.Type;
            m_lblProcessArea.Text = DRAVEVIO.Robotics.Process.App.Resources.SpecifyProcessArea;
            m_lblCurve.Text = DRAVEVIO.Robotics.Process.App.Resources.SpecifyCurve;
            m_lblProjectVector.Text = DRAVEVIO.Robotics.Process.App.Resources.SpecifyProjectVector;
            m_grpTargetConfig.Text = DRAVEVIO.Robotics.Process.App.Resources.Target;
            m_lblTargetConfig.Text = DRAVEVIO.Robotics.Process.App.Resources.TargetConfiguration;
            m_btnPreview.Text = DRAVEVIO.Robotics.Process.App.Resources.Preview;
            m_btnOK.Text = DRAVEVIO.Robotics.Process.App.Resources.OK;
            m_btnCancel.Text = DRAVEVIO.Robotics.Process.App.Resources.Cancel;
            
            // Swaps the designer images for images looked up by key in ResManager. All seven
            // preview buttons share one image.
            m_btnSelectFace.Image = ResManager.GetImage("process_area");
            m_btnSelectVector.Image = ResManager.GetImage("_24_Specify_Project_Vector_button_28_28");
            m_btnSelectCurves.Image = ResManager.GetImage("_23_Specify_Project_Curve_button_28_28");
            m_btnSpecifyPlane.Image = ResManager.GetImage("_27_Specify_Cutting_plane_button_28_28");
            m_specifyUV.Image = ResManager.GetImage("_28_Specify_UV_parameter_button_28_28");
            m_btnSpecifyEdge.Image = ResManager.GetImage("_29_Specify_Edge_button_28_28");
            m_btnCusCurve.Image = ResManager.GetImage("_26_Specify_Customized_point_button_28_28");
            m_btnPreviewCurve.Image = ResManager.GetImage("Preview button_28×28");
            m_btnPreviewCus.Image = ResManager.GetImage("Preview button_28×28");
            m_btnPreviewEdge.Image = ResManager.GetImage("Preview button_28×28");
            m_btnPreviewPlane.Image = ResManager.GetImage("Preview button_28×28");
            m_btnPreviewSurface.Image = ResManager.GetImage("Preview button_28×28");
            m_previewUV.Image = ResManager.GetImage("Preview button_28×28");
            m_btnPreviewVector.Image = ResManager.GetImage("Preview button_28×28");
            m_btnImport.Image = ResManager.GetImage("_21_Template_Import_button_28_28");
            m_btnExport.Image = ResManager.GetImage("_20_Template_Export_button_28_28");

            m_grpTargetConfig.Collapsed = true;
            m_comboWobj.Items.Clear();
            // Lists only the work objects that accept the current _localGeom. It is built once
            // here, with the initial type, and is not rebuilt when the geometry type changes
            // later.
            m_comboWobj.DataSource = _getWorkobject();

            m_grpBasicInfo.Collapsed = false;
            m_grpTemplate.Collapsed = true;

            // Setting SelectedIndex inside Init raises m_comboGeomType_SelectedIndexChanged. The
            // type already matches at that point, so the handler only clears and restores
            // previews.
            Init();

            _initializing = false;

            // The ribbon and tree stay disabled while this form is open. AfterHideToolWindow turns
            // them back on only on a final close, when _closeDialog is true.
            UIHelper.EnableRibbonAndTree(false);
        }

        /// <summary>
        /// Syncs the controls from _localGeom. It picks the combo index that matches the runtime
        /// type; if no type matches, the index is left as it was. It then selects the parent work
        /// object, fills the name, and turns every preview toggle off.
        /// </summary>
        private void Init()
        {
            if (_localGeom is ProjectionGeometry)
            {
                m_comboGeomType.SelectedIndex = (int)GeometryType.ProjectionGeometry;
            }
            else if (_localGeom is IntersectionGeometry)
            {
                m_comboGeomType.SelectedIndex = (int)GeometryType.IntersectionGeometry;
            }
            else if (_localGeom is UVCurveGeometry)
            {
                m_comboGeomType.SelectedIndex = (int)GeometryType.UVCurve;
            }
            else if (_localGeom is EdgeGeometry)
            {
                m_comboGeomType.SelectedIndex = (int)GeometryType.EdgeCurve;
            }
            else if (_localGeom is CustomizedGeometry)
            {
                m_comboGeomType.SelectedIndex = (int)GeometryType.CustomizedCurve;
            }
            else if (_localGeom is PointGeometry)
            {
                m_comboGeomType.SelectedIndex = (int)GeometryType.PointList;
            }

            // Outside construction this assignment can fire m_comboWobj_SelectedIndexChanged,
            // which sets Parent again and may regenerate the group.
            m_comboWobj.SelectedItem = _localGeom.Parent;
            m_name.Text = _localGeom.Name;

            // Turns the toggles off before the layout pass, so every preview button starts
            // unpressed after a sync.
            _resetPreview();
            UpdateUISensitivity();
        }

        /// <summary>
        /// Resets the preview flags and the button colors only: Lavender means off and Coral means
        /// on. The drawn graphics are removed separately by _clearPreview.
        /// </summary>
        private void _resetPreview()
        {
            _showCutArea = false;
            _showProCurPrev = false;
            _showProVecPrev = false;
            _showCutPlanePrev = false;
            _showUVParamPrev = false;
            _showEdgePrev = false;
            _showCusPrev = false;

            m_btnPreviewSurface.BackColor = Color.Lavender;
            m_btnPreviewPlane.BackColor = Color.Lavender;
            m_btnPreviewEdge.BackColor = Color.Lavender;
            m_btnPreviewCurve.BackColor = Color.Lavender;
            m_btnPreviewVector.BackColor = Color.Lavender;
            m_btnPreviewCus.BackColor = Color.Lavender;
            m_previewUV.BackColor = Color.Lavender;
        }

        /// <summary>
        /// Shows the specify/preview button pair for the selected type and enables each preview
        /// button only when there is data to draw. It then resizes m_grpSetting to end 6 pixels
        /// below its last visible row and stacks the groups top to bottom with 3-pixel gaps. It is
        /// also the handler for every collapse change, because collapsing changes group heights.
        /// </summary>
        private void UpdateUISensitivity()
        {
            if (_localGeom.GetCutArea().Count == 0)
            {
                m_btnPreviewSurface.Enabled = false;
            }
            else
            {
                m_btnPreviewSurface.Enabled = true;
            }
            // The type can be switched, and a template imported, only while creating. An edited
            // group keeps its type.
            m_comboGeomType.Enabled = _targetGeomNode == null;
            m_btnImport.Enabled = _targetGeomNode == null;
            
            // All specify buttons sit at (162, 89) and all preview buttons at (200, 89). Only
            // visibility tells them apart, so each branch must leave exactly one pair visible.
            if (m_comboGeomType.SelectedIndex == (int)GeometryType.ProjectionGeometry)
            {
                ProjectionGeometry geom = _localGeom as ProjectionGeometry;

                // The curve preview needs at least one projection driver curve. An empty array
                // disables the button.
                m_btnPreviewCurve.Enabled = geom.GetProjectDriverCurve().Length > 0 ? true : false;
                m_lblCurve.Text = DRAVEVIO.Robotics.Process.App.Resources.SpecifyProjectCurve;

                // With designer values this gives 127 + 32 + 6 = 165 pixels, which is tall enough
                // for the extra vector row at Y 127.
                m_grpSetting.Size = new System.Drawing.Size(m_grpSetting.Size.Width,
                    m_btnSelectVector.Location.Y + m_btnSelectVector.Size.Height + 6);

                m_btnSelectCurves.Visible = true;
                m_btnPreviewCurve.Visible = true;

                m_btnSpecifyPlane.Visible = false;
                m_btnPreviewPlane.Visible = false;

                m_specifyUV.Visible = false;
                m_previewUV.Visible = false;

                m_btnSpecifyEdge.Visible = false;
                m_btnPreviewEdge.Visible = false;

                m_btnSelectVector.Visible = true;
                m_btnPreviewVector.Visible = true;
                m_lblProjectVector.Visible = true;

                m_btnPreviewCus.Visible = false;
                m_btnCusCurve.Visible = false;
            }
            else if (m_comboGeomType.SelectedIndex == (int)GeometryType.IntersectionGeometry)
            {
                IntersectionGeometry geom = _localGeom as IntersectionGeometry;
                // Zero planes leaves nothing to draw, so the plane preview is disabled until a
                // repeat count is set.
                m_btnPreviewPlane.Enabled = geom.PlaneRepeat == 0 ? false : true;
                m_lblCurve.Text = DRAVEVIO.Robotics.Process.App.Resources.SpecifyCuttingPlane;

                // The other types have no vector row, so the group ends below the row at Y 89: 89
                // + 32 + 6 = 127 pixels.
                m_grpSetting.Size = new System.Drawing.Size(m_grpSetting.Size.Width,
                    m_btnCusCurve.Location.Y + m_btnCusCurve.Size.Height + 6);

                m_btnSelectCurves.Visible = false;
                m_btnPreviewCurve.Visible = false;

                m_btnSpecifyPlane.Visible = true;
                m_btnPreviewPlane.Visible = true;

                m_specifyUV.Visible = false;
                m_previewUV.Visible = false;

                m_btnSpecifyEdge.Visible = false;
                m_btnPreviewEdge.Visible = false;

                m_btnSelectVector.Visible = false;
                m_btnPreviewVector.Visible = false;
                m_lblProjectVector.Visible = false;

                m_btnPreviewCus.Visible = false;
                m_btnCusCurve.Visible = false;
            }
            else if (m_comboGeomType.SelectedIndex == (int)GeometryType.UVCurve)
            {
                m_grpSetting.Size = new System.Drawing.Size(m_grpSetting.Size.Width,
                    m_btnCusCurve.Location.Y + m_btnCusCurve.Size.Height + 6);

                // The UV preview needs at least one body in the entity. A null Bodies array and an
                // empty one both disable it.
                m_previewUV.Enabled = (_localGeom.Entity.Bodies != null) && (_localGeom.Entity.Bodies.Length > 0);

                m_lblCurve.Text = DRAVEVIO.Robotics.Process.App.Resources.SpecifyUVParameter;

                m_btnSelectCurves.Visible = false;
                m_btnPreviewCurve.Visible = false;

                m_btnSpecifyPlane.Visible = false;
                m_btnPreviewPlane.Visible = false;

                m_specifyUV.Visible = true;
                m_previewUV.Visible = true;

                m_btnSpecifyEdge.Visible = false;
                m_btnPreviewEdge.Visible = false;

                m_btnSelectVector.Visible = false;
                m_btnPreviewVector.Visible = false;
                m_lblProjectVector.Visible = false;

                m_btnPreviewCus.Visible = false;
                m_btnCusCurve.Visible = false;
            }
            else if (m_comboGeomType.SelectedIndex == (int)GeometryType.EdgeCurve)
            {
                EdgeGeometry geom = _localGeom as EdgeGeometry;
                // Enabled only when at least one edge has been chained into SelectedEdges.
                m_btnPreviewEdge.Enabled = geom.SelectedEdges.Edges.Length > 0 ? true : false;

                m_grpSetting.Size = new System.Drawing.Size(m_grpSetting.Size.Width,
                    m_btnCusCurve.Location.Y + m_btnCusCurve.Size.Height + 6);

                m_lblCurve.Text = DRAVEVIO.Robotics.Process.App.Resources.SpecifyEdge;

                m_btnSelectCurves.Visible = false;
                m_btnPreviewCurve.Visible = false;

                m_btnSpecifyPlane.Visible = false;
                m_btnPreviewPlane.Visible = false;

                m_specifyUV.Visible = false;
                m_previewUV.Visible = false;

                m_btnSpecifyEdge.Visible = true;
                m_btnPreviewEdge.Visible = true;

                m_btnSelectVector.Visible = false;
                m_btnPreviewVector.Visible = false;
                m_lblProjectVector.Visible = false;

                m_btnPreviewCus.Visible = false;
                m_btnCusCurve.Visible = false;
            }
            else if (m_comboGeomType.SelectedIndex == (int)GeometryType.CustomizedCurve)
            {
                m_grpSetting.Size = new System.Drawing.Size(m_grpSetting.Size.Width,
                    m_btnCusCurve.Location.Y + m_btnCusCurve.Size.Height + 6);

                m_lblCurve.Text = DRAVEVIO.Robotics.Process.App.Resources.CustomizedCurve;

                m_btnSelectCurves.Visible = false;
                m_btnPreviewCurve.Visible = false;

                m_btnSpecifyPlane.Visible = false;
                m_btnPreviewPlane.Visible = false;

                m_specifyUV.Visible = false;
                m_previewUV.Visible = false;

                m_btnSpecifyEdge.Visible = false;
                m_btnPreviewEdge.Visible = false;

                m_btnSelectVector.Visible = false;
                m_btnPreviewVector.Visible = false;
                m_lblProjectVector.Visible = false;

                m_btnPreviewCus.Visible = true;
                m_btnCusCurve.Visible = true;
            }
            else if (m_comboGeomType.SelectedIndex == (int)GeometryType.PointList)
            {
                // Only the height changes for a point list: 21 + 21 + 6 = 48 pixels, just below
                // the type combo. The buttons keep the Visible values from the previous type.
                m_grpSetting.Size = new System.Drawing.Size(m_grpSetting.Size.Width,
                    m_comboGeomType.Location.Y + m_comboGeomType.Size.Height + 6);
            }
            // Stacking example with designer sizes: Template is at Y 0 with height 54, so Basic
            // goes to 57. Basic has height 92, so Settings goes to 152. A collapsed group
            // contributes its smaller height instead.
            m_grpBasicInfo.Location = new System.Drawing.Point(m_grpBasicInfo.Location.X, m_grpTemplate.Location.Y + m_grpTemplate.Size.Height + 3);
            m_grpSetting.Location = new System.Drawing.Point(m_grpSetting.Location.X, m_grpBasicInfo.Location.Y + m_grpBasicInfo.Size.Height + 3);
            m_grpTargetConfig.Location = new System.Drawing.Point(m_grpTargetConfig.Location.X, m_grpSetting.Location.Y + m_grpSetting.Size.Height + 3);

            // Preview, OK and Cancel share one row, placed 6 pixels below the Target group.
            m_btnPreview.Location = new System.Drawing.Point(m_btnPreview.Location.X, m_grpTargetConfig.Location.Y + m_grpTargetConfig.Size.Height + 6);
            m_btnOK.Location = new System.Drawing.Point(m_btnOK.Location.X, m_grpTargetConfig.Location.Y + m_grpTargetConfig.Size.Height + 6);
            m_btnCancel.Location = new System.Drawing.Point(m_btnCancel.Location.X, m_grpTargetConfig.Location.Y + m_grpTargetConfig.Size.Height + 6);
        }

        /// <summary>
        /// The working copy that every handler reads and writes. It is replaced by a new object on
        /// a type switch and on a template import.
        /// </summary>
        private GeometryGroup _localGeom;
        private NodeGeometryGroup _targetGeomNode;
        /// <summary>
        /// Draws the generated feature curves. The objects below draw the cut area and the
        /// individual toggle previews. All of them are disposed in AfterHideToolWindow.
        /// </summary>
        private GeometryPreview _preview = new GeometryPreview();
        private GeometryPreview _cutAreaPrev = new GeometryPreview();
        private GeometryElementPreview _proCurPrev = new GeometryElementPreview();
        private GeometryElementPreview _proVecPrev = new GeometryElementPreview();
        private GeometryElementPreview _cutPlanePrev = new GeometryElementPreview();
        private GeometryElementPreview _uvParamPrev = new GeometryElementPreview();
        private GeometryElementPreview _edgePrev = new GeometryElementPreview();
        private GeometryElementPreview _cusPrev = new GeometryElementPreview();

        /// <summary>
        /// Keeps the non-null children of the geometry root that accept _localGeom. If none do, it
        /// returns an empty array.
        /// </summary>
        private CAMObject[] _getWorkobject()
        {
            List<CAMObject> wobjArray = new List<CAMObject>();
            foreach (CAMObject obj in CAMSetup.Instance.GeomRoot.Children)
            {
                if ((obj != null) && obj.CanAccept(_localGeom))
                {
                    wobjArray.Add(obj);
                }
            }
            return wobjArray.ToArray();
        }


        private bool _showCutArea;
        /// <summary>
        /// Edge and customized geometries pick faces with a GeometryPicker seeded from the initial
        /// cut area. The other types use the process area control built from Area, Boundary and
        /// WorkObj. The _commitSelectCutArea overload for each ClickOK is chosen by that event's
        /// delegate signature.
        /// </summary>
        private void m_btnSelectFace_Click(object sender, EventArgs e)
        {
            _enterSubDialog();

            if (!(_localGeom is EdgeGeometry) && !(_localGeom is CustomizedGeometry))
            {
                UCSpecifyProcessArea ucSurface = new UCSpecifyProcessArea(
                    _localGeom.Area, _localGeom.Boundary, _localGeom.WorkObj);
                ucSurface.ClickOK += _commitSelectCutArea;
                ucSurface.DialogClosed += _restoreDialog;
                ToolWindowManager.Add("BtnSpecifyArea", DRAVEVIO.Robotics.Process.App.Resources.ProcessArea, ucSurface,
                    DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            }
            else
            {
                GeometryPicker picker = new GeometryPicker(_localGeom.GetInitialCutArea());
                picker.ClickOK += _commitSelectCutArea;
                picker.DialogClosed += _restoreDialog;

                ToolWindowManager.Add("BtnSpecifyFace", DRAVEVIO.Robotics.Process.App.Resources.ProcessArea, picker,
                    DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            }
            // Must be cleared before the Hide call. Otherwise AfterHideToolWindow would treat
            // hiding the main window as a final close and dispose the previews.
            _closeDialog = false;
            ToolWindowManager.Hide("BtnCreateGeom");
        }


        /// <summary>
        /// Rebuilds the area from the picked faces and then runs the shared commit path. The
        /// updateGeom argument is not used.
        /// </summary>
        private void _commitSelectCutArea(List<Face> faces, bool updateGeom)
        {
            _localGeom.Area.BuildArea(faces);
            _commitSelectCutArea(null, null);
        }

        /// <summary>
        /// Refreshes the cut area body. Unless the user declines for a large area, it recommends
        /// parameters when the group is not Customized, then optionally regenerates and re-lays out
        /// the form.
        /// </summary>
        private void _commitSelectCutArea(object sender, EventArgs e)
        {
            if (_localGeom == null)
                return;

            _localGeom.UpdateCutAreaBody();

            // With 21 selected faces the user is asked, and with exactly 20 they are not. Only a
            // "No" answer changes anything: it turns recommendation off for the rest of the
            // session.
            int thresh = 20;
            if (_localGeom.GetCutArea().Count > thresh)
            {
                string msg = string.Format("More than {0} faces are selected. "
                    + "It will take a long time to calculate the recommended parameters, Do recommend or not?", thresh);
                DialogResult ret = MessageBox.Show(msg, MainClass.App.DisplayName, MessageBoxButtons.YesNo);
                if (ret ==DialogResult.No)
                {
                    _recommendParam =false;
                }
            }

            // Every specify commit sets Customized. Once the user has edited curves, planes, edges
            // or UV values, choosing a new area does not overwrite them.
            if (!_localGeom.Customized && _recommendParam) 
            {
                _recommendParamFromCutArea();
            }

            // refresh preview
            if (CAMSetup.Instance.Preferences.AutoGenerateGeom)
            {
                _generate();
            }

            UpdateUISensitivity();
        }

        /// <summary>
        /// Derives default parameters for the current type from the cut area. It returns early when
        /// the area is empty and does nothing for types without a branch.
        /// </summary>
        private void _recommendParamFromCutArea()
        {
            List<Face> faceArray = _localGeom.GetCutArea();
            if (faceArray.Count == 0)
                return;

            if (_localGeom is IntersectionGeometry)
            {
                IntersectionGeometry geom = _localGeom as IntersectionGeometry;
                Matrix4 mtx = Matrix4.Identity;
                double interval = 0;
                int planeCount = 0;
                // The helper fills the frame, plane spacing and plane count through ref. The
                // identity, zero and zero values are only starting values.
                IntersectSurfaceByPlane.RecommendPlanesForArea(faceArray, ref mtx, ref interval, ref planeCount);

                geom.Type = PlaneCreationType.UserDefined;
                geom.FrameInGlobal = mtx;
                geom.PlaneInterval = interval;
                geom.PlaneRepeat = planeCount;
            }
            else if (_localGeom is ProjectionGeometry)
            {
                ProjectionGeometry geom = _localGeom as ProjectionGeometry;
                // The recommended vector is converted with the work object's global matrix as the
                // second frame. The preview code uses the same call with the two frames swapped to
                // bring it back to global for drawing.
                geom.ProjectVector = ProjectAlongVector.RecommendProjectionVector(faceArray).TransformVector(Matrix4.Identity, geom.WorkObj.ObjectFrame.GlobalMatrix);

                double height;
                Matrix4 mtx;
                // Fills a default frame and a line length. The interval is fixed at 0.03 and the
                // line count covers the height. For example, a height of 0.1 gives 0.1 / 0.03 =
                // 3.33, truncated to 3, plus 1, which is 4 lines.
                geom.GetDefaultMatrix(out mtx, out height);
                geom.FrameInWobj = mtx;
                geom.AngleFromX = 0;
                geom.LineLength = height;
                geom.Interval = 0.03;
                geom.Repeat = (int)(height / geom.Interval) + 1;
            }
            else if (_localGeom is UVCurveGeometry)
            {
            }
            else if (_localGeom is EdgeGeometry)
            {
                EdgeGeometry geom = _localGeom as EdgeGeometry;
                // Chains the boundary edges of the cut area faces as the default edge selection.
                geom.SelectedEdges.BuildChain(FromEdge.GetBoundary(geom.GetCutArea().ToArray()));
            }
        }


        private bool _showProCurPrev;
        /// <summary>
        /// Returns before clearing previews when the group is not a projection geometry. The button
        /// is only visible for that type anyway.
        /// </summary>
        private void m_btnSelectCurves_Click(object sender, EventArgs e)
        {
            ProjectionGeometry geometry = _localGeom as ProjectionGeometry;
            if (geometry == null)
            {
                return;
            }

            _enterSubDialog();

            UCProjectCurve ucCurve = new UCProjectCurve(geometry);
            ucCurve.ClickOK += _commitSpecifyCurves;
            ucCurve.DialogClosed += _restoreDialog;
            ToolWindowManager.Add("BtnSpecifyCurves", DRAVEVIO.Robotics.Process.App.Resources.SpecifyProjectCurve, ucCurve,
                DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _closeDialog = false;
            ToolWindowManager.Hide("BtnCreateGeom");
        }

        /// <summary>
        /// Marks the group as customized, so later cut-area commits skip
        /// _recommendParamFromCutArea.
        /// </summary>
        private void _commitSpecifyCurves(object sender, EventArgs e)
        {
            _localGeom.Customized = true;
            if (CAMSetup.Instance.Preferences.AutoGenerateGeom)
            {
                _generate();
            }

            UpdateUISensitivity();
        }

        /// <summary>
        /// Only DialogClosed is subscribed here. When the picker closes, the main window and the
        /// previews return through _restoreDialog.
        /// </summary>
        private void m_btnSelectVector_Click(object sender, EventArgs e)
        {
            _enterSubDialog();

            UCVectorPicker ucVector = new UCVectorPicker(_localGeom as ProjectionGeometry);
            ucVector.DialogClosed += _restoreDialog;
            ToolWindowManager.Add("BtnSelectVector", "Select Vector", ucVector,
                DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _closeDialog = false;
            ToolWindowManager.Hide("BtnCreateGeom");
        }

        private void _commitVector(Matrix4 mtx)
        {
            _localGeom.Customized = true;
            _localGeom.FrameInGlobal = mtx;
            if (CAMSetup.Instance.Preferences.AutoGenerateGeom)
            {
                _generate();
            }

            UpdateUISensitivity();
        }

        /// <summary>
        /// Removes every drawn preview, un-highlights the cut area and restores full opacity on the
        /// part. The _show flags are left as they are, so _restorePreview can redraw the same set
        /// later.
        /// </summary>
        private void _clearPreview()
        {
            _localGeom.Boundary.CutArea.Highlight = false;
            _proCurPrev.Clear();
            _proVecPrev.Clear();
            _cutPlanePrev.Clear();
            _uvParamPrev.Clear();
            _edgePrev.Clear();
            _cusPrev.Clear();

            _cutAreaPrev.Clear();
            _preview.Clear();

            List<Face> faceArray = _localGeom.GetInitialCutArea();
            // Opacity is reset on the part that owns the first face's body.
            // m_btnPreviewSurface_Click lowers that part to 0.6.
            if (faceArray.Count > 0)
                (faceArray[0].Body.Parent as Part).Opacity = 1;
             GraphicControl.ActiveGraphicControl.Refresh();
            
        }

        /// <summary>
        /// Redraws only the previews whose flag is on and whose type matches _localGeom. It runs
        /// when a sub-window closes and at the end of every type change.
        /// </summary>
        private void _restorePreview()
        {
            if (_showCutArea)
            {
                _cutAreaPrev.DrawFacePreview(_localGeom.GetCutArea().ToArray(), Color.Orange);
            }

            if (_localGeom is ProjectionGeometry)
            {
                if (_showProCurPrev)
                {
                    _proCurPrev.DrawWirePreview((_localGeom as ProjectionGeometry).GetProjectDriverCurve(), Color.Red);
                }
            }

            if (_localGeom is ProjectionGeometry && _showProVecPrev)
            {
                ProjectionGeometry geom = _localGeom as ProjectionGeometry;
                Vector3 vector = geom.ProjectVector;
                // The arrow starts at the frame origin and ends one sixth of the vector away,
                // converted to global. For example, a vector of (0, 0, -0.6) with an identity work
                // object frame ends 0.1 below the origin.
                _proVecPrev.DrawArrow(_localGeom.FrameInGlobal.Translation, _localGeom.FrameInGlobal.Translation + vector.TransformVector(_localGeom.WorkObj.ObjectFrame.GlobalMatrix, Matrix4.Identity) / 6, 2.5, 0.03, Color.Blue);
            }

            if (_localGeom is IntersectionGeometry && _showCutPlanePrev)
            {
                IntersectionGeometry geom = _localGeom as IntersectionGeometry;
                _cutPlanePrev.DrawCuttingPlanes(geom.FrameInGlobal, geom.Type, geom.PlaneInterval, geom.AngleFromX, geom.PlaneRepeat, 0.5);
            }

            if (_localGeom is UVCurveGeometry)
            {
                if (_showUVParamPrev)
                {
                    _uvParamPrev.DrawWirePreview(_localGeom.GetWires(), Color.Red);
                }
            }

            if (_localGeom is EdgeGeometry && _showEdgePrev)
            {
                EdgeGeometry geom = _localGeom as EdgeGeometry;
                _edgePrev.DrawEdgePreview(geom.SelectedEdges.Edges, Color.Red);
            }

            if (_localGeom is CustomizedGeometry && _showCusPrev)
            {
                _cusPrev.DrawWirePreview(_localGeom.GetWires(), Color.Red);
            }
        }

        /// <summary>
        /// Called first by every specify handler, so the scene is free of this form's previews
        /// while a sub-window is open.
        /// </summary>
        private void _enterSubDialog()
        {
            _clearPreview();
        }

        /// <summary>
        /// The DialogClosed handler for all sub-windows. It shows the main window again and redraws
        /// the previews that were toggled on before the sub-window opened.
        /// </summary>
        private void _restoreDialog(object sender, EventArgs e)
        {
            ToolWindowManager.Show("BtnCreateGeom", true);

            _restorePreview();
        }

        /// <summary>
        /// Returns the error code from GenerateGeometry; m_btnPreview_Click treats 0 as success.
        /// The feature curves are redrawn and the layout refreshed whatever the code is.
        /// </summary>
        private int _generate()
        {
            int res = 0;
            res = _localGeom.GenerateGeometry();

            _preview.Clear();
            _preview.DrawFeatureCurves(_localGeom);

            UpdateUISensitivity();
            return res;
        }

        /// <summary>
        /// Each preview toggle clears its drawing first, so a second click leaves nothing drawn. It
        /// flips the flag, recolors the button, and draws only when the flag is now on.
        /// </summary>
        private void m_btnPreviewCurve_Click(object sender, EventArgs e)
        {
            _proCurPrev.Clear();

            _showProCurPrev = !_showProCurPrev;
            m_btnPreviewCurve.BackColor = _showProCurPrev ? Color.Coral : Color.Lavender;

            if (_showProCurPrev)
            {
                _proCurPrev.DrawWirePreview((_localGeom as ProjectionGeometry).GetProjectDriverCurve(), Color.Red);
            }
        }

        /// <summary>
        /// Resets the part to full opacity first. When the toggle turns on, the cut faces are drawn
        /// in orange and the part is made 0.6 opaque so the faces show through.
        /// </summary>
        private void m_btnPreviewSurface_Click(object sender, EventArgs e)
        {
            _cutAreaPrev.Clear();

            List<Face> faceArray = _localGeom.GetInitialCutArea();
            if (faceArray.Count > 0)
                (faceArray[0].Body.Parent as Part).Opacity = 1;

            _showCutArea = !_showCutArea;
            m_btnPreviewSurface.BackColor = _showCutArea ? Color.Coral : Color.Lavender;

            if (_showCutArea)
            {
                _cutAreaPrev.DrawFacePreview(_localGeom.GetCutArea().ToArray(), Color.Orange);
                (faceArray[0].Body.Parent as Part).Opacity = 0.6;
            }
            GraphicControl.ActiveGraphicControl.Refresh();
        }

        private bool _showProVecPrev;
        private void m_btnPreviewVector_Click(object sender, EventArgs e)
        {
            _proVecPrev.Clear();

            _showProVecPrev = !_showProVecPrev;
            m_btnPreviewVector.BackColor = _showProVecPrev ? Color.Coral : Color.Lavender;

            if (_showProVecPrev)
            {
                ProjectionGeometry geom = _localGeom as ProjectionGeometry;
                if (geom == null)
                {
                    return;
                }
                Vector3 vector = geom.ProjectVector;
                _proVecPrev.DrawArrow(_localGeom.FrameInGlobal.Translation, _localGeom.FrameInGlobal.Translation + vector.TransformVector(_localGeom.WorkObj.ObjectFrame.GlobalMatrix, Matrix4.Identity) / 6, 2.5, 0.03, Color.Blue);
            }
        }

        /// <summary>
        /// When the chosen type differs from _localGeom, builds a new group of that type under the
        /// same parent and copies the old parameters. It keeps the out-of-children invariant, may
        /// recommend parameters, and re-syncs the form through Init. Init resets every toggle, so
        /// the final _restorePreview redraws nothing after a real switch. A selection that matches
        /// the current type only clears and redraws the previews.
        /// </summary>
        private void m_comboGeomType_SelectedIndexChanged(object sender, EventArgs e)
        {
            _clearPreview();

            if (m_comboGeomType.SelectedIndex == (int)GeometryType.ProjectionGeometry)
            {
                if (!(_localGeom is ProjectionGeometry))
                {
                    CAMGroup parent = _localGeom.Parent;
                    // The old group is detached by clearing its Parent before the replacement is
                    // built. The local parent reference keeps the work object.
                    _localGeom.Parent = null;
                    GeometryGroup oldGeom = _localGeom;
                    _localGeom = new ProjectionGeometry(parent);
                    _localGeom.CopyParam(oldGeom);

                    _localGeom.Parent = parent;
                    // The parent reference is kept while the group is taken out of
                    // parent.Children, matching the state the constructor sets up. The other five
                    // branches repeat these steps for their own types.
                    parent.Children.Remove(_localGeom);

                    if (_recommendParam)
                    {
                        _recommendParamFromCutArea();
                    }

                    Init();
                }
            }
            else if (m_comboGeomType.SelectedIndex == (int)GeometryType.IntersectionGeometry)
            {
                if (!(_localGeom is IntersectionGeometry))
                {
                    CAMGroup parent = _localGeom.Parent;
                    _localGeom.Parent = null;
                    GeometryGroup oldGeom = _localGeom;
                    _localGeom = new IntersectionGeometry(parent);
                    _localGeom.CopyParam(oldGeom);

                    _localGeom.Parent = parent;
                    parent.Children.Remove(_localGeom);

                    // recommend intersection geometry parameters
                    if (_recommendParam)
                    {
                        _recommendParamFromCutArea();
                    }

                    Init();
                }
            }
            else if (m_comboGeomType.SelectedIndex == (int)GeometryType.UVCurve)
            {
                if (!(_localGeom is UVCurveGeometry))
                {
                    CAMGroup parent = _localGeom.Parent;
                    _localGeom.Parent = null;
                    GeometryGroup oldGeom = _localGeom;
                    _localGeom = new UVCurveGeometry(parent);
                    _localGeom.CopyParam(oldGeom);

                    _localGeom.Parent = parent;
                    parent.Children.Remove(_localGeom);

                    if (_recommendParam)
                    {
                        _recommendParamFromCutArea();
                    }

                    Init();
                }
            }
            else if (m_comboGeomType.SelectedIndex == (int)GeometryType.EdgeCurve)
            {
                if (!(_localGeom is EdgeGeometry))
                {
                    CAMGroup parent = _localGeom.Parent;
                    _localGeom.Parent = null;
                    GeometryGroup oldGeom = _localGeom;
                    _localGeom = new EdgeGeometry(parent);
                    _localGeom.CopyParam(oldGeom);

                    _localGeom.Parent = parent;
                    parent.Children.Remove(_localGeom);

                    if (_recommendParam)
                    {
                        _recommendParamFromCutArea();
                    }

                    Init();
                }
            }
            else if (m_comboGeomType.SelectedIndex == (int)GeometryType.CustomizedCurve)
            {
                if (!(_localGeom is CustomizedGeometry))
                {
                    CAMGroup parent = _localGeom.Parent;
                    _localGeom.Parent = null;
                    GeometryGroup oldGeom = _localGeom;
                    _localGeom = new CustomizedGeometry(parent);
                    _localGeom.CopyParam(oldGeom);

                    _localGeom.Parent = parent;
                    parent.Children.Remove(_localGeom);

                    if (_recommendParam)
                    {
                        _recommendParamFromCutArea();
                    }

                    Init();
                }
            }
            else if (m_comboGeomType.SelectedIndex == (int)GeometryType.PointList)
            {
                if (!(_localGeom is PointGeometry))
                {
                    CAMGroup parent = _localGeom.Parent;
                    _localGeom.Parent = null;
                    GeometryGroup oldGeom = _localGeom;
                    _localGeom = new PointGeometry(parent);
                    _localGeom.CopyParam(oldGeom);

                    _localGeom.Parent = parent;
                    parent.Children.Remove(_localGeom);

                    if (_recommendParam)
                    {
                        _recommendParamFromCutArea();
                    }

                    Init();
                }
            }

            _restorePreview();
        }

        private void m_comboWobj_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the DataSource and SelectedItem changes made during construction, while
            // _localGeom is still being set up.
            if (_initializing)
            {
                return;
            }
            // Re-parents the working copy and removes it from the new parent's child list, keeping
            // the editing invariant.
            _localGeom.Parent = m_comboWobj.SelectedItem as CAMGroup;
            (m_comboWobj.SelectedItem as CAMGroup).Children.Remove(_localGeom);

            // refresh preview
            if (CAMSetup.Instance.Preferences.AutoGenerateGeom)
            {
                _generate();
            }
        }
        /// <summary>
        /// Previews are cleared before the type check. A non-intersection group therefore returns
        /// with its previews gone and the main window still shown.
        /// </summary>
        private void m_btnSpecifyPlane_Click(object sender, EventArgs e)
        {
            _enterSubDialog();

            IntersectionGeometry geom = _localGeom as IntersectionGeometry;
            if (geom == null)
            {
                return;
            }
            UCSpecifyPlane ucPlane = new UCSpecifyPlane(_localGeom as IntersectionGeometry);
            // Seeds the plane control with the current values. Its UpdateParameters event, not
            // ClickOK, feeds _commitSpecifyPlane.
            ucPlane.Init(geom.Type, geom.FrameInWobj, geom.PlaneInterval, geom.PlaneRepeat, geom);
            ucPlane.UpdateParameters += _commitSpecifyPlane;
            ucPlane.DialogClosed += _restoreDialog;
            ToolWindowManager.Add("BtnSpecifyPlane", DRAVEVIO.Robotics.Process.App.Resources.SpecifyCuttingPlane, ucPlane,
                DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _closeDialog = false;
            ToolWindowManager.Hide("BtnCreateGeom");
        }

        /// <summary>
        /// Copies all five plane values into the intersection geometry and marks it customized. It
        /// returns without changes when the current group is of another type.
        /// </summary>
        private void _commitSpecifyPlane(PlaneCreationType type, Matrix4 mtx, double interval, double angle, int repeat)
        {
            IntersectionGeometry geom = _localGeom as IntersectionGeometry;
            if (geom == null)
            {
                return;
            }
            _localGeom.Customized = true;
            geom.Type = type;
            geom.FrameInGlobal = mtx;
            geom.PlaneInterval = interval;
            geom.AngleFromX = angle;
            geom.PlaneRepeat = repeat;

            if (CAMSetup.Instance.Preferences.AutoGenerateGeom)
            {
                _generate();
            }

            UpdateUISensitivity();
        }

        private bool _showCutPlanePrev;
        private void m_btnPreviewPlane_Click(object sender, EventArgs e)
        {
            _cutPlanePrev.Clear();

            _showCutPlanePrev = !_showCutPlanePrev;
            m_btnPreviewPlane.BackColor = _showCutPlanePrev ? Color.Coral : Color.Lavender;

            if (_showCutPlanePrev)
            {
                IntersectionGeometry geom = _localGeom as IntersectionGeometry;
                if (geom == null)
                {
                    return;
                }

                _cutPlanePrev.DrawCuttingPlanes(geom.FrameInGlobal, geom.Type, geom.PlaneInterval, geom.AngleFromX, geom.PlaneRepeat, 0.5);
            }
        }

        private void m_specifyUV_Click(object sender, EventArgs e)
        {
            _enterSubDialog();

            // Customized is set as soon as the UV window opens, before any value is committed.
            _localGeom.Customized = true;
            UCSpecifyUV ucSpecifyUV = new UCSpecifyUV();
            ucSpecifyUV.Init(_localGeom as UVCurveGeometry);
            ucSpecifyUV.ClickOK += _commitSpecifyUVParam;
            ucSpecifyUV.DialogClosed += _restoreDialog;
            ToolWindowManager.Add("BtnSpecifyUVParam", DRAVEVIO.Robotics.Process.App.Resources.SpecifyUVParameter, ucSpecifyUV,
                DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _closeDialog = false;
            ToolWindowManager.Hide("BtnCreateGeom");
        }

        /// <summary>
        /// Stores the UV range, line count and direction, then calls GenerateGeometry directly.
        /// This happens whatever the AutoGenerateGeom preference is, and it does not redraw
        /// _preview.
        /// </summary>
        private void _commitSpecifyUVParam(double start, double end, int repeat, bool isU)
        {
            UVCurveGeometry geom = _localGeom as UVCurveGeometry;
            if (geom == null)
            {
                return;
            }
            _localGeom.Customized = true;
            geom.Repeat = repeat;
            geom.Start = start;
            geom.End = end;
            geom.IsUCurve = isU;
            _localGeom.GenerateGeometry();
            UpdateUISensitivity();
        }

        private void m_name_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke updates the name. Validity and uniqueness are checked only on OK, in
            // _checkParameters.
            _localGeom.Name = m_name.Text;
        }

        private bool _showUVParamPrev;
        private void m_previewUV_Click(object sender, EventArgs e)
        {
            _uvParamPrev.Clear();

            _showUVParamPrev = !_showUVParamPrev;
            m_previewUV.BackColor = _showUVParamPrev ? Color.Coral : Color.Lavender;

            if (_showUVParamPrev)
            {
                _uvParamPrev.DrawWirePreview(_localGeom.GetWires(), Color.Red);
            }
        }

        /// <summary>
        /// The Edge control receives the group as EdgeGeometry. Its ClickOK leads to
        /// _commitSpecifyEdge and its DialogClosed to _restoreDialog.
        /// </summary>
        private void m_btnSpecifyEdge_Click(object sender, EventArgs e)
        {
            _enterSubDialog();

            UCGeomFromEdge ucEdge = new UCGeomFromEdge(_localGeom as EdgeGeometry);
            ucEdge.ClickOK += _commitSpecifyEdge;
            ucEdge.DialogClosed += _restoreDialog;
            ToolWindowManager.Add("BtnExtractCurve", DRAVEVIO.Robotics.Process.App.Resources.SpecifyEdge, ucEdge,
                DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _closeDialog = false;
            ToolWindowManager.Hide("BtnCreateGeom");
        }

        /// <summary>
        /// Marks the edge group customized, so a later process area change does not re-chain the
        /// edges. It then regenerates if the preference is set.
        /// </summary>
        private void _commitSpecifyEdge(object sender, EventArgs e)
        {
            _localGeom.Customized = true;
            if (CAMSetup.Instance.Preferences.AutoGenerateGeom)
            {
                _generate();
            }

            UpdateUISensitivity();
        }

        private bool _showEdgePrev;
        private void m_btnPreviewEdge_Click(object sender, EventArgs e)
        {
            _edgePrev.Clear();

            _showEdgePrev = !_showEdgePrev;
            m_btnPreviewEdge.BackColor = _showEdgePrev ? Color.Coral : Color.Lavender;

            if (_showEdgePrev)
            {
                EdgeGeometry geom = _localGeom as EdgeGeometry;
                if (geom == null)
                {
                    return;
                }

                _edgePrev.DrawEdgePreview(geom.SelectedEdges.Edges, Color.Red);
            }
        }

        /// <summary>
        /// Serializes the current working copy, including unsaved edits.
        /// </summary>
        private void m_btnExport_Click(object sender, EventArgs e)
        {
            XMLSerializerWrapper.ExportCAMObject(_localGeom, string.Empty);
        }

        /// <summary>
        /// Anything other than a GeometryGroup, including a null result, is ignored. An imported
        /// group takes the current parent without joining its child list, and its child operations
        /// are repointed to it. The previous working copy is detached, and the imported name is
        /// made unique before Init re-syncs the form.
        /// </summary>
        private void m_btnImport_Click(object sender, EventArgs e)
        {
            CAMObject camObj;
            string name;
            XMLSerializerWrapper.RetrieveCAMObject(out camObj, out name);

            GeometryGroup geom = camObj as GeometryGroup;
            if (geom != null)
            {
                geom.Parent = _localGeom.Parent;
                geom.Parent.Children.Remove(geom);
                foreach (CAMOperation oper in geom.Children)
                {
                    oper.GeomParent = geom;
                }

                _localGeom.Parent = null;
                _localGeom = geom;
                _localGeom.Name = SyntaxChecker.GetUniqueCAMName(_localGeom.Name);

                Init();
            }
        }

        /// <summary>
        /// Returns 0 when the name is acceptable. The name is checked only when creating, or when
        /// an edit changed it. An empty name or one failing the active task's name check gives
        /// 1202. A name already used by another CAM object gives 1201. m_btnOK_Click turns the code
        /// into a message.
        /// </summary>
        private int _checkParameters()
        {
            if (_targetGeomNode == null || _targetGeomNode.GetTag().Name != _localGeom.Name)
            {
                if (String.IsNullOrEmpty(_localGeom.Name) || !Station.ActiveStation.ActiveTask.IsValidRapidNameInTaskScope(_localGeom.Name))
                {
                    return 1202;
                }

                if (!SyntaxChecker.IsUniqueCAMName(_localGeom.Name))
                {
                    return 1201;
                }
            }

            return 0;
        }

        #region IToolWindowCtrl Members

        /// <summary>
        /// Runs on every hide. Only a final close, with _closeDialog still true, removes the window
        /// and disposes all previews. It also restores opacity and highlight and turns the ribbon
        /// and tree back on.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            if (_closeDialog)
            {
                UIEnvironment.Windows.Remove(ToolWindowManager.SearchToolWindow("BtnCreateGeom"));
                _preview.Dispose();
                _cutAreaPrev.Dispose();
                _proCurPrev.Dispose();
                _proVecPrev.Dispose();
                _cutPlanePrev.Dispose();
                _uvParamPrev.Dispose();
                _edgePrev.Dispose();
                _cusPrev.Dispose();

                List<Face> faceArray = _localGeom.GetInitialCutArea();
                if (faceArray.Count > 0)
                    (faceArray[0].Body.Parent as Part).Opacity = 1;
                
                _localGeom.Boundary.CutArea.Highlight = false;
                UIHelper.EnableRibbonAndTree(true);
            }
        }

        /// <summary>
        /// Any hide that follows a show counts as final, unless a specify handler clears the flag
        /// first.
        /// </summary>
        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            _closeDialog = true;
        }

        #endregion

        /// <summary>
        /// Generates the group first and refreshes the cut area body. If both parts exist, it
        /// attaches the geometry container to the machining part before the name is validated. A
        /// failed check shows the error and leaves the window open.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // A non-zero generation result only shows a message; OK continues.
            m_btnPreview_Click(null, EventArgs.Empty);

            _localGeom.UpdateCutAreaBody();
            Part geomContainer = _localGeom.GetGeomContainer();
            Part machiningPart = _localGeom.GetMachiningPart();
            if (geomContainer != null && machiningPart != null)
            {
                machiningPart.Attach(geomContainer,false,Matrix4.Identity); 
            }

            int errCode = _checkParameters();
            if (errCode != 0)
            {
                MessageBox.Show(ErrorsManager.GetTextOfError(errCode));
                return;
            }

            // Create mode puts the group back into its parent's children and adds a tree node
            // under the parent's node. It then records a test action and an undo entry.
            if (_targetGeomNode == null) // create a new GeometryGroup
            {
                if (!_localGeom.Parent.Children.Contains(_localGeom))
                {
                    _localGeom.Parent.Children.Add(_localGeom);
                }

                NodeCAM geomParentNode = ONT.Instance.GeometryView.FindNodeByObject(_localGeom.Parent);
                NodeGeometryGroup geomNode = new NodeGeometryGroup(_localGeom, NodeSuffixType.ShowSolvability);
                geomParentNode.Nodes.Add(geomNode);


                DRAVEVIO.Robotics.AutoTest.TestContext.Instance.Record(new CreateGeometryAction(geomNode));

                CreateGroupChange change = new CreateGroupChange(DRAVEVIO.Robotics.Process.App.Resources.CreateGeometry + ": " + _localGeom.Name, geomNode);
                MainClass.UndoContext.AddChange(change);
            }
            else // edit existing GeometryGroup
            {
                // The edit change is registered for undo and then applied at once through Redo.
                // After that, the working copy is detached and its operations are set to
                // NotApplicable.
                EditGeometryChange change = new EditGeometryChange(_targetGeomNode, _localGeom);
                MainClass.UndoContext.AddChange(change);
                change.Redo();

                // Attention: _localGeom.Parent reference must be kept until change is redone!!
                _localGeom.Parent = null;
                foreach (CAMOperation oper in _localGeom.Children)
                {
                    oper.Status = CAMStatus.NotApplicable;
                }

                _targetGeomNode.GetTag().UpdateInheritedAttributes();
                _targetGeomNode.Update();
            }

            // _closeDialog is true here, so this hide is a final close and triggers the teardown
            // in AfterHideToolWindow.
            ToolWindowManager.Hide("BtnCreateGeom");
        }

        /// <summary>
        /// Hides first, so the teardown can still use the working copy, then detaches it. In edit
        /// mode the original group is untouched, because only its clone was edited.
        /// </summary>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            ToolWindowManager.Hide("BtnCreateGeom");
            _localGeom.Parent = null;
        }

        /// <summary>
        /// True while the main window is the visible one. Each specify handler sets it false before
        /// hiding the window, so the sub-window swap does not tear anything down.
        /// </summary>
        private bool _closeDialog;
        private bool _showCusPrev;

        /// <summary>
        /// The customized curve control gets the group as CustomizedGeometry. Its OK only
        /// regenerates, through _commitCus.
        /// </summary>
        private void m_btnCusCurve_Click(object sender, EventArgs e)
        {
            _enterSubDialog();

            UCCustomizedCurve ucCus = new UCCustomizedCurve(_localGeom as CustomizedGeometry);
            ucCus.DialogClosed += _restoreDialog;
            ucCus.ClickOK += _commitCus;
            ToolWindowManager.Add("BtnSpecifyCus", DRAVEVIO.Robotics.Process.App.Resources.CustomizedCurve, ucCus,
                DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _closeDialog = false;
            ToolWindowManager.Hide("BtnCreateGeom");
        }

        /// <summary>
        /// Only regenerates the geometry. It does not set Customized, redraw _preview or re-lay out
        /// the form.
        /// </summary>
        private void _commitCus(object sender, EventArgs e)
        {
            _localGeom.GenerateGeometry();
        }

        /// <summary>
        /// Collapsing changes this group's height, so the groups below are restacked.
        /// </summary>
        private void m_grpTemplate_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            UpdateUISensitivity();
        }

        private void m_grpBasicInfo_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            UpdateUISensitivity();
        }

        private void m_grpConfig_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            UpdateUISensitivity();
        }

        /// <summary>
        /// The customized curve toggle draws the group's wires in red when on.
        /// </summary>
        private void m_btnPreviewCus_Click(object sender, EventArgs e)
        {
            _cusPrev.Clear();

            _showCusPrev = !_showCusPrev;
            m_btnPreviewCus.BackColor = _showCusPrev ? Color.Coral : Color.Lavender;

            if (_showCusPrev)
            {
                _cusPrev.DrawWirePreview(_localGeom.GetWires(), Color.Red);
            }
        }

        /// <summary>
        /// Generates and previews the group on demand and reports any non-zero code. OK also runs
        /// this before committing.
        /// </summary>
        private void m_btnPreview_Click(object sender, EventArgs e)
        {
            int res = _generate();
            if (res != 0)
                MessageBox.Show(ErrorsManager.GetTextOfError(res));
        }

        /// <summary>
        /// Needs a work object first. It opens the target configuration for this group, passing the
        /// group's own settings and the work object's settings, with SaveTargetConfig as the save
        /// callback.
        /// </summary>
        private void m_btnTCS_Click(object sender, EventArgs e)
        {
            if (_localGeom.CAMWorkObj == null)
            {
                MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.PleaseSelectValidWorkObjectFirst, MainClass.App.DisplayName);
                return;
            }
            TargetConfigBridge.ShowTargetConfig(string.Format("{0}: {1}", DRAVEVIO.Robotics.Process.App.Resources.TargetConfiguration, _localGeom.Name), _localGeom.TargetConfig,
                _localGeom.CAMWorkObj.TargetConfig, true, new SaveSettings(SaveTargetConfig), PathGroupType.ProgramCoordinatedGroup, _localGeom);
        }

        private void SaveTargetConfig(ref TargetConfigSetting config)
        {
        }
    }
}
