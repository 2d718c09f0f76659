/*
 * Tool-window control for editing the list of point pairs of a CustomizedGeometry, previewing the
 * curve between each pair on the geometry's cut area. The constructor copies the geometry's point
 * sets into a multi-select list box and selects them all. From then on, the list selection decides
 * which editors and buttons are enabled and what is previewed. Add, Delete and Modify work only on
 * the list items; OK is where the list is written back to the geometry's PointSets, before
 * DialogClosed and ClickOK are raised and the window "BtnSpecifyCus" is hidden. The shared preview
 * is disposed when the tool window is hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using App = DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    #region UCCustomizedCurve
    public class UCCustomizedCurve : UserControl, IToolWindowCtrl
    {
        #region Data

        /// <summary>
        /// Raised only by OK, after the geometry's point sets have been replaced and after
        /// DialogClosed.
        /// </summary>
        public event EventHandler ClickOK;
        /// <summary>
        /// Raised from OK, from Cancel and from AfterHideToolWindow.
        /// </summary>
        public event EventHandler DialogClosed;

        /// <summary>
        /// Geometry being edited; its PointSets are touched only in m_btnOK_Click.
        /// </summary>
        private CustomizedGeometry _geom;
        /// <summary>
        /// The geometry's FrameInGlobal captured at construction; used to turn stored and edited
        /// points into global points for the preview.
        /// </summary>
        private Matrix4 _relativeMtx;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl positionControl1;
        private System.Windows.Forms.GroupBox m_grpSpecifyPoints;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl positionControl2;
        private Button m_btnDel;
        private Button m_btnAdd;
        private ListBox m_lbPointSet;
        private Button m_btnModify;
        private ToolTip toolTip1;
        private PictureBox pictureBox1;
        #endregion


        #region Initialize
        /// <summary>
        /// InitializeComponent must run first because every control is created there; _init runs
        /// last since it reads _geom. The picker settings are changed on the active graphic control
        /// and are not restored by this class.
        /// </summary>
        public UCCustomizedCurve(CustomizedGeometry geom)
        {
            InitializeComponent();

            m_grpSpecifyPoints.Text = App.Resources.SpecifyPoints;
            positionControl1.LabelText = App.Resources.Point1mm;
            positionControl2.LabelText = App.Resources.Point2mm;

            m_btnOK.Text = App.Resources.OK;
            m_btnCancel.Text = App.Resources.Cancel;

            m_btnAdd.Image = ResManager.GetImage("_12_Context_Menu_Insert_28_28");
            m_btnDel.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");
            m_btnModify.Image = ResManager.GetImage("_08_Context_menu_Edit_28_28");
            pictureBox1.Image = ResManager.GetImage("_41_Create_Customized_curve_on_surface_222_104");
           

            m_grpSpecifyPoints.Text = App.Resources.SpecifyPoints;

            _geom = geom;
            _relativeMtx = geom.FrameInGlobal;

            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Objects3D;
            GraphicControl.ActiveGraphicControl.Picker.SnapMode = SnapMode.Object | SnapMode.Faces;
            _init();
        }
        #endregion


        #region Implement IToolWindowsCtrl

        /// <summary>
        /// Besides raising DialogClosed, disposes the preview shared by all handlers and removes
        /// the window from the environment.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }

            _prev.Dispose();
            UIEnvironment.Windows.Remove(tw);
        }
        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {

        }
        #endregion


        #region Private methods

        /// <summary>
        /// Value of the first editor transformed with _relativeMtx against the identity matrix, so
        /// it can be compared with the second point and drawn in global space.
        /// </summary>
        private Vector3 Point1Global
        {
            get { return this.positionControl1.Value.TransformPoint(_relativeMtx, Matrix4.Identity); }
        }

        private Vector3 Point2Global
        {
            get { return this.positionControl2.Value.TransformPoint(_relativeMtx, Matrix4.Identity); }
        }

        /// <summary>
        /// Each item is a new PointSet copy, so Modify on the list never changes the geometry
        /// before OK. Every item is then selected, so with several sets the editors start disabled.
        /// </summary>
        private void _init()
        {
            positionControl1.ReferenceMatrix = _geom.WorkObj.ObjectFrame.GlobalMatrix;
            positionControl2.ReferenceMatrix = _geom.WorkObj.ObjectFrame.GlobalMatrix;

            foreach (PointSet ps in _geom.PointSets)
            {
                m_lbPointSet.Items.Add(new PointSet(ps.Point1, ps.Point2));
            }
            m_lbPointSet.ClearSelected();
            for (int i = 0; i < m_lbPointSet.Items.Count; i++)
            {
                m_lbPointSet.SelectedIndices.Add(i);
            }
            // Called explicitly so that a geometry with no point sets also gets its button states.
            _updateSensitivity();
        }

        /// <summary>
        /// Editors are enabled for zero or one selected item, Delete for one or more, Modify for
        /// exactly one. Example: 3 selected gives editors off, Delete on, Modify off.
        /// </summary>
        private void _updateSensitivity()
        {
            if (m_lbPointSet.SelectedIndices.Count > 1)
            {
                this.positionControl1.Enabled = false;
                this.positionControl2.Enabled = false;
            }
            else
            {
                positionControl1.Enabled = true;
                positionControl2.Enabled = true;
            }

            if (m_lbPointSet.SelectedIndices.Count == 0)
            {
                m_btnDel.Enabled = false;
            }
            else
            {
                m_btnDel.Enabled = true;
            }

            if (m_lbPointSet.SelectedIndices.Count == 1)
            {
                m_btnModify.Enabled = true;
            }
            else
            {
                m_btnModify.Enabled = false;
            }
        }
        #endregion


        #region Event Handlers

        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            // Clearing first and re-adding in list order makes the geometry hold exactly the
            // list's sets, including ones added, deleted or modified here.
            _geom.PointSets.Clear();
            foreach (object obj in m_lbPointSet.Items)
            {
                _geom.PointSets.Add(obj as PointSet);
            }

            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }

            if (ClickOK != null)
            {
                ClickOK(this, EventArgs.Empty);
            }

            ToolWindowManager.Hide("BtnSpecifyCus");
        }

        /// <summary>
        /// Leaves _geom untouched, so every list change made in this window is dropped.
        /// </summary>
        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }
            ToolWindowManager.Hide("BtnSpecifyCus");
        }


        /// <summary>
        /// One preview shared by the editor and list handlers; each redraw clears it first so only
        /// the current curves are shown.
        /// </summary>
        GeometryElementPreview _prev = new GeometryElementPreview();
        private void positionControl1_ValueChanged(object sender, EventArgs e)
        {
            _prev.Clear();
            // A curve is drawn only between distinct points; when the two nearly coincide the
            // preview stays empty.
            if (Point1Global.AlmostEquals(Point2Global) == false)
            {
                _prev.DrawCurveOnSurface(Point1Global, Point2Global, _geom.GetCutArea().ToArray());
            }
        }

        private void positionControl2_ValueChanged(object sender, EventArgs e)
        {
            _prev.Clear();
            if (Point1Global.AlmostEquals(Point2Global) == false)
            {
                _prev.DrawCurveOnSurface(Point1Global, Point2Global, _geom.GetCutArea().ToArray());
            }
        }

        /// <summary>
        /// One selected set is loaded into both editors, whose ValueChanged handlers redraw it.
        /// Several selected sets are each drawn together. With none selected the old preview is
        /// left as it is.
        /// </summary>
        private void m_lbPointSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            _updateSensitivity();
            if (m_lbPointSet.SelectedIndices.Count == 1)
            {
                Vector3 p1 = (m_lbPointSet.SelectedItem as PointSet).Point1;
                Vector3 p2 = (m_lbPointSet.SelectedItem as PointSet).Point2;

                this.positionControl1.Value = p1;
                positionControl2.Value = p2;
            }
            else if (m_lbPointSet.SelectedIndices.Count > 1)
            {
                _prev.Clear();
                PointSet ps;
                Vector3 p1, p2;
                foreach (object obj in m_lbPointSet.SelectedItems)
                {
                    ps = obj as PointSet;
                    p1 = ps.Point1;
                    p2 = ps.Point2;
                    _prev.DrawCurveOnSurface(p1.TransformPoint(_relativeMtx, Matrix4.Identity), p2.TransformPoint(_relativeMtx, Matrix4.Identity), _geom.GetCutArea().ToArray());
                }
            }

        }

        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            // Compares the raw editor values, before any transform, and refuses a pair whose
            // points nearly coincide.
            if (positionControl1.Value.AlmostEquals(positionControl2.Value))
            {
                MessageBox.Show(ErrorsManager.GetTextOfError((int)ErrorCode.PointsCanNotBeSame));
                return;
            }
            PointSet ps = new PointSet(positionControl1.Value, positionControl2.Value);
            // The new item is appended but not selected, so the selection and button states stay
            // as they were.
            this.m_lbPointSet.Items.Add(ps);
        }

        private void m_btnDel_Click(object sender, EventArgs e)
        {
            if (m_lbPointSet.SelectedIndices.Count == 0)
            {
                return;
            }

            // The selected items are copied first because removing items changes SelectedItems
            // while it is being enumerated.
            List<object> selected = new List<object>();
            foreach (object obj in m_lbPointSet.SelectedItems)
            {
                selected.Add(obj);
            }

            foreach (object obj in selected)
            {
                m_lbPointSet.Items.Remove(obj);
            }
            // Selects the last remaining item; with an empty list this sets -1, which clears the
            // selection.
            m_lbPointSet.SelectedIndex = m_lbPointSet.Items.Count -1;
            
        }

        private void m_btnModify_Click(object sender, EventArgs e)
        {
            if (m_lbPointSet.SelectedIndices.Count != 1)
            {
                return;
            }

            // Changes the selected list object in place; the geometry is untouched until OK.
            PointSet ps = m_lbPointSet.SelectedItem as PointSet;
            ps.Point1 = positionControl1.Value;
            ps.Point2 = positionControl2.Value;

        }


        #endregion

        #region Dipose & Window Generated Code
        
        /// <summary>
        /// Disposes the designer container, which owns the tooltip component.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Layout of the controls; the English captions set here are replaced by resource strings
        /// in the constructor, and MultiExtended on the list enables the multi-selection rules used
        /// in _updateSensitivity.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.positionControl1 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this.m_grpSpecifyPoints = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_btnModify = new System.Windows.Forms.Button();
            this.m_btnDel = new System.Windows.Forms.Button();
            this.m_btnAdd = new System.Windows.Forms.Button();
            this.m_lbPointSet = new System.Windows.Forms.ListBox();
            this.positionControl2 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_grpSpecifyPoints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(85, 384);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 7;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(162, 384);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 8;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // positionControl1
            // 
            this.positionControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.positionControl1.ErrorProviderControl = null;
            this.positionControl1.ExpressionErrorString = "Bad Expression";
            this.positionControl1.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.positionControl1.LabelText = "Point 1";
            this.positionControl1.Location = new System.Drawing.Point(6, 21);
            this.positionControl1.MaxValueErrorString = "Value exceeds maximum";
            this.positionControl1.MinValueErrorString = "Value is below minimum";
            this.positionControl1.Name = "positionControl1";
            this.positionControl1.NumTextBoxes = 3;
            this.positionControl1.ReadOnly = false;
            this.positionControl1.RefCoordSys = null;
            this.positionControl1.ShowLabel = true;
            this.positionControl1.Size = new System.Drawing.Size(222, 34);
            this.positionControl1.TabIndex = 9;
            this.positionControl1.Text = "positionControl1";
            this.toolTip1.SetToolTip(this.positionControl1, "This point is based on the workobject selected in the geometry");
            this.positionControl1.VerticalLayout = false;
            this.positionControl1.ValueChanged += new System.EventHandler(this.positionControl1_ValueChanged);
            // 
            // m_grpSpecifyPoints
            // 
            this.m_grpSpecifyPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpSpecifyPoints.Controls.Add(this.pictureBox1);
            this.m_grpSpecifyPoints.Controls.Add(this.m_btnModify);
            this.m_grpSpecifyPoints.Controls.Add(this.m_btnDel);
            this.m_grpSpecifyPoints.Controls.Add(this.m_btnAdd);
            this.m_grpSpecifyPoints.Controls.Add(this.m_lbPointSet);
            this.m_grpSpecifyPoints.Controls.Add(this.positionControl2);
            this.m_grpSpecifyPoints.Controls.Add(this.positionControl1);
            this.m_grpSpecifyPoints.Location = new System.Drawing.Point(3, 3);
            this.m_grpSpecifyPoints.Name = "m_grpSpecifyPoints";
            this.m_grpSpecifyPoints.Size = new System.Drawing.Size(234, 377);
            this.m_grpSpecifyPoints.TabIndex = 3;
            this.m_grpSpecifyPoints.TabStop = false;
            this.m_grpSpecifyPoints.Text = "Specify Points";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(6, 105);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(222, 104);
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // m_btnModify
            // 
            this.m_btnModify.Location = new System.Drawing.Point(198, 343);
            this.m_btnModify.Name = "m_btnModify";
            this.m_btnModify.Size = new System.Drawing.Size(29, 29);
            this.m_btnModify.TabIndex = 13;
            this.toolTip1.SetToolTip(this.m_btnModify, "Modify the selected point set.");
            this.m_btnModify.UseVisualStyleBackColor = true;
            this.m_btnModify.Click += new System.EventHandler(this.m_btnModify_Click);
            // 
            // m_btnDel
            // 
            this.m_btnDel.Location = new System.Drawing.Point(169, 343);
            this.m_btnDel.Name = "m_btnDel";
            this.m_btnDel.Size = new System.Drawing.Size(29, 29);
            this.m_btnDel.TabIndex = 12;
            this.toolTip1.SetToolTip(this.m_btnDel, "Delete selected point set(s).");
            this.m_btnDel.UseVisualStyleBackColor = true;
            this.m_btnDel.Click += new System.EventHandler(this.m_btnDel_Click);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Location = new System.Drawing.Point(140, 343);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(29, 29);
            this.m_btnAdd.TabIndex = 9;
            this.toolTip1.SetToolTip(this.m_btnAdd, "Add a point set to the list.");
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // m_lbPointSet
            // 
            this.m_lbPointSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbPointSet.FormattingEnabled = true;
            this.m_lbPointSet.Location = new System.Drawing.Point(6, 218);
            this.m_lbPointSet.Name = "m_lbPointSet";
            this.m_lbPointSet.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_lbPointSet.Size = new System.Drawing.Size(222, 121);
            this.m_lbPointSet.TabIndex = 11;
            this.m_lbPointSet.SelectedIndexChanged += new System.EventHandler(this.m_lbPointSet_SelectedIndexChanged);
            // 
            // positionControl2
            // 
            this.positionControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.positionControl2.ErrorProviderControl = null;
            this.positionControl2.ExpressionErrorString = "Bad Expression";
            this.positionControl2.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.positionControl2.LabelText = "Point 2";
            this.positionControl2.Location = new System.Drawing.Point(6, 65);
            this.positionControl2.MaxValueErrorString = "Value exceeds maximum";
            this.positionControl2.MinValueErrorString = "Value is below minimum";
            this.positionControl2.Name = "positionControl2";
            this.positionControl2.NumTextBoxes = 3;
            this.positionControl2.ReadOnly = false;
            this.positionControl2.RefCoordSys = null;
            this.positionControl2.ShowLabel = true;
            this.positionControl2.Size = new System.Drawing.Size(222, 34);
            this.positionControl2.TabIndex = 10;
            this.positionControl2.Text = "positionControl2";
            this.toolTip1.SetToolTip(this.positionControl2, "This point is based on the workobject selected in the geometry");
            this.positionControl2.VerticalLayout = false;
            this.positionControl2.ValueChanged += new System.EventHandler(this.positionControl2_ValueChanged);
            // 
            // UCCustomizedCurve
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_grpSpecifyPoints);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Name = "UCCustomizedCurve";
            this.Size = new System.Drawing.Size(240, 411);
            this.m_grpSpecifyPoints.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
    #endregion

}
