// Stand-in for the host's station model (DRAVEVIO.Robotics.RobotStudio.Stations): a station with
// controllers, tasks, data declarations (tool data, work objects) and mechanical units, held in
// memory as plain objects.
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public class Station : Project
    {
        private readonly List<RsIrc5Controller> _controllers = new List<RsIrc5Controller>();

        public static Station ActiveStation { get { return ActiveProject as Station; } }

        public RsTask ActiveTask { get; set; }

        public IList<RsIrc5Controller> Irc5Controllers { get { return _controllers; } }

        public Station() { }

        public Station(string name) : base(name) { }

        public void AddController(RsIrc5Controller controller)
        {
            controller.Parent = this;
            _controllers.Add(controller);
        }
    }

    public class RsIrc5Controller : ProjectObject
    {
        private readonly List<RsTask> _tasks = new List<RsTask>();
        private readonly List<RsMechanicalUnit> _units = new List<RsMechanicalUnit>();

        public IList<RsTask> Tasks { get { return _tasks; } }

        public IList<RsMechanicalUnit> MechanicalUnits { get { return _units; } }

        public RsIrc5Controller(string name) : base(name) { }

        public void AddTask(RsTask task)
        {
            task.Parent = this;
            _tasks.Add(task);
        }

        public void AddMechanicalUnit(RsMechanicalUnit unit)
        {
            unit.Parent = this;
            _units.Add(unit);
        }

        /// <summary>The mechanical units that the task moves, in the active station.</summary>
        public static RsMechanicalUnit[] FindMechanicalUnitsByTask(RsTask task)
        {
            List<RsMechanicalUnit> units = new List<RsMechanicalUnit>();
            RsIrc5Controller controller = task.Parent as RsIrc5Controller;
            if (controller != null)
            {
                units.AddRange(controller._units.FindAll(u => u.Task == task));
            }
            return units.ToArray();
        }
    }

    public class RsTask : ProjectObject
    {
        private readonly List<RsDataDeclaration> _data = new List<RsDataDeclaration>();

        /// <summary>The robot that the task moves.</summary>
        public Mechanism Mechanism { get; set; }

        public IList<RsDataDeclaration> DataDeclarations { get { return _data; } }

        public RsTask(string name) : base(name) { }

        public void AddDataDeclaration(RsDataDeclaration declaration)
        {
            declaration.Parent = this;
            _data.Add(declaration);
        }

        public IList<RsDataDeclaration> FindDataDeclarationsByType(Type type)
        {
            return _data.FindAll(d => type.IsInstanceOfType(d));
        }
    }

    public class RsDataDeclaration : ProjectObject
    {
        public RsDataDeclaration(string name) : base(name) { }
    }

    public class RsToolData : RsDataDeclaration
    {
        public bool RobotHold { get; set; }

        /// <summary>The tool centre point; for a held tool, relative to the robot's flange.</summary>
        public Transform Frame { get; private set; }

        public RsToolData(string name) : base(name)
        {
            RobotHold = true;
            Frame = new Transform();
        }
    }

    public class RsWorkObject : RsDataDeclaration
    {
        public bool RobotHold { get; set; }

        public Transform UserFrame { get; private set; }

        /// <summary>The object frame, relative to the user frame.</summary>
        public Transform ObjectFrame { get; private set; }

        public RsWorkObject(string name) : base(name)
        {
            UserFrame = new Transform();
            ObjectFrame = new Transform(UserFrame);
        }
    }

    public class RsMechanicalUnit : ProjectObject
    {
        public Mechanism Mechanism { get; private set; }

        public RsTask Task { get; set; }

        public Transform BaseFrame { get { return Mechanism.Transform; } }

        public RsMechanicalUnit(Mechanism mechanism, RsTask task) : base(mechanism.Name)
        {
            Mechanism = mechanism;
            Task = task;
        }

        /// <summary>The number of logical axes the controller gives the unit: one for each joint.</summary>
        public int GetLogicalAxis()
        {
            return Mechanism.GetJointValues().Length;
        }
    }

    /// <summary>A frame given relative to a parent frame (or to the world when it has none).</summary>
    public class Transform
    {
        public Transform Parent { get; set; }

        public Matrix4 Matrix { get; set; }

        public Matrix4 GlobalMatrix
        {
            get { return Parent == null ? Matrix : Parent.GlobalMatrix * Matrix; }
            set { Matrix = Parent == null ? value : Parent.GlobalMatrix.Inverse() * value; }
        }

        public Transform() : this(null) { }

        public Transform(Transform parent)
        {
            Parent = parent;
            Matrix = Matrix4.Identity;
        }
    }
}
