using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>Where a path starts or ends: lengthened or shortened along the curve by Offset (mm).</summary>
    public class PathEndSetting
    {
        public PathExtendShrink Setting { get; set; }

        public double Offset { get; set; }
    }

    /// <summary>
    /// A machining operation: the tool of a tool group runs along the feature curves of a
    /// geometry group, in the order of its program. Generating it makes the contact points (CL
    /// points, mm in the work object) with their tool axis, the approach, depart and transfer
    /// moves, and converts them into robot targets and instructions through the path conversion
    /// of Process.Machining. Lengths are in mm and angles in degrees, but for the interpolation
    /// settings, which are in metres and radians.
    /// </summary>
    public abstract class CAMOperation : CAMObject
    {
        private CAMGroup _geomParent;
        private CAMGroup _toolParent;
        private CAMGroup _programParent;
        private readonly OperationData _operationData = new OperationData();
        private string _insiteName;

        protected CAMOperation()
        {
            CAMPath = new List<CAMInstructionNode>();
            PosInfoList = new PosInfoCollection();
            SafeStartPathList = new List<RobotInstructionNode>();
            SafeEndPathList = new List<RobotInstructionNode>();
            TargetConfig = new TargetConfigSetting { Inherit = true };
            PathStartSetting = new PathEndSetting();
            PathEndSetting = new PathEndSetting();
            Approach = ApproachType.Linear;
            ApproachLength = 50;
            ApproachArcAngle = 90;
            ApproachRadius = 20;
            Departing = DepartingType.Linear;
            DepartingLength = 50;
            DepartingArcAngle = 90;
            DepartingRadius = 20;
            Transfer = TransferType.Direct;
            SafeZ = 50;
            InterDistance = 0.01;
            InterAngle = Globals.DegToRad(5);
            InterTorlerance = 0.0005;
            UseMoveJForNonProcess = true;
            CCWDirection = true;
            ToolAxisVector = -Vector3.ZVector;
            ContactAreaCycleTargetNumber = 1;
        }

        /// <summary>An operation on a geometry group, with a tool and in a program, under a unique name.</summary>
        protected CAMOperation(CAMGroup geometry, CAMGroup tool, CAMGroup program) : this()
        {
            Name = SyntaxChecker.GetUniqueCAMName("Operation");
            GeomParent = geometry;
            ToolParent = tool;
            ProgramParent = program;
        }

        #region Parents

        /// <summary>The geometry group; setting it moves the operation from the old group's children to the new one's.</summary>
        [XmlIgnore]
        public CAMGroup GeomParent
        {
            get { return _geomParent; }
            set { Move(ref _geomParent, value); }
        }

        [XmlIgnore]
        public CAMGroup ToolParent
        {
            get { return _toolParent; }
            set { Move(ref _toolParent, value); }
        }

        [XmlIgnore]
        public CAMGroup ProgramParent
        {
            get { return _programParent; }
            set { Move(ref _programParent, value); }
        }

        private void Move(ref CAMGroup field, CAMGroup value)
        {
            if (field == value)
            {
                if (value != null && !value.Children.Contains(this))
                {
                    value.Children.Add(this);
                }
                return;
            }
            if (field != null)
            {
                field.Children.Remove(this);
            }
            field = value;
            if (value != null && !value.Children.Contains(this))
            {
                value.Children.Add(this);
            }
        }

        /// <summary>The parents' names, as saved.</summary>
        public string GeomParentName { get; set; }

        public string ToolParentName { get; set; }

        public string ProgramParentName { get; set; }

        /// <summary>Keeps the parents' names for saving.</summary>
        internal void RecordParentNames()
        {
            GeomParentName = _geomParent == null ? null : _geomParent.Name;
            ToolParentName = _toolParent == null ? null : _toolParent.Name;
            ProgramParentName = _programParent == null ? null : _programParent.Name;
        }

        /// <summary>Sets the parents found by name when loading; the groups put the operation among their children themselves.</summary>
        internal void SetParents(CAMGroup geometry, CAMGroup tool, CAMGroup program)
        {
            _geomParent = geometry;
            _toolParent = tool;
            _programParent = program;
        }

        [XmlIgnore]
        public CAMWorkobject CAMWorkobj
        {
            get
            {
                GeometryGroup geom = _geomParent as GeometryGroup;
                return geom == null ? null : geom.CAMWorkObj;
            }
        }

        /// <summary>The frame of the work object in the world (m).</summary>
        [XmlIgnore]
        public Matrix4 WorkobjectMtx
        {
            get { return CAMWorkobj == null || CAMWorkobj.WorkObj == null ? Matrix4.Identity : CAMWorkobj.WorkObj.ObjectFrame.GlobalMatrix; }
        }

        #endregion

        #region Settings

        public int OperationID { get; set; }

        /// <summary>The file of the template the operation was made from.</summary>
        public string TemplatePath { get; set; }

        public PathPattern Pattern { get; set; }

        /// <summary>Runs the geometry's curves the other way.</summary>
        public bool GeometryReverse { get; set; }

        public PathEndSetting PathStartSetting { get; set; }

        public PathEndSetting PathEndSetting { get; set; }

        /// <summary>Step between process targets along a curve, m.</summary>
        public double InterDistance { get; set; }

        /// <summary>A turn of the curve sharper than this (radians) gets a target of its own.</summary>
        public double InterAngle { get; set; }

        /// <summary>How far the chords may stray from the curve, m.</summary>
        public double InterTorlerance { get; set; }

        public InterpolationMethod InterMethod { get; set; }

        public ToolAxisType ToolAxis { get; set; }

        /// <summary>The fixed tool axis, pointing into the part, in the work object.</summary>
        public Vector3 ToolAxisVector { get; set; }

        /// <summary>Tilt of the tool to the side of the travel, degrees.</summary>
        public double WorkAngle { get; set; }

        /// <summary>Tilt of the tool along the travel (lead), degrees.</summary>
        public double TravelAngle { get; set; }

        /// <summary>The cutter touches on the left of the travel; otherwise on the right.</summary>
        public bool CCWDirection { get; set; }

        /// <summary>With a flexible contact and side machining, the contact climbs the cutter target by target.</summary>
        public bool UseContactArea { get; set; }

        /// <summary>Height (mm) over which the contact climbs the cutter, target by target.</summary>
        public double ContactAreaHeight { get; set; }

        public int ContactAreaCycleTargetNumber { get; set; }

        public ApproachType Approach { get; set; }

        public double ApproachLength { get; set; }

        /// <summary>Tilt (Ry, degrees) of a linear approach from the tool axis, towards the travel.</summary>
        public double ApproachAngle { get; set; }

        /// <summary>Turn (Rz, degrees) of the tilted approach about the tool axis.</summary>
        public double ApproachAngle2 { get; set; }

        public double ApproachArcAngle { get; set; }

        public double ApproachRadius { get; set; }

        public string ApproachTemplate { get; set; }

        public DepartingType Departing { get; set; }

        public double DepartingLength { get; set; }

        public double DepartingAngle { get; set; }

        public double DepartingAngle2 { get; set; }

        public double DepartingArcAngle { get; set; }

        public double DepartingRadius { get; set; }

        public string DepartingTemplate { get; set; }

        /// <summary>Of the approach and depart length, the part next to the part that is run at process speed, mm.</summary>
        public double BufferDistance { get; set; }

        public TransferType Transfer { get; set; }

        /// <summary>Service moves: the event modules called before and after the operation's path; empty for none.</summary>
        public string StartEventName { get; set; }

        public string EndEventName { get; set; }

        /// <summary>Height of the transfer above the work object (SafeZ) or lift above the path (LiftAndSafeHeight), mm.</summary>
        public double SafeZ { get; set; }

        public bool LiftTransferToSafePlane { get { return Transfer == TransferType.LiftAndSafeHeight; } }

        public bool UseMoveJForNonProcess { get; set; }

        public bool AddNonProcessAtBreakpoint { get; set; }

        public SafePathType StartSafePathType { get; set; }

        public SafePathType EndSafePathType { get; set; }

        [XmlIgnore]
        public TargetConfigSetting TargetConfig { get; set; }

        public byte[] TargetConfigData
        {
            get { return Persistence.ToBytes(TargetConfig); }
            set { TargetConfig = Persistence.FromBytes<TargetConfigSetting>(value) ?? new TargetConfigSetting { Inherit = true }; }
        }

        #endregion

        #region Path

        /// <summary>The robot instructions of the operation, each with the CL point it came from.</summary>
        [XmlIgnore]
        public List<CAMInstructionNode> CAMPath { get; set; }

        /// <summary>The CL points of the last generation, mm in the work object.</summary>
        [XmlIgnore]
        public PosInfoCollection PosInfoList { get; private set; }

        /// <summary>The path and its CL points, as saved.</summary>
        public byte[] PathData
        {
            get
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    ProtoBuf.Serializer.Serialize(stream, CAMPath);
                    return stream.ToArray();
                }
            }
            set
            {
                using (MemoryStream stream = new MemoryStream(value))
                {
                    CAMPath = ProtoBuf.Serializer.Deserialize<List<CAMInstructionNode>>(stream) ?? new List<CAMInstructionNode>();
                }
                PosInfoList = new PosInfoCollection();
                foreach (CAMInstructionNode node in CAMPath)
                {
                    PosInfoList.Add(node.PositionInfo);
                }
            }
        }

        [XmlIgnore]
        public List<RobotInstructionNode> SafeStartPathList { get; private set; }

        [XmlIgnore]
        public List<RobotInstructionNode> SafeEndPathList { get; private set; }

        [XmlIgnore]
        public List<RobotTarget> RobotTargets
        {
            get { return CAMPath.SelectMany(n => n.Targets).ToList(); }
        }

        /// <summary>The name as it was when exported; set by the export.</summary>
        [XmlIgnore]
        public string InsiteName
        {
            get { return _insiteName ?? Name; }
            set { _insiteName = value; }
        }

        /// <summary>The name usable in RAPID: characters other than letters, digits and '_' become '_'.</summary>
        [XmlIgnore]
        public string ExportName
        {
            get { return new string(InsiteName.Select(c => (c < 128 && char.IsLetterOrDigit(c)) || c == '_' ? c : '_').ToArray()); }
        }

        /// <summary>Whether the instruction is a process move (not an approach, depart, transfer or home move).</summary>
        public static bool IsProcessMotion(RobotInstructionNode node)
        {
            switch (node.ProcessType)
            {
                case ProcessType.ProcStart:
                case ProcessType.ProcVia:
                case ProcessType.ProcEnd:
                case ProcessType.Process_Linear:
                case ProcessType.Process_Circular:
                case ProcessType.Process_Joint:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Gives a new operation the next operation ID.</summary>
        public void AcceptAdd()
        {
            OperationID = CAMSetup.Instance.OperationNum;
        }

        /// <summary>Moves the safe start moves (the transitions before the first approach) of the path into SafeStartPathList.</summary>
        public void ExtractSafeStartPath()
        {
            SafeStartPathList.Clear();
            SafeStartPathList.AddRange(CAMPath.TakeWhile(n => n.ProcessType == ProcessType.Transition));
        }

        /// <summary>Moves the safe end moves (the transitions after the last depart) of the path into SafeEndPathList.</summary>
        public void ExtractSafeEndPath()
        {
            SafeEndPathList.Clear();
            List<RobotInstructionNode> tail = CAMPath.AsEnumerable().Reverse().TakeWhile(n => n.ProcessType == ProcessType.Transition).Cast<RobotInstructionNode>().ToList();
            tail.Reverse();
            SafeEndPathList.AddRange(tail);
        }

        /// <summary>The robot targets' frames in the world (mm) for the work object frame (mm) given; the CL points' robot frames before the path is converted.</summary>
        public List<Matrix4> GetPreviewMatrixList(Matrix4 workobject)
        {
            if (CAMPath.Count > 0)
            {
                return CAMPath.SelectMany(n => n.Targets).Select(t => workobject * t.MatInActiveWobj).ToList();
            }
            List<Matrix4> list = new List<Matrix4>();
            for (int i = 0; i < PosInfoList.Count; i++)
            {
                list.Add(workobject * PosInfoList[i].RCSMat);
            }
            return list;
        }

        /// <summary>The target configuration in force: the operation's own, or what it inherits from its geometry group and work object.</summary>
        private TargetConfigSetting EffectiveTargetConfig()
        {
            if (!TargetConfig.Inherit)
            {
                return TargetConfig;
            }
            GeometryGroup geom = _geomParent as GeometryGroup;
            if (geom != null && !geom.TargetConfig.Inherit)
            {
                return geom.TargetConfig;
            }
            return CAMWorkobj != null ? CAMWorkobj.TargetConfig : TargetConfig;
        }

        /// <summary>What the conversion needs: the target configuration, the robot, work object and external axes, and the tool.</summary>
        public PathConvertSettings GetPathConvertSetting()
        {
            StationSetting station = new StationSetting();
            CAMWorkobject wobj = CAMWorkobj;
            if (wobj != null && wobj.Task != null && wobj.Task.Mechanism != null)
            {
                station.Robot = wobj.Task.Mechanism;
            }
            if (wobj != null && wobj.WorkObj != null)
            {
                station.WorkObject = wobj.WorkObj;
            }
            station.ExAxisList = CAMSetup.Instance.StationSettings.ExAxisList;
            CAMTool tool = _toolParent as CAMTool;
            RsToolData toolData = tool == null ? null : tool.ToolData;
            if (toolData != null)
            {
                station.BaseTooling = toolData;
            }
            return new PathConvertSettings(EffectiveTargetConfig(), station, toolData);
        }

        /// <summary>The operation's data for export and simulation: its CL points and its robot path.</summary>
        public OperationData GetOperationData()
        {
            _operationData.OperationName = Name;
            _operationData.StartEventName = StartEventName ?? string.Empty;
            _operationData.EndEventName = EndEventName ?? string.Empty;
            _operationData.ExportName = ExportName;
            CAMTool tool = _toolParent as CAMTool;
            _operationData.ToolData = tool == null ? null : tool.ToolData;
            _operationData.WorkObject = CAMWorkobj == null ? null : CAMWorkobj.WorkObj;
            _operationData.RobotPath = CAMPath.Cast<RobotInstructionNode>().ToList();
            _operationData.ToolPath = new List<TargetInfo>();
            for (int i = 0; i < PosInfoList.Count; i++)
            {
                _operationData.ToolPath.Add(new TargetInfo(PosInfoList[i].RCSMat, false, PosInfoList[i].MotionType, (float)(i < CAMPath.Count ? CAMPath[i].Speed : 0)));
            }
            return _operationData;
        }

        #endregion

        #region Check and generation

        /// <summary>0 when the operation can be generated, else the error code of the first fault.</summary>
        public int Check()
        {
            GeometryGroup geom = _geomParent as GeometryGroup;
            CAMTool tool = _toolParent as CAMTool;
            if (geom == null) return 1101;
            if (tool == null) return 1102;
            RsWorkObject wobj = geom.WorkObj;
            if (tool.ToolData != null && wobj != null)
            {
                if (tool.ToolData.RobotHold && wobj.RobotHold) return 1105;
                if (!tool.ToolData.RobotHold && !wobj.RobotHold) return 1106;
            }
            if (System.Math.Abs(ApproachAngle) >= 90) return 1107;
            if (System.Math.Abs(DepartingAngle) >= 90) return 1108;
            if (InterTorlerance <= 0) return 1110;
            if (InterAngle <= 0) return 1111;
            if (InterDistance <= 0) return 1112;
            if (System.Math.Abs(WorkAngle) >= 90) return 1113;
            if (System.Math.Abs(TravelAngle) >= 90) return 1114;
            if (UseContactArea && ContactAreaCycleTargetNumber < 1) return 1115;
            if (ApproachLength < 0) return 1116;
            if (Approach == ApproachType.Arc && (ApproachArcAngle <= 0 || ApproachArcAngle > 180)) return 1128;
            if (DepartingLength < 0) return 1119;
            if (Departing == DepartingType.Arc && (DepartingArcAngle <= 0 || DepartingArcAngle > 180)) return 1129;
            if (BufferDistance < 0) return 1122;
            if (BufferDistance > 0 && (BufferDistance >= ApproachLength || BufferDistance >= DepartingLength)) return 1123;
            if (UseContactArea && ContactAreaHeight < 0) return 1124;
            if ((ToolAxis == ToolAxisType.WO || ToolAxis == ToolAxisType.Parallel) && ToolAxisVector.Length() < 1e-9) return 1125;
            if (Transfer != TransferType.Direct && SafeZ < 0) return 1126;
            return 0;
        }

        /// <summary>
        /// Makes the path again: generates the geometry when it has no curves yet, makes the CL
        /// points and converts them into robot instructions. 0, or the error code that stopped it.
        /// The operation is Right when every target is reachable, Wrong when one is not.
        /// </summary>
        public int GenerateOperation()
        {
            int ret = Check();
            GeometryGroup geom = _geomParent as GeometryGroup;
            if (ret == 0 && geom.Entity.Empty && !(geom is PointGeometry))
            {
                geom.GenerateGeometry();
            }
            if (ret == 0 && geom.Entity.Empty && !(geom is PointGeometry && ((PointGeometry)geom).PointList.Count > 0))
            {
                ret = 1104;
            }
            if (ret != 0)
            {
                Status = CAMStatus.Wrong;
                return ret;
            }
            PosInfoList = new PathBuilder(this, geom, (CAMTool)_toolParent).Build();
            MachiningPreferences prefs = CAMSetup.Instance.Preferences;
            List<TargetInfo> targets = new List<TargetInfo>();
            for (int i = 0; i < PosInfoList.Count; i++)
            {
                PosInfo pi = PosInfoList[i];
                Speedinfo speed = IsProcess(pi.Type) ? prefs.MotionSpeed : prefs.NonProcessMotionSpeed;
                targets.Add(new TargetInfo(pi.RCSMat, false, pi.MotionType, (float)speed.TCP));
            }
            List<RobotInstructionNode> nodes;
            ConfigurationResult result = new ConfigurationResult();
            ret = ConvertCalculator.ConvertTargetInfo2RobotPathNode(targets, GetPathConvertSetting(), out nodes, ref result);
            if (ret != 0 || nodes.Count != PosInfoList.Count)
            {
                CAMPath = new List<CAMInstructionNode>();
                Status = CAMStatus.Wrong;
                return ret != 0 ? ret : 1109;
            }
            CAMPath = new List<CAMInstructionNode>();
            for (int i = 0; i < nodes.Count; i++)
            {
                PosInfo pi = PosInfoList[i];
                bool process = IsProcess(pi.Type);
                CAMInstructionNode node = new CAMInstructionNode(nodes[i], pi);
                node.ProcessType = pi.Type;
                node.MotionType = pi.MotionType == e_MotionType.Joint ? MoveType.Joint : MoveType.Linear;
                node.SpeedInfo = process ? prefs.MotionSpeed : prefs.NonProcessMotionSpeed;
                node.Speed = node.SpeedInfo.TCP;
                node.SpeedName = node.SpeedInfo.Name;
                node.ToolContactHeight = pi.HValue;
                node.NumberName = InstructionName(prefs.InstructionNameComponents, pi.Type, i + 1);
                CAMPath.Add(node);
            }
            _operationData.NeedRecalculate = false;
            Status = CAMPath.All(n => n.Targets.All(t => t.IsSolved)) ? CAMStatus.Right : CAMStatus.Wrong;
            return 0;
        }

        /// <summary>
        /// The name of the index-th instruction from the parts the preferences list (task, program
        /// and operation when they list none), joined by '_'; the index ends it when not listed.
        /// </summary>
        private string InstructionName(List<NameComponent> components, ProcessType type, int index)
        {
            if (components == null || components.Count == 0)
            {
                components = new List<NameComponent> { NameComponent.TaskName, NameComponent.ProgramName, NameComponent.OperationName };
            }
            CAMProgramGroup program = _programParent as CAMProgramGroup;
            List<string> parts = new List<string>();
            foreach (NameComponent component in components)
            {
                switch (component)
                {
                    case NameComponent.TaskName:
                        parts.Add(CAMWorkobj == null || CAMWorkobj.Task == null ? null : CAMWorkobj.Task.Name);
                        break;
                    case NameComponent.ProgramName:
                        parts.Add(_programParent == null ? null : _programParent.Name);
                        break;
                    case NameComponent.ProgramId:
                        parts.Add(program == null ? null : program.ProgramID.ToString());
                        break;
                    case NameComponent.OperationName:
                        parts.Add(Name);
                        break;
                    case NameComponent.OperationId:
                        parts.Add(OperationID.ToString());
                        break;
                    case NameComponent.ProcessType:
                        parts.Add(type.ToString());
                        break;
                    case NameComponent.InstructionIndex:
                        parts.Add(index.ToString());
                        break;
                }
            }
            if (!components.Contains(NameComponent.InstructionIndex))
            {
                parts.Add(index.ToString());
            }
            return string.Join("_", parts.Where(p => !string.IsNullOrEmpty(p)));
        }

        private static bool IsProcess(ProcessType type)
        {
            return type == ProcessType.ProcStart || type == ProcessType.ProcVia || type == ProcessType.ProcEnd;
        }

        #endregion

        #region Copies

        public void CopyParam(CAMOperation op)
        {
            Name = op.Name;
            Status = op.Status;
            OperationID = op.OperationID;
            TemplatePath = op.TemplatePath;
            Pattern = op.Pattern;
            GeometryReverse = op.GeometryReverse;
            PathStartSetting = new PathEndSetting { Setting = op.PathStartSetting.Setting, Offset = op.PathStartSetting.Offset };
            PathEndSetting = new PathEndSetting { Setting = op.PathEndSetting.Setting, Offset = op.PathEndSetting.Offset };
            InterDistance = op.InterDistance;
            InterAngle = op.InterAngle;
            InterTorlerance = op.InterTorlerance;
            InterMethod = op.InterMethod;
            ToolAxis = op.ToolAxis;
            ToolAxisVector = op.ToolAxisVector;
            WorkAngle = op.WorkAngle;
            TravelAngle = op.TravelAngle;
            CCWDirection = op.CCWDirection;
            UseContactArea = op.UseContactArea;
            ContactAreaHeight = op.ContactAreaHeight;
            ContactAreaCycleTargetNumber = op.ContactAreaCycleTargetNumber;
            Approach = op.Approach;
            ApproachLength = op.ApproachLength;
            ApproachAngle = op.ApproachAngle;
            ApproachAngle2 = op.ApproachAngle2;
            ApproachArcAngle = op.ApproachArcAngle;
            ApproachRadius = op.ApproachRadius;
            ApproachTemplate = op.ApproachTemplate;
            Departing = op.Departing;
            DepartingLength = op.DepartingLength;
            DepartingAngle = op.DepartingAngle;
            DepartingAngle2 = op.DepartingAngle2;
            DepartingArcAngle = op.DepartingArcAngle;
            DepartingRadius = op.DepartingRadius;
            DepartingTemplate = op.DepartingTemplate;
            BufferDistance = op.BufferDistance;
            Transfer = op.Transfer;
            SafeZ = op.SafeZ;
            StartEventName = op.StartEventName;
            EndEventName = op.EndEventName;
            UseMoveJForNonProcess = op.UseMoveJForNonProcess;
            AddNonProcessAtBreakpoint = op.AddNonProcessAtBreakpoint;
            StartSafePathType = op.StartSafePathType;
            EndSafePathType = op.EndSafePathType;
            TargetConfig = op.TargetConfig.Clone();
            CAMPath = op.CAMPath.Select(n => (CAMInstructionNode)n.Clone()).ToList();
            PosInfoList = new PosInfoCollection();
            foreach (CAMInstructionNode node in CAMPath)
            {
                PosInfoList.Add(node.PositionInfo);
            }
        }

        /// <summary>A copy with the same settings and path, on the same geometry, tool and program.</summary>
        public override CAMObject Clone()
        {
            CAMOperation copy = (CAMOperation)Activator.CreateInstance(GetType());
            copy.CopyParam(this);
            copy.GeomParent = GeomParent;
            copy.ToolParent = ToolParent;
            copy.ProgramParent = ProgramParent;
            return copy;
        }

        /// <summary>Takes the operation out of its geometry, tool and program.</summary>
        public override void Delete()
        {
            GeomParent = null;
            ToolParent = null;
            ProgramParent = null;
            base.Delete();
        }

        #endregion
    }

    /// <summary>A contact operation whose contact on the cutter stays fixed.</summary>
    public class FixedContactPointOperation : CAMOperation
    {
        public FixedContactPointOperation() { }

        public FixedContactPointOperation(CAMGroup geometry, CAMGroup tool, CAMGroup program) : base(geometry, tool, program) { }
    }

    /// <summary>A contact operation whose contact may move along the cutter (see UseContactArea).</summary>
    public class FlexibleContactPointOperation : CAMOperation
    {
        public FlexibleContactPointOperation() { }
    }

    /// <summary>A force-controlled operation: its tool axis follows the surface.</summary>
    public class FCOperation : CAMOperation
    {
        public FCOperation() { }
    }

    /// <summary>An operation for a compliant (soft) tool.</summary>
    public class SoftOperation : CAMOperation
    {
        public SoftOperation() { }
    }
}
