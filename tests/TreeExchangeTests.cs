using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aga.Controls.Tree;
using DRAVEVIO.Robotics.AutoTest;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;
using Assert = Xunit.Assert;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>
    /// The operation tree's exchange jobs: export geometry to modelling, export RAPID from a
    /// program, drag and drop of operations, the MachiningExchange command and the auto-test
    /// explorer.
    /// </summary>
    public class TreeExchangeTests
    {
        /// <summary>
        /// Answers the first modal window the code shows (or, not once, each one), checking every
        /// given milliseconds, as its user would; disposing the timer stops it, so that no test
        /// waits on a window for ever.
        /// </summary>
        private static Timer Answer(DialogResult result, int every = 50, bool once = true)
        {
            Timer timer = new Timer { Interval = every };
            timer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null)
                {
                    if (once)
                    {
                        timer.Dispose();
                    }
                    box.DialogResult = result;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>The node's popup menu, built as a right-click on it builds it.</summary>
        private static CommandBarPopup Popup(NodeCAM node)
        {
            CommandBarPopup popup = new CommandBarPopup("ONT", "ONT");
            node.OnPopup(popup, System.Drawing.Point.Empty);
            return popup;
        }

        /// <summary>Clicks the button of the node's popup menu.</summary>
        private static void Press(NodeCAM node, string id)
        {
            Popup(node).Controls.OfType<CommandBarButton>().Single(b => b.Id == id).Execute();
        }

        [Fact]
        public void Popups_OfferNoFbwExportWithoutItsLibraryAndNoReload()
        {
            Assert.False(File.Exists(FBWDelegate.ExportDllPath));
            using (RibbonModel m = RibbonModel.Build())
            {
                NodeCAM program = ONT.Instance.ProgramView.FindNodeByObject(m.Program);
                Assert.Contains(Popup(program).Controls, c => c.Id == "BtnExport");
                foreach (CAMTreeView view in new CAMTreeView[] { ONT.Instance.GeometryView, ONT.Instance.ToolView, ONT.Instance.ProgramView })
                {
                    foreach (NodeCAM node in view.Nodes.Select(n => n.Tag).OfType<NodeCAM>())
                    {
                        string[] ids = Popup(node).Controls.Select(c => c.Id).ToArray();
                        Assert.DoesNotContain("BtnExportFBWRobotPath", ids);
                        Assert.DoesNotContain("BtnExportFBWSearchPath", ids);
                        Assert.DoesNotContain("BtnReloadRobotPath", ids);
                    }
                }
            }
        }

        [Fact]
        public void ExportGeometry_PutsTheGroupsCurvesIntoANewPartOfTheStation()
        {
            using (RibbonModel m = RibbonModel.Build())
            {
                int bodies = m.TopEdges.Entity.Bodies.Length;
                Assert.True(bodies > 0);
                Answer(DialogResult.OK);
                Press(ONT.Instance.GeometryView.FindNodeByObject(m.TopEdges), "BtnExportGeometry");
                Part part = m.S.Station.GraphicComponents.OfType<Part>().Single(p => p.Name == "Geom_Top");
                Assert.Equal(bodies, part.Bodies.Count);
                Assert.DoesNotContain(part.Bodies.Cast<Body>(), b => m.TopEdges.Entity.Bodies.Contains(b));

                // A second export takes a name no part has.
                Answer(DialogResult.OK);
                Press(ONT.Instance.GeometryView.FindNodeByObject(m.TopEdges), "BtnExportGeometry");
                Assert.Equal(2, m.S.Station.GraphicComponents.OfType<Part>().Count(p => p.Name.StartsWith("Geom_Top") && !p.Name.EndsWith("_Geometry")));
            }
        }

        [Fact]
        public void ExportGeometry_FromTheWorkObjectExportsEachGroupAndSaysSoForEach()
        {
            using (RibbonModel m = RibbonModel.Build())
            using (Timer timer = new Timer { Interval = 50 })
            {
                List<string> said = new List<string>();
                timer.Tick += (sender, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box != null)
                    {
                        said.Add(RibbonModel.Field<string>(box, "msgbox_text"));
                        box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                Press(ONT.Instance.GeometryView.FindNodeByObject(m.Wobj), "BtnExportGeometry");
                Assert.Equal(new[] { "Geom_Top Has been exported to modeling", "Geom_Front Has been exported to modeling" }, said);
            }
        }

        [Fact]
        public void ExportRapid_FromTheProgramNodeWritesItsModuleIntoTheControllersHome()
        {
            using (RibbonModel m = RibbonModel.Build())
            {
                string dir = Path.Combine(m.S.Station.Irc5Controllers[0].SystemPath, "HOME", m.Program.Name);
                Answer(DialogResult.OK);
                Press(ONT.Instance.ProgramView.FindNodeByObject(m.Program), "BtnExport");
                string module = Path.Combine(dir, "Main_Machining");
                // One group module an operation, in the program's order, each with a move an instruction.
                int[] moves = new[] { "Group_001_001_000.mod", "Group_001_002_000.mod" }
                    .Select(f => File.ReadAllLines(Path.Combine(module, f)).Count(l => l.Trim().StartsWith("Move"))).ToArray();
                bool main = File.Exists(Path.Combine(module, "Main_Machining.mod"));
                Directory.Delete(dir, true);
                Assert.True(main);
                Assert.Equal(new[] { m.TopOperation.CAMPath.Count, m.FrontOperation.CAMPath.Count }, moves);
            }
        }

        /// <summary>
        /// Drags the operation's row in the view over the target's row (onto it, or to just before
        /// or after it) and drops it there when the view allows it, as the mouse does; the effect the
        /// view allowed.
        /// </summary>
        private static DragDropEffects Drag(CAMTreeView view, CAMOperation op, CAMObject target, NodePosition position)
        {
            TreeViewAdv tree = RibbonModel.Field<TreeViewAdv>(view, "m_treeView");
            TreeNodeAdv row = view.FindTreeNodeByCAMObject(target);
            // The user opens the rows above the target to see it.
            for (TreeNodeAdv parent = row.Parent; parent != null; parent = parent.Parent)
            {
                parent.IsExpanded = true;
            }
            int height = tree.Font.Height + 4, top = 0;
            while (top < 1000 && tree.GetNodeAt(new System.Drawing.Point(1, top)) != row)
            {
                top++;
            }
            int y = position == NodePosition.Before ? top + 1 : position == NodePosition.After ? top + height - 2 : top + height / 2;
            System.Drawing.Point screen = tree.PointToScreen(new System.Drawing.Point(1, y));
            DragEventArgs e = new DragEventArgs(new DataObject(new[] { view.FindTreeNodeByCAMObject(op) }), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.None);
            Raise(tree, "OnDragOver", e);
            if (e.Effect != DragDropEffects.None)
            {
                Raise(tree, "OnDragDrop", e);
            }
            return e.Effect;
        }

        private static void Raise(Control control, string method, DragEventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        private static string[] Names(CAMGroup group)
        {
            return group.Children.Select(c => c.Name).ToArray();
        }

        private static string[] NodeNames(CAMTreeView view, CAMGroup group)
        {
            return view.FindNodeByObject(group).Nodes.Select(n => n.Text).ToArray();
        }

        [Fact]
        public void DragAndDrop_MovesAnOperationToAnotherProgramAndPlaceAndIsUndoneAndRedone()
        {
            using (RibbonModel m = RibbonModel.Build())
            {
                CAMProgramGroup other = m.CreateProgram("Prog_2");
                RibbonModel.Field<TabControl>(ONT.Instance, "m_tab").SelectedIndex = 2;
                ProgramView view = ONT.Instance.ProgramView;

                Assert.Equal(DragDropEffects.Move, Drag(view, m.TopOperation, other, NodePosition.Inside));
                Assert.Same(other, m.TopOperation.ProgramParent);
                Assert.Equal(new[] { "Opr_Top" }, Names(other));
                Assert.Equal(new[] { "Opr_Front" }, Names(m.Program));
                Assert.Equal(new[] { "Opr_Top" }, NodeNames(view, other));
                Assert.Same(m.TopEdges, m.TopOperation.GeomParent);
                Project.UndoContext.Undo();
                Assert.Same(m.Program, m.TopOperation.ProgramParent);
                Assert.Empty(Names(other));
                Assert.Equal(new[] { "Opr_Top", "Opr_Front" }, Names(m.Program));
                Assert.Equal(new[] { "Opr_Top", "Opr_Front" }, NodeNames(view, m.Program));

                Assert.Equal(DragDropEffects.Move, Drag(view, m.FrontOperation, m.TopOperation, NodePosition.Before));
                Assert.Equal(new[] { "Opr_Front", "Opr_Top" }, Names(m.Program));
                Assert.Equal(new[] { "Opr_Front", "Opr_Top" }, NodeNames(view, m.Program));
                Project.UndoContext.Undo();
                Assert.Equal(new[] { "Opr_Top", "Opr_Front" }, Names(m.Program));
                Assert.Equal(new[] { "Opr_Top", "Opr_Front" }, NodeNames(view, m.Program));
                Project.UndoContext.Redo();
                Assert.Equal(new[] { "Opr_Front", "Opr_Top" }, Names(m.Program));
                Assert.Equal(new[] { "Opr_Front", "Opr_Top" }, NodeNames(view, m.Program));

                // After the last operation of its own program.
                Assert.Equal(DragDropEffects.Move, Drag(view, m.FrontOperation, m.TopOperation, NodePosition.After));
                Assert.Equal(new[] { "Opr_Top", "Opr_Front" }, Names(m.Program));
                Assert.Equal(new[] { "Opr_Top", "Opr_Front" }, NodeNames(view, m.Program));
                Project.UndoContext.Undo();
                Project.UndoContext.Redo();
                Assert.Equal(new[] { "Opr_Top", "Opr_Front" }, Names(m.Program));
            }
        }

        [Fact]
        public void DragAndDrop_OntoANodeThatTakesNoOperationIsRefused()
        {
            using (RibbonModel m = RibbonModel.Build())
            {
                GeometryView view = ONT.Instance.GeometryView;
                Assert.Equal(DragDropEffects.None, Drag(view, m.TopOperation, m.Wobj, NodePosition.Inside));
                Assert.Equal(DragDropEffects.None, Drag(view, m.TopOperation, m.TopEdges, NodePosition.After));
                Assert.Same(m.TopEdges, m.TopOperation.GeomParent);
                Assert.Equal(new[] { "Geom_Top", "Geom_Front" }, Names(m.Wobj));
                Assert.Equal(new[] { "Geom_Top", "Geom_Front" }, NodeNames(view, m.Wobj));
            }
        }

        [Fact]
        public void AutoTest_RecordsAModelAndAnExportAndReplaysThemOnAFreshModel()
        {
            const string name = "TreeExchangeTest";
            if (Directory.Exists(Path.Combine(TestContext.TestCasesDir, name)))
            {
                Directory.Delete(Path.Combine(TestContext.TestCasesDir, name), true);
            }
            TestCase saved;
            string home;
            using (RibbonModel m = RibbonModel.Open())
            {
                home = Path.Combine(m.S.Station.Irc5Controllers[0].SystemPath, "HOME");
                CAMTestContext.OpenTestExplorer();
                UCTestExplorer.Instance.GetType().GetMethod("linkRecord_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(UCTestExplorer.Instance, new object[] { null, new LinkLabelLinkClickedEventArgs(null) });
                Assert.Equal(TestStatus.Recording, TestContext.Instance.Status);
                m.Wobj = m.CreateWorkObject("Wobj_Box");
                m.TopEdges = m.CreateEdgeGeometry("Geom_Top", m.Face(p => p.z > 0.09));
                m.Tool = m.CreateTool("Tool_Mill");
                m.Program = m.CreateProgram("Prog_Box");
                m.TopOperation = m.CreateOperation("Opr_Top", m.TopEdges);
                Answer(DialogResult.OK);
                Press(ONT.Instance.ProgramView.FindNodeByObject(m.Program), "BtnExport");
                RibbonModel.Field<TextBox>(UCTestCase.Instance, "txtName").Text = name;
                RibbonModel.Field<TextBox>(UCTestCase.Instance, "txtFolder").Text = name;
                RibbonModel.Click(UCTestCase.Instance, "btnSave_Click");
                Assert.Equal(TestStatus.Idle, TestContext.Instance.Status);
                saved = TestContext.Instance.TestCases.Single(t => t.Name == name);
                Assert.Equal(CAMTestContext.ConvertAllTreesToString(), ((CAMTestAction)saved.Actions.Last()).PostTreeString);
            }
            Assert.Equal(new[] { "CreateWorkObject", "CreateGeometry", "CreateTool", "CreateProgram", "CreateOperation", "ExportRapid" }, saved.Actions.Select(a => a.Id).ToArray());
            Assert.True(File.Exists(Path.Combine(saved.Path, "TestContext.xml")));
            Assert.NotEmpty(Directory.GetFiles(saved.RapidPath));
            Directory.Delete(home, true);

            using (RibbonModel m = RibbonModel.Open())
            {
                CAMTestContext.OpenTestExplorer();
                NodeTestCase node = RibbonModel.Field<TreeModel>(UCTestExplorer.Instance, "_model").Nodes.SelectMany(c => c.Nodes).OfType<NodeTestCase>().Single(n => n.TestCase.Name == name);
                CommandBarPopup popup = new CommandBarPopup("Test", "Test");
                node.OnPopup(popup);
                try
                {
                    popup.Controls.OfType<CommandBarButton>().Single(b => b.Id == NodeTest.kAutoTestBtnRunAll).Execute();
                    TestCase played = node.TestCase;
                    Assert.True(TestCaseStatus.Passed == played.Status, played.Message.ToString());
                    Assert.Equal(((CAMTestAction)played.Actions.Last()).PostTreeString, CAMTestContext.ConvertAllTreesToString());
                    Assert.Equal(Directory.GetFiles(saved.RapidPath).Length, played.FileDiffs.Count);
                    Assert.DoesNotContain(played.FileDiffs, d => d.IsDiff);
                    Assert.Contains("Test Run Passed", File.ReadAllText(TestContext.Instance.Report.ReportFile));
                    // A produced file that lost its last line differs from the recorded one.
                    string recorded = Directory.GetFiles(saved.RapidPath)[0], cut = Path.GetTempFileName();
                    File.WriteAllLines(cut, File.ReadAllLines(recorded).Take(File.ReadAllLines(recorded).Length - 1));
                    Assert.False(TestHelper.CompareFile(new FileDiff("", ""), recorded, cut));
                    File.Delete(cut);
                }
                finally
                {
                    TestContext.Instance.RemoveTestCase(node.TestCase);
                    foreach (string dir in new[] { TestContext.TestCasesDirInRunning, home }.Where(Directory.Exists))
                    {
                        Directory.Delete(dir, true);
                    }
                }
            }
        }

        [Fact]
        public void AutoTest_SavesSelectedCasesOfOnePrefixIntoAFolderEach()
        {
            string dest = Path.Combine(Path.GetTempPath(), "SavedTestCases");
            Directory.CreateDirectory(dest);
            List<TestCase> cases = new[] { "SaveAs_1", "SaveAs_2", "SaveAs_3", "SaveAs_4" }.Select(n => new TestCase { Name = n, Folder = n }).ToList();
            TestContext one = TestContext.Instance.Clone();
            foreach (TestCase tc in cases)
            {
                tc.Save();
                one.TestCases.Clear();
                one.TestCases.Add(tc);
                XMLSerializer<TestContext>.Save(one, Path.Combine(tc.Path, "TestContext.xml"));
                TestContext.Instance.TestCases.Add(tc);
            }
            UCTestExplorer explorer = UCTestExplorer.Instance;
            explorer.UpdateTree();
            TreeViewAdv tree = RibbonModel.Field<TreeViewAdv>(explorer, "_treeView");
            typeof(TreeViewAdv).GetMethod("Select", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IEnumerable<TreeNodeAdv>) }, null)
                .Invoke(tree, new object[] { tree.AllNodes.Where(n => n.Tag is NodeTestCase && cases.Contains(((NodeTestCase)n.Tag).TestCase)).ToArray() });
            RibbonModel.Field<FolderBrowserDialog>(explorer, "folderBrowserDialog2").SelectedPath = dest;
            try
            {
                using (Answer(DialogResult.OK, once: false))
                {
                    explorer.GetType().GetMethod("linkLabel1_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(explorer, new object[] { null, new LinkLabelLinkClickedEventArgs(null) });
                }
                string[] folders = Directory.GetDirectories(dest);
                Assert.Equal(cases.Count, folders.Length);
                Assert.All(folders, f => Assert.Equal(Path.GetFileName(f),
                    XMLSerializer<TestContext>.Load(Path.Combine(f, "TestContext.xml"), SerializedFormat.Xml).TestCases.Single().Name));
            }
            finally
            {
                cases.ForEach(TestContext.Instance.RemoveTestCase);
                explorer.UpdateTree();
                Directory.Delete(dest, true);
            }
        }

        private static CAMPoint Point(string name, double x, double y, double z)
        {
            // The tool's z axis points down onto the box's top face.
            Matrix4 mat = new Matrix4(new Vector3(x, y, z));
            mat.Rotate(mat.Translation, Vector3.XVector, System.Math.PI);
            return new CAMPoint { Name = name, Mat = mat };
        }

        [Fact]
        public void MachiningExchange_MakesWorkObjectsProgramsAndGeneratedOperationsFromTheStoredSeams()
        {
            CamStation c = CamStation.Open();
            DummyGeometry seam = new DummyGeometry { BoxId = "7", SeamId = "1", RuleName = "Seam" };
            seam.SearchPoints.Add(Point("p1", 100, 100, 100));
            seam.SearchPoints.Add(Point("p2", 200, 100, 100));
            DummyGeometryCollection box = new DummyGeometryCollection { BoxId = "7", TaskName = c.S.Task.Name, WorkObjName = c.WBox.Name, SafePlaneHeight = 80 };
            box.Geometries.Add(seam);
            RASerializerHelper.SaveObjectToStation("MachiningPlusDummyGeometries", typeof(List<DummyGeometryCollection>), new List<DummyGeometryCollection> { box });
            MainClass addIn = AddIn.Activate();
            try
            {
                CAMSetup setup = CAMSetup.Instance;
                setup.ToolLib.ToolTemplateCol["SeamTool"] = new ToolTemplate
                {
                    Name = "SeamTool", Type = CAMToolTypes.SwallowCutter, TD = 10, TL = 20, HD = 20, HL = 50, SideMachining = false, RsToolDataName = "tMill"
                };

                // The progress window closes itself when the operations are made.
                using (Answer(DialogResult.Cancel, 60000))
                {
                    ((CommandBarButton)UIEnvironment.CommandBarControls["MachiningExchange"]).Execute();
                }

                CAMWorkobject wobj = Assert.Single(setup.GeomRoot.Children.OfType<CAMWorkobject>());
                Assert.Same(c.WBox, wobj.WorkObj);
                Assert.Equal(80, wobj.SafePlaneHeight);
                Assert.Equal(new[] { "BG7_RobPath", "BG7_SeaPath" }, setup.ProgramRoot.Children.OfType<CAMProgramGroup>().Select(p => p.Name).ToArray());
                CAMOperation robot = Assert.Single(((CAMGroup)setup.ProgramRoot.Children[1]).Children.OfType<CAMOperation>());
                Assert.Equal("BG7_S1_RobOpr", robot.Name);
                Assert.Equal("BG7_S1_RobGeo", robot.GeomParent.Name);
                Assert.NotEmpty(robot.CAMPath);
                PointGeometry search = wobj.Children.OfType<PointGeometry>().Single(g => !(g is DummyGeometry));
                Assert.Equal("BG7_S1_SeaGeo", search.Name);
                Assert.Equal(new[] { "p1", "p2", "p1_virtual" }, search.PointList.Select(p => p.Name).ToArray());
                Assert.True(search.PointList[2].Virtual);
                CAMOperation searchOp = Assert.Single(((CAMGroup)setup.ProgramRoot.Children[2]).Children.OfType<CAMOperation>());
                Assert.Equal("BG7_S1_SeaOpr", searchOp.Name);
                // Each operation has its own ID, by which Export RAPID groups its moves.
                Assert.Equal(new[] { 1, 2 }, new[] { robot.OperationID, searchOp.OperationID });
                Assert.Same(search, searchOp.GeomParent);
                Assert.Same(robot.ToolParent, searchOp.ToolParent);
                Assert.Equal("SeamTool", searchOp.ToolParent.Name);
                Assert.Equal(ApproachType.LineApproach, searchOp.Approach);
                Assert.NotEmpty(searchOp.CAMPath);
                Assert.Contains(ONT.Instance.ProgramView.Model.Nodes, n => n.Text == "BG7_SeaPath");
            }
            finally
            {
                AddIn.Deactivate(addIn);
            }
        }
    }
}
