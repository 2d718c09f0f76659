using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using System;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The path data of one operation: the tool path as read from CAM, the robot path converted
    /// from it, and what the export needs besides, such as the tool, the work object and the
    /// events called before and after the path. A ProgramGroupData holds a list of these.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class OperationData
    {
        [ProtoMember(1)]
        public string OperationName
        {
            get;
            set;
        }

        /// <summary>
        /// The operation's name as written into RAPID.
        /// </summary>
        [ProtoMember(2)]
        public string ExportName
        {
            get;
            set;
        }

        [ProtoMember(3)]
        public List<TargetInfo> ToolPath
        {
            get;
            set;
        }

        [ProtoMember(4)]
        public List<RobotInstructionNode> RobotPath
        {
            get;
            set;
        }

        [ProtoMember(5)]
        public List<double> ExAngles
        {
            get;
            set;
        }

        [ProtoMember(6)]
        public List<Boolean> ExFlags
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the event module called before the path; empty for none.
        /// </summary>
        [ProtoMember(7)]
        public string StartEventName
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the event module called after the path; empty for none.
        /// </summary>
        [ProtoMember(8)]
        public string EndEventName
        {
            get;
            set;
        }

        /// <summary>
        /// Set when the tool path or the settings changed since the robot path was converted.
        /// </summary>
        [ProtoMember(9)]
        public bool NeedRecalculate
        {
            get;
            set;
        }

        /// <summary>
        /// The tool of the operation; null uses the tool of its program group.
        /// </summary>
        public RsToolData ToolData
        {
            get;
            set;
        }

        /// <summary>
        /// The work object of the operation; null uses the work object of the station settings.
        /// </summary>
        public RsWorkObject WorkObject
        {
            get;
            set;
        }

        /// <summary>
        /// protobuf-net skips the constructor for this type, and empty lists may come back as null.
        /// The defaults are restored here to match what the constructor sets.
        /// </summary>
        [ProtoAfterDeserialization]
        public void ProtoAfterDeserialization()
        {
            if (ToolPath == null)
            {
                ToolPath = new List<TargetInfo>();
            }

            if (RobotPath == null)
            {
                RobotPath = new List<RobotInstructionNode>();
            }

            if (ExAngles == null)
            {
                ExAngles = new double[6].ToList();
            }

            if (ExFlags == null)
            {
                ExFlags = new bool[6].ToList();
            }
        }

        public OperationData()
        {
            OperationName = string.Empty;
            ExportName = string.Empty;
            StartEventName = string.Empty;
            EndEventName = string.Empty;
            ToolPath = new List<TargetInfo>();
            RobotPath = new List<RobotInstructionNode>();
            ExAngles = new double[6].ToList();
            ExFlags = new bool[6].ToList();
        }

        /// <summary>
        /// The arrays are copied into this operation's lists.
        /// </summary>
        public void SetExtAxisSettings(bool[] exFlags, double[] exAngles)
        {
            ExAngles = exAngles.ToList();
            ExFlags = exFlags.ToList();
        }

        /// <summary>
        /// The targets of the robot path in path order, two for a circular move. A new list is
        /// built on every read; the targets themselves are shared.
        /// </summary>
        public List<RobotTarget> RobotTargets
        {
            get
            {
                List<RobotTarget> targets = new List<RobotTarget>();
                foreach (var node in RobotPath)
                {
                    targets.AddRange(node.Targets);
                }
                return targets;
            }
        }

        /// <summary>
        /// The share of robot targets that are solved, from 0 to 1; -1 when there are no robot
        /// targets yet, meaning the reachability is unknown.
        /// </summary>
        public double Reachablity
        {
            get
            {
                List<RobotTarget> targets = RobotTargets;
                if (targets.Count == 0)
                {
                    return -1;
                }
                return (double)targets.Count(t => t.IsSolved) / targets.Count;
            }
        }

        /// <summary>
        /// Names each instruction of the robot path and its targets as the RAPID export writes
        /// them. Home nodes are skipped, so the names set on home targets when they were created
        /// are kept.
        /// </summary>
        public void UpdateNodeNames()
        {
            foreach (RobotInstructionNode node in RobotPath)
            {
                if (node.ProcessType != ProcessType.HomePosition && node.ProcessType != ProcessType.ChangeToolHomePosition)
                {
                    node.UpdataInsiteName();
                    node.UpdataTargetName();
                }
            }
        }
    }
}
