using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.Process.Simulation;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>012 Process.Simulation: the quick simulator through its window, collision checks and the virtual controller.</summary>
    public class SimulationTests : IDisposable
    {
        /// <summary>
        /// Exceptions thrown by UI handlers during DoEvents arrive through
        /// Application.ThreadException. PumpUntil fails the test when any are collected.
        /// </summary>
        private readonly List<Exception> _errors = new List<Exception>();
        private TestStation _s;
        private Simulation _sim;
        private UCProcessBar _bar;
        private Form _form;

        public SimulationTests()
        {
            // xUnit builds a new instance for each test, so the handler and its error list belong
            // to a single test and are unhooked in Dispose.
            Application.ThreadException += OnThreadException;
        }

        public void Dispose()
        {
            Application.ThreadException -= OnThreadException;
            // The simulation window is registered globally by id. It is removed here so the next
            // test does not find it.
            ToolWindowManager.Remove(Simulation.kSimulationWindowStringId);
            _form?.Dispose();
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            _errors.Add(e.Exception);
        }

        /// <summary>A robtarget in wobj0 with the tool pointing down, shown as a target of the task.</summary>
        private void Target(string name, double x, double y, double z)
        {
            RsRobTarget robTarget = new RsRobTarget { Name = name };
            // The columns are the x, y and z axes and the origin. A z axis of (0, 0, -1) points
            // the tool down.
            robTarget.Frame.Matrix = new Matrix4(new Vector3(-1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, -1), new Vector3(x, y, z));
            _s.Task.Targets.Add(new RsTarget(_s.WorkObject, robTarget));
        }

        /// <summary>
        /// The test station with the move instructions described and four targets on a half circle; the
        /// simulation is prepared as SimulationBridge prepares it, and its window shown in a form.
        /// </summary>
        private void Open(params RsMoveInstruction[] moves)
        {
            _s = TestStation.Open();
            _s.Task.InstructionDescriptions.Add(new RsMoveInstructionDescription("MoveJ", MotionType.Joint));
            _s.Task.InstructionDescriptions.Add(new RsMoveInstructionDescription("MoveL", MotionType.Linear));
            _s.Task.InstructionDescriptions.Add(new RsMoveInstructionDescription("MoveC", MotionType.Circular));
            Target("p10", 1.0, -0.2, 0.8);
            // p20, p30 and p40 lie at 0.1 from (1.0, 0.1, 0.8), so the MoveC from p20 through p30
            // to p40 is a half circle of radius 0.1. pFar at x = 5 is the target out of reach.
            Target("p20", 1.0, 0, 0.8);
            Target("p30", 1.1, 0.1, 0.8);
            Target("p40", 1.0, 0.2, 0.8);
            Target("pFar", 5, 0, 1);
            RsPathProcedure path = new RsPathProcedure("Path_10");
            foreach (RsMoveInstruction move in moves)
            {
                path.AddInstruction(move);
            }
            Kin kin = new Kin();
            kin.DefineRobotDH(_s.Robot);
            kin.SetTool(_s.Tool, _s.Robot);
            kin.SetWorkObject(_s.WorkObject, _s.Robot);
            kin.PrepareIKCalculation();
            _sim = new Simulation(_s.Robot, new RsMechanicalUnit[2]);
            _sim.QuickSimulator.SetMechanism(_s.Robot, new RsMechanicalUnit[2]);
            _sim.QuickSimulator.kin = kin;
            _sim.QuickSimulator.Setpath(new List<RsPathProcedure> { path });
            _sim.QuickSimulator.Setconfig(new int[4]);
            _bar = new UCProcessBar(0);
            _bar.SetSimulate(_sim);
            _bar.SetControl(_sim.Data.ShowPoints.Count, 1);
            _bar.RefreshUI();
            _sim.Show("Simulate: Path_10", _bar, "Machining");
            _form = new Form { Width = 900, Height = 240 };
            _form.Controls.Add(_bar);
            _form.Show();
            Find<ComboBox>("_cbSpeed").SelectedIndex = 4;
        }

        private static RsMoveInstruction[] HalfCircle()
        {
            return new[] { new RsMoveInstruction("MoveJ", "p10"), new RsMoveInstruction("MoveL", "p20"), new RsMoveInstruction("MoveC", "p30", "p40") };
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches nested controls. Single throws when the name is missing or occurs twice.
            return (T)_bar.Controls.Find(name, true).Single();
        }

        private void Click(string button)
        {
            Find<Button>(button).PerformClick();
        }

        /// <summary>Runs the window's message loop, which plays the simulation on its timer, until done or 30 s have passed.</summary>
        private void PumpUntil(Func<bool> done)
        {
            // On timeout the loop ends and the final assert fails. Errors are checked first, so a
            // handler exception is reported instead of a plain timeout.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.Empty(_errors);
            Assert.True(done());
        }

        [Fact]
        public void QuickSimulator_PlaysThePathThroughAndLeavesTheRobotOnTheLastTarget()
        {
            Open(HalfCircle());

            Click("_btnRun");
            PumpUntil(() => _sim.State == SimulationState.Completed);

            Assert.Equal(new[] { "p10", "p20", "p30", "p40" }, _sim.Data.ShowPoints.Select(p => p.Name));
            Assert.All(_sim.Data.ShowPoints, p => Assert.True(p.IsReady && p.mError == ErrorType.None));
            // More than two interpolated points show that the run moved through points between the
            // targets, not just from target to target.
            Assert.True(_sim.Data.InPoints.Count(t => t.IsInterpolated) > 2);
            double[] joints = _s.Robot.GetJointValues();
            double[] last = _sim.Data.ShowPoints[3].Joints;
            for (int i = 0; i < 6; i++)
            {
                // All six joints must match the last target to 9 decimal places.
                Assert.Equal(last[i], joints[i], 9);
            }
            Assert.True(new Vector3(1.0, 0.2, 0.8).AlmostEquals(_s.Robot.GetFlanges()[0].GlobalMatrix.Translation));

            Assert.NotNull(ToolWindowManager.SearchToolWindow(Simulation.kSimulationWindowStringId));
            bool closed = false;
            _bar.OnClose = () => closed = true;
            Click("_btnClose");
            Assert.True(closed);
            Assert.Null(ToolWindowManager.SearchToolWindow(Simulation.kSimulationWindowStringId));
        }

        [Fact]
        public void QuickSimulator_PausesResumesAndStopsAtTheWindowsButtons()
        {
            Open(HalfCircle());
            int stops = 0;
            _bar.SimulationStopped = () => stops++;
            string press = "_btnRun";
            // The original handler is kept so drawing continues under the wrapper.
            Action<EditPoint, EditPoint> draw = _sim.OnUpdate;
            // The button is pressed as the user does, between two targets of the run.
            _sim.OnUpdate = (from, to) =>
            {
                draw(from, to);
                if (press != null && to.Name == "p20")
                {
                    string button = press;
                    // Cleared before the click so each armed button is pressed only once per run.
                    press = null;
                    // BeginInvoke posts the click to the message loop, so the button is pressed
                    // after OnUpdate returns and not re-entrantly inside it.
                    _form.BeginInvoke(new Action(() => Click(button)));
                }
            };

            Click("_btnRun");
            // The armed button is _btnRun, and pressing it while running pauses the run, which
            // raises SimulationStopped.
            PumpUntil(() => stops == 1);
            Assert.Equal(SimulationState.Paused, _sim.State);
            int pausedAt = _sim.Data.CurrentIndex;
            Assert.InRange(pausedAt, 1, _sim.Data.InPoints.Count - 1);

            // Nothing is armed now, so the run resumes from the pause and completes.
            Click("_btnRun");
            PumpUntil(() => stops == 2);
            Assert.Equal(SimulationState.Completed, _sim.State);
            Assert.True(_sim.Data.ShowPoints[3].IsReady);

            press = "_btnStop";
            Click("_btnRun");
            PumpUntil(() => stops == 3);
            Assert.Equal(SimulationState.Stopped, _sim.State);
            // A stop rewinds the run to the first point.
            Assert.Equal(0, _sim.Data.CurrentIndex);
        }

        [Fact]
        public void QuickSimulator_ReportsATargetOutOfReach()
        {
            Open(new RsMoveInstruction("MoveJ", "p10"), new RsMoveInstruction("MoveJ", "pFar"));

            Click("_btnRun");
            PumpUntil(() => _sim.State == SimulationState.Completed);

            Assert.Equal(ErrorType.None, _sim.Data.ShowPoints[0].mError);
            Assert.Equal(ErrorType.OutsideReach, _sim.Data.ShowPoints[1].mError);
            Assert.Null(_sim.Data.ShowPoints[1].Joints);
        }

        [Fact]
        public void RobotCollisionDetector_FindsABodyInTheRobotsWay()
        {
            _s = TestStation.Open();
            Part box = new Part("Box");
            // A 0.1 cube with its corner at -0.05 is centred on its origin, and it is placed at
            // (1.0, 0, 0.8) where the flange reaches.
            box.Bodies.Add(Body.CreateSolidBox(new Matrix4(new Vector3(-0.05, -0.05, -0.05)), new Vector3(0.1, 0.1, 0.1)));
            box.Transform.Matrix = new Matrix4(new Vector3(1.0, 0, 0.8));
            CollisionSet set = SimulationGlobal.GetStationCollisionSet();
            set.FirstGroup.Add(_s.Robot);
            set.SecondGroup.Add(box);
            RobotCollisionDetector detector = new RobotCollisionDetector(_s.Robot, new RsMechanicalUnit[2], set);
            // The joints that put the flange on the box, pointing down.
            double[] reach = { 0, -0.0399883626368973, 0.710339948367405, 0, 0.9004446606797, 0 };

            // True means a collision. The robot is left at the given joints either way.
            Assert.True(detector.JumpWithCheck(reach, new double[6]));
            Assert.Equal(reach, _s.Robot.GetJointValues());
            box.Transform.Matrix = new Matrix4(new Vector3(-2, 0, 0.8));
            Assert.False(detector.JumpWithCheck(reach, new double[6]));
            Assert.Same(set, SimulationGlobal.GetStationCollisionSet());
        }

        [Fact]
        public void VCSimulator_LoadsTheSimulationModuleIntoTheControllerAndReloadsItOnlyWhenChanged()
        {
            // A unique folder for each run; "N" gives 32 hex digits without hyphens.
            string vcHome = Path.Combine(Path.GetTempPath(), "SimulationTests_" + Guid.NewGuid().ToString("N"));
            System.Environment.SetEnvironmentVariable("DRAVEVIO_VC_HOME", vcHome);
            try
            {
                _s = TestStation.Open();
            }
            finally
            {
                // Cleared right after opening, so only the station setup sees the override.
                System.Environment.SetEnvironmentVariable("DRAVEVIO_VC_HOME", null);
            }
            GraphicControl.ActiveGraphicControl = new GraphicControl();
            try
            {
                string module = Path.Combine(SimulationGlobal.VCFileFolder, SimulationGlobal.VCModulename + ".mod");
                File.WriteAllLines(module, new[] { "MODULE mPpTempSim", "PERS string FilePath:=\"C:/Export\";", "PROC mppSim()", "ENDPROC", "ENDMODULE" });
                // The controller starts in manual mode so the test shows LoadToVC switching it to
                // Auto with motors on.
                VirtualPanel.Attach(SimulationGlobal.CONTROLLER).ChangeMode(ControllerOperatingMode.ManualReducedSpeed, 0);
                VCSimulator vc = new VCSimulator(_s.Robot, new RsMechanicalUnit[2]);

                Assert.True(vc.LoadToVC());
                Controller controller = SimulationGlobal.CONTROLLER;
                Assert.Equal(ControllerOperatingMode.Auto, controller.OperatingMode);
                Assert.Equal(ControllerState.MotorsOn, controller.State);
                Assert.False(controller.Rapid.IsMaster);
                DRAVEVIO.Robotics.Controllers.RapidDomain.Module loaded = SimulationGlobal.TASK.GetModules().Single();
                Assert.Equal(new[] { "mppSim" }, loaded.GetRoutines().Select(r => r.Name));
                Assert.Equal("mppSim", _s.Task.EntryPoint);
                // LoadToVC rewrites the FilePath PERS in the module file to the controller's HOME
                // path.
                Assert.Contains("PERS string FilePath:=\"HOME\\\\SIMRAPID\\\\\";", File.ReadAllLines(module));

                VCSimulator.CurrentProgramHashCode = VCSimulator.ComputeHash(module);
                // With the stored hash equal to the file's hash no reload is needed, and the same
                // module instance stays loaded.
                Assert.False(vc.NeedReloadRapid());
                Assert.True(vc.LoadToVC());
                Assert.Same(loaded, SimulationGlobal.TASK.GetModules().Single());

                // The file content now differs from the loaded module, so the next load replaces
                // it and lists the new routine.
                File.WriteAllLines(module, new[] { "MODULE mPpTempSim", "PROC mppSim()", "Path_001_000;", "ENDPROC", "PROC Path_001_000()", "ENDPROC", "ENDMODULE" });
                VCSimulator.CurrentProgramHashCode = VCSimulator.ComputeHash(module);
                Assert.True(vc.LoadToVC());
                Assert.Equal(new[] { "mppSim", "Path_001_000" }, SimulationGlobal.TASK.GetModules().Single().GetRoutines().Select(r => r.Name));
            }
            finally
            {
                GraphicControl.ActiveGraphicControl = null;
                Directory.Delete(vcHome, true);
            }
        }
    }
}
