/*
 * Paints three one-row status bars, for target, interpolation and collision, and colors each edit
 * point by its error flags. The constructor backs each picture box with a bitmap and keeps a
 * Graphics on it. Init stores the points, builds per-pixel buckets when points outnumber pixels,
 * paints every bar gray, calls DrawLine for each point and then invalidates. DrawLine maps a point
 * to a pixel span, and DrawError draws that span on each bar with the pen GetPenForLine picks
 * after getcurlineerror removes the flags that bar ignores. Init must run before DrawLine, which
 * relies on the pens, count and buckets that Init sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.UIControls;

namespace DRAVEVIO.Robotics.Process.Simulation
{
    public class UCTargetBar : UserControl
    {
        /// <summary>
        /// Each Graphics draws into the bitmap made in the constructor, so the bitmaps keep the
        /// size their picture boxes had at that moment.
        /// </summary>
        Graphics _targetGraphics = null;
        Graphics _interpolationGraphics = null;
        Graphics _collisionGraphics = null;
        /// <summary>
        /// Pens stay null until Init creates them, so GetPenForLine returns null if it is called
        /// earlier.
        /// </summary>
        Pen pGreen = null;
        Pen pRed = null;
        Pen pGray = null;
        Pen pYellow = null;
        Pen pBlue = null;

        List<EditPoint> _points = null;
        /// <summary>
        /// Point count captured by Init; the geometry in DrawLine uses this value rather than the
        /// current Points list.
        /// </summary>
        int _pointcount = 0;
        /// <summary>
        /// Line index of the target bar; the interpolation and collision bars use the literals 2
        /// and 3 in getcurlineerror and DrawError.
        /// </summary>
        const int _barindex = 1;
        /// <summary>
        /// One bucket per pixel column, built only when the points outnumber the pixels; each
        /// bucket holds the inclusive range of point indices that fall in that column.
        /// </summary>
        List<LinePoint> _line = null;

        private IContainer components = null;
        private Label m_lblCollision;
        private Label m_lblInterpolate;
        private Label m_lblTarget;
        private PictureBox _interpolationLine;
        private PictureBox _collisionLine;
        private PictureBox _targetLine;
        private ToolTip m_toolTip;

        public UCTargetBar()
        {
            InitializeComponent();

            m_lblTarget.Text = DRAVEVIO.Robotics.Process.App.Resources.TargetStatus;
            m_lblInterpolate.Text = DRAVEVIO.Robotics.Process.App.Resources.Interpolation;
            m_lblCollision.Text = DRAVEVIO.Robotics.Process.App.Resources.Collision;

            // Bitmaps take the picture boxes' designer size of 766 by 18, so drawing on them shows
            // once the boxes are invalidated.
            _targetLine.Image = new Bitmap(_targetLine.Width, _targetLine.Height);
            _interpolationLine.Image = new Bitmap(_interpolationLine.Width, _interpolationLine.Height);
            _collisionLine.Image = new Bitmap(_collisionLine.Width, _collisionLine.Height);

            _targetGraphics = Graphics.FromImage(_targetLine.Image);
            _interpolationGraphics = Graphics.FromImage(_interpolationLine.Image);
            _collisionGraphics = Graphics.FromImage(_collisionLine.Image);

            m_toolTip.SetToolTip(_interpolationLine, GetToolTipText(ToolTipType.INTERPOLATION_LINE_TOOLTIP));
            m_toolTip.SetToolTip(_targetLine, GetToolTipText(ToolTipType.TARGET_LINE_TOOLTIP));
            m_toolTip.SetToolTip(_collisionLine, GetToolTipText(ToolTipType.COLLISION_LINE_TOOLTIP));
        }

        enum ToolTipType
        {
            TARGET_LINE_TOOLTIP = 0,
            INTERPOLATION_LINE_TOOLTIP = 1,
            COLLISION_LINE_TOOLTIP = 2,
        }

        /// <summary>
        /// Builds the color legend shown as each bar's tooltip; any value outside the first two
        /// cases gets the collision legend.
        /// </summary>
        private string GetToolTipText(ToolTipType type)
        {
            string sMsg = string.Empty;
            switch (type)
            {
                case ToolTipType.TARGET_LINE_TOOLTIP:
                    sMsg += "Red: Sigularity/Out of Reach/Out of Range robot target.\n";
                    sMsg += "Yellow: Tentative robot target.\n";
                    sMsg += "Green: OK.\n";
                    break;
                case ToolTipType.INTERPOLATION_LINE_TOOLTIP:
                    sMsg += "Red: Sigularity/Out of Reach/Out of Range robot target.\n";
                    sMsg += "Yellow: Tentative interpolation target.\n";
                    sMsg += "Grey: Not ready.\n";
                    sMsg += "Green: OK.\n";
                    break;
                case ToolTipType.COLLISION_LINE_TOOLTIP:
                default:
                    sMsg += "Blue: Collision robot target.\n";
                    sMsg += "Grey: Not ready.\n";
                    sMsg += "Green: OK.\n";
                    break;
            }
            return sMsg;
        }

        /// <summary>
        /// Assigning here replaces the list only; the point count and buckets stay as Init left
        /// them, so Init must be called to redraw with a new list.
        /// </summary>
        public List<EditPoint> Points
        {
            get
            {
                return _points;
            }
            set
            {
                _points = value;
            }
        }

        /// <summary>
        /// Example with the 766-pixel bar: for 500 points the test 767 &lt; 500 is false and the
        /// points are drawn as spans, while 1000 points build buckets first. A null list throws at
        /// points.Count.
        /// </summary>
        public void Init(List<EditPoint> points)
        {
            _points = points;
            _pointcount = points.Count;
            if (_targetLine.Width + 1 < _pointcount)
            {
                InitLinePoints();
            }
            InitGraphicsLine();
        }

        private void InitGraphicsLine()
        {
            // Lines are drawn along y = 0, so a pen twice the bar height, centered on that edge,
            // covers the full height: for 18 pixels the 36-wide pen spans y -18 to 18. New pens
            // are made on each Init.
            int linewidth = _targetLine.Height * 2;
            pGreen = new Pen(Color.Green, (float)linewidth);
            pGray = new Pen(Color.LightGray, (float)linewidth);
            pRed = new Pen(Color.Red, (float)linewidth);
            pYellow = new Pen(Color.Yellow, (float)linewidth);
            pBlue = new Pen(Color.Blue, (float)linewidth);

            // A full-width gray stroke wipes any earlier drawing in the bitmaps before the points
            // are redrawn.
            _targetGraphics.DrawLine(pGray, Point.Empty, new Point(_targetLine.Image.Width, 0));
            _interpolationGraphics.DrawLine(pGray, Point.Empty, new Point(_interpolationLine.Image.Width, 0));
            _collisionGraphics.DrawLine(pGray, Point.Empty, new Point(_collisionLine.Image.Width, 0));

            for (int i = 0; i < _points.Count; i++)
            {
                DrawLine(i);
            }
            NotifyRedraw();
        }

        /// <summary>
        /// Clears the flags a bar does not show. The target bar drops every Inter* flag and
        /// Collision; the interpolation bar drops Singularity, OutOfRange, OutsideReach and both
        /// collision flags; the collision bar drops the six Inter* reach and motion flags and
        /// Singularity, OutOfRange and OutsideReach. Other indices keep the value as it is.
        /// Example: Singularity | InterCollision gives Singularity on bar 1, None on bar 2
        /// (NotReady when the point is not ready) and InterCollision on bar 3.
        /// </summary>
        private ErrorType getcurlineerror(bool isready, ErrorType type, int lineIndex)
        {
            ErrorType result = type;
            switch (lineIndex)
            {
                case _barindex:
                    result &= ~ErrorType.InterSingularity;
                    result &= ~ErrorType.InterOutOfRange;
                    result &= ~ErrorType.InterOutsideReach;
                    result &= ~ErrorType.InterOther;
                    result &= ~ErrorType.InterWristFlip;
                    result &= ~ErrorType.InterLargeJointChange;
                    result &= ~ErrorType.InterCollision;
                    result &= ~ErrorType.Collision;
                    // On the target bar a leftover value of exactly NotReady is treated as None,
                    // so it paints green there rather than gray.
                    if (result == ErrorType.NotReady)
                        result = ErrorType.None;
                    break;
                case 2:
                    result &= ~ErrorType.Singularity;
                    result &= ~ErrorType.OutOfRange;
                    result &= ~ErrorType.OutsideReach;
                    result &= ~ErrorType.InterCollision;
                    result &= ~ErrorType.Collision;
                    // Only bars 2 and 3 use isready: an empty result on a point that is not ready
                    // becomes NotReady and paints gray.
                    if (result == ErrorType.None)
                    {
                        if (!isready)
                            result = ErrorType.NotReady;
                    }
                    break;
                case 3:
                    result &= ~ErrorType.InterSingularity;
                    result &= ~ErrorType.InterOutOfRange;
                    result &= ~ErrorType.InterOutsideReach;
                    result &= ~ErrorType.InterOther;
                    result &= ~ErrorType.InterWristFlip;
                    result &= ~ErrorType.InterLargeJointChange;
                    result &= ~ErrorType.Singularity;
                    result &= ~ErrorType.OutOfRange;
                    result &= ~ErrorType.OutsideReach;

                    if (result == ErrorType.None)
                    {
                        if (!isready)
                            result = ErrorType.NotReady;
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// The filtered flags go through SimulationGlobal.GetPriorityType, and the single value it
        /// returns picks the pen; any value not listed keeps the gray default.
        /// </summary>
        public Pen GetPenForLine(bool isready, ErrorType type, int lineIndex)
        {
            Pen p = pGray;
            ErrorType errorPriority = SimulationGlobal.GetPriorityType(getcurlineerror(isready, type, lineIndex));
            switch (errorPriority)
            {
                case ErrorType.NotReady:
                    p = pGray;
                    break;
                case ErrorType.None:
                    p = pGreen;
                    break;
                case ErrorType.Other: //tentative
                case ErrorType.LargeJointChange:
                case ErrorType.WristFlip:
                    p = pYellow;
                    break;
                case ErrorType.Singularity:
                case ErrorType.OutOfRange:
                case ErrorType.OutsideReach:
                    p = pRed;
                    break;
                case ErrorType.Collision:
                    p = pBlue;
                    break;
                case ErrorType.InterOther://tentative
                case ErrorType.InterLargeJointChange:
                case ErrorType.InterWristFlip:
                    p = pYellow;
                    break;
                case ErrorType.InterSingularity:
                case ErrorType.InterOutOfRange:
                case ErrorType.InterOutsideReach:
                    p = pRed;
                    break;
                case ErrorType.InterCollision:
                    p = pBlue;
                    break;
                default:
                    break;
            }
            return p;
        }
        /// <summary>
        /// Draws the same segment on all three bars, each with the pen chosen for its own line
        /// index.
        /// </summary>
        private void DrawError(bool isready, ErrorType errorType, Point p1, Point p2)
        {
            _targetGraphics.DrawLine(GetPenForLine(isready, errorType, _barindex), p1, p2);
            _interpolationGraphics.DrawLine(GetPenForLine(isready, errorType, 2), p1, p2);
            _collisionGraphics.DrawLine(GetPenForLine(isready, errorType, 3), p1, p2);
        }

        /// <summary>
        /// Drawing into the bitmaps does not repaint the picture boxes, so they are invalidated to
        /// show the new content.
        /// </summary>
        public void NotifyRedraw()
        {
            _targetLine.Invalidate();
            _interpolationLine.Invalidate();
            _collisionLine.Invalidate();
        }

        public void DrawLine(int curindex)
        {
            // When the points fit in the bar, a single point fills the whole width; otherwise each
            // point gets a span of width / (count - 1) centered on its index, so the first and
            // last spans are half cut off. Example with width 766 and three points: span 383,
            // point 1 covers 191 to 574, and point 2 covers 574 to 957, clipped at the bitmap
            // edge.
            if (_targetLine.Width >= _pointcount - 1)
            {
                if (_pointcount == 1)
                    DrawError(_points[curindex].IsReady, _points[curindex].mError, new Point(0, 0), new Point(_targetLine.Width, 0));
                else
                {
                    float lineWidth = (float)_targetLine.Width / (float)(_pointcount - 1);
                    DrawError(_points[curindex].IsReady, _points[curindex].mError,
                        new Point((int)(curindex * lineWidth - lineWidth / 2.0), 0),
                        new Point((int)(curindex * lineWidth + lineWidth / 2.0), 0));
                }
            }
            else
            {
                try
                {
                    // When there are too many points for the pixels, step is points per pixel and
                    // a point's column is its index divided by step. Example with 1534 points on
                    // 766 pixels: step is 2, so point 5 lands in column 2.
                    float step = (float)_pointcount / (float)(_targetLine.Width + 1);
                    ErrorType errorType = ErrorType.None;
                    int realIndex = (int)(curindex / step);
                    // ORs the errors of every point that shares the column, so one failing point
                    // marks the whole pixel.
                    for (int j = _line[realIndex].from; j <= _line[realIndex].to; j++)
                    {
                        errorType = errorType | _points[j].mError;
                    }
                    // IsNoTarget is cleared from the combined value unless that value is exactly
                    // NotReady.
                    if (errorType != ErrorType.NotReady)
                        errorType &= ~ErrorType.IsNoTarget;
                    _line[realIndex].error = (int)errorType;
                    // Draws a one-pixel segment; any exception in this branch is caught and the
                    // point is left undrawn.
                    DrawError(_points[curindex].IsReady, errorType, new Point(realIndex, 0), new Point(realIndex + 1, 0));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Uses the same step as DrawLine. A point starts a bucket when the previous index mapped
        /// to a lower column, and ends it when the next index maps higher or it is the last point.
        /// Example with step 2: points 4 and 5 give bucket 2 from 4 to 5. Calling again clears the
        /// old buckets.
        /// </summary>
        public void InitLinePoints()
        {
            float step = (float)_pointcount / (float)(_targetLine.Width + 1);
            if (_line == null)
                _line = new List<LinePoint>();
            else
                _line.Clear();
            for (int i = 0; i < _pointcount; i++)
            {
                int current = (int)(i / step);
                // Columns are reached in order, so the list grows until the current column exists.
                while (current >= _line.Count)
                {
                    _line.Add(new LinePoint());
                }
                if (i == 0 || (int)((i - 1) / step) < current)
                    _line[current].from = i;
                if (i + 1 == _points.Count || (int)((i + 1) / step) > current)
                    _line[current].to = i;
            }
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the tooltip, before base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: three 766 by 18 picture boxes at x = 93, with labels to their left;
        /// their sizes fix the bitmap size the constructor uses.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_lblCollision = new System.Windows.Forms.Label();
            this.m_lblInterpolate = new System.Windows.Forms.Label();
            this.m_lblTarget = new System.Windows.Forms.Label();
            this._interpolationLine = new System.Windows.Forms.PictureBox();
            this._collisionLine = new System.Windows.Forms.PictureBox();
            this._targetLine = new System.Windows.Forms.PictureBox();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._interpolationLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._collisionLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._targetLine)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblCollision
            // 
            this.m_lblCollision.AutoSize = true;
            this.m_lblCollision.Location = new System.Drawing.Point(3, 55);
            this.m_lblCollision.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblCollision.Name = "m_lblCollision";
            this.m_lblCollision.Size = new System.Drawing.Size(45, 13);
            this.m_lblCollision.TabIndex = 11;
            this.m_lblCollision.Text = "Collision";
            // 
            // m_lblInterpolate
            // 
            this.m_lblInterpolate.AutoSize = true;
            this.m_lblInterpolate.Location = new System.Drawing.Point(3, 34);
            this.m_lblInterpolate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblInterpolate.Name = "m_lblInterpolate";
            this.m_lblInterpolate.Size = new System.Drawing.Size(65, 13);
            this.m_lblInterpolate.TabIndex = 12;
            this.m_lblInterpolate.Text = "Interpolation";
            // 
            // m_lblTarget
            // 
            this.m_lblTarget.AutoSize = true;
            this.m_lblTarget.Location = new System.Drawing.Point(3, 13);
            this.m_lblTarget.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblTarget.Name = "m_lblTarget";
            this.m_lblTarget.Size = new System.Drawing.Size(71, 13);
            this.m_lblTarget.TabIndex = 13;
            this.m_lblTarget.Text = "Target Status";
            // 
            // _interpolationLine
            // 
            this._interpolationLine.Location = new System.Drawing.Point(93, 32);
            this._interpolationLine.Margin = new System.Windows.Forms.Padding(2);
            this._interpolationLine.Name = "_interpolationLine";
            this._interpolationLine.Size = new System.Drawing.Size(766, 18);
            this._interpolationLine.TabIndex = 16;
            this._interpolationLine.TabStop = false;
            // 
            // _collisionLine
            // 
            this._collisionLine.Location = new System.Drawing.Point(93, 53);
            this._collisionLine.Margin = new System.Windows.Forms.Padding(2);
            this._collisionLine.Name = "_collisionLine";
            this._collisionLine.Size = new System.Drawing.Size(766, 18);
            this._collisionLine.TabIndex = 15;
            this._collisionLine.TabStop = false;
            // 
            // _targetLine
            // 
            this._targetLine.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._targetLine.Location = new System.Drawing.Point(93, 10);
            this._targetLine.Margin = new System.Windows.Forms.Padding(2);
            this._targetLine.Name = "_targetLine";
            this._targetLine.Size = new System.Drawing.Size(766, 18);
            this._targetLine.TabIndex = 14;
            this._targetLine.TabStop = false;
            // 
            // m_toolTip
            // 
            this.m_toolTip.AutoPopDelay = 10000;
            this.m_toolTip.InitialDelay = 500;
            this.m_toolTip.IsBalloon = true;
            this.m_toolTip.ReshowDelay = 100;
            // 
            // UCTargetBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lblCollision);
            this.Controls.Add(this.m_lblInterpolate);
            this.Controls.Add(this.m_lblTarget);
            this.Controls.Add(this._interpolationLine);
            this.Controls.Add(this._collisionLine);
            this.Controls.Add(this._targetLine);
            this.Name = "UCTargetBar";
            this.Size = new System.Drawing.Size(860, 80);
            ((System.ComponentModel.ISupportInitialize)(this._interpolationLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._collisionLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._targetLine)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Bucket for one pixel column: from and to are inclusive point indices, and error is the
    /// combined error that DrawLine stores as an int.
    /// </summary>
    public class LinePoint
    {
        public int from;
        public int to;
        public int error;
        public LinePoint()
        {
            // -1 marks a bucket that DrawLine has not yet filled.
            error = -1;
        }
    }
}
