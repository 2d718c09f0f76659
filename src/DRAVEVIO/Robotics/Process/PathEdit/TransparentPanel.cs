/*
 * A Panel that lets content underneath show through and paints itself in BackColor at opacity
 * Alpha. WS_EX_TRANSPARENT, the Opaque style and an empty OnPaintBackground stop the background
 * from being erased, so the alpha fill in OnPaint is the only drawing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public class TransparentPanel : Panel
    {
        /// <summary>
        /// Passed to Color.FromArgb, which throws outside 0 to 255; the default of 0 draws nothing
        /// visible.
        /// </summary>
        public int Alpha { get; set; }

        public TransparentPanel()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x00000020; // WS_EX_TRANSPARENT
                return cp;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs paintg)
        {
            // Don't paint background
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Outlines, then fills, the whole control area with the same translucent colour.
            g.DrawRectangle(new Pen(Color.FromArgb(Alpha, BackColor)), new Rectangle(0, 0, Size.Width, Size.Height));
            g.FillRectangle(new SolidBrush(Color.FromArgb(Alpha, BackColor)), 0, 0, Size.Width, Size.Height);
        }
    }
}
