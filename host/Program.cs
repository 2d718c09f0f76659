using System;
using System.IO;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Host
{
    /// <summary>
    /// The start: does the host's part and no more. It builds a small station through the host
    /// stand-in (a virtual controller with its system folder under the stand-in's setting, a six-axis
    /// robot given by Denavit-Hartenberg parameters, a tool, a work object and a box part), loads the
    /// add-in as the host does (OnLoad, CanActivate, OnActivate) and runs the stand-in's main window
    /// until it is closed. The licence stand-in refuses, so the add-in does not activate; the log says so.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Project.ActiveProject = CreateStation();
            MainWindow window = new MainWindow();

            MainClass addIn = new MainClass();
            addIn.OnLoad();
            new CommandBarButton("DeactivatePowerPac", "Deactivate").ExecuteCommand += (sender, e) => addIn.OnDeactivate();
            string reason;
            if (!addIn.CanActivate(out reason))
            {
                Logger.AddMessage(new LogMessage("The add-in cannot be activated: " + reason, "Host", LogMessageSeverity.Warning));
            }
            else if (!addIn.OnActivate())
            {
                Logger.AddMessage(new LogMessage("The add-in refused to activate.", "Host", LogMessageSeverity.Warning));
            }
            Application.Run(window);
        }

        private static double Deg(double deg) { return deg * System.Math.PI / 180; }

        private static Station CreateStation()
        {
            Station station = new Station("Station");
            RsIrc5Controller controller = new RsIrc5Controller("Controller1");
            Directory.CreateDirectory(Path.Combine(controller.SystemPath, "HOME"));
            station.AddController(controller);
            RsTask task = new RsTask("T_ROB1");
            controller.AddTask(task);

            // Base height, shoulder offset, upper arm, elbow offset, forearm and wrist-to-flange
            // distance of a six-axis arm, in metres.
            DenavitHartenbergParameters[] dh =
            {
                new DenavitHartenbergParameters(0, 0, 0.495, 0),
                new DenavitHartenbergParameters(0.175, Deg(-90), 0, Deg(-90)),
                new DenavitHartenbergParameters(0.9, 0, 0, 0),
                new DenavitHartenbergParameters(0.175, Deg(-90), 0.96, 0),
                new DenavitHartenbergParameters(0, Deg(90), 0, 0),
                new DenavitHartenbergParameters(0, Deg(-90), 0, Deg(180)),
            };
            double[] max = { Deg(180), Deg(150), Deg(75), Deg(400), Deg(120), Deg(400) };
            double[] min = { Deg(-180), Deg(-90), Deg(-180), Deg(-400), Deg(-125), Deg(-400) };
            Matrix4 flange = Matrix4.Identity;
            flange.Translation = new Vector3(0, 0, 0.135);
            Mechanism robot = new Mechanism("Arm_6axis", "Six-axis arm", MechanismType.SerialArmRobot, dh, new JointType[6], min, max, new double[6], flange);
            task.Mechanism = robot;
            controller.AddMechanicalUnit(new RsMechanicalUnit(robot, task));
            station.GraphicComponents.Add(robot);

            RsToolData tool = new RsToolData("tool0");
            RsToolData mill = new RsToolData("tMill");
            mill.Frame.Matrix = new Matrix4(new Vector3(0, 0, 0.2));
            RsWorkObject wobj0 = new RsWorkObject("wobj0");
            RsWorkObject wBox = new RsWorkObject("wBox");
            wBox.UserFrame.Matrix = new Matrix4(new Vector3(0.9, -0.15, 0.2));
            foreach (RsDataDeclaration data in new RsDataDeclaration[] { tool, mill, wobj0, wBox })
            {
                task.AddDataDeclaration(data);
            }
            task.ActiveTool = mill;
            task.ActiveWorkObject = wBox;

            Part box = new Part("Box");
            box.Bodies.Add(Body.CreateSolidBox(Matrix4.Identity, new Vector3(0.3, 0.2, 0.1)));
            box.Transform.Matrix = wBox.UserFrame.Matrix;
            station.GraphicComponents.Add(box);

            station.ActiveTask = task;
            return station;
        }
    }
}
