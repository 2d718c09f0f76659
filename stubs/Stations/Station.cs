// Stand-in for the host's station model (DRAVEVIO.Robotics.RobotStudio.Stations): a station with
// controllers, tasks, data declarations (tool data, work objects) and mechanical units, held in
// memory as plain objects.
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Station : Project
    {
        private readonly RsIrc5ControllerCollection _controllers = new RsIrc5ControllerCollection();

        public static Station ActiveStation { get { return ActiveProject as Station; } }

        public RsTask ActiveTask { get; set; }

        public RsIrc5ControllerCollection Irc5Controllers { get { return _controllers; } }

        public Station(string name) : base(name) { }

        public void AddController(RsIrc5Controller controller)
        {
            controller.Parent = this;
            _controllers.Add(controller);
        }
    }

    public class RsIrc5ControllerCollection : List<RsIrc5Controller>
    {
    }

    public partial class RsIrc5Controller : ProjectObject
    {
        private readonly List<RsTask> _tasks = new List<RsTask>();
        private readonly List<RsMechanicalUnit> _units = new List<RsMechanicalUnit>();

        public IList<RsTask> Tasks { get { return _tasks; } }

        public IList<RsMechanicalUnit> MechanicalUnits { get { return _units; } }

        /// <summary>
        /// The virtual controller's system folder (HOME and the RAPID files under it): a folder on
        /// this machine, by default the controller's name under VirtualControllerSettings.Folder.
        /// </summary>
        public string SystemPath { get; set; }

        public RsIrc5Controller(string name) : base(name)
        {
            SystemPath = System.IO.Path.Combine(VirtualControllerSettings.Folder, name);
        }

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

        /// <summary>The controller's logical axis numbers of a unit: 1 to 6 for a robot, 7 on for external axes in the order they were added.</summary>
        internal int[] LogicalAxesOf(RsMechanicalUnit unit)
        {
            int first = 7;
            if (unit.Mechanism.MechanismType != MechanismType.ExternalAxis)
            {
                first = 1;
            }
            else
            {
                foreach (RsMechanicalUnit u in _units)
                {
                    if (u == unit) break;
                    if (u.Mechanism.MechanismType == MechanismType.ExternalAxis) first += u.Mechanism.GetJointValues().Length;
                }
            }
            int[] axes = new int[unit.Mechanism.GetJointValues().Length];
            for (int i = 0; i < axes.Length; i++) axes[i] = first + i;
            return axes;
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

    public partial class RsTask : ProjectObject
    {
        private readonly RsDataDeclarationCollection _data = new RsDataDeclarationCollection();

        private Mechanism _mechanism;

        /// <summary>The robot that the task moves.</summary>
        public Mechanism Mechanism
        {
            get { return _mechanism; }
            set
            {
                _mechanism = value;
                if (value != null) value.Task = this;
            }
        }

        public RsDataDeclarationCollection DataDeclarations { get { return _data; } }

        public RsToolData ActiveTool { get; set; }

        public RsWorkObject ActiveWorkObject { get; set; }

        /// <summary>
        /// A RAPID name: a letter, then letters, digits or underscores, at most 32 characters, and
        /// no reserved word.
        /// </summary>
        public static bool IsValidRapidName(string name)
        {
            if (string.IsNullOrEmpty(name) || name.Length > 32 || !char.IsLetter(name[0]) || name[0] > 'z')
            {
                return false;
            }
            foreach (char c in name)
            {
                if (!(c == '_' || (c >= '0' && c <= '9') || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z')))
                {
                    return false;
                }
            }
            return Array.IndexOf(ReservedWords, name.ToUpperInvariant()) < 0;
        }

        private static readonly string[] ReservedWords =
        {
            "ALIAS", "AND", "BACKWARD", "CASE", "CONNECT", "CONST", "DEFAULT", "DIV", "DO", "ELSE", "ELSEIF", "ENDFOR",
            "ENDFUNC", "ENDIF", "ENDMODULE", "ENDPROC", "ENDRECORD", "ENDTEST", "ENDTRAP", "ENDWHILE", "ERROR", "EXIT",
            "FALSE", "FOR", "FROM", "FUNC", "GOTO", "IF", "INOUT", "LOCAL", "MOD", "MODULE", "NOSTEPIN", "NOT", "NOVIEW",
            "OR", "PERS", "PROC", "RAISE", "READONLY", "RECORD", "RETRY", "RETURN", "STEP", "SYSMODULE", "TEST", "THEN",
            "TO", "TRAP", "TRUE", "TRYNEXT", "UNDO", "VAR", "VIEWONLY", "WHILE", "WITH", "XOR"
        };

        public RsTask(string name) : base(name) { }

        public void AddDataDeclaration(RsDataDeclaration declaration)
        {
            declaration.Parent = this;
            _data.Add(declaration);
        }

        public RsDataDeclarationCollection FindDataDeclarationsByType(Type type)
        {
            RsDataDeclarationCollection found = new RsDataDeclarationCollection();
            found.AddRange(_data.FindAll(d => type.IsInstanceOfType(d)));
            return found;
        }
    }

    public class RsDataDeclaration : ProjectObject
    {
        public RsDataDeclaration(string name) : base(name) { }
    }

    /// <summary>The load a tool puts on the flange: mass (kg), centre of gravity, axes and moments of inertia.</summary>
    public class ToolLoadData
    {
        public double Mass { get; set; }
        public Vector3 Cog { get; set; }
        public Quaternion Aom { get; set; }
        public Vector3 Inertia { get; set; }

        public ToolLoadData()
        {
            Aom = Quaternion.Identity;
        }
    }

    public class RsToolData : RsDataDeclaration
    {
        public bool RobotHold { get; set; }

        public ToolLoadData LoadData { get; private set; }

        /// <summary>The tool centre point; for a held tool, relative to the robot's flange.</summary>
        public Transform Frame { get; private set; }

        public RsToolData(string name) : base(name)
        {
            RobotHold = true;
            Frame = new Transform();
            LoadData = new ToolLoadData();
        }
    }

    public class RsWorkObject : RsDataDeclaration
    {
        public bool RobotHold { get; set; }

        /// <summary>The user frame is fixed (ufprog), as in wobj0, unless set false for one that a mechanical unit moves.</summary>
        public bool UserFrameProgrammed { get; set; } = true;

        /// <summary>The name of the mechanical unit that moves the user frame; empty for a fixed one.</summary>
        public string UserFrameMechanicalUnit { get; set; }

        public Transform UserFrame { get; private set; }

        /// <summary>The object frame, relative to the user frame.</summary>
        public Transform ObjectFrame { get; private set; }

        public RsWorkObject(string name) : base(name)
        {
            UserFrame = new Transform();
            ObjectFrame = new Transform(UserFrame);
            UserFrameMechanicalUnit = string.Empty;
        }

        /// <summary>The size (m) its frame is drawn at, and whether it is shown.</summary>
        public double FrameSize { get; set; } = 0.1;
        public bool UIVisible { get; set; } = true;
    }

    public class RsMechanicalUnit : ProjectObject
    {
        public Mechanism Mechanism { get; private set; }

        public RsTask Task { get; set; }

        public Transform BaseFrame { get { return Mechanism.Transform; } }

        public MechanicalUnitActivationMode ActivationMode { get; set; }

        /// <summary>Whether the program may deactivate the unit.</summary>
        public bool DeactivationAllowed { get; set; }

        public RsMechanicalUnit(Mechanism mechanism, RsTask task) : base(mechanism.Name)
        {
            Mechanism = mechanism;
            Task = task;
        }

        /// <summary>The controller's logical axis number of each joint of the unit.</summary>
        public int[] GetLogicalAxis()
        {
            RsIrc5Controller controller = Parent as RsIrc5Controller;
            return controller == null ? new int[0] : controller.LogicalAxesOf(this);
        }
    }

    public enum MechanicalUnitActivationMode
    {
        Active
    }

    /// <summary>A frame given relative to a parent frame (or to the world when it has none).</summary>
    public class Transform
    {
        public Transform Parent { get; set; }

        public Matrix4 Matrix { get; set; }

        /// <summary>The local position (metres) and rotations about X, Y and Z (radians).</summary>
        public double X { get { return Matrix.Translation.x; } }
        public double Y { get { return Matrix.Translation.y; } }
        public double Z { get { return Matrix.Translation.z; } }
        public double RX { get { return Matrix.EulerZYX.x; } }
        public double RY { get { return Matrix.EulerZYX.y; } }
        public double RZ { get { return Matrix.EulerZYX.z; } }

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

        /// <summary>The local position (metres).</summary>
        public Vector3 Translation
        {
            get { return Matrix.Translation; }
            set { Matrix4 m = Matrix; m.Translation = value; Matrix = m; }
        }
    }
}
