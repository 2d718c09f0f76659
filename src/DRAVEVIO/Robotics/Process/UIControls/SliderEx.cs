/*
 * A WinForms slider control that holds a double value in SI units and draws it as a shaded bar
 * with a draggable pill, limit labels and optional step buttons. The outer limits set the pixel
 * scale through CalcPixelPos and CalcValue, while the inner limits clamp Value, so the cached pill
 * position has to be recomputed whenever the value, a limit or the width changes. Every way of
 * changing the value goes through the Value setter, which raises ValueChanged: dragging, clicking
 * the bar (with timer-driven stepping), left/right key messages and an inline edit box. BeginDrag
 * and EndDrag bracket mouse and arrow-key interactions, and every displayed number is converted
 * through the active measuring unit of Quantity.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    public class SliderEx:System.Windows.Forms.Control
    {

        #region Fields

        /// <summary>
        /// Step for one arrow-key message without Shift. CalcPixelPos does not use it, so it is
        /// independent of the pixel scale.
        /// </summary>
        internal double m_smallDelta;
        /// <summary>
        /// Step for arrow keys with Shift, and for each stride when clicking the bar off the pill
        /// unless fine tune is on.
        /// </summary>
        internal double m_largeDelta;
        /// <summary>
        /// True while the inline text box is shown; mouse handlers and timer ticks return early so
        /// the value cannot move under an edit in progress.
        /// </summary>
        internal bool m_bEditMode;
        /// <summary>
        /// When set, the fine-tune delta replaces the small and large deltas: it is the plain step,
        /// and ten times it is the large step.
        /// </summary>
        internal bool m_bFineTune;
        internal double m_fineTuneDelta;

        private System.Windows.Forms.Timer m_Timer;
        private double m_value;
        /// <summary>
        /// Left pixel of the pill, cached from m_value; paint, hit-testing and click direction all
        /// read it instead of recomputing.
        /// </summary>
        private int m_pillPos;
        /// <summary>
        /// The outer limits map to the two ends of the track, so they define the scale, not the
        /// allowed range.
        /// </summary>
        private double m_outerMinLimit;
        private double m_outerMaxLimit;
        /// <summary>
        /// The inner limits are the range that the Value setter clamps to; outside them the track
        /// is drawn shaded.
        /// </summary>
        private double m_innerMinLimit;
        private double m_innerMaxLimit;
        /// <summary>
        /// True while the mouse hovers over the pill; it selects the hot state of the thumb
        /// drawing.
        /// </summary>
        private bool m_pillTracked;
        private bool m_pillPressed;
        /// <summary>
        /// Distance from the pill's left edge to the point that was grabbed, kept so the pill does
        /// not jump under the cursor while dragging.
        /// </summary>
        private int m_pillPressOffset;
        private double m_pillPosWhenPressed;
        /// <summary>
        /// Direction of the current click-stepping run; the timer stops once the mouse is on the
        /// other side of the pill's centre.
        /// </summary>
        private bool m_bForward;
        /// <summary>
        /// Extra pill width written by OnPaint and read by PointIsOnPill, so the hit area follows
        /// whatever was last painted.
        /// </summary>
        private int m_ExtraButtonWidthRight;

        private bool m_bRubberBandMode;
        private bool m_bShowButtons;
        private bool m_bShowLimits;
        private bool m_bShowSliderValue;
        private bool m_bAllowEdit;
        private Quantity m_quantity;
        private bool m_bExtAxis;

        MyTextBox m_TextBox;
        private MyButton m_buttonF;
        private MyButton m_buttonR;

        #endregion //Fields

        #region StaticFields

        /// <summary>
        /// Shared by all instances and built once in the static constructor; they align the min
        /// label left, the max label right and the value centred.
        /// </summary>
        static StringFormat m_stringFormatMinLimit;
        static StringFormat m_stringFormatMaxLimit;
        static StringFormat m_stringFormatValue;

        #endregion //StaticFields

        #region Properties

        public double Value
        {
            get
            {
                return m_value;
            }
            set
            {
                //Clamp m_value within limited ranges
                double dValue = value;
                // Example: with inner limits -50..50, assigning 80 stores 50, and assigning -70
                // stores -50.
                if (dValue < m_innerMinLimit)
                {
                    dValue = m_innerMinLimit;
                }
                if (dValue > m_innerMaxLimit)
                {
                    dValue = m_innerMaxLimit;
                }

                // Exact comparison, so assigning the current value again raises no ValueChanged
                // and causes no repaint.
                if (dValue != m_value)
                {
                    m_value = dValue;
                    // The pill position is refreshed before the event fires, so handlers that read
                    // back the control see a consistent state.
                    m_pillPos = this.CalcPixelPos(m_value);
                    this.Invalidate();
                    if (ValueChanged != null)
                    {
                        ValueChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public bool IsExtAxis
        {
            get
            {
                return m_bExtAxis;
            }
            set
            {
                m_bExtAxis = value;
            }
        }

        public bool ShowSliderValue
        {
            get
            {
                return m_bShowSliderValue;
            }
            set
            {
                m_bShowSliderValue = value;
                this.Invalidate();
            }
        }

        public Quantity Quantity
        {
            get
            {
                return m_quantity;
            }
            set
            {
                // Unsubscribing from the old quantity first means only the current quantity's unit
                // changes trigger a repaint.
                m_quantity.ActiveMeasuringUnitChanged -= quantity_ActiveMeasuringUnitChanged;
                m_quantity = value;
                m_quantity.ActiveMeasuringUnitChanged += quantity_ActiveMeasuringUnitChanged;
                this.Invalidate();
            }
        }

        /// <summary>
        /// A unit change alters every label but not the stored SI value, so repainting is all that
        /// is needed.
        /// </summary>
        private void quantity_ActiveMeasuringUnitChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        public bool AllowEdit
        {
            get
            {
                return m_bAllowEdit;
            }
            set
            {
                m_bAllowEdit = value;
            }
        }


        public bool ShowLimits
        {
            get
            {
                return m_bShowLimits;
            }
            set
            {
                m_bShowLimits = value;
                this.Invalidate();
            }
        }

        public bool ShowButtons
        {
            get
            {
                return m_bShowButtons;
            }
            set
            {
                if (value != m_bShowButtons)
                {
                    m_bShowButtons = value;
                    // Buttons are added or removed only on a real change, so setting the same
                    // value twice creates no duplicates.
                    CreateButtons(m_bShowButtons);
                }
            }
        }

        public bool RubberBandMode
        {
            get
            {
                return m_bRubberBandMode;
            }
            set
            {
                m_bRubberBandMode = value;
            }
        }

        public bool FineTune
        {
            get
            {
                return m_bFineTune;
            }
            set
            {
                m_bFineTune = value;
            }
        }

        public double FineTuneDelta
        {
            get
            {
                return m_fineTuneDelta;
            }
            set
            {
                m_fineTuneDelta = value;
            }
        }

        public double SmallDelta
        {
            get
            {
                return m_smallDelta;
            }
            set
            {
                m_smallDelta = value;
            }
        }

        public double LargeDelta
        {
            get
            {
                return m_largeDelta;
            }
            set
            {
                m_largeDelta = value;
            }
        }

        public double OuterMaxLimit
        {
            get
            {
                return m_outerMaxLimit;
            }
            set
            {
                if (value != m_outerMaxLimit)
                {
                    // The current value is left as it is and only its pixel position is recomputed
                    // against the new scale; the same holds for the other limit setters.
                    m_outerMaxLimit = value;
                    m_pillPos = this.CalcPixelPos(m_value);
                    this.Invalidate();
                }
            }
        }

        public double OuterMinLimit
        {
            get
            {
                return m_outerMinLimit;
            }
            set
            {
                if (value != m_outerMinLimit)
                {
                    m_outerMinLimit = value;
                    m_pillPos = this.CalcPixelPos(m_value);
                    this.Invalidate();
                }
            }
        }

        public double InnerMaxLimit
        {
            get
            {
                return m_innerMaxLimit;
            }
            set
            {
                if (value != m_innerMaxLimit)
                {
                    m_innerMaxLimit = value;
                    m_pillPos = this.CalcPixelPos(m_value);
                    this.Invalidate();
                }
            }
        }

        public double InnerMinLimit
        {
            get
            {
                return m_innerMinLimit;
            }
            set
            {
                if (value != m_innerMinLimit)
                {
                    m_innerMinLimit = value;
                    m_pillPos = this.CalcPixelPos(m_value);
                    this.Invalidate();
                }
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// BeginDrag and EndDrag are raised around mouse presses with the left button and around
        /// arrow-key messages, not around edit-box entry.
        /// </summary>
        public event System.EventHandler BeginDrag;
        public event System.EventHandler EndDrag;
        public event System.EventHandler ValueChanged;

        internal void OnBeginDrag()
        {
            if (BeginDrag != null)
            {
                BeginDrag(this, EventArgs.Empty);
            }
        }

        internal void OnEndDrag()
        {
            if (EndDrag != null)
            {
                EndDrag(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Runs once per type, so every slider shares the same three label formats without
        /// allocating its own.
        /// </summary>
        static SliderEx()
        {
            m_stringFormatMinLimit = new StringFormat(StringFormatFlags.NoWrap);
            m_stringFormatMinLimit.Alignment = StringAlignment.Near;
            m_stringFormatMinLimit.LineAlignment = StringAlignment.Center;

            m_stringFormatMaxLimit = new StringFormat(StringFormatFlags.NoWrap);
            m_stringFormatMaxLimit.Alignment = StringAlignment.Far;
            m_stringFormatMaxLimit.LineAlignment = StringAlignment.Center;

            m_stringFormatValue = new StringFormat(StringFormatFlags.NoWrap);
            m_stringFormatValue.Alignment = StringAlignment.Center;
            m_stringFormatValue.LineAlignment = StringAlignment.Center;
        }

        public SliderEx()
        {
            {
                // Custom double-buffered painting with a transparent background, selectable so it
                // can take keyboard focus for the arrow keys and edit keys.
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.DoubleBuffer, true);
                SetStyle(ControlStyles.Selectable, true);
                SetStyle(ControlStyles.StandardClick, true);
                SetStyle(ControlStyles.StandardDoubleClick, true);
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                this.BackColor = Color.Transparent;
            }

            // Defaults give the range -100..100 with inner equal to outer, so the whole track is
            // usable until inner limits are narrowed.
            m_outerMinLimit = -100.0;
            m_innerMinLimit = m_outerMinLimit;
            m_outerMaxLimit = 100.0;
            m_innerMaxLimit = m_outerMaxLimit;
            m_value = 0.0;
            m_fineTuneDelta = 1.0;

            m_smallDelta = 1.0;
            m_largeDelta = 10.0;

            m_quantity = Quantity.None;

            m_ExtraButtonWidthRight = 0;

            // Keeps the current font family at size 8 for the labels and the pill text.
            this.Font = new Font(this.Font.FontFamily, 8);

            //Will be overwritten by parameters
            m_bShowButtons = true;
            m_bShowLimits = true;
            m_bShowSliderValue = true;
            m_bAllowEdit = true;
            m_bExtAxis = false;

            // The width is set before the pill position is computed, because CalcPixelPos scales
            // by the current width; the height request is forced by SetBoundsCore anyway.
            this.Width = 150;
            this.Height = Metrics.SliderHeight;
            this.m_pillPos = CalcPixelPos(m_value);

            this.TabIndex = 1;

            this.CreateButtons(true);

            // A hidden, borderless child text box used for typed entry; its LostFocus commits or
            // discards the text.
            m_TextBox = new MyTextBox();
            m_TextBox.TabIndex = this.TabIndex;
            m_TextBox.BorderStyle = BorderStyle.None;
            m_TextBox.LostFocus += tb_LostFocus;
            m_TextBox.Name = this.Name;
            m_TextBox.Visible = false;
            this.Controls.Add(m_TextBox);
            m_bEditMode = false;

            // Created stopped; OnMouseDown starts it only when a click lands further than one step
            // from the value.
            m_Timer = new System.Windows.Forms.Timer();
            m_Timer.Tick += new EventHandler(TimerEventProcessor);
        }
        #endregion //Ctor

        #region TimerFunctions
        /// <summary>
        /// Repeats click-stepping while the button is held: each tick re-reads the mouse, stops if
        /// edit mode began or the mouse crossed the pill centre against m_bForward, and otherwise
        /// moves one delta toward the point.
        /// </summary>
        void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            if (m_bEditMode)
            {
                m_Timer.Stop();
                return;
            }

            Point mousePos = PointToClient(System.Windows.Forms.Control.MousePosition);
            if (mousePos.X > m_pillPos + Metrics.SliderGripperWidth / 2)
            {
                if (m_bForward == false)
                {
                    m_Timer.Stop();
                    return;
                }
            }
            else
            {
                if (m_bForward == true)
                {
                    m_Timer.Stop();
                    return;
                }
            }

            // The half-gripper offset maps the cursor to the pill centre rather than its left
            // edge, matching the calculation in OnMouseDown.
            double newValue = CalcValue((int)mousePos.X - Metrics.SliderGripperWidth / 2);
            double delta = m_bFineTune ? m_fineTuneDelta * 10 : m_largeDelta;

            // we are close enough
            if (System.Math.Abs(newValue - this.Value) <= delta)
            {
                Value = newValue;
                m_Timer.Stop();
                return;
            }

            // if not increase flutter speed..
            Value += (m_bForward ? delta : -delta);
            // After the first 400 ms delay set by OnMouseDown, later strides repeat every 40 ms.
            m_Timer.Interval = 40;
        }
        #endregion //TimerFuctions

        #region Methods

        /// <summary>
        /// Adds the two step buttons when asked and they do not exist yet, or removes and disposes
        /// them; calling it twice with the same flag changes nothing.
        /// </summary>
        internal void CreateButtons(bool bCreate)
        {
            if (bCreate)
            {
                if (m_buttonR == null)
                {
                    m_buttonR = new MyButton();
                    m_buttonR.Size = new System.Drawing.Size(Metrics.SliderButtonWidth, Metrics.SliderButtonHeight);
                    m_buttonR.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    m_buttonR.Text = "<";
                    m_buttonR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                    // The "<" button is marked backward and the ">" button forward; their own
                    // behaviour lives in MyButton.
                    m_buttonR.m_bForward = false;
                    m_buttonR.TabIndex = 2;
                    // TabStop is off so keyboard focus stays on the slider itself.
                    m_buttonR.TabStop = false;

                    this.Controls.Add(m_buttonR);
                }

                if (m_buttonF == null)
                {
                    m_buttonF = new MyButton();
                    m_buttonF.Size = new System.Drawing.Size(Metrics.SliderButtonWidth, Metrics.SliderButtonHeight);
                    m_buttonF.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    m_buttonF.Text = ">";
                    m_buttonF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                    m_buttonF.m_bForward = true;
                    m_buttonF.TabIndex = 3;
                    m_buttonF.TabStop = false;
                    this.Controls.Add(m_buttonF);
                }
            }
            else
            {
                if (m_buttonR != null)
                {
                    // Removed from the parent before disposing, then nulled so a later call to
                    // CreateButtons(true) builds fresh ones.
                    m_buttonR.Parent.Controls.Remove(m_buttonR);
                    m_buttonR.Dispose();
                    m_buttonR = null;
                }

                if (m_buttonF != null)
                {
                    m_buttonF.Parent.Controls.Remove(m_buttonF);
                    m_buttonF.Dispose();
                    m_buttonF = null;
                }
            }

            this.Invalidate();
        }
        #endregion

        #region MessageHandlers
        /// <summary>
        /// Width is raised to Metrics.SliderMinWidth if smaller, and height always becomes
        /// Metrics.SliderHeight whatever the caller asks for.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (width < Metrics.SliderMinWidth)
            {
                width = Metrics.SliderMinWidth;
            }
            base.SetBoundsCore(x, y, width, Metrics.SliderHeight, specified);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // The pixel scale depends on Width, so the cached pill position is stale after any
            // resize.
            this.m_pillPos = this.CalcPixelPos(m_value);

            if (m_buttonR != null)
            {
                // The backward button sits one pixel left of two button widths from the edge,
                // overlapping the forward button by a pixel; this is why the reserved strip
                // elsewhere is 2 * SliderButtonWidth - 1.
                m_buttonR.Location = new Point(Width - m_buttonR.Width * 2 + 1, 0);
            }
            if (m_buttonF != null)
            {
                m_buttonF.Location = new Point(Width - m_buttonF.Width, 0);
            }

            this.Invalidate();
        }

        /// <summary>
        /// Values are kept in SI; this converts to the display string of the quantity's active unit
        /// for labels and the pill.
        /// </summary>
        internal string FormatStringX(double dIn)
        {
            return m_quantity.ActiveMeasuringUnit.ConvertFromSIToDisplayString(dIn);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            //	Actually draws the slider
            //	The slider will be divided into view parts
            //	If the inner limits are the same as the outer limits there should be one part about 20 pixles wide
            //		centered vertically
            //	Depending on the outer and inner limits note that there will be no pixles left unpainted
            //	If outer and inner limits are the same then the whole slider just looks like a button
            try
            {
                base.OnPaint(e);
                Graphics g = e.Graphics;


                // If the area to repaint starts inside the button strip, the buttons paint
                // themselves and nothing of the bar needs drawing.
                if (g.ClipBounds.X >= (this.Width - (m_bShowButtons ? Metrics.SliderButtonWidth * 2 - 1 : 0)))
                    return;

                Rectangle rect = new Rectangle(0, 0, this.Width - (m_bShowButtons ? Metrics.SliderButtonWidth * 2 - 1 : 0), Metrics.SliderHeight - 1);

                {
                    Brush Filler;
                    // Background gradient: system colours when disabled, one colour pair while the
                    // slider or a child such as the edit box holds focus, another otherwise.
                    if (this.Enabled == false)
                    {
                        Filler = new System.Drawing.Drawing2D.LinearGradientBrush(rect,
                        SystemColors.Control, SystemColors.ControlLightLight,
                        System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    }
                    else if (this.ContainsFocus)
                    {
                        Filler = new System.Drawing.Drawing2D.LinearGradientBrush(rect,
                        Color.FromArgb(238, 144, 238), Color.FromArgb(255, 176, 255),
                        System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    }
                    else
                    {
                        Filler = new System.Drawing.Drawing2D.LinearGradientBrush(rect,
                        Color.FromArgb(144, 238, 144), Color.FromArgb(176, 255, 176),
                        System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    }
                    g.FillRectangle(Filler, rect);
                    g.DrawRectangle(new Pen(SystemColors.ControlDarkDark), rect);
                }

                //	First draw the inner part (We need the left lim before drawing the text in the pill)
                //	Draw the text

                int nLimitPos;
                string sLimit;
                if (m_bShowLimits)
                {
                    // Regions outside the inner limits are shaded grey; the boundary line sits at
                    // the inner limit's pixel and the label is anchored to it.
                    nLimitPos = this.CalcPixelPos(m_innerMinLimit);

                    if (nLimitPos > 0)
                    {
                        rect = new Rectangle(0, 1, nLimitPos, Metrics.SliderHeight - 2);
                        {
                            Brush Filler = new System.Drawing.Drawing2D.LinearGradientBrush(rect,
                            SystemColors.ControlLightLight, SystemColors.Control,
                            System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                            g.FillRectangle(Filler, rect);
                        }
                        g.DrawLine(new Pen(SystemColors.ControlDark), nLimitPos, 1, nLimitPos, Metrics.SliderHeight - 2);
                        g.DrawLine(new Pen(SystemColors.ControlDarkDark), 0, 1, 0, Metrics.SliderHeight - 2);
                    }
                    sLimit = this.FormatStringX(m_innerMinLimit);
                    // The min label is drawn left-aligned in a 40-pixel box starting at the inner
                    // min pixel, even when that pixel is 0 and no shading was drawn.
                    rect = new Rectangle(nLimitPos, 0, 40, Metrics.SliderHeight - 1);
                    g.DrawString(sLimit, this.Font, new SolidBrush(SystemColors.ControlDarkDark),
                        rect, m_stringFormatMinLimit);


                    //	The right part
                    nLimitPos = this.CalcPixelPos(m_innerMaxLimit) + Metrics.SliderGripperWidth;

                    if (nLimitPos < this.Width - (m_bShowButtons ? Metrics.SliderButtonWidth * 2 : 0))
                    {
                        rect = new Rectangle(nLimitPos, 1,
                            this.Width - (m_bShowButtons ? Metrics.SliderButtonWidth * 2 - nLimitPos + 1 : 0),
                            Metrics.SliderHeight - 2);
                        {
                            Brush Filler = new System.Drawing.Drawing2D.LinearGradientBrush(rect,
                            SystemColors.ControlLightLight, SystemColors.Control,
                            System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                            g.FillRectangle(Filler, rect);
                        }
                        g.DrawLine(new Pen(SystemColors.ControlDark), nLimitPos, 1, nLimitPos, Metrics.SliderHeight - 2);

                        if (m_bShowButtons == false)
                            g.DrawLine(new Pen(SystemColors.ControlDarkDark), this.Width - 
                                (m_bShowButtons ? Metrics.SliderButtonWidth * 2 + 1 : 0), 1,
                                this.Width - (m_bShowButtons ? Metrics.SliderButtonWidth * 2 - 1 : 0), Metrics.SliderHeight - 2);
                    }
                    sLimit = this.FormatStringX(m_innerMaxLimit);
                    // The max label is right-aligned in a 40-pixel box that ends at the right
                    // boundary.
                    rect = new Rectangle(nLimitPos - 40, 0, 40, Metrics.SliderHeight - 1);
                    g.DrawString(sLimit, this.Font, new SolidBrush(SystemColors.ControlDarkDark),
                        rect, m_stringFormatMaxLimit);
                }


                //	Then the pill
                //	Draw the text
                if (m_bShowSliderValue == true)
                {
                    // Values at or below -10000 widen the pill by 5 pixels; this width is also
                    // what PointIsOnPill tests against.
                    m_ExtraButtonWidthRight = (this.Value > -10000) ? 0 : 5;

                    rect = new Rectangle(this.m_pillPos + 1, 1, Metrics.SliderGripperWidth - 1 + m_ExtraButtonWidthRight,
                        Metrics.SliderHeight - 2);
                    // The thumb is drawn through UxTheme, with the hover state from m_pillTracked
                    // and the focus state from Focused.
                    UxTheme.DrawScrollBarThumbButton(g, rect, false, m_pillTracked, this.Focused);
                    nLimitPos = m_pillPos;
                    string sValue = this.FormatStringX(this.Value);

                    rect.X = nLimitPos;
                    rect.Y = 0;
                    rect.Width = Metrics.SliderGripperWidth + m_ExtraButtonWidthRight;
                    rect.Height = Metrics.SliderHeight - 1;
                    g.DrawString(sValue, this.Font,
                        new SolidBrush(Color.FromArgb(SystemColors.ControlText.ToArgb())),
                        rect, m_stringFormatValue);
                }
                else
                {
                    // Without a value label the pill is drawn 15 pixels narrower, which also
                    // narrows its hit area.
                    m_ExtraButtonWidthRight = -15;
                    rect = new Rectangle(this.m_pillPos + 1, 1, Metrics.SliderGripperWidth - 1 + m_ExtraButtonWidthRight,
                        Metrics.SliderHeight - 2);
                    UxTheme.DrawScrollBarThumbButton(g, rect, false, m_pillTracked, this.Focused);
                }

            }
            catch (Exception ex)
            {
                // Any paint failure is logged through Logger.AddMessage instead of propagating out
                // of the paint handler.
                DRAVEVIO.Robotics.RobotStudio.Logger.AddMessage(ex.Message);
            }

        }

        void CalcDelta()
        {
            m_smallDelta = (m_outerMaxLimit - m_outerMinLimit) / 200;
            m_largeDelta = (m_outerMaxLimit - m_outerMinLimit) / 20;
        }

        /// <summary>
        /// Maps a value to the pill's left pixel across the usable width, that is the width minus
        /// the gripper and any button strip. Example: outer -100..100 with a usable width of 100
        /// gives 0 -&gt; 50 and 50 -&gt; 75. A zero outer span returns 0, and values below the
        /// outer min give negative pixels.
        /// </summary>
        int CalcPixelPos(double val)
        {
            double span = m_outerMaxLimit - m_outerMinLimit;
            if (DRAVEVIO.Robotics.Math.Globals.AlmostEquals(span, 0))
            {
                return 0;
            }
            double width = this.Width - Metrics.SliderGripperWidth -
                    (m_bShowButtons ? (Metrics.SliderButtonWidth * 2 - 1) : 0);
            double pos = (val - m_outerMinLimit) / span;
            pos *= width;
            // The cast truncates toward zero, so a pixel-to-value-to-pixel round trip can be off
            // by one.
            return ((int)pos);
        }

        /// <summary>
        /// Inverse of CalcPixelPos over the same usable width; the result is not clamped, and
        /// callers rely on the Value setter to clamp it.
        /// </summary>
        double CalcValue(int pixel)
        {
            double width = this.Width - Metrics.SliderGripperWidth -
                (m_bShowButtons ? (Metrics.SliderButtonWidth * 2 - 1) : 0);
            double val = m_outerMinLimit + ((double)pixel) / width * (m_outerMaxLimit - m_outerMinLimit);
            return val;
        }

        /// <summary>
        /// Strict bounds: a point exactly on the pill's left edge or on row 0 does not count as on
        /// the pill.
        /// </summary>
        bool PointIsOnPill(int x, int y)
        {
            Point pt = new Point(x - this.m_pillPos, y);
            bool bIsOn = (pt.X > 0 && pt.X < Metrics.SliderGripperWidth + m_ExtraButtonWidthRight &&
                pt.Y > 0 && pt.Y < Metrics.SliderHeight);
            return bIsOn;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (m_bEditMode)
            {
                return;
            }

            // While dragging, the grab offset keeps the grabbed point under the cursor; the value
            // is computed from the new left pixel and clamped by the setter, so the pill stops at
            // the inner limits.
            if (m_pillPressed)
            {
                double width = this.Width - Metrics.SliderGripperWidth
                                - (m_bShowButtons ? Metrics.SliderButtonWidth * 2 - 1 : 0);
                if (e.X - m_pillPressOffset != m_pillPos)
                {
                    double newPos = e.X - m_pillPressOffset;

                    this.Value = m_outerMinLimit + (m_outerMaxLimit - m_outerMinLimit) * (newPos / width);
                    // Returning here skips the hover update, so the hot state stays as it was
                    // while dragging.
                    return;
                }
            }

            if (PointIsOnPill(e.X, e.Y))
            {
                if (!m_pillTracked)
                {
                    m_pillTracked = true;
                    this.Invalidate();
                }
            }
            else
            {
                // Invalidates on every move off the pill, not only on a change of state.
                m_pillTracked = false;
                this.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (m_pillTracked)
            {
                m_pillTracked = false;
                this.Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (m_bEditMode)
            {
                return;
            }

            // Taking focus before anything else lets the arrow keys and edit keys work right after
            // a click.
            this.Focus();

            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                // BeginDrag fires for any left press that is not in edit mode, whether it lands on
                // the pill or on the bar.
                this.OnBeginDrag();
                if (PointIsOnPill(e.X, e.Y))        //	The mouse is over the pill
                {
                    m_pillPressed = true;
                    // The press offset is stored so that OnMouseMove can keep the pill aligned
                    // with the cursor.
                    m_pillPosWhenPressed = this.Value;
                    m_pillPressOffset = e.X - this.m_pillPos;
                    this.Invalidate();
                }
                else //Not on the pill; a button should have been pressed or the press was on the bar
                {
                    // let's fluter towards there
                    if (e.X > m_pillPos + Metrics.SliderGripperWidth / 2)
                    {
                        m_bForward = true;
                    }
                    else
                    {
                        m_bForward = false;
                    }

                    // A click within one delta jumps straight to the clicked value; a farther
                    // click takes one stride now and leaves the rest to the timer.
                    double newValue = CalcValue(e.X - Metrics.SliderGripperWidth / 2);
                    double delta = m_bFineTune ? m_fineTuneDelta * 10 : m_largeDelta;

                    // we are close enough
                    if (System.Math.Abs(newValue - this.Value) <= delta)
                    {
                        Value = newValue;
                    }
                    else
                    {
                        // if not increase flutter speed..
                        Value += (m_bForward ? delta : -delta);
                        m_Timer.Interval = 400;
                        m_Timer.Start();
                    }
                }
            }
        }

        internal void DisplayEditBox(string s)
        {
            if (!m_bAllowEdit)
            {
                return;
            }
            this.m_bEditMode = true;

            m_TextBox.Visible = true;

            // The text is built in display units, retrying with the second argument 1 and then 0
            // while it is longer than five characters, so it fits the narrow box over the pill.
            this.m_TextBox.Text = this.m_quantity.ActiveMeasuringUnit.ConvertFromSIToDisplayString(m_value, 2);

            //Just to be sure we trancate it both in case if configuration limit it to a 5 characters
            if (this.m_TextBox.Text.Length > 5)
                this.m_TextBox.Text = this.m_quantity.ActiveMeasuringUnit.ConvertFromSIToDisplayString(m_value, 1);
            if (this.m_TextBox.Text.Length > 5)
                this.m_TextBox.Text = this.m_quantity.ActiveMeasuringUnit.ConvertFromSIToDisplayString(m_value, 0);

            // The box is placed over the pill and is slightly narrower than the gripper, so it
            // appears to replace the pill's label.
            this.m_TextBox.Left = this.CalcPixelPos(m_value) + 3; //Is not perfect - spacing needs tweaking, depends on the font used
            this.m_TextBox.Width = Metrics.SliderGripperWidth - 4;
            this.m_TextBox.Top = (Metrics.SliderHeight - this.m_TextBox.Height) / 2;
            this.m_TextBox.Focus();

            // When opened by a typed character, that character replaces the formatted text and the
            // caret is placed after it, so typing continues a fresh entry.
            if (s != "")
            {
                this.m_TextBox.Text = s;
                this.m_TextBox.SelectionStart = 1;
            }
        }

        /// <summary>
        /// Commits the typed value when the box loses focus unless MyTextBox marked it cancelled; a
        /// cancelled edit just closes the box and keeps the old value.
        /// </summary>
        private void tb_LostFocus(object sender, EventArgs e)
        {
            if (!this.m_TextBox.m_bCancelled)
            {
                try
                {
                    NumberFormatInfo numberFormat = NumberFormatInfo.CurrentInfo;
                    string decimalSep = numberFormat.NumberDecimalSeparator;
                    // Both '.' and ',' become the current culture's separator before parsing, so
                    // "1.5" and "1,5" both parse as one and a half in any culture; a
                    // digit-grouping comma is read as a decimal point.
                    this.m_TextBox.Text = this.m_TextBox.Text.Replace(".", decimalSep);        //sometimes convert if user can't use the numeric key properly
                    this.m_TextBox.Text = this.m_TextBox.Text.Replace(",", decimalSep);

                    // The parsed number is taken in display units and converted back to SI; the
                    // Value setter then clamps it to the inner limits.
                    this.Value = this.m_quantity.ActiveMeasuringUnit.ConvertToSI(
                                    System.Convert.ToDouble(this.m_TextBox.Text));
                }
                catch
                {
                    // On a parse error the text is selected, the error provider is cleared and set
                    // again, and edit mode stays on so the user can correct the entry.
                    m_TextBox.Select(0, m_TextBox.Text.Length);
                    m_TextBox.m_errorProvider.SetError(m_TextBox, "");
                    m_TextBox.m_errorProvider.SetError(m_TextBox, "Invalid entry (use escape to leave original value)");
                    // Focus is changed later on an idle pass, because changing it from inside a
                    // LostFocus handler would re-enter focus handling.
                    Application.Idle += new EventHandler(Application_Idle_SetFocus);
                    return;
                }
            }

            this.m_bEditMode = false;
            this.m_TextBox.Visible = false;
        }

        /// <summary>
        /// Runs once on the next idle pass: it unsubscribes itself, moves focus to the slider and
        /// marks every child MyTextBox as cancelled.
        /// </summary>
        void Application_Idle_SetFocus(object sender, EventArgs e)
        {
            Application.Idle -= Application_Idle_SetFocus;

            this.Focus();

            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is MyTextBox)
                {
                    MyTextBox txtBox = (MyTextBox)ctrl;
                    txtBox.m_bCancelled = true;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // While editing, mouse releases are left to the text box and neither stop the drag nor
            // raise EndDrag.
            if (m_bEditMode)
                return;

            base.OnMouseUp(e);
            // Releasing the mouse always ends any click-stepping run.
            m_Timer.Stop();

            if (m_pillPressed == true)
            {
                m_pillPressed = false;
                this.Invalidate();
                // In rubber-band mode releasing the pill returns the value to 0, clamped to the
                // inner limits; bar clicks are not reset.
                if (m_bRubberBandMode == true)
                    this.Value = 0;
            }

            if (e.Button == MouseButtons.Left)
            {
                this.OnEndDrag();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Space, F2 and Return open the edit box with the current value.
            bool bEditRequest = (e.KeyCode == Keys.Space ||
                e.KeyCode == Keys.F2 ||
                e.KeyCode == Keys.Return ||
                e.KeyCode == Keys.Return);

            if (bEditRequest)
            {
                DisplayEditBox("");
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            char c = e.KeyChar;
            // Only characters in ValidChars.activateChars start an edit, and the character typed
            // becomes the first character of the entry.
            if (ValidChars.activateChars.IndexOf(c) == -1)
            {
                return;
            }
            DisplayEditBox(c.ToString());
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Stopping the timer on focus loss keeps stepping from running on after the mouse
            // button is released elsewhere.
            m_Timer.Stop();
            base.OnLostFocus(e);
            this.Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Coming back to the slider while still in edit mode puts the box back in place and
            // focuses it, so a failed entry is offered again.
            if (m_bEditMode)
            {
                DisplayEditBox("");
            }
            base.OnGotFocus(e);
            this.Invalidate();
        }


        /// <summary>
        /// Handles the two arrow key codes here, before normal key processing: 37 decreases and 39
        /// increases, and returning true consumes the message.
        /// </summary>
        public override bool PreProcessMessage(ref Message msg)
        {
            if (msg.Msg == 256)
            {
                if ((int)msg.WParam == 37)
                {
                    // BeginDrag is raised only when bit 0x40000000 of LParam is clear, so
                    // following messages with that bit set keep stepping without raising it again.
                    if (((int)msg.LParam & 0x40000000) == 0)
                    {
                        OnBeginDrag();
                    }
                    // Shift selects the large step. With fine tune on, the steps become
                    // fineTuneDelta and ten times it, for example 1 and 10 with the default delta.
                    double dDelta = ((ModifierKeys & Keys.Shift) ==
                        Keys.Shift) ? m_largeDelta : m_smallDelta;
                    if (m_bFineTune)
                    {
                        dDelta = ((ModifierKeys & Keys.Shift) ==
                            Keys.Shift) ? m_fineTuneDelta * 10 : m_fineTuneDelta;
                    }
                    this.Value -= dDelta;
                    return true;
                }
                else if ((int)msg.WParam == 39)
                {
                    if (((int)msg.LParam & 0x40000000) == 0)
                    {
                        OnBeginDrag();
                    }
                    double dDelta = ((ModifierKeys & Keys.Shift) ==
                        Keys.Shift) ? m_largeDelta : m_smallDelta;
                    if (m_bFineTune)
                    {
                        dDelta = ((ModifierKeys & Keys.Shift) ==
                            Keys.Shift) ? m_fineTuneDelta * 10 : m_fineTuneDelta;
                    }
                    this.Value += dDelta;
                    return true;
                }
            }
            else if (msg.Msg == 257)
            {
                // Message code 257 with either arrow code ends the interaction started above by
                // raising EndDrag.
                if (((int)msg.WParam == 37) || ((int)msg.WParam == 39))
                {
                    OnEndDrag();
                }
            }
            return base.PreProcessMessage(ref msg);
        }



        #endregion //Methods
    }
}
