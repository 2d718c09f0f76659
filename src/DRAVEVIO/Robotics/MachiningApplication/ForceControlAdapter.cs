using System.Linq;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Turns generated CAM operations into the force-control path model of the MFC interface: one
    /// path an operation, one taught target an instruction, in the operation's tool and work object.
    /// </summary>
    public static class ForceControlAdapter
    {
        /// <summary>
        /// A cell named after the operations' program with a path for each operation: the moves
        /// before its first process move are approach targets, those after its last one withdraw
        /// targets. Speeds are the instructions'; zone and force are the cell's defaults for a new
        /// target.
        /// </summary>
        public static MachiningCellV2 TransferData(CAMOperation[] ops)
        {
            MachiningCellV2 cell = new MachiningCellV2();
            if (ops.Length > 0 && ops[0].ProgramParent != null)
            {
                cell.ProjectFileName = ops[0].ProgramParent.Name;
            }
            foreach (CAMOperation op in ops)
            {
                CAMTool tool = op.ToolParent as CAMTool;
                MachiningPath path = new MachiningPath
                {
                    Name = op.ExportName,
                    ToolName = tool == null ? null : tool.ToolDataName,
                    WobjName = op.CAMWorkobj == null ? null : op.CAMWorkobj.WorkObjName
                };
                foreach (CAMInstructionNode node in op.CAMPath)
                {
                    path.Add(new MachiningTarget
                    {
                        Name = node.Name,
                        Status = StatusType.Taught,
                        Move = node.MotionType == MoveType.Joint ? Movement.Joint : Movement.Linear,
                        Force = cell.DefaultTargetPara.ForceMagn,
                        Speed = node.SpeedName,
                        Zone = cell.DefaultTargetPara.ZoneName,
                        Target = ToRobTarget(node.Target1)
                    });
                }
                int first = op.CAMPath.FindIndex(CAMOperation.IsProcessMotion);
                int last = op.CAMPath.FindLastIndex(CAMOperation.IsProcessMotion);
                path.SegmentPath(first - 1, last + 1);
                cell.Add(path);
            }
            return cell;
        }

        /// <summary>The target in its work object: mm, quaternion, axis configuration and external axes (9E+09 where none).</summary>
        private static RobTarget ToRobTarget(RobotTarget target)
        {
            RobTarget rt = new RobTarget();
            Math.Vector3 p = target.MatInActiveWobj.Translation;
            Math.Quaternion q = target.MatInActiveWobj.Quaternion;
            rt.Trans = new Pos { X = (float)p.x, Y = (float)p.y, Z = (float)p.z };
            rt.Rot = new Orient { Q1 = (float)q.q1, Q2 = (float)q.q2, Q3 = (float)q.q3, Q4 = (float)q.q4 };
            rt.Robconf = new ConfData { Cf1 = target.Config[0], Cf4 = target.Config[1], Cf6 = target.Config[2], Cfx = target.Config[3] };
            float[] ex = Enumerable.Range(0, 6).Select(i => (float)(target.ExAxisValues != null && i < target.ExAxisValues.Length
                ? target.ExAxisValues[i] : RobotTarget.INVALID_EXAXIS_VALUE)).ToArray();
            rt.Extax = new ExtJoint { Eax_a = ex[0], Eax_b = ex[1], Eax_c = ex[2], Eax_d = ex[3], Eax_e = ex[4], Eax_f = ex[5] };
            return rt;
        }
    }
}
