/*
 * Lets the user define a frame, as an origin and an Euler ZYX orientation relative to a work
 * object, and keeps a frame shown in the active station in step with the position and orientation
 * text controls. Init must run first: it creates that frame, adds it to the station, takes the
 * graphics picker and subscribes to project-object changes, and CleanBeforeExit undoes these.
 * Edits in the text controls rewrite the frame's global matrix and raise ValueChanged, while
 * freehand moves of the frame come back through the change handler and rewrite the text controls.
 * Graphic picks on faces or wires, and fixed-axis choices in the combo box, compute a point and
 * direction and push them through the global setters. The text controls hold work object
 * coordinates, and the InGlobal properties convert them through the work object's ObjectFrame
 * global matrix.
 */
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Process.App;
using System.Collections.Generic;
using System.Drawing;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public partial class UCFramePicker : UserControl
    {
        /// <summary>
        /// Work object whose ObjectFrame defines the coordinates in the text controls; null until
        /// Init, and the InGlobal setters use it without a null check.
        /// </summary>
        private RsWorkObject _wobj;
        private Frame _frame;
        /// <summary>
        /// Only the first entry is read, and only by the Body_X, Body_Y and Body_Z choices, which
        /// do nothing when the list is empty.
        /// </summary>
        private List<Face> _faces;

        //picker
        private GraphicPicker _picker;

        /// <summary>
        /// Identity until Init has created the frame.
        /// </summary>
        public Matrix4 FrameInGlobal
        {
            get
            {
                if (_frame == null)
                    return Matrix4.Identity;
                return _frame.Transform.GlobalMatrix;
            }
        }

        public Frame Frame
        {
            get { return _frame; }
        }

        //a interface notify the callers that something changed
        public event ValueChangedHandler ValueChanged;

        /// <summary>
        /// The getter maps the work-object position into global coordinates with the object frame
        /// matrix and gives the zero vector when no work object is set; the setter maps the other
        /// way and writes only when the value differs, so an update echoed back from the frame does
        /// not rewrite the control again.
        /// </summary>
        public Vector3 PointInGlobal
        {
            get
            {
                if (_wobj != null)
                {
                    return m_position.Value.TransformPoint(_wobj.ObjectFrame.GlobalMatrix, Matrix4.Identity);
                }
                return Vector3.ZeroVector;
            }
            set
            {
                Vector3 posInWobj = value.TransformPoint(Matrix4.Identity, _wobj.ObjectFrame.GlobalMatrix);
                if (!posInWobj.AlmostEquals(m_position.Value))
                    m_position.Value = posInWobj;
            }
        }

        /// <summary>
        /// The getter builds a rotation-only matrix from the Euler angles, left-multiplies it by
        /// the object frame matrix and reads the Euler ZYX angles back; the setter multiplies by
        /// the inverse of the object frame matrix instead. The translation of the matrices plays no
        /// part in the angles returned.
        /// </summary>
        public Vector3 OrientationInGlobal
        {
            get
            {
                if (_wobj != null)
                {
                    Matrix4 orientationInWobj = new Matrix4(Vector3.ZeroVector, m_orientation.Value);
                    Matrix4 orientationInBase = _wobj.ObjectFrame.GlobalMatrix.Multiply(orientationInWobj);
                    return orientationInBase.EulerZYX;
                }
                return Vector3.ZeroVector;
            }
            set
            {
                Matrix4 orientationInBase = new Matrix4(Vector3.ZeroVector, value);
                Matrix4 orientationInWobj = _wobj.ObjectFrame.GlobalMatrix.Inverse().Multiply(orientationInBase);
                if (!m_orientation.Value.AlmostEquals(orientationInWobj.EulerZYX))
                    m_orientation.Value = orientationInWobj.EulerZYX;
            }
        }

        /// <summary>
        /// Raw work-object position of the text control; the setter writes only on a real change.
        /// </summary>
        public Vector3 PointInWobj
        {
            get
            {
                return m_position.Value;
            }
            set
            {
                if(!m_position.Value.AlmostEquals(value))
                    m_position.Value = value;
            }
        }

        /// <summary>
        /// Raw work-object Euler angles of the text control; the setter writes only on a real
        /// change.
        /// </summary>
        public Vector3 OrientationInWobj
        {
            get
            {
                return m_orientation.Value;
            }
            set
            {
                if (!m_orientation.Value.AlmostEquals(value))
                    m_orientation.Value = value;
            }
        }

        /// <summary>
        /// UI Control
        /// </summary>
        public UCFramePicker()
        {
            InitializeComponent();
            // Localized texts replace the designer's fixed labels, so InitializeComponent has to
            // run before them.
            m_grpSpecifyFrame.Text = Process.App.Resources.SpecifyFrame;
            m_position.LabelText = Process.App.Resources.Originmm;
            m_orientation.LabelText = Process.App.Resources.Orientationdeg;
            m_btnReverse.Image = ResManager.GetImage("_11_Reverse_28_28");
            // The combo box lists the enum names in declaration order, so SelectedIndex equals the
            // enum value, which Init and the selection handler rely on.
            m_selectType.DataSource = Enum.GetNames(typeof(VectorSelectionType));
            // Fits the control height to the expanded or collapsed group box.
            _updateUISensitivity();
            
        }
        /// <summary>
        /// update the size of the control
        /// </summary>
        private void _updateUISensitivity()
        {
            // Collapsed height is the group box top plus 17, giving 17 with the designer layout;
            // expanded height is the bottom of the reverse button plus 6, giving 122 + 32 + 6 =
            // 160.
            if (m_grpSpecifyFrame.Collapsed)
            {
                this.Size = new Size(this.Size.Width, m_grpSpecifyFrame.Location.Y + 17);
            }
            else
            {
                this.Size = new Size(this.Size.Width, m_btnReverse.Location.Y + m_btnReverse.Size.Height + 6);
            }
        }

        /// <summary>
        /// expand or collapse the UI
        /// </summary>
        /// <param name="col">True for collapsed, false for expanded</param>
        public void Collapsed(bool col)
        {
            // The control is resized by the CollapseChanged handler wired in the designer, not
            // here.
            m_grpSpecifyFrame.Collapsed = col;
        }

        /// <summary>
        /// create a new temp frame on working object, and add to the station
        /// </summary>
        /// <param name="mtx">At first, a frame converted from the matrix</param>
        public void Init(VectorSelectionType type, Matrix4 mtx, RsWorkObject wobj, List<Face> faces)
        {            
            //create my own frame
            _frame = new Frame();
            // The frame has to exist before the text controls are written, because their change
            // events reach m_position_Change and m_orientation_Click, which write the frame's
            // matrix.
            _faces = faces;
            _wobj = wobj;
            // The matrix is read in work object coordinates; _wobj must be set before this line,
            // since PointInGlobal and OrientationInGlobal convert through it.
            PointInWobj = mtx.Translation;
            OrientationInWobj = mtx.EulerZYX;
            // Places the station frame at the global equivalent of the values just written to the
            // controls.
            _frame.Transform.GlobalMatrix = new Matrix4(PointInGlobal, OrientationInGlobal);
            Station.ActiveStation.Frames.Add(_frame);            
            _frame.Name = "VectorFrame";
            _frame.ShowName = true;
            _frame.Visible = true;
            // 300 / 1000.0 gives a frame size of 0.3.
            _frame.FrameSize = 300 / 1000.0;
            // The picker is taken before the combo index is set, so the selection handler
            // configures it rather than returning early.
            _picker = GraphicControl.ActiveGraphicControl.Picker;

            m_selectType.SelectedIndex = (int)type;

            //receive the frame changed
            ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler(_frameChangedHandler);    
        }

        /// <summary>
        /// handler for frame changed notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _frameChangedHandler(object sender, ProjectObjectChangedEventArgs e)
        {
            // Reacts only to property changes of this control's own frame, such as a freehand
            // move, and copies its global pose back into the text controls through the global
            // setters.
            if (e.ChangedObject is Frame && e.ChangeType == ProjectObjectChangeType.PropertyValue)
            {
                if (e.ChangedObject == _frame)
                {
                    PointInGlobal = _frame.Transform.GlobalMatrix.Translation;
                    OrientationInGlobal = _frame.Transform.GlobalMatrix.EulerZYX;
                }
            }
        }

        /// <summary>
        /// Start the freehand
        /// </summary>
        /// <param name="mode">Freehand Mode</param>
        public void ActiveFreeHand(FreehandMode mode)
        {
            // Leaves the frame as the only selected object so the freehand tool acts on it.
            Selection.SelectedObjects.Clear();
            Selection.SelectedObjects.Add(_frame);
            UIHelper.ShowFreeHand();
            UIHelper.SetFreeHandMode(mode);
        }

        /// <summary>
        /// start the picker, and wait the selection of picker
        /// </summary>
        public void Active()
        {
            // Subscribes to the static pick event; Deactive removes the handler again, and the
            // Enter handlers call Deactive first so it is not added twice.
            GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);
        }

        /// <summary>
        /// terminate the picker
        /// </summary>
        public void Deactive()
        {
            //finish the process
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
            Selection.SelectedObjects.Clear();
        }

        /// <summary>
        /// dispose the frame
        /// </summary>
        public void CleanBeforeExit()
        {
            // Removes the frame from the station, stops listening for frame changes and stops
            // picking, leaving nothing selected.
            if (Station.ActiveStation.Frames.Contains(_frame))
            {
                Station.ActiveStation.Frames.Remove(_frame);
            }
            ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(_frameChangedHandler);
            Deactive();
            Selection.SelectedObjects.Clear();
        }

        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            // A pick with no object is ignored and leaves picking active; any other pick ends with
            // Deactive, so each activation takes one pick.
            if (e.PickedObject == null) return;
            try
            {
                if ((e.PickedObject is Face))
                {
                    // Index 0 takes the surface normal at the picked point, index 2 the tangent of
                    // the face edge nearest the pick, and index 1, for wires, the tangent of the
                    // wire edge; other indices change nothing.
                    if (m_selectType.SelectedIndex == 0) //surface
                    {
                        Face face = e.PickedObject as Face;
                        Vector3 normal = new Vector3(0, 0, 0);
                        Vector3 firstDirivative = new Vector3(0, 0, 0);
                        face.GetNormalToSurface(e.PickedPosition, ref normal, ref firstDirivative);
                        _setDirectionAsOrientation(normal, firstDirivative);
                    }
                    else if (m_selectType.SelectedIndex == 2)   //tangent
                    {
                        Face face = e.PickedObject as Face;
                        // The picked position is global, so it is moved into the body's local
                        // coordinates to find the edge and its parameter, and the tangent is
                        // turned back into global coordinates with MultiplyVector.
                        Matrix4 matBase = face.Body.Transform.GlobalMatrix;
                        Matrix4 matBaseInv = face.Body.Transform.GlobalMatrix.Inverse();
                        Edge edge = GeometryHelper.FindEdgeByPoint(face, matBaseInv.MultiplyPoint(e.PickedPosition));
                        // No edge near the pick leaves the frame unchanged; Deactive is skipped by
                        // this return.
                        if (edge == null)
                        {
                            return;
                        }

                        //we calculate parameter of the trim curve
                        double dParameter = edge.GetParameterAtPoint(matBaseInv.MultiplyPoint(e.PickedPosition));
                        ParameterRange range = new ParameterRange();
                        if (edge.GetParameterRange(ref range))
                        {
                            // An out-of-range negative parameter on a circular edge is shifted by
                            // one turn, for example -π/2 becomes 3π/2.
                            if ((dParameter < range.Start) || (dParameter > range.End))
                            {
                                if (dParameter < 0.0 && edge.EdgeType == EdgeType.Circular)
                                {
                                    dParameter += 2.0 * System.Math.PI; // circular edges are specified in the range 0-2PI not -pi/2 to +pi/2
                                }
                            }
                        }
                        // A parameter that is still invalid leaves the frame unchanged.
                        if (edge.IsParameterValid(dParameter) == true)
                        {
                            _setDirectionAsOrientation(e.PickedPosition, 
                                matBase.MultiplyVector(edge.GetTangent(dParameter)));
                        }
                    }
                }
                else if ((e.PickedObject is Wire))
                {
                    if (m_selectType.SelectedIndex == 1)  //wire
                    {
                        Wire wire = e.PickedObject as Wire;
                        // Same local-coordinate round trip as for face edges, using the wire's
                        // body transform.
                        Matrix4 matBaseInv = wire.Body.Transform.GlobalMatrix.Inverse();
                        Matrix4 matBase = wire.Body.Transform.GlobalMatrix;

                        Edge edge = GeometryHelper.FindEdgeByPoint(wire, matBaseInv.MultiplyPoint(e.PickedPosition));
                        if (edge == null)
                        {
                            return;
                        }

                        double dParameter = edge.GetParameterAtPoint(matBaseInv.MultiplyPoint(e.PickedPosition));
                        ParameterRange range = new ParameterRange();
                        if (edge.GetParameterRange(ref range))
                        {
                            if ((dParameter < range.Start) || (dParameter > range.End))
                            {
                                if (dParameter < 0.0 && edge.EdgeType == EdgeType.Circular)
                                {
                                    // Same one-turn shift for circular wire edges, for example
                                    // -π/4 becomes 7π/4.
                                    dParameter += 2.0 * System.Math.PI; // circular edges are specified in the range 0-2PI not -pi/2 to +pi/2
                                }
                            }
                        }
                        if (edge.IsParameterValid(dParameter) == true)
                        {
                            _setDirectionAsOrientation(e.PickedPosition,
                                matBase.MultiplyVector(edge.GetTangent(dParameter)));
                        }
                        
                    }
                }
            }
            catch
            {
                // Any failure in the geometry calls is logged and picking still stops below.
                Logger.AddMessage("Get an error when calculating the vector!");
            }
            this.Deactive();
        }

        /// <summary>
        /// Sets the global origin and takes the orientation from the frame matrix that
        /// GeometryHelper builds for the point and direction; both values pass through the
        /// work-object conversion into the text controls.
        /// </summary>
        private void _setDirectionAsOrientation(Vector3 pos, Vector3 dir)
        {
            PointInGlobal = pos;
            OrientationInGlobal = GeometryHelper.GetFrameMatrix(pos, dir).EulerZYX;
        }

        private void m_btnReverse_Click(object sender, EventArgs e)
        {
            // Turns the frame by π about its own X axis, since the rotation is multiplied on the
            // right, which flips its Y and Z axes; the text controls follow through the frame
            // change handler.
            Matrix4 mat = Matrix4.Identity;
            mat.Rotate(new Vector3(0, 0, 0), new Vector3(1, 0, 0), System.Math.PI);
            _frame.Transform.GlobalMatrix = _frame.Transform.GlobalMatrix.Multiply(mat);
        }

        /// <summary>
        /// According to the selection of combobox, change the way to get job
        /// </summary>
        public void m_selectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Before Init there is no picker, which includes the selection change raised when the
            // constructor fills the combo box.
            if (_picker == null)
                return;
            switch (m_selectType.SelectedIndex)
            {
                // Pick-based choices only set up the picker for wires, or for surfaces with or
                // without curve snapping; the fixed-axis choices below set the frame at once from
                // the chosen origin and axis.
                case (int)VectorSelectionType.CurveTangency:
                    _picker.SelectionMode = DRAVEVIO.Robotics.RobotStudio.Stations.Forms.SelectionModes.Wires;
                    _picker.SnapMode = SnapMode.Nothing;
                    break;
                
                case (int)VectorSelectionType.EdgeTangency:
                    _picker.SelectionMode = SelectionModes.Surfaces;
                    _picker.SnapMode = SnapMode.Curves;
                    break;

                case (int)VectorSelectionType.Global_X:
                    _setDirectionAsOrientation(Vector3.ZeroVector, Vector3.XVector);
                    break;
                case (int)VectorSelectionType.Global_Y:
                    _setDirectionAsOrientation(Vector3.ZeroVector, Vector3.YVector);
                    break;
                case (int)VectorSelectionType.Global_Z:
                    _setDirectionAsOrientation(Vector3.ZeroVector, Vector3.ZVector);
                    break;
                case (int)VectorSelectionType.User_Frame_X:
                    _setDirectionAsOrientation(_wobj.UserFrame.GlobalMatrix.Translation, _wobj.UserFrame.GlobalMatrix.GetAxisVector(Axis.X));
                    break;
                case (int)VectorSelectionType.User_Frame_Y:
                    _setDirectionAsOrientation(_wobj.UserFrame.GlobalMatrix.Translation, _wobj.UserFrame.GlobalMatrix.GetAxisVector(Axis.Y));
                    break;
                case (int)VectorSelectionType.User_Frame_Z:
                    _setDirectionAsOrientation(_wobj.UserFrame.GlobalMatrix.Translation, _wobj.UserFrame.GlobalMatrix.GetAxisVector(Axis.Z));
                    break;
                case (int)VectorSelectionType.Object_Frame_X:
                    _setDirectionAsOrientation(_wobj.ObjectFrame.GlobalMatrix.Translation, _wobj.ObjectFrame.GlobalMatrix.GetAxisVector(Axis.X));
                    break;
                case (int)VectorSelectionType.Object_Frame_Y:
                    _setDirectionAsOrientation(_wobj.ObjectFrame.GlobalMatrix.Translation, _wobj.ObjectFrame.GlobalMatrix.GetAxisVector(Axis.Y));
                    break;
                case (int)VectorSelectionType.Object_Frame_Z:
                    _setDirectionAsOrientation(_wobj.ObjectFrame.GlobalMatrix.Translation, _wobj.ObjectFrame.GlobalMatrix.GetAxisVector(Axis.Z));
                    break;
                // Uses the body of the first face and does nothing when no faces were given.
                case (int)VectorSelectionType.Body_X:
                    if(_faces.Count >0)
                    _setDirectionAsOrientation(_faces[0].Body.Transform.GlobalMatrix.Translation, _faces[0].Body.Transform.GlobalMatrix.GetAxisVector(Axis.X));
                    break;
                case (int)VectorSelectionType.Body_Y:
                    if (_faces.Count > 0)
                        _setDirectionAsOrientation(_faces[0].Body.Transform.GlobalMatrix.Translation, _faces[0].Body.Transform.GlobalMatrix.GetAxisVector(Axis.Y));
                    break;
                case (int)VectorSelectionType.Body_Z:
                    if (_faces.Count > 0)
                        _setDirectionAsOrientation(_faces[0].Body.Transform.GlobalMatrix.Translation, _faces[0].Body.Transform.GlobalMatrix.GetAxisVector(Axis.Z));
                    break;
                case (int)VectorSelectionType.SurfaceNormal:
                // The surface normal choice and any unlisted value set the picker to surfaces
                // without snapping.
                default:
                    _picker.SelectionMode = SelectionModes.Surfaces;
                    _picker.SnapMode = SnapMode.Nothing;
                    break;
            }
        }

        //tell the callers that something changed
        private void m_position_Change(object sender, EventArgs e)
        {
            // Keeps the frame's current orientation and replaces only its origin with the global
            // point, then tells listeners.
            _frame.Transform.GlobalMatrix = new Matrix4(PointInGlobal, _frame.Transform.GlobalMatrix.EulerZYX);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        private void m_orientation_Click(object sender, EventArgs e)
        {
            // Keeps the frame's current origin and replaces only its orientation with the global
            // angles, then tells listeners.
            _frame.Transform.GlobalMatrix = new Matrix4(_frame.Transform.GlobalMatrix.Translation, OrientationInGlobal);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        

        /// <summary>
        /// Refits the control height whenever the group box is collapsed or expanded.
        /// </summary>
        private void groupBox1_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateUISensitivity();
        }

        private void m_position_Enter(object sender, EventArgs e)
        {
            // Focusing the origin restarts picking without a duplicate subscription and opens the
            // freehand move tool on the frame.
            Deactive();
            Active();
            ActiveFreeHand(FreehandMode.Move);
        }

        private void m_position_Leave(object sender, EventArgs e)
        {

        }

        private void m_orientation_Enter(object sender, EventArgs e)
        {
            // Focusing the orientation restarts picking the same way and opens the freehand rotate
            // tool on the frame.
            Deactive();
            Active();
            ActiveFreeHand(FreehandMode.Rotate);
        }

        private void m_orientation_Leave(object sender, EventArgs e)
        {

        }
    }
}
