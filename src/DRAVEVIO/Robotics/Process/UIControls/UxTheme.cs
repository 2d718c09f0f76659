/*
 * Decides once, in the static constructor, whether visual styles are used, and opens theme handles
 * for buttons, edits and scroll bars. The drawing method then paints a horizontal scroll-bar thumb
 * through the scroll-bar handle when styles are on, or a plain button when they are off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    public class UxTheme
    {
        private static bool m_useThemes;
        private static IntPtr m_hThemeButton;
        private static IntPtr m_hThemeEdit;
        private static IntPtr m_hThemeScrollBar;
        static UxTheme ()
        {
            // On Windows versions below 5.1 the constructor returns here, so every handle stays
            // zero and themes stay off.
            Version vis = new Version (5, 1);
            if (Environment.OSVersion.Version < vis)
            {
                m_useThemes = false;
                return;
            }

            if (Win32.IsAppThemed () != 0)
            {
                m_hThemeButton = Win32.OpenThemeData (IntPtr.Zero, "BUTTON");
            }

            // A zero button handle, whether the app is not themed or opening failed, leaves themes
            // off, so the edit and scroll-bar handles are opened only after the button theme
            // opened.
            if (m_hThemeButton.ToInt32 () != 0)
            {
                m_useThemes = true;
            }

            if (m_useThemes)
            {
                m_hThemeEdit = Win32.OpenThemeData (IntPtr.Zero, "EDIT");
                m_hThemeScrollBar = Win32.OpenThemeData (IntPtr.Zero, "SCROLLBAR");
            }
        }

        public static bool UseThemes
        {
            get
            {
                return m_useThemes;
            }
        }

        public static void DrawScrollBarThumbButton (Graphics g, Rectangle rect, bool showGripper, bool bHot, bool bPressed)
        {
            if (UseThemes)
            {
                // The device context must be handed back with ReleaseHdc before the Graphics is
                // used again.
                IntPtr hDC = g.GetHdc ();
                Win32.RECT r = new Win32.RECT (rect);

                // first, draw button background
                int nRequest = bHot ? 2 : 1;
                // Pressed overrides hot: neither flag gives 1, hot alone gives 2, and pressed
                // gives 3 whether hot or not.
                if (bPressed)
                {
                    nRequest = 3;
                }

                Win32.DrawThemeBackground (m_hThemeScrollBar, hDC, Win32.SBP_THUMBBTNHORZ, nRequest, ref r, ref r);

                if (showGripper)
                {
                    // The gripper is drawn over the thumb in the same rectangle and state.
                    Win32.DrawThemeBackground (m_hThemeScrollBar, hDC, Win32.SBP_GRIPPERHORZ, nRequest, ref r, ref r);
                }

                g.ReleaseHdc (hDC);
            }
            else
            {
                // Without themes, the hot, pressed and gripper arguments have no effect.
                ControlPaint.DrawButton (g, rect, ButtonState.Normal);
            }
        }
    }
}
