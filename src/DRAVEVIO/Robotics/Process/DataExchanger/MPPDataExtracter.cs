/*
 * Turns the machining add-in's CAM setup into a process entity tree of cutters, work objects,
 * extended axes, programs, operations, instruction nodes and zone and speed lists, and also lists
 * tool and work object declarations from the active station task. ProcessExtractFunc drives the
 * walk. It builds cutters and work objects first, then hands both lists down through
 * ProgramsExtractFunc and OperationsExtractFunc so each operation can link to them by matching
 * UniqueId and name. Most created entities get an ID from GuidManager. Cutter and attachment frame
 * translations are read from RobotStudio in metres and multiplied by 1000 into millimetres. The
 * class holds no state and all its methods are static.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonData = DRAVEVIO.Robotics.Process.Machining.CommonData;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    /// <summary>
    /// Data extraction from machining apis
    /// </summary>
    class MPPDataExtracter
    {

        #region mpp local data list
        /// <summary>
        /// Rs tool data extracting from RS tool data declarations . Tools must be created and defined inside mpp.
        /// </summary>
        /// <param name="resInstance"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static List<MachCutter> CuttersExtractFunc(CAMSetup resInstance)
        {
            // A missing setup throws here. A setup without a tool root returns null instead of a
            // list, which callers must tell apart from an empty list, meaning a tool root with no
            // tools.
            if (resInstance == null)
            {
                throw new ArgumentNullException(nameof(resInstance));
            }

            var tooltrees = resInstance.ToolRoot;
            if (tooltrees == null)
            {
                return null;
            }
            List<MachCutter> machTools = new List<MachCutter>();

            // Only direct children of the tool root are visited, and any child that is not a
            // CAMTool is skipped.
            foreach (CAMObject camObject in tooltrees.Children)
            {
                if (!(camObject is CAMTool tool))
                {
                    continue;
                }
                MachCutter currentCutters = new MachCutter();

                // Type pattern cases are tested top to bottom and the first match wins, so any
                // CAMTool type not listed here is recorded as Unknown.
                switch (tool)
                {
                    case MachiningApplication.ChamferCutter _:
                        currentCutters.Type = CutterTypes.ChamferCutter;
                        break;

                    case MachiningApplication.TCutter _:
                        currentCutters.Type = CutterTypes.TCutter;
                        break;

                    case MachiningApplication.SwallowCutter _:
                        currentCutters.Type = CutterTypes.SwallowCutter;
                        break;

                    case MachiningApplication.FlameCutter _:
                        currentCutters.Type = CutterTypes.FlameCutter;
                        break;

                    case BallCutter _:
                        currentCutters.Type = CutterTypes.BallCutter;
                        break;

                    default:
                        currentCutters.Type = CutterTypes.Unknown;
                        break;


                }


                // DisplayName and ProperName both take the tool name. ProperName, together with
                // the tool data UniqueId, is what OperationsExtractFunc later compares to link
                // operations to this cutter.
                currentCutters.ClassLevel = GuidPostioner.Cutter;
                currentCutters.ID = GuidManager.GuidGenerator(currentCutters);
                currentCutters.DisplayName = tool?.Name;
                currentCutters.ProperName = tool?.Name;
                currentCutters.RsTaskData = tool?.Task;
                currentCutters.Description = null;

                // Load data, geometry and attachment all derive from the same ToolData, which is
                // also kept in Data.Rstool so later lookups can compare its UniqueId.
                currentCutters.Data.LoadData = CutterLoadDataExtractFunc(tool.ToolData);
                currentCutters.Data.Rstool = tool.ToolData;
                currentCutters.Data.GeometryData = CutterGeomDataExtractFunc(tool);
                currentCutters.CoordAttachment = FindCoordAttachmentbyRS(tool.ToolData);
                // TCPFrame is the tool frame as RobotStudio stores it, and its translation is
                // scaled only after RS_Edtion has been assigned. For example, a 0.125 m offset
                // becomes 125 mm.
                currentCutters.Data.TCPFrame.RS_Edtion = tool.ToolData.Frame;
                // RS 一律使用m，IRC5使用mm
                currentCutters.Data.TCPFrame.Translation *= 1000;
                // The world frame is the global matrix of the same tool frame and is converted the
                // same way, with only the translation part multiplied by 1000.
                currentCutters.Data.TCPFrameinWorld.RS_Edtion = tool.ToolData.Frame.GlobalMatrix;
                currentCutters.Data.TCPFrameinWorld.Translation *= 1000;
                currentCutters.Data.RobotHold = tool.ToolData.RobotHold;
                machTools.Add(currentCutters);

            }
            // The returned list follows the order of the tool root's children, one cutter per
            // CAMTool.
            return machTools;
        }

        /// <summary>
        /// Extract geometry data from Rs cutter data
        /// </summary>
        /// <param name="resTool"></param>
        /// <returns></returns>
        public static CutterGeomData CutterGeomDataExtractFunc(in CAMTool resTool)
        {
            // Plain copy of the five geometry values from the CAM tool. No unit conversion is
            // applied here, unlike the TCP frames.
            return new CutterGeomData
            {
                ContactHValue = resTool.ContactHValue,
                HolderDiameter = resTool.HolderDiameter,
                HolderLength = resTool.HolderLength,
                TipDiameter = resTool.TipDiameter,
                Tiplength = resTool.Tiplength,
            };
        }

        /// <summary>
        /// Extract robot cutter load data from RS data decalration
        /// </summary>
        /// <param name="rsToolData"></param>
        /// <returns></returns>
        public static CutterLoadData CutterLoadDataExtractFunc(RsToolData rsToolData)
        {
            // Aom uses a nested object initializer, so RS_Edtion is set on the Aom instance that
            // CutterLoadData already holds rather than on a new one. Cog, Inertia and Mass are
            // copied as they are.
            return new CutterLoadData()
            {
                Aom = { RS_Edtion = rsToolData.LoadData.Aom },
                Cog = rsToolData.LoadData.Cog,
                Inertia = rsToolData.LoadData.Inertia,
                Mass = rsToolData.LoadData.Mass
            };
        }

        /// <summary>
        /// Extract RsToolData declares in current RS station 
        /// </summary>
        /// <returns></returns>
        public static List<RsToolData> RstoolsTransferFunc()
        {
            // Returns every tool data declaration found in the active task of the active station,
            // in the order FindDataDeclarationsByType yields them. An entry that fails the as cast
            // would be added as null.
            List<RsToolData> result = new List<RsToolData>();
            foreach (RsDataDeclaration datadeclaration in Station.ActiveStation.ActiveTask.FindDataDeclarationsByType(typeof(RsToolData)))
            {
                RsToolData Rstool = datadeclaration as RsToolData;

                result.Add(Rstool);

            }
            return result;
        }
        /// <summary>
        /// Check whether the given tool data is already among the extracted cutters
        /// </summary>
        /// <param name="extractedCutters"></param>
        /// <param name="currentTooldata"></param>
        /// <returns></returns>
        static bool VerifyDuplicateCutter(in List<MachCutter> extractedCutters, RsToolData currentTooldata)
        {
            // Scans the whole list without stopping at the first hit and returns true if any
            // cutter's stored Rstool has the same UniqueId. Names are not compared, unlike the
            // link made in OperationsExtractFunc.
            bool result = false;
            foreach (var tool in extractedCutters)
            {
                if (currentTooldata.UniqueId == tool.Data.Rstool.UniqueId)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Find attachment by RS tool data
        /// </summary>
        /// <param name="tooldata"></param>
        /// <returns></returns>
        static CoordAttachment FindCoordAttachmentbyRS(RsToolData tooldata)
        {
            // Returns null when the tool data has no attachment anywhere up its parent chain.
            // Otherwise the result holds the parent's display name (an empty string if the
            // attachment has no parent) and the attachment offset.
            CoordAttachment coordAttachment = new CoordAttachment();
            var attachment = tooldata.FindAttachmentRecursiveUpwards() == null ? null : tooldata.FindAttachmentRecursiveUpwards();
            coordAttachment.entityType = EntityType.isTool;
            if (attachment == null)
            {
                return null;
            }
            else
            {
                coordAttachment.AttachedTargetName = attachment.AttachmentParent == null ? string.Empty : attachment.AttachmentParent.DisplayName;
                // The offset is stored through RS_Edtion first, then its translation is multiplied
                // by 1000. For example, 0.05 m becomes 50 mm.
                coordAttachment.AttachOffsetinParent.RS_Edtion = attachment.Offset;
                coordAttachment.AttachOffsetinParent.Translation *= 1000;
            }
            return coordAttachment;

        }


        /// <summary>
        /// Delegates to CommonDataExtracter and swaps a null result for an empty list, so this
        /// method never returns null.
        /// </summary>
        public static List<MachExAxisBase> ExAxisExtractFunc(in CAMSetup resInstance)
        {

            List<MachExAxisBase> exaxisbases = CommonDataExtracter.ExAxisExtractFunc(resInstance);

            if (exaxisbases != null)
            {
                return exaxisbases;
            }
            else
            {
                return new List<MachExAxisBase>();
            }




        }
        /// <summary>
        /// Process extraction and must operartion created.
        /// </summary>
        /// <returns></returns>
        public static ProcessEntity ProcessExtractFunc()
        {

            // A missing CAMSetup.Instance throws before the try block, so that exception reaches
            // the caller instead of being logged. Its parameter name is "Instance", as produced by
            // nameof.
            if (CAMSetup.Instance == null)
            {
                throw new ArgumentNullException(nameof(CAMSetup.Instance));
            }
            // Any exception raised while building the tree is logged as an error and the method
            // returns null, so the caller gets either a complete process entity or nothing.
            try
            {
                ProcessEntity processEntity = new ProcessEntity();
                // The process ID is generated first because ProgramsExtractFunc stores it in each
                // program as RelatedProcessID.
                processEntity.ID = GuidManager.GuidGenerator(processEntity);
                processEntity.DataFromFlag = SourceofData.IsMPPData;
                processEntity.ClassLevel = GuidPostioner.Process;
                // Both names are the fixed prefix followed by whatever text GetSystemDate returns
                // at the moment of each call.
                processEntity.ProperName = "MPPProcess_" + ProperNameHelper.GetSystemDate();
                processEntity.DisplayName = "MPPProcess_" + ProperNameHelper.GetSystemDate();
                processEntity.JsonFileName = "Program.json";
                processEntity.Data.Layout = RSLayoutExtracter.LayoutExtractFunc();
                // ExAxisExtractFunc never returns null, so Data.ExAxis is at least an empty list.
                processEntity.Data.ExAxis = ExAxisExtractFunc(CAMSetup.Instance);


                // Cutters and work objects must be extracted before programs. Their lists are
                // passed into ProgramsExtractFunc, where each operation takes the ID of the
                // matching cutter and work object.
                processEntity.Data.CutterCollection = CuttersExtractFunc(CAMSetup.Instance);


                processEntity.Data.WobjCollection = WobjListExtractFunc(CAMSetup.Instance);
                processEntity.Data.ProgramCollection = ProgramsExtractFunc(CAMSetup.Instance.ProgramRoot, processEntity.ID, processEntity.Data.CutterCollection, processEntity.Data.WobjCollection);
                processEntity.Data.EventLibrary = CommonDataExtracter.PathEventLibExtractFunc();
                //Extract speed data,zone data
                processEntity.Data.SysDataList = SysDataListExtractFunc(CAMSetup.Instance);

                return processEntity;
            }
            catch (Exception ex)
            {
                Logger.AddMessage(new LogMessage(ex.ToString(), LogMessageSeverity.Error));

                return null;
            }


        }

        /// <summary>
        /// Method: HomePosition HomePositionExtractFunc(in HomePosition resHomePosition)
        /// Description: Function to extract homeposition 
        /// </summary>
        /// <param name="resHomePosition"></param>
        /// <returns></returns>
        public static CommonData.HomePosition HomePositionExtractFunc(in DRAVEVIO.Robotics.MachiningApplication.HomePosition resHomePosition)
        {
            // A null source home position maps to null, so a program without one gets a null HP.
            if (resHomePosition == null)
            {
                return null;
            }
            // Position is filled through a nested initializer on the instance the constructor
            // creates. ProperName is copied from DisplayName afterwards, so both equal the source
            // name.
            CommonData.HomePosition homePosition = new CommonData.HomePosition()
            {
                Position = { RS_Edtion = resHomePosition.Pos },
            };

            homePosition.DisplayName = resHomePosition.Name;
            homePosition.ID = GuidManager.GuidGenerator(homePosition);
            homePosition.Joints = resHomePosition.Joints;
            homePosition.ExternalJoints = resHomePosition.ExternalJoints;
            homePosition.ProperName = homePosition.DisplayName;
            homePosition.Config = resHomePosition.Config;
            homePosition.ClassLevel = GuidPostioner.HomePosition;

            return homePosition;

        }

        /// <summary>
        /// Extract a list of machiningNodes from the  List <see cref="CAMInstructionNode"/> in given operation
        /// </summary>
        /// <param name="resOperation"></param>
        /// <param name="operationID"></param>       
        /// <returns></returns>

        public static List<MachInstNodeWrapper> MachiningNodesExtractFunc(CAMOperation resOperation, Guid operationID)
        {

            // Nodes are converted in CAMPath index order, one wrapper per node, each tagged with
            // the owning operation's ID. The count is read once before the loop.
            List<MachInstNodeWrapper> machiningNodes = new List<MachInstNodeWrapper>();


            int count = resOperation.CAMPath.Count;

            for (int i = 0; i < count; i++)
            {
                CAMInstructionNode currentCAMInstructionNode = resOperation?.CAMPath[i];


                machiningNodes.Add(SingleMachiningNodeExtractFunc(currentCAMInstructionNode, operationID));

            }


            return machiningNodes;
        }

        /// <summary>
        /// Extraction of single CAM instruction node. >> transfer new data structure based on MachInstNode
        /// </summary>
        /// <param name="resCAMInstructionNode"></param>
        /// <param name="operationID"></param>
        /// <returns></returns>
        public static MachInstNodeWrapper SingleMachiningNodeExtractFunc(CAMInstructionNode resCAMInstructionNode, Guid operationID)
        {

            // Each wrapper keeps two values per kind: the Mat fields and ToolDirection come from
            // PositionInfo, and the Next fields come from PositionInfo2. This covers the RCS, CCS
            // and TCS matrices plus the tool direction vector. No unit scaling is applied to these
            // values.
            MachInstNodeWrapper machData = new MachInstNodeWrapper();
            machData.ID = GuidManager.GuidGenerator(machData);
            machData.RelatedOperationID = operationID;
            machData.DisplayName = resCAMInstructionNode?.Name;
            machData.ClassLevel = GuidPostioner.MachiningData;
            machData.ProperName = resCAMInstructionNode?.Name;
            machData.RCSNode.RCSMat.RS_Edtion = (Matrix4)resCAMInstructionNode?.PositionInfo.RCSMat;
            machData.RCSNode.RCSMatNext.RS_Edtion = (Matrix4)resCAMInstructionNode?.PositionInfo2?.RCSMat;
            machData.CCSNode.CCSMat.RS_Edtion = (Matrix4)resCAMInstructionNode?.PositionInfo.CCSMat;
            machData.CCSNode.CCSMatNext.RS_Edtion = (Matrix4)resCAMInstructionNode?.PositionInfo2?.CCSMat;
            machData.TCSNode.TCSMat.RS_Edtion = (Matrix4)resCAMInstructionNode?.PositionInfo.TCSMat;
            machData.TCSNode.TCSMatNext.RS_Edtion = (Matrix4)resCAMInstructionNode?.PositionInfo2?.TCSMat;
            machData.TCSNode.ToolDirection.RS_Edtion = (Vector3)resCAMInstructionNode?.PositionInfo.ToolDirection;
            machData.TCSNode.ToolDirectionNext.RS_Edtion = (Vector3)resCAMInstructionNode?.PositionInfo2?.ToolDirection;
            // CORE ROBOT INSTRUCTION NODE EXTRACTION
            machData.RobotInstructionNode = CommonDataExtracter.RobotInstructionNodeExtractFunc(resCAMInstructionNode);

            return machData;
        }

        /// <summary>
        /// Extraction of operations in current program
        /// </summary>
        /// <param name="resProgram"></param>
        /// <param name="programID"></param>
        /// <param name="cutterCollection"></param>
        /// <param name="wobjCollection"></param>
        /// <returns></returns>
        public static List<MachOperation> OperationsExtractFunc(CAMProgramGroup resProgram, Guid programID, List<MachCutter> cutterCollection, List<MachWobj> wobjCollection)
        {
            // Children of the program group are processed in index order. Each child is cast to
            // CAMOperation with as, so the loop expects every child to be an operation.
            List<MachOperation> result = new List<MachOperation>();
            for (int i = 0; i < resProgram.Children.Count; i++)
            {

                MachOperation operation = null;
                CAMOperation currentOperation = resProgram.Children[i] as CAMOperation;
                var operationdata = currentOperation.GetOperationData();

                // The source objects are changed in place. OperationName is replaced by a label
                // built from OperationID, and the operation's InsiteName is set to its Name.
                // PathStartEndEventExtractFunc reads the new OperationName, so for OperationID 3
                // the event's DisplayName becomes "Opeartion 3_StartEndEvent".
                operationdata.OperationName = $"Opeartion {currentOperation.OperationID.ToString()}";
                currentOperation.InsiteName = currentOperation.Name;
                operationdata.ExportName = operationdata.ExportName;

                //Convert to Mach Operation  >>>> Create new machoperation based on different operation types.

                switch (currentOperation)
                {
                    // Type cases are checked in order and the first match wins. Any operation type
                    // not listed becomes a FixedContactPointOperation.
                    case MachiningApplication.SoftOperation _:
                        operation = new CommonData.SoftOperation();
                        break;
                    case MachiningApplication.FCOperation _:
                        operation = new CommonData.FCOperation();
                        break;
                    case MachiningApplication.FlexibleContactPointOperation _:
                        operation = new CommonData.FlexibleContactPointOperation();
                        break;
                    default:
                        operation = new CommonData.FixedContactPointOperation();
                        break;
                }



                // OprIndex keeps the source OperationID, while ID is a newly generated value.
                // RelatedProgramID links the operation to the program built by
                // ProgramsExtractFunc.
                operation.DisplayName = currentOperation.Name;
                operation.OprIndex = currentOperation.OperationID;
                operation.ProperName = currentOperation.Name;
                operation.PowerpacTag = PowerPacTag.IsPowerPac;
                operation.ID = GuidManager.GuidGenerator(operation);
                operation.RelatedProgramID = programID;
                operation.ClassLevel = GuidPostioner.operationlevel;

                // Data

                operation.Data.Reachability = operationdata.Reachablity;
                operation.Data.TemplatePath = currentOperation.TemplatePath;

                // The source NeedRecalculate value is copied, but the next check sets it to true
                // when it is false, so every extracted operation ends up with NeedRecalculate
                // true.
                operation.Data.NeedRecalculate = operationdata.NeedRecalculate;


                if (!operation.Data.NeedRecalculate)
                {
                    operation.Data.NeedRecalculate = true;
                }



                // Settings are written into the OperationSetting object the new operation already
                // holds, and linked back by the operation ID generated above.
                OperationSettingExtractFunc(currentOperation, operation.ID, operation.Setting);


                // cross-reference between resources.

                CAMTool tool = currentOperation.ToolParent as CAMTool;
                // A cutter matches only when both its stored tool data UniqueId and its ProperName
                // equal those of the operation's tool. The loop does not stop, so if several
                // cutters match the last one wins. With no match, MachiningCutterID keeps the
                // value the new operation started with.
                foreach (MachCutter tc in cutterCollection)
                {
                    if (tc.Data.Rstool.UniqueId == tool.ToolData.UniqueId && tc.ProperName == tool.Name)
                    {
                        operation.Data.MachiningCutterID = tc.ID;
                    }
                }

                CAMWorkobject wobj = currentOperation.CAMWorkobj;

                // The work object lookup uses the same UniqueId-plus-name rule but stops at the
                // first match.
                foreach (MachWobj wo in wobjCollection)
                {
                    if (wo.Data.RSWorkObjData.UniqueId == wobj.WorkObj.UniqueId && wobj.Name == wo.ProperName)
                    {
                        operation.Data.MachiningWobjID = wo.ID;
                        break;
                    }
                }

                operation.Data.PathEvent = PathStartEndEventExtractFunc(operationdata);
                // This must run after the cutter lookup above, since it receives the
                // MachiningCutterID found there.
                operation.Data.CutterService = CutterServiceDataExtractFunc(currentOperation, operation.ID, operation.Data.MachiningCutterID);
                // Safe start and safe end paths are converted separately, each keeping its node
                // order.
                operation.Data.SafeStartPathList = SafePathListExtractFunc(currentOperation.SafeStartPathList);
                operation.Data.SafeEndPathList = SafePathListExtractFunc(currentOperation.SafeEndPathList);
                operation.Data.PathNodeWrapper = MachiningNodesExtractFunc(currentOperation, operation.ID);
                result.Add(operation);
            }
            return result;
        }

        /// <summary>
        /// Extract machining setting to sync operation setting
        /// </summary>
        /// <param name="resOperation"></param>
        /// <param name="relatedOperationID"></param>
        /// <param name="syncOperationSetting"></param>
        public static void OperationSettingExtractFunc(CAMOperation resOperation, Guid relatedOperationID, OperationSetting syncOperationSetting)
        {
            // Fills the caller's OperationSetting in place and returns nothing. Each enum switch
            // maps a MachiningApplication value to the CommonData value of the same name, and
            // values not listed fall back to a default.
            syncOperationSetting.RelatedOperationGuid = relatedOperationID;
            //NonprocessSetting

            syncOperationSetting.NonprocessSetting.AddNonProcessAtBreakpoint = resOperation.AddNonProcessAtBreakpoint;
            syncOperationSetting.NonprocessSetting.UseMoveJForNonProcess = resOperation.UseMoveJForNonProcess;
            //Approach

            switch (resOperation.Approach)
            {
                case MachiningApplication.ApproachType.Arc: { syncOperationSetting.NonprocessSetting.Approach.Type = CommonData.ApproachType.Arc; break; }
                case MachiningApplication.ApproachType.Line: { syncOperationSetting.NonprocessSetting.Approach.Type = CommonData.ApproachType.Line; break; }
                case MachiningApplication.ApproachType.NA: { syncOperationSetting.NonprocessSetting.Approach.Type = CommonData.ApproachType.NA; break; }
                // Any approach type other than Arc, Line and NA, including Block itself, ends up
                // as Block. Departing and transfer types fall back to NA instead.
                default: { syncOperationSetting.NonprocessSetting.Approach.Type = CommonData.ApproachType.Block; break; }
            }

            syncOperationSetting.NonprocessSetting.Approach.ApproachAngle = resOperation.ApproachAngle;
            syncOperationSetting.NonprocessSetting.Approach.ApproachAngle2 = resOperation.ApproachAngle2;
            syncOperationSetting.NonprocessSetting.Approach.ApproachArcAngle = resOperation.ApproachArcAngle;
            syncOperationSetting.NonprocessSetting.Approach.ApproachLength = resOperation.ApproachLength;
            syncOperationSetting.NonprocessSetting.Approach.ApproachRadius = resOperation.ApproachRadius;
            syncOperationSetting.NonprocessSetting.Approach.ApproachTemplate = resOperation.ApproachTemplate;
            syncOperationSetting.NonprocessSetting.Buffer.BufferDistance = resOperation.BufferDistance;

            //Departing
            switch (resOperation.Departing)
            {
                // All four named departing types map one to one. Any other value becomes NA.
                case MachiningApplication.DepartingType.Arc:
                    {
                        syncOperationSetting.NonprocessSetting.Departing.Type = CommonData.DepartingType.Arc;
                        break;
                    }
                case MachiningApplication.DepartingType.Line:
                    {
                        syncOperationSetting.NonprocessSetting.Departing.Type = CommonData.DepartingType.Line;
                        break;
                    }
                case MachiningApplication.DepartingType.Block:
                    {
                        syncOperationSetting.NonprocessSetting.Departing.Type = CommonData.DepartingType.Block;
                        break;
                    }
                case MachiningApplication.DepartingType.Back:
                    {
                        syncOperationSetting.NonprocessSetting.Departing.Type = CommonData.DepartingType.Back;
                        break;
                    }
                default:
                    {
                        syncOperationSetting.NonprocessSetting.Departing.Type = CommonData.DepartingType.NA;
                        break;
                    }
            }
            syncOperationSetting.NonprocessSetting.Departing.DepartingAngle = resOperation.DepartingAngle;
            syncOperationSetting.NonprocessSetting.Departing.DepartingAngle2 = resOperation.DepartingAngle2;
            syncOperationSetting.NonprocessSetting.Departing.DepartingArcAngle = resOperation.DepartingArcAngle;
            syncOperationSetting.NonprocessSetting.Departing.DepartingLength = resOperation.DepartingLength;
            syncOperationSetting.NonprocessSetting.Departing.DepartingRadius = resOperation.DepartingRadius;
            syncOperationSetting.NonprocessSetting.Departing.DepartingTemplate = resOperation.DepartingTemplate;

            //Transfer
            syncOperationSetting.NonprocessSetting.Transfer.LiftTransferToSafePlane = resOperation.LiftTransferToSafePlane;
            // The safe plane Z value and the lift flag are copied regardless of which transfer
            // type the switch below selects.
            syncOperationSetting.NonprocessSetting.Transfer.SafePlaneZvalue = resOperation.SafeZ;
            switch (resOperation.Transfer)
            {
                case MachiningApplication.TransferType.SafeZ:
                    {
                        syncOperationSetting.NonprocessSetting.Transfer.Type = CommonData.TransferType.SafeZ;
                        break;
                    }
                case MachiningApplication.TransferType.Scurve:
                    {
                        syncOperationSetting.NonprocessSetting.Transfer.Type = CommonData.TransferType.Scurve;
                        break;
                    }
                case MachiningApplication.TransferType.Direct:
                    {
                        syncOperationSetting.NonprocessSetting.Transfer.Type = CommonData.TransferType.Direct;
                        break;
                    }
                default:
                    {
                        syncOperationSetting.NonprocessSetting.Transfer.Type = CommonData.TransferType.NA;
                        break;
                    }

            }

            // No reference safe plane is carried over, so RefSafePlane is always null after
            // extraction.
            syncOperationSetting.NonprocessSetting.SafePath.RefSafePlane = null;


            //ProcessSetting
            syncOperationSetting.ProcessSetting.InterAngle = resOperation.InterAngle;
            syncOperationSetting.ProcessSetting.InterDistance = resOperation.InterDistance;
            syncOperationSetting.ProcessSetting.InterTorlerance = resOperation.InterTorlerance;

            syncOperationSetting.ProcessSetting.PathStartSetting.Offset = resOperation.PathStartSetting.Offset;

            // The default label is written first, but C# still tests the named cases. Only values
            // other than Shrink and Extend map to NA.
            switch (resOperation.PathStartSetting.Setting)
            {
                default:
                    {
                        syncOperationSetting.ProcessSetting.PathStartSetting.Setting = CommonData.PathExtendShrink.NA;
                        break;
                    }
                case MachiningApplication.PathExtendShrink.Shrink:
                    {
                        syncOperationSetting.ProcessSetting.PathStartSetting.Setting = CommonData.PathExtendShrink.Shrink;
                        break;
                    }
                case MachiningApplication.PathExtendShrink.Extend:
                    {
                        syncOperationSetting.ProcessSetting.PathStartSetting.Setting = CommonData.PathExtendShrink.Extend;
                        break;
                    }

            }

            syncOperationSetting.ProcessSetting.PathEndSetting.Offset = resOperation.PathEndSetting.Offset;

            // Same mapping as the path start setting. The end offset above is copied unchanged.
            switch (resOperation.PathEndSetting.Setting)
            {
                default:
                    {
                        syncOperationSetting.ProcessSetting.PathEndSetting.Setting = CommonData.PathExtendShrink.NA;
                        break;
                    }
                case MachiningApplication.PathExtendShrink.Shrink:
                    {
                        syncOperationSetting.ProcessSetting.PathEndSetting.Setting = CommonData.PathExtendShrink.Shrink;
                        break;
                    }
                case MachiningApplication.PathExtendShrink.Extend:
                    {
                        syncOperationSetting.ProcessSetting.PathEndSetting.Setting = CommonData.PathExtendShrink.Extend;
                        break;
                    }
            }

            //OverallProcessingSetting
            syncOperationSetting.OverallProcessSetting.GeometryReverse = resOperation.GeometryReverse;
            // Only Parallel and Perpendicular carry over. Any other pattern becomes NA.
            switch (resOperation.Pattern)
            {
                case MachiningApplication.PathPattern.Parallel:
                    {
                        syncOperationSetting.OverallProcessSetting.ZigZagPattern = CommonData.PathPattern.Parallel;
                        break;
                    }
                case MachiningApplication.PathPattern.Perpendicular:
                    {
                        syncOperationSetting.OverallProcessSetting.ZigZagPattern = CommonData.PathPattern.Perpendicular;
                        break;
                    }
                default:
                    {
                        syncOperationSetting.OverallProcessSetting.ZigZagPattern = CommonData.PathPattern.NA;
                        break;
                    }
            }


            // Roll settings come from the target config settings of the operation's path convert
            // setting, not from the operation's own properties. BackTrack, External and
            // FirstMatInfo map one to one, and anything else becomes NA.
            TargetConfigSetting pathGenerationSetting = resOperation.GetPathConvertSetting()._targetConfigSettings;
            switch (pathGenerationSetting.AxisSettings.Type)
            {
                case ToolRollInterpolationType.BackTrack:
                    {
                        syncOperationSetting.OverallProcessSetting.RollSetting.Type = CommonData.ToolRollType.BackTrack;
                        break;
                    }
                case ToolRollInterpolationType.External:
                    {
                        syncOperationSetting.OverallProcessSetting.RollSetting.Type = CommonData.ToolRollType.External;
                        break;
                    }
                case ToolRollInterpolationType.FirstMatInfo:
                    {
                        syncOperationSetting.OverallProcessSetting.RollSetting.Type = CommonData.ToolRollType.FirstMatInfo;
                        break;
                    }
                default:
                    {
                        syncOperationSetting.OverallProcessSetting.RollSetting.Type = CommonData.ToolRollType.NA;
                        break;
                    }
            }

            // AngleZ, FirstMatInfo, the first matrix in wobj0 and the NoZRotation flag are copied
            // as they are, the matrix through RS_Edtion without unit scaling.
            syncOperationSetting.OverallProcessSetting.RollSetting.AngleZ = pathGenerationSetting.AxisSettings.AngleZ;
            syncOperationSetting.OverallProcessSetting.RollSetting.FirstMatInfo = pathGenerationSetting.AxisSettings.FirstMatInfo;
            syncOperationSetting.OverallProcessSetting.RollSetting.FirstMatInWobj0.RS_Edtion = pathGenerationSetting.AxisSettings.FirstMatInWobj0;
            syncOperationSetting.OverallProcessSetting.RollSetting.NoZRotation = pathGenerationSetting.AxisSettings.NoZRotation;

        }

        /// <summary>
        /// Extract path start &end events
        /// </summary>
        /// <param name="resOperationData"></param>
        /// <returns></returns>
        public static PathStartEndEvent PathStartEndEventExtractFunc(Machining.OperationData resOperationData)
        {
            // The display name appends "_StartEndEvent" to OperationName, which
            // OperationsExtractFunc has already overwritten. ProperName is set from that display
            // name.
            PathStartEndEvent result = new PathStartEndEvent();

            result.ID = GuidManager.GuidGenerator(result);
            result.StartEventName = resOperationData.StartEventName;
            result.EndEventName = resOperationData.EndEventName;
            result.DisplayName = resOperationData.OperationName + "_StartEndEvent";
            result.ProperName = result.DisplayName;


            return result;
        }


        /// <summary>
        /// Extract cutter serviced data
        /// </summary>
        /// <param name="resOperation"></param>
        /// <param name="relatedOperationID"></param>
        /// <param name="relatedCutterID"></param>
        /// <returns></returns>
        public static CutterServiceData CutterServiceDataExtractFunc(CAMOperation resOperation, Guid relatedOperationID, Guid relatedCutterID)
        {
            // The tool is read from the operation's ToolParent only for its SideMachining flag.
            // The cutter link itself is the relatedCutterID passed in.
            CAMTool tool = resOperation.ToolParent as CAMTool;
            CutterServiceData cutterServiceData = new CutterServiceData();
            cutterServiceData.RelatedCutterID = relatedCutterID;
            cutterServiceData.RelatedOperationID = relatedOperationID;
            cutterServiceData.SideMachining = tool.SideMachining;
            cutterServiceData.AxisSetting.WorkAngle = resOperation.WorkAngle;
            cutterServiceData.AxisSetting.TravelAngle = resOperation.TravelAngle;
            cutterServiceData.AxisSetting.ToolAxisVector = resOperation.ToolAxisVector;

            // ToolAxis maps Default and WO one to one, and every other value becomes UserDefined.
            // The work angle, travel angle and axis vector above are copied whatever the type.
            switch (resOperation.ToolAxis)
            {
                case MachiningApplication.ToolAxisType.Default:
                    {
                        cutterServiceData.AxisSetting.Type = CommonData.ToolAxisType.Default;
                        break;
                    }
                case MachiningApplication.ToolAxisType.WO:
                    {
                        cutterServiceData.AxisSetting.Type = CommonData.ToolAxisType.WO;
                        break;
                    }
                default:
                    {
                        cutterServiceData.AxisSetting.Type = CommonData.ToolAxisType.UserDefined;
                        break;
                    }
            }
            // Contact area settings are copied unchanged.
            cutterServiceData.UseContactArea = resOperation.UseContactArea;
            cutterServiceData.ContactAreaData.ContactAreaCycleTargetNumber = resOperation.ContactAreaCycleTargetNumber;
            cutterServiceData.ContactAreaData.ContactAreaHeight = resOperation.ContactAreaHeight;

            return cutterServiceData;
        }

        /// <summary>
        /// Extract machining SafeStart/End Path list
        /// </summary>
        /// <param name="resSafePathList"></param>
        /// <returns></returns>
        public static List<MachInstNode> SafePathListExtractFunc(List<RobotInstructionNode> resSafePathList)
        {
            // Each robot instruction node is converted by CommonDataExtracter, and the results
            // keep the order of the source list.
            List<MachInstNode> results = new List<MachInstNode>();
            foreach (RobotInstructionNode instruction in resSafePathList)
            {
                MachInstNode machIsntNode = new MachInstNode();
                machIsntNode = CommonDataExtracter.RobotInstructionNodeExtractFunc(instruction);
                results.Add(machIsntNode);
            }
            return results;
        }

        /// <summary>
        /// Extract machining programs from mpp program root
        /// </summary>
        /// <param name="resPrograms"></param>
        /// <param name="processID"></param>
        /// <param name="cutterCollection"></param>
        /// <param name="wobjCollection"></param>
        /// <returns></returns>

        public static List<MachProgram> ProgramsExtractFunc(ProgramRoot resPrograms, Guid processID, List<MachCutter> cutterCollection, List<MachWobj> wobjCollection)
        {

            // A null program root yields null. Otherwise only CAMProgramGroup children become
            // programs and other children are skipped.
            if (resPrograms == null)
            {
                return null;
            }


            List<MachProgram> machPrograms = new List<MachProgram>();

            foreach (CAMObject camObject in resPrograms.Children)
            {
                if (camObject is CAMProgramGroup currentProgram)
                {
                    MachProgram machProgram = new MachProgram();
                    // The program ID is created before its operations so each operation can store
                    // it as RelatedProgramID.
                    machProgram.ID = GuidManager.GuidGenerator(machProgram);
                    machProgram.ProgIndex = currentProgram.ProgramID;
                    machProgram.RelatedProcessID = processID;
                    machProgram.DisplayName = currentProgram.Name;
                    machProgram.ProperName = currentProgram.Name;
                    machProgram.Data.OperationList = OperationsExtractFunc(currentProgram, machProgram.ID, cutterCollection, wobjCollection);

                    // Home settings are read from the group after the operations are built. A
                    // program without a home position gets a null HP.
                    machProgram.Data.EnableHome = currentProgram.enableHome;
                    machProgram.Data.HP = HomePositionExtractFunc(currentProgram.hp);

                    machPrograms.Add(machProgram);
                }
            }

            return machPrograms;
        }




        /// <summary>
        /// Extract all data list in mpp including robot speed and zone
        /// </summary>
        /// <param name="resInstance"></param>
        /// <returns></returns>
        public static SysDataList SysDataListExtractFunc(CAMSetup resInstance)
        {
            SysDataList sysDataList = new SysDataList();
            // When the RapidGenerator zone list is null or empty, a single zone named
            // "customized_zone" with fixed values is added instead, so this method never leaves
            // zoneInfos empty.
            if (resInstance.RapidGenerator.ZoneList != null && resInstance.RapidGenerator.ZoneList.Count > 0)
            {
                resInstance.RapidGenerator.ZoneList.ForEach(item =>
                {
                    sysDataList.zoneInfos.Add(new ZoneInfo(item.Name, item.PathTcpPath, item.PathOrientation, item.PathExiAxis, item.Orientation, item.LinearAxis, item.RotatingAxis));
                });
            }
            else
            {
                ZoneInfo zoneInfo = new ZoneInfo();
                zoneInfo.Name = "customized_zone";
                zoneInfo.PathTcpPath = 1.0;
                zoneInfo.PathOrientation = 15;
                zoneInfo.PathExiAxis = 15;
                zoneInfo.Orientation = 1.5;
                zoneInfo.LinearAxis = 15;
                zoneInfo.RotatingAxis = 1.5;
                sysDataList.zoneInfos.Add(zoneInfo);
            }
            // Speeds are copied only when CustomSpeedList is not null. A null list leaves
            // speedInfos exactly as SysDataList creates it.
            if (resInstance.Preferences.CustomSpeedList != null)
            {
                resInstance.Preferences.CustomSpeedList.ForEach(item =>
                {
                    sysDataList.speedInfos.Add(new SpeedInfo(item.Name, item.TCP, item.Ori, item.Leax, item.Reax, item.isSystem, item.TCP));
                });
            }

            return sysDataList;
        }
        #endregion

        #region RS local data list

        /// <summary>
        /// Extract Wobj List in RS work object data declarations 
        /// </summary>
        /// <param name="resInstance"></param>
        /// <returns></returns>

        public static List<MachWobj> WobjListExtractFunc(CAMSetup resInstance)
        {
            // A null geometry root yields null. Only direct CAMWorkobject children are converted,
            // in child order.
            if (resInstance.GeomRoot == null)
            {
                return null;
            }


            GeometryRoot geometryRoot = resInstance.GeomRoot;
            List<MachWobj> machWobjs = new List<MachWobj>();

            foreach (var currentWorkObj in geometryRoot.Children)
            {
                if (currentWorkObj is CAMWorkobject)
                {
                    MachWobj wobj = WobjExtractFunc(currentWorkObj as CAMWorkobject);
                    machWobjs.Add(wobj);

                }


            }
            return machWobjs;
        }
        /// <summary>
        /// Extract work object from mpp work object
        /// </summary>
        /// <param name="resWobj"></param>
        /// <returns></returns>
        private static MachWobj WobjExtractFunc(CAMWorkobject resWobj)
        {
            // Builds the work object from the CAM wrapper. Frames, flags and the RS data come from
            // its WorkObj, while task, task name and safe planes come from the wrapper itself.
            // WorldFrame is the global matrix of the object frame, and the attachment is null when
            // none is found.
            MachWobj wobj = new MachWobj();
            wobj.ClassLevel = GuidPostioner.Wobj;
            wobj.DisplayName = resWobj.Name;
            wobj.ProperName = resWobj.Name;
            wobj.ID = GuidManager.GuidGenerator(wobj);
            wobj.Data.FrameSize = resWobj.WorkObj.FrameSize;
            wobj.Data.ObjectFrame.RS_Edtion = resWobj.WorkObj.ObjectFrame;
            wobj.Data.UserFrame.RS_Edtion = resWobj.WorkObj.UserFrame;
            wobj.Data.WorldFrame.RS_Edtion = resWobj.WorkObj.ObjectFrame.GlobalMatrix;
            wobj.Data.RobotHold = resWobj.WorkObj.RobotHold;
            wobj.Data.RsTaskData = resWobj.Task;
            wobj.Data.RelatedTaskName = resWobj.Task.Name;
            wobj.Data.RSWorkObjData = resWobj.WorkObj;
            wobj.Data.SafePlaneList = SafePlaneListExtractFun(resWobj.SafePlaneList);
            wobj.Data.UserFrameMechanicalUnit = resWobj.WorkObj.UserFrameMechanicalUnit;
            wobj.Data.UserFrameProgrammed = resWobj.WorkObj.UserFrameProgrammed;
            wobj.Data.Visible = resWobj.WorkObj.UIVisible;
            wobj.CoordAttachment = FindCoordAttachmentbyRS(resWobj.WorkObj);
            return wobj;
        }
        /// <summary>
        /// Extract work object from rs
        /// </summary>
        /// <param name="resWobj"></param>
        /// <returns></returns>    
        private static MachWobj WobjExtractFunc(RsWorkObject resWobj)
        {

            // Overload for a bare RsWorkObject. Without a CAM wrapper, the task is the active
            // station's active task, the task name is that task's DisplayName, and SafePlaneList
            // is left null.
            MachWobj wobj = new MachWobj();
            wobj.ClassLevel = GuidPostioner.Wobj;
            wobj.DisplayName = resWobj.Name;
            wobj.ProperName = resWobj.Name;
            wobj.ID = GuidManager.GuidGenerator(wobj);
            wobj.Data.FrameSize = resWobj.FrameSize;
            wobj.Data.ObjectFrame.RS_Edtion = resWobj.ObjectFrame;
            wobj.Data.UserFrame.RS_Edtion = resWobj.UserFrame;
            wobj.Data.WorldFrame.RS_Edtion = resWobj.ObjectFrame.GlobalMatrix;
            wobj.Data.RobotHold = resWobj.RobotHold;
            wobj.Data.RsTaskData = Station.ActiveStation.ActiveTask;
            wobj.Data.RelatedTaskName = wobj.Data.RsTaskData.DisplayName;
            wobj.Data.RSWorkObjData = resWobj;
            wobj.Data.SafePlaneList = null;
            wobj.Data.UserFrameMechanicalUnit = resWobj.UserFrameMechanicalUnit;
            wobj.Data.UserFrameProgrammed = resWobj.UserFrameProgrammed;
            wobj.Data.Visible = resWobj.UIVisible;
            wobj.CoordAttachment = FindCoordAttachmentbyRS(resWobj);
            return wobj;

        }
        /// <summary>
        /// Safeplane extration from work object-based block
        /// It can be flattened 
        /// </summary>
        /// <param name="resSafePlaneList"></param>
        /// <returns></returns>
        public static List<MachiningSafePlane> SafePlaneListExtractFun(in List<DRAVEVIO.Robotics.MachiningApplication.SafePlane> resSafePlaneList)
        {
            // Converts each safe plane in list order. A WO alignment stays WO, and every other
            // alignment becomes Global.
            List<MachiningSafePlane> safePlaneslist = new List<MachiningSafePlane>();
            foreach (DRAVEVIO.Robotics.MachiningApplication.SafePlane safePlane in resSafePlaneList)
            {
                MachiningSafePlane machiningSafePlane = new MachiningSafePlane();
                machiningSafePlane.MoveLDistance = safePlane.MoveLDistance;
                machiningSafePlane.PlaneNormalDirection = safePlane.Direction;
                machiningSafePlane.SafePlaneHeight = safePlane.Height;
                machiningSafePlane.ID = GuidManager.GuidGenerator(machiningSafePlane);
                machiningSafePlane.DisplayName = safePlane.Name;
                machiningSafePlane.ProperName = safePlane.Name;
                machiningSafePlane.ClassLevel = GuidPostioner.SafePlane;

                if (safePlane.SafePlaneAlignTo == DRAVEVIO.Robotics.MachiningApplication.SafePlane.SafePlaneMountEnum.WO)
                {
                    machiningSafePlane.SafePlaneAlignTo = CommonData.SafePlaneMountEnum.WO;
                }
                else
                {
                    machiningSafePlane.SafePlaneAlignTo = CommonData.SafePlaneMountEnum.Global;
                }
                safePlaneslist.Add(machiningSafePlane);
            }
            return safePlaneslist;

        }
        /// <summary>
        /// For deduplication in work object extraction
        /// </summary>
        /// <param name="extractedwobjs"></param>
        /// <param name="currentWobj"></param>
        /// <returns></returns>
        static bool VerifyDuplicateWobj(in List<MachWobj> extractedwobjs, RsWorkObject currentWobj)
        {
            // Returns true if any extracted work object stores RS data with the same UniqueId. The
            // loop checks every entry and compares no names.
            bool result = false;
            foreach (var wobj in extractedwobjs)
            {
                if (currentWobj.UniqueId == wobj.Data.RSWorkObjData.UniqueId)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Extract RsWorkObject List in active station task
        /// </summary>
        /// <returns></returns>
        public static List<RsWorkObject> RsWorkObjectsTransferFunc()
        {
            // Collects every work object declaration in the active station's active task. Like
            // RstoolsTransferFunc, it needs an active station and task.
            List<RsWorkObject> result = new List<RsWorkObject>();
            foreach (RsDataDeclaration datadeclaration in Station.ActiveStation.ActiveTask.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                RsWorkObject Wobj = datadeclaration as RsWorkObject;

                result.Add(Wobj);
            }
            return result;
        }

        /// <summary>
        /// Find Rs attachment by given Rs workobject data. >> Used for WO usage in rpm.
        /// </summary>
        /// <param name="Wobj"></param>
        /// <returns></returns>
        static CoordAttachment FindCoordAttachmentbyRS(RsWorkObject Wobj)
        {
            // Works like the tool-data version, except entityType is set only when an attachment
            // exists. No attachment up the chain gives null. A found one gives the parent's
            // display name (or an empty string) plus the offset with its translation scaled from
            // metres to millimetres.
            CoordAttachment coordAttachment = new CoordAttachment();
            var attachment = Wobj.FindAttachmentRecursiveUpwards() == null ? null: Wobj.FindAttachmentRecursiveUpwards();


            if (attachment == null)
            {
                return null;
            }
            else
            {
                coordAttachment.entityType = EntityType.isWobj;
                coordAttachment.AttachedTargetName = attachment.AttachmentParent == null ? String.Empty : attachment.AttachmentParent.DisplayName;
                coordAttachment.AttachOffsetinParent.RS_Edtion = attachment.Offset;
                coordAttachment.AttachOffsetinParent.Translation *= 1000;
            }
            return coordAttachment;

        }

        #endregion

    }
}
