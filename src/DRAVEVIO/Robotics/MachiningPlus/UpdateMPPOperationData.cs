/*
 * Applies reloaded path procedures to the matching CAM operations, then recalculates each changed
 * operation's robot path. UpdateParserResult2Mpp gathers every path procedure from the parsed
 * controllers and finds the target operation by program and operation ID. It then merges the
 * reloaded instructions into the operation's CAMPath in three passes: it updates nodes that match,
 * adds nodes for new instructions, and restores the reload order. Each merged operation is then
 * passed to RecalculatePathAfterReload, which sends its targets to ConvertCalculator and sets the
 * operation to be recalculated.
 */
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Reload;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    class UpdateMPPOperationData
    {
        /// <summary>
        /// Gathers every existing Target1 and Target2 of the operation's CAMPath, in path order,
        /// and passes them to ConvertCalculator.UpdateRobotPath with the operation's own convert
        /// settings.
        /// </summary>
        public static void RecalculatePathAfterReload(CAMOperation opr)
        {

            // A null operation returns at once without touching the preview or the recalculation
            // flag.
            if (opr == null)
            {
                return;
            }

            // These two lists run in parallel: entry k of the matrix list is the MatInActiveWobj
            // of entry k of the target list.
            List<Matrix4> mTargetMatInActiveWobjList = new List<Matrix4>();
            List<RobotTarget> mTargetList = new List<RobotTarget>();
            PathConvertSettings ps = opr.GetPathConvertSetting();

            for (int i = 0; i < opr.CAMPath.Count; i++)
            {
                CAMInstructionNode ln = opr.CAMPath[i];

                if (ln.Target1 != null)
                {
                    mTargetMatInActiveWobjList.Add(ln.Target1.MatInActiveWobj);
                    mTargetList.Add(ln.Target1);
                }

                // For Target2 the two Add calls are in the other order, which still keeps both
                // lists the same length and aligned.
                if (ln.Target2 != null)
                {
                    mTargetList.Add(ln.Target2);
                    mTargetMatInActiveWobjList.Add(ln.Target2.MatInActiveWobj);
                }
            }

            ConvertCalculator.UpdateRobotPath(null, mTargetList, mTargetMatInActiveWobjList, ps);

            // Refreshes whichever operation node is selected in the tree, which need not be opr.
            if (ONT.Instance.SelectedNode is NodeOperation)
            {
                (ONT.Instance.SelectedNode as NodeOperation).RefreshPreview();
            }

            // The recalculation flag is set only after UpdateRobotPath has run on the new targets.
            opr.GetOperationData().NeedRecalculate = true;
        }
        /// <summary>
        /// Runs after reload parsing. Path procedures that name an unknown program or operation are
        /// skipped, and every other one rewrites its operation's CAMPath to match the reloaded
        /// instructions.
        /// </summary>
        public static void UpdateParserResult2Mpp(List<MppController> result)
        {
            CAMSetup camSetUp = CAMSetup.Instance;
            List<MppPathProcedure> pathsReload = new List<MppPathProcedure>();
            // Flattens every path procedure of every task of every controller into one list before
            // any operation is changed.
            foreach (MppController controller in result)
            {
                foreach (MppTask task in controller.Tasks)
                {
                    foreach (MppPathProcedure path in task.RapidFilesFolder.PathProcedures)
                    {
                        pathsReload.Add(path);
                    }
                }
            }

            // 更新速度信息
            SpeeddataLoader.LoadSpeeddataValue(result);
            // Both loaders run once over the whole result, before any path procedure is applied.
            ZonedataLoader.LoadCustomizedZonedataValue(result);

            /// 更新所需要的参数:<see cref="RobotInstructionNode.NumberName"></see>、<see cref="RobotInstructionNode.InsiteName"></see>、
            /// <see cref="RobotInstructionNode.Target1"></see>、<see cref="RobotInstructionNode.Target2"></see>、
            /// <see cref="RobotInstructionNode.SpeedInfo"></see>、
            /// <see cref="RobotInstructionNode.MotionType"></see>、
            /// <see cref="CAMOperation.CAMPath"></see>
            foreach (MppPathProcedure path in pathsReload)
            {
                // 查找program_id
                CAMProgramGroup program = camSetUp.FindProgramByID(path.ProgramId);
                // A missing program or operation skips only that path procedure with continue,
                // so the remaining path procedures are still applied.
                if (program == null)
                {
                    continue;
                }
                CAMOperation operation;
                // Operation IDs are matched only within the program found above. If several match,
                // Find returns the first.
                if (program.GetAllOperations().ToList().Exists(item => item.OperationID == path.OperationId))
                {
                    operation = program.GetAllOperations().ToList().Find(item => item.OperationID == path.OperationId);
                }
                else
                {
                    RALogger.Warning($"Operation reload failed. Detail: Program ID - {path.ProgramId}, Operation ID - {path.OperationId}.");
                    continue;
                }

                DRAVEVIO.Robotics.Process.Machining.PathConvertSettings ps = operation.GetPathConvertSetting();
                // path.Instructions stays intact for the later passes, while copy_pathList is used
                // up as matches are found. sr_instructions keeps CAMPath as it was before any node
                // is removed.
                var sr_pathList = new DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppInstructionBase[path.Instructions.Count];
                path.Instructions.CopyTo(sr_pathList);
                var copy_pathList = sr_pathList.ToList();
                var sr_instructions = new CAMInstructionNode[operation.CAMPath.Count];
                operation.CAMPath.CopyTo(sr_instructions);
                var copy_instructions = sr_instructions.ToList();
                // First pass: option records whether CAMPath node i found a reloaded instruction
                // with the same name and a compatible motion type. Walking i backwards lets
                // unmatched nodes be removed by index without skipping any.
                bool option = false;

                // 移除了具有冗余指令的路径，已将冗余指令用CAMPath包含的指令来替代
                for (int i = operation.CAMPath.Count - 1; i >= 0 ; i--)
                {
                    option = false;
                    for (int j = copy_pathList.Count - 1; j >= 0 ; j--)
                    {
                        if (operation.CAMPath[i].NumberName == copy_pathList[j].Name)
                        {
                            // The speed is taken on any name match, even when the motion type then
                            // fails to match and the scan goes on to other entries.
                            Speedinfo speed = DRAVEVIO.Robotics.MachiningApplication.CAMSetup.Instance.Preferences.SpeedList.Find(item => item.Name == copy_pathList[j].SpeedData.Name);
                            if (speed != null)
                            {
                                operation.CAMPath[i].SpeedInfo = speed;
                            }

                            // Circular nodes take both targets from a MoveC or TriggC instruction:
                            // FirstTarget goes to Target1 and LastTarget goes to Target2.
                            if (copy_pathList[j] is DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveC && operation.CAMPath[i].MotionType == MoveType.CIR)
                            {
                                DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveC moveC = (DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveC)copy_pathList[j];
                                operation.CAMPath[i].Target2.MatInActiveWobj = moveC.LastTarget.Value.MatrixFromTarget();
                                operation.CAMPath[i].Target1.MatInActiveWobj = moveC.FirstTarget.Value.MatrixFromTarget();
                                option = true;
                                // Removing the used entry means a second node with the same name
                                // cannot claim it, and the entries left over are the new
                                // instructions.
                                copy_pathList.Remove(copy_pathList[j]);
                                break;
                            }
                            else if((copy_pathList[j] is DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger.MppTriggC) && (operation.CAMPath[i].MotionType == MoveType.CIR))
                            {
                                DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger.MppTriggC moveC = (DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger.MppTriggC)copy_pathList[j];
                                operation.CAMPath[i].Target2.MatInActiveWobj = moveC.LastTarget.Value.MatrixFromTarget();
                                operation.CAMPath[i].Target1.MatInActiveWobj = moveC.FirstTarget.Value.MatrixFromTarget();
                                option = true;
                                copy_pathList.Remove(copy_pathList[j]);
                                break;
                            }

                            else if (copy_pathList[j] is DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveL && operation.CAMPath[i].MotionType == MoveType.Ldl)
                            {
                                // Linear nodes use only Target1.
                                DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveL moveL = (DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveL)copy_pathList[j];
                                operation.CAMPath[i].Target1.MatInActiveWobj = moveL.Target.Value.MatrixFromTarget();
                                option = true;
                                copy_pathList.Remove(copy_pathList[j]);
                                break;
                            }
                            else if ((copy_pathList[j] is DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger.MppTriggL) && (operation.CAMPath[i].MotionType == MoveType.Ldl))
                            {
                                DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveL moveL = (DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger.MppTriggL)copy_pathList[j];
                                operation.CAMPath[i].Target1.MatInActiveWobj = moveL.Target.Value.MatrixFromTarget();
                                option = true;
                                copy_pathList.Remove(copy_pathList[j]);
                                break;
                            }
                        }
                    }
                    // A node with no compatible reloaded instruction is dropped from CAMPath.
                    if (!option)
                    {
                        operation.CAMPath.Remove(operation.CAMPath[i]);
                    }
                }

                // 增加了路径中不具有冗余的指令
                // 创建新指令来适应新增加指令，所有的参数均按照pathsReload中的参数重新构建；
                for (int i = 0; i < path.Instructions.Count; i++)
                {
                    // Second pass: only instructions still left in copy_pathList, which means no
                    // node claimed them, get a new node.
                    if (copy_pathList.IndexOf(path.Instructions[i]) == -1)
                    {
                        continue;
                    }
                    CAMInstructionNode node;
                    // The first instruction is cloned from the original first node. Later ones are
                    // cloned from the node named after the previous instruction, which may be a
                    // node added earlier in this same loop.
                    if (i == 0)
                    {
                        node = sr_instructions[0].Clone() as CAMInstructionNode;
                    }
                    else
                    {
                        node = operation.CAMPath.Find(item => item.NumberName == path.Instructions[i - 1].Name).Clone() as CAMInstructionNode;
                    }
                    node.NumberName = path.Instructions[i].Name;
                    node.InsiteName = path.Instructions[i].Name;
                    if (path.Instructions[i] is DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveC)
                    {
                        DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveC moveC = (DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveC)path.Instructions[i];
                        // Target2 is cloned from Target1 before Target1 is overwritten, so both
                        // share the template's other target settings. Instructions that are
                        // neither MoveC nor MoveL keep the template's targets and motion type.
                        RobotTarget target2 = node.Target1.Clone();
                        node.Target1.MatInActiveWobj = moveC.FirstTarget.Value.MatrixFromTarget();
                        target2.MatInActiveWobj = moveC.LastTarget.Value.MatrixFromTarget();
                        node.Target2 = target2;
                        node.MotionType = MoveType.CIR;
                    }
                    else if (path.Instructions[i] is DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveL)
                    {
                        DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveL moveL = (DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveL)path.Instructions[i];
                        node.Target1.MatInActiveWobj = moveL.Target.Value.MatrixFromTarget();
                        node.MotionType = MoveType.Ldl;
                    }
                    Speedinfo speed = DRAVEVIO.Robotics.MachiningApplication.CAMSetup.Instance.Preferences.SpeedList.Find(item => item.Name == path.Instructions[i].SpeedData.Name);
                    if (speed != null)
                    {
                        node.SpeedInfo = speed;
                    }
                    // New nodes go at the end. The third pass puts them in order.
                    operation.CAMPath.Add(node);
                }

                //将复制路径还原
                var sr_instructions2 = new CAMInstructionNode[operation.CAMPath.Count];
                // Third pass: takes a snapshot of the merged nodes, then rebuilds CAMPath in the
                // same order as path.Instructions.
                operation.CAMPath.CopyTo(sr_instructions2);
                var copy_instructions2 = sr_instructions2.ToList();
                operation.CAMPath.Clear();

                // 将路径复原
                foreach (var instruction in path.Instructions)
                {
                    CAMInstructionNode inst;
                    // A node is found by both name and motion type, CIR for MoveC or TriggC and
                    // Ldl otherwise. When names repeat, the first node that fits is used.
                    if (instruction is DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveC || instruction is DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger.MppTriggC)
                    {
                        inst = copy_instructions2.Find(item => item.NumberName == instruction.Name && item.MotionType == MoveType.CIR);
                    }
                    else
                    {
                        inst = copy_instructions2.Find(item => item.NumberName == instruction.Name && item.MotionType == MoveType.Ldl);
                    }
                    // Reloaded instructions with no fitting node are left out of the rebuilt path.
                    if (inst != null)
                    {
                        operation.CAMPath.Add(inst);
                    }
                }
                // Example: CAMPath [A Ldl, B CIR] with reload [A MoveL, C MoveL, B MoveC]. A and B
                // are updated in place, C is cloned from A and added, and the final order is A, C,
                // B.
                RecalculatePathAfterReload(operation);
                RALogger.Info($"Operation reload done. Detail: name - {operation.Name}, Program ID - {path.ProgramId}, Operation ID - {path.OperationId}.");
            }
        }
    }
}
