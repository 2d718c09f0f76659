using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// A program in the program view: its operations run in their order and are exported as
    /// "Program {ProgramID}"; with enableHome the robot starts and ends at the home position hp.
    /// </summary>
    public class CAMProgramGroup : CAMGroup
    {
        public CAMProgramGroup()
        {
        }

        /// <summary>A program under parent with the next free ID and a home position at the robot's home.</summary>
        public CAMProgramGroup(CAMGroup parent, string name)
        {
            ProgramID = NextProgramID();
            Name = name;
            hp = HomePosition.AtRobotHome(name + "_HP");
            Parent = parent;
        }

        public int ProgramID { get; set; }

        /// <summary>One more than the highest program ID in the model.</summary>
        internal static int NextProgramID()
        {
            return CAMSetup.Instance.ProgramRoot.Children.OfType<CAMProgramGroup>().Select(p => p.ProgramID).DefaultIfEmpty(0).Max() + 1;
        }

        public bool enableHome { get; set; }

        public HomePosition hp { get; set; }

        /// <summary>The robot targets of the program's operations, in order.</summary>
        [XmlIgnore]
        public List<RobotTarget> RobotTargets
        {
            get { return GetAllOperations().SelectMany(o => o.RobotTargets).ToList(); }
        }

        public override bool CanAccept(CAMObject obj)
        {
            return obj is CAMOperation;
        }

        public override CAMObject Clone()
        {
            CAMProgramGroup copy = new CAMProgramGroup { Name = Name, Status = Status, ProgramID = ProgramID, enableHome = enableHome };
            copy.hp = hp == null ? null : hp.Clone();
            copy.Parent = Parent;
            return copy;
        }

        /// <summary>Deletes the program and its operations.</summary>
        public override void Delete()
        {
            foreach (CAMOperation op in Children.OfType<CAMOperation>().ToArray())
            {
                op.Delete();
            }
            base.Delete();
        }
    }

    /// <summary>
    /// Where a program starts or ends: the robot's joints (radians), external axes, configuration
    /// and the TCP frame there (metres, in the world). A start home position lists the programs
    /// that end at it.
    /// </summary>
    public class HomePosition
    {
        public enum PosType
        {
            Start,
            End
        }

        /// <summary>The number of home positions in the model.</summary>
        public static int hpCount;

        public HomePosition()
        {
            Joints = new double[6];
            ExternalJoints = new double[6];
            Config = new short[4];
            SubscriberList = new List<int>();
            Pos = Matrix4.Identity;
        }

        public string Name { get; set; }

        public double[] Joints { get; set; }

        public double[] ExternalJoints { get; set; }

        public short[] Config { get; set; }

        public Matrix4 Pos { get; set; }

        public PosType Type { get; set; }

        /// <summary>IDs of the programs that end at this (start) home position.</summary>
        public List<int> SubscriberList { get; set; }

        public bool IsType(PosType type)
        {
            return Type == type;
        }

        public void SetType(PosType type)
        {
            Type = type;
        }

        public void RemoveProgramFromSubscribeList(int programId)
        {
            SubscriberList.Remove(programId);
        }

        public HomePosition Clone()
        {
            HomePosition copy = (HomePosition)MemberwiseClone();
            copy.CopyPosition(this);
            copy.SubscriberList = new List<int>(SubscriberList);
            return copy;
        }

        internal void CopyPosition(HomePosition from)
        {
            Joints = (double[])from.Joints.Clone();
            ExternalJoints = (double[])from.ExternalJoints.Clone();
            Config = (short[])from.Config.Clone();
            Pos = from.Pos;
        }

        /// <summary>
        /// The home position of the active task's robot: its home joints, the quarter turns of axes
        /// 1, 4 and 6 as configuration, and the TCP of the active tool there.
        /// </summary>
        internal static HomePosition AtRobotHome(string name)
        {
            HomePosition hp = new HomePosition { Name = name };
            hpCount++;
            RsTask task = Station.ActiveStation == null ? null : Station.ActiveStation.ActiveTask;
            Mechanism robot = task == null ? null : task.Mechanism;
            if (robot == null)
            {
                return hp;
            }
            double[] home = robot.GetHomePosition();
            for (int i = 0; i < System.Math.Min(6, home.Length); i++)
            {
                hp.Joints[i] = home[i];
            }
            int[] axes = { 0, 3, 5 };
            for (int i = 0; i < axes.Length; i++)
            {
                hp.Config[i] = (short)System.Math.Floor(hp.Joints[axes[i]] / (System.Math.PI / 2));
            }
            double[] current = robot.GetJointValues();
            robot.SetJointValues(home, false, true);
            Matrix4 tool = task.ActiveTool == null ? Matrix4.Identity : task.ActiveTool.Frame.Matrix;
            hp.Pos = robot.GetFlanges()[0].GlobalMatrix * tool;
            robot.SetJointValues(current, false, true);
            return hp;
        }
    }
}
