/*
 * Draws a chart of six joint curves over a grid: each column is one sample from a list of
 * JointPrecent, and the vertical axis shows percent rows. Three cached bitmaps hold the cell grid,
 * the curves and a pop-up info box. The Repaint methods redraw them, and OnPaint stacks them
 * inside the margins before drawing the axes straight onto the control. Callers set the axes with
 * SetY/SetX or InitAxis and supply the colour and data with SetData and SetJointsPrecent before
 * calling RepaintAll. A left click near a curve selects that joint and shows its value, and later
 * mouse moves make the box follow that joint across columns. The scroll and zoom handlers move the
 * visible column window inside the full range and redraw.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace DRAVEVIO.Robotics.MachiningPlus
{
    using Math = System.Math;
    /// <summary>
    ///     Joint Panel showing Joints info
    /// </summary>
    public class UCJointPanel : UserControl
    {
        #region Event Classes

        public delegate void ScrollBarEventHandler(object sender, ScrollEventArgs e);

        public delegate void ZoomInEventHandler(object sender, ZoomInEventArgs e);

        /// <summary>
        /// Carries the first and last column numbers that ZoomInEventHandler_MouseWheel makes the
        /// visible window, in the same units as SetX's min and max.
        /// </summary>
        public class ZoomInEventArgs : EventArgs
        {
            public int Max;
            public int Min;

            public ZoomInEventArgs(int min, int max)
            {
                Min = min;
                Max = max;
            }
        }

        #endregion

        /// <summary>
        /// _ucMinX/_ucMaxX and _ucMinY/_ucMaxY keep the full range given to SetX/SetY, while
        /// _minX/_maxX and _minY/_maxY are the part currently shown; scrolling and zooming change
        /// only the shown X part.
        /// </summary>
        private int _ucMinY;
        /// <summary>
        /// Pixel margins between the control edge and the table; the left and bottom ones leave
        /// room for axis labels, and every bitmap is drawn at (_leftSpace, _topSpace).
        /// </summary>
        private int _topSpace = 5;
        private int _bottomSpace = 40;
        private int _leftSpace = 50;
        private int _rightSpace = 5;
        private int _minY;
        private int _ucMinX = 1;
        private int _ucMaxX = 20;
        private int _ucMaxY = 100;
        private int _minX = 1;
        private int _maxX = 20;
        private int _maxY = 100;
        /// <summary>
        /// Percent covered by one row; Y values are divided by it to get row numbers, so min 0, max
        /// 100, step 10 gives 11 rows.
        /// </summary>
        private int _stepY = 10;

        private Color _colors;
        /// <summary>
        /// One entry per column of the full X range, so entry 0 belongs to column _ucMinX, not to
        /// the first visible column.
        /// </summary>
        private List<JointPrecent> _jointsPrecent;
        /// <summary>
        /// Public switches for which curves drawJointCurves draws; isOnJoint reads them through
        /// _drawList after updateDrawList copies them.
        /// </summary>
        public bool DrawJoint1 = true;
        public bool DrawJoint2 = true;
        public bool DrawJoint3 = true;
        public bool DrawJoint4 = true;
        public bool DrawJoint5 = true;
        public bool DrawJoint6 = true;
        /// <summary>
        /// Holds copies of the six flags taken in the constructor, so changing a flag has no effect
        /// here until updateDrawList runs.
        /// </summary>
        private List<bool> _drawList;
        /// <summary>
        /// Selection from the last successful left click: the 1-based joint number, its sample and
        /// the box anchor in bitmap coordinates. A null _pressedJInfo means nothing is selected,
        /// and mouse moves are then ignored.
        /// </summary>
        private int _pressedJIndex = -1;
        private JointPrecent _pressedJInfo;
        private PointF _pressedJPoint;
        /// <summary>
        /// Smallest cell size in pixels; SetX and SetY use it to cap how many columns and rows fit
        /// in the table.
        /// </summary>
        private int _miniCell = 1;
        private Bitmap _cellBmp;
        private Bitmap _lineBmp;
        private Bitmap _infoBmp;

        private int _initXNum;
        private IContainer components;
        private HScrollBar _hScrollBar1;

        public UCJointPanel()
        {
            InitializeComponent();
            MouseDown += panelMouseDown;
            MouseMove += panelMouseMove;
            Reset();
            _drawList = new List<bool> { DrawJoint1, DrawJoint2, DrawJoint3, DrawJoint4, DrawJoint5, DrawJoint6 };
        }

        /// <summary>
        /// Created on first use at the table size of that moment; a new size takes effect only
        /// after Reset nulls the field.
        /// </summary>
        private Bitmap CellBmp
        {
            get
            {
                if (_cellBmp == null)
                {
                    _cellBmp = new Bitmap(getTableWidth(), getTableHeight());
                }

                return _cellBmp;
            }
        }

        /// <summary>
        /// Same lazy creation as CellBmp; holds the curves over a transparent background.
        /// </summary>
        private Bitmap LineBmp
        {
            get
            {
                if (_lineBmp == null)
                {
                    _lineBmp = new Bitmap(getTableWidth(), getTableHeight());
                }

                return _lineBmp;
            }
        }

        /// <summary>
        /// Same lazy creation; holds only the info box, and panelMouseDown drops it on a miss so
        /// OnPaint draws nothing there.
        /// </summary>
        private Bitmap InfoBmp
        {
            get
            {
                if (_infoBmp == null)
                {
                    _infoBmp = new Bitmap(getTableWidth(), getTableHeight());
                }

                return _infoBmp;
            }
        }

        /// <summary>
        /// Visible columns with both ends included: 1 to 20 gives 20.
        /// </summary>
        private int Xnum => _maxX - _minX + 1;

        private int Ynum => _maxY / _stepY - _minY / _stepY + 1;

        /// <summary>
        /// Cells split the table evenly into Xnum columns and Ynum rows, so sizes are fractional
        /// pixels.
        /// </summary>
        private float CellWidth =>(getTableWidth() / (float)Xnum);

        private float CellHeight =>(getTableHeight() / (float)Ynum);

        /// <summary>
        ///     Initialize Vertical Axis Value
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="step"></param>
        public void InitAxis(int min, int max, int step)
        {
            // Sets the full and the visible Y range exactly as given, without the rounding and
            // height cap that SetY applies.
            _ucMinY = min;
            _ucMaxY = max;
            _minY = min;
            _maxY = max;
            _stepY = step;
        }

        /// <summary>
        ///     Clear all data and curves in panel
        /// </summary>
        public void Reset()
        {
            // The bitmaps are recreated at the current table size on next access, and the empty
            // list makes drawing and hit tests return early until SetJointsPrecent is called.
            _cellBmp = null;
            _lineBmp = null;
            _infoBmp = null;
            _jointsPrecent = new List<JointPrecent>();
        }

        /// <summary>
        ///     Repaint Cells and Curves, and Invalidate
        /// </summary>
        public void RepaintAll()
        {
            rePaintCells();
            rePaintLines();
            Invalidate();
        }

        /// <summary>
        ///     Repaint Cells, and Invalidate
        /// </summary>
        public void RepaintCells()
        {
            rePaintCells();
            Invalidate();
        }

        /// <summary>
        ///     Repaint Curves, and Invalidate
        /// </summary>
        public void RepaintLines()
        {
            rePaintLines();
            Invalidate();
        }

        /// <summary>
        /// Maps (column, row) pairs to cell centres in bitmap pixels, keeping only the first point
        /// for each X. It then moves the first point half a cell left and the last half a cell
        /// right, so a line spans whole cells at both ends.
        /// </summary>
        private List<PointF> toPoints(List<Point> offsets)
        {
            var points = new List<PointF>();
            var discretePoints = new List<Point>();
            var xList = new List<int>();
            foreach (var point in offsets)
            {
                if (xList.Contains(point.X))
                {
                    continue;
                }

                discretePoints.Add(point);
                xList.Add(point.X);
            }

            foreach (var point in discretePoints)
            {
                points.Add(getPointLocationInBMP(point.X, point.Y));
            }

            if (points.Count > 0)
            {
                points[0] = new PointF(points[0].X - CellWidth / 2f, points[0].Y);
                points[points.Count - 1] = new PointF(points[points.Count - 1].X + CellWidth / 2f, points[points.Count - 1].Y);
            }

            return points;
        }

        /// <summary>
        ///     is mouse pressed near the curve
        /// </summary>
        /// <param name="p"></param>
        /// <param name="JIndex"></param>
        /// <param name="target"></param>
        /// <param name="onCurve"></param>
        /// <returns></returns>
        private bool isOnJoint(Point p, out int JIndex, out JointPrecent target, out PointF onCurve)
        {
            // Hit test for a click: the mouse X picks a sample, then the mouse Y is compared with
            // each enabled joint's curve height in that column, and the closest one within 5
            // pixels wins. Outputs are set first, so a false result leaves JIndex 0, target null
            // and onCurve at the origin.
            onCurve = new PointF(0f, 0f);
            JIndex = 0;
            target = null;
            // Refresh _drawList from the public flags so hidden joints can't be picked.
            updateDrawList();
            if (_jointsPrecent == null || _jointsPrecent.Count == 0)
            {
                return false;
            }

            var cellWidth = CellWidth;
            // Column under the mouse as a list index: with cellWidth 10, X 85, _minX 5 and _ucMinX
            // 1, (85-50)/10 truncates to 3, then 3+5-1 gives 7. The cast truncates toward zero, so
            // X up to one cell left of the table also gives the first visible column.
            var i = (int)((p.X - _leftSpace) / cellWidth) + _minX - _ucMinX;
            if (i < 0 || i >= _jointsPrecent.Count)
            {
                return false;
            }

            target = _jointsPrecent[i];
            // Percent values map onto the table height as drawJointCurve draws them: 1.0 is half
            // a cell below the top edge and 0.0 is the bottom edge.
            float tableHeight = getTableHeight();
            var jointPercents = new List<double>
            {
                target.J1Pre, target.J2Pre, target.J3Pre, target.J4Pre, target.J5Pre, target.J6Pre
            };

            // A joint wins only if it is enabled, within 5 pixels and strictly closer than any
            // earlier one, so ties go to the lower joint number.
            var bestDistance = 10000.0;
            var index = -1;
            for (var j = 0; j < jointPercents.Count; j++)
            {
                // Subtracting _topSpace turns the mouse Y from control coordinates into bitmap
                // coordinates before comparing it with the curve height.
                var distance = Math.Abs(p.Y - _topSpace - ((tableHeight - CellHeight / 2f) * (float)(1.0 - jointPercents[j]) + CellHeight / 2f));
                if (distance < bestDistance && distance < 5.0 && _drawList[j])
                {
                    index = j;
                    bestDistance = Math.Abs(distance);
                }
            }

            if (index > -1)
            {
                var curveY = tableHeight * (float)(1.0 - jointPercents[index]);
                // The returned point is the column centre in bitmap coordinates; rePaintInfo
                // places the box relative to it.
                onCurve = new PointF((i + _ucMinX - _minX) * cellWidth + cellWidth / 2f, curveY);
                // JIndex is 1-based (joint 1 to 6), which matches GetJPre and GetJValue. The jointPercents
                // index is 0-based.
                JIndex = index + 1;
                return true;
            }

            return false;
        }

        /// <summary>
        ///     记录鼠标位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMouseDown(object sender, MouseEventArgs e)
        {
            var location = e.Location;
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            int index;
            JointPrecent info;
            PointF onPoint;
            // A hit stores the joint, sample and point for panelMouseMove and draws the box at
            // once; a miss clears the selection so the box disappears at the next paint.
            if (isOnJoint(location, out index, out info, out onPoint))
            {
                _pressedJIndex = index;
                _pressedJInfo = info;
                _pressedJPoint = onPoint;
                rePaintInfo(info, index, onPoint);
            }
            else
            {
                _pressedJInfo = null;
                _infoBmp = null;
            }

            Invalidate();
        }

        /// <summary>
        /// Clamps value into min..max: with 0 and 100, 120 gives 100 and -5 gives 0. Max is checked
        /// first, so it wins if min exceeds max.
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
        ///     鼠标移动处理，显示鼠标移动的点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMouseMove(object sender, MouseEventArgs e)
        {
            var location = e.Location;
            // The selection stays active across moves until a later left click misses every curve;
            // the joint number stays fixed and only the column changes.
            if (_pressedJInfo == null)
            {
                return;
            }

            var cellWidth = CellWidth;
            float tableHeight = getTableHeight();
            var pressedX = (int)_pressedJPoint.X;
            // Same column formula as isOnJoint; positions outside the data are ignored, and the
            // box stays where it was.
            var column = (int)((location.X - _leftSpace) / cellWidth + _minX - _ucMinX);
            if (column < 0 || column >= _jointsPrecent.Count)
            {
                return;
            }

            if (column != pressedX)
            {
                // Switches to the sample under the cursor and anchors the box at that column's
                // left edge, at the same joint's height, then redraws only the info bitmap.
                _pressedJInfo = _jointsPrecent[column];
                var value = tableHeight * (float)(1.0 - _pressedJInfo.GetJPre(_pressedJIndex)) + CellHeight / 2f;
                _pressedJPoint = new PointF((column + _ucMinX - _minX) * cellWidth, value);
                rePaintInfo(_pressedJInfo, _pressedJIndex, _pressedJPoint);
                Invalidate();
            }
        }

        /// <summary>
        ///     绘画
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            var graphics = e.Graphics;
            // Layers go cells, curves, info box, so the box sits above the curves; without a cell
            // bitmap the table area is filled with the static error colour instead.
            if (_cellBmp != null)
            {
                graphics.DrawImage(_cellBmp, _leftSpace, _topSpace);
            }
            else
            {
                var brush = new SolidBrush(UCPathOptimizer.StaticErrorColor);
                graphics.FillRectangle(brush, _leftSpace, _topSpace, getTableWidth(), getTableHeight());
            }

            if (_lineBmp != null)
            {
                graphics.DrawImage(_lineBmp, _leftSpace, _topSpace);
            }

            if (_infoBmp != null)
            {
                graphics.DrawImage(_infoBmp, _leftSpace, _topSpace);
            }

            // Axes are drawn last, straight onto the control, so no bitmap hides them and they
            // need no cache.
            rePaintPanel(graphics);
        }

        /// <summary>
        ///     绘画x y轴
        /// </summary>
        /// <param name="g"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private void rePaintPanel(Graphics g)
        {
            var cellWidth = CellWidth;
            var cellHeight = CellHeight;
            var pen = new Pen(Color.Black);
            var font = new Font("Arial", 10f);
            var brush = new SolidBrush(Color.Black);
            var redBrush = new SolidBrush(Color.Red);
            var stringFormat = new StringFormat();
            // Left axis, bottom axis and a right border line; the top edge stays open.
            g.DrawLine(pen, _leftSpace, _topSpace, _leftSpace, Height - _bottomSpace);
            g.DrawLine(pen, _leftSpace, Height - _bottomSpace, Width - _rightSpace, Height - _bottomSpace);
            g.DrawLine(pen, Width - _rightSpace, _topSpace, Width - _rightSpace, Height - _bottomSpace);
            // Ticks are thinned when cells are narrower than 10 pixels: with cellWidth 3,
            // (int)(10/3)+1 = 4, so one tick every 4 columns, 12 pixels apart.
            var xTickStep = 1;
            if (cellWidth < 10f)
            {
                xTickStep = (int)(10f / cellWidth) + 1;
            }

            var yTickStep = 1;
            if (cellHeight < 10f)
            {
                yTickStep = (int)(10f / cellHeight) + 1;
            }

            // The origin is the centre of the bottom-left cell shifted by the margins, so ticks
            // sit on cell centres, where curve points are drawn.
            var originX = getPointLocationInBMP(_minX, _minY / _stepY).X + _leftSpace;
            var originY = getPointLocationInBMP(_minX, _minY / _stepY).Y + _topSpace;
            stringFormat.LineAlignment = StringAlignment.Near;
            stringFormat.Alignment = StringAlignment.Center;
            int index;
            for (index = _minX; index < _maxX; index += xTickStep)
            {
                var tickX = originX + (index - _minX) * cellWidth;
                var tickY = Height - _bottomSpace;
                g.DrawLine(pen, tickX, tickY, tickX, tickY + 5f);
                // A label goes on every tenth tick only if at least half that span remains before
                // _maxX, which keeps it clear of the end label drawn after the loop; the first
                // tick is labelled too.
                if (((index - _minX) % (xTickStep * 10) == 0 && _maxX - index >= xTickStep * 10 / 2) || index == _minX)
                {
                    var label = index.ToString();
                    // Height - _bottomSpace*3/4 puts labels 10 pixels below the axis with the
                    // 40-pixel bottom margin.
                    g.DrawString(label, font, brush, tickX, Height - _bottomSpace * 3 / 4, stringFormat);
                }
            }

            // The last column gets its own tick and label because the loop stops before _maxX.
            g.DrawLine(pen, originX + (_maxX - _minX) * cellWidth, Height - _bottomSpace, originX + (_maxX - _minX) * cellWidth,
                Height - _bottomSpace + 5);
            g.DrawString(_maxX.ToString(), font, brush, originX + (_maxX - _minX) * cellWidth, Height - _bottomSpace * 3 / 4,
                stringFormat);
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Far;
            // Same scheme vertically, counted in step units, with labels on every sixth tick. Text
            // is right-aligned 12 pixels left of the axis and shows index * _stepY followed by a
            // percent sign.
            for (index = _minY / _stepY; index < _maxY / _stepY; index += yTickStep)
            {
                float tickX = _leftSpace;
                var tickY = originY - (index - _minY / _stepY) * cellHeight;
                g.DrawLine(pen, tickX - 5f, tickY, tickX, tickY);
                if (((index - _minY / _stepY) % (yTickStep * 6) == 0 && _maxY / _stepY - index >= yTickStep * 6 / 2) ||
                    index == _minY)
                {
                    var label = index * _stepY + "%";
                    g.DrawString(label, font, brush, _leftSpace - 12, tickY, stringFormat);
                }
            }

            // Tick and label for the top row, drawn separately because the loop stops before it.
            g.DrawLine(pen, _leftSpace - 5, originY - (_maxY / _stepY - _minY / _stepY) * cellHeight, _leftSpace,
                originY - (_maxY / _stepY - _minY / _stepY) * cellHeight);
            g.DrawString(_maxY + "%", font, brush, _leftSpace - 12, originY - (_maxY / _stepY - _minY / _stepY) * cellHeight,
                stringFormat);
            brush.Dispose();
            redBrush.Dispose();
            pen.Dispose();
            font.Dispose();
        }

        /// <summary>
        /// Redraws the info bitmap from scratch: it is cleared to transparent, and for a non-null
        /// sample a 150x40 box beside nearPoint shows the joint value in degrees and its 1-based
        /// number.
        /// </summary>
        private void rePaintInfo(JointPrecent Jinfo, int Jindex, PointF nearPoint)
        {
            var infoWidth = 150;
            var infoHeight = 40;
            var graphics = Graphics.FromImage(InfoBmp);
            graphics.Clear(Color.Transparent);
            if (Jinfo == null)
            {
                return;
            }

            var boxX = nearPoint.X + 5f;
            var boxY = nearPoint.Y - infoHeight / 2;
            // The box goes 5 pixels right of the point unless it and a 5-pixel gap would reach the
            // right edge; then it goes left. With a 588-pixel table and X 450, 450+160 reaches
            // 610, so the box starts at 295.
            if (nearPoint.X + 5f + infoWidth + 5f >= getTableWidth())
            {
                boxX = nearPoint.X - 5f - infoWidth;
            }

            // The box is centred on the point vertically; above the top it moves to Y 40, and past
            // the bottom it is pulled up to end at the bottom edge.
            if (boxY < 0f)
            {
                boxY = infoHeight;
            }
            else if (boxY >= getTableHeight())
            {
                boxY = getTableHeight() - infoHeight;
            }

            Brush brush = new SolidBrush(Color.White);
            Brush borderBrush = new SolidBrush(Color.Blue);
            Brush textBrush = new SolidBrush(Color.Black);
            var stringFormat = new StringFormat();
            var font = new Font("Arial", 10f);
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Near;
            // The joint value is converted from radians to degrees for display.
            var jValue = Jinfo.GetJValue(Jindex) * 180.0 / Math.PI;
            var dotSize = 1;
            graphics.FillEllipse(brush, nearPoint.X, nearPoint.Y, dotSize, dotSize);
            // A blue rectangle under a white one inset 2 pixels leaves a 2-pixel blue border.
            graphics.FillRectangle(borderBrush, boxX, boxY, infoWidth, infoHeight);
            graphics.FillRectangle(brush, boxX + 2f, boxY + 2f, infoWidth - 4, infoHeight - 4);
            // The two text lines are centred at one quarter and three quarters of the box height.
            graphics.DrawString("Joint Value: " + jValue.ToString("0.00"), font, textBrush, boxX + 10f,
                boxY + infoHeight / 4, stringFormat);
            graphics.DrawString("Joint Number: " + Jindex, font, textBrush, boxX + 10f, boxY + infoHeight * 3 / 4,
                stringFormat);
            brush.Dispose();
            borderBrush.Dispose();
        }

        private void rePaintCells()
        {
            // The grid layer is cleared to BackColor, while the curve layer is cleared to
            // transparent so the grid shows through it.
            var graphics = Graphics.FromImage(CellBmp);
            graphics.Clear(BackColor);
            drawCells(graphics);
        }

        private void rePaintLines()
        {
            var graphics = Graphics.FromImage(LineBmp);
            graphics.Clear(Color.Transparent);
            drawJointCurves(graphics);
        }

        /// <summary>
        ///     绘画曲线
        /// </summary>
        /// <param name="g"></param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void drawJointCurves(Graphics g)
        {
            // Joints are drawn in order 1 to 6, so a later curve covers an earlier one where they
            // overlap; each number is the 1-based index that GetJPre and GetJValue take.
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

        /// <summary>
        ///     绘画曲线
        /// </summary>
        /// <param name="g"></param>
        /// <param name="color"></param>
        private void drawJointCurve(Graphics g, Color color, int Jindex)
        {
            // Nothing is drawn without data; later steps read points[0], which needs at least one
            // sample.
            if (_jointsPrecent == null || _jointsPrecent.Count == 0)
            {
                return;
            }

            var pen = new Pen(color);
            pen.Width = 2f;
            var jumpPen = new Pen(UCPathOptimizer.DynamicErrorColor);
            jumpPen.Width = 2f;
            var cellWidth = CellWidth;
            var cellHeight = CellHeight;
            float coHeight = getTableHeight();
            var points = new List<Point>();
            var samples = new List<JointPrecent>();
            // Every sample is placed, not just visible ones: x is measured from _minX, so after
            // scrolling, earlier samples land at negative x and later ones past the right edge,
            // outside the bitmap.
            for (var i = _ucMinX; i < _jointsPrecent.Count + _ucMinX; i++)
            {
                var x = (i - _minX) * cellWidth + cellWidth / 2f;
                // Same height mapping as isOnJoint, clamped into the table: a percent of 1.2 with
                // height 194 and cell height 19.4 gives about -25, which becomes 0.
                var y = (coHeight - cellHeight / 2f) * (1.0 - _jointsPrecent[i - _ucMinX].GetJPre(Jindex)) +
                           cellHeight / 2f;
                if (y > coHeight)
                {
                    y = coHeight;
                }
                else if (y < 0.0)
                {
                    y = 0.0;
                }

                points.Add(new Point((int)x, (int)y));
                // samples keeps the same order as points so jumps are judged on joint values, not
                // on pixels.
                samples.Add(_jointsPrecent[i - _ucMinX]);
            }

            // Padding points half a cell beyond the first and last sample make the curve span the
            // whole first and last cells; after this, points[j] belongs to samples[j-1].
            points.Insert(0, new Point((int)(points[0].X - CellWidth / 2f), points[0].Y));
            points.Add(new Point((int)(points[points.Count - 1].X + CellWidth / 2f), points[points.Count - 1].Y));
            var segments = new List<List<Point>>();
            var segmentStart = 0;
            // Splits the curve where the joint value changes by π/4 or more between neighbouring
            // samples. With values 0, 0.1 and 1.0, points 0 and 4 are padding; at j=3, |1.0-0.1| =
            // 0.9 ≥ 0.785, so points 0 to 2 form one segment and 3 to 4 the next.
            for (var j = 2; points.Count > 2 && j < points.Count - 1; j++)
            {
                if (Math.Abs(samples[j - 1].GetJValue(Jindex) - samples[j - 2].GetJValue(Jindex)) >= Math.PI / 4)
                {
                    segments.Add(points.GetRange(segmentStart, j - segmentStart));
                    segmentStart = j;
                }
            }

            // The remaining points, including the trailing padding point, form the last segment.
            segments.Add(points.GetRange(segmentStart, points.Count - segmentStart));
            // Each segment of two or more points is drawn as a smooth curve in the joint colour,
            // and each gap is bridged by a straight line in the dynamic error colour, from the end
            // of one segment to the start of the next.
            for (var k = 0; k < segments.Count; k++)
            {
                var segment = segments[k];
                if (segment.Count > 1)
                {
                    g.DrawCurve(pen, segment.ToArray());
                }

                if (k <= 0)
                {
                    continue;
                }

                var previousSegment = segments[k - 1];
                g.DrawLine(jumpPen, previousSegment[previousSegment.Count - 1], segment[0]);
            }

            pen.Dispose();
            jumpPen.Dispose();
        }

        /// <summary>
        /// Turns a column and a row in step units into the centre of that cell in bitmap pixels,
        /// with rows counted up from the bottom. With _minX 1, _minY 0, cellWidth 10 and cellHeight
        /// 20, column 1 row 0 gives (5, tableHeight - 10).
        /// </summary>
        private PointF getPointLocationInBMP(int xindex, int yindex)
        {
            var cellWidth = CellWidth;
            var cellHeight = CellHeight;
            var x = (xindex - _minX) * cellWidth + cellWidth / 2f;
            var y = getTableHeight() - (0f + (yindex - _minY / _stepY) * cellHeight + cellHeight / 2f);
            return new PointF(x, y);
        }

        /// <summary>
        ///     绘画表格
        /// </summary>
        /// <param name="g"></param>
        private void drawCells(Graphics g)
        {
            // The table is first filled with the static error colour, then every cell is painted
            // in _colors, row by row from the bottom.
            var brush = new SolidBrush(UCPathOptimizer.StaticErrorColor);
            var tableWidth = getTableWidth();
            var tableHeight = getTableHeight();
            var xnum = Xnum;
            var ynum = Ynum;
            var cellWidth = CellWidth;
            var cellHeight = CellHeight;
            g.FillRectangle(brush, new Rectangle(0, 0, tableWidth, tableHeight));
            for (var i = 0; i < xnum; i++)
            {
                for (var j = 0; j < ynum; j++)
                {
                    brush.Color = _colors;
                    var x = i * cellWidth;
                    var y = tableHeight - (0f + (j + 1) * cellHeight);
                    g.FillRectangle(brush, x, y, cellWidth, cellHeight);
                }
            }

            brush.Dispose();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        private int getTableWidth()
        {
            // Table area inside the margins; a 643 x 239 client area gives 588 x 194 pixels.
            return ClientSize.Width - _leftSpace - _rightSpace;
        }

        private int getTableHeight()
        {
            return ClientSize.Height - _topSpace - _bottomSpace;
        }

        private int getMiniCellX()
        {
            // How many cells of _miniCell pixels fit across the table, the cap SetX uses for
            // visible columns; getMiniCellY is the same for rows.
            return getTableWidth() / _miniCell;
        }

        private int getMiniCellY()
        {
            return getTableHeight() / _miniCell;
        }

        /// <summary>
        ///     设置Y轴的值
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="step"></param>
        public void SetY(int min, int max, int step)
        {
            // Step must be non-zero, or the integer division throws; min and max are truncated to
            // multiples of step, so 3 and 97 with step 10 become 0 and 90.
            min = min / step * step;
            max = max / step * step;
            _ucMinY = _minY = min;
            _stepY = step;
            // If the rows would not all fit at _miniCell pixels each, max is lowered: with a table
            // 5 pixels high, 0 to 100 in steps of 10 needs 11 rows, so _maxY becomes (5-1)*10+0 =
            // 40.
            _maxY = getMiniCellY() > (max - min) / step + 1 ? max : (getMiniCellY() - 1) * step + min;
            _ucMaxY = _maxY;
        }

        /// <summary>
        ///     设置X轴的值
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void SetX(int min, int max)
        {
            // The full range is kept in _ucMinX/_ucMaxX, and the visible window is cut short when
            // there are more columns than table pixels: with 588 pixels, min 1 and max 1000 gives
            // _maxX = 1 + 588 = 589.
            _ucMinX = _minX = min;
            _maxX = getMiniCellX() > max - min + 1 ? max : min + getMiniCellX();
            _ucMaxX = max;
            _initXNum = Xnum;
        }

        public void SetData(Color colors)
        {
            // Colour for every grid cell in drawCells; it takes effect on the next RepaintCells or
            // RepaintAll.
            _colors = colors;
        }

        public void SetJointsPrecent(List<JointPrecent> jsPre)
        {
            // Stores the caller's list itself, so later changes to it show on the next repaint;
            // entry 0 is drawn at column _ucMinX, and nothing is redrawn here.
            _jointsPrecent = jsPre;
        }

        /// <summary>
        ///     update draw list
        /// </summary>
        private void updateDrawList()
        {
            // Needed because _drawList holds bool copies, not links to the public fields.
            _drawList[0] = DrawJoint1;
            _drawList[1] = DrawJoint2;
            _drawList[2] = DrawJoint3;
            _drawList[3] = DrawJoint4;
            _drawList[4] = DrawJoint5;
            _drawList[5] = DrawJoint6;
        }

        /// <summary>
        ///     拖动滚动条调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Shifts the visible window to start NewValue columns after the start of the full
            // range, keeping its width: with _ucMinX 1, 100 visible columns and NewValue 50, it
            // becomes 51 to 150. Events that don't change the value are ignored.
            if (e == null)
            {
                return;
            }

            if (e.OldValue == e.NewValue)
            {
                return;
            }

            var newValue = e.NewValue;
            var xnum = Xnum;
            _minX = _ucMinX + newValue;
            _maxX = _minX + xnum - 1;
            RepaintAll();
            Invalidate();
        }

        /// <summary>
        ///     滚轮调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ZoomInEventHandler_MouseWheel(object sender, ZoomInEventArgs e)
        {
            // Takes the window straight from the event and skips it if unchanged, then updates the
            // scroll bar before redrawing so both agree on the new width.
            if (e == null)
            {
                return;
            }

            if (_minX == e.Min && _maxX == e.Max)
            {
                return;
            }

            _minX = e.Min;
            _maxX = e.Max;
            adjustScroll();
            RepaintAll();
            Invalidate();
        }

        private void adjustScroll()
        {
            // The scroll bar is hidden when the whole range is visible.
            if (_ucMinX == _minX && _ucMaxX == _maxX)
            {
                _hScrollBar1.Visible = false;
                return;
            }

            _hScrollBar1.Visible = true;
            // A WinForms scroll bar reaches only Maximum - LargeChange + 1, so adding LargeChange
            // - 1 makes its top value the number of hidden columns: 1 to 1000 with 100 visible
            // gives 900, and ScrollBar_Scroll then shows 901 to 1000.
            _hScrollBar1.Maximum = (_ucMaxX - _ucMinX - Xnum + 1) + _hScrollBar1.LargeChange - 1;
            _hScrollBar1.Value = _minX - _ucMinX + 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The scroll bar sits in the bottom 21 pixels, inside the bottom margin, and
        /// DoubleBuffered keeps the layered painting in OnPaint from flickering.
        /// </summary>
        private void InitializeComponent()
        {
            this._hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.SuspendLayout();
            // 
            // _hScrollBar1
            // 
            this._hScrollBar1.Location = new System.Drawing.Point(0, 218);
            this._hScrollBar1.Name = "_hScrollBar1";
            this._hScrollBar1.Size = new System.Drawing.Size(643, 21);
            this._hScrollBar1.TabIndex = 0;
            // 
            // UCJointPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._hScrollBar1);
            this.DoubleBuffered = true;
            this.Name = "UCJointPanel";
            this.Size = new System.Drawing.Size(643, 239);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
