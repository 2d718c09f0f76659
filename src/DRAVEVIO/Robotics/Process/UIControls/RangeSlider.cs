/*
 * Draws a horizontal range selector: a coloured block inside a bordered strip whose edges stand
 * for MinValue and MaxValue within MinLimit..MaxLimit, with both values printed beside or inside
 * it. RecalcLayout maps values to the block's pixel edges after property changes and resizes, and
 * RecalcBlockValue maps pixels back to values after drags. Hovering with no button pressed chooses
 * what a following left-button drag moves: either edge or the whole block. Clicking beside the
 * block widens the range by one step. Symmetric mode mirrors the edges about the strip's centre
 * and disables moving and click-widening.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    using Math = System.Math;

    public class RangeSlider : UserControl
    {
        /// <summary>
        /// Closed interval of doubles, used both for value ranges and for pixel spans along the x
        /// axis; Contains includes both ends.
        /// </summary>
        private class Range
        {
            public Double Left;
            public Double Right;
            public Range()
            { }

            public Range(double low, double high)
            {
                Left = low;
                Right = high;
            }

            public double Length
            {
                get { return Right - Left; }
            }

            public bool Contains(double num)
            {
                return (Left <= num) && (num <= Right);
            }

            public override string ToString()
            {
                return Left.ToString() + "，" + Right.ToString();
            }
        }

        /// <summary>
        /// _rangeOuter holds the limits, _rangeInner the selected values, and _rangeBlockRect the
        /// block's left and right x coordinates in pixels; the last is derived from the other two
        /// and must be recomputed whenever they change.
        /// </summary>
        private Range _rangeOuter, _rangeInner, _rangeBlockRect;
        /// <summary>
        /// Smallest block width kept during edge drags; it is compared directly with mouse x
        /// coordinates, so it is measured in pixels, not in value units.
        /// </summary>
        private Double _minGap;
        private Color _blockColor = Color.Tomato;
        private Boolean _bSymetry;
        /// <summary>
        /// Number of decimals shown in the labels; it also sets the click step to 10 to the power
        /// of minus Precision.
        /// </summary>
        private int _precision = 1;
        private Rectangle _rectCanvas;
        /// <summary>
        /// When this is non-null, DrawBlock skips drawing the block.
        /// </summary>
        private Image _sliderImage;
        /// <summary>
        /// Mouse position from the last hover or accepted block move; block drags measure their
        /// offset from it.
        /// </summary>
        private Point _oripos;
        private enum MouseMoveRegion
        {
            NotCare,
            DragLeftEdge,
            DragRightEdge,
            DragBlock
        };

        /// <summary>
        /// Set only while hovering with no button pressed, so it stays fixed for the whole of a
        /// following left-button drag.
        /// </summary>
        private MouseMoveRegion _mouseRegion;

        public Double MinLimit
        {
            get { return _rangeOuter.Left; }
            // Each of the four range setters stores the value as given, without comparing it with
            // the other bounds, then recomputes the block's pixels and repaints.
            set
            {
                _rangeOuter.Left = value;
                RecalcLayout();
                Invalidate();
            }
        }

        public Double MaxLimit
        {
            get { return _rangeOuter.Right; }
            set
            {
                _rangeOuter.Right = value;
                RecalcLayout();
                Invalidate();
            }
        }

        public Double MinValue
        {
            get { return _rangeInner.Left; }
            set
            {
                _rangeInner.Left = value;
                RecalcLayout();
                Invalidate();
            }
        }

        public Double MaxValue
        {
            get { return _rangeInner.Right; }
            set
            {
                _rangeInner.Right = value;
                RecalcLayout();
                Invalidate();
            }
        }

        public Double MinGap
        {
            get { return _minGap; }
            // Nothing drawn depends on the gap, so no repaint is triggered; it only takes effect
            // on the next edge drag.
            set { _minGap = value; }
        }

        public Color BlockColor
        {
            get { return _blockColor; }
            set
            {
                _blockColor = value;
                Invalidate();
            }
        }


        /// <summary>
        /// Mark the slider should be symetry or not.
        /// </summary>
        public bool Symetry
        {
            set
            {
                _bSymetry = value;
                Invalidate();
            }
            get { return _bSymetry; }
        }


        public int Precision
        {
            get { return _precision; }
            // Repaints because the label format and the click step both depend on this value.
            set { _precision = value; Invalidate(); }
        }



        public RangeSlider()
        {
            // Defaults are limits -100..100 and values -40..40; RecalcLayout runs after
            // InitializeComponent so the canvas is sized from the client size set there.
            _rangeOuter = new Range(-100, 100);
            _rangeInner = new Range(-40, 40);
            _rangeBlockRect = new Range();

            _rectCanvas = new Rectangle();

            InitializeComponent();

            RecalcLayout();
        }

        private void RecalcLayout()
        {
            // The canvas is the client area inset 2 px on each side, less one more pixel so its
            // right and bottom edges stay inside. Each block edge is placed proportionally and
            // truncated to a whole pixel. Example with a 139x30 client: canvas X 2, width 134;
            // value -40 in -100..100 gives 2 + (int)(134 * 60 / 200) = 42, and 40 gives 2 +
            // (int)93.8 = 95.
            int dx = 2;
            int dy = 2;
            _rectCanvas.X = dx;
            _rectCanvas.Y = dy;
            _rectCanvas.Width = this.ClientRectangle.Width - 2 * dx - 1;
            _rectCanvas.Height = this.ClientRectangle.Height - 2 * dy - 1;

            // 计算方框位置
            _rangeBlockRect.Left = _rectCanvas.X + (int)(_rectCanvas.Width *
                (_rangeInner.Left - _rangeOuter.Left) / _rangeOuter.Length);
            _rangeBlockRect.Right = _rectCanvas.X + (int)(_rectCanvas.Width *
                (_rangeInner.Right - _rangeOuter.Left) / _rangeOuter.Length);
        }

        private void RecalcBlockValue()
        {
            // Inverse of RecalcLayout; the block edges are doubles, so the division is not integer
            // division. Pixel truncation makes the round trip inexact: a left edge at 42 gives
            // -100 + 200 * 40 / 134, about -40.30 rather than -40.
            _rangeInner.Left = _rangeOuter.Left + _rangeOuter.Length *
                    ((_rangeBlockRect.Left - _rectCanvas.X) / _rectCanvas.Width);
            _rangeInner.Right = _rangeOuter.Left + _rangeOuter.Length *
                    ((_rangeBlockRect.Right - _rectCanvas.X) / _rectCanvas.Width);
        }

        protected override void OnResize(EventArgs e)
        {
            // Layout is recalculated before the repaint, so the block keeps its values while its
            // pixels follow the new width.
            RecalcLayout();
            Invalidate();
            base.OnResize(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The early return also skips base.OnMouseClick, so MouseClick handlers are not raised
            // in symmetric mode.
            if (_bSymetry == true)
                return;

            // Precision 1 gives a step of 0.1; Precision 2 gives 0.01.
            Double step = Math.Pow(10, -Precision); //0.1
            // Zones run from the canvas edge to one pixel short of the block, so a click on the
            // block or its border changes nothing. A click on the left lowers MinValue by one
            // step, and a click on the right raises MaxValue by one step.
            Range rangeLeft = new Range(_rectCanvas.Left, _rangeBlockRect.Left - 1);
            Range rangeRight = new Range(_rangeBlockRect.Right + 1, _rectCanvas.Right);
            Point pt = e.Location;
            if (rangeLeft.Contains(pt.X))
            {
                _rangeInner.Left -= step;
                RecalcLayout();
                Invalidate();
            }
            if (rangeRight.Contains(pt.X))
            {
                _rangeInner.Right += step;
                RecalcLayout();
                Invalidate();
            }

            base.OnMouseClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Hover zones are 3 px either side of each edge, with the block's interior between
            // them.
            int tol = 3; //气泡区域。
            Range rangeLeftEdge = new Range(_rangeBlockRect.Left - tol, _rangeBlockRect.Left + tol);
            Range rangeBlock = new Range(_rangeBlockRect.Left + tol, _rangeBlockRect.Right - tol);
            Range rangeRightEdge = new Range(_rangeBlockRect.Right - tol, _rangeBlockRect.Right + tol);
            Range rangeCanvas = new Range(_rectCanvas.Left, _rectCanvas.Right);

            switch (e.Button)
            {
                case MouseButtons.None:
                    {
                        // Zones are tested in this order, so where they overlap (a block under 6
                        // px wide) the left edge wins. In symmetric mode, hovering the interior
                        // leaves the mode as it was, so the block is never picked for moving.
                        if (rangeLeftEdge.Contains(e.X))
                        {
                            Cursor.Current = Cursors.VSplit;
                            _mouseRegion = MouseMoveRegion.DragLeftEdge;
                        }
                        else if (rangeRightEdge.Contains(e.X))
                        {
                            Cursor.Current = Cursors.VSplit;
                            _mouseRegion = MouseMoveRegion.DragRightEdge;
                        }
                        else if (rangeBlock.Contains(e.X))
                        {
                            if (_bSymetry == false)
                            {
                                Cursor.Current = Cursors.SizeAll;
                                _mouseRegion = MouseMoveRegion.DragBlock;
                            }
                        }
                        else
                        {
                            _mouseRegion = MouseMoveRegion.NotCare;
                        }
                        // Recording the position on every hover means the first drag step is
                        // measured from where the button went down.
                        _oripos = e.Location;
                    }
                    break;

                case MouseButtons.Left:
                    {
                        // Drags apply only while the pointer is over the canvas; outside it the
                        // block just stops.
                        if (rangeCanvas.Contains(e.X))
                        {
                            if (_mouseRegion == MouseMoveRegion.DragLeftEdge)
                            {
                                Cursor.Current = Cursors.VSplit;
                                // The strict comparison keeps the block more than MinGap pixels
                                // wide.
                                if (e.X < _rangeBlockRect.Right - MinGap)
                                {
                                    _rangeBlockRect.Left = e.X;
                                    if (_bSymetry == true)
                                    {
                                        // Mirror about the canvas centre: with canvas 2..136,
                                        // moving the left edge to 30 puts the right edge at 2 +
                                        // 136 - 30 = 108.
                                        _rangeBlockRect.Right = _rectCanvas.Left +
                                            _rectCanvas.Right - _rangeBlockRect.Left;
                                    }

                                    // Values are derived from the new pixels here without calling
                                    // RecalcLayout, so the block is not snapped back to
                                    // whole-value positions during the drag.
                                    RecalcBlockValue();
                                    Invalidate();
                                }
                            }
                            else if (_mouseRegion == MouseMoveRegion.DragRightEdge)
                            {
                                Cursor.Current = Cursors.VSplit;
                                if (e.X > _rangeBlockRect.Left + MinGap)
                                {
                                    _rangeBlockRect.Right = e.X;
                                    if (_bSymetry == true)
                                    {
                                        _rangeBlockRect.Left = _rectCanvas.Left +
                                            _rectCanvas.Right - _rangeBlockRect.Right;
                                    }

                                    RecalcBlockValue();
                                    Invalidate();
                                }
                            }
                            else if ((_mouseRegion == MouseMoveRegion.DragBlock) &&
                                (_bSymetry == false))
                            {
                                Cursor.Current = Cursors.SizeAll;
                                int offset = e.X - _oripos.X;
                                // The move is taken only if the whole block stays on the canvas;
                                // otherwise _oripos is kept, so the offset keeps growing from the
                                // last accepted point. Example: block 42..95 on canvas 2..136
                                // dragged 50 px right reaches 145 > 136 and is refused, while an
                                // offset of 41 moves it to 83..136.
                                if (_rangeBlockRect.Left + offset >= _rectCanvas.Left &&
                                    _rangeBlockRect.Right + offset <= _rectCanvas.Right)
                                {
                                    _rangeBlockRect.Left += offset;
                                    _rangeBlockRect.Right += offset;
                                    _oripos = e.Location;
                                    RecalcBlockValue();
                                    Invalidate();
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            base.OnMouseMove(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The block is drawn first, so labels that fall inside it are painted on top.
            DrawBlock(g);
            DrawText(g);

            base.OnPaint(e);
        }

        /// <summary>
        /// Builds a gradient pair from one colour: channels scaled by 0.8 and by 1.25, each capped
        /// at 255, and returned opaque. With topLight true, the 0.8 shade comes first; otherwise
        /// the order is swapped. Example: red 200 gives 160 and 250; red 220 gives 176 and 275,
        /// capped to 255.
        /// </summary>
        private void makecolor(Color refcolor, bool topLight, out Color color1, out Color color2)
        {
            float f = 0.8f;
            float f1 = f;
            float f2 = (1.0f) / f;
            if (!topLight)
            {
                f1 = (1.0f) / f;
                f2 = f;
            }
            //top left color
            int nR1 = (int)(((int)refcolor.R) * f1);
            int nG1 = (int)(((int)refcolor.G) * f1);
            int nB1 = (int)(((int)refcolor.B) * f1);
            if (nR1 > 255)
                nR1 = 255;
            if (nG1 > 255)
                nG1 = 255;
            if (nB1 > 255)
                nB1 = 255;
            //bottom right color
            int nR2 = (int)(((int)refcolor.R) * f2);
            int nG2 = (int)(((int)refcolor.G) * f2);
            int nB2 = (int)(((int)refcolor.B) * f2);
            if (nR2 > 255)
                nR2 = 255;
            if (nG2 > 255)
                nG2 = 255;
            if (nB2 > 255)
                nB2 = 255;
            color1 = Color.FromArgb(nR1, nG1, nB1);
            color2 = Color.FromArgb(nR2, nG2, nB2);
        }

        private void DrawBlock(Graphics g)
        {
            Pen borderPen = new Pen(Color.Black);
            Color color1, color2;
            // color1 is the gradient's start, which is the top in Vertical mode, so the background
            // is darker at the top and the block lighter at the top.
            makecolor(BackColor, true, out color1, out color2);
            Brush backbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, color1, color2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            makecolor(BlockColor, false, out color1, out color2);
            Brush redbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, color1, color2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            g.FillRectangle(backbrush, this.ClientRectangle);
            // Width - 1 and Height - 1 are used because DrawRectangle covers one pixel beyond the
            // size it is given.
            g.DrawRectangle(borderPen, 0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);

            if (_sliderImage == null)
            {
                // The block spans the full canvas height between its truncated pixel edges.
                Rectangle rectModel = new Rectangle((int)_rangeBlockRect.Left,
                                _rectCanvas.Top, (int)_rangeBlockRect.Length, _rectCanvas.Height);
                g.FillRectangle(redbrush, rectModel); // 填充红色部分。
                g.DrawRectangle(borderPen, rectModel); // 画一个黑色边框。
            }

            //Release resources
            borderPen.Dispose();
            redbrush.Dispose();
            backbrush.Dispose();
        }

        private void DrawText(Graphics g)
        {
            Brush stringBrush = new SolidBrush(ForeColor);
            // Precision 1 builds {0:f1}, so a value of -40 prints as -40.0.
            string formatstring = "{0:f" + _precision.ToString() + "}";
            string stringLeft = String.Format(formatstring, _rangeInner.Left);
            SizeF sizeStringLeft = g.MeasureString(stringLeft, Control.DefaultFont);
            StringFormat stringFormLeft = new StringFormat();
            stringFormLeft.LineAlignment = StringAlignment.Center;
            string stringRight = String.Format(formatstring, _rangeInner.Right);
            SizeF sizeStringRight = g.MeasureString(stringRight, Control.DefaultFont);
            StringFormat stringFormRight = new StringFormat();
            stringFormRight.LineAlignment = StringAlignment.Center;
            // Measured widths are padded by a tenth to leave a gap around each label.
            sizeStringLeft.Width *= 1.1f;
            sizeStringRight.Width *= 1.1f;

            Rectangle rectLeft = new Rectangle();
            rectLeft.Y = _rectCanvas.Top;
            rectLeft.Width = (int)sizeStringLeft.Width;
            rectLeft.Height = _rectCanvas.Height;

            Rectangle rectRight = new Rectangle();
            rectRight.Y = _rectCanvas.Top;
            rectRight.Width = (int)sizeStringRight.Width;
            rectRight.Height = _rectCanvas.Height;

            // Labels go inside the block when it is wider than both padded labels together,
            // hugging its left and right edges; otherwise the left label ends at the block's left
            // edge and the right label starts at its right edge. Example: two 33 px labels need 66
            // px, so a 53 px block puts them outside.
            bool inslot = (_rangeBlockRect.Length > (sizeStringLeft.Width + sizeStringRight.Width));   // 空间是否足够

            stringFormLeft.Alignment = inslot ? StringAlignment.Near : StringAlignment.Far;
            stringFormRight.Alignment = inslot ? StringAlignment.Far : StringAlignment.Near;

            rectLeft.X = inslot ? ((int)_rangeBlockRect.Left) : ((int)(_rangeBlockRect.Left - sizeStringLeft.Width));
            rectRight.X = inslot ? ((int)(_rangeBlockRect.Right - sizeStringRight.Width))
                : ((int)_rangeBlockRect.Right);

            // A left label pushed past the control's edge is pinned at 0, and the right label is
            // moved after it if they would overlap.
            if (rectLeft.X < 0)
            {
                rectLeft.X = 0;

                if (rectRight.X < rectLeft.Right)
                {
                    rectRight.X = rectLeft.Right;
                }
            }

            // A right label past the canvas is pinned to the canvas's right end, and the left
            // label is moved to end where it starts if they would overlap.
            if (rectRight.Right > _rectCanvas.Right)
            {
                rectRight.X = _rectCanvas.Right - (int)sizeStringRight.Width;
                if (rectLeft.Right > rectRight.X)
                {
                    rectLeft.X = rectRight.X - (int)sizeStringLeft.Width;
                }
            }

            g.DrawString(stringLeft, Control.DefaultFont, stringBrush, rectLeft, stringFormLeft);
            g.DrawString(stringRight, Control.DefaultFont, stringBrush, rectRight, stringFormRight);

            stringBrush.Dispose();
        }


        #region ComponentDesigner Code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RangeSlider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Name = "RangeSlider";
            this.Size = new System.Drawing.Size(139, 30);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
