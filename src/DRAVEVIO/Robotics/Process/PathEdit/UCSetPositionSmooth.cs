/*
 * Lets the user offset one position element (X, Y, Z, or a rotation about Rx, Ry, Rz) across a
 * continuous run of selected robot instructions, smoothing the offsets between edited points.
 * ReloadData pulls the selection from TargetListView, caches each target's matrix in the active
 * work object and sizes the per-node offset arrays, after which the control serves as the data
 * source for its line graph. Moving the slider sets the offset of the graph's selected node, marks
 * that node as a key node and linearly interpolates every node between key nodes. Each edit
 * rebuilds the preview matrices held by PathEdit, and Apply hands them to ApplyPositionSmoothing.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;

#endregion

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    using Math = System.Math;

    public partial class UCSetPositionSmooth : UserControl, IToolWindowCtrl, IGraphicViewDataSource
    {
        private ToolWindow _toolWindow;
        private List<RobotInstructionNode> _nodes;
        private TransparentPanel _maskPanel;
        private Label _infoLabel;
        private PathEdit _pathEdit;

        private enum PositionElement
        {
            X, Y, Z, Rx, Ry, Rz
        }

        // Dynamically data
        private double[] _yValues;
        /// <summary>
        /// Marks nodes whose offset was set directly from the slider; these act as fixed ends for
        /// interpolation.
        /// </summary>
        private bool[] _keyNodeFlags;
        /// <summary>
        /// Node positions 0..n-1, used as the graph's x values.
        /// </summary>
        private int[] _indexes;
        /// <summary>
        /// Matrices of each node's Target1 then Target2, in node order; CalcPreviewMatrix reads
        /// them back with the same walk, so both must be based on the same Nodes list.
        /// </summary>
        private List<Matrix4> _matrices;
        /// <summary>
        /// Lines the graph draws: 0 while editing is disabled, 1 for the zero baseline only, 2 once
        /// an offset has been set.
        /// </summary>
        private int _lineCount;
        private string _yUnit;
        private string _yAxis;
        /// <summary>
        /// Set while the graph selection pushes a value into the slider, so _slider_ValueChanged
        /// does not record it as an edit.
        /// </summary>
        private bool _modifiedByGraphicView;

        public UCSetPositionSmooth()
        {
            // Added before InitializeComponent so the mask and message sit first in Controls and
            // therefore in front of the designer controls; DisableEdit shows them to block input.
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
            // Fires _elementCombo_SelectedIndexChanged to set units and slider range; dataSource
            // is still null at this point, so that handler skips reloading the graph.
            _elementCombo.SelectedIndex = 0;
            _graphicView.dataSource = this;
            _graphicView.SelectedIndexChanged = GraphicViewSelectedIndexChanged;
            _graphicView.ReloadData();

            label3.Text = App.Resources.MenuSmoothPosition;
            label4.Text = App.Resources.SelectedTargets;
            label1.Text = App.Resources.SmoothElement;
            _dynamicPreviewButton.Text = App.Resources.DynamicPreview;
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

        public List<RobotInstructionNode> Nodes
        {
            get { return _nodes; }
            set
            {
                _nodes = value;
                if (_nodes != null && _nodes.Count > 0)
                {
                    // prepare preview matrices for operations
                    List<Matrix4> matrices = new List<Matrix4>();
                    // A node with both Target1 and Target2 contributes two matrices, one with only
                    // one target contributes one.
                    foreach (var node in _nodes)
                    {
                        if (node.Target1 != null)
                            matrices.Add(node.Target1.MatInActiveWobj);
                        if (node.Target2 != null)
                            matrices.Add(node.Target2.MatInActiveWobj);
                    }
                    // _matrices is a separate list from the one handed to PathEdit as the preview.
                    _matrices = new List<Matrix4>();
                    _matrices.AddRange(matrices);
                    PathEdit.PreviewMatrices = matrices;
                }
                else
                {
                    PathEdit.PreviewMatrices = null; // cleanup tool graphics
                }
            }
        }

        public const string CAPTION = "Set Position Smooth";
        public const string ID = "SetPositionSmooth";

        public UCTargetListView TargetListView
        {
            get;
            set;
        }

        public PathEdit PathEdit 
        { 
            get
            {
                return _pathEdit;
            }
            set
            {
                _pathEdit = value;
            }
        }

        /// <summary>
        /// The method to reload data
        /// </summary>
        public void ReloadData()
        {
            // Editing is enabled only for more than two nodes whose rows are continuous; otherwise
            // the mask shows a message and, with _lineCount left at 0, no lines are drawn.
            _lineCount = 0;
            Nodes = TargetListView.GetSelectedInstructionsContinuous();
            int nodeCount = Nodes.Count;
            _yValues = new double[nodeCount];
            _keyNodeFlags = new bool[nodeCount];
            _indexes = new int[nodeCount];
            for (int i = 0; i < Nodes.Count; ++i)
            {
                _yValues[i] = 0.0;
                _keyNodeFlags[i] = false;
                _indexes[i] = i;
            }
            if (nodeCount <= 2)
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
                // Selects node 1, which is an interior node because at least three nodes are
                // present.
                _graphicView.SelectedIndex = 1;
            }                

            if (_toolWindow != null)
            {
                // A one-node selection still shows the node's name in the caption although editing
                // stays disabled.
                if (nodeCount == 1)
                	_toolWindow.Caption = String.Format("{0}: {1}", CAPTION, _nodes[0].Name);
                else if (nodeCount > 1)
                	_toolWindow.Caption = String.Format("{0}: {1}", CAPTION, "Multiple");
                else
                	_toolWindow.Caption = String.Format("{0}: {1}", CAPTION, "None Selection");
            }
        }

        public Action ViewDidClose
        {
            get;
            set;
        }

        private void SetSliderRange(double min, double max)
        {
            _slider.InnerMinLimit = min;
            _slider.InnerMaxLimit = max;
            _slider.OuterMinLimit = min;
            _slider.OuterMaxLimit = max;
        }

        /// <summary>
        /// Relies on the combo items being listed in the same order as PositionElement: X, Y, Z,
        /// Rx, Ry, Rz.
        /// </summary>
        private PositionElement Element
        {
            get { return (PositionElement)_elementCombo.SelectedIndex; }
        }

        private void _dynamicPreviewButton_Click(object sender, EventArgs e)
        {
            PathEdit.DynamicPreview(PathEdit.PreviewMatrices);
        }

        private void _applyButton_Click(object sender, EventArgs e)
        {
            // Preview matrices are recomputed from the current offsets right before applying, so
            // the applied poses match the graph.
            var targets = PathEdit.GetRobotTargets(Nodes);
            PathEdit.PreviewMatrices = CalcPreviewMatrix();
            PathEdit.ApplyPositionSmoothing(targets, PathEdit.PreviewMatrices, Nodes);
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            if (_toolWindow != null)
                ToolWindowManager.Hide(_toolWindow);
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {            
            this._toolWindow = tw;
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            // Removes the window from the environment once hidden, then notifies the owner through
            // ViewDidClose.
            UIEnvironment.Windows.Remove(tw);

            if (ViewDidClose != null)
                ViewDidClose();
        }

        /// <summary>
        /// Linear interpolation between two nodes whose own offsets stay unchanged; only nodes
        /// strictly between them are rewritten. For startIndex 0 at 0 and endIndex 4 at 10, delta
        /// is 2.5, so nodes 1, 2 and 3 become 2.5, 5 and 7.5. Adjacent indexes leave nothing to
        /// change.
        /// </summary>
        private void SmoothValues(List<RobotInstructionNode> nodes, int startIndex, int endIndex)
        {
            double startVal = _yValues[startIndex];
            double endVal = _yValues[endIndex];
            double delta = (endVal - startVal) / (endIndex - startIndex);
            for (int i = startIndex + 1; i < endIndex; i++)
            {
                _yValues[i] = startVal + (i - startIndex) * delta;
            }
        }

        private void _elementCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching element discards every offset and key node, so offsets entered for one
            // element are not carried over to another.
            if (Nodes != null)
            {
                for (int i = 0; i < Nodes.Count; i++)
                    _yValues[i] = 0.0;
                _keyNodeFlags = new bool[Nodes.Count];
            }

            // Rotations use degrees limited to ±180; translations use millimetres limited to ±200.
            switch(Element)
            {
                case PositionElement.Rx:
                case PositionElement.Ry:
                case PositionElement.Rz:
                    _yUnit = App.Resources.Degree;
                    _yAxis = "-200, -100, 0, 100, 200";
                    SetSliderRange(-180, 180);
                    break;
                default:
                    _yUnit = App.Resources.mm;
                    _yAxis = "-200, -100, 0, 100, 200";
                    SetSliderRange(-200, 200);
                    break;
            }

            if (_graphicView.dataSource != null)
            {
                _graphicView.ReloadData();
            }
        }

        private void _slider_ValueChanged(object sender, EventArgs e)
        {
            var index = _graphicView.SelectedIndex;
            if (index >= 0)
            {
                // When the graph selection moved the slider, offsets stay as they are and only the
                // preview below is refreshed.
                if (!_modifiedByGraphicView)
                {
                    _yValues[index] = _slider.Value;
                    // Key nodes split the path into segments that are each interpolated; node 0
                    // always starts the first segment even if unmarked. With 6 nodes and keys at 2
                    // and 4, segments 0–2, 2–4 and 4–5 are smoothed, so nodes 0 and 5 keep their
                    // own values.
                    _keyNodeFlags[index] = true;
                    _lineCount = 2;
                    int start = 0;
                    for (int i = 1; i < Nodes.Count; i++)
                    {
                        if (_keyNodeFlags[i])
                        {
                            int end = i;
                            SmoothValues(Nodes, start, end);
                            start = i;
                        }
                    }
                    // Interpolates from the last key node to the final node, unless the last key
                    // node is the final node.
                    if (Nodes.Count - 1 - start > 0)
                        SmoothValues(Nodes, start, Nodes.Count - 1);
                    _graphicView.ReloadData();
                }

                // Move/Adjust preview matrices
                PathEdit.PreviewMatrices = CalcPreviewMatrix();
                PathEdit.Preview(PathEdit.PreviewMatrices, PathEdit.PreviewMatrixIndex(Nodes, index));
            }
        }

        public void AxisUnits(LineGraphView graphView, out string xUnit, out string yUnit)
        {
            // The x axis is labelled in points, the y axis in the unit chosen for the current
            // element.
            xUnit = "point";
            yUnit = _yUnit;
        }

        public void AxisInfo(LineGraphView graphView, out string xAxis, out string yAxis)
        {
            if (_indexes == null || _indexes.Length == 0)
            {
                xAxis = "0,1,2,3,4";
            }
            else
            {
                // Divides by ten until the count drops below 10, rounds up and scales back to get
                // the axis end. For 25 nodes: 2.5, ceil 3, times 10 gives 30, not divisible by 4,
                // so "0,15,30". For 150 nodes: 15 then 1.5 with factor 2, giving 200 and
                // "0,50,100,150,200".
                float maxNodeCount = (float)Nodes.Count;
                int factor = 1;
                while (true)
                {
                    maxNodeCount /= 10f;
                    if (maxNodeCount < 10)
                        break;
                    factor++;
                }
                int maxPoint = (int)Math.Ceiling(maxNodeCount) * (int)Math.Pow(10, factor);
                if (maxPoint % 4 == 0)
                    xAxis = String.Format("0,{0},{1},{2},{3}", maxPoint / 4, maxPoint / 2, maxPoint * 3 / 4, maxPoint);
                else
                    xAxis = String.Format("0,{0},{1}", maxPoint / 2, maxPoint);
            }
            yAxis = _yAxis;
        }

        public int NumberOfLines(LineGraphView graphView)
        {
            return _lineCount;
        }

        private Matrix4 GetAdjustedMatrix(Matrix4 mat, double value)
        {
            // Translations go through TranslateLocal; rotations turn about the matrix's own axis
            // through its translation point, with the offset converted from degrees to radians (90
            // becomes π/2).
            switch (Element)
            {
                case PositionElement.X:
                    mat.TranslateLocal(value, 0, 0);
                    break;
                case PositionElement.Y:
                    mat.TranslateLocal(0, value, 0);
                    break;
                case PositionElement.Z:
                    mat.TranslateLocal(0, 0, value);
                    break;
                case PositionElement.Rx:
                    mat.Rotate(mat.Translation, mat.GetAxisVector(Axis.X), (value * Math.PI / 180.0));
                    break;
                case PositionElement.Ry:
                    mat.Rotate(mat.Translation, mat.GetAxisVector(Axis.Y), (value * Math.PI / 180.0));
                    break;
                case PositionElement.Rz:
                    mat.Rotate(mat.Translation, mat.GetAxisVector(Axis.Z), (value * Math.PI / 180.0));
                    break;
            }
            return mat;
        }

        private List<Matrix4> CalcPreviewMatrix()
        {
            List<Matrix4> matrices = new List<Matrix4>();
            int index = 0;
            // Every target of a node receives that node's offset; index walks _matrices in the
            // Target1-then-Target2 order the Nodes setter used.
            for (int i = 0; i < Nodes.Count; i++)
            {
                var node = Nodes[i];
                double value = _yValues[i];
                if (node.Target1 != null)
                {
                    matrices.Add(GetAdjustedMatrix(_matrices[index], value));
                    index++;
                }
                if (node.Target2 != null)
                {
                    matrices.Add(GetAdjustedMatrix(_matrices[index], value));
                    index++;
                }
            }
            return matrices;
        }

        public void LineInfo(LineGraphView graphView, int line, out string desc, out Pen pen, out string[] xNames, out double[] xValues, out double[] yValues, out bool[] keyNodeFlags)
        {
            if (Nodes != null && Nodes.Count > 0)
            {
                int count = Nodes.Count;
                desc = string.Empty;
                pen = null;
                xNames = new string[count];
                xValues = new double[count];
                yValues = new double[count];
                keyNodeFlags = _keyNodeFlags;

                // Initialize default data
                for (int i = 0; i < count; ++i)
                {
                    xNames[i] = Nodes[i].Name;
                    xValues[i] = _indexes[i];
                }

                if (line == 0)
                {
                    pen = new Pen(Color.Green);
                    // Need to reset the y values
                    for (int i = 0; i < count; ++i)
                        yValues[i] = 0;
                    desc = "Current position";
                }
                else if (line == 1)
                {
                    pen = new Pen(Color.Red);
                    pen.DashPattern = new float[] { 2, 1 };
                    for (int i = 0; i < count; ++i)
                        yValues[i] = _yValues[i];
                    desc = "Adjusted position";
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

        /// <summary>
        /// Handler will be called when graph selection changes
        /// </summary>
        private void GraphicViewSelectedIndexChanged()
        {
            var index = _graphicView.SelectedIndex;
            if (index >= 0)
            {
                // The flag is raised while the slider takes the selected node's offset, so any
                // resulting ValueChanged only refreshes the preview.
                _modifiedByGraphicView = true;
                if (_yValues != null && _yValues.Length > 0)
                {
                    _slider.Value = _yValues[index];
                }
                _modifiedByGraphicView = false;
                if (PathEdit.PreviewMatrices != null)
                {
                    // Moves the tool graphic to the selected node's preview matrix, mapped from
                    // node index to matrix index by PreviewMatrixIndex.
                    PathEdit.MoveToolPart(PathEdit.PreviewMatrices[PathEdit.PreviewMatrixIndex(Nodes, index)]);
                }
            }
        }
    }
}
