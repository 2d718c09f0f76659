using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aga.Controls.Tree;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Process.PathEdit;
using DRAVEVIO.Robotics.Process.Simulation;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>
    /// The operation tree's jobs on the model that the ribbon's windows build: a node selected as a
    /// click does, and the buttons of the popup that a right-click builds (NodeCAM.OnPopup for one
    /// node, CAMTreeView.CreatePopup for several selected) raised through Execute.
    /// </summary>
    public class TreeJobsTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly RibbonModel _m = RibbonModel.Build();
        private readonly ONT _ont = ONT.Instance;

        public void Dispose()
        {
            _m.Dispose();
        }

        #region Helpers

        /// <summary>The node's popup, as a right-click on the node builds it.</summary>
        private static CommandBarPopup Popup(NodeCAM node)
        {
            CommandBarPopup popup = new CommandBarPopup("TreePopup", "TreePopup");
            node.OnPopup(popup, Point.Empty);
            return popup;
        }

        private static string[] Ids(CommandBarPopup popup)
        {
            return popup.Controls.OfType<CommandBarButton>().Select(b => b.Id).ToArray();
        }

        private static void Execute(CommandBarPopup popup, string id)
        {
            popup.Controls.OfType<CommandBarButton>().Single(b => b.Id == id).Execute();
        }

        /// <summary>Right-clicks the object's node in the view and clicks the popup's button.</summary>
        private static void Press(CAMTreeView view, CAMObject obj, string id)
        {
            Execute(Popup(view.FindNodeByObject(obj)), id);
        }

        /// <summary>Selects the object's node, as a click on it does.</summary>
        private static void Select(CAMTreeView view, CAMObject obj)
        {
            view.SelectedNode = view.FindNodeByObject(obj);
        }

        /// <summary>Shows the view's tab (0 geometry, 1 tool, 2 program), as a click on it does.</summary>
        private CAMTreeView Tab(int index)
        {
            TabControl tabs = RibbonModel.Field<TabControl>(_ont, "m_tab");
            tabs.SelectedIndex = index;
            if (_ont.PreviousView != _ont.CurrentView)
            {
                // The tab control raises its event only once its window exists.
                typeof(ONT).GetMethod("m_tab_SelectedIndexChanged", Private).Invoke(_ont, new object[] { tabs, EventArgs.Empty });
            }
            return _ont.CurrentView;
        }

        /// <summary>Selects the objects' nodes together (ctrl-clicks) and right-clicks them: the popup of several.</summary>
        private static CommandBarPopup PopupOfSeveral(CAMTreeView view, params CAMObject[] objects)
        {
            TreeViewAdv tree = RibbonModel.Field<TreeViewAdv>(view, "m_treeView");
            typeof(TreeViewAdv).GetMethod("Select", Private, null, new[] { typeof(IEnumerable<TreeNodeAdv>) }, null)
                .Invoke(tree, new object[] { objects.Select(view.FindTreeNodeByCAMObject).ToArray() });
            typeof(CAMTreeView).GetMethod("m_treeView_MouseDown", Private)
                .Invoke(view, new object[] { tree, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0) });
            return RibbonModel.Field<CommandBarPopup>(view, "m_popup");
        }

        /// <summary>Answers the next modal window that the code shows, as its user would; gives up after five seconds.</summary>
        private static void Answer(DialogResult result)
        {
            Timer timer = new Timer { Interval = 50 };
            int ticks = 0;
            timer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null || ++ticks > 100)
                {
                    timer.Dispose();
                    if (box != null)
                    {
                        box.DialogResult = result;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>Whether the geometry, tool and program views show the object.</summary>
        private bool[] InViews(CAMObject obj)
        {
            return new CAMTreeView[] { _ont.GeometryView, _ont.ToolView, _ont.ProgramView }.Select(v => v.FindNodeByObject(obj) != null).ToArray();
        }

        /// <summary>The temporary graphics of that shape shown now.</summary>
        private TemporaryGraphic[] Shown(string shape)
        {
            return _m.S.Station.TemporaryGraphics.Where(t => t.Shape == shape && t.Visible && !t.Deleted).ToArray();
        }
        #endregion

        [Fact]
        public void SelectingANode_ShowsItsPreview()
        {
            CAMTreeView geometry = _ont.GeometryView;
            Select(geometry, _m.Wobj);
            TemporaryGraphic frame = Assert.Single(Shown("Frame"));
            Assert.True(frame.Matrix.Translation.Distance(_m.WBox.ObjectFrame.GlobalMatrix.Translation) < 1e-9);

            Select(geometry, _m.TopEdges);
            Assert.Empty(Shown("Frame"));
            TemporaryGraphic curves = Assert.Single(Shown("Part"));
            Assert.Same(_m.TopEdges.GetGeomContainer(), curves.AttachedTo);
            Assert.Equal(4, curves.Part.Bodies.Count);

            Select(geometry, _m.TopOperation);
            Assert.Empty(Shown("Part"));
            Assert.NotEmpty(Shown("Line"));
            Assert.All(Shown("Line"), t => Assert.Same(_m.TopEdges.GetGeomContainer(), t.AttachedTo));

            CAMTreeView program = Tab(2);
            Select(program, _m.Program);
            Assert.Equal(new[] { _m.TopEdges.GetGeomContainer(), _m.FrontEdges.GetGeomContainer() }, Shown("Line").Select(t => t.AttachedTo).Distinct());

            CAMTreeView tools = Tab(1);
            Select(tools, _m.Tool);
            Assert.Empty(Shown("Line"));
            Assert.Contains(_m.Tool.PartModel, _m.S.Station.GraphicComponents);
            Assert.True(_m.Tool.PartModel.Visible);
            Assert.Contains(_m.Mill, Selection.SelectedObjects);
        }

        /// <summary>Raises the Edit button of the object's node: the window opens in edit mode with the object's name, and a new name confirmed is in the model and the tree.</summary>
        private static void Edit<T>(CAMTreeView view, CAMObject obj, string button, string window, string caption) where T : Control
        {
            Select(view, obj);
            Press(view, obj, button);
            T ui = RibbonModel.Window<T>(window);
            Assert.Equal(caption, ToolWindowManager.SearchToolWindow(window).Caption);
            TextBox name = RibbonModel.Field<TextBox>(ui, "m_name");
            Assert.Equal(obj.Name, name.Text);
            name.Text = obj.Name + "_Edited";
            RibbonModel.Click(ui, "m_btnOK_Click");
            Assert.Equal(name.Text, obj.Name);
            Assert.Equal(name.Text, view.FindNodeByObject(obj).Text);
            Assert.Null(RibbonModel.Window<T>(window));
        }

        [Fact]
        public void EditFromTheNodes_OpensTheWindowsInEditModeAndTheChangeIsInTheModel()
        {
            Edit<UICAMWorkobject>(_ont.GeometryView, _m.Wobj, "BtnEditGeometry", "BtnCreateWobj", Process.App.Resources.EditWorkObject);
            Edit<UIGeometryGroup>(_ont.GeometryView, _m.TopEdges, "BtnEditGeometry", "BtnCreateGeom", Process.App.Resources.EditGeometry);
            Edit<UIOperation>(_ont.GeometryView, _m.TopOperation, "BtnEditOperation", "BtnCreateOpr", Process.App.Resources.EditOperation);
            Edit<UITool>(Tab(1), _m.Tool, "BtnEditTool", "BtnCreateTool", Process.App.Resources.EditTool);
            Edit<UIProgramGroup>(Tab(2), _m.Program, "BtnEditPG", "BtnCreateProgram", Process.App.Resources.EditProgramGroup);
            Assert.Equal(new[] { "Wobj_Box_Edited", "Geom_Top_Edited", "Opr_Top_Edited", "Tool_Mill_Edited", "Prog_Box_Edited" },
                new CAMObject[] { _m.Wobj, _m.TopEdges, _m.TopOperation, _m.Tool, _m.Program }.Select(o => o.Name));
        }

        /// <summary>Whether the model holds the work object with its groups, and the tool and the program their operations.</summary>
        private void AssertWholeModel(bool present)
        {
            Assert.Equal(present, CAMSetup.Instance.GeomRoot.Children.Contains(_m.Wobj));
            Assert.Equal(new CAMObject[] { _m.TopEdges, _m.FrontEdges }, _m.Wobj.Children);
            CAMOperation[] operations = present ? new[] { _m.TopOperation, _m.FrontOperation } : new CAMOperation[0];
            Assert.Equal(operations, _m.Tool.Children);
            Assert.Equal(operations, _m.Program.Children);
            Assert.Equal(present, _ont.GeometryView.FindNodeByObject(_m.Wobj) != null);
            Assert.All(new[] { _m.TopOperation, _m.FrontOperation }, o => Assert.Equal(new[] { present, present, present }, InViews(o)));
        }

        [Fact]
        public void DeleteANodeWithItsChildren_UndoneAndRedone()
        {
            Answer(DialogResult.OK);
            Press(_ont.GeometryView, _m.Wobj, "BtnDeleteCAMObject");
            Assert.IsType<DeleteNodeChange>(MainClass.UndoContext.Changes.Last());
            AssertWholeModel(false);

            Project.UndoContext.Undo();
            AssertWholeModel(true);
            Assert.Contains(_m.TopEdges.GetGeomContainer(), _m.S.Station.GraphicComponents);
            Assert.DoesNotContain(MainClass.UndoContext.Changes, c => c is DeleteNodeChange);

            Project.UndoContext.Redo();
            AssertWholeModel(false);
            Assert.Single(MainClass.UndoContext.Changes, c => c is DeleteNodeChange);
        }

        [Fact]
        public void DeleteAnOperation_WithoutConfirmation_UndoneAndRedone()
        {
            Press(_ont.ProgramView, _m.TopOperation, "BtnDeleteCAMObject");
            Assert.Equal(new[] { false, false, false }, InViews(_m.TopOperation));
            Assert.Equal(new[] { _m.FrontOperation }, _m.Program.Children);
            Assert.Empty(_m.TopEdges.Children);

            Project.UndoContext.Undo();
            Assert.Equal(new[] { true, true, true }, InViews(_m.TopOperation));
            Assert.Equal(new[] { _m.TopOperation, _m.FrontOperation }, _m.Program.Children);
            Assert.Same(_m.TopEdges, _m.TopOperation.GeomParent);
            Assert.Same(_m.Tool, _m.TopOperation.ToolParent);

            Project.UndoContext.Redo();
            Assert.Equal(new[] { false, false, false }, InViews(_m.TopOperation));
            Assert.Empty(_m.TopEdges.Children);
        }

        [Fact]
        public void CopyAndPasteAnOperation_ANewOneInTheModelAndAllThreeViews_UndoneAndRedone()
        {
            Press(_ont.GeometryView, _m.TopOperation, "BtnCopy");
            Press(_ont.GeometryView, _m.TopOperation, "BtnPaste");
            CAMOperation copy = Assert.Single(_m.TopEdges.Children.OfType<CAMOperation>(), o => o != _m.TopOperation);
            Assert.NotEqual(_m.TopOperation.Name, copy.Name);
            Assert.Equal(_m.TopOperation.CAMPath.Count, copy.CAMPath.Count);
            Assert.Equal(new CAMOperation[] { _m.TopOperation, _m.FrontOperation, copy }, _m.Program.Children);
            Assert.Contains(copy, _m.Tool.Children);
            Assert.Equal(new[] { true, true, true }, InViews(copy));

            Project.UndoContext.Undo();
            Assert.Equal(new[] { false, false, false }, InViews(copy));
            Assert.Equal(new CAMOperation[] { _m.TopOperation, _m.FrontOperation }, _m.Program.Children);

            Project.UndoContext.Redo();
            Assert.Equal(new[] { true, true, true }, InViews(copy));
            Assert.Contains(copy, _m.TopEdges.Children);
        }

        [Fact]
        public void RegenerateGeometry_OnOneNodeAndOnSeveralSelected()
        {
            Part top = _m.TopEdges.GetGeomContainer(), front = _m.FrontEdges.GetGeomContainer();
            Answer(DialogResult.OK);
            Press(_ont.GeometryView, _m.TopEdges, "BtnRegenerateGeometry");
            Assert.NotSame(top, _m.TopEdges.GetGeomContainer());
            Assert.Equal(4, _m.TopEdges.GetWires().Length);
            Assert.Equal(CAMStatus.OutOfDate, _m.TopOperation.Status);
            Assert.Equal(CAMStatus.Right, _m.FrontOperation.Status);

            top = _m.TopEdges.GetGeomContainer();
            CommandBarPopup popup = PopupOfSeveral(_ont.GeometryView, _m.TopEdges, _m.FrontEdges);
            Assert.Equal(new[] { "BtnDeleteCAMObject", "BtnCopy", "BtnRegenerateGeometry", "BtnRegenerate" }, Ids(popup));
            Execute(popup, "BtnRegenerateGeometry");
            Assert.NotSame(top, _m.TopEdges.GetGeomContainer());
            Assert.NotSame(front, _m.FrontEdges.GetGeomContainer());
            Assert.DoesNotContain(front, _m.S.Station.GraphicComponents);
            Assert.Equal(4, _m.FrontEdges.GetWires().Length);
            Assert.Equal(CAMStatus.OutOfDate, _m.FrontOperation.Status);
        }

        [Fact]
        public void RegeneratePath_OnOneNodeAndOnSeveralSelected()
        {
            foreach (CAMOperation o in new[] { _m.TopOperation, _m.FrontOperation })
            {
                o.CAMPath.Clear();
                o.Status = CAMStatus.OutOfDate;
            }
            Answer(DialogResult.OK);
            Press(_ont.GeometryView, _m.TopOperation, "BtnRegenerate");
            Assert.Equal(CAMStatus.Right, _m.TopOperation.Status);
            Assert.NotEmpty(_m.TopOperation.CAMPath);
            Assert.Empty(_m.FrontOperation.CAMPath);

            _m.TopOperation.CAMPath.Clear();
            CommandBarPopup popup = PopupOfSeveral(Tab(2), _m.TopOperation, _m.FrontOperation);
            Execute(popup, "BtnRegenerate");
            Assert.All(new[] { _m.TopOperation, _m.FrontOperation }, o =>
            {
                Assert.Equal(CAMStatus.Right, o.Status);
                Assert.NotEmpty(o.CAMPath);
                Assert.Equal("100.00%", _ont.ProgramView.FindNodeByObject(o).ReachabilityText);
            });
        }

        [Fact]
        public void ShowSimulateAndEditPath_FromTheNodeMenusOpenTheRibbonsWindows()
        {
            Press(_ont.GeometryView, _m.TopEdges, "BtnShowRobotPath");
            Assert.NotEmpty(Shown("Line"));
            Assert.All(Shown("Line"), t => Assert.Same(_m.TopEdges.GetGeomContainer(), t.AttachedTo));

            // A module that cannot be written: the home moves put in for the export are taken out again.
            string module = Path.Combine(((RsIrc5Controller)_m.S.Task.Parent).SystemPath, "HOME", "SIMRAPID", SimulationGlobal.VCModulename + ".mod");
            Directory.CreateDirectory(module);
            _m.Program.enableHome = true;
            int[] counts = { _m.TopOperation.CAMPath.Count, _m.FrontOperation.CAMPath.Count };
            Assert.ThrowsAny<Exception>(() => Press(Tab(2), _m.Program, "BtnSimulate"));
            Assert.Equal(counts, new[] { _m.TopOperation.CAMPath.Count, _m.FrontOperation.CAMPath.Count });
            Directory.Delete(module);
            Press(Tab(2), _m.Program, "BtnSimulate");
            Assert.True(MainClass.SimulationBridge.Active);
            Assert.IsType<UCProcessBar>(ToolWindowManager.SearchToolWindow("SimulationWindowStringId").Control);

            Press(_ont.ProgramView, _m.Program, "BtnPathEditor");
            Assert.True(MainClass.PathEditBridge.Active);
            Assert.Single(UIEnvironment.Windows.OfType<ToolWindow>(), w => w.Control is UCTargetListView);
        }

        [Fact]
        public void EditFeatureCurves_ReverseDeleteAndSplitWires_ChangeTheGroupsCurvesAndMarkItsOperations()
        {
            Select(_ont.GeometryView, _m.TopEdges);
            Press(_ont.GeometryView, _m.TopEdges, "BtnFratureCurveEditor");
            UCFeatureCurveEditor editor = RibbonModel.Window<UCFeatureCurveEditor>("BtnFratureCurveEditor");
            ListBox wires = RibbonModel.Field<ListBox>(editor, "m_lbCurves");
            Assert.Equal(4, wires.Items.Count);
            WireFace first = (WireFace)wires.Items[0], second = (WireFace)wires.Items[1];
            DRAVEVIO.Robotics.Math.Vector3 start = first.Wire.StartVertex.Position;

            wires.SelectedIndices.Clear();
            wires.SelectedIndices.Add(0);
            RibbonModel.Click(editor, "m_btnReverse_Click");
            wires.SelectedIndices.Clear();
            wires.SelectedIndices.Add(1);
            RibbonModel.Click(editor, "m_btnDel_Click");
            // The last wire is split at its middle, a point given in the world as the user picks it.
            WireFace last = (WireFace)wires.Items[2];
            DRAVEVIO.Robotics.Math.Vector3 middle = last.Wire.Body.Transform.GlobalMatrix.MultiplyPoint((last.Wire.StartVertex.Position + last.Wire.EndVertex.Position).Multiply(0.5));
            RibbonModel.Field<DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl>(editor, "positionControl1").Value = middle;
            wires.SelectedIndices.Clear();
            wires.SelectedIndices.Add(2);
            RibbonModel.Click(editor, "m_btnSplit_Click");
            RibbonModel.Click(editor, "m_btnOK_Click");

            FeatureCurve curve = Assert.Single(_m.TopEdges.Entity.GeomCurves);
            Assert.Equal(4, curve.WireFaces.Count);
            Assert.True(curve.WireFaces[2].Wire.EndVertex.Position.Distance(curve.WireFaces[3].Wire.StartVertex.Position) < 1e-9);
            Assert.DoesNotContain(last, curve.WireFaces);
            Assert.DoesNotContain(second, curve.WireFaces);
            Assert.DoesNotContain(second.Wire.Body, _m.TopEdges.GetGeomContainer().Bodies);
            Assert.True(first.Wire.EndVertex.Position.Distance(start) < 1e-9);
            Assert.Equal(CAMStatus.Invalid, _m.TopOperation.Status);
            Assert.Equal(CAMStatus.Right, _m.FrontOperation.Status);
            Assert.Null(RibbonModel.Window<UCFeatureCurveEditor>("BtnFratureCurveEditor"));
            Select(_ont.GeometryView, _m.TopEdges);
        }

        [Fact]
        public void DeleteAGroup_DeclinedDeletesNothing()
        {
            int changes = MainClass.UndoContext.Changes.Count;
            Answer(DialogResult.Cancel);
            Press(_ont.GeometryView, _m.Wobj, "BtnDeleteCAMObject");
            AssertWholeModel(true);
            Assert.Equal(changes, MainClass.UndoContext.Changes.Count);
        }

        [Fact]
        public void Paste_IsOfferedOnlyWhereTheNodeCanTakeTheCopy()
        {
            Press(_ont.ToolView, _m.Tool, "BtnCopy");
            Assert.Contains("BtnPaste", Ids(Popup(_ont.ToolView.FindNodeByObject(_m.Tool))));
            Assert.DoesNotContain("BtnPaste", Ids(Popup(_ont.GeometryView.FindNodeByObject(_m.TopEdges))));
            Assert.DoesNotContain("BtnPaste", Ids(Popup(_ont.ProgramView.FindNodeByObject(_m.Program))));
            Assert.DoesNotContain("BtnPaste", Ids(Popup(_ont.ProgramView.FindNodeByObject(CAMSetup.Instance.ProgramRoot.Children[0]))));

            Press(_ont.GeometryView, _m.TopOperation, "BtnCopy");
            Assert.Contains("BtnPaste", Ids(Popup(_ont.GeometryView.FindNodeByObject(_m.FrontEdges))));
            Assert.Contains("BtnPaste", Ids(Popup(_ont.ProgramView.FindNodeByObject(CAMSetup.Instance.ProgramRoot.Children[0]))));
            Assert.DoesNotContain("BtnPaste", Ids(Popup(_ont.GeometryView.FindNodeByObject(_m.Wobj))));
        }

        [Fact]
        public void MoveThenClone_MovesAndTurnsTheCopyInTheChosenReferenceSystem()
        {
            UICorrectGeometry ui = new UICorrectGeometry(_m.TopEdges);
            RibbonModel.Field<ComboBox>(ui, "modelComboBox").SelectedItem = _m.Box;
            RibbonModel.Field<ComboBox>(ui, "RefSysComboBox").SelectedItem = "World";
            DRAVEVIO.Robotics.Math.Vector3 t = new DRAVEVIO.Robotics.Math.Vector3(0.01, 0, 0), r = new DRAVEVIO.Robotics.Math.Vector3(0, 0, System.Math.PI / 2);
            RibbonModel.Field<DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl>(ui, "pc").Value = t;
            RibbonModel.Field<DRAVEVIO.Robotics.RobotStudio.Stations.Forms.OrientationControl>(ui, "oc").Value = r;
            RibbonModel.Field<TextBox>(ui, "GeometryNmaetextBox").Text = "Geom_Moved";
            RibbonModel.Click(ui, "button1_Click");
            GeometryGroup moved = _m.Wobj.Children.OfType<GeometryGroup>().Single(g => g.Name == "Geom_Moved");
            DRAVEVIO.Robotics.Math.Matrix4 expected = new DRAVEVIO.Robotics.Math.Matrix4(t, r) * _m.TopEdges.GetGeomContainer().Transform.GlobalMatrix;
            Assert.True(expected.AlmostEquals(moved.GetGeomContainer().Transform.GlobalMatrix));
        }
    }
}
