/*
 * Converts robot path, event library and station data into the matching CommonData machining
 * types. RobotInstructionNodeExtractFunc builds one MachInstNode by calling the speed, zone,
 * contact and target helpers and then mapping the motion and process enums.
 * PathEventLibExtractFunc merges the RAPID and action event libraries into one name-sorted list of
 * PathEvent objects. ExAxisExtractFunc picks a StationSetting from one of two setup types and
 * clears units with more than one non-free joint. It then turns slot 0 into a RotaryTable and slot
 * 1 into a LinearTrack through ExAxisParaExtractFunc. When a CAMSetup's station lists no external
 * axis, refineExAxis first rebuilds a two-slot unit array from the program's work objects and the
 * active task's positioners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.CAMApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.MachiningApplication;
using CommonData = DRAVEVIO.Robotics.Process.Machining.CommonData;
using ProcessType = DRAVEVIO.Robotics.Process.Machining.ProcessType;
using MotionErrorType = DRAVEVIO.Robotics.Process.Motion.MotionErrorType;
using JointType = DRAVEVIO.Robotics.RobotStudio.Stations.JointType;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    public static class CommonDataExtracter
    {
        /// <summary>
        /// A host function extract object which type is "RobotInstructionNode"->"CommonDataMachInstNode".
        /// </summary>
        /// <param name="resRobotInstructionNode"> The Path node which need to convert.</param>
        /// <returns> The Path node which has been converted.</returns>
        public static MachInstNode RobotInstructionNodeExtractFunc(RobotInstructionNode resRobotInstructionNode)
        {
            // Spindle open and close nodes skip these two calls. For every other process type,
            // UpdataInsiteName and UpdataTargetName run on the source node before anything is
            // copied, so TargetNodeExtractFunc below reads the target names as they stand after
            // these calls.
            if (resRobotInstructionNode.ProcessType != ProcessType.SpindleOpen && resRobotInstructionNode.ProcessType != ProcessType.SpindleClose)
            {
                resRobotInstructionNode.UpdataInsiteName();
                resRobotInstructionNode.UpdataTargetName();
            }

            MachInstNode syncRobotInstructionNode = new MachInstNode();
            // The speed and zone helpers return new objects. ContactRelatedInfoExtractFunc instead
            // writes straight into the node being built, so the node must exist before that call.
            syncRobotInstructionNode.Speedinfo = SpeedinfoExtractFunc(resRobotInstructionNode);
            syncRobotInstructionNode.Zone = ZoneinfoExtractFunc(resRobotInstructionNode);
            ContactRelatedInfoExtractFunc(resRobotInstructionNode, syncRobotInstructionNode);
            syncRobotInstructionNode.PreEvent = resRobotInstructionNode.Pre_Events;
            syncRobotInstructionNode.PostEvent = resRobotInstructionNode.Post_Events;
            // TargetNodeExtractFunc returns null for a null target, so Target2 may legitimately
            // stay null. A null Target1 is only logged as an error below; the node is still
            // completed and returned.
            syncRobotInstructionNode.Target1 = TargetNodeExtractFunc(resRobotInstructionNode.Target1);
            syncRobotInstructionNode.Target2 = TargetNodeExtractFunc(resRobotInstructionNode.Target2);

            if (syncRobotInstructionNode.Target1 == null)
            {
                Logger.AddMessage(new LogMessage(new ArgumentNullException("Target1").ToString(), LogMessageSeverity.Error));
            }
            // Each MoveType maps to the RapidMoveType member of the same name in lowercase. Any
            // other value becomes RapidMoveType.@default; the @ is needed because default is a C#
            // keyword.
            switch (resRobotInstructionNode.MotionType)
            {
                case MoveType.Fine:
                    syncRobotInstructionNode.MotionType = RapidMoveType.fine;
                    break;
                case MoveType.Joint:
                    syncRobotInstructionNode.MotionType = RapidMoveType.joint;
                    break;
                case MoveType.Linear:
                    syncRobotInstructionNode.MotionType = RapidMoveType.linear;
                    break;
                case MoveType.Nozone:
                    syncRobotInstructionNode.MotionType = RapidMoveType.nozone;
                    break;
                default:
                    syncRobotInstructionNode.MotionType = RapidMoveType.@default;
                    break;
            }
            // Each listed ProcessType maps to its counterpart in CommonData.ProcessType, with
            // ReturnToTheStartHome going to the member spelled RetrunToTheStartHome. Any value
            // without a case here becomes PathOpimize, so a new process type that is not added to
            // this switch is exported as PathOpimize.
            switch (resRobotInstructionNode.ProcessType)
            {
                case ProcessType.PerpendicularToFlangeInternal:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.PerpendicularToFlangeInternal;
                    break;
                case ProcessType.PerpendicularToFlangeExternal:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.PerpendicularToFlangeExternal;
                    break;
                case ProcessType.PerpendicularToFlangeExternalWithContactLineEdge:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.PerpendicularToFlangeExternalWithContactLineEdge;
                    break;
                case ProcessType.CircularArcTransitionWithTheFlange:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.CircularArcTransitionWithTheFlange;
                    break;
                case ProcessType.CircularArcTransitionWithTheAngle:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.CircularArcTransitionWithTheAngle;
                    break;
                case ProcessType.CircularArcTransitionToTheFlangeSurface:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.CircularArcTransitionToTheFlangeSurface;
                    break;
                case ProcessType.RapidMoveInstruction:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.RapidMoveInstruction;
                    break;
                case ProcessType.ReturnToTheStartHome:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.RetrunToTheStartHome;
                    break;
                case ProcessType.CirclularMove:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.CirclularMove;
                    break;
                case ProcessType.SpindleOpen:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.SpindleOpen;
                    break;
                case ProcessType.MinimumQuantityLubrication:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.MinimumQuantityLubrication;
                    break;
                case ProcessType.WaitingTime:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.WaitingTime;
                    break;
                case ProcessType.WaitDI:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.WaitDI;
                    break;
                case ProcessType.SpindleClose:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.SpindleClose;
                    break;
                default:
                    syncRobotInstructionNode.ProcessType = CommonData.ProcessType.PathOpimize;
                    break;
            }
            return syncRobotInstructionNode;
        }
        /// <summary>
        /// Copies the named speed data field by field, but SpeedValue comes from the node's own
        /// Speed property rather than from the Speedinfo object. Unlike ZoneinfoExtractFunc there
        /// is no null guard, so the node must carry a SpeedInfo or the first property read throws a
        /// NullReferenceException.
        /// </summary>
        public static CommonData.SpeedInfo SpeedinfoExtractFunc(RobotInstructionNode resRobotInstructionNode)
        {
            CommonData.SpeedInfo output = new CommonData.SpeedInfo();
            Speedinfo resSpeedInfo = resRobotInstructionNode.SpeedInfo;
            output.DisPlayName = resSpeedInfo.Name;
            output.IsSystem = resSpeedInfo.isSystem;
            output.Leax = resSpeedInfo.Leax;
            output.Oritation = resSpeedInfo.Ori;
            output.Reax = resSpeedInfo.Reax;
            output.SpeedValue = resRobotInstructionNode.Speed;
            output.TCP = resSpeedInfo.TCP;
            output.Check();
            return output;
        }
        public static TargetNode TargetNodeExtractFunc(RobotTarget resRobotTarget)
        {
            // A null target gives a null result, which RobotInstructionNodeExtractFunc relies on
            // for an absent Target2.
            if (resRobotTarget == null)
            {
                return null;
            }

            TargetNode syncRobotTarget = new TargetNode();

            syncRobotTarget.Collision = resRobotTarget.Collision;
            syncRobotTarget.Config = resRobotTarget.Config;

            // The eight listed error kinds map by name. Any other source value, including one
            // meaning no error, becomes CommonData.MotionErrorType.NONE.
            switch (resRobotTarget.ErrorType)
            {
                case MotionErrorType.UNKNOWN:
                    syncRobotTarget.ErrorType = CommonData.MotionErrorType.UNKNOWN;
                    break;
                case MotionErrorType.POINT_UNREACHABLE:
                    syncRobotTarget.ErrorType = CommonData.MotionErrorType.POINT_UNREACHABLE;
                    break;
                case MotionErrorType.JOINT_BEYOND_LIMIT:
                    syncRobotTarget.ErrorType = CommonData.MotionErrorType.JOINT_BEYOND_LIMIT;
                    break;
                case MotionErrorType.CONFIGURATION_ERROR:
                    syncRobotTarget.ErrorType = CommonData.MotionErrorType.CONFIGURATION_ERROR;
                    break;
                case MotionErrorType.CONFIGURATION_OFFSET_NOT_ALLOWED_ON_ROBOT:
                    syncRobotTarget.ErrorType = CommonData.MotionErrorType.CONFIGURATION_OFFSET_NOT_ALLOWED_ON_ROBOT;
                    break;
                case MotionErrorType.WRIST_SINGULARITY:
                    syncRobotTarget.ErrorType = CommonData.MotionErrorType.WRIST_SINGULARITY;
                    break;
                case MotionErrorType.SHOULDER_SINGULARITY:
                    syncRobotTarget.ErrorType = CommonData.MotionErrorType.SHOULDER_SINGULARITY;
                    break;
                case MotionErrorType.ELBOW_SINGULARITY:
                    syncRobotTarget.ErrorType = CommonData.MotionErrorType.ELBOW_SINGULARITY;
                    break;
                default:
                    syncRobotTarget.ErrorType = CommonData.MotionErrorType.NONE;
                    break;
            }
            syncRobotTarget.ExAxisValues = resRobotTarget.ExAxisValues;
            syncRobotTarget.Joints = resRobotTarget.Joints;
            syncRobotTarget.JointTarget = resRobotTarget.JointTarget;
            syncRobotTarget.SimJoints = resRobotTarget.SimJoints;
            syncRobotTarget.TargetInfoIndex = resRobotTarget.TargetInfoIndex;
            syncRobotTarget.TargetName = resRobotTarget.TargetName;

            // The five frames are written into RS_Edtion of members that already exist on the new
            // TargetNode. This relies on the TargetNode constructor creating Mat, MatInActiveWobj,
            // MatInWobj0, TrackFrame and TranslationForTrack, because none of them is created
            // here.
            syncRobotTarget.Mat.RS_Edtion = resRobotTarget.Mat;
            syncRobotTarget.MatInActiveWobj.RS_Edtion = resRobotTarget.MatInActiveWobj;
            syncRobotTarget.MatInWobj0.RS_Edtion = resRobotTarget.MatInWobj0;
            syncRobotTarget.TrackFrame.RS_Edtion = resRobotTarget.TrackFrame;
            syncRobotTarget.TranslationForTrack.RS_Edtion = resRobotTarget.TranslationForTrack;

            return syncRobotTarget;
        }
        public static ZoneInfo ZoneinfoExtractFunc(RobotInstructionNode resRobotInstructionNode)
        {
            CommonData.ZoneInfo output = new CommonData.ZoneInfo();
            Zoneinfo resZoneInfo = resRobotInstructionNode.Zoneinfo;
            // A missing zone, or one without a name, yields a freshly constructed ZoneInfo instead
            // of null, so callers always receive an object. In that case every field keeps its
            // default value.
            if (resZoneInfo == null || resZoneInfo.Name == null)
            {
                return output;
            }

            output.LinearAxis = resZoneInfo.LinearAxis;
            output.Name = resZoneInfo.Name;
            output.Orientation = resZoneInfo.Orientation;
            output.PathExiAxis = resZoneInfo.PathExiAxis;
            output.PathOrientation = resZoneInfo.PathOrientation;
            output.PathTcpPath = resZoneInfo.PathTcpPath;
            output.RotatingAxis = resZoneInfo.RotatingAxis;

            return output;
        }
        /// <summary>
        /// Copies the tool contact angle and height plus the status value into an existing node;
        /// both arguments must be non-null.
        /// </summary>
        public static void ContactRelatedInfoExtractFunc(RobotInstructionNode resRobotInstructionNode, MachInstNode syncRobotInstructionNode)
        {
            syncRobotInstructionNode.ToolContactAngle = resRobotInstructionNode.ToolContactAngle;
            syncRobotInstructionNode.ToolContactHeight = resRobotInstructionNode.ToolContactHeight;
            syncRobotInstructionNode.StatusInt = resRobotInstructionNode.StatusInt;
        }
        /// <summary>
        /// Each library row is a string array: column 0 is the event name, column 3 the source tag,
        /// and column 4 a pre/post flag read as a boolean. The method returns null only when both
        /// libraries return null. If either list is non-null but empty, the result is an empty
        /// list.
        /// </summary>
        public static List<Machining.PathEvent> PathEventLibExtractFunc()
        {
            List<Machining.PathEvent> output = new List<Machining.PathEvent>();
            ActionEventLibrary myActionEventLibrary;

            List<string[]> itemsStrList = new List<string[]>();
            List<string[]> rapidEventItemsList = RAPIDEventLibrary.GetAllLibItem();
            List<string[]> actionEventItemsList = ActionEventLibrary.GetAllLibItem(out myActionEventLibrary);
            if (rapidEventItemsList != null && actionEventItemsList != null)
            {
                itemsStrList.AddRange(rapidEventItemsList);
                itemsStrList.AddRange(actionEventItemsList);
            }
            else if (rapidEventItemsList == null && actionEventItemsList != null)
            {
                itemsStrList.AddRange(actionEventItemsList);
            }
            else if (rapidEventItemsList != null && actionEventItemsList == null)
            {
                itemsStrList.AddRange(rapidEventItemsList);
            }
            else
            {
                return null;
            }
            // Rows from both libraries are interleaved by name using string.CompareTo, which is
            // culture-sensitive. For example, an action event "Approach" ends up before a RAPID
            // event "Retract" whatever library each came from.
            itemsStrList.Sort((t1, t2) => { return t1[0].CompareTo(t2[0]); });
            
            for (int i = 0; i < itemsStrList.Count; i++)
            {
                Machining.PathEvent curEvent = new Machining.PathEvent();
                // Rows tagged "RAPID" are looked up by name and pre/post flag and then converted
                // by EventConverter. Convert.ToBoolean accepts "True" or "False" in any case and
                // throws a FormatException for other text, so a malformed column 4 stops the whole
                // extraction.
                if (itemsStrList[i][3] == "RAPID")
                {
                    string curECommonEvent = string.Empty,
                        curESop = string.Empty;
                    string order = itemsStrList[i][0];
                    bool isPreEvent = System.Convert.ToBoolean(itemsStrList[i][4]);
                    RAPIDEventLibrary.GetEventByName(order, isPreEvent, out curECommonEvent, out curESop);
                    curEvent = EventConverter.ConvertTypingRAPID2PathEvent(order, curECommonEvent, curESop);
                }
                else
                {
                    // The action library fills the PathEvent created at the top of this iteration
                    // through the ref parameter. Each row therefore gets its own object, and the
                    // list never shares instances between rows.
                    ActionEventLibrary.GetEventByName(itemsStrList[i][0], ref curEvent);
                }

                output.Add(curEvent);

            }
            return output;
        }
        /// <summary>
        /// Fills an axis object the caller has already created as a RotaryTable or LinearTrack.
        /// Names come from the mechanism, while the short name, base frame, logical axis and limits
        /// come from the unit itself.
        /// </summary>
        public static void ExAxisParaExtractFunc(CommonData.MachExAxisBase output, RsMechanicalUnit resource)
        {
            //MachObject
            output.DisplayName = resource.Mechanism.DisplayName;
            output.ProperName = resource.Mechanism.Name;
            output.ID = GuidManager.GuidGenerator(output);

            //MachExternalAxis
            JointType[] jointTypeArray = resource.Mechanism.GetJointTypes();//Get all Type
            double[] jointValues = resource.Mechanism.GetJointValues();//Get All Value

            output.MechanicalUnit = resource;
            output.BaseFrame.RS_Edtion = output.MechanicalUnit.BaseFrame;
            output.ShorterName = output.MechanicalUnit.DisplayName;
            // Only the first logical axis and the limits of joint 0 are kept. For example, a unit
            // whose static limits are min [-180, 0] and max [180, 0] gets MinLimits -180 and
            // MaxLimits 180.
            output.LogicalAxis = output.MechanicalUnit.GetLogicalAxis()[0];
            double[] minLimits;
            double[] maxLimits;
            output.MechanicalUnit.Mechanism.GetStaticJointLimits(out minLimits, out maxLimits);
            output.MaxLimits = maxLimits[0];
            output.MinLimits = minLimits[0];

            // One ExAxisJoint is added per joint value, and the same index is used into
            // jointTypeArray, so both arrays are expected to have equal length. RotatingMove
            // becomes true as soon as any joint is revolute and is never reset here. Other joint
            // types leave JointType at its default. Each joint's Name is the enum name, for
            // example "Prismatic".
            for (int i = 0; i < jointValues.Length; i++)
            {
                CommonData.ExAxisJoint curJoint = new CommonData.ExAxisJoint();
                curJoint.ActiveValue = jointValues[i];
                switch (jointTypeArray[i])
                {
                    case JointType.Revolute:
                        curJoint.JointType = CommonData.JointType.Revolute;
                        output.RotatingMove = true;
                        break;
                    case JointType.Prismatic:
                        curJoint.JointType = CommonData.JointType.Prismatic;
                        break;
                    case JointType.Free:
                        curJoint.JointType = CommonData.JointType.Free;
                        break;
                }
                curJoint.Index = i;
                curJoint.Name = jointTypeArray[i].ToString();
                curJoint.Reverse = false;
                output.Joints.Add(curJoint);
            }

        }
        /// <summary>
        /// A CAMConvertSetup supplies its robot config, falling back to the settings copy when that
        /// is null. Any other argument is cast to CAMSetup, so another type throws an
        /// InvalidCastException. The method returns null when the station has no external axis,
        /// when the three axis lists differ in length, or when the unit list is empty.
        /// </summary>
        public static List<CommonData.MachExAxisBase> ExAxisExtractFunc(in object ins)
        {
            if (ins == null)
            {
                throw new ArgumentNullException(nameof(ins));
            }

            StationSetting resource;
            if (ins is CAMConvertSetup C)
            {
                resource = C.RobotGroupRoot.Property.RobotConfig.Robotconfig == null
                    ? C.RobotGroupRoot.Settings._robotConfigSettings
                    : C.RobotGroupRoot.Property.RobotConfig.Robotconfig;
            }
            else
            {
                resource = refineExAxis(((CAMSetup)ins).StationSettings);
            }

            if (!resource.HasExAxis)
            {
                return null;
            }

            List<CommonData.MachExAxisBase> output = new List<MachExAxisBase>();

            var exAxisList = resource.ExAxisList.ToList();
            var exAxisIndexList = resource.ExAxisIndexList.ToList();
            var exAxisNameList = resource.ExAxisNameList.ToList();

            // The unit, index and name lists are parallel: position i in each describes the same
            // axis, and RejectMultipleJointExAxis depends on that alignment.
            if (exAxisList.Count != exAxisIndexList.Count || exAxisIndexList.Count != exAxisNameList.Count)
            {
                return null;
            }

            if (exAxisList == null)
            {
                return null;
            }
            else if (exAxisList.Count == 0)
            {
                return null;
            }

            // Rejected units become null slots and are skipped by the null checks below. For
            // example, [positioner, null] yields a single RotaryTable and [null, track] a single
            // LinearTrack. Slots beyond index 1 are never converted.
            RejectMultipleJointExAxis(ref exAxisList, ref exAxisIndexList, ref exAxisNameList);

            for (int i = 0; i < exAxisList.Count; i++)
            {
                if (i == 0 && exAxisList[i] != null)
                {
                    CommonData.RotaryTable curExAxis = new CommonData.RotaryTable();
                    ExAxisParaExtractFunc(curExAxis, exAxisList[i]);
                    output.Add(curExAxis);
                }
                else if (i == 1 && exAxisList[i] != null)
                {
                    CommonData.LinearTrack curExAxis = new CommonData.LinearTrack();
                    ExAxisParaExtractFunc(curExAxis, exAxisList[i]);
                    output.Add(curExAxis);
                }
            }

            return output;
        }

        /// <summary>
        /// Counts the non-Free joints of each unit. A unit with more than one is cleared in all
        /// three lists at the same position (null, -1, empty name), which keeps the lists aligned.
        /// For example, a unit with two revolute joints and one free joint gives counter 2 and is
        /// cleared, while one revolute plus one free gives 1 and is kept.
        /// </summary>
        private static void RejectMultipleJointExAxis(ref List<RsMechanicalUnit> resList, ref List<int> indexList, ref List<string> nameList)
        {
            for (int i = 0; i < resList.Count; i++)
            {
                if (resList[i] != null)
                {
                    int counter = 0;
                    resList[i].Mechanism.GetJointTypes().ToList().ForEach(joint =>
                    {
                        if (joint != JointType.Free)
                            counter++;
                    });
                    if (counter > 1)
                    {
                        resList[i] = null;
                        indexList[i] = -1;
                        nameList[i] = string.Empty;
                    }
                }
            }
        }
        //For compotability.
        private static StationSetting refineExAxis(StationSetting res)
        {
            // The lookup below runs only when the station reports no external axis or an empty
            // unit list; otherwise the setting is returned unchanged.
            if (!res.HasExAxis || res.ExAxisList.Length == 0)
            {

                List<CAMObject> groups = ((DRAVEVIO.Robotics.MachiningApplication.CAMGroup)(CAMSetup.Instance.ProgramRoot)).Children;
                List<CAMOperation> op = new List<CAMOperation>();
                List<CAMWorkobject> exAxisWorkObj = new List<CAMWorkobject>();

                if (groups.Count > 0)
                {
                    // CAMUncategorized children are skipped. Every other top-level child is
                    // treated as a program group, and all of its operations are collected.
                    foreach (CAMObject cG in groups)
                    {
                        if (cG is CAMUncategorized)
                        {
                            continue;
                        }
                        op.AddRange(((CAMGroup)(CAMProgramGroup)cG).GetAllOperations().ToList());
                    }
                }
                foreach (CAMOperation curOp in op)
                {
                    RsWorkObject curObj = curOp.CAMWorkobj.WorkObj;
                    // A work object qualifies when its user frame is not programmed but is tied to
                    // a named mechanical unit. Each qualifying CAMWorkobject is added once, even
                    // when several operations share it.
                    if (curObj.UserFrameProgrammed == false && curObj.UserFrameMechanicalUnit != string.Empty)
                    {
                        if (!exAxisWorkObj.Contains(curOp.CAMWorkobj))
                        {
                            exAxisWorkObj.Add(curOp.CAMWorkobj);
                        }
                    }
                }
                if (exAxisWorkObj.Count>0)
                {
                    //acquire data from CAM object.
                    RsWorkObject aCAMObj = exAxisWorkObj[0].WorkObj;

                    RsMechanicalUnit exAxis = null;
                    //acquire data from Robot station.
                    foreach (RsMechanicalUnit v in RsIrc5Controller.FindMechanicalUnitsByTask(Station.ActiveStation.ActiveTask))
                    {
                        if (v.Mechanism.MechanismType == MechanismType.ExternalPositioner &&
                            v.Name == aCAMObj.UserFrameMechanicalUnit)
                        {
                            exAxis = v;
                            break;
                        }
                    }
                    // The result always has two slots, laid out the way ExAxisExtractFunc expects:
                    // a unit with a prismatic joint goes to slot 1 (track), and anything else goes
                    // to slot 0 (rotary table). If no matching positioner was found, exAxis stays
                    // null here and both slots stay empty.
                    RsMechanicalUnit[] units = new RsMechanicalUnit[2];
                    if (exAxis != null && IsTrack(exAxis))
                    {
                        units[1] = exAxis;
                    }
                    else
                    {
                        units[0] = exAxis;
                    }
                    // The new setting carries only the two-slot unit array; its other properties
                    // keep whatever StationSetting's initializer gives them.
                    var staST = new StationSetting()
                    {
                        ExAxisList = units
                    };
                    return staST;
                }
                else
                {
                    // With no qualifying work object the original setting is returned, so
                    // ExAxisExtractFunc sees no external axis and returns null.
                    return res;
                }
            }

            return res;
        }
        /// <summary>
        /// Returns true only for an external positioner that has at least one prismatic joint.
        /// Every other mechanism type returns false, even one with prismatic joints.
        /// </summary>
        private static bool IsTrack(RsMechanicalUnit m)
        {
            if (m.Mechanism.MechanismType == MechanismType.ExternalPositioner)
            {
                foreach (JointType item in m.Mechanism.GetJointTypes())
                {
                    if (item == JointType.Prismatic)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


    }
}
