using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>013 Process.UIControls: tool windows in the host's UI environment.</summary>
    public class UIControlsTests : IDisposable
    {
        private class Panel : UserControl, IToolWindowCtrl
        {
            /// <summary>
            /// Records the callbacks in order, so tests can check both their count and their
            /// sequence.
            /// </summary>
            public readonly List<string> Calls = new List<string>();

            public void BeforeShowToolWindow(ToolWindow tw) { Calls.Add("show " + tw.Id); }

            public void AfterHideToolWindow(ToolWindow tw) { Calls.Add("hide " + tw.Id); }
        }

        /// <summary>No tool windows, and of the tabs only the host's own Home tab, as the host starts (activations take its Freehand group).</summary>
        private static void Reset()
        {
            ToolWindowManager.RemoveAll();
            UIEnvironment.RibbonTabs.Clear();
            // Start puts back the host's Home tab. It reuses the active graphic control when there
            // is one.
            HostEnvironment.Start(GraphicControl.ActiveGraphicControl ?? new GraphicControl());
        }

        /// <summary>Gives the host back its own Home tab (with the Freehand group), which the add-in's activation in other tests uses.</summary>
        public void Dispose()
        {
            Reset();
        }

        [Fact]
        public void ToolWindowManager_AddsFindsHidesAndRemovesAToolWindow()
        {
            Reset();
            UIEnvironment.RibbonTabs.Add(new RibbonTab("Machining", "Machining"));
            Panel panel = new Panel { Size = new System.Drawing.Size(300, 200) };

            ToolWindow tw = ToolWindowManager.Add("editor", "Editor", panel, DockStyle.Left, "Machining");
            Assert.Contains(tw, UIEnvironment.Windows);
            Assert.Same(panel, tw.Control);
            Assert.Equal("Editor", tw.Caption);
            Assert.Equal(panel.Size, tw.PreferredSize);
            Assert.True(tw.Visible);
            Assert.True(tw.GetTabVisibility("Machining"));
            Assert.False(tw.GetTabVisibility("Home"));
            // Add shows the window at once, so the callback runs exactly once before any Hide.
            Assert.Equal(new[] { "show editor" }, panel.Calls);

            Assert.Same(tw, ToolWindowManager.SearchToolWindow("editor"));
            // Adding an id that already exists returns the existing window, and the new Panel is
            // never attached.
            Assert.Same(tw, ToolWindowManager.Add("editor", "Editor", new Panel(), DockStyle.Left, "Machining"));
            Assert.Single(UIEnvironment.Windows.Where(w => w.Id == "editor"));

            ToolWindowManager.Hide("editor");
            Assert.False(tw.Visible);
            Assert.Equal("hide editor", panel.Calls.Last());
            ToolWindowManager.Show("editor", true);
            Assert.True(tw.Visible);

            ToolWindowManager.Remove("editor");
            Assert.Null(ToolWindowManager.SearchToolWindow("editor"));
            Assert.DoesNotContain(tw, UIEnvironment.Windows);
            // Removing a window also disposes the control it hosts.
            Assert.True(panel.IsDisposed);
        }

        [Fact]
        public void ToolWindowManager_LeavesWindowsItDidNotCreate()
        {
            Reset();
            ToolWindow foreign = new ToolWindow("output");
            UIEnvironment.Windows.Add(foreign);
            ToolWindow docked = ToolWindowManager.AddDocked("a", "A", new UserControl(), DockStyle.Right, "Machining", null);
            ToolWindow tabbed = ToolWindowManager.AddTabbed("b", "B", new UserControl(), "Machining", docked);

            // SearchToolWindow finds only windows the manager created, even though this one is in
            // UIEnvironment.Windows.
            Assert.Null(ToolWindowManager.SearchToolWindow("output"));
            ToolWindowManager.HideAll();
            Assert.False(docked.Visible);
            Assert.False(tabbed.Visible);
            Assert.True(foreign.Visible);

            ToolWindowManager.RemoveAll();
            Assert.Equal(new Window[] { foreign }, UIEnvironment.Windows.ToArray());
            // RemoveAll leaves windows it did not create, so the foreign window is taken out here;
            // otherwise it would remain for later tests.
            UIEnvironment.Windows.Remove(foreign);
        }
    }
}
