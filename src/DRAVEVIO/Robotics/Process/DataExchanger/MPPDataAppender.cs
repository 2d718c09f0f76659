/*
 * Copies machining data from a loaded process entity onto the matching objects of the current CAM
 * setup and counts what matched. ProcessAppendFunc first runs the robot layout append, then walks
 * local programs, their operations and their path nodes. It pairs each one with source items by
 * comparing the local Name against the source ProperName. For each matched node it calls
 * CAMInstructionNodeAppendFunc, which copies frames and targets, copies speed data through
 * SpeedInfoAppendFunc, and translates the motion and process enums. The shared CAMSetup singleton
 * is changed in place, and the returned ValidCount holds local totals beside matched totals.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    public static class MPPDataAppender
    {
        /// <summary>
        /// Overwrites one local instruction node with the data of its source wrapper, but only when
        /// the two names are equal; otherwise the node is left untouched.
        /// </summary>
        public static void CAMInstructionNodeAppendFunc(ref CAMInstructionNode localCAMNode, MachInstNodeWrapper syncMachiningNode)
        {
            // The name check is repeated here, so the method can be called with any pair without
            // risking data from an unrelated node.
            if (localCAMNode.Name != syncMachiningNode.ProperName)
                return;
            // Each frame pair is split across the node: PositionInfo takes the source's current
            // matrix and PositionInfo2 takes the matching "Next" matrix, for the RCS, CCS and TCS
            // frames alike.
            CommonDataAppender.SMatrix4toMatrixAppendFunc(ref localCAMNode.PositionInfo.RCSMat, syncMachiningNode.RCSNode.RCSMat, true);
            CommonDataAppender.SMatrix4toMatrixAppendFunc(ref localCAMNode.PositionInfo2.RCSMat, syncMachiningNode.RCSNode.RCSMatNext, true);
            CommonDataAppender.SMatrix4toMatrixAppendFunc(ref localCAMNode.PositionInfo.CCSMat, syncMachiningNode.CCSNode.CCSMat, true);
            CommonDataAppender.SMatrix4toMatrixAppendFunc(ref localCAMNode.PositionInfo2.CCSMat, syncMachiningNode.CCSNode.CCSMatNext, true);
            CommonDataAppender.SMatrix4toMatrixAppendFunc(ref localCAMNode.PositionInfo.TCSMat, syncMachiningNode.TCSNode.TCSMat, true);
            CommonDataAppender.SMatrix4toMatrixAppendFunc(ref localCAMNode.PositionInfo2.TCSMat, syncMachiningNode.TCSNode.TCSMatNext, true);
            // The targets are replaced by the helper's return value rather than filled through
            // ref, so the result must be assigned back to the node.
            localCAMNode.Target1 = CommonDataAppender.TargetNode2RobotTargetAppendFunc(localCAMNode.Target1,
                syncMachiningNode.RobotInstructionNode.Target1, true);
            localCAMNode.Target2 = CommonDataAppender.TargetNode2RobotTargetAppendFunc(localCAMNode.Target2,
                syncMachiningNode.RobotInstructionNode.Target2, true);
            // Speed is copied before the enums, and nothing after this line touches the speed
            // fields.
            SpeedInfoAppendFunc(ref localCAMNode, syncMachiningNode.RobotInstructionNode.Speedinfo);
            // Each RAPID move kind maps to the MoveType of the same name. Any value not listed
            // becomes MoveType.Invalid instead of throwing.
            switch (syncMachiningNode.RobotInstructionNode.MotionType)
            {
                case RapidMoveType.MoveL:
                    localCAMNode.MotionType = MoveType.MoveL;
                    break;
                case RapidMoveType.MoveJ:
                    localCAMNode.MotionType = MoveType.MoveJ;
                    break;
                case RapidMoveType.MoveC:
                    localCAMNode.MotionType = MoveType.MoveC;
                    break;
                case RapidMoveType.MoveAbsJ:
                    localCAMNode.MotionType = MoveType.MoveAbsJ;
                    break;
                default:
                    localCAMNode.MotionType = MoveType.Invalid;
                    break;
            }

            // Converts between the two ProcessType enums by name. Every listed member has a
            // counterpart, and any other value falls back to Invalid.
            switch (syncMachiningNode.RobotInstructionNode.ProcessType)
            {
                case Machining.CommonData.ProcessType.Arc:
                    localCAMNode.ProcessType = Machining.ProcessType.Arc;
                    break;
                case Machining.CommonData.ProcessType.Drill:
                    localCAMNode.ProcessType = Machining.ProcessType.Drill;
                    break;
                case Machining.CommonData.ProcessType.DrillGundrill:
                    localCAMNode.ProcessType = Machining.ProcessType.DrillGundrill;
                    break;
                case Machining.CommonData.ProcessType.ExternalMachine:
                    localCAMNode.ProcessType = Machining.ProcessType.ExternalMachine;
                    break;
                case Machining.CommonData.ProcessType.IndependentAxes:
                    localCAMNode.ProcessType = Machining.ProcessType.IndependentAxes;
                    break;
                case Machining.CommonData.ProcessType.IndependentCoord:
                    localCAMNode.ProcessType = Machining.ProcessType.IndependentCoord;
                    break;
                case Machining.CommonData.ProcessType.Machining:
                    localCAMNode.ProcessType = Machining.ProcessType.Machining;
                    break;
                case Machining.CommonData.ProcessType.Milling:
                    localCAMNode.ProcessType = Machining.ProcessType.Milling;
                    break;
                case Machining.CommonData.ProcessType.Move:
                    localCAMNode.ProcessType = Machining.ProcessType.Move;
                    break;
                case Machining.CommonData.ProcessType.Normal:
                    localCAMNode.ProcessType = Machining.ProcessType.Normal;
                    break;
                case Machining.CommonData.ProcessType.PostTouch:
                    localCAMNode.ProcessType = Machining.ProcessType.PostTouch;
                    break;
                case Machining.CommonData.ProcessType.PreTouch:
                    localCAMNode.ProcessType = Machining.ProcessType.PreTouch;
                    break;
                case Machining.CommonData.ProcessType.SpindleRotate:
                    localCAMNode.ProcessType = Machining.ProcessType.SpindleRotate;
                    break;
                case Machining.CommonData.ProcessType.Waterjet:
                    localCAMNode.ProcessType = Machining.ProcessType.Waterjet;
                    break;
                default:
                    localCAMNode.ProcessType = Machining.ProcessType.Invalid;
                    break;
            }
        }
        /// <summary>
        /// Copies the source speed value into the node's Speed field and the remaining speed
        /// settings into its SpeedInfo. The display name becomes the local name, and Oritation
        /// feeds Ori.
        /// </summary>
        public static void SpeedInfoAppendFunc(ref CAMInstructionNode targeData, DRAVEVIO.Robotics.Process.Machining.CommonData.SpeedInfo resData)
        {
            targeData.Speed = resData.SpeedValue;
            targeData.SpeedInfo.Name = resData.DisPlayName;
            targeData.SpeedInfo.isSystem = resData.IsSystem;
            targeData.SpeedInfo.Leax = resData.Leax;
            targeData.SpeedInfo.Ori = resData.Oritation;
            targeData.SpeedInfo.Reax = resData.Reax;
            targeData.SpeedInfo.TCP = resData.TCP;
        }
        /// <summary>
        /// Append the data from the file to the CAMProject
        /// </summary>
        public static ValidCount ProcessAppendFunc(DRAVEVIO.Robotics.Process.Machining.CommonData.ProcessEntity resProcessEntity)
        {
            // Any exception in the walk is logged and turns the whole result into null, so callers
            // must check for null before reading the counts.
            try
            {
                // The layout is appended before any program matching starts.
                LayoutAppender.LayoutRobotAppendFunc(resProcessEntity);
                int resProgramCount = resProcessEntity.Data.ProgramCollection.Count;
                int localProgramCount = CAMSetup.Instance.ProgramRoot.Children.Count;
                List<CAMObject> localChildren = CAMSetup.Instance.ProgramRoot.Children;
                List<MachProgram> resChildren = resProcessEntity.Data.ProgramCollection;
                var processResult = new ValidCount();
                // The local instruction-node and operation totals are read only from the second
                // child of the program root. This index must exist, or the catch below returns
                // null.
                processResult.LocalnstructionNodeCount = ((CAMProgramGroup)localChildren[1]).RobotTargets.Count;
                processResult.LocalOperationCount = ((CAMGroup)(CAMProgramGroup)localChildren[1]).GetAllOperations().Length;
                // The local program total is one fewer than the number of root children.
                processResult.LocalProgramCount = localChildren.Count - 1;
                for (int i = 0; i < localProgramCount; i++)
                {
                    // Programs whose name contains either uncategorized marker are skipped, so
                    // they receive no data and are not counted.
                    if (localChildren[i].Name.Contains("Uncategorized") || localChildren[i].Name.Contains("未分类"))
                    {
                        continue;//Not add to the uncategory program 
                    }
                    var localProgram = localChildren[i] as CAMProgramGroup;
                    for (int j = 0; j < resProgramCount; j++)
                    {
                        // Matching is by name only. If two source programs share a name, the local
                        // program is processed twice and ValidProgramCount grows twice.
                        if (resChildren[j].ProperName == localProgram.Name)
                        {
                            int localOperationCount = localProgram.Children.Count;
                            List<MachOperation> resOperationCount = resChildren[j].Data.OperationList;
                            List<CAMObject> localProgramChildren = localProgram.Children;
                            int resOperationListCount = resOperationCount.Count;
                            //Append Operation
                            for (int k = 0; k < localOperationCount; k++)
                            {
                                var localOperation = localProgramChildren[k] as CAMOperation;
                                for (int opCount = 0; opCount < resOperationListCount; opCount++)
                                {
                                    if (resOperationCount[opCount].ProperName == localOperation.Name)
                                    {
                                        int localCamPath = localOperation.CAMPath.Count;
                                        // The recalculation flag is copied once per matched
                                        // operation, before its path nodes are updated.
                                        localOperation.GetOperationData().NeedRecalculate = resOperationCount[opCount].Data.NeedRecalculate;
                                        //Append Node
                                        for (int l = 0; l < localCamPath; l++)
                                        {
                                            CAMInstructionNode localNode = localOperation.CAMPath[l];
                                            List<MachInstNodeWrapper> resNodes = resOperationCount[opCount].Data.PathNodeWrapper;
                                            int resNodeCount = resNodes.Count;
                                            // Every source node with the same name is applied in
                                            // turn. For duplicates, the last match wins and each
                                            // match adds one to ValidInstructionNodeCount; for
                                            // example, two same-named source nodes give a count of
                                            // 2 and leave the second one's data.
                                            for (int instCount = 0; instCount < resNodeCount; instCount++)
                                            {
                                                if (resNodes[instCount].ProperName == localNode.Name)
                                                {
                                                    var syncMachiningNode = resNodes[instCount];
                                                    CAMInstructionNodeAppendFunc(ref localNode, syncMachiningNode);
                                                    processResult.ValidInstructionNodeCount++; ;
                                                }
                                            }
                                        }
                                    }
                                }
                                // This increment runs once for each local operation of a matched
                                // program, whether or not a source operation with its name was
                                // found.
                                processResult.ValidOperationCount++; ;
                            }
                            // Counted once per name match between a local and a source program.
                            processResult.ValidProgramCount++;
                        }
                    }
                }

                return processResult;
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, goes to the log at error
                // severity.
                Logger.AddMessage(new LogMessage(ex.ToString(), LogMessageSeverity.Error));
                return null;
            }
        }
    }
}
