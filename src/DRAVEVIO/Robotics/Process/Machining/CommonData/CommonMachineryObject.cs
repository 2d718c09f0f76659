/*
 * Defines the data model for a robot machining process that is saved and loaded with
 * Newtonsoft.Json. A ProcessEntity holds a ProcessData, which groups programs, a layout, external
 * axes, an event library, cutters, work objects and a SysDataList. Each program holds operations,
 * and each operation carries path nodes (coordinate-frame nodes plus a robot instruction node),
 * approach/transfer/departure and discretisation settings, and a description. Enums are written by
 * name through StringEnumConverter, and members marked JsonIgnore (RobotStudio tasks, graphic
 * components, joint and world-frame caches) exist only at run time. Constructors set the defaults;
 * operation and cutter subclasses change them after their base constructor has built the nested
 * objects.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;


namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    #region 基础对象

    /// <summary>
    /// 所有机械对象的基类 - 包含通用属性和方法
    /// </summary>
    public abstract class MachObject
    {
        /// <summary>
        /// 对象唯一标识符
        /// </summary>
        public Guid ID { get; set; } = Guid.Empty;
        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName { get; set; } = string.Empty;
        /// <summary>
        /// Free-form second name, stored next to DisplayName; nothing in this file reads it.
        /// </summary>
        public string ProperName { get; set; } = string.Empty;
        /// <summary>
        /// Computed from the runtime type, so a ChamferCutter reports "ChamferCutter" even when it
        /// is held as a MachCutter. It has no setter, so the serializer writes it but cannot read
        /// it back.
        /// </summary>
        public string ObjectAbstractType => GetType().Name;

        /// <summary>
        /// Marked JsonIgnore, so it is never written; after loading it is GuidPostioner.None again
        /// until code sets it.
        /// </summary>
        [JsonIgnore] public GuidPostioner ClassLevel { get; set; } = GuidPostioner.None;
    }
    #endregion

    #region 程序根对象

    /// <summary>
    /// 机械加工过程的根容器 - 包含所有加工相关数据
    /// </summary>
    public class ProcessData
    {
        /// <summary>
        /// Every list and object in ProcessData is created in the constructor. A new instance, or
        /// JSON that leaves a property out, therefore yields empty collections rather than null.
        /// </summary>
        public List<MachProgram> ProgramCollection { get; set; }
        /// <summary>
        /// The MachLayout constructor is empty, so the layout exists but its ModelData, CtrllerData
        /// and RobotData lists start as null.
        /// </summary>
        public MachLayout Layout { get; set; }
        public List<MachExAxisBase> ExAxis { get; set; }
        /// <summary>
        /// Shared library of path events; instruction nodes carry their own PreEvent and PostEvent
        /// lists separately.
        /// </summary>
        public List<PathEvent> EventLibrary { get; set; }

        public List<MachCutter> CutterCollection { get; set; }
        public List<MachWobj> WobjCollection { get; set; }
        public SysDataList SysDataList { get; set; }

        /// <summary>
        /// The deserializer calls this constructor before filling in the properties found in the
        /// JSON, so these defaults survive only for properties the JSON does not contain.
        /// </summary>
        public ProcessData()
        {
            ProgramCollection = new List<MachProgram>();
            Layout = new MachLayout();
            ExAxis = new List<MachExAxisBase>();
            CutterCollection = new List<MachCutter>();
            WobjCollection = new List<MachWobj>();
            EventLibrary = new List<PathEvent>();

            // SysDataList is built last; the order of these assignments has no effect, because
            // each one is independent.
            SysDataList = new SysDataList();
        }
    }

    /// <summary>
    /// 加工实体类 - 机械加工过程的顶层实体
    /// </summary>
    public class ProcessEntity : MachObject
    {
        /// <summary>
        /// Stored in JSON as the enum member name rather than its number, so renaming an enum
        /// member breaks loading of saved files.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))] public SourceofData DataFromFlag { get; set; }
        public string JsonFileName { get; set; }
        /// <summary>
        /// Starts at "v1" for new entities; a loaded file replaces it with whatever version string
        /// it holds.
        /// </summary>
        public string Version { get; set; } = "v1";
        public ProcessData Data { get; set; }

        /// <summary>
        /// Ensures Data is never null on a new entity, so callers can reach Data.ProgramCollection
        /// straight away.
        /// </summary>
        public ProcessEntity()
        {
            Data = new ProcessData();
        }
    }
    #endregion

    #region 机器人程序

    /// <summary>
    /// 加工程序类 - 对应机器人程序
    /// </summary>
    public class MachProgram : MachProgramBase
    {
        /// <summary>
        /// Guid that links the program back to its process; the constructor does not fill it in.
        /// </summary>
        public Guid RelatedProcessID { get; set; }

        public ProgramData Data { get; set; }

        /// <summary>
        /// Position index kept with the program; nothing here keeps it in step with the program's
        /// place in ProgramCollection.
        /// </summary>
        public int ProgIndex { get; set; }

        public MachProgram()
        {
            // Only Data is created here; the identity fields inherited from the base class keep
            // their defaults.
            Data = new ProgramData();
        }
    }

    /// <summary>
    ///  加工程序中存储的数据信息
    /// </summary>
    public class ProgramData
    {
        /// <summary>
        /// Home position is built by the constructor, but OperationList is not, so a new
        /// ProgramData has a null operation list until one is assigned.
        /// </summary>
        public HomePosition HP { get; set; }
        public List<MachOperation> OperationList { get; set; }
        /// <summary>
        /// Public field rather than a property; Newtonsoft.Json still writes and reads public
        /// fields by default, so it is persisted.
        /// </summary>
        public bool EnableHome;
        public ProgramData()
        {
            HP = new HomePosition();
        }
    }

    /// <summary>
    /// Has no members, so it serializes as an empty object.
    /// </summary>
    public class ProgramSetting
    {
        public ProgramSetting()
        {
        }
    }
    #endregion

    #region 机器人加工操作

    /// <summary>
    /// 加工操作类 - 包含具体的加工执行信息
    /// </summary>
    public class MachOperation : MachOprBase
    {
        /// <summary>
        /// Public field, still persisted by Newtonsoft.Json; it is written as the enum name.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public PowerPacTag PowerpacTag;
        /// <summary>
        /// Guid of the owning program, linking the operation back up the tree.
        /// </summary>
        public Guid RelatedProgramID { get; set; }
        public OperationData Data { get; set; }
        public OperationDescription Description { get; set; }
        public OperationSetting Setting { get; set; }
        /// <summary>
        /// Position index of the operation; as with ProgIndex, nothing here keeps it in step with
        /// OperationList order.
        /// </summary>
        public int OprIndex { get; set; }

        /// <summary>
        /// Defaults to Undefined on a plain MachOperation. Each subclass below overwrites it in its
        /// own constructor, which runs after this initializer and after the base constructor.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))] public OperationType OperationType = Machining.CommonData.OperationType.Undefined;

        /// <summary>
        /// Builds Data, Description and Setting so that subclass constructors can safely reach into
        /// Setting.NonprocessSetting and similar members straight away.
        /// </summary>
        public MachOperation()
        {
            Data = new OperationData();
            Description = new OperationDescription();
            Setting = new OperationSetting();
        }
    }
    /// <summary>
    /// 操作数据类 - 包含操作的几何和参数信息
    /// </summary>
    public class OperationData
    {
        /// <summary>
        /// Guid.Empty means no cutter has been chosen yet; the same holds for the work object ID
        /// below.
        /// </summary>
        public Guid MachiningCutterID { get; set; } = Guid.Empty;
        /// <summary>
        /// 机械加工工件对象ID
        /// </summary>
        public Guid MachiningWobjID { get; set; } = Guid.Empty;
        /// <summary>
        /// 刀具服务数据
        /// </summary>
        public CutterServiceData CutterService { get; set; }
        /// <summary>
        /// 路径事件
        /// </summary>
        public PathStartEndEvent PathEvent { get; set; }
        /// <summary>
        /// Nullable, so a reachability value that has not been computed serializes as null instead
        /// of 0.
        /// </summary>
        public double? Reachability { get; set; }

        /// <summary>
        /// Path to a template; it is null on new instances.
        /// </summary>
        public string TemplatePath { get; set; }
        /// <summary>
        /// 路径点
        /// </summary>
        public List<MachInstNodeWrapper> PathNodeWrapper { get; set; }
        /// <summary>
        /// 安全起始路径
        /// </summary>
        public List<MachInstNode> SafeStartPathList { get; set; }

        /// <summary>
        /// 安全结束路径
        /// </summary>
        public List<MachInstNode> SafeEndPathList { get; set; }

        /// <summary>
        /// Plain flag stored with the data; it defaults to false and nothing in this file sets it.
        /// </summary>
        public bool NeedRecalculate { get; set; }
        /// <summary>
        /// Only PathEvent is created here. CutterService, PathNodeWrapper and both safe-path lists
        /// stay null until assigned.
        /// </summary>
        public OperationData()
        {
            PathEvent = new PathStartEndEvent();
        }


        /// <summary>
        /// Static, so Newtonsoft.Json leaves it out of serialized operation data; it is shared by
        /// all instances.
        /// </summary>
        private static int _minPointCount = 100;

        /// <summary>
        /// Static like the field above, so it is not saved with operations.
        /// </summary>
        private static bool _mergeOperationEnabled = true;

    }

    /// <summary>
    /// 操作描述类 - 包含操作的元数据信息
    /// </summary>
    public class OperationDescription
    {
        /// <summary>
        /// Empty description type; it serializes as an empty object.
        /// </summary>
        public OperationDescription()
        {
        }
    }
    #endregion

    #region 非机器人加工设置

    /// <summary>
    /// 非加工设置类 - 定义非加工阶段的运动参数
    /// </summary>
    public class OperationNonprocess
    {
        /// <summary>
        /// 进入路径设置
        /// </summary>
        public MachiningApproach Approach
        {
            // Reads and writes the private field declared below, whose initializer supplies a
            // default MachiningApproach.
            get { return approach; }
            set { approach = value; }
        }
        /// <summary>
        /// 过渡路径设置
        /// </summary>
        public MachiningTransfer Transfer
        {
            // Same backing-field pattern: a new OperationNonprocess always has a non-null
            // Transfer.
            get { return transfer; }
            set { transfer = value; }
        }
        /// <summary>
        /// 离开路径设置
        /// </summary>
        public MachiningDeparting Departing
        {
            // Backing field starts as a new MachiningDeparting with its own defaults.
            get { return departing; }
            set { departing = value; }
        }
        /// <summary>
        /// 缓冲路径设置
        /// </summary>
        public MachiningBuffer Buffer
        {
            // Backing field starts as a new MachiningBuffer with a distance of 3.
            get { return buffer; }
            set { buffer = value; }
        }
        /// <summary>
        /// 安全路径设置
        /// </summary>
        public MachiningSafePath SafePath
        {
            // Backing field starts as a new MachiningSafePath, whose RefSafePlane is still null.
            get { return safePath; }
            set { safePath = value; }
        }

        /// <summary>
        /// 为非加工路径添加执行运动指令
        /// </summary>
        public bool? UseMoveJForNonProcess { get; set; }

        /// <summary>
        /// 在转弯点处添加运动指令
        /// </summary>
        public bool? AddNonProcessAtBreakpoint { get; set; }

        /// <summary>
        /// 进入路径设置
        /// </summary>
        MachiningApproach approach = new MachiningApproach();
        /// <summary>
        /// 过渡路径设置
        /// </summary>
        MachiningTransfer transfer = new MachiningTransfer();
        /// <summary>
        /// 离开路径设置
        /// </summary>
        MachiningDeparting departing = new MachiningDeparting();
        /// <summary>
        /// 缓冲路径设置
        /// </summary>
        MachiningBuffer buffer = new MachiningBuffer();
        /// <summary>
        /// 安全路径设置
        /// </summary>
        MachiningSafePath safePath = new MachiningSafePath();
        /// <summary>
        /// The field initializers above run before this body, so all five sub-settings already
        /// exist when the two nullable flags are set to false.
        /// </summary>
        public OperationNonprocess()
        {
            // Set to false rather than left at null, so a new setting has a definite answer; JSON
            // that holds null can still clear it.
            UseMoveJForNonProcess = false;
            AddNonProcessAtBreakpoint = false;
        }
    }

    /// <summary>
    /// 机械加工进入路径设置
    /// </summary>
    public class MachiningApproach
    {
        /// <summary>
        /// Public field written as an enum name; the constructor sets it to Linear.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))] public ApproachType Type;
        /// <summary>
        /// 进入长度
        /// </summary>
        public double? ApproachLength { get; set; }
        /// <summary>
        /// 进入角度1
        /// </summary>
        public double? ApproachAngle { get; set; }
        /// <summary>
        /// 进入角度2
        /// </summary>
        public double? ApproachAngle2 { get; set; }
        /// <summary>
        /// 进入半径
        /// </summary>
        public double? ApproachRadius { get; set; }
        /// <summary>
        /// 进入弧度
        /// </summary>
        public double? ApproachArcAngle { get; set; }

        /// <summary>
        /// Empty string instead of null, so saved JSON has "" when no template is set.
        /// </summary>
        public string ApproachTemplate { get; set; } = string.Empty;

        /// <summary>
        /// Angles are stored in radians. For example, 45 degrees becomes 45 × π/180 ≈ 0.7854, and
        /// the 90-degree arc becomes π/2 ≈ 1.5708.
        /// </summary>
        public MachiningApproach()
        {
            Type = ApproachType.Linear;
            // Length and radius share the value 30; no unit is stated here, while the cutter
            // classes in this file use metres.
            ApproachLength = 30;
            // Default first approach angle is π/4. FCOperation later overwrites it with π/2.
            ApproachAngle = 45 * (System.Math.PI / 180);
            ApproachAngle2 = 0;
            ApproachRadius = 30;
            ApproachArcAngle = 90 * (System.Math.PI / 180);
        }
    }
    /// <summary>
    /// 机械加工过渡路径设置
    /// </summary>
    public class MachiningTransfer
    {
        /// <summary>
        /// Public field, saved as an enum name; the default strategy is Use_Approach_Departing.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))] public TransferType Type;
        /// <summary>
        ///    进出过渡路径最短距离
        /// </summary>
        public double? SafePlaneZvalue { get; set; }
        /// <summary>
        /// Nullable, so JSON can hold "not set"; the constructor sets it to false.
        /// </summary>
        public bool? LiftTransferToSafePlane { get; set; }
        /// <summary>
        /// Defaults: Use_Approach_Departing, safe-plane value 5, and no lift to the safe plane.
        /// </summary>
        public MachiningTransfer()
        {
            Type = TransferType.Use_Approach_Departing;
            SafePlaneZvalue = 5;
            LiftTransferToSafePlane = false;
        }
    }
    /// <summary>
    /// 机械加工离开路径设置
    /// </summary>
    public class MachiningDeparting
    {
        /// <summary>
        /// Public field saved as an enum name. The default Same_as_Approach ties departure to the
        /// approach setting, even though the numeric defaults below are filled in too.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))] public DepartingType Type;
        /// <summary>
        /// 离开长度
        /// </summary>
        public double? DepartingLength { get; set; }
        /// <summary>
        /// 离开角度1
        /// </summary>
        public double? DepartingAngle { get; set; }
        /// <summary>
        /// 离开角度2
        /// </summary>
        public double? DepartingAngle2 { get; set; }
        /// <summary>
        /// 离开半径
        /// </summary>
        public double? DepartingRadius { get; set; }
        /// <summary>
        /// 离开弧度
        /// </summary>
        public double? DepartingArcAngle { get; set; }

        /// <summary>
        /// Empty string default, matching ApproachTemplate.
        /// </summary>
        public string DepartingTemplate { get; set; } = string.Empty;

        /// <summary>
        /// Numeric defaults mirror MachiningApproach: length 30, angles π/4 and 0, radius 30, arc
        /// π/2.
        /// </summary>
        public MachiningDeparting()
        {
            Type = DepartingType.Same_as_Approach;
            DepartingLength = 30;
            DepartingAngle = 45 * (System.Math.PI / 180);
            DepartingAngle2 = 0;
            DepartingRadius = 30;
            DepartingArcAngle = 90 * (System.Math.PI / 180);
        }
    }
    /// <summary>
    /// 机械加工安全平面
    /// </summary>
    public class MachiningBuffer
    {
        /// <summary>
        ///    上方缓冲距离
        /// </summary>         
        public double? BufferDistance { get; set; }
        /// <summary>
        /// The only setting here is an upward buffer distance, set to 3.
        /// </summary>
        public MachiningBuffer()
        {
            BufferDistance = 3;
        }
    }
    /// <summary>
    /// 机械加工安全路径
    /// </summary>
    public class MachiningSafePath
    {
        /// <summary>
        /// 参考安全平面
        /// </summary>
        public MachiningSafePlane RefSafePlane { get; set; }

        /// <summary>
        /// Empty constructor, so RefSafePlane is null on a new safe path.
        /// </summary>
        public MachiningSafePath()
        {
        }
    }
    #endregion

    #region 加工设置

    /// <summary>
    /// 操作设置类 - 定义运动学设置和运动参数
    /// </summary>
    public class OperationSetting
    {
        /// <summary>
        /// 关联的指令节点ID
        /// </summary>
        public Guid RelatedOperationGuid { get; set; }

        /// <summary>
        /// 非加工设置
        /// </summary>
        public OperationNonprocess NonprocessSetting { get; set; }
        /// <summary>
        /// 加工设置
        /// </summary>
        public OperationProcess ProcessSetting { get; set; }
        /// <summary>
        /// 整体加工设置
        /// </summary>
        public OverallProcess OverallProcessSetting { get; set; }
        /// <summary>
        /// Defaults to false; FlexibleContactPointOperation sets it to true in its constructor.
        /// </summary>
        public bool FlexibleContactPoint { get; set; }

        /// <summary>
        /// Creates the three setting groups. RelatedOperationGuid stays Guid.Empty until linked to
        /// an operation.
        /// </summary>
        public OperationSetting()
        {
            NonprocessSetting = new OperationNonprocess();
            ProcessSetting = new OperationProcess();
            OverallProcessSetting = new OverallProcess();
        }
    }
    /// <summary>
    /// 整体加工设置
    /// </summary>
    public class OverallProcess
    {
        /// <summary>
        ///  路径案类型设置(GZ/Z/G/Round)  
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public PathPattern ZigZagPattern { get; set; }
        /// <summary> 
        ///  逆序开关 
        /// </summary> 
        public bool? GeometryReverse { get; set; }
        /// <summary>
        /// Roll settings are built in the constructor, so RollSetting is never null on a new
        /// instance.
        /// </summary>
        public ToolRoll RollSetting { set; get; }

        /// <summary>
        /// Defaults: Zig pattern, geometry not reversed, and a default ToolRoll.
        /// </summary>
        public OverallProcess()
        {
            ZigZagPattern = PathPattern.Zig;
            GeometryReverse = false;

            RollSetting = new ToolRoll();
        }
    }
    /// <summary>
    /// 加工设置   
    /// </summary>
    public class OperationProcess
    {
        /// <summary>
        ///    曲线离散化公差  
        /// </summary> 
        public double? InterTorlerance { get; set; }
        /// <summary>
        ///    曲线离散化角度 
        /// </summary>
        public double? InterAngle { get; set; }
        /// <summary>
        ///    曲线离散化距离   
        /// </summary>
        public double? InterDistance { get; set; }


        /// <summary>
        ///    加工起始处设置  
        /// </summary>
        public PathStartEnd PathStartSetting { get; set; }
        /// <summary>
        ///    加工结束处设置  
        /// </summary>
        public PathStartEnd PathEndSetting { get; set; }
        /// <summary>
        /// Defaults: discretisation tolerance 0.001, distance 0.005, and angle 30 degrees stored as
        /// π/6 ≈ 0.5236 radians.
        /// </summary>
        public OperationProcess()
        {
            InterTorlerance = 0.001;
            InterAngle = 30 * (System.Math.PI / 180);
            InterDistance = 0.005;

            // The start and end settings are separate instances, so changing one never changes the
            // other.
            PathStartSetting = new PathStartEnd();
            PathEndSetting = new PathStartEnd();
        }
    }
    /// <summary>
    /// Shared shape for the start and end of a machined path: an offset plus an extend/shrink mode.
    /// </summary>
    public class PathStartEnd
    {
        /// <summary>
        ///    加工起始处偏移距离【与轨迹终止处】
        /// </summary>    
        public double? Offset { get; set; }
        /// <summary>
        ///    加工起始处延伸设置【与轨迹终止处】
        /// </summary>    
        [JsonConverter(typeof(StringEnumConverter))]
        public PathExtendShrink Setting { get; set; }
        /// <summary>
        /// Defaults to no offset (0) and PathExtendShrink.None.
        /// </summary>
        public PathStartEnd()
        {
            Offset = 0;
            Setting = PathExtendShrink.None;
        }
    }
    #endregion

    #region 加工类型

    /// <summary>
    /// FC operation: its constructor runs after the MachOperation constructor, so Setting and its
    /// nested objects already exist.
    /// </summary>
    public class FCOperation : MachOperation
    {
        public FCOperation()
        {
            // The type tag is written as a name, so loaded JSON can tell this operation apart from
            // the others.
            OperationType = Machining.CommonData.OperationType.FCOperation;
            // Sets the approach angle to π/2 (90 degrees) in place of the default π/4.
            Setting.NonprocessSetting.Approach.ApproachAngle = System.Math.PI / 2;
            // These two assignments repeat the defaults already set (0 and
            // Use_Approach_Departing), so they fix the values for this operation type rather than
            // change them.
            Setting.NonprocessSetting.Approach.ApproachAngle2 = 0;
            Setting.NonprocessSetting.Transfer.Type = TransferType.Use_Approach_Departing;
        }
    }

    /// <summary>
    /// Changes only the type tag; all settings keep the MachOperation defaults.
    /// </summary>
    public class FixedContactPointOperation : MachOperation
    {
        public FixedContactPointOperation()
        {
            OperationType = Machining.CommonData.OperationType.FixedContactPointOperation;
        }
    }

    /// <summary>
    /// Besides the type tag, it switches on the FlexibleContactPoint flag stored in its settings.
    /// </summary>
    public class FlexibleContactPointOperation : MachOperation
    {
        public FlexibleContactPointOperation()
        {
            OperationType = Machining.CommonData.OperationType.FlexibleContactPointOperation;
            // This is the only place in this file that sets FlexibleContactPoint to true.
            Setting.FlexibleContactPoint = true;
        }
    }

    /// <summary>
    /// Adds an overcut distance, which is 0 unless set, on top of the MachOperation data.
    /// </summary>
    public class SoftOperation : MachOperation
    {
        public double OvercutDistance { get; set; }
        public SoftOperation()
        {
            OperationType = Machining.CommonData.OperationType.SoftOperation;
        }
    }
    #endregion


    #region 机器人指令节点

    /// <summary>
    /// 机器人指令节点类 - 包含单个运动指令的完整信息
    /// </summary>
    public class MachRCS
    {
        /// <summary>
        /// Holds a pair of matrices: the frame at this node and the frame at the next node. MachCCS
        /// and MachTCS follow the same pattern.
        /// </summary>
        public SMatrix4 RCSMat { get; set; }
        public SMatrix4 RCSMatNext { get; set; }

        public MachRCS()
        {
            RCSMat = new SMatrix4();
            RCSMatNext = new SMatrix4();
        }
    }
    /// <summary>
    /// Contact-point frame pair, current and next, both built as new SMatrix4 values.
    /// </summary>
    public class MachCCS
    {
        public SMatrix4 CCSMat { get; set; }
        public SMatrix4 CCSMatNext { get; set; }

        public MachCCS()
        {
            CCSMat = new SMatrix4();
            CCSMatNext = new SMatrix4();
        }
    }
    /// <summary>
    /// Tool frame pair, plus a tool direction vector for this node and for the next one.
    /// </summary>
    public class MachTCS
    {
        public SMatrix4 TCSMat { get; set; }
        public SMatrix4 TCSMatNext { get; set; }
        public SVector3 ToolDirection { get; set; }
        public SVector3 ToolDirectionNext { get; set; }

        /// <summary>
        /// All four members are created here, so a new MachTCS has no null matrices or vectors.
        /// </summary>
        public MachTCS()
        {
            TCSMat = new SMatrix4();
            TCSMatNext = new SMatrix4();
            ToolDirection = new SVector3();
            ToolDirectionNext = new SVector3();
        }
    }

    /// <summary>
    /// 机器人指令节点（替代RAPID模块）
    /// </summary>
    public class MachInstNode
    {
        /// <summary>
        /// 运动类型（移动/设置指令）
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))] public RapidMoveType MotionType { set; get; }
        /// <summary>
        /// 切割过程中的过程类型
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))] public ProcessType ProcessType { set; get; }
        /// <summary>
        /// 目标点信息（移动点）
        /// </summary>
        public TargetNode Target1 { get; set; }
        /// <summary>
        /// 目标点信息（设置点）
        /// </summary>
        public TargetNode Target2 { get; set; }

        /// <summary>
        /// 速度信息
        /// </summary>
        public SpeedInfo Speedinfo { set; get; }
        /// <summary>
        /// 精度数据
        /// </summary>
        public ZoneInfo Zone { get; set; }
        /// <summary>
        /// 涂胶事件
        /// </summary>
        public List<PathEvent> PreEvent { set; get; }
        /// <summary>
        /// 涂胶事件
        /// </summary>
        public List<PathEvent> PostEvent { set; get; }
        /// <summary>
        /// 目标点处控制器运动配置是否连续 
        /// </summary>
        public bool Conc { set; get; } = true;

        /// <summary>
        ///  刀具接触点距离工件上表面高度
        /// [用于ABB机器人SmartGun扩展轴的回刀测量值计算，单位：MM]
        /// </summary>
        public double ToolContactHeight { set; get; }

        /// <summary>
        ///  IO信号点，如: OutputInt1 = 5;
        ///  [0:None;1:正向开枪;2:正向关枪;3:逆向开枪;4:逆向关枪;5:正向开枪收弧;6:正向关枪收弧;7:逆向开枪收弧;8:逆向关枪收弧;]
        /// </summary>
        public int StatusInt { set; get; }//0:None;1:正向开枪;2:正向关枪;3:逆向开枪;4:逆向关枪;5:正向开枪收弧;6:正向关枪收弧 

        /// <summary>
        ///  刀具接触点角度 
        /// </summary> 
        public double ToolContactAngle { get; set; }


        /// <summary>
        ///  此节点指令运行时耗时
        /// </summary> 
        public double TimeCost { get; set; }

        /// <summary>
        /// Only Speedinfo and Zone are created. Target1, Target2, PreEvent and PostEvent stay null
        /// until assigned, while Conc already defaults to true.
        /// </summary>
        public MachInstNode()
        {

            // Speed and zone data always exist on a new node, so they can be edited without null
            // checks.
            Speedinfo = new SpeedInfo();
            Zone = new ZoneInfo();
        }

    }
    #endregion



    #region 机器人目标点

    /// <summary>
    /// 机器人目标点类 - 包含具体的运动目标和配置信息
    /// </summary>
    public class TargetNode
    {
        /// <summary>
        /// pos in wobj0
        /// </summary>
        [JsonIgnore] public SMatrix4 MatInWobj0;
        /// <summary>
        /// 目标点所处于的wobj8坐标系【进行提取的起点】
        /// </summary>
        public SMatrix4 MatInActiveWobj;
        /// <summary>
        /// Marked JsonIgnore like MatInWobj0, so only MatInActiveWobj of the three main matrices is
        /// saved. The other two must be rebuilt after loading.
        /// </summary>
        [JsonIgnore] public SMatrix4 Mat;

        /// <summary>
        /// The track frame and its translation are also JsonIgnore; they return to fresh
        /// constructor values on load.
        /// </summary>
        [JsonIgnore] public SMatrix4 TrackFrame;
        [JsonIgnore] public SVector3 TranslationForTrack;
        /// <summary>
        /// Nullable index; null means no index has been assigned.
        /// </summary>
        public int? TargetInfoIndex { get; set; }
        /// <summary>
        /// Saved by enum name, so the motion error state is kept across saves.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))] public MotionErrorType ErrorType { set; get; }
        /// <summary>
        /// 目标点配置
        /// </summary>
        public short[] Config { set; get; }
        /// <summary>
        /// Joint values, the joint-target flag, Buf, the collision flag and SimJoints are all
        /// JsonIgnore. They are run-time results that are not kept in saved files.
        /// </summary>
        [JsonIgnore] public float[] Joints { set; get; }
        [JsonIgnore] public bool JointTarget { set; get; }
        /// <summary>
        /// Private and JsonIgnore, so it is reachable only inside TargetNode and is never
        /// persisted.
        /// </summary>
        [JsonIgnore] double[] Buf { get; set; }
        /// <summary>
        /// External-axis values are persisted and start as null; Config and TargetName are
        /// persisted too.
        /// </summary>
        public double[] ExAxisValues { get; set; }
        [JsonIgnore] public bool Collision { set; get; }
        public string TargetName { get; set; }

        [JsonIgnore] public float[] SimJoints { set; get; }
        /// <summary>
        /// Process properties are persisted, and the constructor creates them so they start
        /// non-null.
        /// </summary>
        public ProcessProp Process { set; get; }

        /// <summary>
        /// Creates every matrix and vector, whether saved or not, so a loaded node still has
        /// non-null ignored fields. Config, Joints and ExAxisValues start as null.
        /// </summary>
        public TargetNode()
        {
            MatInWobj0 = new SMatrix4();
            MatInActiveWobj = new SMatrix4();
            Mat = new SMatrix4();

            TrackFrame = new SMatrix4();
            TranslationForTrack = new SVector3();
            Process = new ProcessProp();
        }
    }


    #endregion

    /// <summary>
    /// 机器人指令包装节点类 - 用于存储和传输运动指令数据
    /// 包含几何数据、运动学数据和指令数据的统一封装
    /// </summary>
    public class MachInstNodeWrapper : MachNodeBase
    {
        /// <summary>
        /// 关联的操作ID
        /// </summary>
        public Guid RelatedOperationID { get; set; }
        /// <summary>
        /// 机器人本体坐标系节点
        /// </summary>
        public MachRCS RCSNode { get; set; }
        /// <summary>
        /// 刀具接触点坐标系节点
        /// </summary>
        public MachCCS CCSNode { get; set; }
        /// <summary>
        /// 刀具坐标系节点
        /// </summary>
        public MachTCS TCSNode { get; set; }

        /// <summary>
        /// 机器人指令节点
        /// </summary>
        public MachInstNode RobotInstructionNode { get; set; }

        /// <summary>
        /// Builds the three frame nodes and the instruction node, so the nested Target1 and Target2
        /// are the first members that can be null.
        /// </summary>
        public MachInstNodeWrapper()
        {
            RCSNode = new MachRCS();
            CCSNode = new MachCCS();
            TCSNode = new MachTCS();

            RobotInstructionNode = new MachInstNode();
        }
    }

    #region 刀具

    /// <summary>
    /// 机械加工工具数据类 - 定义切割工具的基本信息
    /// </summary>
    public class CutterData
    {
        /// <summary>
        /// 几何数据，长度，直径等
        /// </summary>
        public CutterGeomData GeometryData { get; set; }
        /// <summary>
        /// 载荷信息
        /// </summary>
        public CutterLoadData LoadData { get; set; }
        /// <summary>
        /// TCP坐标
        /// </summary>
        public STransform TCPFrame { set; get; }
        /// <summary>
        /// 刀具框架坐标  
        /// </summary> 
        public SMatrix4 TCPFrameinWorld { set; get; }
        /// <summary>
        /// 机器人手持
        /// </summary> 
        public bool RobotHold { set; get; }

        /// <summary>
        /// RobotStudio tool data held only at run time (JsonIgnore); it is null after loading.
        /// </summary>
        [JsonIgnore] public RsToolData Rstool { get; set; }
        /// <summary>
        /// Creates geometry, load and both frames; RobotHold defaults to false.
        /// </summary>
        public CutterData()
        {
            GeometryData = new CutterGeomData();
            LoadData = new CutterLoadData();
            TCPFrame = new STransform();
            TCPFrameinWorld = new SMatrix4();
        }
    }
    /// <summary> 
    /// 刀具几何数据
    /// </summary> 
    public class CutterGeomData
    {


        /// <summary>
        /// 刀具高度
        /// </summary>
        public double? HolderLength { get; set; }

        /// <summary>
        /// 刀具直径
        /// </summary>
        public double? HolderDiameter { get; set; }

        /// <summary>
        /// 刀尖高度
        /// </summary>
        public double? Tiplength { get; set; }
        /// <summary>
        /// 刀尖直径
        /// </summary>
        public double? TipDiameter { get; set; }
        /// <summary>
        /// 刀尖为球形
        /// </summary>
        public bool? BallTip { get; set; } = false;
        /// <summary>
        /// 刀具接触点距离刀尖的高度，预留值，默认使用刀尖高度的一半
        /// </summary>
        public double? ContactHValue { get; set; }
        /// <summary>
        /// 刀具最大接触高度
        /// </summary>
        public double? MaxContactHValue { get { return ContactHValue; } }

        /// <summary>
        /// Empty constructor, so every size is null except BallTip, which is false. Subclasses of
        /// MachCutter fill in the sizes.
        /// </summary>
        public CutterGeomData()
        {
          
        }
    }
    /// <summary>
    /// 工具服务数据
    /// </summary>
    public class CutterServiceData
    {
        /// <summary>
        /// 关联的运行操作ID
        /// </summary> 
        public Guid RelatedOperationID { get; set; }

        /// <summary>
        /// 关联的刀具ID
        /// </summary> 
        public Guid RelatedCutterID { get; set; }
        /// <summary>
        /// 截面顺时针，逆时针
        /// </summary>
        public bool? CCWDirection { set; get; }

        /// <summary>
        /// 截面内外
        /// </summary>
        public bool? SideMachining { set; get; }

        /// <summary>
        /// 是否使用接触面进行切割[需要进行的计算]
        /// </summary>
        public bool UseContactArea { set; get; }

        /// <summary>
        /// 接触面数据
        /// </summary>
        public ContactArea ContactAreaData { get; set; }  

        /// <summary>
        /// 刀具坐标轴调整设置
        /// </summary>
        public ToolAxisData AxisSetting { set; get; }
        /// <summary>
        /// Creates the axis and contact-area settings. CCWDirection and SideMachining stay null,
        /// and UseContactArea is false.
        /// </summary>
        public CutterServiceData()
        {
            AxisSetting = new ToolAxisData();
            ContactAreaData = new ContactArea();
        }
    }
    /// <summary>
    /// 机械加工工具描述类 - 包含工具的描述性信息
    /// </summary>
    public class CutterDescription
    {
        /// <summary>
        /// Empty description; it serializes as an empty object.
        /// </summary>
        public CutterDescription()
        {
        }
    }
    /// <summary>
    /// 倒斜边刀具 - 用于倒斜边加工的刀具
    /// </summary>
    public class ChamferCutter : MachCutter
    {
        /// <summary>
        /// The MachCutter constructor has already created Data.GeometryData, so these assignments
        /// never meet a null.
        /// </summary>
        public ChamferCutter()
        {
            DisplayName = "ChamferCutter";
            Type = CutterTypes.Chamfer_Cutter;
            // Millimetre sizes are stored in metres: 50 mm is 0.05.
            Data.GeometryData.HolderDiameter = 50.0 / 1000;//[m]
            Data.GeometryData.HolderLength = 80.0 / 1000;//[m]
            Data.GeometryData.TipDiameter = 35.0 / 1000;//[m]
            Data.GeometryData.Tiplength = 20.0 / 1000;//[m]
            // Contact height defaults to half the tip length: 0.02 / 2 = 0.01 m. If Tiplength were
            // null, the nullable division would also give null.
            Data.GeometryData.ContactHValue = Data.GeometryData.Tiplength / 2;//[m]
        }
    }

    /// <summary>
    /// 平头圆柱刀具 - 标准圆柱形切割刀具
    /// </summary>
    public class CylinderCutter : MachCutter
    {
        ///// <summary>
        ///// 刀头半径
        ///// </summary>
        private double radio;

        ///// <summary>
        ///// 刀头的总长度
        ///// </summary>
        private double length;

        /// <summary>
        /// Casts the nullable TipDiameter to double, so reading it throws InvalidOperationException
        /// while TipDiameter is null. It returns the stored value unchanged.
        /// </summary>
        public double Radio
        {
            get
            {
                // Rewrites the private field on every read, so the field only holds the last value
                // returned.
                radio = (double)Data.GeometryData.TipDiameter;
                return radio;
            }
        }
        /// <summary>
        /// Length is the sum of tip length and holder length; both must be set, or the casts throw.
        /// </summary>
        public double Length
        {
            get
            {
                // For example, a tip of 0.02 m and a holder of 0.08 m give 0.10 m.
                length = (double)Data.GeometryData.Tiplength + (double)Data.GeometryData.HolderLength;
                return length;
            }
        }

        /// <summary>
        /// A double property on the cutter itself, separate from the nullable bool
        /// GeometryData.BallTip.
        /// </summary>
        public double BallTip { set; get; }
        /// <summary>
        /// Unlike the other cutters it sets no sizes, so Radio and Length throw until geometry is
        /// assigned. Newtonsoft.Json reads these getters when it serializes, so the same condition
        /// applies to saving.
        /// </summary>
        public CylinderCutter()
        {
            DisplayName = "CylinderCutter";

            Type = CutterTypes.CylinderCutter;
        }
    }
    /// <summary>
    /// 火焰切割刀具 - 专用于火焰切割加工的刀具
    /// </summary>
    public class FlameCutter : MachCutter
    {
        /// <summary>
        /// Flame cutter defaults in metres: holder 0.05 × 0.18 and tip 0.045 × 0.09.
        /// </summary>
        public FlameCutter()
        {
            DisplayName = "FlameCutter";
            Type = CutterTypes.Flame_Cutter;
            Data.GeometryData.HolderDiameter = 50.0 / 1000;//[m]
            Data.GeometryData.HolderLength = 180.0 / 1000;//[m]
            Data.GeometryData.TipDiameter = 45.0 / 1000;//[m]
            Data.GeometryData.Tiplength = 90.0 / 1000;//[m]
            // Contact height is 0.09 / 2 = 0.045 m.
            Data.GeometryData.ContactHValue = Data.GeometryData.Tiplength / 2;//[m]
        }
    }

    /// <summary>
    /// 球形刀尖刀具 - 刀尖带有球形设计的切割刀具
    /// </summary>
    public class SphericalTipCutter : MachCutter
    {
        /// <summary>
        /// The tip length is derived rather than fixed: it is the height of a sphere of tip radius,
        /// measured from its bottom pole up to where the sphere meets the holder cylinder.
        /// </summary>
        public SphericalTipCutter()
        {
            DisplayName = "SphericalTipCutter";
            Type = CutterTypes.SphericalTipCutter;
            Data.GeometryData.HolderDiameter = 50.0 / 1000;//[m]
            Data.GeometryData.HolderLength = 80.0 / 1000;//[m]
            Data.GeometryData.TipDiameter = 60.0 / 1000;//[m]
            // With R = 0.03 and r = 0.025, this gives R + √(R² − r²) = 0.03 + √0.000275 ≈ 0.03 +
            // 0.016583 ≈ 0.046583 m. A tip diameter below the holder diameter would make the root
            // NaN.
            Data.GeometryData.Tiplength = Data.GeometryData.TipDiameter / 2.0 + System.Math.Sqrt(System.Math.Pow((double)(Data.GeometryData.TipDiameter / 2.0), 2) - System.Math.Pow((double)(Data.GeometryData.HolderDiameter / 2.0), 2)); //[m]
            // Half of the derived tip length, ≈ 0.023292 m.
            Data.GeometryData.ContactHValue = Data.GeometryData.Tiplength / 2;//[m]  
        }

    }

    /// <summary>
    /// 平刀刀具 - 平头刀具的具体实现
    /// </summary>
    public class SwallowCutter : MachCutter
    {
        /// <summary>
        /// Swallow cutter defaults: holder 0.05 × 0.08 m, tip 0.065 × 0.02 m, contact height 0.01
        /// m.
        /// </summary>
        public SwallowCutter()
        {
            DisplayName = "SwallowCutter";
            Type = CutterTypes.Swallow_Cutter;
            Data.GeometryData.HolderDiameter = 50.0 / 1000;//[m]
            Data.GeometryData.HolderLength = 80.0 / 1000;//[m]
            Data.GeometryData.TipDiameter = 65.0 / 1000;//[m]
            Data.GeometryData.Tiplength = 20.0 / 1000;//[m]
            Data.GeometryData.ContactHValue = Data.GeometryData.Tiplength / 2;//[m]
        }
    }
    /// <summary>
    /// T型刀具 - T形截面的切割刀具
    /// </summary>
    public class TCutter : MachCutter
    {
        /// <summary>
        /// T cutter defaults: holder 0.035 × 0.06 m, tip 0.05 × 0.03 m, contact height 0.015 m.
        /// </summary>
        public TCutter()
        {
            DisplayName = "TCutter";
            Type = CutterTypes.T_Cutter;
            Data.GeometryData.HolderDiameter = 35.0 / 1000;//[m]
            Data.GeometryData.HolderLength = 60.0 / 1000;//[m]
            Data.GeometryData.TipDiameter = 50.0 / 1000;//[m]
            Data.GeometryData.Tiplength = 30.0 / 1000;//[m]
            Data.GeometryData.ContactHValue = Data.GeometryData.Tiplength / 2;//[m]
        }
    }
    /// <summary>
    /// 无几何形状刀具 - 不包含具体几何形状的通用刀具
    /// </summary>
    public class NoneGeomCutter : MachCutter
    {
        /// <summary>
        /// Sets no geometry, so every size in GeometryData stays null.
        /// </summary>
        public NoneGeomCutter()
        {
            DisplayName = "None";
            Type = CutterTypes.None;
        }
    }

    /// <summary>
    /// 机械加工刀具 - 用于各种切割操作的工具
    /// 包含刀具几何形状、加载信息和坐标系数据
    /// </summary>
    public class MachCutter : MachCutterBase
    {
        /// <summary>
        /// 刀具类型
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))] public CutterTypes Type;
        /// <summary>
        /// 报错Rapid任务序号，用于区别保证Rapid执行顺序RapidTask1  
        /// </summary> 
        public string RelatedRsTaskName
        {
            get
            {
                // Returns null when no RobotStudio task is attached. The property has no setter,
                // so the name is written to JSON but not restored from it; only a live RsTaskData
                // supplies it.
                return RsTaskData?.Name;
            }
        }

        /// <summary>
        /// Robot Studio任务
        /// </summary> 
        [JsonIgnore] public RsTask RsTaskData { set; get; }
        /// <summary>
        /// 附着坐标系
        /// </summary>  
        public CoordAttachment CoordAttachment { get; set; }
        /// <summary>
        /// 刀具数据
        /// </summary>
        public CutterData Data { get; set; }
        /// <summary>
        /// 刀具描述
        /// </summary>
        public CutterDescription Description { set; get; }
        /// <summary>
        /// Runs before every cutter subclass constructor, so Data.GeometryData is ready for them.
        /// CoordAttachment is not created and stays null.
        /// </summary>
        public MachCutter()
        {
            Data = new CutterData();
            Description = new CutterDescription();
        }

    }
    #endregion

    #region 事件

    /// <summary>
    /// Holds the names of the events at the start and end of a path; both are null until set.
    /// </summary>
    public class PathStartEndEvent : MachEventBase
    {
        /// <summary>
        ///  延迟码
        /// </summary>
        public string StartEventName { get; set; }
        /// <summary>
        ///  延迟码
        /// </summary>
        public string EndEventName { get; set; }

        /// <summary>
        /// Empty constructor; the event names stay null.
        /// </summary>
        public PathStartEndEvent()
        {
        }
    }
    #endregion

    #region 外部轴数据类

    /// <summary>
    /// 机器人外部轴 - 用于扩展机器人运动范围的外部运动轴
    /// </summary>
    public class ExAxisJoint
    {
        /// <summary>
        /// Axis index, name, joint type, reverse flag and current value; the parameterless
        /// constructor leaves the index at 0 and the name at null.
        /// </summary>
        public int Index { get; set; }
        public string Name { get; set; }
        [JsonConverter(typeof(StringEnumConverter))] public JointType JointType { get; set; }
        public bool Reverse { get; set; }
        /// <summary>
        /// 当前活动值
        /// </summary>
        public double ActiveValue { get; set; }
        /// <summary>
        /// Convenience constructor that sets only the index and name.
        /// </summary>
        public ExAxisJoint(int index, string name)
        {
            Index = index;
            Name = name;
        }
        /// <summary>
        /// Parameterless constructor, available to the deserializer and to object initializers.
        /// </summary>
        public ExAxisJoint()
        {
        }
        /// <summary>
        /// Returns Name, so list and combo-box displays show the axis name; a null name returns
        /// null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

    }
    /// <summary>
    /// 线性轨道 - 直线运动的外部轴
    /// </summary>
    public class LinearTrack : MachExAxisBase
    {
        /// <summary>
        /// Adds no members to MachExAxisBase; the concrete type is the only difference.
        /// </summary>
        public LinearTrack()
        {

        }
    }
    /// <summary>
    /// 旋转台 - 旋转运动的外部轴
    /// </summary>
    public class RotaryTable : MachExAxisBase
    {
        /// <summary>
        /// Adds no members; like LinearTrack, it differs from MachExAxisBase only by type.
        /// </summary>
        public RotaryTable()
        {
        }

    }
    #endregion
    #region 几何数据类





    /// <summary>
    /// 几何数据类 - 存储CAD几何元素的几何信息
    /// 用于描述工件的几何形状和特征
    /// </summary>
    public class GeometryData
    {
        /// <summary>
        /// Empty geometry data type; it serializes as an empty object.
        /// </summary>
        public GeometryData()
        {
        }

    }

    /// <summary>
    /// 几何描述类 - 包含几何体的描述性信息
    /// 用于标识和描述CAD几何元素
    /// </summary>
    public class GeometryDescription
    {
        public GeometryDescription()
        {
        }
    }

    /// <summary>
    /// 几何基础类 - 包含几何体的基础几何信息
    /// 用于存储几何体的长度、角度、方向等基础数据
    /// </summary>
    public class GeometryFoundation
    {
        public GeometryFoundation()
        {
        }
    }

    /// <summary>
    /// 几何设置类 - 包含几何体的设置信息
    /// 如插入点设置等用户自定义参数
    /// </summary>
    public class GeometrySetting
    {
        public GeometrySetting()
        {

        }
    }

    /// <summary>
    /// 自定义几何体类 - 用户自定义的几何体类型
    /// </summary>
    public class CustomizedGeometry
    {
        public CustomizedGeometry()
        {
        }
    }

    /// <summary>
    /// 虚拟几何体类 - 表示程序中创建的虚拟几何元素
    /// </summary>
    public class DummyGeometry : MachGeometry
    {
        /// <summary>
        /// Adds no members; the subtype itself is what marks the geometry kind. The same applies to
        /// the next three classes.
        /// </summary>
        public DummyGeometry()
        {
        }
    }

    /// <summary>
    /// 边灰色包络类 - 用于窄型材的边缘包络
    /// </summary>
    public class EdgeGeometry : MachGeometry
    {
        public EdgeGeometry()
        {
        }
    }

    /// <summary>
    /// 交点类 - 表示两个几何元素的交点
    /// </summary>
    public class Intersection : MachGeometry
    {
        public Intersection()
        {
        }
    }

    /// <summary>
    /// 投影几何体类 - 用于存储从点到平面的投影
    /// </summary>
    public class ProjectionGeometry : MachGeometry
    {
        public ProjectionGeometry()
        {
        }
    }

    /// <summary>
    /// 机械加工几何元素类 - 存储CAD几何元素的几何信息
    /// 包含几何数据、描述、基础信息和设置参数
    /// </summary>
    public class MachGeometry : MachGeomBase
    {
        /// <summary>
        /// Guid of the parent object; Data, Description, Foundation and Setting are not created and
        /// start as null.
        /// </summary>
        public Guid ParentID { get; set; }

        /// <summary>
        /// 几何数据
        /// </summary>
        public GeometryData Data { get; set; }

        /// <summary>
        /// 几何描述
        /// </summary>
        public GeometryDescription Description { get; set; }

        /// <summary>
        /// 几何基础信息
        /// </summary>
        public GeometryFoundation Foundation { get; set; }

        /// <summary>
        /// 几何设置
        /// </summary>
        public GeometrySetting Setting { get; set; }

        /// <summary>
        /// Empty constructor, so every geometry subclass starts with null sub-objects.
        /// </summary>
        public MachGeometry()
        {
        }
    }

    /// <summary>
    /// 切割区域类 - 存储刀具中心位置的数据
    /// 用于刀具路径规划和切割区域计算
    /// </summary>
    public class SCutArea
    {
        /// <summary>
        /// Has no members yet; it serializes as an empty object.
        /// </summary>
        public SCutArea()
        {
        }
    }
    #endregion

    #region 控制器相关类

    /// <summary>
    /// Defines its own DisplayName, ProperName and ID instead of deriving from MachObject, so it
    /// carries no ObjectAbstractType or ClassLevel.
    /// </summary>
    public class ControllerData
    {
        public string DisplayName { get; set; }
        public string ProperName { get; set; }

        public Guid ID { get; set; }

        /// <summary>
        /// Live RobotStudio tasks, never persisted (JsonIgnore).
        /// </summary>
        [JsonIgnore] public RsTask[] RsTaskDatas { get; set; }

        /// <summary>
        /// 可见性
        /// </summary>
        public bool Visible { set; get; }
        /// <summary>
        /// Defaults to 1. It is stored on its own and is not computed from the length of
        /// RsTaskDatas.
        /// </summary>
        public int TaskCount { get; set; } = 1;
    }
    #endregion


    #region 布局类

    /// <summary>
    /// 机械加工布局类 - 存储工作站中的物体数据
    /// 包含3D模型、机器人、控制器等布局信息
    /// </summary>
    public class MachLayout : MachObject
    {
        /// <summary>
        /// 3D模型
        /// </summary>
        public List<ThreeDModelData> ModelData { get; set; }

        /// <summary>
        /// The whole controller list is JsonIgnore, so saved layouts never contain controllers; it
        /// is null after loading until code fills it.
        /// </summary>
        [JsonIgnore]
        public List<ControllerData> CtrllerData { get; set; }

        /// <summary>
        /// Robot data is persisted. Like ModelData it starts as null, because the constructor below
        /// creates nothing.
        /// </summary>
        public List<RobotData> RobotData { get; set; }

        /// <summary>
        /// Empty constructor; callers must create the lists before adding to them.
        /// </summary>
        public MachLayout()
        {
        }
    }

    /// <summary>
    /// 3D模型数据类 - 存储3D模型的数据
    /// 包含模型文件名、附着数据和可见性
    /// </summary>
    public class ThreeDModelData : MachObject
    {
        /// <summary>
        /// Backing field for ObjectLocalFrame, created in the constructor so the property never
        /// starts null.
        /// </summary>
        private SMatrix4 objectFrame;


        /// <summary>
        /// Visibility flag; it defaults to false on new models.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// 在web 渲染进程中创建MeshData对象所需要用到的glb文件名称
        /// </summary>
        public string GlbFileName { get; set; }

        /// <summary>
        /// 3D模型附着数据
        /// </summary>
        public Attachment AttachmentData { get; set; }

        /// <summary>
        /// The local frame and ModelPoseinWorld are separate matrices; nothing here derives one
        /// from the other.
        /// </summary>
        public SMatrix4 ObjectLocalFrame
        {
            get { return objectFrame; }
            set { objectFrame = value; }
        }
        public SMatrix4 ModelPoseinWorld { get; set; }


        /// <summary>
        /// Private and JsonIgnore, so it never leaves the object; the constructor sets it to null.
        /// </summary>
        [JsonIgnore] private System.IO.MemoryStream GraphicStream { get; set; }

        /// <summary>
        /// RobotStudio graphic component held only at run time and not saved.
        /// </summary>
        [JsonIgnore] public GraphicComponent RSGraphicData { get; set; }

        /// <summary>
        /// Creates the attachment, the world pose and the local frame, so only GlbFileName and the
        /// run-time members start as null.
        /// </summary>
        public ThreeDModelData()
        {
            AttachmentData = new Attachment();
            ModelPoseinWorld = new SMatrix4();
            GraphicStream = null;
            objectFrame = new SMatrix4();
        }


    }

    /// <summary>
    /// 机器人数据类 - 存储机器人的基本信息
    /// 包含机器人名称和备用路径点数据
    /// </summary>
    public class RobotData : MachObject
    {
        /// <summary>
        /// 关节
        /// </summary>
        public double[] InitialJoints { get; set; }

        /// <summary>
        /// Empty constructor; InitialJoints stays null until joint values are assigned.
        /// </summary>
        public RobotData()
        {
        }
    }
    #endregion



}
