/*
 * Wraps the host's Set Position tool window, which it finds by HelpId instead of owning a form.
 * Show runs the ribbon command with that id, then finds the window, makes it visible and keeps a
 * single VisibleChanged subscription. The next visibility change invokes OnClose and detaches the
 * handler. Position, Orientation and ReferenceCoordSys read the current entries from child
 * controls found inside the window. Caption, Visible and Dock pass through to the window and do
 * nothing until it has been found.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Math;
using System;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    // RobotStudio SetPosition window wrapper
    public class SetPositionToolWrapper
    {
        /// <summary>
        /// Serves both as the command bar button id that Show executes and as the HelpId used to
        /// recognise the window.
        /// </summary>
        public const string kCommandBarButtonIdSetPosition = "ToolSetPosition";

        /// <summary>
        /// Cached window, re-found by OnRibbonActivate, Show and Close; it stays null until a match
        /// exists.
        /// </summary>
        private ToolWindow _window = null;

        public Action OnApply { get; set; }
        public Action OnClose { get; set; }
        public SetPositionToolWrapper()
        {
        }

        public string Caption
        {
            get
            {
                if (_window == null)
                    return null;
                return _window.Caption;
            }
            set
            {
                if (_window != null)
                    (_window as Window).Caption = value;
            }
        }

        // Position
        public Vector3 Position
        {
            get
            {
                // Needs _window to be set and its control tree to contain a PositionControl; the
                // lookup uses the control's full type name.
                PositionControl posControl = PathEdit.FindControl(_window.Control, "DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl") as PositionControl;
                return posControl.Value;
            }
        }

        // Orientation
        public Vector3 Orientation
        {
            get
            {
                OrientationControl oriControl = PathEdit.FindControl(_window.Control, "DRAVEVIO.Robotics.RobotStudio.Stations.Forms.OrientationControl") as OrientationControl;
                return oriControl.Value;
            }
        }

        // Reference coordinate system
        public RefCoordSys ReferenceCoordSys
        {
            get
            {
                ReferenceComboBox refControl = PathEdit.FindControl(_window.Control, "DRAVEVIO.Robotics.RobotStudio.Stations.Forms.ReferenceComboBox") as ReferenceComboBox;
                return refControl.RefCoordSys;
            }
        }

        // on ribbon "Set Position" button clicked
        public void OnRibbonActivate()
        {
            // Only refreshes the cached window; it does not change visibility.
            _window = FindSetPositionWindow();
        }

        public void OnRibbonDeActivate()
        {
            // Hides the window but keeps the reference, so Visible and Caption keep working.
            if (_window != null)
            {
                (_window as Window).Visible = false;
            }
        }

        // show or hide Set Position window
        public void Show()
        {
            // The window is searched for only after the command has run; if it still cannot be
            // found, Show returns without effect.
            CommandBarButton.FromID(kCommandBarButtonIdSetPosition).Execute();
            _window = FindSetPositionWindow();
            if (_window == null)
                return;

            if (!_window.Visible)
            {
                _window.Visible = true;
            }
            // Removing before adding keeps exactly one subscription when Show is called
            // repeatedly, because delegates with the same target and method compare equal.
            _window.VisibleChanged -= new EventHandler(_window_VisibleChanged);
            _window.VisibleChanged += new EventHandler(_window_VisibleChanged);
        }

        public void Close()
        {
            _window = FindSetPositionWindow();
            if (_window == null)
                return;

            if ( _window.Visible)
            {
                _window.Visible = false;
            }
            // The handler is detached after the window is hidden.
            _window.VisibleChanged -= new EventHandler(_window_VisibleChanged);
        }

        private void _window_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on any visibility change, not only on closing, and detaches itself, so OnClose
            // fires at most once per Show.
            ToolWindow win = sender as ToolWindow;
            Logger.AddMessage("Set Position Visible: " + win.Visible.ToString());
            if (OnClose != null)
            {
                OnClose.Invoke();
            }
            win.VisibleChanged -= new EventHandler(_window_VisibleChanged);
        }

        // whether SetPosition window visible
        public bool Visible
        {
            get
            {
                if (_window == null)
                    return false;
                return _window.Visible;
            }
            set
            {
                if (_window != null)
                {
                    (_window as Window).Visible = value;
                }
            }
        }

        // dock the tool window relative to a reference window
        public void Dock(DockStyle style, ToolWindow referenceWindow)
        {
            if (_window != null)
            {
                _window.Dock(style, referenceWindow);
            }
        }

        // get SetPosition window main component
        public ToolWindow FindSetPositionWindow()
        {
            ToolWindow window = null;
            // The first ToolWindow with the matching HelpId wins.
            foreach (Window win in UIEnvironment.Windows)
            {
                if (win is ToolWindow && (win as Window).HelpId == kCommandBarButtonIdSetPosition)
                {
                    window = win as ToolWindow;
                    break;
                }
            }
            return window;
        }
    }
}
