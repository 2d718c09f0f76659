using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Emulator;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>019 emulator: the emulation program on the virtual controller and the cut of the workpiece.</summary>
    public class EmulatorTests
    {
        private static T Field<T>(object control, string name)
        {
            return (T)control.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
        }

        /// <summary>The panel's tool bar button with that id.</summary>
        private static CommandBarButton Button(UCEmulatorPanel panel, string id)
        {
            return Field<ToolBarControl>(panel, "_toolStrip").CommandBar.Controls.OfType<CommandBarButton>().Single(b => b.Id == id);
        }

        [Fact]
        public void EmulatorPanel_LoadsTheProgramRunsAndCutsTheToolOutOfTheWorkpiece()
        {
            string vcHome = Path.Combine(Path.GetTempPath(), "EmulatorTests_" + Guid.NewGuid().ToString("N"));
            System.Environment.SetEnvironmentVariable("DRAVEVIO_VC_HOME", vcHome);
            CamStation c;
            try
            {
                c = CamStation.Open();
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("DRAVEVIO_VC_HOME", null);
            }
            RsIrc5Controller controller = c.S.Station.Irc5Controllers[0];
            Directory.CreateDirectory(controller.SystemPath);
            GraphicControl.ActiveGraphicControl = new GraphicControl();
            CAMSetup.AppDir = Path.Combine(Path.GetDirectoryName(typeof(CAMSetup).Assembly.Location), @"..\Machining");
            // The export name the user gave the program, which the RAPID generator needs.
            c.Setup.RapidGenerator.SetCNCFileName("Box");
            try
            {
                CAMOperation op = c.AddOperation(new Vector3(0.15, 0, 0.1));
                // A cutter standing in the box, 20 mm on a side.
                Part cutter = new Part("Cutter");
                cutter.Bodies.Add(Body.CreateSolidBox(Matrix4.Identity, new Vector3(0.02, 0.02, 0.02)));
                cutter.Transform.Matrix = new Matrix4(c.WBox.ObjectFrame.GlobalMatrix.MultiplyPoint(new Vector3(0.1, 0.05, 0.09)));
                c.S.Station.GraphicComponents.Add(cutter);

                // The panel as 020's EmulatorBridge opens it, the user picking the box and the cutter and pressing Start.
                using (Form window = new Form())
                using (UCEmulatorPanel panel = new UCEmulatorPanel(op))
                {
                    window.Controls.Add(panel);
                    window.Show();
                    CAMEmulator emulator = panel.EmulatorEntity;
                    string module = Path.Combine(controller.SystemPath, "HOME", "EMURAPID", "Main_test", "mPpTempEmu.mod");
                    Assert.Contains("PROC mppEmu()", File.ReadAllText(module));
                    // The program was never exported: its targets and moves still carry the names the export gives.
                    string rapid = string.Concat(Directory.GetFiles(Path.GetDirectoryName(module), "*.mod", SearchOption.AllDirectories).Select(File.ReadAllText));
                    Assert.Contains("CONST robtarget ", rapid);
                    Assert.DoesNotContain("CONST robtarget :=", rapid);
                    Assert.DoesNotMatch(@"Move\w+ ,", rapid);
                    Field<CheckBox>(panel, "UseDefaultToolModelcheckBox").Checked = false;
                    Field<ComboBox>(panel, "WorkpiececomboBox").SelectedItem = c.Box;
                    Field<ComboBox>(panel, "ToolModelcomboBox").SelectedItem = cutter;
                    bool running = false;
                    panel.SimRunOrPause += r => running = r;
                    Button(panel, "Start").Execute();

                    Assert.True(running);
                    Assert.Equal(EmulatorState.Running, emulator.State);
                    Assert.Equal("mPpTempEmu", EmulatorGlobal.RSTask.GetModules().Single().Name);
                    Assert.Equal(SimulationState.Running, Simulator.State);
                    Assert.False(c.Box.Visible);

                    // The timer's work: the tool touches the workpiece, which loses the cutter's box.
                    Part before = emulator.Workpiece.KeyPart;
                    typeof(Timer).GetMethod("OnTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(EmulatorSubtract.myTimer, new object[] { EventArgs.Empty });
                    Part after = emulator.Workpiece.KeyPart;
                    Assert.NotSame(before, after);
                    Assert.Contains(after, EmulatorHelper.CheckStorage().GraphicComponents);
                    Assert.Equal(5 * 6, after.Bodies.Single().Faces.Count);
                    BoundingBox box = after.GetBoundingBox(true), original = c.Box.GetBoundingBox(true);
                    Assert.True(box.min.AlmostEquals(original.min) && box.max.AlmostEquals(original.max));

                    Button(panel, "Stop").Execute();
                    Assert.False(running);
                    Assert.Equal(EmulatorState.Stopped, emulator.State);
                    Assert.Equal(SimulationState.Stopped, Simulator.State);

                    // A second start leaves only its own copy of the workpiece in the storage.
                    Button(panel, "Start").Execute();
                    Assert.Same(emulator.Workpiece.KeyPart, Assert.Single(EmulatorHelper.CheckStorage().GraphicComponents));
                    Button(panel, "Stop").Execute();

                    // A module that cannot be written: the program's speeds and paths stay as they were.
                    File.Delete(module);
                    Directory.CreateDirectory(module);
                    c.Program.enableHome = true;
                    Speedinfo[] speeds = op.CAMPath.Select(n => n.SpeedInfo).ToArray();
                    Assert.ThrowsAny<Exception>(() => new EmulatorRAPID(c.Program).GenerateRAPID());
                    Assert.Equal(speeds, op.CAMPath.Select(n => n.SpeedInfo));
                }
            }
            finally
            {
                GraphicControl.ActiveGraphicControl = null;
                Directory.Delete(vcHome, true);
            }
        }
    }
}
