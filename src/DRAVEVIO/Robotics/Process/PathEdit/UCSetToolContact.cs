/*
 * Edits the tool contact heights of the robot instruction nodes selected in a target list. The
 * editor is a line graph plus a slider, and the edited values go to an apply callback. ReloadData
 * copies each selected node's height and key-node flag into parallel arrays, and the graph reads
 * them back through the IGraphicViewDataSource methods. Picking a graph point moves the slider;
 * moving the slider rewrites the arrays and previews the recalculated path through PathEdit. In
 * smooth mode the slider sets one key point and heights between key points are interpolated
 * linearly; otherwise one value goes to every node. PathEdit must be set before Nodes or
 * ReloadData is used, since both write its preview matrices.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Process.Machining;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public partial class UCSetToolContact : UserControl, IToolWindowCtrl, IGraphicViewDataSource
    {
        /// <summary>
        /// Stored by BeforeShowToolWindow; used to set the caption in ReloadData and to hide the
        /// window on Close. It stays null until the control is shown.
        /// </summary>
        private ToolWindow _toolWindow;
        private List<RobotInstructionNode> _nodes;
        private TransparentPanel _maskPanel;
        private Label _infoLabel;
        private PathEdit _pathEdit;
        private double[] _values;
        /// <summary>
        /// Per-node key flags taken from the nodes on reload. In smooth mode they mark the anchors
        /// that interpolation runs between, and they are written back to the nodes on Apply.
        /// </summary>
        private bool[] _keyNodeFlags;
        /// <summary>
        /// Graph x positions; ReloadData fills them with 0..count-1.
        /// </summary>
        private int[] _indexes;
        /// <summary>
        /// Number of graph lines: 0 while editing is disabled, 1 for the current heights only, 2
        /// once the slider has produced adjusted heights.
        /// </summary>
        private int _lineCount;
        /// <summary>
        /// Set only while GraphicViewSelectedIndexChanged writes the slider. It keeps that write
        /// from being treated as a user edit of _values.
        /// </summary>
        private bool _modifiedByGraphicView;
        public UCTargetListView TargetListView { get; set; }
        public Action ViewDidClose { get; set; }
        public PathEdit PathEdit
        {
            get
            {
                return _pathEdit;
            }

            set
            {
                _pathEdit = value;

                // The slider range and the y tick string both come from ToolHLimit scaled by 1000.
                // For example, 0.03 gives a range of 0 to 30 and selects the 0-50 ticks. Limits
                // above 100 keep the default tick string.
                SetSliderRange(0, _pathEdit.ToolHLimit * 1000);
                double toolLimit = _pathEdit.ToolHLimit * 1000;
                if (toolLimit <= 20)
                {
                    _yAxis = "0, 5, 10, 20, 25";
                }
                else if (toolLimit <= 50)
                {
                    _yAxis = "0, 10, 20, 30, 40, 50";
                }
                else if (toolLimit <= 100)
                {
                    _yAxis = "0, 20, 40, 60, 80, 100";
                }
            }
        }
        private string _yAxis = "0, 100, 200, 300, 400";
        public UCSetToolContact()
        {
            // The mask and the info label are added before the designer controls, so they come
            // first in the z-order and cover those controls when DisableEdit makes them visible.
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
            // The data source and the selection callback are wired before the first ReloadData so
            // the graph can query this control. The combo then starts on "Tool Axis", and the
            // resource texts replace the designer texts.
            _graphicView.dataSource = this;
            _graphicView.SelectedIndexChanged = GraphicViewSelectedIndexChanged;
            _graphicView.ReloadData();
            _fixedAxisCombo.SelectedIndex = 0;

            _dynamicPreviewButton.Text = App.Resources.DynamicPreview;
            label3.Text = App.Resources.MenuSmoothToolContactHeight;
            label4.Text = App.Resources.SelectedTargets;
            label1.Text = App.Resources.FixedAxis;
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
        public bool SmoothMode
        {
            get; set;
        }
        public string Caption { get; set; }
        public Action<List<RobotInstructionNode>, double[], bool> OnApply { get; set; }
        public List<RobotInstructionNode> Nodes
        {
            get { return _nodes; }
            set
            {
                _nodes = value;
                // Builds one matrix per target, not per node, so nodes with several targets add
                // several entries. PreviewMatrixIndex is therefore used to map a node index into
                // this list. Null or empty input clears the preview.
                if (_nodes != null && _nodes.Count > 0)
                {
                    var matrices = new List<Matrix4>();
                    foreach (var node in _nodes)
                    {
                        foreach (var t in node.Targets)
                        {
                            matrices.Add(t.MatInActiveWobj);
                        }
                    }
                    PathEdit.PreviewMatrices = matrices;
                }
                else
                {
                    PathEdit.PreviewMatrices = null;
                }
            }
        }
        public void ReloadData()
        {
            // The line count is reset first so that a selection which ends up disabled draws no
            // lines.
            _lineCount = 0;
            Nodes = TargetListView.GetSelectedInstructionsContinuous();
            int cnt = Nodes.Count;
            _values = new double[cnt];
            _keyNodeFlags = new bool[cnt];
            _indexes = new int[cnt];
            // The arrays start as a copy of the nodes' state; edits stay in them until Apply.
            for (int i = 0; i < Nodes.Count; ++i)
            {
                var node = Nodes[i];
                _values[i] = node.ToolContactHeight;
                _keyNodeFlags[i] = node.KeyNode;
                _indexes[i] = i;
            }
            if (SmoothMode)
            {
                // Smooth mode needs at least three nodes from contiguous rows, so at least one
                // point lies between the two ends. The second point is selected initially.
                if (cnt <= 2)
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
                    _graphicView.CanChangeIndex = true;
                    _graphicView.SelectedIndex = 1;
                }
            }
            else
            {
                if (cnt == 0)
                {
                    DisableEdit("Please select robot instruction nodes!");
                }
                else
                {
                    EnableEdit();

                    _lineCount = 1;
                    _graphicView.ReloadData();
                    // A single node has only one editable value, so index changes are locked and
                    // point 0 is selected. With several nodes the second point is selected.
                    if (cnt == 1)
                    {
                        _graphicView.CanChangeIndex = false;
                        _graphicView.SelectedIndex = 0;
                    }
                    else
                    {
                        _graphicView.CanChangeIndex = true;
                        _graphicView.SelectedIndex = 1;
                    }
                }
            }
            if (_toolWindow != null)
            {
                // The caption shows the node name for one node, "Multiple" for several, and "None
                // Selection" otherwise.
                if (cnt == 1)
                    _toolWindow.Caption = string.Format("{0}: {1}", Caption, _nodes[0].Name);
                else if (cnt > 1)
                    _toolWindow.Caption = string.Format("{0}: {1}", Caption, "Multiple");
                else
                    _toolWindow.Caption = string.Format("{0}: {1}", Caption, "None Selection");
            }
        }
        private void SetSliderRange(double min, double max)
        {
            _slider.InnerMinLimit = min;
            _slider.InnerMaxLimit = max;
            _slider.OuterMinLimit = min;
            _slider.OuterMaxLimit = max;
        }

        private void _applyButton_Click(object sender, EventArgs e)
        {
            if (OnApply != null)
            {
                // The last argument is true when "Normal Axis" is chosen. After the callback, the
                // key flags set during smoothing are copied to the nodes, and the graph drops back
                // to the current-height line only.
                OnApply(Nodes, _values,_fixedAxisCombo.SelectedIndex==1);
            }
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
        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            // Keeps the hosting window for the caption and the Close button.
            _toolWindow = tw;
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            // Removes the window from the environment's list before notifying ViewDidClose.
            UIEnvironment.Windows.Remove(tw);
            if (ViewDidClose != null)
            {
                ViewDidClose();
            }
        }

        /// <summary>
        /// Linear interpolation of the interior points between two anchors, leaving both anchors
        /// unchanged. For example, with _values[0]=2 and _values[4]=10 the delta is 2, so indexes
        /// 1-3 become 4, 6 and 8. Callers always pass endIndex &gt; startIndex, so the division is
        /// never by zero.
        /// </summary>
        private void SmoothValues(List<RobotInstructionNode> nodes, int startIndex, int endIndex)
        {
            double start = _values[startIndex];
            double delta = (_values[endIndex] - start) / (endIndex - startIndex);
            for (int i = startIndex + 1; i < endIndex; ++i)
            {
                _values[i] = start + (i - startIndex) * delta;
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
                    // The selected point becomes a key node. Each key node then closes a segment
                    // that starts at the previous key node, or at index 0, which always acts as an
                    // anchor. Any tail after the last key node is interpolated toward the last
                    // node's existing value. If the last node is itself a key node, the tail step
                    // is skipped.
                    if (SmoothMode)
                    {
                        _values[index] = value;
                        _keyNodeFlags[index] = true;
                        int startIndex = 0;
                        for (int i = 1; i < Nodes.Count; ++i)
                        {
                            if (_keyNodeFlags[i])
                            {
                                SmoothValues(Nodes, startIndex, i);
                                startIndex = i;
                            }
                        }
                        if (Nodes.Count - 1 - startIndex > 0)
                            SmoothValues(Nodes, startIndex, Nodes.Count - 1);
                    }
                    else
                    {
                        // Outside smooth mode one slider value is applied to every node.
                        for (int i = 0; i < _values.Length; ++i)
                        {
                            _values[i] = value;
                        }
                    }
                    _lineCount = 2;
                    _graphicView.ReloadData();
                }                
                // Runs even when the slider was moved by a graph selection, so the preview follows
                // the selected point. The flag passed here is true when "Tool Axis" is chosen.
                PathEdit.CalcBasedOnHValues(Nodes, _values,_fixedAxisCombo.SelectedIndex == 0);
                PathEdit.Preview(PathEdit.PreviewMatrices, PathEdit.PreviewMatrixIndex(Nodes, index));
            }
        }
        public void AxisUnits(LineGraphView graphView, out string xUnit, out string yUnit)
        {
            xUnit = "point";
            yUnit = App.Resources.mm;
        }

        public void AxisInfo(LineGraphView graphView, out string xAxis, out string yAxis)
        {
            // The default ticks apply before the first reload. A single node outside smooth mode
            // gets ticks i and i+1 to match its two drawn points.
            if (_indexes == null)
            {
                xAxis = "0,1,2,3,4";
            }
            else if (SmoothMode == false && _indexes.Length == 1)
            {
                xAxis = string.Format("{0},{1}", _indexes[0], _indexes[0] + 1);
            }
            else
            {
                // Rounds the node count up to a round tick maximum. For 37 nodes, v is 3.7 and
                // digits is 1, so t=40 and the ticks are 0,10,20,30,40. For 250 nodes, v is 2.5
                // and digits is 2, so t=300 and the ticks are 0,75,150,225,300. For 5 nodes, t=10,
                // which is not divisible by 4, so the ticks are 0,5,10.
                float v = Nodes.Count;
                int digits = 1;
                while (true)
                {
                    v /= 10;
                    if (v < 10)
                        break;
                    ++digits;
                }
                int t = (int)System.Math.Ceiling(v);
                t = t * (int)System.Math.Pow(10, digits);
                if (t % 4 == 0)
                    xAxis = string.Format("0,{0},{1},{2},{3}", t / 4, t / 2, t * 3 / 4, t);
                else
                    xAxis = string.Format("0,{0},{1}", t / 2, t);
            }
            yAxis = _yAxis;
        }

        public int NumberOfLines(LineGraphView graphView)
        {
            return _lineCount;
        }


        public void LineInfo(LineGraphView graphView, int line, out string desc, out Pen pen, out string[] xNames, out double[] xValues, out double[] yValues, out bool[] keyNodeFlags)
        {
            if (Nodes != null && Nodes.Count > 0)
            {
                int cnt = Nodes.Count;
                pen = null;
                desc = string.Empty;
                if (SmoothMode == false && cnt == 1)
                {
                    // A single node is drawn as two points with equal heights, so it shows as a
                    // horizontal segment rather than one dot.
                    xNames = new string[] { Nodes[0].Name, "" };
                    xValues = new double[] { _indexes[0], _indexes[0] + 1 };
                    yValues = new double[2];
                    keyNodeFlags = new bool[2];
                    if (line == 0)
                    {
                        pen = new Pen(Color.Green);
                        var node = Nodes[0];
                        for (int i = 0; i < xValues.Length; ++i)
                        {
                            yValues[i] = node.ToolContactHeight;
                        }
                        desc = App.Resources.CurrentContactHeight;
                    }
                    else if (line == 1)
                    {
                        pen = new Pen(Color.Red);
                        pen.DashPattern = new float[] { 4, 2};
                        for (int i = 0; i < yValues.Length; ++i)
                        {
                            yValues[i] = _values[0];
                        }
                        desc = App.Resources.AdjustedContactHeight;
                    }
                }
                else
                {
                    xNames = new string[cnt];
                    xValues = new double[cnt];
                    yValues = new double[cnt];
                    // The graph receives the same flag array object, so smoothing changes show on
                    // the next reload without copying.
                    keyNodeFlags = _keyNodeFlags;
                    for (int i = 0; i < cnt; ++i)
                    {
                        xNames[i] = Nodes[i].Name;
                        xValues[i] = _indexes[i];
                    }
                    if (line == 0)
                    {
                        pen = new Pen(Color.Green);
                        for (int i = 0; i < yValues.Length; ++i)
                        {
                            var node = Nodes[i];
                            yValues[i] = node.ToolContactHeight;
                        }
                        desc = App.Resources.CurrentContactHeight;
                    }
                    else if (line == 1)
                    {                        
                        pen = new Pen(Color.Red);
                        pen.DashPattern = new float[] { 4, 2 };
                        for (int i = 0; i < yValues.Length; ++i)
                        {                            
                            yValues[i] = _values[i];
                        }
                        desc = App.Resources.AdjustedContactHeight;
                    }
                }
            }
            else
            {
                desc = string.Empty;
                pen = null;
                xNames = null;
                xValues = null;
                yValues = null;
                keyNodeFlags = null;
            }
        }

        private void GraphicViewSelectedIndexChanged()
        {
            // Moves the slider to the selected point's value. The guard keeps that assignment from
            // rewriting _values if the slider raises ValueChanged; the handler would still
            // recalculate and preview. For a single node outside smooth mode, either of the two
            // drawn points maps to _values[0].
            int index = _graphicView.SelectedIndex;
            if (index >= 0)
            {
                _modifiedByGraphicView = true;
                if (_values != null && _values.Length > 0)
                {
                    if (SmoothMode == false && Nodes.Count == 1)
                    {
                        _slider.Value = _values[0];
                    }
                    else
                    {
                        _slider.Value = _values[index];
                    }
                }
                _modifiedByGraphicView = false;
                // PreviewMatrices holds one entry per target, so the selected point maps to the
                // first target of its node.
                if (PathEdit.PreviewMatrices != null)
                    PathEdit.MoveToolPart(PathEdit.PreviewMatrices[PathEdit.PreviewMatrixIndex(Nodes, index)]);
            }
        }

        private void _dynamicPreviewButton_Click(object sender, EventArgs e)
        {
            // Plays a preview over all stored preview matrices, one per target of the current
            // nodes.
            PathEdit.DynamicPreview(PathEdit.PreviewMatrices);
        }
    }
}
