/*
 * Draws an interactive WinForms plot: a grid of colored cells, with integer columns on X and
 * stepped values on Y, and a visible window that can be scrolled in both directions and zoomed
 * horizontally within the full data range. OnPaint stacks three lazily created bitmaps: the cells,
 * the curves (a committed black Bezier spline, an editable drag spline and up to six joint curves)
 * and an info box. It then draws the axes on top. Reset discards the color data, so SetData must
 * follow it; the mouse-down and wheel handlers do nothing while no colors are set. Dragging and
 * splitting change only the drag spline, whose cells are checked against error colors, and
 * UpdateToDrag copies it into the committed spline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    using Math = System.Math;
    public class UCErrorPanel : UserControl
    {
        /// <summary>
        /// Committed curve, drawn in black; UpdateToDrag copies the drag curve into it and
        /// ResetDrag copies it back.
        /// </summary>
        private BezierSpine _curBSpine = null;
        /// <summary>
        /// Editable curve the user drags and splits; CheckCurveError turns it red when any cell
        /// under it has an error color.
        /// </summary>
        private BezierSpine _dragBSpine = null;
        /// <summary>
        /// Cell colors indexed first by column counted from _ucMinX, then by row counted from
        /// _ucMinY / _stepY; row 0 is drawn at the bottom.
        /// </summary>
        private List<List<Color>> _colors = null;
        /// <summary>
        /// One joint sample per column starting at _ucMinX; each gives six joint fractions plotted
        /// as curves.
        /// </summary>
        private List<JointPrecent> _jointsPrecent = null;

        /// <summary>
        /// Layer bitmaps are sized to the table on first access and kept until Reset sets them to
        /// null, so a size change only reaches them after Reset.
        /// </summary>
        private Bitmap _cellBmp = null;
        private Bitmap _lineBmp = null;
        private Bitmap _infoBmp = null;

        #region all size and default value
        /// <summary>
        /// Margins in pixels between the control edge and the table; axes, ticks and labels are
        /// drawn inside them.
        /// </summary>
        private int _topSpace = 5;
        private int _bottomSpace = 40;
        private int _leftSpace = 50;
        private int _rightSpace = 70;

        /// <summary>
        /// Full data range: columns _ucMinX to _ucMaxX and values _ucMinY to _ucMaxY.
        /// </summary>
        private int _ucMinX = 1;
        private int _ucMaxX = 20;
        private int _ucMinY = -180;
        private int _ucMaxY = 180;
        
        /// <summary>
        /// Visible window inside the data range; the Y bounds are values, so the matching rows are
        /// _minY / _stepY and _maxY / _stepY.
        /// </summary>
        private int _minX = 1;
        private int _maxX = 20;
        private int _minY = -180;
        private int _maxY = 180;
        /// <summary>
        /// Value units per row; Y values become rows by integer division by this.
        /// </summary>
        private int _stepY = 5;
        /// <summary>
        /// Which of the six joint curves rePaintLines draws.
        /// </summary>
        public bool DrawJoint1 = true;
        public bool DrawJoint2 = true;
        public bool DrawJoint3 = true;
        public bool DrawJoint4 = true;
        public bool DrawJoint5 = true;
        public bool DrawJoint6 = true;
        /// <summary>
        /// Smallest cell width in pixels; getMiniCellX and getMiniCellY divide the table size by
        /// it, and zoom-out falls back when cells would get narrower.
        /// </summary>
        private int _miniCell = 1;
        /// <summary>
        /// Column count set by SetX, used to rebuild the window when zooming out would pass its
        /// limits.
        /// </summary>
        private int _initXNum;
        #endregion

        #region drag info
        /// <summary>
        /// Segment and node type under the left press while the drag spline is edited; None and
        /// null when nothing is held.
        /// </summary>
        private ControlPtType _pressedType;
        private BSubCurve _pressedCurve;
        /// <summary>
        /// Segment sharing the pressed node, moved along with it so the curve stays continuous;
        /// handlers check it for null.
        /// </summary>
        private BSubCurve _pressedNearCurve;

        /// <summary>
        /// Joint sample, joint number (1 to 6, -1 for none) and on-curve point whose info box is
        /// shown while the left button is held.
        /// </summary>
        private JointPrecent _pressedJInfo;
        private PointF _pressedJPoint;
        private int _pressedJIndex = -1;

        /// <summary>
        /// Result of the last error check of the drag spline, kept so panelMouseUp repaints only
        /// when it changes.
        /// </summary>
        public bool DragHasError = false;
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.HScrollBar _hScrollBar;
        private System.Windows.Forms.VScrollBar _vScrollBar;

        #region Property

        /// <summary>
        /// Each Y sample of the drag spline, taken at CellWidth spacing, becomes a row in
        /// value-per-step units, not a _colors index. Example: table height 232 and rows -36 to 36
        /// (cell height about 3.18); y = 116 gives 116 / 3.18 = 36.5, plus -36 = 0.5, truncated to
        /// row 0.
        /// </summary>
        public List<int> DragLine
        {
            get
            {
                int tableHeight = getTableHeight();
                float cellHeight = this.CellHeight;
                List<int> result = new List<int>();
                List<float> yvalues = this._dragBSpine.GetYList(CellWidth);
                foreach (float f in yvalues)
                {
                    float y = (float)f;
                    int yindex = (int)((tableHeight - y) / cellHeight + _minY / _stepY);
                    result.Add(yindex);
                }
                return result;
            }
        }

        /// <summary>
        /// Created at the current table size when first read; LineBmp and InfoBmp follow the same
        /// rule.
        /// </summary>
        private Bitmap CellBmp
        {
            get
            {
                if (_cellBmp == null)
                {
                    _cellBmp = new Bitmap(this.getTableWidth(), this.getTableHeight());
                }
                return _cellBmp;
            }
        }

        private Bitmap LineBmp
        {
            get
            {
                if (_lineBmp == null)
                {
                    _lineBmp = new Bitmap(this.getTableWidth(), this.getTableHeight());
                }
                return _lineBmp;
            }
        }

        private Bitmap InfoBmp
        {
            get
            {
                if (_infoBmp == null)
                {
                    _infoBmp = new Bitmap(this.getTableWidth(), this.getTableHeight());
                }
                return _infoBmp;
            }
        }

        /// <summary>
        /// Inclusive count of visible columns: 1 to 20 gives 20.
        /// </summary>
        private int Xnum
        {
            get { return _maxX - _minX + 1; }
        }

        /// <summary>
        /// Inclusive count of visible rows: -180 to 180 with step 5 gives 36 - (-36) + 1 = 73.
        /// </summary>
        private int Ynum
        {
            get { return _maxY / _stepY - _minY / _stepY + 1; }
        }

        /// <summary>
        /// Read Only
        /// </summary>
        private float CellWidth
        {
            // For a 450 by 277 client area the table is 450 - 50 - 70 = 330 px wide, so 20 columns
            // give 16.5 px cells.
            get { return (float)this.getTableWidth() / (float)Xnum; }
        }

        /// <summary>
        /// Read Only
        /// </summary>
        private float CellHeight
        {
            // The same client area gives a table 277 - 5 - 40 = 232 px high, so 73 rows give about
            // 3.18 px cells.
            get { return (float)this.getTableHeight() / (float)Ynum; }
        }
        #endregion

        #region Constructor
        public UCErrorPanel()
        {
            // InitializeComponent must run first because Reset positions the scroll bars it
            // creates.
            InitializeComponent();
            this.MouseDown += new MouseEventHandler(panelMouseDown);
            this.MouseMove += new MouseEventHandler(panelMouseMove);
            this.MouseUp += new MouseEventHandler(panelMouseUp);
            this.MouseWheel += new MouseEventHandler(panelMouseWheel);
            // Reset also builds both splines, which the mouse handlers read.
            Reset();
        }
        #endregion

        #region General methods
        /// <summary>
        /// Drops the layer bitmaps and the color data, replaces both splines with empty ones and
        /// aligns the scroll bars with the table edges; ranges and joint data stay, and nothing is
        /// invalidated here.
        /// </summary>
        public void Reset()
        {
            _cellBmp = null;
            _lineBmp = null;
            _infoBmp = null;
            _colors = null;

            _curBSpine = new BezierSpine();
            _curBSpine.CurveColor = Color.Black;
            _curBSpine.ShowAllControlPoint = false;
            _curBSpine.ShowAllNode = false;

            _dragBSpine = new BezierSpine();
            _dragBSpine.CurveColor = Color.YellowGreen;
            _dragBSpine.ShowAllControlPoint = false;
            _dragBSpine.ShowAllNode = true;

            _hScrollBar.Left = _leftSpace;
            _hScrollBar.Width = this.getTableWidth();
            _vScrollBar.Top = _topSpace;
            _vScrollBar.Height = this.getTableHeight();
            adjustScroll();
        }

        /// <summary>
        /// Rebuilds the cell and line layers before invalidating; the info layer is left as it is.
        /// </summary>
        public void RepaintAll()
        {
            rePaintCells();
            rePaintLines();
            this.Invalidate();
        }

        public void RepaintCells()
        {
            rePaintCells();
            this.Invalidate();
        }

        public void RepaintLines()
        {
            rePaintLines();
            this.Invalidate();
        }

        /// <summary>
        /// Discards drag edits by copying the committed curve's points, then re-runs the error
        /// check so the drag color matches.
        /// </summary>
        public void ResetDrag()
        {
            _dragBSpine.CopyPointsFromSpine(_curBSpine);
            DragHasError = CheckCurveError();
        }

        /// <summary>
        /// Commits the drag curve; no repaint happens here.
        /// </summary>
        public void UpdateToDrag()
        {
            _curBSpine.CopyPointsFromSpine(_dragBSpine);
        }

        /// <summary>
        /// Sets the committed curve to a flat line across the whole table width at the pixel height
        /// of the row holding value 0.
        /// </summary>
        public void InitCurve()
        {
            float x = 0;
            float xWidth = getTableWidth();
            float y = getPointLocationInBMP(0, 0).Y;
            _curBSpine.InitSpine(x, xWidth, y);
        }

        /// <summary>
        /// Keeps the first point for each X and drops later ones, converts column and row pairs to
        /// cell-center pixels, and pushes the first and last points out by half a cell so the curve
        /// reaches the outer column edges. Example: with 16.5 px cells, a first point in column
        /// _minX sits at 8.25 and moves to 0.
        /// </summary>
        private List<PointF> toPoints(List<Point> offsets)
        {
            List<PointF> result = new List<PointF>();
            List<Point> pointList = new List<Point>();
            List<int> XList = new List<int>();
            foreach (Point p in offsets)
            {
                if (!XList.Contains(p.X))
                {
                    pointList.Add(p);
                    XList.Add(p.X);
                }
            }
            foreach (Point p in pointList)
            {
                result.Add(this.getPointLocationInBMP(p.X, p.Y));
            }
            if (result.Count > 0)
            {
                result[0] = new PointF(result[0].X - CellWidth / 2, result[0].Y);
                result[result.Count - 1] = new PointF(result[result.Count - 1].X + CellWidth / 2, result[result.Count - 1].Y);
            }
            return result;
        }

        /// <summary>
        /// Drag points are columns and rows in value-per-step units, as getPointLocationInBMP takes
        /// them.
        /// </summary>
        public void InitDrag(List<Point> drag)
        {
            _dragBSpine.InitSpine(this.toPoints(drag));
            DragHasError = CheckCurveError();
        }

        #endregion

        #region Event Response
        /// <summary>
        /// Maps the cursor column to a _jointsPrecent index. It then tests joints 1 to 6 in that
        /// order and takes the first whose plotted Y lies within 5 px of the cursor. The returned
        /// point is the column center on that curve in bitmap coordinates. Y uses the mapping from
        /// drawJointCurve: a fraction of 1 is the table top, 0 the middle, -1 the bottom.
        /// </summary>
        private bool isOnJoint(Point p, out int JIndex, out JointPrecent joint, out PointF onCurve)
        {
            onCurve = new PointF(0, 0);
            JIndex = 0;
            joint = null;
            float cellWidth = this.CellWidth;
            // Subtracting _leftSpace gives bitmap X; adding _minX - _ucMinX turns a visible column
            // into a data index.
            int index = (int)((p.X - _leftSpace) / cellWidth) + _minX - _ucMinX;
            if (index < 0 || index >= _jointsPrecent.Count)
            {
                return false;
            }
            joint = _jointsPrecent[index];
            float tableHeight = getTableHeight();
            float y = tableHeight / 2 * (float)(1 - joint.J1Pre);
            // Subtracting _topSpace turns the control Y into bitmap Y before the 5 px test.
            if (p.Y - _topSpace > y - 5 && p.Y - _topSpace < y + 5)
            {
                onCurve = new PointF((index + _ucMinX - _minX) * cellWidth + cellWidth / 2, y);
                JIndex = 1;
                return true;
            }
            y = tableHeight / 2 * (float)(1 - joint.J2Pre);
            if (p.Y - _topSpace > y - 5 && p.Y - _topSpace < y + 5)
            {
                onCurve = new PointF((index + _ucMinX - _minX) * cellWidth + cellWidth / 2, y);
                JIndex = 2;
                return true;
            }
            y = tableHeight / 2 * (float)(1 - joint.J3Pre);
            if (p.Y - _topSpace > y - 5 && p.Y - _topSpace < y + 5)
            {
                onCurve = new PointF((index + _ucMinX - _minX) * cellWidth + cellWidth / 2, y);
                JIndex = 3;
                return true;
            }
            y = tableHeight / 2 * (float)(1 - joint.J4Pre);
            if (p.Y - _topSpace > y - 5 && p.Y - _topSpace < y + 5)
            {
                onCurve = new PointF((index + _ucMinX - _minX) * cellWidth + cellWidth / 2, y);
                JIndex = 4;
                return true;
            }
            y = tableHeight / 2 * (float)(1 - joint.J5Pre);
            if (p.Y - _topSpace > y - 5 && p.Y - _topSpace < y + 5)
            {
                onCurve = new PointF((index + _ucMinX - _minX) * cellWidth + cellWidth / 2, y);
                JIndex = 5;
                return true;
            }
            y = tableHeight / 2 * (float)(1 - joint.J6Pre);
            if (p.Y - _topSpace > y - 5 && p.Y - _topSpace < y + 5)
            {
                onCurve = new PointF((index + _ucMinX - _minX) * cellWidth + cellWidth / 2, y);
                JIndex = 6;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 如果在start点，更改值的时候，要注意另一边的最后一个点，也要更改，使得曲线连续
        /// 如果在end点，更改值的时候，要注意另一边的第一个点，也要更改，使得曲线连续
        /// 如果在controlpoint1点，更改controlpoint2,使得曲线连续
        /// 如果在controlpoint2点，更改controlpoint1,使得曲线连续
        /// </summary>
        private void panelMouseDown(object sender, MouseEventArgs e)
        {
            // No interaction until SetData has supplied cell colors.
            if (_colors == null)
            {
                return;
            }
            Point p = e.Location;
            bool needrepaint = false;

            if (e.Button == MouseButtons.Left)
            {
                // Hit test in bitmap coordinates with a 5 px radius; it also returns the node type
                // and the neighboring segment.
                this._pressedCurve = this._dragBSpine.SelectControlPoint(new PointF(p.X - _leftSpace, p.Y - _topSpace), 5, out this._pressedType, out this._pressedNearCurve);
                if (this._pressedCurve != null)
                {
                    // While handles are hidden, a click can grab only a node: a hit on a hidden
                    // control handle is dropped, and the click just reveals the handles.
                    if (!this._dragBSpine.ShowAllControlPoint)
                    {
                        if (this._pressedType == ControlPtType.PtCont1 || this._pressedType == ControlPtType.PtCont2)
                        {
                            this._pressedCurve = null;
                            this._pressedType = ControlPtType.None;
                        }
                        needrepaint = true;
                    }
                    this._dragBSpine.ShowAllControlPoint = true;
                }
                else
                {
                    // Clicking away from the drag spline hides its handles, then tries the joint
                    // curves.
                    if (this._dragBSpine.ShowAllControlPoint)
                    {
                        needrepaint = true;
                    }
                    this._dragBSpine.ShowAllControlPoint = false;

                    int JIndex = 0;
                    JointPrecent joint = null;
                    PointF onCurve;
                    onCurve = new PointF();
                    // A joint hit shows the info box and returns before the line-layer repaint
                    // below.
                    if (isOnJoint(p, out JIndex, out joint, out onCurve))
                    {
                        this._pressedJIndex = JIndex;
                        this._pressedJInfo = joint;
                        this._pressedJPoint = onCurve;
                        rePaintInfo(joint, JIndex, onCurve);
                        this.Invalidate();
                        return;
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right-click on the curve splits it at the center of the column under the cursor,
                // so new nodes sit on column centers.
                bool oncurve = this._dragBSpine.IsOnCurve(new PointF(p.X - _leftSpace, p.Y - _topSpace));
                if (oncurve)
                {
                    // Index relative to _ucMinX; the next line adds _ucMinX back to get the
                    // absolute column getPointLocationInBMP expects.
                    int Xindex = (int)(((float)p.X - _leftSpace) / this.CellWidth + (_minX - _ucMinX));
                    float x = getPointLocationInBMP(Xindex+_ucMinX, 0).X;
                    bool split = this._dragBSpine.SplitCurve(x);
                    if (split)
                    {
                        this._dragBSpine.ShowAllControlPoint = true;
                        needrepaint = true;
                    }
                }
                else
                {
                    if (this._dragBSpine.ShowAllControlPoint)
                    {
                        needrepaint = true;
                    }
                    this._dragBSpine.ShowAllControlPoint = false;
                }
            }
            // Repaints only when handle visibility or the curve changed.
            if (needrepaint)
            {
                rePaintLines();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Clamps value to the range min to max. max is checked first, so when min &gt; max a large
        /// value returns max.
        /// </summary>
        private float getMiddle(float min, float max, float value)
        {
            if (value > max)
            {
                return max;
            }
            if (value < min)
            {
                return min;
            }
            return value;
        }

        /// <summary>
        /// Moves a held spline node or handle, then moves the joint info box; both redraw at once.
        /// </summary>
        private void panelMouseMove(object sender, MouseEventArgs e)
        {
            Point p = e.Location;

            if (this._pressedCurve != null)
            {
                if (this._pressedType == ControlPtType.PtStart)
                {
                    // Node drags change only Y, clamped to the table, and move the adjacent handle
                    // by the same amount. Example: node 100 and handle 80 (offset 20); with the
                    // cursor at 150 the handle goes to 130.
                    float offset = _pressedCurve.StartPt.Y - _pressedCurve.ControlPt1.Y;
                    _pressedCurve.StartPt.Y = getMiddle(0, getTableHeight(), p.Y - _topSpace);
                    _pressedCurve.ControlPt1.Y = getMiddle(0, getTableHeight(), _pressedCurve.StartPt.Y - offset);

                    // The neighbor's end node is the same point, so it moves too and keeps its own
                    // handle offset.
                    if (this._pressedNearCurve != null)
                    {
                        float offset2 = _pressedNearCurve.EndPt.Y - _pressedNearCurve.ControlPt2.Y;
                        _pressedNearCurve.EndPt.Y = getMiddle(0, getTableHeight(), p.Y - _topSpace);
                        _pressedNearCurve.ControlPt2.Y = getMiddle(0, getTableHeight(), _pressedNearCurve.EndPt.Y - offset2);
                    }
                }
                else if (this._pressedType == ControlPtType.PtEnd)
                {
                    float offset = _pressedCurve.EndPt.Y - _pressedCurve.ControlPt2.Y;
                    _pressedCurve.EndPt.Y = getMiddle(0, getTableHeight(), p.Y - _topSpace);
                    _pressedCurve.ControlPt2.Y = getMiddle(0, getTableHeight(), _pressedCurve.EndPt.Y - offset);

                    if (this._pressedNearCurve != null)
                    {
                        float offset2 = _pressedNearCurve.StartPt.Y - _pressedNearCurve.ControlPt1.Y;
                        _pressedNearCurve.StartPt.Y = getMiddle(0, getTableHeight(), p.Y - _topSpace);
                        _pressedNearCurve.ControlPt1.Y = getMiddle(0, getTableHeight(), _pressedNearCurve.StartPt.Y - offset2);
                    }
                }
                else if (this._pressedType == ControlPtType.PtCont1)
                {
                    // The handle's X stays at least 1 px inside its segment's X span.
                    _pressedCurve.ControlPt1.X = getMiddle(_pressedCurve.StartPt.X + 1, _pressedCurve.EndPt.X - 1, p.X - _leftSpace);
                    _pressedCurve.ControlPt1.Y = getMiddle(0, getTableHeight(), p.Y - _topSpace);

                    // The neighbor's handle is mirrored through the shared node to keep the
                    // tangent smooth. Example: node X 100 and handle X 120 give neighbor handle X
                    // 80. The mirrored value is clamped as well, so near the table edges the two
                    // handles stop being exact mirrors.
                    if (this._pressedNearCurve != null)
                    {
                        _pressedNearCurve.ControlPt2.X = getMiddle(_pressedNearCurve.StartPt.X + 1, _pressedNearCurve.EndPt.X - 1, _pressedNearCurve.EndPt.X - (_pressedCurve.ControlPt1.X - _pressedNearCurve.EndPt.X));
                        _pressedNearCurve.ControlPt2.Y = getMiddle(0, getTableHeight(), _pressedNearCurve.EndPt.Y - (_pressedCurve.ControlPt1.Y - _pressedNearCurve.EndPt.Y));
                    }
                }
                else if (this._pressedType == ControlPtType.PtCont2)
                {
                    _pressedCurve.ControlPt2.X = getMiddle(_pressedCurve.StartPt.X + 1, _pressedCurve.EndPt.X - 1, p.X - _leftSpace);
                    _pressedCurve.ControlPt2.Y = getMiddle(0, getTableHeight(), p.Y - _topSpace);

                    if (this._pressedNearCurve != null)
                    {
                        // Same mirroring across the shared start node.
                        _pressedNearCurve.ControlPt1.X = getMiddle(_pressedNearCurve.StartPt.X + 1, _pressedNearCurve.EndPt.X - 1, _pressedNearCurve.StartPt.X + (_pressedNearCurve.StartPt.X - _pressedCurve.ControlPt2.X));
                        _pressedNearCurve.ControlPt1.Y = getMiddle(0, getTableHeight(), _pressedNearCurve.StartPt.Y - (_pressedCurve.ControlPt2.Y - _pressedNearCurve.StartPt.Y));
                    }
                }
                rePaintLines();
                this.Invalidate();
            }

            // While a joint is held, the box is redrawn at the joint point of the column under the
            // cursor on the same joint curve; it stays put when the cursor is past the data
            // columns.
            if (this._pressedJInfo != null)
            {
                float cellWidth = this.CellWidth;
                float tableHeight = this.getTableHeight();

                int index = (int)this._pressedJPoint.X;
                int newIndex = (int)((p.X - _leftSpace) / cellWidth) + _minX - _ucMinX;
                if (newIndex < 0 || newIndex >= _jointsPrecent.Count)
                {
                    return;
                }
                if (newIndex != index)
                {
                    _pressedJInfo = _jointsPrecent[newIndex];
                    float y = tableHeight / 2 * (float)(1 - _pressedJInfo.GetJPre(_pressedJIndex));
                    _pressedJPoint = new PointF((newIndex + _ucMinX - _minX) * cellWidth + cellWidth / 2, y);
                    rePaintInfo(_pressedJInfo, _pressedJIndex, _pressedJPoint);
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Walks DragLine column by column from _colors index 0 and turns each row from
        /// value-per-step units into a _colors row; row 0 with _ucMinY -180 and step 5 becomes 36.
        /// It returns true at the first collision, static or dynamic error color and stops at the
        /// first column or row past the data.
        /// </summary>
        private bool curveHasError()
        {
            List<int> line = this.DragLine;
            for (int x = 0; x < line.Count; ++x)
            {
                if (x >= _colors.Count)
                {
                    break;
                }
                List<Color> cx = _colors[x];
                int y = line[x] - _ucMinY / _stepY; // transfer to colors list's index
                if (y >= cx.Count)
                {
                    break;
                }
                Color c = cx[y];
                if (c == UCPathOptimizer.CollisionColor ||
                    c == UCPathOptimizer.StaticErrorColor ||
                    c == UCPathOptimizer.DynamicErrorColor)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only recolors the drag curve; callers repaint the line layer.
        /// </summary>
        public bool CheckCurveError()
        {
            bool hasError = this.curveHasError();
            if (hasError)
            {
                this._dragBSpine.CurveColor = Color.Red;
            }
            else
            {
                this._dragBSpine.CurveColor = Color.YellowGreen;
            }
            return hasError;
        }

        /// <summary>
        /// Wheel up narrows the visible columns by 3 and wheel down widens them by 3. Both splines
        /// get the old-to-new column ratio and are moved so they stay over their columns. Rows are
        /// never zoomed.
        /// </summary>
        private void panelMouseWheel(object sender, MouseEventArgs e)
        {
            if (_colors == null)
            {
                return;
            }
            Point p = e.Location;
            int step = 3;
            float cellWidth = this.CellWidth;
            float cellHeight = this.CellHeight;
            // Cursor column and row relative to the data start; the wheel is ignored outside the
            // data.
            int i = _minX + (int)((p.X - _leftSpace) / cellWidth) - _ucMinX;
            int j = _minY + (int)((this.Height - p.Y - _bottomSpace) / cellHeight) - _ucMinY;
            if (i < 0 || i >= _ucMaxX - _ucMinX)
            {
                return;
            }
            if (j < 0 || j >= _ucMaxY - _ucMinY)
            {
                return;
            }
            if (e.Delta > 0)
            {
                float oldColumnCount = Xnum;
                // At least two columns stay visible.
                int max = _maxX - step;
                if (max <= _minX)
                {
                    max = _minX + 1;
                }
                // Pixel X of the cursor column before and after the width change; the difference,
                // in whole new cells, shifts the window so that column moves back toward the
                // cursor. Example: 340 px table, 20 to 17 columns, cells 17 to 20 px, cursor in
                // column 10: x0 170, x2 200, offset (int)(30 / 20) = 1.
                float x0 = (i + _ucMinX - _minX) * cellWidth;
                this._maxX = max;
                float x2 = (i + _ucMinX - _minX) * this.CellWidth;
                float newColumnCount = Xnum;
                // Passes the ratio of old to new column count, 20 / 17 in that example, to both
                // splines for X only.
                _curBSpine.Scall(oldColumnCount / newColumnCount, 1);
                _dragBSpine.Scall(oldColumnCount / newColumnCount, 1);

                int offset = (int)((x2 - x0) / this.CellWidth);
                this._minX += offset;
                this._maxX += offset;
                this._curBSpine.Move(-offset * this.CellWidth, 0);
                this._dragBSpine.Move(-offset * this.CellWidth, 0);
            }
            else if (e.Delta < 0)
            {
                float oldColumnCount = Xnum;
                int min = this._minX;
                // Widening past _ucMaxX slides _minX left by the overflow instead.
                int max = this._maxX + step;
                if (max > _ucMaxX)
                {
                    this._minX += _ucMaxX - max;
                    this._maxX = _ucMaxX;
                }
                else
                {
                    this._maxX = max;
                }
                // If cells would get narrower than _miniCell or the window would start before the
                // data, the original start and the SetX column count are used instead.
                if (this.CellWidth < _miniCell || _minX < _ucMinX)
                {
                    this._minX = min;
                    this._maxX = _minX + _initXNum - 1;
                }
                float newColumnCount = Xnum;
                _curBSpine.Scall(oldColumnCount / newColumnCount, 1);
                _dragBSpine.Scall(oldColumnCount / newColumnCount, 1);

                float x0 = (i + _ucMinX - _minX) * cellWidth;
                float x2 = (i + _ucMinX - _minX) * this.CellWidth;
                // Offset as in zoom-in, capped so the window does not move past _ucMaxX; the
                // splines then move right by however far _minX ended up from where it started.
                int offset = (int)((x2 - x0) / this.CellWidth);
                if (_maxX - offset > _ucMaxX)
                {
                    offset = _maxX - _ucMaxX;
                }
                this._minX -= offset;
                this._maxX -= offset;
                this._curBSpine.Move((min - this._minX) * this.CellWidth, 0);
                this._dragBSpine.Move((min - this._minX) * this.CellWidth, 0);
            }
            else
            {
                return;
            }
            // Scroll bars are updated before both layers are rebuilt.
            adjustScroll();
            RepaintAll();
            this.Invalidate();
        }

        /// <summary>
        /// Ends a spline drag with a fresh error check, and hides the joint info box.
        /// </summary>
        private void panelMouseUp(object sender, MouseEventArgs e)
        {
            if (this._pressedCurve != null)
            {
                this._pressedType = ControlPtType.None;
                this._pressedCurve = null;

                bool hasError = CheckCurveError();
                // The line layer was already redrawn during the drag; here it is redrawn only when
                // the error color flipped.
                if (hasError != DragHasError)
                {
                    DragHasError = hasError;
                    rePaintLines();
                    this.Invalidate();
                }
            }
            if (this._pressedJInfo != null)
            {
                this._pressedJInfo = null;
                this._pressedJIndex = -1;
                rePaintInfo(null, -1, new PointF());
                this.Invalidate();
            }
        }
        #endregion

        #region Redraw
        /// <summary>
        /// Layers are drawn in the order cells, lines, info, each at the table origin; the axes go
        /// straight onto the control's graphics last.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // cells
            if (_cellBmp != null)
            {
                g.DrawImage(this._cellBmp, this._leftSpace, this._topSpace);
            }
            else
            {
                // Before the cell layer exists, the table is filled with the static error color,
                // as drawCells does for cells without data.
                SolidBrush backbrush = new SolidBrush(UCPathOptimizer.StaticErrorColor);
                g.FillRectangle(backbrush, _leftSpace, _topSpace, getTableWidth(), getTableHeight());
            }
            // lines
            if (_lineBmp != null)
            {
                g.DrawImage(this._lineBmp, this._leftSpace, this._topSpace);
            }
            // info
            if (_infoBmp != null)
            {
                g.DrawImage(this._infoBmp, this._leftSpace, this._topSpace);
            }
            rePaintPanel(g);
        }

        /// <summary>
        /// Draws the left, bottom and right table borders, column ticks and labels along the
        /// bottom, row ticks and values on the left, and a 0 to 100% scale on the right.
        /// </summary>
        private void rePaintPanel(Graphics g)
        {
            float cellWidth = this.CellWidth;
            float cellHeight = this.CellHeight;
            Pen pen = new Pen(Color.Black);
            Font font = new System.Drawing.Font("Arial", 10);
            SolidBrush fontbrush = new SolidBrush(Color.Black);
            SolidBrush routebrush = new SolidBrush(Color.Red);
            StringFormat format = new StringFormat();

            g.DrawLine(pen, _leftSpace, _topSpace, _leftSpace, Height - _bottomSpace);
            g.DrawLine(pen, _leftSpace, Height - _bottomSpace, Width - _rightSpace, Height - _bottomSpace);
            g.DrawLine(pen, Width - _rightSpace, _topSpace, Width - _rightSpace, Height - _bottomSpace);


            // Tick spacing in cells that keeps ticks at least about 10 px apart: 3 px cells give
            // (int)(10 / 3) + 1 = 4 cells, 12 px.
            int xStep = 1;
            if (cellWidth < 10)
            {
                xStep = (int)(10 / cellWidth) + 1;
            }
            int yStep = 1;
            if (cellHeight < 10)
            {
                yStep = (int)(10 / cellHeight) + 1;
            }
            float x;
            float y;
            // Center of the first visible cell, so ticks mark cell centers.
            PointF p3 = getPointLocationInBMP(_minX, _minY / _stepY);
            x = p3.X + _leftSpace;
            PointF p4 = getPointLocationInBMP(_minX, _minY / _stepY);
            y = p4.Y + _topSpace;

            format.LineAlignment = StringAlignment.Near;
            format.Alignment = StringAlignment.Center;

            for (int i = _minX; i < _maxX; i += xStep)
            {
                float x2 = x + (i - _minX) * cellWidth;
                float y2 = Height - _bottomSpace;
                g.DrawLine(pen, x2, y2, x2, y2 + 5);
                // Labels every 10th tick and the first one, skipping any within half a label gap
                // of _maxX so it does not crowd the max label drawn after the loop.
                if (((i - _minX) % (xStep * 10) == 0 && _maxX - i >= xStep * 10 / 2) || i == _minX)
                {
                    g.DrawString(i.ToString(), font, fontbrush, x2, Height - _bottomSpace * 3 / 4, format);
                }
            }
            g.DrawLine(pen, x + (_maxX - _minX) * cellWidth, Height - _bottomSpace, x + (_maxX - _minX) * cellWidth, Height - _bottomSpace + 5);
            g.DrawString(_maxX.ToString(), font, fontbrush, x + (_maxX - _minX) * cellWidth, Height - _bottomSpace * 3 / 4, format);

            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Far;

            for (int i = _minY / _stepY; i < _maxY / _stepY; i += yStep)
            {
                float x2 = _leftSpace;
                float y2 = y - (i - _minY / _stepY) * cellHeight;
                g.DrawLine(pen, x2 - 5, y2, x2, y2);
                // Same pattern for rows, with a label every 6th tick; each label shows row times
                // _stepY.
                if (((i - _minY / _stepY) % (yStep * 6) == 0 && _maxY / _stepY - i >= yStep * 6 / 2) || i == _minY / _stepY)
                {
                    g.DrawString((i * _stepY).ToString(), font, fontbrush, _leftSpace - 12, y2, format);
                }
            }
            g.DrawLine(pen, _leftSpace - 5, y - (_maxY / _stepY - _minY / _stepY) * cellHeight, _leftSpace, y - (_maxY / _stepY - _minY / _stepY) * cellHeight);
            g.DrawString(_maxY.ToString(), font, fontbrush, _leftSpace - 12, y - (_maxY / _stepY - _minY / _stepY) * cellHeight, format);

            // Right scale runs from the center of the row holding value 0 up to the table top,
            // split into ten steps.
            x = Width - _rightSpace;
            y = getPointLocationInBMP(_minX, 0).Y + _topSpace;
            float every = (y - _topSpace) / 10;
            // Red marks cover the top step (90 to 100%) and the bottom step (0 to 10%).
            g.FillRectangle(routebrush, x + 1, y - every * 10, 5, every);
            g.FillRectangle(routebrush, x + 1, y - every * 1, 5, every);

            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Near;
            for (int i = 0; i <= 10; i++)
            {
                float y2 = y - every * i;
                g.DrawLine(pen, x, y2, x + 5, y2);
                // Labels on even steps: 0%, 20% and so on to 100%.
                if (i % 2 == 0)
                {
                    g.DrawString((i * 10).ToString() + "%", font, fontbrush, x + 8, y2, format);
                }
            }
            fontbrush.Dispose();
            routebrush.Dispose();
            pen.Dispose();
            font.Dispose();
        }

        /// <summary>
        /// Clears the info layer to transparent; a null joint leaves it empty, which is how the box
        /// is hidden. Otherwise it draws a white dot at the point and a 150 by 40 bordered box
        /// beside it.
        /// </summary>
        private void rePaintInfo(JointPrecent Jinfo, int Jindex, PointF nearPoint)
        {
            int infoWidth = 150;
            int infoHight = 40;
            Graphics g = Graphics.FromImage(this.InfoBmp);
            g.Clear(Color.Transparent);
            if (Jinfo == null)
            {
                return;
            }
            float x = nearPoint.X + 5;
            float y = nearPoint.Y - infoHight / 2;
            // Flips the box to the left of the point if it would reach the right table edge,
            // allowing 5 px margins.
            if (nearPoint.X + 5 + infoWidth + 5 >= this.getTableWidth())
            {
                x = nearPoint.X - 5 - infoWidth;
            }
            if (y < 0)
            {
                y = 0;
            }
            else if (y > this.getTableHeight())
            {
                y = this.getTableHeight();
            }

            Brush whiteBrush = new SolidBrush(Color.White);
            Brush borderBrush = new SolidBrush(Color.Blue);
            SolidBrush fontBrush = new SolidBrush(Color.Black);
            StringFormat textFormat = new StringFormat();
            Font font = new Font("Arial", 10);
            textFormat.LineAlignment = StringAlignment.Center;
            textFormat.Alignment = StringAlignment.Near;

            // The joint value is converted from radians to degrees and shown with two decimals.
            double Jvalue = Jinfo.GetJValue(Jindex) * 180 / Math.PI;
            int pointD = 4;
            g.FillEllipse(whiteBrush, nearPoint.X - pointD, nearPoint.Y - pointD, 2 * pointD, 2 * pointD);
            g.FillRectangle(borderBrush, x, y, infoWidth, infoHight);
            g.FillRectangle(whiteBrush, x + 2, y + 2, infoWidth - 4, infoHight - 4);
            g.DrawString("Joint Value: " + Jvalue.ToString("0.00"), font, fontBrush, x + 10, y + infoHight / 4, textFormat);
            g.DrawString("Joint Number: " + Jindex.ToString(), font, fontBrush, x + 10, y + infoHight * 3 / 4, textFormat);
            whiteBrush.Dispose();
            borderBrush.Dispose();
        }

        /// <summary>
        /// drawCells fills every cell, so the BackColor clear is fully covered.
        /// </summary>
        private void rePaintCells()
        {
            Graphics g = Graphics.FromImage(this.CellBmp);
            g.Clear(this.BackColor);
            drawCells(g);
        }

        /// <summary>
        /// The transparent clear lets the cell layer show through; joint curves are drawn over both
        /// splines.
        /// </summary>
        private void rePaintLines()
        {
            Graphics g = Graphics.FromImage(this.LineBmp);
            g.Clear(Color.Transparent);

            drawCurLine(g);
            drawDragLine(g);
            if (DrawJoint1)
            {
                drawJointCurve(g, UCPathOptimizer.Joint1Color, 1);
            }
            if (DrawJoint2)
            {
                drawJointCurve(g, UCPathOptimizer.Joint2Color, 2);
            }
            if (DrawJoint3)
            {
                drawJointCurve(g, UCPathOptimizer.Joint3Color, 3);
            }
            if (DrawJoint4)
            {
                drawJointCurve(g, UCPathOptimizer.Joint4Color, 4);
            }
            if (DrawJoint5)
            {
                drawJointCurve(g, UCPathOptimizer.Joint5Color, 5);
            }
            if (DrawJoint6)
            {
                drawJointCurve(g, UCPathOptimizer.Joint6Color, 6);
            }
        }

        private void drawCurLine(Graphics g)
        {
            _curBSpine.Draw(g);
        }

        private void drawDragLine(Graphics g)
        {
            _dragBSpine.Draw(g);
        }

        /// <summary>
        /// Takes one point per joint sample at its column center, including samples outside the
        /// window, which land off the bitmap. Y is half the table height times (1 - fraction). It
        /// needs at least one sample, since points[0] is read.
        /// </summary>
        private void drawJointCurve(Graphics g, Color color, int Jindex)
        {
            Pen pen = new Pen(color);
            pen.Width = 2;
            Pen errPen = new Pen(UCPathOptimizer.DynamicErrorColor);
            errPen.Width = 2;
            float cellWidth = this.CellWidth;
            float cellHeight = this.CellHeight;
            float tableheight = this.getTableHeight();
            List<Point> points = new List<Point>();
            for (int i = _ucMinX; i < _jointsPrecent.Count + _ucMinX; i++)
            {
                double x = (i - _minX) * cellWidth + cellWidth / 2;
                double y = tableheight * (1 - _jointsPrecent[i - _ucMinX].GetJPre(Jindex)) * 0.5;
                points.Add(new Point((int)x, (int)y));
            }
            // Extra points half a cell before the first sample and after the last make the curve
            // span full columns.
            points.Insert(0, new Point((int)(points[0].X - this.CellWidth / 2), points[0].Y));
            points.Add(new Point((int)(points[points.Count - 1].X + this.CellWidth / 2), (points[points.Count - 1].Y)));

            List<List<Point>> pointsList = new List<List<Point>>();
            int count = 0;
            for (int i = 1; i < points.Count; i++)
            {
                Point point1 = points[i - 1];
                Point point2 = points[i];
                // The threshold is a tenth of the table height, a fraction change of 0.2; larger
                // jumps split the curve into runs.
                if (Math.Abs(point1.Y - point2.Y) >= tableheight / 2 * 2 / 10)
                {
                    pointsList.Add(points.GetRange(count, i - count));
                    count = i;
                }
            }
            pointsList.Add(points.GetRange(count, points.Count - count));

            // Each run with two or more points is drawn as a smooth curve, and each jump between
            // runs as a straight line in the dynamic error color.
            for (int i = 0; i < pointsList.Count; i++)
            {
                List<Point> points2 = pointsList[i];
                if (points2.Count > 1)
                {
                    g.DrawCurve(pen, points2.ToArray());
                }
                if (i > 0)
                {
                    List<Point> points1 = pointsList[i - 1];
                    g.DrawLine(errPen, points1[points1.Count - 1], points2[0]);
                }
            }
            pen.Dispose();
            errPen.Dispose();
        }

        /// <summary>
        /// Turns a column and a row (value / _stepY) into cell-center pixels in the table bitmap,
        /// with Y flipped so higher rows sit higher. Example: _minX 1 and 16.5 px cells; column 3
        /// gives 2 × 16.5 + 8.25 = 41.25.
        /// </summary>
        private PointF getPointLocationInBMP(int xindex, int yindex)
        {
            float cellWidth = this.CellWidth;
            float cellHeight = this.CellHeight;
            float xp = (xindex - _minX) * cellWidth + cellWidth / 2;
            float yp = this.getTableHeight() - (0 + (yindex - _minY / _stepY) * cellHeight + cellHeight / 2);
            return new PointF(xp, yp);
        }

        /// <summary>
        /// Paints the static error color over the whole bitmap first, so cells without data keep
        /// that color. It then maps each visible column and row to its _colors index and stops at
        /// the first column or row past the data.
        /// </summary>
        private void drawCells(Graphics g)
        {
            SolidBrush brush = new SolidBrush(UCPathOptimizer.StaticErrorColor);
            int bmpWidth = this.getTableWidth();
            int bmpHeight = this.getTableHeight();
            int xNum = this.Xnum;
            int yNum = this.Ynum;
            float cellWidth = this.CellWidth;
            float cellHeight = this.CellHeight;
            g.FillRectangle(brush, new Rectangle(0, 0, bmpWidth, bmpHeight));
            if (_colors != null)
            {
                for (int col = 0; col < xNum; col++)
                {
                    int cx = _minX - _ucMinX + col;
                    if (_colors.Count <= cx)
                    {
                        break;
                    }
                    List<Color> cy = _colors[cx];
                    for (int row = 0; row < yNum; row++)
                    {
                        int rowIndex = _minY / _stepY - _ucMinY / _stepY + row;
                        if (cy.Count <= rowIndex)
                        {
                            break;
                        }
                        Color c = cy[rowIndex];
                        brush.Color = c;
                        float x = col * cellWidth;
                        // Row 0 fills the strip from bmpHeight - cellHeight down to the bottom
                        // edge.
                        float y = bmpHeight - (0 + (row + 1) * cellHeight);
                        g.FillRectangle(brush, x, y, cellWidth, cellHeight);
                    }
                }
            }
            brush.Dispose();
        }

        /// <summary>
        /// Bitmaps are not rebuilt here; they keep their size until Reset.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }
        #endregion

        #region Get Something
        private int getTableWidth()
        {
            return this.ClientSize.Width - this._leftSpace - this._rightSpace;
        }

        private int getTableHeight()
        {
            return this.ClientSize.Height - this._topSpace - this._bottomSpace;
        }

        /// <summary>
        /// Number of cells at least _miniCell px wide that fit across; it caps the visible columns
        /// in SetX.
        /// </summary>
        private int getMiniCellX()
        {
            return getTableWidth() / this._miniCell;
        }

        private int getMiniCellY()
        {
            return getTableHeight() / this._miniCell;
        }

        /// <summary>
        /// Rounds both bounds toward zero to a multiple of step, so -183 and 181 with step 5 become
        /// -180 and 180. The visible top is the full max when all rows fit, else getMiniCellY()
        /// rows from min. Neither splines nor bitmaps are rebuilt.
        /// </summary>
        public void SetY(int min, int max, int step)
        {
            min = (min / step) * step;
            max = (max / step) * step;
            this._ucMinY = this._minY = min;
            this._stepY = step;
            this._maxY = getMiniCellY() > (max - min) / step + 1 ? max : (getMiniCellY() - 1) * step + min;
            this._ucMaxY = max;
            this.adjustScroll();
        }

        /// <summary>
        /// Shows the full range when it fits, else getMiniCellX() + 1 columns from min; the
        /// resulting count goes to _initXNum for zoom-out.
        /// </summary>
        public void SetX(int min, int max)
        {
            this._ucMinX = this._minX = min;
            this._maxX = getMiniCellX() > max - min + 1 ? max : min + getMiniCellX();
            this._ucMaxX = max;
            this._initXNum = Xnum;
            this.adjustScroll();
        }
        #endregion

        #region scroll bar
        /// <summary>
        /// Hides each bar when the window covers the whole range. Otherwise it sets Maximum so the
        /// highest value a user can reach, Maximum - LargeChange + 1, equals the largest start
        /// offset of the window.
        /// </summary>
        private void adjustScroll()
        {
            if (this._ucMinX == this._minX && this._ucMaxX == this._maxX)
            {
                this._hScrollBar.Visible = false;
            }
            else
            {
                this._hScrollBar.Visible = true;
                this._hScrollBar.Maximum = this._ucMaxX - this._ucMinX - this.Xnum + 1 + this._hScrollBar.LargeChange - 1;
                this._hScrollBar.Value = this._minX - this._ucMinX + 1;
            }

            if (this._ucMinY == _minY && this._ucMaxY == this._maxY)
            {
                this._vScrollBar.Visible = false;
            }
            else
            {
                this._vScrollBar.Visible = true;
                this._vScrollBar.Maximum = this._ucMaxY - this._ucMinY - (this.Ynum - 1) * this._stepY + this._vScrollBar.LargeChange - 1;
                this._vScrollBar.Value = this._minY - this._ucMinY + 1;
            }
        }
        #endregion

        #region Set Data
        /// <summary>
        /// The list is stored as passed; drawing and error checks read it as [column][row].
        /// </summary>
        public void SetData(List<List<Color>> colors)
        {
            this._colors = colors;
        }

        public void SetJointsPrecent(List<JointPrecent> jsPre)
        {
            this._jointsPrecent = jsPre;
        }
        #endregion

        #region scroll bar
        /// <summary>
        /// Keeps the column count, moves the window start to _ucMinX plus the bar value, and shifts
        /// the splines left by the moved columns times CellWidth: 3 columns at 16.5 px move them
        /// 49.5 px.
        /// </summary>
        private void _hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.OldValue == e.NewValue)
            {
                return;
            }
            int newinitX = e.NewValue;
            int xnum = Xnum;
            int oldX = this._minX;
            this._minX = _ucMinX + newinitX;
            this._maxX = this._minX + xnum - 1;

            this._curBSpine.Move(-(float)((_minX - oldX) * this.CellWidth), 0);
            this._dragBSpine.Move(-(float)((_minX - oldX) * this.CellWidth), 0);

            this.RepaintAll();
            this.Invalidate();
        }

        private void _vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.OldValue == e.NewValue)
            {
                return;
            }
            int newinitY = e.NewValue;
            int ynum = Ynum;
            int oldY = this._minY;
            // The bar value is snapped down to a whole step before it becomes the new first value.
            this._minY = _ucMinY + newinitY / _stepY * _stepY;
            // The window keeps its row count, and the splines shift to match as for the horizontal
            // bar; bitmap Y grows downward, so a higher _minY moves them down.
            this._maxY = this._minY + (ynum - 1) * _stepY;

            this._curBSpine.Move(0, (float)((_minY - oldY) / _stepY * this.CellHeight));
            this._dragBSpine.Move(0, (float)((_minY - oldY) / _stepY * this.CellHeight));

            this.RepaintAll();
            this.Invalidate();
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._hScrollBar = new System.Windows.Forms.HScrollBar();
            this._vScrollBar = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // _hScrollBar
            // 
            this._hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._hScrollBar.Location = new System.Drawing.Point(0, 260);
            this._hScrollBar.Name = "_hScrollBar";
            this._hScrollBar.Size = new System.Drawing.Size(450, 17);
            this._hScrollBar.TabIndex = 0;
            this._hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this._hScrollBar_Scroll);
            // 
            // _vScrollBar
            // 
            this._vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._vScrollBar.Location = new System.Drawing.Point(433, 0);
            this._vScrollBar.Name = "_vScrollBar";
            this._vScrollBar.Size = new System.Drawing.Size(17, 260);
            this._vScrollBar.TabIndex = 1;
            this._vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this._vScrollBar_Scroll);
            // 
            // UCErrorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._vScrollBar);
            this.Controls.Add(this._hScrollBar);
            this.Name = "UCErrorPanel";
            this.Size = new System.Drawing.Size(450, 277);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
