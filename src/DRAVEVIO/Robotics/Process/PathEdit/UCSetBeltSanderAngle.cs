/*
 * Lets the user smooth one belt sander angle element across a continuous selection of robot
 * instruction nodes by editing a curve of per-node values. The constructor builds preview matrices
 * from the nodes, reads the current angles into a BeltSanderChange record and fills the element
 * combo. Selecting combo item 0 then loads the chosen angle, in degrees, into _yValues and
 * _keyNodeFlags. Picking a point on the LineGraphView moves the slider to its value, and moving
 * the slider marks that point as a key node, interpolates the values between key nodes and
 * previews the rotation. Apply writes the deltas into the nodes and stores the key flags in each
 * node's ControlPoint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;

using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;


namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public class UCSetBeltSanderAngle : UserControl, IToolWindowCtrl, IGraphicViewDataSource
    {
        public const string ID = "SmoothBeltSanderAngle";
        public const string CAPTION = "Smooth BeltSander Angle";

        /// <summary>
        /// Holds the angles read from PathEdit plus the pending edited values. It is replaced by a
        /// new record whenever GetCurrentAnglePara runs, which drops any unapplied edit.
        /// </summary>
        public BeltSanderChange ChangeRecord { get; set; }
        public UCTargetListView TargetListView { get; set; }
        public Action ViewDidClose { get; set; }
        
        /// <summary>
        /// Set from PathEdit's node parameters. When true, only the TCP Z element can be edited,
        /// whatever the combo index.
        /// </summary>
        private bool FixedToolAixs;
        ToolWindow _toolWindow = null;

        List<RobotInstructionNode> _nodes;
        TransparentPanel _maskPanel;
        Label _infoLabel;
        PathEdit _pathEdit;

        private double[] _yValues;
        /// <summary>
        /// One flag per node marking the values the user set directly. Interpolation runs between
        /// flagged nodes, and the flags persist per element in node.ControlPoint.
        /// </summary>
        bool[] _keyNodeFlags;
        /// <summary>
        /// X positions for the graph, always the node's own index.
        /// </summary>
        int[] _indexes;
        /// <summary>
        /// Gets one matrix per non-null Target1 and Target2, so it can hold more entries than there
        /// are nodes.
        /// </summary>
        List<Matrix4> _matrices;
        /// <summary>
        /// Returned to the graph as its line count: 0 while editing is disabled, 1 after loading or
        /// applying, 2 after a slider edit.
        /// </summary>
        int _lineCount;
        string _yUnit, _yAxis;
        /// <summary>
        /// Raised while the slider is set from a graph selection, so that _slider_ValueChanged does
        /// not treat the change as a user edit.
        /// </summary>
        bool _modifiedByGraphicView;

        public PathEdit PathEdit { get { return _pathEdit; } set { _pathEdit = value; } }

        /// <summary>
        /// The order matters: PathEdit must be assigned before Nodes, whose setter writes
        /// PathEdit.PreviewMatrices. The combo must be filled before SelectedIndex is set to 0,
        /// which loads the first element's values.
        /// </summary>
        public UCSetBeltSanderAngle(PathEdit pe, UCTargetListView tl)
        {
            PathEdit = pe;
            TargetListView = tl;
            Nodes = TargetListView.GetSelectedInstructionsContinuous();

            // The semi-transparent mask and the message label are added before the designer
            // controls, so they cover those controls when DisableEdit shows them.
            _maskPanel = new TransparentPanel();
            _maskPanel.Dock = DockStyle.Fill;
            _maskPanel.BackColor = Color.Black;
            _maskPanel.Alpha = 60;
            Controls.Add(_maskPanel);
            _maskPanel.Visible = false;

            _infoLabel = new Label();
            _infoLabel.Dock = DockStyle.Fill;
            _infoLabel.BackColor = Color.Transparent;
            Controls.Add(_infoLabel);
            _infoLabel.Visible = false;

            InitializeComponent();

            DisableInToolFixedOpr();
            Init();
            _elementCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads the angle parameters first, because FixedToolAixs decides which combo items are
        /// offered. In fixed mode only the TCP Z item is listed.
        /// </summary>
        void DisableInToolFixedOpr()
        {
            GetCurrentAnglePara();
            if (FixedToolAixs)
            {
                _elementCombo.Items.AddRange(new object[] { App.Resources.TCPZAxis });
            }
            else
            {
                _elementCombo.Items.AddRange(new object[] { App.Resources.TiltAngledeg, App.Resources.LeadAngledeg, App.Resources.BeltSanderRotAngle, App.Resources.TCPZAxis });
            }
        }


        void Init()
        {
            InitData();

            // The graph calls back into this control through AxisInfo, LineInfo and NumberOfLines,
            // and notifies point selection through GraphicViewSelectedIndexChanged.
            _graphicView.dataSource = this;
            _graphicView.SelectedIndexChanged = GraphicViewSelectedIndexChanged;

            label3.Text = App.Resources.MenuSmoothBeltSanderAngle;
            label4.Text = App.Resources.SelectedTargets;
            label1.Text = App.Resources.SmoothElement;
            _dynamicPreviewButton.Text = App.Resources.DynamicPreview;
            _applyButton.Text = App.Resources.Apply;
            _closeButton.Text = App.Resources.Close;
        }

        void GetCurrentAnglePara()
        {
            double[] _taxisLens;
            List<double[]> _ccsanlgs;
            List<double> _tcsAngles;
            bool fixedToolAxis = false;
            // Returns the tool-axis lengths, the three angles per node, the TCS angle per node,
            // and whether the tool axis is fixed. The angles are in radians, since WriteYValue
            // converts them with 180/PI.
            PathEdit.GetBeltSanderNodesPara(_nodes, out _taxisLens, out _ccsanlgs, out _tcsAngles, out fixedToolAxis);

            FixedToolAixs = fixedToolAxis;
            ChangeRecord = new BeltSanderChange(_taxisLens, _ccsanlgs, _tcsAngles);
        }

        /// <summary>
        /// Re-reads the angles from PathEdit before filling the arrays, so switching element
        /// discards unapplied slider edits. Index 0, 1 and 2 of CCSAngles and the TCS angle map to
        /// ControlPoint 0 to 3 respectively.
        /// </summary>
        void WriteYValue()
        {
            GetCurrentAnglePara();

            for (int i = 0; i < Nodes.Count; i++)
            {
                RobotInstructionNode node = Nodes[i];

                _indexes[i] = i;
                switch (Element)
                {
                    case BSAngleElement.WorkAngle:
                        _yValues[i] = ChangeRecord.CCSAngles[i][0] * 180 / System.Math.PI;
                        _keyNodeFlags[i] = node.ControlPoint[0];
                        break;
                    case BSAngleElement.TravelAngle:
                        _yValues[i] = ChangeRecord.CCSAngles[i][1] * 180 / System.Math.PI;
                        _keyNodeFlags[i] = node.ControlPoint[1];
                        break;
                    case BSAngleElement.RotZAngle:
                        _yValues[i] = ChangeRecord.CCSAngles[i][2] * 180 / System.Math.PI;
                        _keyNodeFlags[i] = node.ControlPoint[2];
                        break;
                    case BSAngleElement.TCP_Z:
                        _yValues[i] = ChangeRecord.TCSAngles[i] * 180 / System.Math.PI;
                        _keyNodeFlags[i] = node.ControlPoint[3];
                        break;
                }
            }
        }

        void DisableEdit(string msg)
        {
            _maskPanel.Visible = true;
            _infoLabel.Visible = true;
            _infoLabel.Text = msg;
        }

        void EnableEdit()
        {
            _maskPanel.Visible = false;
            _infoLabel.Visible = false;
        }

        public List<RobotInstructionNode> Nodes
        {
            get { return _nodes; }
            set
            {
                _nodes = value;

                if (_nodes != null && _nodes.Count > 0)
                {
                    List<Matrix4> list = new List<Matrix4>();
                    foreach (RobotInstructionNode node in _nodes)
                    {
                        if (node.Target1 != null)
                        {
                            list.Add(node.Target1.MatInActiveWobj);
                        }
                        if (node.Target2 != null)
                        {
                            list.Add(node.Target2.MatInActiveWobj);
                        }
                    }
                    _matrices = new List<Matrix4>();
                    _matrices.AddRange(list);
                    PathEdit.PreviewMatrices = list;
                }
                else
                {
                    PathEdit.PreviewMatrices = null;
                }
            }
        }

        /// <summary>
        /// Casts the combo index straight to the enum, so the order of the combo items decides
        /// which element is edited.
        /// </summary>
        BSAngleElement Element
        {
            get
            {
                if (FixedToolAixs)
                {
                    return BSAngleElement.TCP_Z;
                }
                return (BSAngleElement)_elementCombo.SelectedIndex;
            }
        }

        /// <summary>
        /// Inner and outer limits are set to the same range, so the slider's full span is the
        /// editable span.
        /// </summary>
        void SetSliderRange(double min, double max)
        {
            _slider.InnerMinLimit = min;
            _slider.InnerMaxLimit = max;

            _slider.OuterMinLimit = min;
            _slider.OuterMaxLimit = max;
        }

        #region Events

        void _closeButton_Click(object sender, EventArgs e)
        {
            if (_toolWindow != null)
            {
                ToolWindowManager.Hide(_toolWindow);
            }
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            _toolWindow = tw;
        }

        /// <summary>
        /// Removes the hidden window from the environment and then notifies the owner through
        /// ViewDidClose, if one is set.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            UIEnvironment.Windows.Remove(tw);

            if (ViewDidClose != null)
            {
                ViewDidClose();
            }
        }

        /// <summary>
        /// Linearly interpolates the values strictly between the two indexes and leaves both
        /// endpoints unchanged. Callers always pass endIndex greater than startIndex, so the
        /// division is never by zero. Example: values 0 and 50 at indexes 0 and 2 give step 25, so
        /// index 1 becomes 25.
        /// </summary>
        void SmoothValues(List<RobotInstructionNode> nodes, int startIndex, int endIndex)
        {
            double value = _yValues[startIndex];
            double step = (_yValues[endIndex] - value) / (endIndex - startIndex);
            for (int i = startIndex + 1; i < endIndex; i++)
            {
                _yValues[i] = value + (i - startIndex) * step;
            }
        }

        private void _elementCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the values for the newly chosen element and resets the slider to a range of
            // -180 to 180 degrees. It shows only one graph line and then selects point 1, which
            // moves the slider to that point's value.
            WriteYValue();
            _yUnit = App.Resources.Degree;
            _yAxis = "-200, -100, 0, 100, 200";

            SetSliderRange(-180, 180);

            if (_graphicView.dataSource != null)
            {
                _lineCount = 1;
                _graphicView.ReloadData();

                _graphicView.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Sizes the arrays from the node count and decides whether editing is allowed. The caption
        /// is set only once a tool window is known, so it is skipped when this runs from the
        /// constructor.
        /// </summary>
        public void InitData()
        {
            _lineCount = 0;

            int nodeCount = Nodes.Count;
            _yValues = new double[nodeCount];
            _indexes = new int[nodeCount];
            _keyNodeFlags = new bool[nodeCount];

            for (int i = 0; i < Nodes.Count; i++)
            {
                _yValues[i] = 0;
                _indexes[i] = i;
                _keyNodeFlags[i] = false;
            }

            if (Nodes.Count <= 2) // we need at least 3 nodes to interpolate
            {
                DisableEdit("Please select more than 2 robot instruction nodes!");
            }
            else if (!TargetListView.IsSelectedRowsContinuous())
            {
                DisableEdit("Please ensure the selected rows are continuous!");
            }
            else
            {
                EnableEdit();
                _lineCount = 1;
            }

            if (_toolWindow != null)
            {
                if (Nodes.Count == 1)
                {
                    _toolWindow.Caption = string.Format("{0}: {1}", CAPTION, _nodes[0].Name);
                }
                else if (Nodes.Count > 1)
                {
                    _toolWindow.Caption = string.Format("{0}: {1}", CAPTION, "Multiple");
                }
                else
                {
                    _toolWindow.Caption = string.Format("{0}: {1}", CAPTION, "None Selection");
                }
            }
        }

        private void _dynamicPreviewButton_Click(object sender, EventArgs e)
        {
            PathEdit.DynamicPreview(PathEdit.PreviewMatrices);
        }

        /// <summary>
        /// Loads the robot targets, computes the deltas for the current element, applies them to
        /// the nodes, and only then confirms the change record. The key flags are saved only into
        /// the ControlPoint slot of the current element.
        /// </summary>
        private void _applyButton_Click(object sender, EventArgs e)
        {
            PathEdit.GetRobotTargets(Nodes);
            ChangeRecord.ChangeValue(Element, _yValues);

            List<double[]> dTaixes;
            List<double> dTangles;
            ChangeRecord.GetDelta(out dTaixes, out dTangles);

            PathEdit.ApplyBeltSanderAngleSmoothing(Nodes, dTaixes, dTangles);
            ChangeRecord.ConfirmChange();
            _lineCount = 1;
            _graphicView.ReloadData();

            // save all key node flags to the instruction node 
            for (int i = 0; i < Nodes.Count; i++)
            {
                RobotInstructionNode node = Nodes[i];
                switch (Element)
                {
                    case BSAngleElement.WorkAngle:
                        node.ControlPoint[0] = _keyNodeFlags[i];
                        break;
                    case BSAngleElement.TravelAngle:
                        node.ControlPoint[1] = _keyNodeFlags[i];
                        break;
                    case BSAngleElement.RotZAngle:
                        node.ControlPoint[2] = _keyNodeFlags[i];
                        break;
                    case BSAngleElement.TCP_Z:
                        node.ControlPoint[3] = _keyNodeFlags[i];
                        break;
                }
            }

        }

        /// <summary>
        /// A user edit sets the selected value, flags it as a key node, and re-interpolates every
        /// span between consecutive key nodes, with index 0 always used as the first anchor. If no
        /// key node sits at the last index, the last node's current value is the final anchor.
        /// Example: values 0,10,20,30,40 with point 2 set to 50 give 0,25,50,45,40.
        /// </summary>
        private void _slider_ValueChanged(object sender, EventArgs e)
        {
            int index = _graphicView.SelectedIndex;
            if (index >= 0)
            {
                if (!_modifiedByGraphicView)
                {
                    double value = _slider.Value;
                    _yValues[index] = value;

                    _keyNodeFlags[index] = true;
                    int lastKeyNodeIndex = 0;
                    for (int i = 1; i < Nodes.Count; i++)
                    {
                        if (_keyNodeFlags[i])
                        {
                            SmoothValues(Nodes, lastKeyNodeIndex, i);
                            lastKeyNodeIndex = i;
                        }
                    }
                    if (Nodes.Count - 1 - lastKeyNodeIndex > 0)
                    {
                        SmoothValues(Nodes, lastKeyNodeIndex, Nodes.Count -1 );
                    }

                    _lineCount = 2;
                    _graphicView.ReloadData();
                }

                // This runs for graph-driven slider changes too, so picking a point also
                // recomputes the rotation and previews that node.
                ChangeRecord.ChangeValue(Element, _yValues);

                List<double[]> dTaixes = new List<double[]>();
                List<double> dTangles = new List<double>();
                ChangeRecord.GetDelta(out dTaixes, out dTangles);

                PathEdit.CalcBeltSanderRotation(Nodes, dTaixes, dTangles);
                // PreviewMatrixIndex maps the node index to its position in the matrix list, which
                // can differ when nodes have two targets.
                PathEdit.Preview(PathEdit.PreviewMatrices, PathEdit.PreviewMatrixIndex(Nodes, index));
            }
            
        }
        #endregion

        #region IGraphicViewDataSource members
        #region New properties
        public void AxisUnits(LineGraphView graphView, out String xUnit, out String yUnit)
        {
            xUnit = "point";
            yUnit = "deg";
        }

        /// <summary>
        /// Rounds the node count up to a round maximum for the x ticks. Example: 37 nodes give tmp
        /// 3.7 and de 1, so the maximum is 40 and the ticks are 0,10,20,30,40. Five nodes give a
        /// maximum of 10, which is not divisible by 4, so the ticks are 0,5,10. The y ticks come
        /// from _yAxis, which the element handler sets.
        /// </summary>
        public void AxisInfo(LineGraphView graphView, out String xAxis, out String yAxis)
        {
            if (_indexes == null || _indexes.Length == 0)
            {
                xAxis = "0,1,2,3,4";
            }
            else if (_indexes.Length == 1) // only have 1 point
            {
                xAxis = String.Format("{0},{1}", _indexes[0], _indexes[0] + 1);
            }
            else
            {
                float tmp = (float)Nodes.Count;
                int de = 1;
                while (true)
                {
                    tmp /= 10;
                    if (tmp < 10)
                    {
                        break;
                    }
                    de++;
                }
                int max = (int)(System.Math.Ceiling(tmp) * (int)System.Math.Pow(10, de));
                if (max % 4 == 0)
                {
                    xAxis = String.Format("0,{0},{1},{2},{3}", max / 4, max / 2, max * 3 / 4, max);
                }
                else
                {
                    xAxis = String.Format("0,{0},{1}", max / 2, max);
                }
            }
            yAxis = _yAxis;
        }

        public void LineInfo(LineGraphView graphView, int line, out String desc, out Pen pen,
            out String[] xNames, out double[] xValues, out double[] yValues, out bool[] keyNodeFlags)
        {
            desc = string.Empty;
            if (Nodes != null && Nodes.Count > 0)
            {
                int nodeCount = Nodes.Count;

                pen = null;

                xNames = new string[nodeCount];
                xValues = new double[nodeCount];
                yValues = new double[nodeCount];
                keyNodeFlags = _keyNodeFlags;

                for (int i = 0; i < nodeCount; i++)
                {
                    xNames[i] = Nodes[i].Name;
                    xValues[i] = _indexes[i];
                }

                if (line == 0)
                {
                    pen = new Pen(Color.Green);
                    for (int i = 0; i < yValues.Length; i++)
                    {
                        RobotInstructionNode node = Nodes[i];
                        if (Element == BSAngleElement.WorkAngle)
                        {
                            yValues[i] = Globals.RadToDeg(ChangeRecord.CCSAngles_Ori[i][0]);
                        }
                        else if (Element == BSAngleElement.TravelAngle)
                        {
                            yValues[i] = Globals.RadToDeg(ChangeRecord.CCSAngles_Ori[i][1]);
                        }
                        else if (Element == BSAngleElement.RotZAngle)
                        {
                            yValues[i] = Globals.RadToDeg(ChangeRecord.CCSAngles_Ori[i][2]);
                        }
                        else
                        {
                            yValues[i] = Globals.RadToDeg(ChangeRecord.TCSAngles_Ori[i]);
                        }
                    }
                    desc = "Current angle";
                }
                else if (line == 1)
                {
                    pen = new Pen(Color.Red);
                    pen.DashPattern = new float[]
						    {
						        4,2
						    };
                    for (int i = 0; i < yValues.Length; i++)
                    {
                        yValues[i] = _yValues[i];
                    }
                    desc = "Adjusted angle";
                }
            }
            else
            {
                pen = null;
                xNames = null;
                xValues = null;
                yValues = null;
                keyNodeFlags = null;
            }
        }

        public int NumberOfLines(LineGraphView graphView)
        {
            return _lineCount;
        }

        #endregion

        /// <summary>
        /// The slider is set inside the _modifiedByGraphicView guard, so the resulting ValueChanged
        /// event previews the node without marking it as a key node or re-interpolating.
        /// </summary>
        void GraphicViewSelectedIndexChanged()
        {
            int index = _graphicView.SelectedIndex;
            if (index >= 0)
            {
                _modifiedByGraphicView = true;
                if (_yValues != null && _yValues.Length > 0)
                {
                    _slider.Value = _yValues[index];
                }
                _modifiedByGraphicView = false;

                // PreviewMatrices holds one matrix per non-null Target1 and Target2, so the node
                // index is mapped to the node's first matrix.
                if(PathEdit.PreviewMatrices != null)
                    PathEdit.MoveToolPart(PathEdit.PreviewMatrices[PathEdit.PreviewMatrixIndex(Nodes, index)]);
            }
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer gives the slider a range of 0 to 100, which the element handler replaces
        /// with -180 to 180 degrees. The graph's data source is also left null here and is assigned
        /// in Init.
        /// </summary>
        private void InitializeComponent()
        {
            this._applyButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._dynamicPreviewButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._elementCombo = new System.Windows.Forms.ComboBox();
            this._graphicView = new DRAVEVIO.Robotics.Process.PathEdit.LineGraphView();
            this._slider = new DRAVEVIO.Robotics.Process.UIControls.SliderEx();
            this.SuspendLayout();
            // 
            // _applyButton
            // 
            this._applyButton.Location = new System.Drawing.Point(172, 378);
            this._applyButton.Name = "_applyButton";
            this._applyButton.Size = new System.Drawing.Size(75, 23);
            this._applyButton.TabIndex = 10;
            this._applyButton.Text = "Apply";
            this._applyButton.UseVisualStyleBackColor = true;
            this._applyButton.Click += new System.EventHandler(this._applyButton_Click);
            // 
            // _closeButton
            // 
            this._closeButton.Location = new System.Drawing.Point(253, 378);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 9;
            this._closeButton.Text = "Close";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Selected targets:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 291);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Current element value:";
            // 
            // _dynamicPreviewButton
            // 
            this._dynamicPreviewButton.Location = new System.Drawing.Point(9, 342);
            this._dynamicPreviewButton.Name = "_dynamicPreviewButton";
            this._dynamicPreviewButton.Size = new System.Drawing.Size(319, 23);
            this._dynamicPreviewButton.TabIndex = 12;
            this._dynamicPreviewButton.Text = "Dynamic Preview";
            this._dynamicPreviewButton.UseVisualStyleBackColor = true;
            this._dynamicPreviewButton.Click += new System.EventHandler(this._dynamicPreviewButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Position element:";
            // 
            // _elementCombo
            // 
            this._elementCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._elementCombo.FormattingEnabled = true;
            this._elementCombo.Location = new System.Drawing.Point(9, 26);
            this._elementCombo.Name = "_elementCombo";
            this._elementCombo.Size = new System.Drawing.Size(318, 21);
            this._elementCombo.TabIndex = 14;
            this._elementCombo.SelectedIndexChanged += new System.EventHandler(this._elementCombo_SelectedIndexChanged);
            // 
            // _graphicView
            // 
            this._graphicView.dataSource = null;
            this._graphicView.Location = new System.Drawing.Point(9, 76);
            this._graphicView.Name = "_graphicView";
            this._graphicView.SelectedIndexChanged = null;
            this._graphicView.Size = new System.Drawing.Size(319, 207);
            this._graphicView.TabIndex = 11;
            // 
            // _slider
            // 
            this._slider.AllowEdit = true;
            this._slider.BackColor = System.Drawing.Color.Transparent;
            this._slider.FineTune = false;
            this._slider.FineTuneDelta = 1D;
            this._slider.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this._slider.InnerMaxLimit = 100D;
            this._slider.InnerMinLimit = 0D;
            this._slider.IsExtAxis = false;
            this._slider.LargeDelta = 10D;
            this._slider.Location = new System.Drawing.Point(8, 312);
            this._slider.Name = "_slider";
            this._slider.OuterMaxLimit = 100D;
            this._slider.OuterMinLimit = 0D;
            this._slider.RubberBandMode = false;
            this._slider.ShowButtons = true;
            this._slider.ShowLimits = true;
            this._slider.ShowSliderValue = true;
            this._slider.Size = new System.Drawing.Size(319, 18);
            this._slider.SmallDelta = 1D;
            this._slider.TabIndex = 15;
            this._slider.Text = "sliderEx1";
            this._slider.Value = 0D;
            this._slider.ValueChanged += new System.EventHandler(this._slider_ValueChanged);
            // 
            // UCSetBeltSanderAngle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._slider);
            this.Controls.Add(this._elementCombo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._dynamicPreviewButton);
            this.Controls.Add(this._graphicView);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._applyButton);
            this.Controls.Add(this._closeButton);
            this.Name = "UCSetPositionSmooth";
            this.Size = new System.Drawing.Size(336, 413);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Button _applyButton;
        private Button _closeButton;
        private Label label3;
        private Label label4;
        LineGraphView _graphicView;
        private Button _dynamicPreviewButton;
        private Label label1;
        private ComboBox _elementCombo;
        private SliderEx _slider;

    }
}
