using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.PathEdit;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    using Math = System.Math;

    /// <summary>
    /// 008 Process.PathEdit: the editing screens' calculations on targets built here, the undo of a
    /// set position and the naming of station targets. What goes on to the host through IPathEdit
    /// (020's PathEditBridge) is tested with 020.
    /// </summary>
    public class PathEditTests
    {
        private readonly TestStation _station = TestStation.Open();

        /// <summary>Linear moves through points along X (mm), each target turned about Z by the given degrees.</summary>
        private static List<RobotInstructionNode> Path(params double[] degrees)
        {
            return degrees.Select((deg, i) =>
            {
                Matrix4 mat = new Matrix4(new Vector3(100 * i, 0, 0), new Vector3(0, 0, TestStation.Deg(deg)));
                return new RobotInstructionNode(MoveType.Linear, new RobotTarget(mat, mat, RobotTarget.INVALID_EXAXIS_VALUE, i), 100);
            }).ToList();
        }

        private static object Call(object screen, string method, params object[] args)
        {
            return screen.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(screen, args);
        }

        private static T Field<T>(object screen, string name)
        {
            return (T)screen.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
        }

        private static void SetField(object screen, string name, object value)
        {
            screen.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(screen, value);
        }

        [Fact]
        public void SetSpeed_GivesEverySelectedNodeTheChosenSpeed()
        {
            List<Speedinfo> speeds = new List<Speedinfo> { new Speedinfo("v100", 100, 500), new Speedinfo("v200", 200, 500) };
            List<RobotInstructionNode> nodes = Path(0, 0, 0);
            int updates = 0;
            using (UCSetSpeed screen = new UCSetSpeed { DidUpdate = () => updates++ })
            {
                screen.SetSpeedList(speeds);
                screen.Nodes = nodes.Take(2).ToList();
                Field<ComboBox>(screen, "_comboBox").SelectedIndex = 1;
                Call(screen, "_applyButton_Click", screen, EventArgs.Empty);
            }
            Assert.Equal(new[] { "v200", "v200", null }, nodes.Select(n => n.SpeedInfo == null ? null : n.SpeedInfo.Name));
            Assert.Equal(1, updates);
        }

        [Fact]
        public void SmoothingScreens_InterpolateBetweenKeyNodesAndHandOnTheirValues()
        {
            PathEdit pathEdit = new PathEdit { ToolHLimit = 0.03 };
            List<RobotInstructionNode> nodes = Path(0, 0, 0, 0, 0);

            // Tool contact height: the heights between two key nodes are interpolated, Apply hands
            // them on with the fixed axis and marks the key nodes.
            using (UCSetToolContact screen = new UCSetToolContact { PathEdit = pathEdit, SmoothMode = true, Nodes = nodes })
            {
                SetField(screen, "_values", new double[] { 2, 0, 0, 8, 8 });
                SetField(screen, "_keyNodeFlags", new[] { false, false, false, true, false });
                SetField(screen, "_indexes", new[] { 0, 1, 2, 3, 4 });
                Call(screen, "SmoothValues", nodes, 0, 3);
                double[] applied = null;
                screen.OnApply = (n, values, fixedAxis) => applied = values;
                Call(screen, "_applyButton_Click", screen, EventArgs.Empty);
                Assert.Equal(new double[] { 2, 4, 6, 8, 8 }, applied);
                Assert.Equal(new[] { false, false, false, true, false }, nodes.Select(n => n.KeyNode));
            }

            // Rotation around the tool contact: degrees interpolated, handed on in radians.
            using (UCRotateToolContact screen = new UCRotateToolContact { PathEdit = pathEdit, Nodes = nodes })
            {
                SetField(screen, "_values", new double[] { 0, 0, 0, 0, 90 });
                Call(screen, "SmoothValues", nodes, 0, 4);
                double[] radians = (double[])Call(screen, "ConvertToRad", new double[0]);
                Assert.Equal(new[] { 0, Math.PI / 8, Math.PI / 4, 3 * Math.PI / 8, Math.PI / 2 }, radians.Select(r => Math.Round(r, 12)).ToArray(), new RoundedComparer());
            }

            // Position smoothing: each target moves by its node's offset along its own Z axis.
            using (UCSetPositionSmooth screen = new UCSetPositionSmooth { PathEdit = pathEdit })
            {
                screen.Nodes = nodes;
                SetField(screen, "_yValues", new double[5]);
                Field<ComboBox>(screen, "_elementCombo").SelectedIndex = 2;
                SetField(screen, "_yValues", new double[] { 0, 15, 30, 15, 0 });
                List<Matrix4> moved = (List<Matrix4>)Call(screen, "CalcPreviewMatrix");
                Assert.Equal(new double[] { 0, 15, 30, 15, 0 }, moved.Select(m => Math.Round(m.Translation.z, 9)));
                Assert.Equal(nodes.Select(n => n.Target1.MatInActiveWobj.Translation.x), moved.Select(m => Math.Round(m.Translation.x, 9)));
            }
        }

        private class RoundedComparer : IEqualityComparer<double>
        {
            public bool Equals(double a, double b) { return Math.Abs(a - b) < 1e-9; }
            public int GetHashCode(double d) { return 0; }
        }

        [Fact]
        public void SmoothToolAxis_InterpolatesOrientationBetweenKeyNodesAndKeepsPositions()
        {
            PathEdit pathEdit = new PathEdit();
            List<RobotInstructionNode> nodes = Path(0, 90, 90, 40, 0);
            using (UCSmoothToolAxis screen = new UCSmoothToolAxis { PathEdit = pathEdit, Nodes = nodes })
            {
                SetField(screen, "_orientations", new Vector3[nodes.Count]);
                ListView list = Field<ListView>(screen, "_listView");
                foreach (RobotInstructionNode node in nodes) list.Items.Add(node.Name);
                list.Items[4].Checked = true;
                Call(screen, "SmoothToolAxis");
            }
            Assert.Equal(new double[] { 0, 0, 0, 0, 0 }, pathEdit.PreviewMatrices.Select(m => Math.Round(m.EulerZYX.z, 9)));
            Assert.Equal(new double[] { 0, 100, 200, 300, 400 }, pathEdit.PreviewMatrices.Select(m => Math.Round(m.Translation.x, 9)));
        }

        [Fact]
        public void BeltSanderChange_TakesDegreesAndGivesRadianDeltasUntilConfirmed()
        {
            List<double[]> ccs = new List<double[]> { new double[] { 0, 0, 0 }, new double[] { 0.1, 0, 0 } };
            List<double> tcs = new List<double> { 0, 0 };
            BeltSanderChange change = new BeltSanderChange(new double[] { -1, 1 }, ccs, tcs);

            change.ChangeValue(BSAngleElement.WorkAngle, new double[] { 90, 90 });
            change.ChangeValue(BSAngleElement.TCP_Z, new double[] { 180 });
            change.GetDelta(out List<double[]> ccsDelta, out List<double> tcsDelta);
            Assert.Equal(new[] { Math.PI / 2, Math.PI / 2 - 0.1 }, ccsDelta.Select(d => d[0]), new RoundedComparer());
            Assert.Equal(new[] { Math.PI, 0 }, tcsDelta, new RoundedComparer());
            Assert.Equal(Math.PI / 2, ccs[0][0], 9);

            change.ConfirmChange();
            change.GetDelta(out ccsDelta, out tcsDelta);
            Assert.All(ccsDelta.SelectMany(d => d).Concat(tcsDelta), d => Assert.Equal(0, d));
        }

        [Fact]
        public void SetPositionUndoChange_UndoAndRedoKeepTheEditorsHistoryInStep()
        {
            PathEdit pathEdit = new PathEdit();
            List<RobotInstructionNode> nodes = Path(0, 0);
            SetField(pathEdit, "_targetsView", new UCTargetListView { RobotPath = nodes });
            List<RobotTarget> targets = PathEdit.GetRobotTargets(nodes);
            SetPositionUndoChange change = new SetPositionUndoChange(targets, targets.Select(t => new Matrix4(new Vector3(0, 0, 50))).ToList(), pathEdit);
            pathEdit.UndoContext.AddChange(change);

            Assert.True(Project.UndoContext.Undo());
            Assert.Empty(pathEdit.UndoContext.Changes);
            Assert.True(Project.UndoContext.Redo());
            Assert.Same(change, Assert.Single(pathEdit.UndoContext.Changes));
        }

        [Fact]
        public void RSHelper_NamesTargetsAfterTheirInstructionUniquelyInTheTask()
        {
            PathEdit.Task = _station.Task;
            RobotInstructionNode line = Path(0)[0];
            line.NumberName = "7";
            RobotInstructionNode circle = new RobotInstructionNode(MoveType.Circular, Path(0)[0].Target1, Path(0)[0].Target1, 100) { NumberName = "8" };
            Assert.Equal(circle.Name + "_t1", RSHelper.GetRsTargetName(circle.Target1));
            Assert.Equal(circle.Name + "_t2", RSHelper.GetRsTargetName(circle.Target2));

            RsTarget first = RSHelper.CreateRsTarget(line.Target1, _station.WorkObject);
            _station.Task.AddDataDeclaration(first.RobTarget);
            _station.Task.Targets.Add(first);
            RsTarget second = RSHelper.CreateRsTarget(line.Target1, _station.WorkObject);
            Assert.Equal(line.Name, first.Name);
            Assert.Equal(line.Name + "_1", second.Name);
            Assert.Same(_station.WorkObject, first.WorkObject);

            RSHelper.RemoveRsTargetsCreatedByPathEditor();
            Assert.Empty(_station.Task.Targets);
        }
    }
}
