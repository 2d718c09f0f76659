using System;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>
    /// A small station made through the host stand-in, as the host opens one: a controller with
    /// one task, a six-axis robot given by Denavit-Hartenberg parameters, tool0 and wobj0.
    /// </summary>
    internal class TestStation
    {
        public Station Station;
        public RsTask Task;
        public Mechanism Robot;
        public RsToolData Tool;
        public RsWorkObject WorkObject;

        static TestStation()
        {
            // The version check reads its pages through the system's proxy: a closed port on this
            // machine, so every request fails at once and none leaves it.
            System.Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:1");
        }

        public static double Deg(double deg) { return deg * System.Math.PI / 180; }

        public static Mechanism CreateRobot()
        {
            // An arm of the kind 007 Kin solves: base height, shoulder offset, upper arm, elbow
            // offset, forearm and wrist-to-flange distance, in metres.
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
            return new Mechanism("Arm_6axis", "Six-axis arm", MechanismType.SerialArmRobot, dh, new JointType[6], min, max, new double[6], flange);
        }

        public static TestStation Open()
        {
            TestStation s = new TestStation();
            s.Station = new Station("Station");
            RsIrc5Controller controller = new RsIrc5Controller("Controller1");
            s.Station.AddController(controller);
            s.Task = new RsTask("T_ROB1");
            controller.AddTask(s.Task);
            s.Robot = CreateRobot();
            s.Task.Mechanism = s.Robot;
            controller.AddMechanicalUnit(new RsMechanicalUnit(s.Robot, s.Task));
            s.Tool = new RsToolData("tool0");
            s.WorkObject = new RsWorkObject("wobj0");
            s.Task.AddDataDeclaration(s.Tool);
            s.Task.AddDataDeclaration(s.WorkObject);
            s.Station.ActiveTask = s.Task;
            Project.ActiveProject = s.Station;
            Project.UndoContext.Clear();
            return s;
        }
    }
}
