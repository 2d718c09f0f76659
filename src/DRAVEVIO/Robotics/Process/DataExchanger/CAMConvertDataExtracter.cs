/*
 * Turns the current CAM conversion setup and the active RobotStudio station into one ProcessEntity
 * tree: layout, external axes, cutters, work objects, programs, operations and path nodes.
 * ProcessExtractFunc is the entry point. It builds cutters and work objects first, because
 * OperationsExtractFunc links each operation to them by comparing RobotStudio UniqueIds and then
 * stores the matching generated IDs. Every method is static and reads shared singletons
 * (CAMConvertSetup.Instance, CutterLib.Instance, Station.ActiveStation.ActiveTask), so results
 * depend on which station and task are active at call time. Frame translations are multiplied by
 * 1000 on the way out, and new records get IDs from GuidManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.CAMApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using DRAVEVIO.Robotics.Process.ToolBuilder;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    /// <summary>
    /// Stateless collection of static extract functions; each builds fresh Mach* records from
    /// RobotStudio objects and keeps references to the source objects where later matching needs
    /// them.
    /// </summary>
    public class CAMConvertDataExtracter
    {
        /// <summary>
        /// Builds one MachCutter per tool mapping, or returns null when the setup has no ToolSetup.
        /// When the cutter library is empty, every mapping becomes a cutter with zero tip geometry.
        /// Otherwise, only mappings whose tool display name matches a library cutter are kept, and
        /// they take their geometry from that cutter.
        /// </summary>
        public static List<MachCutter> CuttersExtractFunc(in CAMConvertSetup camConvertInstance)
        {
            if (camConvertInstance.ToolSetup == null)
            {
                return null;
            }
            var list = new List<MachCutter>();
            // The branch depends on whether the library has any cutters at all, not on whether a
            // given tool is in it, so a non-empty library silently drops unmatched tools.
            if (CutterLib.Instance.CutterList.Count == 0)
            {
                foreach (var item in camConvertInstance.ToolSetup.ToolMappingList)
                {
                    var machCutter = new MachCutter();
                    machCutter.ClassLevel = (GuidPostioner)5;
                    machCutter.ID = GuidManager.GuidGenerator(machCutter);
                    machCutter.Type = (CutterTypes)5;
                    // No "T" prefix in this branch, e.g. tag 3 and name tA give "3_tA", while the
                    // library branch below gives "T3_tA".
                    machCutter.DisplayName = item.ToolTag + "_" + item.ToolDataName;
                    machCutter.ProperName = item.ToolData.DisplayName;
                    machCutter.Description = null;
                    machCutter.RsTaskData = null;
                    machCutter.Data.GeometryData.ContactHValue = null;
                    machCutter.Data.GeometryData.HolderDiameter = null;
                    machCutter.Data.GeometryData.HolderLength = null;
                    machCutter.Data.GeometryData.TipDiameter = 0.0;
                    machCutter.Data.GeometryData.Tiplength = 0.0;
                    machCutter.Data.GeometryData.BallTip = false;
                    // Load data is copied field by field from the RobotStudio tool, so the
                    // cutter's load data is its own object.
                    machCutter.Data.LoadData = CutterLoadDataExtractFunc(item.ToolData);
                    machCutter.Data.Rstool = item.ToolData;
                    // Assigning RS_Edtion fills the frame from the tool's local frame; the next
                    // line then scales its translation by 1000, e.g. 0.12 becomes 120.
                    machCutter.Data.TCPFrame.RS_Edtion = item.ToolData.Frame;
                    machCutter.Data.TCPFrame.Translation *= 1000.0;
                    // Same as above but from the tool frame's global matrix, giving the TCP
                    // expressed in world coordinates.
                    machCutter.Data.TCPFrameinWorld.RS_Edtion = item.ToolData.Frame.GlobalMatrix;
                    machCutter.Data.TCPFrameinWorld.Translation *= 1000.0;
                    machCutter.Data.RobotHold = item.ToolData.RobotHold;
                    // Null when the tool is not attached to anything in the station.
                    machCutter.CoordAttachment = FindCoordAttachmentbyRS(item.ToolData);
                    list.Add(machCutter);
                }
            }
            else
            {
                foreach (var item in camConvertInstance.ToolSetup.ToolMappingList)
                {
                    Cutter cutter = null;
                    // No break, so if several library cutters share the tool's display name, the
                    // last one in CutterList wins.
                    foreach (var libCutter in CutterLib.Instance.CutterList)
                    {
                        if (item.ToolData.DisplayName == libCutter.GetRsToolData().DisplayName)
                        {
                            cutter = libCutter;
                        }
                    }
                    // Tools with no same-named library cutter produce no MachCutter, so operations
                    // using them later find no cutter ID.
                    if (cutter == null)
                    {
                        continue;
                    }
                    var machCutter = new MachCutter();
                    machCutter.ClassLevel = (GuidPostioner)5;
                    machCutter.ID = GuidManager.GuidGenerator(machCutter);
                    machCutter.Type = (CutterTypes)5;
                    machCutter.DisplayName = "T" + item.ToolTag + "_" + item.ToolDataName;
                    machCutter.ProperName = item.ToolData.DisplayName;
                    machCutter.Description = null;
                    machCutter.RsTaskData = null;
                    machCutter.Data.GeometryData.ContactHValue = null;
                    machCutter.Data.GeometryData.HolderDiameter = null;
                    machCutter.Data.GeometryData.HolderLength = null;
                    // The library stores a radius while the output wants a diameter, e.g. radius 4
                    // gives TipDiameter 8.
                    machCutter.Data.GeometryData.TipDiameter = cutter.Radius * 2.0;
                    machCutter.Data.GeometryData.Tiplength = cutter.Length;
                    machCutter.Data.GeometryData.BallTip = cutter.BallTip;
                    machCutter.Data.LoadData = CutterLoadDataExtractFunc(item.ToolData);
                    machCutter.Data.Rstool = item.ToolData;
                    machCutter.Data.TCPFrame.RS_Edtion = item.ToolData.Frame;
                    machCutter.Data.TCPFrame.Translation *= 1000.0;
                    machCutter.Data.TCPFrameinWorld.RS_Edtion = item.ToolData.Frame.GlobalMatrix;
                    machCutter.Data.TCPFrameinWorld.Translation *= 1000.0;
                    machCutter.Data.RobotHold = item.ToolData.RobotHold;
                    machCutter.CoordAttachment = FindCoordAttachmentbyRS(item.ToolData);
                    list.Add(machCutter);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns every RsToolData declared in the active task, in the order the task reports
        /// them; empty when none exist.
        /// </summary>
        public static List<RsToolData> RstoolsTransferFunc()
        {
            var list = new List<RsToolData>();
            foreach (var item in Station.ActiveStation.ActiveTask.FindDataDeclarationsByType(typeof(RsToolData)))
            {
                // The intermediate object cast makes the conversion a plain runtime cast, which
                // throws if a declaration is not an RsToolData.
                var rsToolData = (RsToolData)(object)item;
                list.Add(rsToolData);
            }
            return list;
        }

        /// <summary>
        /// True if any already-extracted cutter wraps a tool with the same UniqueId; the loop scans
        /// the whole list rather than stopping at the first hit.
        /// </summary>
        private static bool VerifyDuplicateCutter(in List<MachCutter> extractedCutters, RsToolData currentTooldata)
        {
            var result = false;
            foreach (var extractedCutter in extractedCutters)
            {
                if (currentTooldata.UniqueId == extractedCutter.Data.Rstool.UniqueId)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Describes where a tool is attached: the parent's display name (empty when there is no
        /// parent) and the raw attachment offset. Returns null when the tool has no attachment
        /// found upward in the hierarchy. Unlike the work-object overload below, the offset
        /// translation is not multiplied by 1000 here.
        /// </summary>
        private static CoordAttachment FindCoordAttachmentbyRS(RsToolData tooldata)
        {
            var coordAttachment = new CoordAttachment();
            var attachment = (tooldata.FindAttachmentRecursiveUpwards() == null)
                ? null
                : tooldata.FindAttachmentRecursiveUpwards();
            coordAttachment.entityType = (EntityType)1;
            if (attachment == null)
            {
                return null;
            }
            coordAttachment.AttachedTargetName = (attachment.AttachmentParent == null)
                ? string.Empty
                : attachment.AttachmentParent.DisplayName;
            coordAttachment.AttachOffsetinParent.RS_Edtion = attachment.Offset;
            return coordAttachment;
        }

        /// <summary>
        /// Copies mass, centre of gravity, axes of moment and inertia from the RobotStudio tool's
        /// load data into a new CutterLoadData.
        /// </summary>
        public static CutterLoadData CutterLoadDataExtractFunc(RsToolData rsToolData)
        {
            var cutterLoadData = new CutterLoadData();
            cutterLoadData.Aom.RS_Edtion = rsToolData.LoadData.Aom;
            cutterLoadData.Cog = rsToolData.LoadData.Cog;
            cutterLoadData.Inertia = rsToolData.LoadData.Inertia;
            cutterLoadData.Mass = rsToolData.LoadData.Mass;
            return cutterLoadData;
        }

        /// <summary>
        /// Delegates to CommonDataExtracter and replaces a null result with an empty list, so
        /// callers never receive null.
        /// </summary>
        public static List<MachExAxisBase> ExAxisExtractFunc(in CAMConvertSetup camConvertInstance)
        {
            var list = CommonDataExtracter.ExAxisExtractFunc(camConvertInstance);
            if (list != null)
            {
                return list;
            }
            return new List<MachExAxisBase>();
        }

        /// <summary>
        /// Entry point that assembles the whole process. It throws ArgumentNullException before
        /// doing any work when no setup instance exists. Any exception raised during extraction is
        /// logged as an error and turns into a null return instead of propagating.
        /// </summary>
        public static ProcessEntity ProcessExtractFunc()
        {
            if (CAMConvertSetup.Instance == null)
            {
                throw new ArgumentNullException("Instance");
            }
            try
            {
                var processEntity = new ProcessEntity();
                // The ID is generated before the programs are extracted because
                // ProgramsExtractFunc stamps it into each program as RelatedProcessID.
                processEntity.ID = GuidManager.GuidGenerator(processEntity);
                processEntity.DataFromFlag = (SourceofData)1;
                processEntity.ClassLevel = (GuidPostioner)0;
                // The name gets the system date from ProperNameHelper; it is fetched separately
                // for ProperName and DisplayName.
                processEntity.ProperName = "CAMProcess-" + ProperNameHelper.GetSystemDate();
                processEntity.DisplayName = "CAMProcess-" + ProperNameHelper.GetSystemDate();
                processEntity.JsonFileName = "Program.json";
                processEntity.Data.Layout = RSLayoutExtracter.LayoutExtractFunc();
                processEntity.Data.ExAxis = ExAxisExtractFunc(CAMConvertSetup.Instance);
                // Cutters and work objects must exist before ProgramCollection is built, since the
                // same lists are passed down for ID matching. If ToolSetup is null this list is
                // null, and iterating it in OperationsExtractFunc throws for the first operation;
                // the catch below then yields null.
                processEntity.Data.CutterCollection = CuttersExtractFunc(CAMConvertSetup.Instance);
                processEntity.Data.WobjCollection = WobjListExtractFunc(CAMConvertSetup.Instance);
                processEntity.Data.ProgramCollection = ProgramsExtractFunc(CAMConvertSetup.Instance, processEntity.ID,
                    processEntity.Data.CutterCollection, processEntity.Data.WobjCollection);
                processEntity.Data.EventLibrary = CommonDataExtracter.PathEventLibExtractFunc();
                return processEntity;
            }
            catch (Exception ex)
            {
                // The full exception text, including its stack trace, goes to the RobotStudio
                // logger.
                Logger.AddMessage(new LogMessage(ex.ToString(), LogMessageSeverity.Error));
                return null;
            }
        }

        /// <summary>
        /// Builds a home position from the active task's mechanism home joints, with no Cartesian
        /// position, configuration or external joints. Each call creates a new record with its own
        /// ID, so every program gets a separate copy.
        /// </summary>
        public static HomePosition HomePositionExtractFunc()
        {
            var activeTask = Station.ActiveStation.ActiveTask;
            var homePosition = new HomePosition();
            homePosition.Position = null;
            homePosition.DisplayName = activeTask.Mechanism.DisplayName + "_HomePosition";
            homePosition.ID = GuidManager.GuidGenerator(homePosition);
            homePosition.Joints = activeTask.Mechanism.GetHomePosition();
            homePosition.ExternalJoints = null;
            homePosition.ProperName = homePosition.DisplayName;
            homePosition.Config = null;
            homePosition.ClassLevel = (GuidPostioner)8;
            return homePosition;
        }

        /// <summary>
        /// Converts each robot instruction node of an operation into a MachInstNodeWrapper, in path
        /// order. The node's own UniqueId becomes the wrapper ID, so no new GUID is generated here.
        /// Coordinate-system matrices are left null, and the contact, speed, zone, target and event
        /// data come from CommonDataExtracter and PathEventExtractFunc.
        /// </summary>
        public static List<MachInstNodeWrapper> MachiningNodesExtractFunc(in Operation resOperation,
            Guid operationID)
        {
            var list = new List<MachInstNodeWrapper>();
            var count = resOperation.theOperationData.RobotPath.Count;
            for (var i = 0; i < count; i++)
            {
                var robotInstructionNode = resOperation.theOperationData.RobotPath[i];
                var machInstNodeWrapper = new MachInstNodeWrapper();
                machInstNodeWrapper.ID = robotInstructionNode.UniqueId;
                machInstNodeWrapper.RelatedOperationID = operationID;
                // The path index makes display names unique even when nodes share a name, e.g. the
                // third node named N becomes "N_No2".
                machInstNodeWrapper.DisplayName = robotInstructionNode.Name + "_No" + i;
                machInstNodeWrapper.ClassLevel = (GuidPostioner)6;
                machInstNodeWrapper.ProperName = robotInstructionNode.Name;
                machInstNodeWrapper.RCSNode.RCSMat = null;
                machInstNodeWrapper.RCSNode.RCSMatNext = null;
                machInstNodeWrapper.CCSNode.CCSMat = null;
                machInstNodeWrapper.CCSNode.CCSMatNext = null;
                machInstNodeWrapper.TCSNode.TCSMat = null;
                machInstNodeWrapper.TCSNode.TCSMatNext = null;
                machInstNodeWrapper.TCSNode.ToolDirection = null;
                machInstNodeWrapper.TCSNode.ToolDirectionNext = null;
                // Unlike the calls below, this one receives the destination object and fills it in
                // place instead of returning a value.
                CommonDataExtracter.ContactRelatedInfoExtractFunc(robotInstructionNode, machInstNodeWrapper.RobotInstructionNode);
                machInstNodeWrapper.RobotInstructionNode.Speedinfo = CommonDataExtracter.SpeedinfoExtractFunc(robotInstructionNode);
                machInstNodeWrapper.RobotInstructionNode.Zone = CommonDataExtracter.ZoneinfoExtractFunc(robotInstructionNode);
                machInstNodeWrapper.RobotInstructionNode.Target1 =
                    CommonDataExtracter.TargetNodeExtractFunc(robotInstructionNode.Target1);
                machInstNodeWrapper.RobotInstructionNode.Target2 =
                    CommonDataExtracter.TargetNodeExtractFunc(robotInstructionNode.Target2);
                machInstNodeWrapper.RobotInstructionNode.PreEvent =
                    PathEventExtractFunc(robotInstructionNode.Pre_Events);
                machInstNodeWrapper.RobotInstructionNode.PostEvent =
                    PathEventExtractFunc(robotInstructionNode.Post_Events);
                // Known motion types map to fixed numeric values of the output enum; any unlisted
                // value maps to -1.
                switch (robotInstructionNode.MotionType)
                {
                    case MoveType.ToolMove:
                        machInstNodeWrapper.RobotInstructionNode.MotionType = (RapidMoveType)3;
                        break;
                    case MoveType.Linear:
                        machInstNodeWrapper.RobotInstructionNode.MotionType = (RapidMoveType)2;
                        break;
                    case MoveType.Joint:
                        machInstNodeWrapper.RobotInstructionNode.MotionType = (RapidMoveType)1;
                        break;
                    case MoveType.Undefined:
                        machInstNodeWrapper.RobotInstructionNode.MotionType = (RapidMoveType)0;
                        break;
                    default:
                        machInstNodeWrapper.RobotInstructionNode.MotionType = (RapidMoveType)(-1);
                        break;
                }

                // Each known process type maps to the same-named member of the common-data enum;
                // anything else falls back to the enum's value 13.
                switch (robotInstructionNode.ProcessType)
                {
                    case Machining.ProcessType.Drilling:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.Drilling;
                        break;
                    case Machining.ProcessType.Gluing:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.Gluing;
                        break;
                    case Machining.ProcessType.LightMarking:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.LightMarking;
                        break;
                    case Machining.ProcessType.Machining:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.Machining;
                        break;
                    case Machining.ProcessType.Measuring:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.Measuring;
                        break;
                    case Machining.ProcessType.SpraybondingBead:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.SpraybondingBead;
                        break;
                    case Machining.ProcessType.SpraybondingHandrun:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.SpraybondingHandrun;
                        break;
                    case Machining.ProcessType.Twisting:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.Twisting;
                        break;
                    case Machining.ProcessType.Undefined:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.Undefined;
                        break;
                    case Machining.ProcessType.Welding:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.Welding;
                        break;
                    case Machining.ProcessType.WeldAC:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.WeldAC;
                        break;
                    case Machining.ProcessType.WeldDC:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.WeldDC;
                        break;
                    case Machining.ProcessType.Riveting:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.Riveting;
                        break;
                    case Machining.ProcessType.RiveNut:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = Machining.CommonData.ProcessType.RiveNut;
                        break;
                    default:
                        machInstNodeWrapper.RobotInstructionNode.ProcessType = (Machining.CommonData.ProcessType)13;
                        break;
                }

                list.Add(machInstNodeWrapper);
            }

            return list;
        }

        /// <summary>
        /// Never returns null: a null list becomes a new empty list, and a non-null list is
        /// returned as the same instance, so the wrapper shares it with the source node.
        /// </summary>
        public static List<Machining.PathEvent> PathEventExtractFunc(List<Machining.PathEvent> resPathEvents)
        {
            if (resPathEvents == null)
            {
                return new List<Machining.PathEvent>();
            }
            return resPathEvents;
        }

        /// <summary>
        /// Builds one MachOperation per operation in the program. For each, it derives display
        /// text, settings, cutter and work-object links, path nodes and cutter-service data. Links
        /// are resolved by comparing RobotStudio UniqueIds against the already-built cutter and
        /// work-object lists.
        /// </summary>
        public static List<MachOperation> OperationsExtractFunc(in ProgramGroup resProgram, Guid programID,
            List<MachCutter> cutterCollection, List<MachWobj> WobjCollection)
        {
            var list = new List<MachOperation>();
            var operationlist = resProgram.Operationlist;
            foreach (var item in operationlist)
            {
                var machOperation = new MachOperation();
                // The display name includes target progress, e.g. "Op (7/10 targets)"; see
                // OperationNameTextUpdate.
                machOperation.DisplayName = OperationNameTextUpdate(item);
                machOperation.ProperName = item.Name;
                machOperation.PowerpacTag = (PowerPacTag)1;
                machOperation.ID = GuidManager.GuidGenerator(machOperation);
                // IndexOf returns the first position of the operation, so the index matches loop
                // order as long as each operation appears once in the list.
                machOperation.OprIndex = operationlist.IndexOf(item);
                machOperation.RelatedProgramID = programID;
                machOperation.ClassLevel = (GuidPostioner)3;
                machOperation.Data.Reachability = item.theOperationData.Reachablity;
                machOperation.Data.TemplatePath = null;
                machOperation.Data.NeedRecalculate = item.Recalculate;
                // Together with the line above, this makes NeedRecalculate true on every
                // operation, whatever the source flag was.
                if (!machOperation.Data.NeedRecalculate)
                {
                    machOperation.Data.NeedRecalculate = true;
                }

                // Settings need the operation ID, which is why the ID is generated earlier.
                machOperation.Setting = OperationSettingExtractFunc(item, machOperation.ID);
                // The cutter is matched by the base tool in the operation's robot configuration.
                // With no match, MachiningCutterID keeps its initial value; with several matches,
                // the last one wins.
                foreach (var cutter in cutterCollection)
                {
                    if (cutter.Data.Rstool.UniqueId == item.Property.RobotConfig.Robotconfig.BaseTooling.UniqueId)
                    {
                        machOperation.Data.MachiningCutterID = cutter.ID;
                    }
                }

                // The operation's own work object takes precedence; only when it is null does the
                // robot configuration's work object decide. The list from WobjListExtractFunc
                // holds just wobj0 and the configured work object, so an operation-specific work
                // object outside those two leaves MachiningWobjID unchanged. If both entries wrap
                // the same object, the second one wins.
                foreach (var wobj in WobjCollection)
                {
                    if (item.theOperationData.WorkObject != null)
                    {
                        if (wobj.Data.RSWorkObjData.UniqueId == item.theOperationData.WorkObject.UniqueId)
                        {
                            machOperation.Data.MachiningWobjID = wobj.ID;
                        }
                    }
                    else if (wobj.Data.RSWorkObjData.UniqueId ==
                             item.Property.RobotConfig.Robotconfig.WorkObject.UniqueId)
                    {
                        machOperation.Data.MachiningWobjID = wobj.ID;
                    }
                }

                machOperation.Data.PathEvent = null;
                machOperation.Data.SafeEndPathList = null;
                machOperation.Data.SafeStartPathList = null;
                // Nodes are extracted after the operation ID exists so that each node can record
                // RelatedOperationID.
                machOperation.Data.PathNodeWrapper = MachiningNodesExtractFunc(item, machOperation.ID);
                machOperation.Data.CutterService =
                    CutterServiceDataExtractFunc(resProgram, machOperation.ID, machOperation.Data.MachiningCutterID);
                list.Add(machOperation);
            }

            return list;
        }

        /// <summary>
        /// Returns cutter-service data with fixed defaults: no side machining, no contact area and
        /// null axis angles. Only the two related IDs vary between calls.
        /// </summary>
        public static CutterServiceData CutterServiceDataExtractFunc(in ProgramGroup resProgram,
            Guid relatedOperationID, Guid relatedCutterID)
        {
            var cutterServiceData = new CutterServiceData();
            var toolData = resProgram.programdata.ToolData;
            cutterServiceData.RelatedCutterID = relatedCutterID;
            cutterServiceData.RelatedOperationID = relatedOperationID;
            cutterServiceData.SideMachining = false;
            cutterServiceData.AxisSetting.WorkAngle = null;
            cutterServiceData.AxisSetting.TravelAngle = null;
            cutterServiceData.AxisSetting.ToolAxisVector = null;
            cutterServiceData.AxisSetting.Type = (ToolAxisType)2;
            cutterServiceData.UseContactArea = false;
            cutterServiceData.ContactAreaData.ContactAreaCycleTargetNumber = null;
            cutterServiceData.ContactAreaData.ContactAreaHeight = null;
            return cutterServiceData;
        }

        /// <summary>
        /// Builds operation settings in which the approach, departing, transfer and process fields
        /// are null or fixed enum values. Only the roll setting is taken from the operation's
        /// target configuration settings.
        /// </summary>
        public static OperationSetting OperationSettingExtractFunc(in Operation resOperation,
            Guid relatedOperationID)
        {
            var operationSetting = new OperationSetting();
            operationSetting.RelatedOperationGuid = relatedOperationID;

            operationSetting.NonprocessSetting.AddNonProcessAtBreakpoint = null;
            operationSetting.NonprocessSetting.UseMoveJForNonProcess = null;
            operationSetting.NonprocessSetting.Approach.Type = (ApproachType)3;
            operationSetting.NonprocessSetting.Approach.ApproachAngle = null;
            operationSetting.NonprocessSetting.Approach.ApproachAngle2 = null;
            operationSetting.NonprocessSetting.Approach.ApproachArcAngle = null;
            operationSetting.NonprocessSetting.Approach.ApproachLength = null;
            operationSetting.NonprocessSetting.Approach.ApproachRadius = null;
            operationSetting.NonprocessSetting.Approach.ApproachTemplate = null;
            operationSetting.NonprocessSetting.Buffer.BufferDistance = null;
            operationSetting.NonprocessSetting.Departing.Type = (DepartingType)4;
            operationSetting.NonprocessSetting.Departing.DepartingAngle = null;
            operationSetting.NonprocessSetting.Departing.DepartingAngle2 = null;
            operationSetting.NonprocessSetting.Departing.DepartingArcAngle = null;
            operationSetting.NonprocessSetting.Departing.DepartingLength = null;
            operationSetting.NonprocessSetting.Departing.DepartingRadius = null;
            operationSetting.NonprocessSetting.Departing.DepartingTemplate = null;
            operationSetting.NonprocessSetting.Transfer.LiftTransferToSafePlane = null;
            operationSetting.NonprocessSetting.Transfer.SafePlaneZvalue = null;
            operationSetting.NonprocessSetting.Transfer.Type = (TransferType)3;
            operationSetting.NonprocessSetting.SafePath.RefSafePlane = null;
            operationSetting.ProcessSetting.InterAngle = null;
            operationSetting.ProcessSetting.InterDistance = null;
            operationSetting.ProcessSetting.InterTorlerance = null;
            operationSetting.ProcessSetting.PathStartSetting.Setting = (PathExtendShrink)0;
            operationSetting.ProcessSetting.PathEndSetting.Setting = (PathExtendShrink)0;
            operationSetting.OverallProcessSetting.GeometryReverse = null;
            operationSetting.OverallProcessSetting.ZigZagPattern = (PathPattern)2;
            var targetconfigSettings = resOperation.Property.TargetconfigSettings;
            var settings = targetconfigSettings.Settings;
            // Wobj and Path interpolation map to the first two roll types; any other value maps to
            // the third.
            switch (settings.AxisSettings.Type)
            {
                case ToolRollInterpolationType.Wobj:
                    operationSetting.OverallProcessSetting.RollSetting.Type = (ToolRollType)0;
                    break;
                case ToolRollInterpolationType.Path:
                    operationSetting.OverallProcessSetting.RollSetting.Type = (ToolRollType)1;
                    break;
                default:
                    operationSetting.OverallProcessSetting.RollSetting.Type = (ToolRollType)2;
                    break;
            }

            operationSetting.OverallProcessSetting.RollSetting.AngleZ = settings.AxisSettings.AngleZ;
            operationSetting.OverallProcessSetting.RollSetting.FirstMatInfo = settings.AxisSettings.FirstMatInfo;
            // The first matrix in wobj0 is copied through RS_Edtion without the ×1000 scaling used
            // for cutter frames.
            operationSetting.OverallProcessSetting.RollSetting.FirstMatInWobj0.RS_Edtion =
                settings.AxisSettings.FirstMatInWobj0;
            operationSetting.OverallProcessSetting.RollSetting.NoZRotation = settings.AxisSettings.NoZRotation;
            return operationSetting;
        }

        /// <summary>
        /// Returns "name (solved/total targets)". Total is the robot target count when there are
        /// targets; otherwise it is the tool path count. For example, 10 targets with 7 solved give
        /// "Op (7/10 targets)". With no targets and 25 tool path points it gives "Op (0/25
        /// targets)", since the solved count then has nothing to count.
        /// </summary>
        public static string OperationNameTextUpdate(in Operation resOperation)
        {
            var totalCount = 0;
            if (resOperation.theOperationData.RobotTargets.Count > 0)
            {
                totalCount = resOperation.theOperationData.RobotTargets.Count;
            }
            else
            {
                totalCount = resOperation.theOperationData.ToolPath.Count;
            }

            var solvedCount = resOperation.theOperationData.RobotTargets.Count(delegate(RobotTarget t)
            {
                return t.IsSolved;
            });
            // The placeholders are out of order on purpose: {3} is the solved count and {1} the
            // total, so solved appears first.
            return string.Format("{0} ({3}/{1} {2})", resOperation.Name, totalCount, "targets", solvedCount);
        }

        /// <summary>
        /// Builds one MachProgram per program group under the setup's robot group root. Each
        /// program gets its operations, home enabled and a freshly extracted home position. The
        /// cutter and work-object lists are passed through unchanged for the operations' ID
        /// matching.
        /// </summary>
        public static List<MachProgram> ProgramsExtractFunc(in CAMConvertSetup camConvertInstance, Guid processID,
            List<MachCutter> cutterCollection, List<MachWobj> WobjCollection)
        {
            var list = new List<MachProgram>();
            var programlist = camConvertInstance.RobotGroupRoot.Programlist;
            foreach (var item in programlist)
            {
                var machProgram = new MachProgram();
                var programdata = item.programdata;
                machProgram.ID = GuidManager.GuidGenerator(machProgram);
                // Like OprIndex, this uses the first position of the program in the list.
                machProgram.ProgIndex = programlist.IndexOf(item);
                machProgram.RelatedProcessID = processID;
                machProgram.DisplayName = item.Name;
                // The program ID is generated before this call so that each operation can record
                // RelatedProgramID.
                machProgram.Data.OperationList =
                    OperationsExtractFunc(item, machProgram.ID, cutterCollection, WobjCollection);
                machProgram.ProperName = item.Name;
                machProgram.Data.EnableHome = true;
                machProgram.Data.HP = HomePositionExtractFunc();
                list.Add(machProgram);
            }

            return list;
        }

        /// <summary>
        /// Always returns exactly two work objects, in a fixed order: first the robot
        /// configuration's wobj0, with a "World" suffix, then its configured work object, with a
        /// "Gcode" suffix. Both are added even if they are the same RobotStudio object.
        /// </summary>
        public static List<MachWobj> WobjListExtractFunc(in CAMConvertSetup camConvertInstance)
        {
            var robotconfig = camConvertInstance.RobotGroupRoot.Property.RobotConfig.Robotconfig;
            var list = new List<MachWobj>();
            var object2World = WobjExtractFunc(robotconfig.Wobj0, true);
            var object2World2 = WobjExtractFunc(robotconfig.WorkObject, false);
            list.Add(object2World);
            list.Add(object2World2);
            return list;
        }

        /// <summary>
        /// Wraps a RobotStudio work object in a MachWobj. The flag only chooses the display-name
        /// suffix. The world frame comes from the object frame's global matrix, and the task
        /// reference is whichever task is active at call time.
        /// </summary>
        private static MachWobj WobjExtractFunc(RsWorkObject resWobj, bool isWobj0)
        {
            var machWobj = new MachWobj();
            machWobj.ClassLevel = (GuidPostioner)4;
            if (isWobj0)
            {
                machWobj.DisplayName = resWobj.DisplayName + "World";
                machWobj.ProperName = resWobj.Name;
            }
            else
            {
                machWobj.DisplayName = resWobj.DisplayName + "Gcode";
                machWobj.ProperName = resWobj.Name;
            }

            machWobj.ID = GuidManager.GuidGenerator(machWobj);
            machWobj.Data.FrameSize = resWobj.FrameSize;
            machWobj.Data.ObjectFrame.RS_Edtion = resWobj.ObjectFrame;
            machWobj.Data.UserFrame.RS_Edtion = resWobj.UserFrame;
            // The object and user frames are copied as given, while the world frame is taken from
            // the object frame's global matrix.
            machWobj.Data.WorldFrame.RS_Edtion = resWobj.ObjectFrame.GlobalMatrix;
            machWobj.Data.RobotHold = resWobj.RobotHold;
            machWobj.Data.RsTaskData = Station.ActiveStation.ActiveTask;
            // Reads the name from the task stored just above, so the active task must be non-null
            // here.
            machWobj.Data.RelatedTaskName = machWobj.Data.RsTaskData.Name;
            machWobj.Data.RSWorkObjData = resWobj;
            machWobj.Data.SafePlaneList = null;
            machWobj.Data.UserFrameMechanicalUnit = resWobj.UserFrameMechanicalUnit;
            machWobj.Data.UserFrameProgrammed = resWobj.UserFrameProgrammed;
            machWobj.Data.Visible = resWobj.UIVisible;
            // Uses the RsWorkObject overload, which scales the attachment offset by 1000.
            machWobj.CoordAttachment = FindCoordAttachmentbyRS(resWobj);
            return machWobj;
        }

        /// <summary>
        /// Same conversion as the overload above but without a suffix, so DisplayName is the
        /// RobotStudio display name unchanged.
        /// </summary>
        private static MachWobj WobjExtractFunc(RsWorkObject resWobj)
        {
            var machWobj = new MachWobj();
            machWobj.DisplayName = resWobj.DisplayName;
            machWobj.ProperName = resWobj.Name;
            machWobj.ClassLevel = (GuidPostioner)4;
            machWobj.ID = GuidManager.GuidGenerator(machWobj);
            machWobj.Data.FrameSize = resWobj.FrameSize;
            machWobj.Data.ObjectFrame.RS_Edtion = resWobj.ObjectFrame;
            machWobj.Data.UserFrame.RS_Edtion = resWobj.UserFrame;
            machWobj.Data.WorldFrame.RS_Edtion = resWobj.ObjectFrame.GlobalMatrix;
            machWobj.Data.RobotHold = resWobj.RobotHold;
            machWobj.Data.RsTaskData = Station.ActiveStation.ActiveTask;
            machWobj.Data.RelatedTaskName = machWobj.Data.RsTaskData.Name;
            machWobj.Data.RSWorkObjData = resWobj;
            machWobj.Data.SafePlaneList = null;
            machWobj.Data.UserFrameMechanicalUnit = resWobj.UserFrameMechanicalUnit;
            machWobj.Data.UserFrameProgrammed = resWobj.UserFrameProgrammed;
            machWobj.Data.Visible = resWobj.UIVisible;
            machWobj.CoordAttachment = FindCoordAttachmentbyRS(resWobj);
            return machWobj;
        }

        /// <summary>
        /// True if any extracted work object wraps one with the same UniqueId; it scans the whole
        /// list.
        /// </summary>
        private static bool VerifyDuplicateWobj(in List<MachWobj> extractedwobjs, RsWorkObject currentWobj)
        {
            var result = false;
            foreach (var extractedwobj in extractedwobjs)
            {
                if (currentWobj.UniqueId == extractedwobj.Data.RSWorkObjData.UniqueId)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every RsWorkObject declared in the active task; the cast throws if a declaration
        /// is of another type.
        /// </summary>
        public static List<RsWorkObject> RsWorkObjectsTransferFunc()
        {
            var list = new List<RsWorkObject>();
            foreach (var item in Station.ActiveStation.ActiveTask.FindDataDeclarationsByType(
                         typeof(RsWorkObject)))
            {
                var rsWorkObject = (RsWorkObject)(object)item;
                list.Add(rsWorkObject);
            }
            return list;
        }

        /// <summary>
        /// Like the tool overload, but it sets a different entity type and multiplies the offset
        /// translation by 1000, e.g. 0.05 becomes 50. It returns null when the work object has no
        /// attachment.
        /// </summary>
        private static CoordAttachment FindCoordAttachmentbyRS(RsWorkObject Wobj)
        {
            var coordAttachment = new CoordAttachment();
            var attachment = (Wobj.FindAttachmentRecursiveUpwards() == null)
                ? null
                : Wobj.FindAttachmentRecursiveUpwards();
            coordAttachment.entityType = (EntityType)0;
            if (attachment == null)
            {
                return null;
            }
            coordAttachment.AttachedTargetName = (attachment.AttachmentParent == null)
                ? string.Empty
                : attachment.AttachmentParent.DisplayName;
            coordAttachment.AttachOffsetinParent.RS_Edtion = attachment.Offset;
            coordAttachment.AttachOffsetinParent.Translation *= 1000.0;
            return coordAttachment;
        }
    }
}
