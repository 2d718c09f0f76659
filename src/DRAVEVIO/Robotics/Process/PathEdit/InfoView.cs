using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    /// <summary>
    /// The label of a LineGraphView that shows one line's value at the selected index, after a
    /// swatch of the line's colour.
    /// </summary>
    public class InfoView : Control
    {
        const int kSwatchWidth = 8;

        private readonly Color _color;

        public InfoView(Color color)
        {
            _color = color;
            Size = new Size(70, 15);
            DoubleBuffered = true;
        }

        public string LabelString
        {
            get { return Text; }
            set
            {
                Text = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Brush brush = new SolidBrush(_color))
            {
                e.Graphics.FillRectangle(brush, 0, Height / 2 - 2, kSwatchWidth, 4);
            }
            e.Graphics.DrawString(Text, Font, Brushes.Black, kSwatchWidth + 2, 1);
        }
    }
}
