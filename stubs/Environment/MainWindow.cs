// Stand-in for the host's main window and its own commands: the ribbon (a tab strip of the ribbon
// tabs with their groups' buttons, popups and combo boxes), the 3D view in the middle (a
// GraphicControl, the active view; nothing is drawn), the visible tool windows on the left and right,
// and the output log at the bottom. HostEnvironment makes the host's own Home tab (with the Freehand
// group that add-ins may show on their tab) and commands (Save; Import Geometry, raised and nothing
// more), which the window also has.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public static class HostEnvironment
    {
        public const string HomeTabId = "Home";

        /// <summary>
        /// The host's Home tab with its Freehand group (its first control chooses the freehand mode
        /// of the active view), and the host's Save command, once per process; the 3D view given
        /// becomes the active one.
        /// </summary>
        public static void Start(GraphicControl view)
        {
            GraphicControl.ActiveGraphicControl = view;
            if (UIEnvironment.RibbonTabs[HomeTabId] == null)
            {
                RibbonTab home = new RibbonTab(HomeTabId, "Home");
                RibbonGroup freehand = new RibbonGroup("Freehand", "Freehand");
                CommandBarComboBox mode = new CommandBarComboBox("FreehandMode") { Caption = "Freehand" };
                FreehandMode[] modes = { FreehandMode.Move, FreehandMode.Rotate, FreehandMode.Position };
                foreach (string name in new[] { "Move", "Rotate", "Position" })
                {
                    mode.Items.Add(new CommandBarComboBoxItem(name));
                }
                mode.SelectionChanged += (sender, e) =>
                {
                    if (GraphicControl.ActiveGraphicControl != null && mode.SelectedIndex >= 0)
                    {
                        GraphicControl.ActiveGraphicControl.Picker.FreehandMode = modes[mode.SelectedIndex];
                    }
                };
                freehand.Controls.Add(mode);
                home.Groups.Add(freehand);
                UIEnvironment.RibbonTabs.Add(home);
            }
            if (CommandBarButton.FromID("FileSave") == null)
            {
                new CommandBarButton("FileSave", "Save").ExecuteCommand += (sender, e) =>
                {
                    if (Project.ActiveProject != null) Project.ActiveProject.Save();
                };
            }
            if (CommandBarButton.FromID("FileImportGeometry") == null)
            {
                // The host's Import Geometry opens its file dialog and CAD readers, which are not rebuilt.
                new CommandBarButton("FileImportGeometry", "Import Geometry");
            }
            if (UIEnvironment.ActiveRibbonTab == null)
            {
                UIEnvironment.ActiveRibbonTab = UIEnvironment.RibbonTabs[HomeTabId];
            }
        }
    }

    public class MainWindow : Form
    {
        private readonly TabControl _ribbon = new TabControl { Dock = DockStyle.Top, Height = 120 };
        private readonly TabControl _left = new TabControl { Dock = DockStyle.Left, Width = 280 };
        private readonly TabControl _right = new TabControl { Dock = DockStyle.Right, Width = 300 };
        private readonly GraphicControl _view = new GraphicControl { Dock = DockStyle.Fill, BackColor = Color.White };
        private readonly ListBox _log = new ListBox { Dock = DockStyle.Bottom, Height = 120 };
        private readonly Timer _refresh = new Timer { Interval = 300 };
        private string _shown;

        public MainWindow()
        {
            Text = Project.ActiveProject == null ? "Station" : Project.ActiveProject.Name;
            Size = new Size(1200, 800);
            Controls.AddRange(new Control[] { _view, _left, _right, _log, _ribbon });
            HostEnvironment.Start(_view);
            foreach (LogMessage message in Logger.Messages.ToArray())
            {
                _log.Items.Add(message.ToString());
            }
            Logger.MessageAdded += OnMessage;
            _ribbon.SelectedIndexChanged += OnRibbonTabSelected;
            _refresh.Tick += (sender, e) => ShowState();
            _refresh.Start();
            ShowState();
        }

        private void OnMessage(object sender, LogMessage message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => OnMessage(sender, message)));
                return;
            }
            _log.Items.Add(message.ToString());
            _log.TopIndex = _log.Items.Count - 1;
        }

        private void OnRibbonTabSelected(object sender, EventArgs e)
        {
            if (_ribbon.SelectedTab != null) UIEnvironment.ActiveRibbonTab = (RibbonTab)_ribbon.SelectedTab.Tag;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _refresh.Stop();
            Logger.MessageAdded -= OnMessage;
            base.OnFormClosed(e);
        }

        /// <summary>Shows the ribbon tabs and the visible tool windows again when they have changed.</summary>
        private void ShowState()
        {
            List<Window> windows = UIEnvironment.Windows.Where(w => w.Visible && w.Control != null).ToList();
            string state = string.Join("|", UIEnvironment.RibbonTabs.Select(t => t.Id + t.Groups.Sum(g => g.Controls.Count)))
                + "#" + (UIEnvironment.ActiveRibbonTab == null ? "" : UIEnvironment.ActiveRibbonTab.Id)
                + "#" + string.Join("|", windows.Select(w => w.Id));
            if (state == _shown)
            {
                return;
            }
            _shown = state;
            // Filling the tab strip again selects its first page, which is not the user's choice.
            _ribbon.SelectedIndexChanged -= OnRibbonTabSelected;
            _ribbon.TabPages.Clear();
            foreach (RibbonTab tab in UIEnvironment.RibbonTabs)
            {
                _ribbon.TabPages.Add(RibbonPage(tab));
            }
            _ribbon.SelectedIndex = UIEnvironment.RibbonTabs.IndexOf(UIEnvironment.ActiveRibbonTab);
            _ribbon.SelectedIndexChanged += OnRibbonTabSelected;
            _left.TabPages.Clear();
            _right.TabPages.Clear();
            string active = UIEnvironment.ActiveRibbonTab == null ? null : UIEnvironment.ActiveRibbonTab.Id;
            foreach (Window window in windows)
            {
                ToolWindow tool = window as ToolWindow;
                if (tool != null && active != null && !tool.GetTabVisibility(active))
                {
                    continue;
                }
                TabPage page = new TabPage(window.Caption);
                window.Control.Dock = DockStyle.Fill;
                page.Controls.Add(window.Control);
                // The host docks the add-in's tree on the left; the other windows go to the right.
                (_left.TabPages.Count == 0 && tool != null && tool.Id == active ? _left : _right).TabPages.Add(page);
            }
        }

        private static TabPage RibbonPage(RibbonTab tab)
        {
            TabPage page = new TabPage(tab.Caption) { Tag = tab };
            FlowLayoutPanel groups = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            foreach (RibbonGroup group in tab.Groups)
            {
                GroupBox box = new GroupBox { Text = group.Caption, Height = 80 };
                FlowLayoutPanel controls = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
                foreach (CommandBarControl control in group.Controls)
                {
                    controls.Controls.Add(RibbonControl(control));
                }
                // The box is as wide as its controls, so that each of them shows.
                box.Width = controls.PreferredSize.Width + box.Padding.Horizontal;
                box.Controls.Add(controls);
                groups.Controls.Add(box);
            }
            page.Controls.Add(groups);
            return page;
        }

        /// <summary>A button executes its command; a popup opens its gallery; a combo box chooses its item.</summary>
        private static Control RibbonControl(CommandBarControl control)
        {
            CommandBarComboBox combo = control as CommandBarComboBox;
            if (combo != null)
            {
                ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = System.Math.Max(combo.Width, 80) };
                box.Items.AddRange(combo.Items.Select(i => (object)i.Text).ToArray());
                box.SelectedIndex = combo.SelectedIndex;
                box.SelectedIndexChanged += (sender, e) => combo.SelectedIndex = box.SelectedIndex;
                return box;
            }
            Button button = new Button { Text = control.Caption, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Image = control.Image, TextImageRelation = TextImageRelation.ImageAboveText };
            CommandBarButton command = control as CommandBarButton;
            CommandBarGalleryPopup popup = control as CommandBarGalleryPopup;
            if (command != null)
            {
                button.Enabled = command.IsEnabled;
                button.Click += (sender, e) => command.Execute();
            }
            else if (popup != null)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                foreach (CommandBarButton item in popup.GalleryControls.OfType<CommandBarButton>())
                {
                    menu.Items.Add(item.Caption, item.Image, (sender, e) => item.Execute()).Enabled = item.IsEnabled;
                }
                button.Click += (sender, e) => menu.Show(button, new Point(0, button.Height));
            }
            return button;
        }
    }
}
