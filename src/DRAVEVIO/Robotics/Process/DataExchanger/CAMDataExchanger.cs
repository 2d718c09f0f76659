/*
 * Writes an edited process entity back into the CAM setup, and reads one out through
 * CAMConvertDataExtracter for the opposite direction. The appender first sets robot joint values
 * in the active station through LayoutAppender. It then pairs programs and operations from the
 * entity with those held by the CAMConvertSetup singleton by name. For each matched path node it
 * copies targets, speed, motion type and process type from the entity's node wrapper. Programs are
 * paired with their data entries by list position, so Programlist and PathCollectionList, and each
 * Operationlist and OperationDataList, must stay in the same order. The result is a set of totals
 * and match counts, or null after any exception is logged.
 */
using DRAVEVIO.Robotics.CAMApplication;
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using DRAVEVIO.Robotics.RobotStudio;
using System;
using System.Collections.Generic;
namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    public class CAMDataExchanger : DataExchanger
    {
        public override ProcessEntity MapProcess2Context()
        {
            return CAMConvertDataExtracter.ProcessExtractFunc();
        }
        /// <summary>
        /// The ValidCount returned by the appender is dropped here, so a failed append reaches
        /// callers of this method only through the log.
        /// </summary>
        public override void MapContext2Process(ProcessEntity entity)
        {
            CAMConvertDataAppender.ProcessAppendFunc(entity);
        }
    }
    public static class CAMConvertDataAppender
    {
        /// <summary>
        /// Changes the CAM setup's operations and path nodes in place and returns a ValidCount. The
        /// Local counts are totals read from the setup before any matching. The Valid counts grow
        /// only as names and IDs match, so comparing the two shows how much of the setup the entity
        /// reached.
        /// </summary>
        public static ValidCount ProcessAppendFunc(ProcessEntity resProcessEntity)
        {
            try
            {
                // Runs before any path data is touched, so an exception thrown while setting
                // joints skips the whole path update and yields null.
                LayoutAppender.LayoutRobotAppendFunc(resProcessEntity);
                int resProgramCount = resProcessEntity.Data.ProgramCollection.Count;
                int theProgramCount = CAMConvertSetup.Instance.RobotGroupRoot.Programlist.Count;
                List<ProgramGroup> theProgramList = CAMConvertSetup.Instance.RobotGroupRoot.Programlist;
                List<Machining.ProgramGroupData> theProgramDataList = CAMConvertSetup.Instance.RobotGroupRoot.RgData.PathCollectionList;
                var resProgramList = resProcessEntity.Data.ProgramCollection;
                var validCount = new ValidCount();
                validCount.LocalnstructionNodeCount = CAMConvertSetup.Instance.RobotGroupRoot.RgData.RobotPath.Count;
                validCount.LocalOperationCount = 0;
                foreach (var item in theProgramList)
                {
                    validCount.LocalOperationCount += item.Operationlist.Count;
                }
                validCount.LocalProgramCount = theProgramList.Count;
                for (int i = 0; i < theProgramCount; i++)
                {
                    ProgramGroup theProgramGroup = theProgramList[i];
                    // The data entry is taken at the same index as the program group. If
                    // PathCollectionList is shorter, the indexer throws, and the catch turns this
                    // into a logged error and a null result, with nodes from earlier programs
                    // already changed.
                    Machining.ProgramGroupData theProgramGroupData = theProgramDataList[i];
                    for (int j = 0; j < resProgramCount; j++)
                    {
                        // An entity program applies only when its ProperName equals both the
                        // group's Name and the data's ProgName. If several entity programs share
                        // that name, each one is applied in turn and the last one's values win.
                        if (resProgramList[j].ProperName == theProgramGroup.Name && resProgramList[j].ProperName == theProgramGroupData.ProgName)
                        {
                            int theOperationCount = theProgramGroup.Operationlist.Count;
                            _ = theProgramGroupData.OperationDataList.Count;
                            List<Operation> theOperationList = theProgramGroup.Operationlist;
                            List<Machining.OperationData> theOperationDataList = theProgramGroupData.OperationDataList;
                            List<MachOperation> resOperationList = resProgramList[j].Data.OperationList;
                            int resOperationCount = resOperationList.Count;
                            for (int m = 0; m < theOperationCount; m++)
                            {
                                Operation theSingleOperation = theOperationList[m];
                                Machining.OperationData theSingleOperationData = theOperationDataList[m];
                                for (int n = 0; n < resOperationCount; n++)
                                {
                                    // Operations use the same double name test as programs;
                                    // OperationDataList is indexed by m alongside Operationlist.
                                    if (resOperationList[n].ProperName == theSingleOperation.Name && resOperationList[n].ProperName == theSingleOperationData.OperationName)
                                    {
                                        int localRobotPathNodeCount = theSingleOperation.theOperationData.RobotPath.Count;
                                        _ = theSingleOperationData.RobotPath.Count;
                                        // The recalculation flag is pushed to both the operation
                                        // data and the operation, so both report the same state.
                                        theSingleOperationData.NeedRecalculate = resOperationList[n].Data.NeedRecalculate;
                                        theSingleOperationData.NeedRecalculate = resOperationList[n].Data.NeedRecalculate;
                                        theSingleOperation.Recalculate = resOperationList[n].Data.NeedRecalculate;
                                        // Path nodes of the operation and of its data are paired
                                        // by index nodeIndex, so the data RobotPath must be at least as
                                        // long as the operation's path.
                                        for (int nodeIndex = 0; nodeIndex < localRobotPathNodeCount; nodeIndex++)
                                        {
                                            Machining.RobotInstructionNode localRobotPathNode = theSingleOperation.theOperationData.RobotPath[nodeIndex];
                                            Machining.RobotInstructionNode syncSingleRobotPathNode = theSingleOperationData.RobotPath[nodeIndex];
                                            // Wrappers are matched to nodes by ID against the
                                            // operation node's UniqueId, not by position. A node
                                            // with no wrapper of that ID keeps its current values.
                                            List<MachInstNodeWrapper> syncMachWrapperList = resOperationList[n].Data.PathNodeWrapper;
                                            int count = syncMachWrapperList.Count;
                                            for (int wrapperIndex = 0; wrapperIndex < count; wrapperIndex++)
                                            {
                                                if (syncMachWrapperList[wrapperIndex].ID == localRobotPathNode.UniqueId)
                                                {
                                                    MachInstNodeWrapper syncMachInstNodeWrapper = syncMachWrapperList[wrapperIndex];
                                                    // The same wrapper is applied to the operation's
                                                    // node and to the data node at the same index, which
                                                    // keeps the two paths in step. The callee ignores a
                                                    // node whose Name differs from the wrapper's
                                                    // ProperName, yet the count below still grows for
                                                    // it.
                                                    RobotInstructionNodeAppendFunc(ref localRobotPathNode, in syncMachInstNodeWrapper);
                                                    RobotInstructionNodeAppendFunc(ref syncSingleRobotPathNode, in syncMachInstNodeWrapper);
                                                    validCount.ValidInstructionNodeCount++;
                                                }
                                            }
                                        }
                                        // Counts every name-matched operation, including one whose
                                        // nodes found no wrapper.
                                        validCount.ValidOperationCount++;
                                    }
                                }
                                validCount.ValidProgramCount++;
                            }
                        }
                    }
                }
                return validCount;
            }
            catch (Exception ex)
            {
                // The full exception text is logged. Callers must handle a null result, since no
                // partial counts are returned.
                Logger.AddMessage(new LogMessage(ex.ToString(), LogMessageSeverity.Error));
                return null;
            }
        }
        /// <summary>
        /// Overwrites one path node from a wrapper, but only when the node's Name equals the
        /// wrapper's ProperName. Targets are replaced with updated clones, speed fields are copied,
        /// and the two enums are mapped member by member between the CommonData and Machining
        /// types.
        /// </summary>
        public static void RobotInstructionNodeAppendFunc(ref Machining.RobotInstructionNode localRobotPathNode, in MachInstNodeWrapper syncMachInstNodeWrapper)
        {
            if (localRobotPathNode.Name != syncMachInstNodeWrapper.ProperName)
            {
                return;
            }
            // The helper returns a changed clone, or null when the node's current target is null,
            // so a missing Target1 or Target2 stays missing.
            localRobotPathNode.Target1 = CommonDataAppender.TargetNode2RobotTargetAppendFunc(localRobotPathNode.Target1, syncMachInstNodeWrapper.RobotInstructionNode.Target1, false);
            localRobotPathNode.Target2 = CommonDataAppender.TargetNode2RobotTargetAppendFunc(localRobotPathNode.Target2, syncMachInstNodeWrapper.RobotInstructionNode.Target2, false);
            SpeedInfoAppendFunc(ref localRobotPathNode, syncMachInstNodeWrapper.RobotInstructionNode.Speedinfo);
            // Values outside the four listed move types become MoveType.Error rather than keeping
            // the node's previous motion type.
            switch (syncMachInstNodeWrapper.RobotInstructionNode.MotionType)
            {
                case Machining.CommonData.RapidMoveType.MoveAbsJ:
                    localRobotPathNode.MotionType = Machining.MoveType.MoveAbsJ;
                    break;
                case Machining.CommonData.RapidMoveType.MoveJ:
                    localRobotPathNode.MotionType = Machining.MoveType.MoveJ;
                    break;
                case Machining.CommonData.RapidMoveType.MoveL:
                    localRobotPathNode.MotionType = Machining.MoveType.MoveL;
                    break;
                case Machining.CommonData.RapidMoveType.JTrigger:
                    localRobotPathNode.MotionType = Machining.MoveType.JTrigger;
                    break;
                default:
                    localRobotPathNode.MotionType= Machining.MoveType.Error;
                    break;
            }
            // Process types not listed here are written as ProcessType.error, replacing whatever
            // the node held.
            switch (syncMachInstNodeWrapper.RobotInstructionNode.ProcessType)
            {
                case (Machining.CommonData.ProcessType.Burring):
                    localRobotPathNode.ProcessType = Machining.ProcessType.Burring;
                    break;
                case (Machining.CommonData.ProcessType.Deburring):
                    localRobotPathNode.ProcessType = Machining.ProcessType.Deburring;
                    break;
                case (Machining.CommonData.ProcessType.Flanging):
                    localRobotPathNode.ProcessType = Machining.ProcessType.Flanging;
                    break;
                case (Machining.CommonData.ProcessType.Milling):
                    localRobotPathNode.ProcessType = Machining.ProcessType.Milling;
                    break;
                case (Machining.CommonData.ProcessType.Clipping):
                    localRobotPathNode.ProcessType = Machining.ProcessType.Clipping;
                    break;
                case (Machining.CommonData.ProcessType.Tapping):
                    localRobotPathNode.ProcessType = Machining.ProcessType.Tapping;
                    break;
                case (Machining.CommonData.ProcessType.Setp):
                    localRobotPathNode.ProcessType = Machining.ProcessType.Setp;
                    break;
                case (Machining.CommonData.ProcessType.Deglue_PD):
                    localRobotPathNode.ProcessType = Machining.ProcessType.Deglue_PD;
                    break;
                case (Machining.CommonData.ProcessType.noprocess):
                    localRobotPathNode.ProcessType = Machining.ProcessType.noprocess;
                    break;
                case (Machining.CommonData.ProcessType.CabinetMouth):
                    localRobotPathNode.ProcessType = Machining.ProcessType.CabinetMouth;
                    break;
                case (Machining.CommonData.ProcessType.Stretch):
                    localRobotPathNode.ProcessType = Machining.ProcessType.Stretch;
                    break;
                case (Machining.CommonData.ProcessType.Drilling):
                    localRobotPathNode.ProcessType = Machining.ProcessType.Drilling;
                    break;
                case (Machining.CommonData.ProcessType.Grinding):
                    localRobotPathNode.ProcessType = Machining.ProcessType.Grinding;
                    break;
                case (Machining.CommonData.ProcessType.spotwelding):
                    localRobotPathNode.ProcessType = Machining.ProcessType.spotwelding;
                    break;
                default:
                    localRobotPathNode.ProcessType = Machining.ProcessType.error;
                    break;
            }
        }
        /// <summary>
        /// Copies the numeric speed onto the node and the descriptor fields into its SpeedInfo. The
        /// source's DisPlayName and Oritation land in Name and Ori.
        /// </summary>
        public static void SpeedInfoAppendFunc(ref Machining.RobotInstructionNode targeData, in Machining.CommonData.SpeedInfo resData)
        {
            targeData.Speed = resData.SpeedValue;
            targeData.SpeedInfo.Name = resData.DisPlayName;
            targeData.SpeedInfo.isSystem = resData.IsSystem;
            targeData.SpeedInfo.Leax = resData.Leax;
            targeData.SpeedInfo.Ori = resData.Oritation;
            targeData.SpeedInfo.Reax = resData.Reax;
            targeData.SpeedInfo.TCP = resData.TCP;
        }
    }
}
