/*
 * Lets the user change the tool contact angle of the robot instruction nodes selected in
 * TargetListView. It uses a slider, a graph of current and adjusted angles in degrees, and a tool
 * preview through PathEdit. ReloadData reads the selection into the parallel arrays _values,
 * _keyNodeFlags and _indexes, and through the Nodes setter fills PathEdit.PreviewMatrices. The
 * control is also the graph's data source. Slider moves rewrite _values, either all to one angle
 * or, in SmoothMode, by linear interpolation between key nodes, and then recompute the preview.
 * Apply passes the angles in radians to PathEdit.ApplyRotationSmoothing.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public class UCRotateToolContact : UserControl, IToolWindowCtrl, IGraphicViewDataSource
    {
        public UCTargetListView TargetListView { get; set; }

        public Action ViewDidClose { get; set; }

        public bool SmoothMode { get; set; }

        public string Caption { get; set; }

        public List<RobotInstructionNode> Nodes
        {
            get { return _nodes; }
            set 
            { 
                // One matrix is added per target, as CalcBasedOnRotation adds them. An empty or null
                // list clears the preview.
                _nodes = value;
                if(_nodes!=null&&_nodes.Count>0)
                {
                    List<DRAVEVIO.Robotics.Math.Matrix4> matrix4s = new List<DRAVEVIO.Robotics.Math.Matrix4>();
                    foreach (var node in _nodes)
                    {
                        foreach (var t in node.Targets)
                            matrix4s.Add(t.MatInActiveWobj);
                    }
                    // PathEdit must already be assigned, as the setter writes into it.
                    PathEdit.PreviewMatrices = matrix4s;
                }
                else
                {
                    PathEdit.PreviewMatrices = null;
                }
            }
        }

        public PathEdit PathEdit { get { return _pathEdit; } set { _pathEdit = value; } }




        private ToolWindow _toolWindow;
        private List<RobotInstructionNode> _nodes;
        private TransparentPanel _maskPanel;
        private Label _infoLabel;
        private PathEdit _pathEdit;

        /// <summary>
        /// Adjusted angle per node in degrees, parallel to Nodes; it is drawn as the second graph
        /// line and converted to radians before it goes to PathEdit.
        /// </summary>
        private double[] _values;
        /// <summary>
        /// Per-node key flags: in SmoothMode, nodes flagged here keep their value and the nodes
        /// between them are interpolated.
        /// </summary>
        private bool[] _keyNodeFlags;
        /// <summary>
        /// X positions for the graph; each entry equals its own index.
        /// </summary>
        private int[] _indexes;
        /// <summary>
        /// Number of graph lines: 0 hides all, 1 shows the current angle, 2 adds the adjusted
        /// angle.
        /// </summary>
        private int _lineCount;
        private string _yAxis;
        /// <summary>
        /// Set while the graph selection pushes a value into the slider, so _slider_ValueChanged
        /// does not rewrite _values.
        /// </summary>
        private bool _modifiedByGraphicView;

        private IContainer components = null;
        private Button _applyButton;
        private Button _closeButton;
        private Label label3;
        private Label label4;
        private SliderEx _slider;
        private LineGraphView _graphicView;
        private Button _dynamicPreviewButton;

        public UCRotateToolContact()
        {
            // The mask and label are added before the designer controls so they lie above them;
            // DisableEdit shows both to block editing and show a message.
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

            Init();
        }

        private void Init()
        {
            // Replaces the designer's 0 to 100 slider range with −180 to 180 degrees.
            SetSliderRange(-180, 180);

            _yAxis = "-200, -100, 0, 100, 200";
            _graphicView.dataSource = this;
            _graphicView.SelectedIndexChanged = GraphicViewSelectedIndexChanged;
            // _indexes is still null and _lineCount 0 here, so the graph gets the default axis and
            // no lines.
            _graphicView.ReloadData();

            _dynamicPreviewButton.Text = App.Resources.DynamicPreview;
            label3.Text = App.Resources.MenuSmoothRotationAroundToolContact;
            label4.Text = App.Resources.SelectedTargets;
            _applyButton.Text = App.Resources.Apply;
            _closeButton.Text = App.Resources.Close;
        }

        private void DisableEdit(string msg)
        {
            _maskPanel.Visible = true;
            _infoLabel.Visible = true;
            _infoLabel.Text = msg;
        }

        private void EnableEdit()
        {
            _maskPanel.Visible = false;
            _infoLabel.Visible = false;
        }

        public void ReloadData()
        {
            _lineCount = 0;
            _graphicView.CanChangeIndex = true;
            // The result's Count is read right away, so it must not be null.
            Nodes = TargetListView.GetSelectedInstructionsContinuous();
            int count = Nodes.Count;
            _values = new double[count];
            _keyNodeFlags = new bool[count];
            _indexes = new int[count];
            for (int i = 0; i < Nodes.Count; i++)
            {
                var node = Nodes[i];
                _values[i] = Globals.RadToDeg(node.ToolContactAngle);
                _keyNodeFlags[i] = node.KeyNode;
                _indexes[i] = i;
            }
            if (SmoothMode)
            {
                // Smoothing interpolates between nodes, so at least three continuous rows are
                // required; otherwise the mask covers the controls.
                if (count <= 2)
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
                    _graphicView.ReloadData();
                    _graphicView.SelectedIndex = 1;
                }
            }
            else if (count == 0)
            {
                DisableEdit("Please select robot instruction nodes!");
            }
            else
            {
                EnableEdit();
                _lineCount = 1;
                _graphicView.ReloadData();
                if (count == 1)
                {
                    // A single node is drawn as a two-point flat line, so the selection is locked
                    // to index 0.
                    _graphicView.CanChangeIndex = false;
                    _graphicView.SelectedIndex = 0;
                }
                else
                {
                    _graphicView.SelectedIndex = 1;
                }
            }

            if (_toolWindow != null)
            {
                if (count == 1)
                {
                    _toolWindow.Caption = string.Format("{0}: {1}", Caption, _nodes[0].Name);
                }
                else if (count > 1)
                {
                    _toolWindow.Caption = string.Format("{0}: {1}", Caption, "Multiple");
                }
                else
                {
                    _toolWindow.Caption = string.Format("{0}: {1}", Caption, "None Selection");
                }
            }
        }

        private void SetSliderRange(double min, double max)
        {
            _slider.InnerMinLimit = min;
            _slider.InnerMaxLimit = max;
            _slider.OuterMinLimit = min;
            _slider.OuterMaxLimit = max;
        }

        private double[] ConvertToRad(double[] angles)
        {
            // Builds a new array of _values in radians, for example 90 → π/2, so the caller cannot
            // change _values through it.
            double[] result = new double[_values.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Globals.DegToRad(_values[i]);
            }
            return result;
        }

        private void _applyButton_Click(object sender, EventArgs e)
        {
            // Writes back the key flags that the slider set, then shows only the current-angle
            // line again.
            PathEdit.ApplyRotationSmoothing(Nodes, ConvertToRad(_values));
            for (int i = 0; i < _keyNodeFlags.Length; i++)
            {
                Nodes[i].KeyNode = _keyNodeFlags[i];
            }
            _lineCount = 1;
            _graphicView.ReloadData();
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            if (_toolWindow != null)
            {
                ToolWindowManager.Hide(_toolWindow);
            }
        }

        #region IToolWindowCtrl 成员

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            _toolWindow = tw;
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            // Removes the window from the environment's list before ViewDidClose runs.
            UIEnvironment.Windows.Remove(tw);

            if (ViewDidClose != null)
                ViewDidClose();
        }

        #endregion

        /// <summary>
        /// Linear interpolation that leaves both ends unchanged; for example, _values[0]=0 and
        /// _values[4]=40 give delta 10, so indexes 1 to 3 become 10, 20 and 30.
        /// </summary>
        private void SmoothValues(List<RobotInstructionNode> nodes, int startIndex, int endIndex)
        {
            double startValue = _values[startIndex];
            double delta = (_values[endIndex] - startValue) / (endIndex - startIndex);
            for (int i = startIndex + 1; i < endIndex; i++)
            {
                _values[i] = startValue + (i - startIndex) * delta;
            }
        }

        private void _slider_ValueChanged(object sender, EventArgs e)
        {
            int index = _graphicView.SelectedIndex;
            if (index >= 0)
            {
                if (!_modifiedByGraphicView)
                {
                    double value = _slider.Value;
                    if (SmoothMode)
                    {
                        // The selected node becomes a key node. The walk then starts from index 0,
                        // whether or not it is flagged, and smooths each span between consecutive
                        // key nodes. For example, with five nodes and only index 2 flagged, spans
                        // 0–2 and 2–4 are interpolated.
                        _values[index] = value;
                        _keyNodeFlags[index] = true;
                        int startIndex = 0;
                        for (int i = 1; i < Nodes.Count; i++)
                        {
                            if (_keyNodeFlags[i])
                            {
                                SmoothValues(Nodes, startIndex, i);
                                startIndex = i;
                            }
                        }
                        // After the last key node, the remaining nodes are interpolated toward the
                        // last node's existing value.
                        int rest = Nodes.Count - 1 - startIndex;
                        if (rest > 0)
                        {
                            SmoothValues(Nodes, startIndex, Nodes.Count - 1);
                        }
                    }
                    else
                    {
                        // Outside SmoothMode every node takes the slider angle.
                        for (int i = 0; i < _values.Length; ++i)
                        {
                            _values[i] = value;
                        }
                    }
                    _lineCount = 2;
                    _graphicView.ReloadData();
                }
                // Runs even when the change came from the graph selection, so the preview follows
                // the unchanged _values.
                PathEdit.CalcBasedOnRotation(Nodes, ConvertToRad(_values));
                PathEdit.Preview(PathEdit.PreviewMatrices, PathEdit.PreviewMatrixIndex(Nodes, index));
            }
        }

        #region IGraphicViewDataSource

        public void AxisUnits(LineGraphView graphView, out string xUnit, out string yUnit)
        {
            xUnit = "point";
            yUnit = "deg";
        }

        public void AxisInfo(LineGraphView graphView, out string xAxis, out string yAxis)
        {
            if (_indexes == null)
            {
                xAxis = "0,1,2,3,4";
            }
            else
            {
                if (!SmoothMode && _indexes.Length == 1)
                {
                    xAxis = string.Format("{0},{1}", _indexes[0], _indexes[0] + 1);
                }
                else
                {
                    // Divides the node count by 10 until it falls below 10, then rounds it up to a
                    // tick maximum. For example, 35 gives 4×10=40 and ticks 0,10,20,30,40. 250
                    // gives 3×100=300 and ticks 0,75,150,225,300. 7 gives 10, which is not
                    // divisible by 4, so ticks 0,5,10.
                    float max = this.Nodes.Count;
                    int power = 1;
                    while (true)
                    {
                        max /= 10;
                        if (max < 10)
                        {
                            break;
                        }
                        power++;
                    }
                    int maxInt = (int)System.Math.Ceiling(max) * (int)System.Math.Pow(10, power);
                    if (maxInt % 4 == 0)
                    {
                        xAxis = string.Format("0,{0},{1},{2},{3}", maxInt / 4, maxInt / 2, maxInt * 3 / 4, maxInt);
                    }
                    else
                    {
                        xAxis = string.Format("0,{0},{1}", maxInt / 2, maxInt);
                    }
                }
            }
            yAxis = _yAxis;
        }

        public int NumberOfLines(LineGraphView graphView)
        {
            return _lineCount;
        }

        public void LineInfo(LineGraphView graphView, int line, out string desc, out Pen pen, out string[] xNames, out double[] xValues, out double[] yValues, out bool[] keyNodeFlags)
        {
            desc = string.Empty;
            if (Nodes!=null&&Nodes.Count>0)
            {
                int count= Nodes.Count;
                pen = null;
                // One node outside SmoothMode is drawn as two points at x and x+1 with equal y, so
                // a flat line is visible; the second point has an empty name.
                if (!SmoothMode&& count==1)
                {
                    xNames = new string[] { Nodes[0].Name, "" };
                    xValues = new double[] { _indexes[0], _indexes[0] + 1 };
                    yValues = new double[2];
                    keyNodeFlags = new bool[2];
                    // For a line number other than 0 or 1, pen stays null and yValues stays all
                    // zeros.
                    if (line == 0)
                    {
                        pen = new Pen(Color.Green);
                        var node = Nodes[0];
                        for (int i = 0; i < xValues.Length; i++)
                        {
                            yValues[i] = Globals.RadToDeg(node.ToolContactAngle);
                        }
                        desc = "Current angle";
                    }
                    else if (line == 1)
                    {
                        pen = new Pen(Color.Red);
                        pen.DashPattern = new float[] { 4, 2 };
                        for (int i = 0; i < yValues.Length; i++)
                        {
                            yValues[i] = _values[0];
                        }
                        desc = "Adjusted angle";
                    }
                }
                else
                {
                    xNames = new string[count];
                    xValues = new double[count];
                    yValues = new double[count];
                    // The graph gets the same array as _keyNodeFlags, not a copy.
                    keyNodeFlags = _keyNodeFlags;
                    for (int i = 0; i < count; i++)
                    {
                        xNames[i] = Nodes[i].Name;
                        xValues[i] = _indexes[i];
                    }

                    if (line == 0)
                    {
                        pen = new Pen(Color.Green);
                        for (int i = 0; i < yValues.Length; i++)
                        {
                            var node = Nodes[i];
                            yValues[i] = Globals.RadToDeg(node.ToolContactAngle);
                        }
                        desc = "Current angle";
                    }
                    else if (line == 1)
                    {
                        pen = new Pen(Color.Red);
                        pen.DashPattern = new float[] { 4, 2 };
                        for (int i = 0; i < yValues.Length; i++)
                        {
                            yValues[i] = _values[i];
                        }
                        desc = "Adjusted angle";
                    }
                }

            }
            else
            {
                // With no nodes, every output is null and the graph has nothing to draw.
                pen = null;
                xNames = null;
                xValues = null;
                yValues = null;
                keyNodeFlags = null;
            }
            

        }

        #endregion

        private void GraphicViewSelectedIndexChanged()
        { 
            int index = _graphicView.SelectedIndex;
            if (index>=0)
            {
                // The guard is held only while the slider value is set, then released before the
                // tool is moved.
                _modifiedByGraphicView = true;
                if (_values != null && _values.Length != 0)
                {
                    if (!SmoothMode && Nodes.Count == 1)
                    {
                        _slider.Value = _values[0];
                    }
                    else
                    {
                        _slider.Value = _values[index];
                    }
                }
                _modifiedByGraphicView = false;
                // The tool is moved only when a preview exists and the selected node has a first
                // target.
                if (PathEdit.PreviewMatrices != null && Nodes[index].Target1 != null)
                {
                    // PreviewMatrices holds one matrix per target, so the node index is mapped to
                    // the first matrix of its node.
                    PathEdit.MoveToolPart(PathEdit.PreviewMatrices[PathEdit.PreviewMatrixIndex(Nodes, index)]);
                }
            }
        }

        private void _dynamicPreviewButton_Click(object sender, EventArgs e)
        {
            // Plays back the matrices built by the Nodes setter and CalcBasedOnRotation.
            PathEdit.DynamicPreview(PathEdit.PreviewMatrices);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout made in the designer; Init then replaces the texts with resource strings and
        /// SetSliderRange resets the slider limits.
        /// </summary>
        private void InitializeComponent()
        {
            this._applyButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this._slider = new DRAVEVIO.Robotics.Process.UIControls.SliderEx();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._graphicView = new LineGraphView();
            this._dynamicPreviewButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _applyButton
            // 
            this._applyButton.Location = new System.Drawing.Point(172, 329);
            this._applyButton.Name = "_applyButton";
            this._applyButton.Size = new System.Drawing.Size(75, 23);
            this._applyButton.TabIndex = 10;
            this._applyButton.Text = "Apply";
            this._applyButton.UseVisualStyleBackColor = true;
            this._applyButton.Click += new System.EventHandler(this._applyButton_Click);
            // 
            // _closeButton
            // 
            this._closeButton.Location = new System.Drawing.Point(253, 329);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 9;
            this._closeButton.Text = "Close";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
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
            this._slider.Location = new System.Drawing.Point(8, 255);
            this._slider.Name = "_slider";
            this._slider.OuterMaxLimit = 100D;
            this._slider.OuterMinLimit = 0D;
            this._slider.RubberBandMode = false;
            this._slider.ShowButtons = true;
            this._slider.ShowLimits = true;
            this._slider.ShowSliderValue = true;
            this._slider.Size = new System.Drawing.Size(319, 18);
            this._slider.SmallDelta = 1D;
            this._slider.TabIndex = 1;
            this._slider.Text = "sliderEx1";
            this._slider.Value = 0D;
            this._slider.ValueChanged += new System.EventHandler(this._slider_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Selected targets:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 237);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Rotate angle:";
            // 
            // _graphicView
            // 
            this._graphicView.dataSource = null;
            this._graphicView.Location = new System.Drawing.Point(9, 27);
            this._graphicView.Name = "_graphicView";
            this._graphicView.SelectedIndex = -1;
            this._graphicView.SelectedIndexChanged = null;
            this._graphicView.Size = new System.Drawing.Size(319, 207);
            this._graphicView.TabIndex = 11;
            // 
            // _dynamicPreviewButton
            // 
            this._dynamicPreviewButton.Location = new System.Drawing.Point(9, 293);
            this._dynamicPreviewButton.Name = "_dynamicPreviewButton";
            this._dynamicPreviewButton.Size = new System.Drawing.Size(318, 23);
            this._dynamicPreviewButton.TabIndex = 12;
            this._dynamicPreviewButton.Text = "Dynamic Preview";
            this._dynamicPreviewButton.UseVisualStyleBackColor = true;
            this._dynamicPreviewButton.Click += new System.EventHandler(this._dynamicPreviewButton_Click);
            // 
            // UCRotateToolContact
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._dynamicPreviewButton);
            this.Controls.Add(this._graphicView);
            this.Controls.Add(this._slider);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._applyButton);
            this.Controls.Add(this._closeButton);
            this.Name = "UCRotateToolContactSmooth";
            this.Size = new System.Drawing.Size(336, 367);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
