using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    using Math = System.Math;

    /// <summary>
    /// RAActivityIndicator
    /// </summary>
    public class RAActivityIndicator : Control
    {
        #region Fields (10)

        /// <summary>
        /// The timer advances the frame; its interval is set once from _speed in the constructor,
        /// so changing _speed later has no effect.
        /// </summary>
        private Timer _timer;
        private bool _isLoading;
        private int _progressValue;

        //Default values
        private int _lineNumber = 12;
        private int _lineWidth = 3;
        private int _innerRadius = 5;
        private int _outterRadius = 10;
        private Color _color = Color.DimGray;

        /// <summary>
        /// One color per spoke, rebuilt whenever the loading state changes; OnPaint indexes it up
        /// to _lineNumber, so it must stay as long as _lineNumber.
        /// </summary>
        private Color[] _colors;
        private int _speed = 100;
        private System.ComponentModel.IContainer components;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default constructor
        /// </summary>
        public RAActivityIndicator()
        {
            InitializeComponent();
            this.Width = 24;
            this.Height = 24;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            _timer = new Timer();
            _timer.Tick += new EventHandler(_timerTick);
            _timer.Interval = _speed;
            // With _isLoading still false, every spoke starts in the solid base color.
            _colors = GetColors(_color, _lineNumber, _isLoading);
        }

        #endregion Constructors

        #region Methods (6)

        private void _timerTick(object sender, EventArgs e)
        {
            _progressValue++;

            // The wrap is fixed at 11, which matches the default of 12 spokes; a different
            // _lineNumber would make the rotation skip or repeat positions.
            if (_progressValue > 11)
            {
                _progressValue = 0;
            }

            Invalidate();  // Force the control to repaint itself
        }


        protected override void OnPaint(PaintEventArgs pe)
        {
            // Integer division: a 25-pixel-wide control puts the center at 12, not 12.5.
            PointF Center = new PointF(Width / 2, Height / 2);

            if (_lineNumber > 0)
            {
                pe.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                // With 12 spokes each step is 30 degrees, and the whole pattern turns one step per
                // tick.
                Double StepValue = 360 / (double)_lineNumber;
                Double EndAngle = _progressValue * StepValue;
                for (int i = 0; i < _lineNumber; i++)
                {
                    // Spoke i keeps color i while the start angle moves, so the faded-to-solid
                    // gradient appears to rotate.
                    DrawLine(pe.Graphics, GetEndPoint(Center, _innerRadius, EndAngle), GetEndPoint(Center, _outterRadius, EndAngle), _colors[i]);
                    EndAngle += StepValue;
                }
            }

            base.OnPaint(pe);
        }

        /// <summary>
        /// Call Start whenever you want to display the control.
        /// </summary>
        public void Start()
        {
            // Repeated calls while running are ignored, so the timer is started only once.
            if (_isLoading == false)
            {
                this.Visible = true;
                _isLoading = true;
                _colors = GetColors(_color, _lineNumber, _isLoading);
                _timer.Start();
            }
        }

        /// <summary>
        /// Call Stop whenever you want to hide the control.
        /// </summary>
        public void Stop()
        {
            _timer.Stop();
            this.Visible = false;
            _isLoading = false;
            // Restoring the solid palette means a later Start rebuilds the faded palette from
            // scratch.
            _colors = GetColors(_color, _lineNumber, _isLoading);
            Invalidate();
        }

        /// <summary>
        /// Get whether timer is on or off.
        /// </summary>
        public bool Active
        {
            get
            {
                return _timer.Enabled;
            }
        }

        /// <summary>
        /// Get the collection of Colors
        /// </summary>
        /// <param name="color"></param>
        /// <param name="lineNumber"></param>
        /// <param name="isLoading"></param>
        /// <returns></returns>
        private Color[] GetColors(Color color, int lineNumber, bool isLoading)
        {
            Color[] colors = new Color[lineNumber];
            // Integer division: with 12 lines alpha is 21, so the last spoke reaches 231 rather
            // than 255; lineNumber must be above zero or this divides by zero.
            int alpha = 255 / lineNumber;

            if (isLoading == true)
            {
                for (int i = 0; i < lineNumber; i++)
                {
                    // Spoke 0 is fully transparent and each following spoke is more opaque.
                    colors[i] = Color.FromArgb(i * alpha, color);
                }
            }
            else
            {
                for (int i = 0; i < lineNumber; i++)
                {
                    colors[i] = color;
                }
            }
            return colors;
        }

        /// <summary>
        /// Draw a line from point P1 to point P2 using specific color.
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="p1">Begin point</param>
        /// <param name="p2">End point</param>
        /// <param name="color">Color</param>
        private void DrawLine(Graphics g, PointF p1, PointF p2, Color color)
        {
            using (Pen pen = new Pen(new SolidBrush(color), _lineWidth))
            {
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
                g.DrawLine(pen, p1, p2);
            }
        }


        private PointF GetEndPoint(PointF center, int r, double angle)
        {
            // Angles are in degrees, and 0 points right; since screen Y grows downward, increasing
            // angles turn clockwise.
            double radian = Math.PI * angle / 180;
            return new PointF((center.X + r * (float)(Math.Cos(radian))),
                (center.Y + r * (float)(Math.Sin(radian))));
        }

        #endregion Methods

        #region Component Designer generated code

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
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion
    }
}
