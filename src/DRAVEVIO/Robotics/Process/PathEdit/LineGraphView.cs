/*
 * A WinForms control that plots several lines supplied by an IGraphicViewDataSource and lets the
 * user pick an X index by clicking, dragging or pressing arrow keys, then shows each line's
 * interpolated Y value at that index in child InfoViews. ReloadData pulls units, comma-separated
 * tick strings and per-line arrays from the data source and computes the pixel scale. It builds
 * GraphicLine objects with screen points and renders the static layer (axis, grid, lines, key-node
 * circles, legend) into an off-screen bitmap. OnPaint copies that bitmap and overlays the parts
 * that follow the selection. A right-click on a key node enables a context menu whose item clears
 * that node's flag and reloads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    using Math = System.Math;

    public partial class LineGraphView : Control
    {
        const int kMarginLeft   = 15;
        const int kMarginRight  = 15;
        const int kMarginTop    = 35;
        const int kMarginBottom = 40;
        /// <summary>
        /// Extra left gap reserved for the Y tick labels, so the plot starts at kMarginLeft +
        /// kXMarginLeft = 29 px.
        /// </summary>
        const int kXMarginLeft  = 14;

        /// <summary>
        /// Top y used by the reference line and the Y unit label.
        /// </summary>
        const int kContentMarginTop = 5;

        /// <summary>
        /// Radius of key-node circles and half the side of the square that right-click hit-testing
        /// uses.
        /// </summary>
        const int kRadius           = 4;
        const int kPointViewWidth   = 10;
        const int kPointViewHeight  = 12;
        const int kInfoViewWidth    = 200;
        const int kInfoViewHeight   = 15;

        /// <summary>
        /// Gap in pixels between the X axis line and the X tick labels below it.
        /// </summary>
        const int kDescMarginToXAxis = 3;

        /// <summary>
        /// Line count reported by the data source; _lines always gets this many entries, including
        /// null ones for lines without data.
        /// </summary>
        private int _numberOfLines;
        private List<GraphicLine> _lines;
        
        /// <summary>
        /// Equals the X tick string count minus one; 0 means no X descriptions are drawn.
        /// </summary>
        private int _xSteps; // vertical scale lines
        private int _ySteps; // horizontal scale lines
        /// <summary>
        /// Pixels per X unit; with a 384 px wide control the axis is 340 px, so ticks "0,...,100"
        /// give 3.4 px per unit.
        /// </summary>
        private float _xPointsPerSpan;
        private float _yPointsPerSpan;


        private Color _refLineColor;
        private IGraphicViewDataSource _dataSource;

        /// <summary>
        /// Tick label strings split from AxisInfo; only the first and last entries are parsed to
        /// set the numeric range.
        /// </summary>
        private string[] _xAxis;
        private string[] _yAxis;
        /// <summary>
        /// First X tick as an integer; SelectedIndex is an offset from this value.
        /// </summary>
        private int _xBase;
        private int _xMax;
        private int _yBase;
        /// <summary>
        /// Upper limit that selection indices are checked against, taken from the lines' last X
        /// values.
        /// </summary>
        private int _xPointMax;

        private Color _xValuesColor;
        private Color _yValuesColor;
        private string _xUnit;
        private string _yUnit;
        /// <summary>
        /// Pixel x of the reference line, recomputed whenever SelectedIndex is set.
        /// </summary>
        private float _refLineX;

        /// <summary>
        /// Plot rectangle in pixels, set by ReloadData from the control size at that time.
        /// </summary>
        float _axisX, _axisY, _axisWidth, _axisHeight;
        private int _selectedIndex;
        /// <summary>
        /// True between a button press and release; OnMouseMove only drags the selection while it
        /// is set.
        /// </summary>
        bool _mouseDown;
        /// <summary>
        /// One InfoView per entry of _lines, in the same order; UpdateInfoViews pairs them by
        /// index.
        /// </summary>
        List<InfoView> _infoViews;

        /// <summary>
        /// Line and point index of the key node hit by the last right-click, read by the delete
        /// menu item.
        /// </summary>
        private GraphicLine _selectedLine;
        private int _selectedPoint;
        /// <summary>
        /// Holds the static layer; created on the first ReloadData at the control size then, and
        /// reused by later calls.
        /// </summary>
        private Bitmap _image;

        public LineGraphView()
        {
            // Must run before Init, which repositions _xLabel created here.
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Must be set before ReloadData, which calls it without a null check.
        /// </summary>
        public IGraphicViewDataSource dataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// Invoked on every set of SelectedIndex, even when the value is unchanged, and before the
        /// info views refresh.
        /// </summary>
        public Action SelectedIndexChanged { get; set; }
        /// <summary>
        /// Gates only mouse selection; the arrow-key path in PreProcessMessage does not check it.
        /// </summary>
        public bool CanChangeIndex { get; set; }

        private int _infoViewWidth = 70;       
        /// <summary>
        /// Distance from the right end of the axis to the InfoViews' left edge; the X name text is
        /// placed just left of that.
        /// </summary>
        public int InfoViewWidth
        {
            get { return _infoViewWidth; }
            set
            {
                _infoViewWidth = value;
            }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            // Performs no range check; DetermineSelectedIndex and PreProcessMessage validate
            // first. With _xBase 10 and value 5, the label reads "15" and the reference line sits
            // at _axisX + 5 * _xPointsPerSpan.
            set
            {
                _selectedIndex = value;
                _refLineX = _axisX + _selectedIndex * _xPointsPerSpan;
                _xLabel.Text = string.Format("{0}", _xBase + _selectedIndex);

                if (SelectedIndexChanged != null)
                    SelectedIndexChanged();

                UpdateInfoViews();
            }
        }

        void Init()
        {
            _xValuesColor = Color.FromArgb(32, 32, 32);
            _yValuesColor = Color.FromArgb(32, 32, 32);

            _lines = new List<GraphicLine>();

            _xUnit = "";
            _yUnit = "";

            _refLineX = 0;
            _refLineColor = Color.Black;

            // Puts the label just below the X axis using the height at construction; OnPaint
            // repositions it later.
            _xLabel.Location = new Point(_xLabel.Location.X, Height - kMarginBottom + kDescMarginToXAxis);

            _infoViews = new List<InfoView>();
            // OnPaint redraws the bitmap and overlays on every invalidate, which happens on each
            // drag step, so buffering avoids flicker.
            DoubleBuffered = true;

            // -1 means no selection; UpdateInfoViews and the X name drawing skip that case.
            _selectedIndex = -1;
            CanChangeIndex = true;

        }

        /// <summary>
        /// Update the labels showing the Y value at SelectedIndex
        /// </summary>
        void UpdateInfoViews()
        {
            // For each line, finds the first segment whose X range contains the selected X in
            // either direction and interpolates linearly. For xValues {0,10}, yValues {2,6} and
            // selected X 5 the value is 2 + 4 * 5 / 10 = 4, shown as "4.00" plus the unit.
            if (_selectedIndex >= 0)
            {
                for (int j = 0; j < _lines.Count; j++)
                {
                    GraphicLine line = _lines[j];
                    // Relies on ReloadData having built exactly one InfoView per line.
                    InfoView view = _infoViews[j];
                    
                    // Sentinel for "no segment found", which is displayed as "NULL".
                    double value = -65535;
                    if (line != null)
                    {
                        double[] xValues = line.XValues;
                        int selectedX = _xBase + _selectedIndex;
                        for (int i = 0; i < line.Points.Length - 1; ++i)
                        {
                            if ((selectedX >= xValues[i] && selectedX <= xValues[i + 1]) ||
                                (selectedX >= xValues[i + 1] && selectedX <= xValues[i]))
                            {
                                value = line.YValues[i] + (line.YValues[i + 1] - line.YValues[i]) * (selectedX - xValues[i]) / (xValues[i + 1] - xValues[i]);
                                break;
                            }
                        }
                    }

                    if (value != -65535)
                        view.LabelString = string.Format("{0:F2} {1}", value, _yUnit);
                    else
                        view.LabelString = "NULL";
                }

                // Re-aligns every view to the right of the axis while keeping its vertical slot,
                // so InfoViewWidth changes take effect here.
                foreach (InfoView view in _infoViews)
                    view.Location = new Point((int)(_axisX + _axisWidth - InfoViewWidth), view.Location.Y);
            }
        }

        /// <summary>
        /// Draw the Axis shapes and horizontal dash lines.
        /// </summary>
        /// <param name="g"></param>
        void DrawAxis(Graphics g)
        {
            Pen axisPen = new Pen(Color.Gray);
            // Only the horizontal X axis is drawn; there is no vertical axis line.
            g.DrawLine(axisPen, _axisX, Height - kMarginBottom, _axisX + _axisWidth, Height - kMarginBottom);

            // Horizontal dash lines.
            Pen horPen = new Pen(Color.FromArgb(187, 221, 221, 221));

            horPen.DashPattern = new float[] { 4, 2 };
            // Grid lines start at i = 1 because i = 0 falls on the axis itself. With Height 275
            // and four steps they land at y 185, 135, 85 and 35; positions use integer division,
            // so they truncate.
            for (int i = 1; i <= _ySteps; ++i)
            {
                float py = Height - kMarginBottom - i * (Height - kMarginTop - kMarginBottom) / _ySteps;
                g.DrawLine(horPen, _axisX, py, Width - kMarginRight, py);
            }
        }

        /// <summary>
        /// Draw the descriptors of X axis and Y axis
        /// </summary>
        /// <param name="g"></param>
        void DrawAxisDesc(Graphics g)
        {
            float height = Height;
            Font font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular);
            Font unitFont = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular);
            Brush xBrush = new SolidBrush(_xValuesColor);
            float x = 0;
            float y = height - kMarginBottom + kDescMarginToXAxis;

            // Horizontal axis description            
            if (_xSteps > 0)
            {
                for (int i = 0; i <= _xSteps; ++i)
                {
                    // Ticks are spaced evenly by their position in the list, not by their numeric
                    // values, so the strings must be evenly spaced to line up with the plotted
                    // data.
                    x = _axisX + i * _axisWidth / _xSteps;

                    string str = _xAxis[i].ToString();
                    SizeF size = g.MeasureString(str, font);
                    g.DrawString(str, font, xBrush, new RectangleF(x - size.Width / 2, y, size.Width, size.Height));
                }

                if (!string.IsNullOrEmpty(_xUnit))
                {
                    SizeF size = g.MeasureString(_xUnit, unitFont);
                    x = _axisX + _axisWidth;
                    // The X unit sits above the axis, right-aligned to its end.
                    y = height - kMarginBottom - size.Height - kContentMarginTop;
                    g.DrawString(_xUnit, unitFont, xBrush, new RectangleF(x - size.Width, y, size.Width, size.Height));
                }
            }

            // Vertical axis description
            if (_ySteps > 0)
            {
                Brush yBrush = new SolidBrush(_yValuesColor);
                // Right edge of the Y tick labels; each label is right-aligned here and centred
                // vertically on its grid line.
                x = kXMarginLeft + 10;
                for (int i = 0; i <= _ySteps; ++i)
                {
                    SizeF size = g.MeasureString(_yAxis[i], font);
                    y = (float)(height - kMarginBottom -
                                        i * (height - kMarginTop - kMarginBottom) / _ySteps -
                                        size.Height / 2);
                    g.DrawString(_yAxis[i], font, yBrush, new RectangleF(x - size.Width, y, size.Width, size.Height));
                }


                if (!string.IsNullOrEmpty(_yUnit))
                {
                    SizeF size = g.MeasureString(_yUnit, unitFont);
                    // The Y unit goes at the top of the label column.
                    g.DrawString(_yUnit, unitFont, yBrush, new RectangleF(x - size.Width, kContentMarginTop, size.Width, size.Height));
                }
            }
        }

        /// <summary>
        /// Draw Reference line.
        /// </summary>
        /// <param name="g"></param>
        void DrawRefLine(Graphics g)
        {
            Pen pen = new Pen(_refLineColor);
            pen.DashPattern = new float[] { 4, 2 };
            // Runs from the top content margin down to the X axis at the current selection.
            g.DrawLine(pen, _refLineX, kContentMarginTop, _refLineX, Height - kMarginBottom);
        }

        /// <summary>
        /// When receiving paint event, draws the graphic view. 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The bitmap goes first so that every overlay drawn afterwards appears on top of it;
            // the bitmap only changes on the next ReloadData.
            base.OnPaint(e);

            Graphics g = e.Graphics;

            // Preload full bitmap 
            if (_image != null)
                g.DrawImage(_image, 0, 0);

            // XName
            if (_lines.Count > 0 && _lines[0] != null && SelectedIndex >= 0 &&
                _lines[0].XNames != null && _lines[0].XNames.Length > SelectedIndex)
            {
                string str = _lines[0].XNames[SelectedIndex];

                Font font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular);
                SizeF size = g.MeasureString(str, font);
                g.DrawString(str, font, Brushes.Black, _axisX + _axisWidth - InfoViewWidth - size.Width - 5, 9);
            }

            // Reference line and other dynamic flags
            if (_numberOfLines > 0)
                DrawRefLine(g);


            // XLable position
            if (_xLabel.Visible)
            {
                SizeF geo = g.MeasureString(_xLabel.Text, _xLabel.Font);
                float width = geo.Width + 2;
                _xLabel.Location = new Point((int)(_refLineX - width / 2), Height - kMarginBottom + 3);
                _xLabel.Size = new Size((int)width, _xLabel.Height);
            }

            // Axis descriptions are drawn on every paint rather than baked into the bitmap.
            DrawAxisDesc(g);
        }

        /// <summary>
        /// Translate X value from the screen into indices of the source data
        /// </summary>
        /// <param name="x"></param>
        void DetermineSelectedIndex(float x)
        {
            int selectedIndex;
            if (_xPointsPerSpan > 0 && CanChangeIndex)
            {
                // Rounds to the nearest index: with _axisX 29 and 3.4 px per unit, x = 100 gives
                // 71 / 3.4 = 20.9, so index 21. Out-of-range results are ignored and the selection
                // stays as it was.
                selectedIndex = (int)Math.Round((x - _axisX) / _xPointsPerSpan);
                if (selectedIndex >= 0 && selectedIndex < _xMax - _xBase + 1 && selectedIndex <= _xPointMax)
                    SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// React while mouse moved down
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Takes focus so that later arrow keys reach PreProcessMessage.
            Focus();
            _mouseDown = true;
            if (e.Button == MouseButtons.Left)
            {
                DetermineSelectedIndex(e.X);
                Invalidate();
            }
            else if (e.Button == MouseButtons.Right)
            {

                // Cleared first so the control shows its menu only when this click lands on a key
                // node.
                ContextMenuStrip = null;

                // The break leaves only the inner loop, so when nodes on several lines overlap,
                // the lowest-indexed line is the one kept.
                for (int j = _lines.Count - 1; j >= 0; j--)
                {
                    GraphicLine line = _lines[j];
                    if (line != null)
                    {
                        for (int i = 0; i < line.Points.Length; ++i)
                        {
                            if (line.KeyNodeFlags[i])
                            {
                                // 8 × 8 square centred on the node.
                                RectangleF rect = new RectangleF(line.Points[i].X - kRadius,
                                                               line.Points[i].Y - kRadius,
                                                               2 * kRadius, 2 * kRadius);
                                if (rect.Contains(e.Location))
                                {

                                    // give ContextMenuStrip a non-null value
                                    _selectedLine = line;
                                    _selectedPoint = i;
                                    ContextMenuStrip = _contextMenuStrip;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// React while the mouse move meets a mouse down.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_numberOfLines > 0)
            {
                if (_mouseDown && e.Button == MouseButtons.Left)
                {
                    DetermineSelectedIndex(e.X);
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// React while the mouse moved up
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Cleared on release of any button.
            _mouseDown = false;
       }

        /// <summary>
        /// This function will be called while receiving KeyboardMessage.
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool PreProcessMessage(ref Message msg)
        {
            const int WM_KEYDOWN = 0x0100;
            const int VK_LEFT = 0x25;
            const int VK_RIGHT = 0x27;

            int key = (int)msg.WParam;

            // Handles left and right arrow key-downs itself and returns true even when the new
            // index is out of range, so these keys never reach default handling. From no selection
            // (-1), right arrow selects index 0.
            if (msg.Msg == WM_KEYDOWN)
            {
                if (key == VK_LEFT || key == VK_RIGHT)
                {
                    int index = SelectedIndex;
                    if (key == VK_LEFT)
                        index--;
                    else
                        index++;

                    if (index >= 0 && index < _xMax - _xBase + 1 && index <= _xPointMax)
                    {
                        SelectedIndex = index;
                        Invalidate();
                    }
                    return true;
                }
            }

            return base.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// Load data from data source and reload the whole view
        /// </summary>
        public void ReloadData()
        {
            // The bitmap size is fixed by the first call; later resizes do not enlarge it.
            if (_image == null)
                _image = new System.Drawing.Bitmap(Width, Height);
            float width = Width, height = Height;
            // Units
            _dataSource.AxisUnits(this, out _xUnit, out _yUnit);
            // Number of Lines
            _numberOfLines = _dataSource.NumberOfLines(this);


            // Axis Info
            string xAxis, yAxis;
            _dataSource.AxisInfo(this, out xAxis, out yAxis);
            // X ends are parsed with Int32.Parse in the current culture and the Y maximum as en-US
            // float, so non-numeric or non-integer X end strings throw.
            _xAxis = xAxis.Split(',');
            _xSteps = _xAxis.Length - 1;

            _yAxis = yAxis.Split(',');
            _ySteps = _yAxis.Length - 1;

            _xBase = Int32.Parse(_xAxis[0]);
            _xMax = Int32.Parse(_xAxis.Last());

            _yBase = Int32.Parse(_yAxis[0]);

            // Reset so the maximum is recomputed from the new lines only.
            _xPointMax = 0;

            // With Width 384 and Height 275 the plot is 340 × 200 px, with its origin at (29, 35).
            _axisX = kMarginLeft + kXMarginLeft;
            _axisY = kMarginTop;
            _axisWidth = width - kMarginLeft - kMarginRight - kXMarginLeft;
            _axisHeight = height - kMarginTop - kMarginBottom;

            _xPointsPerSpan = _axisWidth / (_xMax - _xBase);
            _yPointsPerSpan = _axisHeight / (float.Parse(_yAxis.Last(), 
                                                         new CultureInfo("en-US").NumberFormat) - _yBase);

            // Lines
            _lines.Clear();
            // Old views are removed from Controls before being rebuilt, so views do not pile up
            // across reloads.
            foreach (InfoView view in _infoViews)
                Controls.Remove(view);
            _infoViews.Clear();
            for (int k = 0; k < _numberOfLines; ++k)
            {
                string desc;
                Pen pen;
                double[] xValues = null;
                double[] yValues = null;
                string[] names = null;
                bool[] flags;


                _dataSource.LineInfo(this, k, out desc, out pen,
                                             out names, out xValues, out yValues, out flags);

                // At least there should be two points
                GraphicLine line = null;
                if (xValues != null || yValues != null)
                {
                    // Extra values in the longer array are ignored. Y is flipped so larger values
                    // sit higher: with _yBase 0 and 2 px per unit, y = 10 maps to _axisY +
                    // _axisHeight - 20.
                    int count = Math.Min(xValues.Length, yValues.Length);
                    line = new GraphicLine(names, xValues, yValues);

                    PointF[] points = new PointF[count];
                    for (int i = 0; i < count; ++i)
                        points[i] = new PointF(_axisX + (float)(xValues[i] - _xBase) * _xPointsPerSpan,
                                                 _axisY + _axisHeight - (float)(yValues[i] - _yBase) * _yPointsPerSpan);

                    line.Points = points;
                    line.KeyNodeFlags = flags;
                    line.Pen = pen;
                    line.Desc = desc;
                    // Determine xPointMax bearing the _mouseDown
                    if (_xPointMax < xValues.Last())
                        _xPointMax = (int)xValues.Last();
                }
                // Null lines are still added so indices stay aligned with the data source and
                // _infoViews.
                _lines.Add(line);

                // InfoView
                InfoView view = new InfoView(pen.Color);
                // Views stack downward from y 5, one row per line index.
                view.Location = new Point((int)(_axisX + _axisWidth - InfoViewWidth), 5 + view.Height * k);
                view.LabelString = "NULL";
                Controls.Add(view);
                _infoViews.Add(view);

            }

            // Draw off-screen bitmap
            Graphics g = Graphics.FromImage(_image);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Clears the whole bitmap, so nothing from the previous reload remains.
            g.FillRectangle(Brushes.White, ClientRectangle);
            DrawAxis(g);
            if (_xAxis != null && _xAxis.Length > 0)
            {
                // Draw lines
                for (int k = 0; k < _numberOfLines; ++k)
                {
                    GraphicLine line = _lines[k];
                    if (line != null)
                    {
                        // DrawLines needs at least two points.
                        if (line.Points.Length >= 2)
                            g.DrawLines(line.Pen, line.Points);
                        for (int i = 0; i < line.Points.Length; ++i)
                        {
                            if (line.KeyNodeFlags[i])
                                g.DrawArc(line.Pen, line.Points[i].X - kRadius, line.Points[i].Y - kRadius,
                                                     2 * kRadius, 2 * kRadius, 0, 360);
                        }
                    }
                }
            }


            // Bottom description
            if (_numberOfLines > 0)
            {
                Font font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular);
                // Every legend entry gets the width of the widest description. For descWidth 50,
                // wPer = 65; with three lines and Width 384, xStart = (384 - 195) / 2 = 94. Null
                // lines are skipped when drawing but still counted when centring.
                int paddingLeft = 8, margin = 2, descWidth = 0;
                foreach (GraphicLine lineWithDesc in _lines)
                {
                    if (lineWithDesc == null)
                        continue;
                    SizeF geo = g.MeasureString(lineWithDesc.Desc, font);
                    if (geo.Width > descWidth)
                        descWidth = (int)geo.Width;
                }
                int wPer = paddingLeft + margin + descWidth + 5;
                int xStart = (Width - wPer * _numberOfLines) / 2;
                // Clamped so that a wide legend starts at the left edge instead of off-screen.
                if (xStart < 0)
                    xStart = 0;
                // Legend row starts 18 px above the bottom; each 8 × 4 colour swatch is offset 5
                // px down to sit beside its text.
                int y = Height - 18;
                foreach (GraphicLine lineWithDesc in _lines)
                {
                    if (lineWithDesc == null)
                        continue;
                    g.FillRectangle(new SolidBrush(lineWithDesc.Pen.Color),
                                    xStart, y + 5, paddingLeft, 4);
                    g.DrawString(lineWithDesc.Desc, font, Brushes.Black,
                                 xStart + paddingLeft + margin, y);
                    xStart += wPer;
                }
            }

            // Refreshes values for an existing selection against the new data.
            UpdateInfoViews();


            // Triggers OnPaint to copy the new bitmap.
            Invalidate();
        }

        private void deleteKeyNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ReloadData fetches the flags from the data source again, so this change lasts only
            // if LineInfo returns the same array.
            _selectedLine.KeyNodeFlags[_selectedPoint] = false;
            ReloadData();
        }

        private void _xLabel_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicking the red label clears the menu, so no context menu opens from it.
            ContextMenuStrip = null;
        }
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Repaints whenever focus changes.
            Invalidate();
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }
    }
}
