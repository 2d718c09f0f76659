// Stand-in for the host's UI environment (DRAVEVIO.Robotics.RobotStudio.Environment): tool windows
// that show their control in the stand-in main window, and the list of ribbon tabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public class Window : IDisposable
    {
        private bool _visible = true;

        public string Id { get; private set; }
        public string Caption { get; set; }
        public object Tag { get; set; }

        public Window(string id) { Id = id; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    VisibleChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler VisibleChanged;

        public virtual void Dispose()
        {
        }

        /// <summary>The help topic of the window; the host's own tools are found by it.</summary>
        public string HelpId { get; set; }

        public Control Control { get; set; }
    }

    public class ToolWindow : Window
    {
        private readonly Dictionary<string, bool> _tabVisibility = new Dictionary<string, bool>();

        public Size PreferredSize { get; set; }
        public bool ActiveTab { get; set; }

        public ToolWindow(string id) : base(id) { }

        public void SetTabVisibility(string ribbonTabId, bool visible)
        {
            _tabVisibility[ribbonTabId] = visible;
        }

        /// <summary>Whether the window shows while the ribbon tab is active; true for a tab never set.</summary>
        public bool GetTabVisibility(string ribbonTabId)
        {
            bool visible;
            return !_tabVisibility.TryGetValue(ribbonTabId, out visible) || visible;
        }

        public override void Dispose()
        {
            if (Control != null)
            {
                Control.Dispose();
            }
            base.Dispose();
        }

        /// <summary>Places the window on that side of the reference window; the stand-in main window keeps one list.</summary>
        public void Dock(DockStyle dockStyle, ToolWindow referenceWindow)
        {
        }

        /// <summary>Closes the window: it leaves the main window.</summary>
        public void Close()
        {
            Visible = false;
            UIEnvironment.Windows.Remove(this);
        }
    }

    /// <summary>A document window of the main frame, such as the station's 3D view.</summary>
    public class DocumentWindow : Window
    {
        public DocumentWindow(string id) : base(id) { }
    }

    /// <summary>The windows of the main frame, in the order they were added.</summary>
    public class WindowCollection : IEnumerable<Window>
    {
        private readonly List<Window> _windows = new List<Window>();

        public int Count { get { return _windows.Count; } }

        public Window this[int index] { get { return _windows[index]; } }

        public event EventHandler Changed;

        public void Add(Window window)
        {
            _windows.Add(window);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void AddDockedOrTabbed(ToolWindow window, DockStyle dockStyle) { Add(window); }

        public void AddDocked(ToolWindow window, DockStyle dockStyle, ToolWindow refWindow) { Add(window); }

        public void AddTabbed(ToolWindow window, ToolWindow refWindow) { Add(window); }

        public bool Remove(Window window)
        {
            bool removed = _windows.Remove(window);
            if (removed)
            {
                Changed?.Invoke(this, EventArgs.Empty);
            }
            return removed;
        }

        public IEnumerator<Window> GetEnumerator() { return _windows.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public static partial class UIEnvironment
    {
        private static readonly WindowCollection _windows = new WindowCollection();
        private static readonly RibbonTabCollection _ribbonTabs = new RibbonTabCollection();

        public static WindowCollection Windows { get { return _windows; } }

        public static RibbonTabCollection RibbonTabs { get { return _ribbonTabs; } }

        private static RibbonTab _activeRibbonTab;

        /// <summary>The ribbon tab the user has open; choosing another raises ActiveRibbonTabChanged.</summary>
        public static RibbonTab ActiveRibbonTab
        {
            get { return _activeRibbonTab; }
            set
            {
                if (_activeRibbonTab != value)
                {
                    _activeRibbonTab = value;
                    ActiveRibbonTabChanged?.Invoke(null, EventArgs.Empty);
                }
            }
        }

        public static event EventHandler ActiveRibbonTabChanged;
    }
}
