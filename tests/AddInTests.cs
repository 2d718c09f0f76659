using System.Linq;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>The add-in's start as the host runs it, and its activation and deactivation behind the licence check.</summary>
    public class AddInTests
    {
        private const string TabId = "ADDIN_MACHINING_PLUS_ID";

        /// <summary>The test station, with its tool and work object active as a station's task has them.</summary>
        private static TestStation Open()
        {
            TestStation s = TestStation.Open();
            s.Task.ActiveTool = s.Tool;
            s.Task.ActiveWorkObject = s.WorkObject;
            return s;
        }

        [Fact]
        public void Start_LicenceRefusesActivationAndTheStationStaysAsItWas()
        {
            TestStation s = TestStation.Open();
            AddIn.StartHost();
            int tabs = UIEnvironment.RibbonTabs.Count, windows = UIEnvironment.Windows.Count, attributes = s.Task.Attributes.Count;
            MainClass addIn = new MainClass();
            addIn.OnLoad();
            Assert.Contains(Logger.Messages, m => m.Text == "New Machining PowerPac Loading..." && m.Category == "License");
            string reason;
            Assert.True(addIn.CanActivate(out reason));

            Assert.False(addIn.OnActivate());

            Assert.Contains(Logger.Messages, m => m.Text == "Not Found license: Machining_PowerPac" && m.Category == "License");
            Assert.Equal(tabs, UIEnvironment.RibbonTabs.Count);
            Assert.Null(UIEnvironment.RibbonTabs[TabId]);
            Assert.Equal(windows, UIEnvironment.Windows.Count);
            Assert.Equal(attributes, s.Task.Attributes.Count);
        }

        [Fact]
        public void CanActivate_NeedsAStationWithAController()
        {
            MainClass addIn = new MainClass();
            string reason;
            Project.ActiveProject = new Project("Not a station");
            Assert.False(addIn.CanActivate(out reason));
            Assert.Equal("Requires a station!", reason);
            Project.ActiveProject = new Station("Empty");
            Assert.False(addIn.CanActivate(out reason));
            Assert.Equal("Controller is not ready!", reason);
        }

        [Fact]
        public void Activation_ShowsTheMachiningTabAndTheOperationTree()
        {
            Open();
            MainClass addIn = AddIn.Activate();
            try
            {
                RibbonTab tab = UIEnvironment.RibbonTabs[TabId];
                Assert.Same(tab, UIEnvironment.ActiveRibbonTab);
                Assert.Equal(0, UIEnvironment.RibbonTabs.IndexOf(tab));
                Assert.Equal(new[] { "RibGroupCAMObject", "RibGroupPathTool", "RibGroupSupport", "RibGroupHelp", "Freehand", "RibGroupPathPreview" },
                    tab.Groups.Select(g => g.Id).ToArray());
                CommandBarGalleryPopup geometry = tab.Groups["RibGroupCAMObject"].Controls.OfType<CommandBarGalleryPopup>().First();
                Assert.Equal(new[] { "BtnCADModel", "BtnCreateWobj", "BtnCreateGeom", "BtnCheckHealGeom" }, geometry.GalleryControls.Select(c => c.Id).ToArray());
                Assert.Equal(new[] { "BtnPreferences", "PopHelp" }, tab.Groups["RibGroupHelp"].Controls.Select(c => c.Id).ToArray());

                ToolWindow tree = ToolWindowManager.SearchToolWindow(TabId);
                Assert.True(tree.Visible);
                Assert.Same(ONT.Instance, tree.Control);
                Assert.True(tree.GetTabVisibility(TabId));
                Assert.False(tree.GetTabVisibility("Home"));
                CAMTreeView[] views = { ONT.Instance.GeometryView, ONT.Instance.ToolView, ONT.Instance.ProgramView };
                Assert.Equal(3, views.Distinct().Count());
                Assert.All(views, v => Assert.Same(ONT.Instance, v.Parent.Parent.Parent));
            }
            finally
            {
                AddIn.Deactivate(addIn);
            }
        }

        [Fact]
        public void Deactivation_RemovesTheTabAndTheTree()
        {
            Open();
            MainClass addIn = AddIn.Activate();
            AddIn.Deactivate(addIn);
            Assert.Null(UIEnvironment.RibbonTabs[TabId]);
            Assert.Null(ToolWindowManager.SearchToolWindow(TabId));

            AddIn.Activate(addIn);
            Assert.Single(UIEnvironment.RibbonTabs, t => t.Id == TabId);
            AddIn.Deactivate(addIn);
        }

        [Fact]
        public void SavedStation_OpensWithItsMachiningModel()
        {
            Open();
            MainClass addIn = AddIn.Activate();
            CAMProgramGroup program = new CAMProgramGroup((CAMGroup)CAMSetup.Instance.ProgramRoot, "Program_1");
            ONT.Instance.UpdateTree();
            Project.ActiveProject.Save();
            AddIn.Deactivate(addIn);

            CAMProgramGroup other = new CAMProgramGroup((CAMGroup)CAMSetup.Instance.ProgramRoot, "Unsaved");
            MainClass reopened = AddIn.Activate();
            try
            {
                Assert.Equal(new[] { "Program_1" }, CAMSetup.Instance.ProgramRoot.Children.OfType<CAMProgramGroup>().Select(c => c.Name).ToArray());
                Assert.Equal(new[] { Process.App.Resources.UncategorizedItems, "Program_1" }, ONT.Instance.ProgramView.Model.Nodes.Select(n => n.Text).ToArray());
                Assert.NotSame(program, CAMSetup.Instance.ProgramRoot.Children[1]);
            }
            finally
            {
                AddIn.Deactivate(reopened);
            }
        }
    }
}
