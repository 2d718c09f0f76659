/*
 * Provides a tool-window panel for defining the curves that a ProjectionGeometry projects, in one
 * of three modes chosen in a combo box. The modes are picking existing wires, drawing a line array
 * or point-based spline or polyline on a movable frame, or generating a pattern sized from the
 * geometry's default width. Every edit of a control calls PreviewCurves, which clears the
 * temporary graphics and redraws the current result. Graphics-window events are subscribed per
 * mode and removed when the mode changes or the window hides. Nothing is written back to the
 * geometry until OK calls _commitParameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Owns the geometry it edits only as far as OK writes into it; Cancel and closing leave the
    /// geometry's fields unchanged.
    /// </summary>
    public class UCProjectCurve : UserControl, IToolWindowCtrl
    {
        #region consts
        /// <summary>
        /// The three mode strings are both the combo items and the values compared against
        /// SelectedItem. The comparisons are object-to-string reference checks, which match only
        /// because the items added are these same instances.
        /// </summary>
        const string strSelectcurves = "Select RS Curve";
        const string strCreatecurves = "Manual Pattern";
        const string strCreatebypattern = "Auto Pattern";
        #endregion

        #region events
        /// <summary>
        /// Raised by OK after the geometry has been updated and before DialogClosed.
        /// </summary>
        public event EventHandler ClickOK;
        /// <summary>
        /// Raised by OK, by Cancel and when the tool window is hidden.
        /// </summary>
        public event EventHandler DialogClosed;
        #endregion

        #region private members
        private RsTarget _rsTarget;
        private ProjectionGeometry _geom;
        /// <summary>
        /// Holds every temporary preview graphic. PreviewCurves clears it first, and it is disposed
        /// when the window hides.
        /// </summary>
        private GeometryElementPreview _prev = new GeometryElementPreview();
        /// <summary>
        /// Captured from the graphic control active when the panel is built, and used later to
        /// switch that picker into wire selection.
        /// </summary>
        private GraphicPicker _picker = GraphicControl.ActiveGraphicControl.Picker;
        /// <summary>
        /// Size value returned by GetDefaultMatrix. It is half the side of the preview plane, the
        /// default manual line length and the fixed length in pattern mode.
        /// </summary>
        private double _width;
        #endregion

        #region designer members
        private IContainer components;
        private ComboBox m_comboCreateType;
        private GroupBox m_grpWireList;
        private Button m_btnAllWire;
        private Button m_btnDelWire;
        private ListBox m_lbSelList;
        private Button m_btnDefault;
        private Button m_btnCancel;
        private Button m_btnOK;
        private Panel m_panel1;
        private GroupBox m_grpType;
        private GroupBox m_grpParam;
        private GroupBox m_grpPatternParam;
        private RadioButton m_rtLine;
        private RadioButton m_rtSpline;
        private UCFramePicker ucFramePicker;
        private TableLayoutPanel tableLayoutPanel1;
        private NumericTextBox m_angle;
        private NumericTextBox m_repeat;
        private NumericTextBox m_intv;
        private NumericTextBox m_length;
        private GroupBox m_grpSpline;
        private Button m_btnModify1;
        private Button m_btnDel1;
        private Button m_btnAdd1;
        private ListBox m_lbPointSet;
        private PositionControl positionControl1;
        private RadioButton m_rtPolyline;
        private GroupBox m_grpPatternPic;
        private PictureBox m_pBox;
        private NumericTextBox m_patternIntv;
        private NumericTextBox m_patternAngle;
        private TableLayoutPanel tableLayoutPanel2;
        private ToolTip toolTip1;
        private Button m_btnManualSetOverlap;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel5;
        private TableLayoutPanel tableLayoutPanel4;
        private Button m_btnAutoSetOverlap;
        private TableLayoutPanel tableLayoutPanel6;
        #endregion

        public UCProjectCurve(ProjectionGeometry geom)
        {
            _geom = geom;
            Matrix4 m;
            // The default matrix is local to the work object; _width is refreshed here and again
            // by the Recommend button.
            _geom.GetDefaultMatrix(out m, out _width);
            RsRobTarget rob = new RsRobTarget();
            // Multiplying the work object's global frame by the local default matrix places the
            // target at the default location in world coordinates.
            rob.Frame.GlobalMatrix = _geom.WorkObj.ObjectFrame.GlobalMatrix.Multiply(m);
            _rsTarget = new RsTarget(_geom.WorkObj, rob);
            this.InitializeComponent();

            m_grpType.Text = Process.App.Resources.Type;
            m_rtLine.Text = Process.App.Resources.LineArray;
            m_rtSpline.Text = Process.App.Resources.Spline;
            m_rtPolyline.Text = Process.App.Resources.Polyline;
            m_grpPatternPic.Text = Process.App.Resources.Schema;
            m_grpParam.Text = Process.App.Resources.Parameters;
            m_angle.LabelText = Process.App.Resources.AngleFromX;
            m_length.LabelText = Process.App.Resources.Length;
            m_intv.LabelText = Process.App.Resources.Intervalmm;
            m_repeat.LabelText = Process.App.Resources.CountxN;

            // The frame picker edits the drawing frame, using surface normals for its vector
            // picks, the geometry's current frame and work object, and the cut area.
            this.ucFramePicker.Init(VectorSelectionType.SurfaceNormal, 
                _geom.FrameInWobj, _geom.WorkObj, _geom.GetCutArea());
            m_btnAllWire.Image = ResManager.GetImage("_13_Select_all_items_in_list_28_28");
            m_btnDelWire.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");
            m_btnAdd1.Image = ResManager.GetImage("_12_Context_Menu_Insert_28_28");
            m_btnDel1.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");
            m_btnModify1.Image = ResManager.GetImage("_08_Context_menu_Edit_28_28");
            this.m_btnManualSetOverlap.Image = ResManager.GetImage("overlapping ratio");
            this.m_btnAutoSetOverlap.Image = ResManager.GetImage("overlapping ratio");
            this.m_grpSpline.Text = Process.App.Resources.SpecifyPoints;
            this.positionControl1.LabelText = Process.App.Resources.Point1mm;
            // Starts the frame picker collapsed. Its SizeChanged handler re-runs the layout when
            // it is expanded.
            ucFramePicker.Collapsed(true);

            // Items must be added before _init, which selects one of them by the same string
            // instance.
            m_comboCreateType.Items.Add(strCreatebypattern);
            m_comboCreateType.Items.Add(strCreatecurves);
            m_comboCreateType.Items.Add(strSelectcurves);

            // Loads the geometry's stored state into the controls and draws the first preview.
            this._init();
        }

        #region freehand handles

        /// <summary>
        /// Left double-click in the graphics window adds the point currently in the position
        /// control. _pickPoint last filled that control, so a pick followed by a double-click adds
        /// the picked spot.
        /// </summary>
        private void _mouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this._addPointToList(this.positionControl1.Value);
            }
        }

        /// <summary>
        /// Converts the picked global position into the drawing frame's local coordinates, the
        /// space in which every point in the list is stored.
        /// </summary>
        private void _pickPoint(object sender, GraphicPickEventArgs e)
        {
            this.positionControl1.Value =
                e.PickedPosition.TransformPoint(Matrix4.Identity, this.ucFramePicker.FrameInGlobal);
        }

        private void _rsTargetMove(object sender, AfterFreehandEventArgs e)
        {
            if ((e.Object is RsTarget) && 
                ((RsTarget)e.Object == this._rsTarget) &&
                m_lbPointSet.SelectedIndices.Count > 0)
            {
                PointSet selectedPt = this.m_lbPointSet.SelectedItems[0] as PointSet;
                Vector3 pt = selectedPt.Point1;
                // Builds the pose the target had: the first point converted to global, with the
                // frame's orientation. This matches how m_lbPointSet_SelectedIndexChanged placed
                // it.
                Matrix4 localMtx = new Matrix4(pt.TransformPoint(this.ucFramePicker.FrameInGlobal, Matrix4.Identity),
                    this.ucFramePicker.FrameInGlobal.EulerZYX);
                Matrix4 targetLocalMtx = this._rsTarget.RobTarget.Frame.GlobalMatrix;
                Matrix4 relativeMtx = Matrix4.RelativeMatrix(localMtx, targetLocalMtx);
                foreach (object obj in m_lbPointSet.SelectedItems)
                {
                    PointSet pts = obj as PointSet;
                    Vector3 pos = pts.Point1;
                    Matrix4 mtxForPos = new Matrix4(pos.TransformPoint(this.ucFramePicker.FrameInGlobal,Matrix4.Identity),
                        this.ucFramePicker.FrameInGlobal.EulerZYX);
                    Matrix4 mtx = mtxForPos.Multiply(relativeMtx);
                    // A pure in-plane drag keeps local z at zero, while a drag off the plane
                    // rejects the move for that point.
                    if (this._isPointOnXYPlane(mtx.Translation, this.ucFramePicker.FrameInGlobal))
                    {
                        pts.Point1 = 
                            mtx.Translation.TransformPoint(Matrix4.Identity, this.ucFramePicker.FrameInGlobal);
                    }
                }
                this.PreviewCurves();
                // Re-running the selection handler moves the target onto the updated first point,
                // so the next drag starts from a consistent pose.
                this.m_lbPointSet_SelectedIndexChanged(null, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// Maps the stored curve type onto a combo mode and a radio button. Setting SelectedItem
        /// fires the combo handler, which wires up the graphics events and previews.
        /// BasePatternLineArray and any unknown type both fall to the pattern mode with Line Array
        /// checked.
        /// </summary>
        private void _init()
        {
            switch (_geom.Type)
            {
                case CreateCurveType.Selectcurves:
                    this.m_comboCreateType.SelectedItem = strSelectcurves;
                    break;
                case CreateCurveType.LineArray:
                    {
                        this.m_comboCreateType.SelectedItem = strCreatecurves;
                        this.m_rtLine.Checked = true;
                        this.m_rtSpline.Checked = false;
                        this.m_rtPolyline.Checked = false;
                    }
                    break;
                case CreateCurveType.Spline:
                    {
                        this.m_comboCreateType.SelectedItem = strCreatecurves;
                        this.m_rtLine.Checked = false;
                        this.m_rtSpline.Checked = true;
                        this.m_rtPolyline.Checked = false;
                    }
                    break;
                case CreateCurveType.Polyline:
                    {
                        this.m_comboCreateType.SelectedItem = strCreatecurves;
                        this.m_rtLine.Checked = false;
                        this.m_rtSpline.Checked = false;
                        this.m_rtPolyline.Checked = true;
                    }
                    break;
                case CreateCurveType.BasePatternLineArray:
                default:
                    {
                        this.m_comboCreateType.SelectedItem = strCreatebypattern;
                        this.m_rtLine.Checked = true;
                        this.m_rtSpline.Checked = false;
                        this.m_rtPolyline.Checked = false;
                    }
                    break;
                case CreateCurveType.BasePatternSpline:
                    {
                        this.m_comboCreateType.SelectedItem = strCreatebypattern;
                        this.m_rtLine.Checked = false;
                        this.m_rtSpline.Checked = true;
                        this.m_rtPolyline.Checked = false;
                    }
                    break;
                case CreateCurveType.BasePatternPolyline:
                    {
                        this.m_comboCreateType.SelectedItem = strCreatebypattern;
                        this.m_rtLine.Checked = false;
                        this.m_rtSpline.Checked = false;
                        this.m_rtPolyline.Checked = true;
                    }
                    break;
            }
            // Wrappers go into the list box as they are; OK rebuilds DriverCurves from the list
            // contents.
            foreach (WireWrapper ww in this._geom.DriverCurves)
            {
                this.m_lbSelList.Items.Add(ww);
            }
            this.ucFramePicker.PointInWobj = this._geom.FrameInWobj.Translation;
            this.ucFramePicker.OrientationInWobj = this._geom.FrameInWobj.EulerZYX;
            // Both the manual and pattern boxes start from the same stored angle and interval,
            // because the geometry keeps one value of each for all modes.
            this.m_angle.Value = _geom.AngleFromX;
            this.m_intv.Value = _geom.Interval;
            this.m_length.Value = _geom.LineLength;
            this.m_repeat.Value = _geom.Repeat;

            this.m_patternAngle.Value = _geom.AngleFromX;
            this.m_patternIntv.Value = _geom.Interval;

            // Copies each point set into a new PointSet, so editing list items does not touch
            // _geom.PointSets until OK replaces them.
            foreach (PointSet ps in _geom.PointSets)
            {
                this.m_lbPointSet.Items.Add(new PointSet(ps.Point1, ps.Point2));
            }
            this._updateSensitivity();
            this.PreviewCurves();
        }

        /// <summary>
        /// Hides every optional group, then shows and stacks the ones the mode needs. It moves the
        /// button panel below the last visible group and sets the control height to the panel's
        /// bottom plus 3. With the designer sizes, wire mode places the panel at 23 + 228 + 3 = 254
        /// and the height at 254 + 30 + 3 = 287. Manual line mode places the parameters at 64 + 158
        /// = 222, the panel at 222 + 103 + 3 = 328 and the height at 361.
        /// </summary>
        private void _updateSensitivity()
        {
            m_btnDel1.Enabled = this.m_lbPointSet.SelectedIndices.Count > 0;
            m_btnModify1.Enabled = this.m_lbPointSet.SelectedIndices.Count == 1;
            // The overlap calculators feed the interval of a line array, so they are enabled only
            // while Line Array is checked.
            this.m_btnAutoSetOverlap.Enabled = this.m_rtLine.Checked;
            this.m_btnManualSetOverlap.Enabled = this.m_rtLine.Checked;
            
            m_grpWireList.Visible = false;
            m_grpType.Visible = false;
            this.ucFramePicker.Visible = false;
            m_grpParam.Visible = false;
            m_btnDefault.Visible = false;
            m_grpSpline.Visible = false;
            m_grpPatternParam.Visible = false;
            m_grpPatternPic.Visible = false;

            if (m_comboCreateType.SelectedItem == strSelectcurves)
            {
                m_grpWireList.Visible = true;
                m_panel1.Location = new Point(m_panel1.Location.X,
                    m_grpWireList.Location.Y + m_grpWireList.Size.Height + 3);
                this.ucFramePicker.Frame.Visible = false;
            }
            else if (m_comboCreateType.SelectedItem == strCreatecurves)
            {
                m_grpType.Visible = true;
                this.ucFramePicker.Visible = true;
                m_btnDefault.Visible = true;
                if (m_rtLine.Checked)
                {
                    m_grpParam.Visible = true;
                    m_grpParam.Location = new Point(m_grpParam.Location.X,
                        this.ucFramePicker.Location.Y + ucFramePicker.Size.Height);
                    m_panel1.Location = new Point(m_panel1.Location.X,
                        m_grpParam.Location.Y + m_grpParam.Size.Height + 3);
                }
                else
                {
                    m_grpSpline.Visible = true;
                    m_grpSpline.Location = new Point(
                        m_grpSpline.Location.X, ucFramePicker.Location.Y + ucFramePicker.Size.Height);
                    m_panel1.Location = new Point(
                        m_panel1.Location.X, m_grpSpline.Location.Y + m_grpSpline.Size.Height + 3);
                }
                this.ucFramePicker.Frame.Visible = true;
            }
            else if (m_comboCreateType.SelectedItem == strCreatebypattern)
            {
                m_grpPatternPic.Visible = true;
                m_grpPatternParam.Visible = true;
                m_btnDefault.Visible = true;
                m_grpType.Visible = true;
                // Pattern mode keeps the designer's parameter group position: 222 + 64 + 3 places
                // the panel at 289.
                m_panel1.Location = new Point(m_panel1.Location.X,
                    m_grpPatternParam.Location.Y + m_grpPatternParam.Size.Height + 3);
                if (m_rtLine.Checked)
                {
                    this.m_pBox.Image = ResManager.GetImage("_34_Create_Project_curve_by_pattern_Line_array_schema_248_139");
                }
                else if(m_rtPolyline.Checked)
                {
                    this.m_pBox.Image = ResManager.GetImage("_36_Create_Project_curve_by_pattern_Spline_schema_209_93");
                }
                else if (m_rtSpline.Checked)
                {
                    this.m_pBox.Image = ResManager.GetImage("_35_Create_Project_curve_by_pattern_Polyline_schema_248_139");
                }
                this.ucFramePicker.Frame.Visible = false;
                // The pattern is drawn on the stored frame, so the frame picker's gizmo and
                // editing are switched off here.
                this.ucFramePicker.Deactive();
            }
            this.Size = new Size(this.Size.Width, m_panel1.Location.Y + m_panel1.Height + 3);
        }

        /// <summary>
        /// Turns on free-hand move of the frame only in manual mode; the other two modes leave the
        /// frame fixed.
        /// </summary>
        private void RefreshFreeHandle()
        {
            if (this.m_comboCreateType.SelectedItem == strSelectcurves)
            {
                this.ucFramePicker.Deactive();
                return;
            }
            if (m_comboCreateType.SelectedItem == strCreatecurves)
            {
                this.ucFramePicker.ActiveFreeHand(FreehandMode.Move);
                return;
            }
            if (m_comboCreateType.SelectedItem == strCreatebypattern)
            {
                this.ucFramePicker.Deactive();
                return;
            }
        }

        /// <summary>
        /// Adds a picked wire only while the active picker is in wire selection mode, and skips a
        /// wire that is already listed. Repeated clicks on the same wire therefore leave the list
        /// unchanged.
        /// </summary>
        private void GraphicPicker_PickWire(object sender, GraphicPickEventArgs e)
        {
            if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode ==  
                SelectionModes.Wire && e.PickedObject is Wire)
            {
                Wire w = e.PickedObject as Wire;
                if (!_containsWire(w))
                {
                    m_lbSelList.Items.Add(new WireWrapper(w));
                }
            }
        }

        /// <summary>
        /// Compares each list entry's Wire with the argument and ignores any entry that is not a
        /// WireWrapper.
        /// </summary>
        private bool _containsWire(Wire wire)
        {
            foreach (object obj in this.m_lbSelList.Items)
            {
                WireWrapper ww = obj as WireWrapper;
                if (ww != null 
                    && ww.Wire == wire)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Writes every control's value into the geometry, whatever the mode, so the fields of the
        /// other modes are also overwritten. The type comes from the combo mode together with the
        /// checked radio button, and the last branch takes Polyline when neither Line nor Spline is
        /// checked.
        /// </summary>
        private void _commitParameters()
        {
            if (this.m_comboCreateType.SelectedItem == strSelectcurves)
            {
                this._geom.Type = CreateCurveType.Selectcurves;
            }
            if (m_comboCreateType.SelectedItem == strCreatecurves)
            {
                if (this.m_rtLine.Checked)
                {
                    _geom.Type = CreateCurveType.LineArray;
                }
                else if (m_rtSpline.Checked)
                {
                    _geom.Type = CreateCurveType.Spline;
                }
                else
                {
                    _geom.Type = CreateCurveType.Polyline;
                }
            }
            if (m_comboCreateType.SelectedItem == strCreatebypattern)
            {
                if (this.m_rtLine.Checked)
                {
                    _geom.Type = CreateCurveType.BasePatternLineArray;
                }
                else if (m_rtSpline.Checked)
                {
                    _geom.Type = CreateCurveType.BasePatternSpline;
                }
                else
                {
                    _geom.Type = CreateCurveType.BasePatternPolyline;
                }
            }
            _geom.DriverCurves.Clear();
            foreach (object obj in m_lbSelList.Items)
            {
                WireWrapper ww = obj as WireWrapper;
                if (ww != null)
                {
                    _geom.DriverCurves.Add(ww);
                }
            }
            // The count box allows no decimals, so the cast only drops a fractional part that
            // cannot be typed.
            _geom.Repeat = (int)m_repeat.Value;
            // Only manual mode takes the angle and interval from its own boxes; the wire and
            // pattern modes both store the pattern boxes' values.
            _geom.AngleFromX = this.m_comboCreateType.SelectedItem == strCreatecurves ? 
                this.m_angle.Value : this.m_patternAngle.Value;
            _geom.Interval = this.m_comboCreateType.SelectedItem == strCreatecurves ? 
                this.m_intv.Value : this.m_patternIntv.Value;
            _geom.LineLength = m_length.Value;
            // The frame is stored in global coordinates, taken from the picker's current pose.
            this._geom.FrameInGlobal = this.ucFramePicker.FrameInGlobal;
            // The list's PointSet objects themselves are stored, which replaces the copies made in
            // _init.
            _geom.PointSets.Clear();
            foreach (object obj in this.m_lbPointSet.Items)
            {
                if (obj is PointSet)
                    _geom.PointSets.Add(obj as PointSet);
            }
        }

        #region event handlers
        /// <summary>
        /// Selects every wire, which drives the station selection through
        /// m_lbSelList_SelectedIndexChanged and PreviewCurves.
        /// </summary>
        private void m_btnAllWire_Click(object sender, EventArgs e)
        {
            if (m_lbSelList.Items.Count == 0) 
                return;
            m_lbSelList.SelectedIndices.Clear();
            for (int i = 0; i < m_lbSelList.Items.Count; i++)
            {
                m_lbSelList.SelectedIndices.Add(i);
            }
        }

        private void m_btnDelWire_Click(object sender, EventArgs e)
        {
            if (m_lbSelList.SelectedItems.Count == 0) 
                return;
            // Selected items are copied first, because removing items while enumerating
            // SelectedItems would change the collection being walked.
            List<object> tobedeleted = new List<object>();
            foreach (object obj in m_lbSelList.SelectedItems)
            {
                tobedeleted.Add(obj);
            }
            foreach (object obj in tobedeleted)
            {
                this.m_lbSelList.Items.Remove(obj);
            }
        }

        /// <summary>
        /// Removes all four graphics handlers before adding the ones the new mode needs. Removing a
        /// handler that is absent does nothing, so this leaves at most one subscription of each and
        /// none from an earlier mode.
        /// </summary>
        private void m_comboCreateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._updateSensitivity();
            this.RefreshFreeHandle();
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(this.GraphicPicker_PickWire);
            GraphicPicker.AfterFreehand -= new EventHandler<AfterFreehandEventArgs>(this._rsTargetMove);
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(this._pickPoint);
            GraphicControl.ActiveGraphicControl.MouseDoubleClick -= new MouseEventHandler(this._mouseDoubleClick);
            if (this.m_comboCreateType.SelectedItem == strSelectcurves)
            {
                GraphicPicker.GraphicPick += new GraphicPickEventHandler(this.GraphicPicker_PickWire);
                // Wire mode needs wire-level picks so that GraphicPicker_PickWire receives Wire
                // objects.
                this._picker.SelectionMode = SelectionModes.Wire;
            }
            else if (this.m_comboCreateType.SelectedItem == strCreatecurves)
            {
                // Manual mode listens for frame or target drags, for picks that fill the position
                // control and for double-clicks that add a point.
                GraphicPicker.AfterFreehand += new EventHandler<AfterFreehandEventArgs>(this._rsTargetMove);
                GraphicPicker.GraphicPick += new GraphicPickEventHandler(this._pickPoint);
                GraphicControl.ActiveGraphicControl.MouseDoubleClick += new MouseEventHandler(this._mouseDoubleClick);
            }
            this.PreviewCurves();
        }

        private void m_lbSelList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.PreviewCurves();
        }

        /// <summary>
        /// Expanding or collapsing the frame picker changes its height, so the stacked layout below
        /// it is recomputed.
        /// </summary>
        private void ucFramePicker_SizeChanged(object sender, EventArgs e)
        {
            this._updateSensitivity();
        }

        /// <summary>
        /// Restores the recommended values: the default frame and width from the geometry, angle 0,
        /// interval 0.03, length equal to the width and a count that spans the width. The count is
        /// (int)(width / 0.03) + 1, so a width of 0.1 gives (int)3.33 + 1 = 4 lines. Each
        /// assignment fires a ValueChanged preview before the final one.
        /// </summary>
        private void m_btnDefault_Click(object sender, EventArgs e)
        {
            if (_geom == null) return;
            Matrix4 m = Matrix4.Identity;
            _geom.GetDefaultMatrix(out m, out _width);
            this.ucFramePicker.PointInWobj = m.Translation;
            this.ucFramePicker.OrientationInWobj = m.EulerZYX;
            this.m_angle.Value = 0.0;
            this.m_length.Value = _width;
            this.m_intv.Value = 0.03;
            this.m_repeat.Value = (int)(_width / this.m_intv.Value) + 1;

            this.m_patternAngle.Value = 0.0;
            this.m_patternIntv.Value = 0.03;
            this.PreviewCurves();
        }

        /// <summary>
        /// Draws a translucent blue square of side 2 × _width centred on the frame origin as the
        /// drawing surface. It is marked pickable so clicks on it produce positions for _pickPoint.
        /// With a width of 0.2, the corner shift of (−0.2, −0.2) and the side of 0.4 span −0.2 to
        /// 0.2 on both axes.
        /// </summary>
        private void _drawPlane()
        {
            Matrix4 mtx = ucFramePicker.FrameInGlobal;
            Matrix4 localMtx = Matrix4.Identity;
            localMtx.Translate(-_width, -_width, 0);
            Body planeBody = Body.CreateSurfaceRectangle(mtx.Multiply(localMtx),  2 * _width, 2 * _width);
            Part surface = new Part();
            surface.Bodies.Add(planeBody);
            surface.Color = Color.Blue;
            TemporaryGraphic tpg = _prev.DrawPart(Matrix4.Identity, surface, .5);
            tpg.Pickable = true;
        }

        /// <summary>
        /// Rebuilds every temporary graphic from the controls' current values. Wire mode draws
        /// nothing and instead mirrors the list box selection into the station selection. Manual
        /// mode draws the plane and either the line array or a curve through all listed points,
        /// with red spheres of radius 0.005 on the selected points. Pattern mode draws a pattern
        /// sized from _width.
        /// </summary>
        private void PreviewCurves()
        {
            _prev.Clear();
            if (m_comboCreateType.SelectedItem == strSelectcurves)
            {
                // Clearing first keeps the station selection equal to the selected list entries;
                // the Contains check stops the same wire being added twice.
                Selection.SelectedObjects.Clear();
                foreach (object obj in this.m_lbSelList.SelectedItems)
                {
                    WireWrapper ww = obj as WireWrapper;
                    if(ww != null && !Selection.SelectedObjects.Contains(ww.Wire))
                        Selection.SelectedObjects.Add(ww.Wire);
                }
                GraphicControl.ActiveGraphicControl.Refresh();
                return;
            }
            if (m_comboCreateType.SelectedItem == strCreatecurves)
            {
                this._drawPlane();
                Matrix4 mtx = ucFramePicker.FrameInGlobal;
                if (m_rtLine.Checked)
                {
                    Body[] bodies = ProjectAlongVector.CreateProjectLinearArray(mtx, 
                        m_length.Value, m_intv.Value, m_angle.Value, (int)m_repeat.Value);
                    _prev.DrawGeometries(bodies);
                }
                else if(m_rtSpline.Checked || m_rtPolyline.Checked)
                {
                    PointSet[] ptSets = this._getAllPointSets();
                    // List points are frame-local, so they are converted to global before the
                    // curve is built. The boolean chooses a spline over a polyline.
                    PointSet[] tmpPointSets = PointSet.TransformPointSet(ptSets, this.ucFramePicker.FrameInGlobal, Matrix4.Identity);
                    Body bd = ProjectAlongVector.CreateNewProjectCurve(tmpPointSets, this.m_rtSpline.Checked, false);
                    _prev.DrawGeometry(bd, Color.GreenYellow);
                    ptSets = this._getSelectedPointSets();
                    tmpPointSets = PointSet.TransformPointSet(ptSets, this.ucFramePicker.FrameInGlobal, Matrix4.Identity);
                    foreach (PointSet ps in tmpPointSets)
                    {
                        if (ps != null)
                        {
                            _prev.DrawGeometry(
                                Body.CreateSolidSphere(ps.Point1, 0.005), Color.Red); 
                        }
                    }
                }
            }
            else
            {
                Matrix4 mtx = ucFramePicker.FrameInGlobal;
                if (m_rtLine.Checked)
                {
                    // Pattern mode ignores the manual length and count. It uses _width as the
                    // length and (int)(width / interval) + 1 as the count, so a width of 1.0 with
                    // an interval of 0.25 gives 4 + 1 = 5 lines.
                    Body[] bodies = ProjectAlongVector.CreateProjectLinearArray(mtx, 
                        this._width, m_patternIntv.Value, m_patternAngle.Value, 
                        (int)(this._width / this.m_patternIntv.Value) + 1);
                    _prev.DrawGeometries(bodies);
                }
                else if(m_rtSpline.Checked || m_rtPolyline.Checked)
                {
                    // Spline and polyline patterns are generated from the frame, interval, angle
                    // and width alone, without any listed points.
                    Body bd = ProjectAlongVector.CreateProjectCurveForPattern(
                        ucFramePicker.FrameInGlobal, m_patternIntv.Value, 
                        this.m_patternAngle.Value, this._width,m_rtSpline.Checked);
                    _prev.DrawGeometry(bd, Color.GreenYellow);
                }
            }
        }

        private void ucFramePicker_ValueChanged(object sender, EventArgs e)
        {
            this.PreviewCurves();
        }

        private void m_angle_ValueChanged(object sender, EventArgs e)
        {
            this.PreviewCurves();
        }

        private void m_length_ValueChanged(object sender, EventArgs e)
        {
            this.PreviewCurves();
        }

        private void m_intv_ValueChanged(object sender, EventArgs e)
        {
            this.PreviewCurves();
        }

        private void m_repeat_ValueChanged(object sender, EventArgs e)
        {
            this.PreviewCurves();
        }

        private void m_btnAdd1_Click(object sender, EventArgs e)
        {
            this._addPointToList(this.positionControl1.Value);
        }

        private void m_btnDel1_Click(object sender, EventArgs e)
        {
            if (this.m_lbPointSet.SelectedIndices.Count == 0) return;
            List<object> tobeDeleted = new List<object>();
            foreach (object obj in m_lbPointSet.SelectedItems)
            {
                if(obj is PointSet)
                    tobeDeleted.Add(obj);
            }
            foreach (object obj in tobeDeleted)
            {
                this.m_lbPointSet.Items.Remove(obj);
            }
            if (this.m_lbPointSet.Items.Count > 0)
            {
                this.m_lbPointSet.SelectedIndex = 0;
            }
            this.PreviewCurves();
        }

        /// <summary>
        /// Replaces the single selected point with the position control's value. The button is
        /// enabled only for exactly one selection, and the guard repeats that rule.
        /// </summary>
        private void m_btnModify1_Click(object sender, EventArgs e)
        {
            if (this.m_lbPointSet.SelectedIndices.Count != 1) return;
            PointSet ps = this.m_lbPointSet.SelectedItem as PointSet;
            ps.Point1 = this.positionControl1.Value;
            this.PreviewCurves();
        }

        private void m_lbPointSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._updateSensitivity();
            if (this.m_lbPointSet.SelectedIndices.Count == 1)
            {
                this.positionControl1.Value = (m_lbPointSet.SelectedItem as PointSet).Point1;
            }
            this.PreviewCurves();
            //Show free hand on the first selected point.
            if (this.m_lbPointSet.SelectedIndices.Count > 0)
            {
                PointSet ps = this.m_lbPointSet.SelectedItems[0] as PointSet;
                Vector3 pt = ps.Point1;
                this._rsTarget.RobTarget.Frame.GlobalMatrix =
                    new Matrix4(
                    pt.TransformPoint(this.ucFramePicker.FrameInGlobal, Matrix4.Identity),
                    this.ucFramePicker.FrameInGlobal.EulerZYX);
                Selection.SelectedObjects.Clear();
                Selection.SelectedObjects.Add(this._rsTarget);
                UIHelper.ShowFreeHand();
                UIHelper.SetFreeHandMode(FreehandMode.Move);
            }
        }
        #endregion

        /// <summary>
        /// Converts the global position into the given frame and accepts it when the local z is
        /// within 1e-5 of zero, so only points lying in the frame's XY plane pass.
        /// </summary>
        private bool _isPointOnXYPlane(Vector3 pos, Matrix4 mtx)
        {
            if (System.Math.Abs(pos.TransformPoint(Matrix4.Identity, mtx).z) < 0.00001)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes a frame-local point, converts it to global and tests it against the frame, so only
        /// a point with local z of zero is added. A point off the plane is dropped and false is
        /// returned. New point sets carry a zero second point.
        /// </summary>
        private bool _addPointToList(Vector3 pos)
        {
            if (this._isPointOnXYPlane(
                pos.TransformPoint(this.ucFramePicker.FrameInGlobal, Matrix4.Identity), 
                this.ucFramePicker.FrameInGlobal))
            {
                PointSet ps = new PointSet(pos, Vector3.ZeroVector);
                this.m_lbPointSet.Items.Add(ps);
                this.PreviewCurves();

                return true;
            }
            return false;
        }

        /// <summary>
        /// The preview runs before the layout update, so the drawn curve follows the new radio
        /// state even while the groups are still being rearranged.
        /// </summary>
        private void m_rtSpline_CheckedChanged(object sender, EventArgs e)
        {
            this.PreviewCurves();
            this._updateSensitivity();
        }

        private void m_rtLine_CheckedChanged(object sender, EventArgs e)
        {
            this.PreviewCurves();
            this._updateSensitivity();
        }

        /// <summary>
        /// Uses an 'as' cast, so any list entry that is not a PointSet becomes a null element;
        /// PreviewCurves skips nulls when drawing spheres.
        /// </summary>
        private PointSet[] _getSelectedPointSets()
        {
            List<PointSet> re = new List<PointSet>();
            foreach (object obj in this.m_lbPointSet.SelectedItems)
            {
                re.Add(obj as PointSet);
            }
            return re.ToArray();
        }

        private PointSet[] _getAllPointSets()
        {
            List<PointSet> re = new List<PointSet>();
            foreach (object obj in this.m_lbPointSet.Items)
            {
                re.Add(obj as PointSet);
            }
            return re.ToArray();
        }

        private void m_patternAngle_ValueChanged(object sender, EventArgs e)
        {
            this.PreviewCurves();
        }

        private void m_patternIntv_ValueChanged(object sender, EventArgs e)
        {
            this.PreviewCurves();
        }

        /// <summary>
        /// Commits before raising ClickOK, so handlers of ClickOK read the updated geometry. The
        /// tool window is then hidden by its registered name.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            this._commitParameters();
            if (ClickOK != null)
            {
                ClickOK(this, EventArgs.Empty);
            }
            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }
            ToolWindowManager.Hide("BtnSpecifyCurves");
        }

        /// <summary>
        /// Closes without committing, so the geometry keeps the values it had when the panel
        /// opened.
        /// </summary>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }
            ToolWindowManager.Hide("BtnSpecifyCurves");
        }

        #region IToolWindowCtrl Members
        /// <summary>
        /// Cleanup on hide: notifies listeners, lets the frame picker release its own state and
        /// removes every graphics handler this panel may have added. It then disposes the preview
        /// graphics, clears the station selection and removes the window from the environment.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }
            this.ucFramePicker.CleanBeforeExit();
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(this.GraphicPicker_PickWire);
            GraphicPicker.AfterFreehand -= new EventHandler<AfterFreehandEventArgs>(this._rsTargetMove);
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(this._pickPoint);
            GraphicControl.ActiveGraphicControl.MouseDoubleClick -= new MouseEventHandler(this._mouseDoubleClick);
            this._prev.Dispose();
            Selection.SelectedObjects.Clear();
            UIEnvironment.Windows.Remove(tw);
        }


        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
        }
        #endregion

        /// <summary>
        /// Opens the overlap calculator for the manual line array. The interval it returns is
        /// rounded to 5 decimals, so 0.0333333 becomes 0.03333, before it is put into the manual
        /// interval box.
        /// </summary>
        private void m_btnManualSetOverlap_Click(object sender, EventArgs e)
        {
            FormOverlapCalc form = new FormOverlapCalc();
            form.ClickOK += new OnClickOK(
                delegate(double interval)
                {
                    this.m_intv.Value = System.Math.Round(interval, 5);
                });
            form.ShowDialog();
        }

        /// <summary>
        /// Same calculator as the manual button, but the result goes into the pattern interval box.
        /// </summary>
        private void m_btnAutoSetOverlap_Click(object sender, EventArgs e)
        {
            FormOverlapCalc form = new FormOverlapCalc();
            form.ClickOK += new OnClickOK(
                delegate(double interval)
                {
                    this.m_patternIntv.Value = System.Math.Round(interval, 5);
                });
            form.ShowDialog();
        }

        #region designer code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. The three option groups share the location below the frame
        /// picker, which is why _updateSensitivity shows only one of them and restacks the panel.
        /// The interval boxes have a minimum of 0.0001, which keeps the width-over-interval count
        /// division finite.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.m_comboCreateType = new ComboBox();
            this.m_grpWireList = new GroupBox();
            this.m_btnAllWire = new Button();
            this.m_btnDelWire = new Button();
            this.m_lbSelList = new ListBox();
            this.m_btnDefault = new Button();
            this.m_btnCancel = new Button();
            this.m_btnOK = new Button();
            this.m_panel1 = new Panel();
            this.m_grpType = new GroupBox();
            this.m_rtPolyline = new RadioButton();
            this.m_rtLine = new RadioButton();
            this.m_rtSpline = new RadioButton();
            this.m_grpParam = new GroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel6 = new TableLayoutPanel();
            this.m_repeat = new NumericTextBox();
            this.m_length = new NumericTextBox();
            this.m_angle = new NumericTextBox();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.m_intv = new NumericTextBox();
            this.m_btnManualSetOverlap = new Button();
            this.m_grpPatternParam = new GroupBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.m_patternAngle = new NumericTextBox();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.m_btnAutoSetOverlap = new Button();
            this.m_patternIntv = new NumericTextBox();
            this.m_grpSpline = new GroupBox();
            this.m_btnModify1 = new Button();
            this.m_btnDel1 = new Button();
            this.m_btnAdd1 = new Button();
            this.m_lbPointSet = new ListBox();
            this.positionControl1 = new PositionControl();
            this.m_grpPatternPic = new GroupBox();
            this.m_pBox = new PictureBox();
            this.toolTip1 = new ToolTip(this.components);
            this.ucFramePicker = new UCFramePicker();
            this.m_grpWireList.SuspendLayout();
            this.m_panel1.SuspendLayout();
            this.m_grpType.SuspendLayout();
            this.m_grpParam.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.m_grpPatternParam.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.m_grpSpline.SuspendLayout();
            this.m_grpPatternPic.SuspendLayout();
            ((ISupportInitialize)this.m_pBox).BeginInit();
            this.SuspendLayout();
            // 
            // m_comboCreateType
            // 
            this.m_comboCreateType.Dock = DockStyle.Top;
            this.m_comboCreateType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_comboCreateType.FormattingEnabled = true;
            this.m_comboCreateType.Location = new Point(0, 0);
            this.m_comboCreateType.Name = "m_comboCreateType";
            this.m_comboCreateType.Size = new Size(260, 21);
            this.m_comboCreateType.TabIndex = 7;
            this.m_comboCreateType.SelectedIndexChanged += new EventHandler(this.m_comboCreateType_SelectedIndexChanged);
            // 
            // m_grpWireList
            // 
            this.m_grpWireList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grpWireList.Controls.Add(this.m_btnAllWire);
            this.m_grpWireList.Controls.Add(this.m_btnDelWire);
            this.m_grpWireList.Controls.Add(this.m_lbSelList);
            this.m_grpWireList.Cursor = Cursors.Default;
            this.m_grpWireList.Location = new Point(3, 23);
            this.m_grpWireList.Name = "m_grpWireList";
            this.m_grpWireList.Size = new Size(254, 228);
            this.m_grpWireList.TabIndex = 8;
            this.m_grpWireList.TabStop = false;
            this.m_grpWireList.Text = Process.App.Resources.SelectedCurve;
            // 
            // m_btnAllWire
            // 
            this.m_btnAllWire.Location = new Point(184, 195);
            this.m_btnAllWire.Name = "m_btnAllWire";
            this.m_btnAllWire.Size = new Size(32, 32);
            this.m_btnAllWire.TabIndex = 5;
            this.m_btnAllWire.UseVisualStyleBackColor = true;
            this.m_btnAllWire.Click += new EventHandler(this.m_btnAllWire_Click);
            // 
            // m_btnDelWire
            // 
            this.m_btnDelWire.Location = new Point(218, 195);
            this.m_btnDelWire.Name = "m_btnDelWire";
            this.m_btnDelWire.Size = new Size(32, 32);
            this.m_btnDelWire.TabIndex = 5;
            this.m_btnDelWire.UseVisualStyleBackColor = true;
            this.m_btnDelWire.Click += new EventHandler(this.m_btnDelWire_Click);
            // 
            // m_lbSelList
            // 
            this.m_lbSelList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_lbSelList.FormattingEnabled = true;
            this.m_lbSelList.Location = new Point(5, 17);
            this.m_lbSelList.Margin = new Padding(4);
            this.m_lbSelList.Name = "m_lbSelList";
            this.m_lbSelList.SelectionMode = SelectionMode.MultiExtended;
            this.m_lbSelList.Size = new Size(246, 173);
            this.m_lbSelList.TabIndex = 4;
            this.m_lbSelList.SelectedIndexChanged += new EventHandler(this.m_lbSelList_SelectedIndexChanged);
            // 
            // m_btnDefault
            // 
            this.m_btnDefault.AccessibleDescription = "_refreshListBox";
            this.m_btnDefault.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_btnDefault.Location = new Point(1, 3);
            this.m_btnDefault.Margin = new Padding(4);
            this.m_btnDefault.Name = "m_btnDefault";
            this.m_btnDefault.Size = new Size(75, 23);
            this.m_btnDefault.TabIndex = 11;
            this.m_btnDefault.Text = Process.App.Resources.Recommend;
            this.m_btnDefault.UseVisualStyleBackColor = true;
            this.m_btnDefault.Click += new EventHandler(this.m_btnDefault_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.AccessibleDescription = "_refreshListBox";
            this.m_btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_btnCancel.Location = new Point(157, 3);
            this.m_btnCancel.Margin = new Padding(4);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new Size(75, 23);
            this.m_btnCancel.TabIndex = 10;
            this.m_btnCancel.Text = Process.App.Resources.Cancel;
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnOK
            // 
            this.m_btnOK.AccessibleDescription = "_refreshListBox";
            this.m_btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_btnOK.Location = new Point(79, 3);
            this.m_btnOK.Margin = new Padding(4);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new Size(75, 23);
            this.m_btnOK.TabIndex = 9;
            this.m_btnOK.Text = Process.App.Resources.OK;
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new EventHandler(this.m_btnOK_Click);
            // 
            // m_panel1
            // 
            this.m_panel1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_panel1.Controls.Add(this.m_btnOK);
            this.m_panel1.Controls.Add(this.m_btnDefault);
            this.m_panel1.Controls.Add(this.m_btnCancel);
            this.m_panel1.Location = new Point(26, 252);
            this.m_panel1.Name = "m_panel1";
            this.m_panel1.Size = new Size(234, 30);
            this.m_panel1.TabIndex = 12;
            // 
            // m_grpType
            // 
            this.m_grpType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grpType.Controls.Add(this.m_rtPolyline);
            this.m_grpType.Controls.Add(this.m_rtLine);
            this.m_grpType.Controls.Add(this.m_rtSpline);
            this.m_grpType.Location = new Point(3, 23);
            this.m_grpType.Name = "m_grpType";
            this.m_grpType.Size = new Size(254, 41);
            this.m_grpType.TabIndex = 6;
            this.m_grpType.TabStop = false;
            this.m_grpType.Text = Process.App.Resources.Type;
            // 
            // m_rtPolyline
            // 
            this.m_rtPolyline.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_rtPolyline.Location = new Point(187, 16);
            this.m_rtPolyline.Margin = new Padding(2);
            this.m_rtPolyline.Name = "m_rtPolyline";
            this.m_rtPolyline.Size = new Size(66, 17);
            this.m_rtPolyline.TabIndex = 5;
            this.m_rtPolyline.TabStop = true;
            this.m_rtPolyline.Text = "Polyline";
            this.m_rtPolyline.UseVisualStyleBackColor = true;
            // 
            // m_rtLine
            // 
            this.m_rtLine.Checked = true;
            this.m_rtLine.Location = new Point(19, 16);
            this.m_rtLine.Margin = new Padding(2);
            this.m_rtLine.Name = "m_rtLine";
            this.m_rtLine.Size = new Size(78, 18);
            this.m_rtLine.TabIndex = 3;
            this.m_rtLine.TabStop = true;
            this.m_rtLine.Text = "Line Array";
            this.m_rtLine.UseVisualStyleBackColor = true;
            this.m_rtLine.CheckedChanged += new EventHandler(this.m_rtLine_CheckedChanged);
            // 
            // m_rtSpline
            // 
            this.m_rtSpline.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_rtSpline.Location = new Point(112, 16);
            this.m_rtSpline.Margin = new Padding(2);
            this.m_rtSpline.Name = "m_rtSpline";
            this.m_rtSpline.Size = new Size(54, 17);
            this.m_rtSpline.TabIndex = 4;
            this.m_rtSpline.TabStop = true;
            this.m_rtSpline.Text = Process.App.Resources.Spline;
            this.m_rtSpline.UseVisualStyleBackColor = true;
            this.m_rtSpline.CheckedChanged += new EventHandler(this.m_rtSpline_CheckedChanged);
            // 
            // m_grpParam
            // 
            this.m_grpParam.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grpParam.Controls.Add(this.tableLayoutPanel1);
            this.m_grpParam.Location = new Point(3, 222);
            this.m_grpParam.Name = "m_grpParam";
            this.m_grpParam.Size = new Size(254, 103);
            this.m_grpParam.TabIndex = 7;
            this.m_grpParam.TabStop = false;
            this.m_grpParam.Text = Process.App.Resources.Parameters;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel6, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_length, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_angle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(248, 84);
            this.tableLayoutPanel1.TabIndex = 69;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.m_repeat, 0, 0);
            this.tableLayoutPanel6.Dock = DockStyle.Fill;
            this.tableLayoutPanel6.Location = new Point(127, 45);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel6.Size = new Size(118, 36);
            this.tableLayoutPanel6.TabIndex = 16;
            // 
            // m_repeat
            // 
            this.m_repeat.Dock = DockStyle.Fill;
            this.m_repeat.ErrorProviderControl = null;
            this.m_repeat.ExpressionErrorString = "Bad Expression";
            this.m_repeat.LabelText = Process.App.Resources.Count + " (xN)";
            this.m_repeat.Location = new Point(3, 3);
            this.m_repeat.MaxValue = 1000000000D;
            this.m_repeat.MaxValueErrorString = "Value exceeds maximum";
            this.m_repeat.MinValue = 0D;
            this.m_repeat.MinValueErrorString = "Value is below minimum";
            this.m_repeat.Name = "m_repeat";
            this.m_repeat.NumDecimals = 0;
            this.m_repeat.Quantity = BuiltinQuantity.None;
            this.m_repeat.ReadOnly = false;
            this.m_repeat.ShowLabel = true;
            this.m_repeat.Size = new Size(112, 34);
            this.m_repeat.StepSize = 1D;
            this.m_repeat.TabIndex = 14;
            this.m_repeat.Text = "numericTextBox1";
            this.m_repeat.UserEdited = false;
            this.m_repeat.Value = 0D;
            this.m_repeat.ValueChanged += new EventHandler(this.m_repeat_ValueChanged);
            // 
            // m_length
            // 
            this.m_length.Dock = DockStyle.Fill;
            this.m_length.ErrorProviderControl = null;
            this.m_length.ExpressionErrorString = "Bad Expression";
            this.m_length.LabelText = Process.App.Resources.Length;
            this.m_length.Location = new Point(127, 3);
            this.m_length.MaxValue = 1000000000D;
            this.m_length.MaxValueErrorString = "Value exceeds maximum";
            this.m_length.MinValue = 0D;
            this.m_length.MinValueErrorString = "Value is below minimum";
            this.m_length.Name = "m_length";
            this.m_length.NumDecimals = 3;
            this.m_length.Quantity = BuiltinQuantity.Length;
            this.m_length.ReadOnly = false;
            this.m_length.ShowLabel = true;
            this.m_length.Size = new Size(118, 34);
            this.m_length.StepSize = 1D;
            this.m_length.TabIndex = 15;
            this.m_length.Text = "numericTextBox3";
            this.m_length.UserEdited = false;
            this.m_length.Value = 0D;
            this.m_length.ValueChanged += new EventHandler(this.m_length_ValueChanged);
            // 
            // m_angle
            // 
            this.m_angle.Dock = DockStyle.Fill;
            this.m_angle.ErrorProviderControl = null;
            this.m_angle.ExpressionErrorString = "Bad Expression";
            this.m_angle.LabelText = Process.App.Resources.AngleFromX;
            this.m_angle.Location = new Point(3, 3);
            this.m_angle.MaxValue = 180D;
            this.m_angle.MaxValueErrorString = "Value exceeds maximum";
            this.m_angle.MinValue = 0D;
            this.m_angle.MinValueErrorString = "Value is below minimum";
            this.m_angle.Name = "m_angle";
            this.m_angle.NumDecimals = 3;
            this.m_angle.Quantity = BuiltinQuantity.Angle;
            this.m_angle.ReadOnly = false;
            this.m_angle.ShowLabel = true;
            this.m_angle.Size = new Size(118, 34);
            this.m_angle.StepSize = 1D;
            this.m_angle.TabIndex = 14;
            this.m_angle.Text = "numericTextBox1";
            this.m_angle.UserEdited = false;
            this.m_angle.Value = 0D;
            this.m_angle.ValueChanged += new EventHandler(this.m_angle_ValueChanged);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 75.42373F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 24.57627F));
            this.tableLayoutPanel3.Controls.Add(this.m_intv, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_btnManualSetOverlap, 1, 0);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(3, 45);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel3.Size = new Size(118, 36);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // m_intv
            // 
            this.m_intv.Dock = DockStyle.Fill;
            this.m_intv.ErrorProviderControl = null;
            this.m_intv.ExpressionErrorString = "Bad Expression";
            this.m_intv.LabelText = Process.App.Resources.Interval;
            this.m_intv.Location = new Point(3, 3);
            this.m_intv.MaxValue = 1000000000D;
            this.m_intv.MaxValueErrorString = "Value exceeds maximum";
            this.m_intv.MinValue = 0.0001D;
            this.m_intv.MinValueErrorString = "Value is below minimum";
            this.m_intv.Name = "m_intv";
            this.m_intv.NumDecimals = 3;
            this.m_intv.Quantity = BuiltinQuantity.Length;
            this.m_intv.ReadOnly = false;
            this.m_intv.ShowLabel = true;
            this.m_intv.Size = new Size(83, 34);
            this.m_intv.StepSize = 1D;
            this.m_intv.TabIndex = 15;
            this.m_intv.Text = "numericTextBox2";
            this.m_intv.UserEdited = false;
            this.m_intv.Value = 0D;
            this.m_intv.ValueChanged += new EventHandler(this.m_intv_ValueChanged);
            // 
            // m_btnManualSetOverlap
            // 
            this.m_btnManualSetOverlap.Dock = DockStyle.Bottom;
            this.m_btnManualSetOverlap.Location = new Point(92, 11);
            this.m_btnManualSetOverlap.Name = "m_btnManualSetOverlap";
            this.m_btnManualSetOverlap.Size = new Size(23, 22);
            this.m_btnManualSetOverlap.TabIndex = 14;
            this.toolTip1.SetToolTip(this.m_btnManualSetOverlap, "Overlapping Calculation");
            this.m_btnManualSetOverlap.UseVisualStyleBackColor = true;
            this.m_btnManualSetOverlap.Click += new EventHandler(this.m_btnManualSetOverlap_Click);
            // 
            // m_grpPatternParam
            // 
            this.m_grpPatternParam.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grpPatternParam.Controls.Add(this.tableLayoutPanel2);
            this.m_grpPatternParam.Location = new Point(3, 222);
            this.m_grpPatternParam.Name = "m_grpPatternParam";
            this.m_grpPatternParam.Size = new Size(254, 64);
            this.m_grpPatternParam.TabIndex = 8;
            this.m_grpPatternParam.TabStop = false;
            this.m_grpPatternParam.Text = Process.App.Resources.Parameters;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel5, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 1, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new Size(248, 45);
            this.tableLayoutPanel2.TabIndex = 15;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel5.Controls.Add(this.m_patternAngle, 0, 0);
            this.tableLayoutPanel5.Dock = DockStyle.Fill;
            this.tableLayoutPanel5.Location = new Point(3, 3);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel5.Size = new Size(118, 39);
            this.tableLayoutPanel5.TabIndex = 2;
            // 
            // m_patternAngle
            // 
            this.m_patternAngle.Dock = DockStyle.Fill;
            this.m_patternAngle.ErrorProviderControl = null;
            this.m_patternAngle.ExpressionErrorString = "Bad Expression";
            this.m_patternAngle.LabelText = Process.App.Resources.AngleFromX;
            this.m_patternAngle.Location = new Point(3, 3);
            this.m_patternAngle.MaxValue = 180D;
            this.m_patternAngle.MaxValueErrorString = "Value exceeds maximum";
            this.m_patternAngle.MinValue = 0D;
            this.m_patternAngle.MinValueErrorString = "Value is below minimum";
            this.m_patternAngle.Name = "m_patternAngle";
            this.m_patternAngle.NumDecimals = 2;
            this.m_patternAngle.Quantity = BuiltinQuantity.Angle;
            this.m_patternAngle.ReadOnly = false;
            this.m_patternAngle.ShowLabel = true;
            this.m_patternAngle.Size = new Size(112, 34);
            this.m_patternAngle.StepSize = 1D;
            this.m_patternAngle.TabIndex = 16;
            this.m_patternAngle.UserEdited = false;
            this.m_patternAngle.Value = 0D;
            this.m_patternAngle.ValueChanged += new EventHandler(this.m_patternAngle_ValueChanged);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 75.42373F));
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 24.57627F));
            this.tableLayoutPanel4.Controls.Add(this.m_btnAutoSetOverlap, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.m_patternIntv, 0, 0);
            this.tableLayoutPanel4.Dock = DockStyle.Fill;
            this.tableLayoutPanel4.Location = new Point(127, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel4.Size = new Size(118, 39);
            this.tableLayoutPanel4.TabIndex = 2;
            // 
            // m_btnAutoSetOverlap
            // 
            this.m_btnAutoSetOverlap.Dock = DockStyle.Bottom;
            this.m_btnAutoSetOverlap.Location = new Point(92, 14);
            this.m_btnAutoSetOverlap.Name = "m_btnAutoSetOverlap";
            this.m_btnAutoSetOverlap.Size = new Size(23, 22);
            this.m_btnAutoSetOverlap.TabIndex = 16;
            this.toolTip1.SetToolTip(this.m_btnAutoSetOverlap, "Overlapping Calculation");
            this.m_btnAutoSetOverlap.UseVisualStyleBackColor = true;
            this.m_btnAutoSetOverlap.Click += new EventHandler(this.m_btnAutoSetOverlap_Click);
            // 
            // m_patternIntv
            // 
            this.m_patternIntv.Dock = DockStyle.Fill;
            this.m_patternIntv.ErrorProviderControl = null;
            this.m_patternIntv.ExpressionErrorString = "Bad Expression";
            this.m_patternIntv.LabelText = Process.App.Resources.Interval;
            this.m_patternIntv.Location = new Point(3, 3);
            this.m_patternIntv.MaxValue = 1000000000D;
            this.m_patternIntv.MaxValueErrorString = "Value exceeds maximum";
            this.m_patternIntv.MinValue = 0.0001D;
            this.m_patternIntv.MinValueErrorString = "Value is below minimum";
            this.m_patternIntv.Name = "m_patternIntv";
            this.m_patternIntv.NumDecimals = 2;
            this.m_patternIntv.Quantity = BuiltinQuantity.Length;
            this.m_patternIntv.ReadOnly = false;
            this.m_patternIntv.ShowLabel = true;
            this.m_patternIntv.Size = new Size(83, 34);
            this.m_patternIntv.StepSize = 1D;
            this.m_patternIntv.TabIndex = 15;
            this.m_patternIntv.Text = "numericTextBox1";
            this.m_patternIntv.UserEdited = false;
            this.m_patternIntv.Value = 0D;
            this.m_patternIntv.ValueChanged += new EventHandler(this.m_patternIntv_ValueChanged);
            // 
            // m_grpSpline
            // 
            this.m_grpSpline.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grpSpline.Controls.Add(this.m_btnModify1);
            this.m_grpSpline.Controls.Add(this.m_btnDel1);
            this.m_grpSpline.Controls.Add(this.m_btnAdd1);
            this.m_grpSpline.Controls.Add(this.m_lbPointSet);
            this.m_grpSpline.Controls.Add(this.positionControl1);
            this.m_grpSpline.Location = new Point(3, 222);
            this.m_grpSpline.Name = "m_grpSpline";
            this.m_grpSpline.Size = new Size(254, 227);
            this.m_grpSpline.TabIndex = 14;
            this.m_grpSpline.TabStop = false;
            this.m_grpSpline.Text = Process.App.Resources.SpecifyPoints;
            // 
            // m_btnModify1
            // 
            this.m_btnModify1.Location = new Point(218, 189);
            this.m_btnModify1.Name = "m_btnModify1";
            this.m_btnModify1.Size = new Size(32, 32);
            this.m_btnModify1.TabIndex = 13;
            this.toolTip1.SetToolTip(this.m_btnModify1, "Modify selected point.");
            this.m_btnModify1.UseVisualStyleBackColor = true;
            this.m_btnModify1.Click += new EventHandler(this.m_btnModify1_Click);
            // 
            // m_btnDel1
            // 
            this.m_btnDel1.Location = new Point(187, 189);
            this.m_btnDel1.Name = "m_btnDel1";
            this.m_btnDel1.Size = new Size(32, 32);
            this.m_btnDel1.TabIndex = 12;
            this.toolTip1.SetToolTip(this.m_btnDel1, "Delete selected point(s).");
            this.m_btnDel1.UseVisualStyleBackColor = true;
            this.m_btnDel1.Click += new EventHandler(this.m_btnDel1_Click);
            // 
            // m_btnAdd1
            // 
            this.m_btnAdd1.Location = new Point(156, 189);
            this.m_btnAdd1.Name = "m_btnAdd1";
            this.m_btnAdd1.Size = new Size(32, 32);
            this.m_btnAdd1.TabIndex = 9;
            this.toolTip1.SetToolTip(this.m_btnAdd1, "Add point.");
            this.m_btnAdd1.UseVisualStyleBackColor = true;
            this.m_btnAdd1.Click += new EventHandler(this.m_btnAdd1_Click);
            // 
            // m_lbPointSet
            // 
            this.m_lbPointSet.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_lbPointSet.FormattingEnabled = true;
            this.m_lbPointSet.Location = new Point(6, 64);
            this.m_lbPointSet.Name = "m_lbPointSet";
            this.m_lbPointSet.SelectionMode = SelectionMode.MultiExtended;
            this.m_lbPointSet.Size = new Size(242, 121);
            this.m_lbPointSet.TabIndex = 11;
            this.m_lbPointSet.SelectedIndexChanged += new EventHandler(this.m_lbPointSet_SelectedIndexChanged);
            // 
            // positionControl1
            // 
            this.positionControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.positionControl1.ErrorProviderControl = null;
            this.positionControl1.ExpressionErrorString = "Bad Expression";
            this.positionControl1.LabelQuantity = BuiltinQuantity.Length;
            this.positionControl1.LabelText = Process.App.Resources.Point;
            this.positionControl1.Location = new Point(6, 21);
            this.positionControl1.MaxValueErrorString = "Value exceeds maximum";
            this.positionControl1.MinValueErrorString = "Value is below minimum";
            this.positionControl1.Name = "positionControl1";
            this.positionControl1.NumTextBoxes = 3;
            this.positionControl1.ReadOnly = false;
            this.positionControl1.RefCoordSys = null;
            this.positionControl1.ShowLabel = true;
            this.positionControl1.Size = new Size(242, 34);
            this.positionControl1.TabIndex = 9;
            this.positionControl1.Text = "positionControl1";
            this.positionControl1.VerticalLayout = false;
            // 
            // m_grpPatternPic
            // 
            this.m_grpPatternPic.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grpPatternPic.Controls.Add(this.m_pBox);
            this.m_grpPatternPic.Location = new Point(3, 64);
            this.m_grpPatternPic.Name = "m_grpPatternPic";
            this.m_grpPatternPic.Size = new Size(254, 158);
            this.m_grpPatternPic.TabIndex = 9;
            this.m_grpPatternPic.TabStop = false;
            this.m_grpPatternPic.Text = "Schema";
            // 
            // m_pBox
            // 
            this.m_pBox.Dock = DockStyle.Fill;
            this.m_pBox.Location = new Point(3, 16);
            this.m_pBox.Name = "m_pBox";
            this.m_pBox.Size = new Size(248, 139);
            this.m_pBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pBox.TabIndex = 0;
            this.m_pBox.TabStop = false;
            // 
            // ucFramePicker
            // 
            this.ucFramePicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ucFramePicker.Location = new Point(3, 64);
            this.ucFramePicker.Name = "ucFramePicker";
            this.ucFramePicker.Size = new Size(254, 158);
            this.ucFramePicker.TabIndex = 13;
            this.ucFramePicker.ValueChanged += new ValueChangedHandler(this.ucFramePicker_ValueChanged);
            this.ucFramePicker.SizeChanged += new EventHandler(this.ucFramePicker_SizeChanged);
            // 
            // UCProjectCurve
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_grpParam);
            this.Controls.Add(this.m_grpPatternParam);
            this.Controls.Add(this.m_panel1);
            this.Controls.Add(this.m_comboCreateType);
            this.Controls.Add(this.m_grpSpline);
            this.Controls.Add(this.m_grpPatternPic);
            this.Controls.Add(this.ucFramePicker);
            this.Controls.Add(this.m_grpType);
            this.Controls.Add(this.m_grpWireList);
            this.Name = "UCProjectCurve";
            this.Size = new Size(260, 455);
            this.m_grpWireList.ResumeLayout(false);
            this.m_panel1.ResumeLayout(false);
            this.m_grpType.ResumeLayout(false);
            this.m_grpParam.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.m_grpPatternParam.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.m_grpSpline.ResumeLayout(false);
            this.m_grpPatternPic.ResumeLayout(false);
            ((ISupportInitialize)this.m_pBox).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
