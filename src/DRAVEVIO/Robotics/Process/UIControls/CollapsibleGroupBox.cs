using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    /// <summary>
    /// A group box that folds down to its caption strip when the caption is clicked, and unfolds
    /// back to the height it had before.
    /// </summary>
    public class CollapsibleGroupBox : GroupBox
    {
        /// <summary>
        /// Raised after the box has folded or unfolded.
        /// </summary>
        public delegate void OnCollapseChanged(CollapsibleGroupBox sender, bool bCollapsed);

        public event OnCollapseChanged CollapseChanged;

        #region Fields
        private bool _collapsed = false;
        private int _collapseHeight = 22;
        private int _expandedHeight;
        #endregion

        #region Properties
        /// <summary>
        /// Folding keeps the current height, so unfolding gives it back.
        /// </summary>
        public bool Collapsed
        {
            get { return _collapsed; }
            set
            {
                if (_collapsed == value)
                {
                    return;
                }
                if (value)
                {
                    _expandedHeight = Height;
                }
                _collapsed = value;
                Height = _collapsed ? _collapseHeight : _expandedHeight;
                Invalidate();
                if (CollapseChanged != null)
                {
                    CollapseChanged(this, _collapsed);
                }
            }
        }

        /// <summary>
        /// The height of the folded box, the caption strip.
        /// </summary>
        public int CollapseHeight
        {
            get { return _collapseHeight; }
            set
            {
                _collapseHeight = value;
                if (_collapsed)
                {
                    Height = _collapseHeight;
                }
            }
        }
        #endregion

        #region Methods
        public CollapsibleGroupBox()
        {
            _expandedHeight = Height;
        }

        /// <summary>
        /// A click on the caption strip folds or unfolds the box.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && e.Y < Font.Height + 4)
            {
                Collapsed = !Collapsed;
            }
        }

        /// <summary>
        /// Draws a fold mark at the right end of the caption strip: "-" when unfolded, "+" when
        /// folded.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string mark = _collapsed ? "+" : "-";
            TextRenderer.DrawText(e.Graphics, mark, Font, new Point(Width - TextRenderer.MeasureText(mark, Font).Width - 4, 0), ForeColor);
        }
        #endregion
    }
}
