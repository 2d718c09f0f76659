/*
 * A tool-window control that lets the user set the projection vector of a ProjectionGeometry,
 * either by clicking a face, edge or wire in the graphics view or by choosing a frame axis in the
 * combo box. The constructor stores the geometry, builds the controls and calls Init, which loads
 * the start point, combo index and vector from the geometry and subscribes to the static
 * graphic-pick event. Pick and combo handlers write an arrow start point into _pos and a direction
 * into m_dirControl. The control holds that direction converted into the work object's object
 * frame, and its ValueChanged handler converts it back to draw a preview arrow. OK writes the
 * vector and combo index back to the geometry, and after the window is hidden the pick
 * subscription is dropped and the preview is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.UIControls;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;


namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class UCVectorPicker : UserControl, IToolWindowCtrl
    {
        /// <summary>
        /// Draws the preview arrow; it is disposed in CleanWorkBeforeExit, not in Dispose.
        /// </summary>
        private GeometryElementPreview _prev = new GeometryElementPreview();
        /// <summary>
        /// Picker of the graphic control that was active when Init ran; the combo handler changes
        /// its selection and snap modes.
        /// </summary>
        private GraphicPicker _picker;
        /// <summary>
        /// Start point of the preview arrow in global coordinates, taken from the geometry frame, a
        /// picked point or a frame origin.
        /// </summary>
        private Vector3 _pos = Vector3.ZeroVector;
        private ProjectionGeometry _geom;
        /// <summary>
        /// Backing delegate for DialogClosed, invoked directly by OK, Cancel and
        /// AfterHideToolWindow.
        /// </summary>
        private EventHandler bp;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Each accessor reads the current delegate, builds the combined or reduced one and swaps
        /// it in only if the field is still unchanged, retrying otherwise, so concurrent
        /// subscribers do not overwrite each other.
        /// </summary>
        public event System.EventHandler DialogClosed
        {
            add
            {
                System.EventHandler eventHandler = this.bp;
                System.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.bp, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove {
                EventHandler eventHandler = this.bp;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.bp, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// InitializeComponent must run before the resource texts and the direction control's
        /// Transform are assigned, because it creates those controls.
        /// </summary>
        public UCVectorPicker(ProjectionGeometry geom)
        {
            _geom = geom;
            InitializeComponent();

            m_grp.Text = AppResources.SpecifyVector;
            m_dirControl.LabelText = AppResources.Directionmm;
            m_btnReset.Text = AppResources.Recommend;
            m_btnOK.Text = AppResources.OK;
            m_btnCancel.Text = AppResources.Cancel;
            m_btnReverse.Image = ResManager.GetImage("_11_Reverse_28_28");

            m_dirControl.Transform = _geom.WorkObj.ObjectFrame;
            Init();
        }


        public void Init()
        {
            this._pos = this._geom.FrameInGlobal.Translation;
            // _picker must be set before the combo box is filled, since setting DataSource or
            // SelectedIndex can raise SelectedIndexChanged, whose handler uses _picker.
            _picker = GraphicControl.ActiveGraphicControl.Picker;

            this.m_comboType.DataSource = System.Enum.GetNames(typeof(VectorSelectionType));
            // Restoring the saved index runs the combo handler, which for indexes 3 to 14 may
            // replace _pos and the vector; the next line then puts the saved vector back, so the
            // stored vector wins while _pos keeps the frame origin chosen by the handler.
            this.m_comboType.SelectedIndex = this._geom.VectorPickerSelect;
            this.m_dirControl.Value = this._geom.ProjectVector;

            // The event is static, so this subscription outlives the control until
            // CleanWorkBeforeExit removes it.
            GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);
        }

        /// <summary>
        /// Picks with no object, and objects that are neither a Face nor a Wire, leave the vector
        /// and start point unchanged.
        /// </summary>
        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            try
            {
                if (e.PickedObject == null)
                {
                    return;
                }

                if (e.PickedObject is Face)
                {
                    // Index 0: the surface normal at the picked point is negated, so the vector
                    // points into the face, and is then converted into the object frame.
                    if (m_comboType.SelectedIndex == 0)
                    {
                        Face face = e.PickedObject as Face;
                        Vector3 point = new Vector3(0, 0, 0);
                        Vector3 normal = new Vector3(0, 0, 0);
                        // The call fills point and normal through the ref arguments; point becomes
                        // the arrow start.
                        face.GetNormalToSurface(e.PickedPosition, ref point, ref normal);
                        this._pos = point;
                        this.m_dirControl.Value = -normal.TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                        return;
                    }
                    else if (m_comboType.SelectedIndex == 2)
                    {
                        // Index 2: the global picked point is moved into the body's local space
                        // with the inverse body matrix to find the nearest edge and its parameter,
                        // and the local tangent is mapped back to global with m1 before conversion
                        // to the object frame. A face picked with any other index is ignored.
                        Face face = e.PickedObject as Face;
                        Matrix4 m1 = face.Body.Transform.GlobalMatrix;
                        Matrix4 m2 = face.Body.Transform.GlobalMatrix.Inverse();
                        Edge edge = GeometryHelper.FindEdgeByPoint(face, m2.MultiplyPoint(e.PickedPosition));
                        if (edge == null)
                        {
                            return;
                        }
                        double dNum = edge.GetParameterAtPoint(m2.MultiplyPoint(e.PickedPosition));
                        ParameterRange pr = new ParameterRange();
                        if (edge.GetParameterRange(ref pr))
                        {
                            // A negative parameter outside the range on an arc is shifted by one
                            // full turn; for example -0.5 becomes about 5.78.
                            if (dNum < pr.Start || dNum > pr.End)
                            {
                                if (dNum < 0 && edge.EdgeType == EdgeType.Arc)
                                    dNum = dNum + 2 * System.Math.PI;
                            }
                        }
                        // If the parameter is still invalid, the vector and start point stay as
                        // they were.
                        if (edge.IsParameterValid(dNum))
                        {
                            this._pos = e.PickedPosition;
                            this.m_dirControl.Value = m1.MultiplyVector(edge.GetTangent(dNum)).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                        }
                        return;
                    }
                }
                else if (e.PickedObject is Wire)
                {
                    {
                        // Wires are handled like the edge case above whatever the combo index is,
                        // so a wire picked in an axis mode still replaces the vector.
                        Wire wire = e.PickedObject as Wire;
                        Matrix4 m2 = wire.Body.Transform.GlobalMatrix.Inverse();
                        Matrix4 m1 = wire.Body.Transform.GlobalMatrix;
                        Edge edge = GeometryHelper.FindEdgeByPoint(wire, m2.MultiplyPoint(e.PickedPosition));
                        if (edge == null)
                        {
                            return;
                        }
                        double dNum = edge.GetParameterAtPoint(m2.MultiplyPoint(e.PickedPosition));
                        ParameterRange pr = new ParameterRange();
                        if (edge.GetParameterRange(ref pr))
                        {
                            if (dNum < pr.Start || dNum > pr.End)
                            {
                                if (dNum < 0 && edge.EdgeType == EdgeType.Arc)
                                    dNum = dNum + 2 * System.Math.PI;
                            }
                        }
                        if (edge.IsParameterValid(dNum))
                        {
                            this._pos = e.PickedPosition;
                            this.m_dirControl.Value = m1.MultiplyVector(edge.GetTangent(dNum)).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                        }
                        return;
                    }
                }
                else return;
            }
            catch
            {
                // Any exception is logged and swallowed, leaving the previous vector and start
                // point in place.
                Logger.AddMessage("Get an error when calculating the vector!");
            }
        }

        /// <summary>
        /// clean working environment.
        /// </summary>
        public void CleanWorkBeforeExit()
        {
            // A new delegate for the same method and instance compares equal to the one added in
            // Init, so this removes that subscription.
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
            _prev.Dispose();
        }

        private void m_btnReverse_Click(object sender, EventArgs e)
        {
            // Only the direction flips; the arrow start point stays where it was.
            this.m_dirControl.Value = -this.m_dirControl.Value;
        }

        private void _drawArrowAsVector(Vector3 pos, Vector3 ori)
        {
            // The arrow runs from pos to pos + ori / 4; for example a direction of length 100
            // draws an arrow 25 long.
            _prev.DrawArrow(pos, pos + ori / 4, 4, 0.015, Color.Blue);
        }

        private void m_comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indexes 0 to 2 only set picker modes and a schema image, and the vector comes later
            // from picks; indexes 3 to 14 set the vector at once and leave the picker in its
            // previous mode. Any unlisted index behaves like 0.
            switch (m_comboType.SelectedIndex)
            {
                case 0:
                default:
                    _picker.SelectionMode = SelectionModes.Faces;
                    _picker.SnapMode = SnapMode.None;
                    pictureBox1.Image = ResManager.GetImage("_31_Surface_normal_schema_222_105");
                    break;
                case 1:
                    _picker.SelectionMode = SelectionModes.CurveSplines;
                    _picker.SnapMode = SnapMode.None;
                    pictureBox1.Image = ResManager.GetImage("_32_Curve_tangency_schema_222_105");
                    break;
                case 2:
                    _picker.SelectionMode = SelectionModes.Faces;
                    _picker.SnapMode = SnapMode.Edge;
                    pictureBox1.Image = ResManager.GetImage("_33_Edge_Tangency_schema_222_105");
                    break;
                case 3:
                    // Indexes 3 to 5 use the world X, Y and Z axes with the start point at the
                    // world origin.
                    _pos = Vector3.ZeroVector;
                    this.m_dirControl.Value = Matrix4.Identity.GetAxisVector(Axis.X).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    break;
                case 4:
                    _pos = Vector3.ZeroVector;
                    this.m_dirControl.Value = Matrix4.Identity.GetAxisVector(Axis.Y).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    break;
                case 5:
                    _pos = Vector3.ZeroVector;
                    this.m_dirControl.Value = Matrix4.Identity.GetAxisVector(Axis.Z).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    break;
                case 6:
                    // Indexes 6 to 8 use the user frame's axes, starting at the user frame origin.
                    _pos = this._geom.WorkObj.UserFrame.GlobalMatrix.Translation;
                    this.m_dirControl.Value = this._geom.WorkObj.UserFrame.GlobalMatrix.GetAxisVector(Axis.X).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    break;
                case 7:
                    _pos = this._geom.WorkObj.UserFrame.GlobalMatrix.Translation;
                    this.m_dirControl.Value = this._geom.WorkObj.UserFrame.GlobalMatrix.GetAxisVector(Axis.Y).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    break;
                case 8:
                    _pos = this._geom.WorkObj.UserFrame.GlobalMatrix.Translation;
                    this.m_dirControl.Value = this._geom.WorkObj.UserFrame.GlobalMatrix.GetAxisVector(Axis.Z).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    break;
                case 9:
                    // Indexes 9 to 11 use the object frame's own axes, so after conversion into
                    // that same frame the control shows its X, Y or Z unit direction.
                    _pos = this._geom.WorkObj.ObjectFrame.GlobalMatrix.Translation;
                    this.m_dirControl.Value = this._geom.WorkObj.ObjectFrame.GlobalMatrix.GetAxisVector(Axis.X).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    break;
                case 10:
                    _pos = this._geom.WorkObj.ObjectFrame.GlobalMatrix.Translation;
                    this.m_dirControl.Value = this._geom.WorkObj.ObjectFrame.GlobalMatrix.GetAxisVector(Axis.Y).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    break;
                case 11:
                    _pos = this._geom.WorkObj.ObjectFrame.GlobalMatrix.Translation;
                    this.m_dirControl.Value = this._geom.WorkObj.ObjectFrame.GlobalMatrix.GetAxisVector(Axis.Z).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    break;
                case 12:
                    // Indexes 12 to 14 use the axes of the first initial cut area's body, placed
                    // at its origin; with no cut areas nothing changes.
                    if (_geom.GetInitialCutArea().Count > 0)
                    {
                        this._pos = _geom.GetInitialCutArea()[0].Body.Transform.GlobalMatrix.Translation;
                        this.m_dirControl.Value = this._geom.GetInitialCutArea()[0].Body.Transform.GlobalMatrix.GetAxisVector(Axis.X).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    }
                    break;
                case 13:
                    if (_geom.GetInitialCutArea().Count > 0)
                    {
                        this._pos = _geom.GetInitialCutArea()[0].Body.Transform.GlobalMatrix.Translation;
                        this.m_dirControl.Value = this._geom.GetInitialCutArea()[0].Body.Transform.GlobalMatrix.GetAxisVector(Axis.Y).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    }
                    break;
                case 14:
                    if (_geom.GetInitialCutArea().Count > 0)
                    {
                        this._pos = _geom.GetInitialCutArea()[0].Body.Transform.GlobalMatrix.Translation;
                        this.m_dirControl.Value = this._geom.GetInitialCutArea()[0].Body.Transform.GlobalMatrix.GetAxisVector(Axis.Z).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
                    }
                    break;
            }
        }

        private void m_dirControl_ValueChanged(object sender, EventArgs e)
        {
            // Clearing first keeps a single arrow; the stored object-frame direction is converted
            // back to global before drawing.
            _prev.Clear();
            _drawArrowAsVector(this._pos, this.m_dirControl.Value.TransformVector(this._geom.WorkObj.ObjectFrame.GlobalMatrix, Matrix4.Identity));
        }

        private void m_btnReset_Click(object sender, EventArgs e)
        {
            // The recommended vector is computed from the initial cut areas and converted into the
            // object frame to match what the control holds.
            if (_geom != null)
                m_dirControl.Value = ProjectAlongVector.RecommendProjectionVector(this._geom.GetInitialCutArea()).TransformVector(Matrix4.Identity, this._geom.WorkObj.ObjectFrame.GlobalMatrix);
        }
        
        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            // The vector is stored in object-frame terms together with the combo index, which Init
            // reads back the next time the picker opens.
            this._geom.ProjectVector = this.m_dirControl.Value;
            this._geom.VectorPickerSelect = this.m_comboType.SelectedIndex;

            if (this.bp != null)
                this.bp(this, System.EventArgs.Empty);

            ToolWindowManager.Hide("BtnSelectVector");
        }

        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel raises DialogClosed and hides the window without writing anything to the
            // geometry.
            if (this.bp != null)
                this.bp(this, System.EventArgs.Empty);
            ToolWindowManager.Hide("BtnSelectVector");
        }

        #region IToolWindowCtrl 成员

        /// <summary>
        /// Raises DialogClosed, then removes the pick subscription, disposes the preview and drops
        /// the window from the environment's window list.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            if (this.bp != null)
                this.bp(this, System.EventArgs.Empty);
            CleanWorkBeforeExit();

            UIEnvironment.Windows.Remove(tw);
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
        }

        #endregion

        /// <summary>
        /// Disposes only the designer's component container; the preview and the pick subscription
        /// are released in CleanWorkBeforeExit.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private GroupBox m_grp;
        private CAMDirectionControl m_dirControl;
        private ComboBox m_comboType;
        private Button m_btnReverse;
        private Button m_btnReset;
        private Button m_btnOK;
        private Button m_btnCancel;
        private ToolTip toolTip1;
        private PictureBox pictureBox1;

        /// <summary>
        /// Designer layout: a group box docked at the top holds the combo box, the direction
        /// control, the reverse button and the schema picture, with Recommend, OK and Cancel placed
        /// below it. The English texts set here are replaced by resource strings in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_grp = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_dirControl = new DRAVEVIO.Robotics.MachiningPlus.CAMDirectionControl();
            this.m_comboType = new System.Windows.Forms.ComboBox();
            this.m_btnReverse = new System.Windows.Forms.Button();
            this.m_btnReset = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_grp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grp
            // 
            this.m_grp.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.m_grp.Controls.Add(this.pictureBox1);
            this.m_grp.Controls.Add(this.m_dirControl);
            this.m_grp.Controls.Add(this.m_comboType);
            this.m_grp.Controls.Add(this.m_btnReverse);
            this.m_grp.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_grp.Location = new System.Drawing.Point(0, 0);
            this.m_grp.Name = "m_grp";
            this.m_grp.Size = new System.Drawing.Size(244, 230);
            this.m_grp.TabIndex = 14;
            this.m_grp.TabStop = false;
            this.m_grp.Text = "Specify Vector";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 119);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(222, 105);
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            // 
            // m_dirControl
            // 
            this.m_dirControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dirControl.LabelText = "Direction";
            this.m_dirControl.Location = new System.Drawing.Point(12, 49);
            this.m_dirControl.Margin = new System.Windows.Forms.Padding(0);
            this.m_dirControl.Name = "m_dirControl";
            this.m_dirControl.ReadOnly = false;
            this.m_dirControl.Size = new System.Drawing.Size(222, 33);
            this.m_dirControl.TabIndex = 14;
            this.toolTip1.SetToolTip(this.m_dirControl, "This direction is based on the workobject selected in the geometry.");
            this.m_dirControl.Transform = null;
            this.m_dirControl.ValueChanged += new System.EventHandler(this.m_dirControl_ValueChanged);
            // 
            // m_comboType
            // 
            this.m_comboType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboType.FormattingEnabled = true;
            this.m_comboType.Location = new System.Drawing.Point(12, 25);
            this.m_comboType.Name = "m_comboType";
            this.m_comboType.Size = new System.Drawing.Size(223, 21);
            this.m_comboType.TabIndex = 13;
            this.m_comboType.SelectedIndexChanged += new System.EventHandler(this.m_comboType_SelectedIndexChanged);
            // 
            // m_btnReverse
            // 
            this.m_btnReverse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnReverse.Location = new System.Drawing.Point(205, 84);
            this.m_btnReverse.Name = "m_btnReverse";
            this.m_btnReverse.Size = new System.Drawing.Size(29, 29);
            this.m_btnReverse.TabIndex = 5;
            this.m_btnReverse.UseVisualStyleBackColor = true;
            this.m_btnReverse.Click += new System.EventHandler(this.m_btnReverse_Click);
            // 
            // m_btnReset
            // 
            this.m_btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnReset.Location = new System.Drawing.Point(12, 234);
            this.m_btnReset.Name = "m_btnReset";
            this.m_btnReset.Size = new System.Drawing.Size(75, 23);
            this.m_btnReset.TabIndex = 16;
            this.m_btnReset.Text = "Recommend";
            this.m_btnReset.UseVisualStyleBackColor = true;
            this.m_btnReset.Click += new System.EventHandler(this.m_btnReset_Click);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(88, 234);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 17;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(164, 234);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 18;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // UCVectorPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_btnReset);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_grp);
            this.Name = "UCVectorPicker";
            this.Size = new System.Drawing.Size(244, 325);
            this.m_grp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
