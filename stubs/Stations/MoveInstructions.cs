// Stand-in for the host's move instructions and the station side of a virtual controller
// (DRAVEVIO.Robotics.RobotStudio.Stations): a move instruction names its targets in its arguments and
// its description gives its motion type; a target's frame is its robtarget's; a task finds its targets
// by their robtarget's name, has an entry routine and takes part in simulation or not; a controller
// shows its tasks and units as children and its connection to the running virtual controller, which
// is connected while its system folder exists; a robot's TCP trace is drawing, which the stand-in does
// not keep.
using System.Collections.Generic;
using System.IO;
using DRAVEVIO.Robotics.Controllers;
using global::RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum MotionType
    {
        Joint,
        Linear,
        Circular,
        FreeMotion,
        InverseKinematics
    }

    public class RsMoveInstructionDescription : RsInstructionDescription
    {
        public MotionType MotionType { get; private set; }

        public RsMoveInstructionDescription(string name, MotionType motionType) : base(name)
        {
            MotionType = motionType;
        }
    }

    /// <summary>A move instruction, e.g. "MoveL p10" or "MoveC p11, p12": its targets are named in the arguments ToPoint, CirPoint and ViaPoint.</summary>
    public class RsMoveInstruction : RsInstruction
    {
        public RsMoveInstruction(string instructionName, string toPoint) : base(instructionName)
        {
            InstructionArguments.Add(new RsInstructionArgument("ToPoint", toPoint));
        }

        public RsMoveInstruction(string instructionName, string cirPoint, string toPoint) : this(instructionName, toPoint)
        {
            InstructionArguments.Add(new RsInstructionArgument("CirPoint", cirPoint));
        }

        public RsInstructionArgument GetToPointArgument() { return InstructionArguments.Find(a => a.Name == "ToPoint"); }

        public RsInstructionArgument GetCirPointArgument() { return InstructionArguments.Find(a => a.Name == "CirPoint"); }

        public RsInstructionArgument GetViaPointArgument() { return InstructionArguments.Find(a => a.Name == "ViaPoint"); }
    }

    public partial class RsPathProcedure
    {
        /// <summary>Adds an instruction at the end; the procedure becomes its parent.</summary>
        public void AddInstruction(RsInstruction instruction)
        {
            instruction.Parent = this;
            Instructions.Add(instruction);
        }
    }

    public partial class RsTarget
    {
        /// <summary>The target's frame: its robtarget's, in its work object.</summary>
        public Transform Transform { get { return RobTarget.Frame; } }
    }

    public partial class RsTask
    {
        /// <summary>The targets that show the robtarget of that name.</summary>
        public RsTarget[] FindTargetsByRobTarget(string robTargetName)
        {
            return _targets.FindAll(t => t.RobTarget.Name == robTargetName).ToArray();
        }

        /// <summary>The routine the task's program starts at.</summary>
        public string EntryPoint { get; set; }

        /// <summary>Whether the task's program runs in the station's simulation.</summary>
        public bool Simulate { get; set; }
    }

    public partial class RsIrc5Controller
    {
        private VirtualControllerSystem _virtualController;

        public IEnumerable<ProjectObject> Children
        {
            get
            {
                foreach (RsTask task in Tasks) yield return task;
                foreach (RsMechanicalUnit unit in MechanicalUnits) yield return unit;
            }
        }

        public ApiControllerConnection ControllerConnection
        {
            get { return new ApiControllerConnection(Directory.Exists(SystemPath) ? ApiControllerConnectionState.Connected : ApiControllerConnectionState.Disconnected); }
        }

        /// <summary>The running virtual controller of this station controller.</summary>
        internal VirtualControllerSystem VirtualController
        {
            get { return _virtualController ?? (_virtualController = new VirtualControllerSystem(this)); }
        }
    }

    public partial class Mechanism
    {
        public bool TraceTCP { get; set; }

        public void ClearTrace()
        {
        }
    }
}

namespace RobotStudio.API.Internal
{
    public enum ApiControllerConnectionState
    {
        Disconnected,
        Connected
    }

    public class ApiControllerConnection
    {
        public ApiControllerConnectionState State { get; private set; }

        public ApiControllerConnection(ApiControllerConnectionState state) { State = state; }
    }
}
