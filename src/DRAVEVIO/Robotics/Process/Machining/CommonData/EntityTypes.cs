/*
 * Declares the enumerations shared by the machining data classes, plus two small interfaces. Many
 * members are aliases: a name set equal to an earlier member has the same underlying value.
 * Comparing or switching on either name therefore gives the same result, and one switch cannot
 * have case labels for both. A member with no explicit value takes the previous member's value
 * plus one, counting aliases. A field that is never set, and default(T), get whichever member has
 * the value 0.
 */
namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public enum EntityType
    {
        Wobj,
        Cutter,
        /// <summary>
        /// isWobj and isTool are just Wobj (0) and Cutter (1) again, not separate flags.
        /// </summary>
        isWobj = Wobj,
        isTool = Cutter
    }


    public enum JointType
    {
        Rotational,
        Prismatic,
        Undefined,
        Free,
        Revolute = Rotational
    }

    public enum MotionErrorType
    {
        /// <summary>
        /// The values are explicit and skip 4 and 8. None is 0, so it is also what an unset
        /// MotionErrorType holds.
        /// </summary>
        Other = -1,
        None = 0,
        OutsideReach = 1,
        OutOfRange = 2,
        Singularity = 3,
        WristFlip = 5,
        LargeJointChange = 6,
        CircleUncertain = 7,
        Collision = 9,
        /// <summary>
        /// The names the data exchange writes from the path solver's errors and reads back, with
        /// the values above where they mean the same.
        /// </summary>
        NONE = None,
        OK = None,
        UNKNOWN = Other,
        Unknown = Other,
        POINT_UNREACHABLE = OutsideReach,
        Unreachable = OutsideReach,
        JOINT_BEYOND_LIMIT = OutOfRange,
        AtMechanicalLimit = OutOfRange,
        WRIST_SINGULARITY = Singularity,
        /// <summary>
        /// ConfigurationError is 10, and the members after it count on from there.
        /// CONFIGURATION_OFFSET_NOT_ALLOWED_ON_ROBOT is 11, SHOULDER_SINGULARITY 12,
        /// ELBOW_SINGULARITY 13, NearCollLevel85 14, and so on up to Red at 17. Unlike
        /// WRIST_SINGULARITY, the shoulder and elbow names are new values, not aliases of
        /// Singularity.
        /// </summary>
        ConfigurationError = 10,
        CONFIGURATION_ERROR = ConfigurationError,
        CONFIGURATION_OFFSET_NOT_ALLOWED_ON_ROBOT,
        SHOULDER_SINGULARITY,
        ELBOW_SINGULARITY,
        NearCollLevel85,
        NearCollLevel91,
        NearCollLevel105,
        Red
    }


    /// <summary>
    /// There are no aliases here. Undefined is 4, and an unset OperationType is SoftOperation (0),
    /// not Undefined.
    /// </summary>
    public enum OperationType
    {
        SoftOperation,
        FixedContactPointOperation,
        FlexibleContactPointOperation,
        FCOperation,
        Undefined,
    }

    public enum PathExtendShrink
    {
        None,
        Shrink,
        Extend,
        NA = None
    }


    public enum PathPattern
    {

        Zig,
        Zigzag,
        None,
        Parallel,
        Perpendicular,
        NA = None
    }

    public enum PowerPacTag
    {
        Mpp,
        CAMCovert,
        None,
        IsPowerPac = Mpp
    }

    public enum ProcessType
    {
        None = 0,
        ProcStart,
        ProcVia,
        ProcEnd,
        ApproachStart,
        ApproachVia,
        ApproachEnd,
        DepartStart,
        DepartVia,
        DepartEnd,
        HomePosition,
        SafePosition,
        StartSearch,
        Virtual,
        /// <summary>
        /// The moves, actions and processes of the machining paths, by their names there.
        /// </summary>
        PathOpimize,
        RapidMoveInstruction,
        RetrunToTheStartHome,
        CirclularMove,
        CircularArcTransitionWithTheFlange,
        CircularArcTransitionWithTheAngle,
        CircularArcTransitionToTheFlangeSurface,
        PerpendicularToFlangeInternal,
        PerpendicularToFlangeExternal,
        PerpendicularToFlangeExternalWithContactLineEdge,
        SpindleOpen,
        SpindleClose,
        SpindleRotate,
        MinimumQuantityLubrication,
        WaitingTime,
        WaitDI,
        PreTouch,
        PostTouch,
        IndependentAxes,
        IndependentCoord,
        ExternalMachine,
        Move,
        Normal,
        Machining,
        Milling,
        Drill,
        DrillGundrill,
        Drilling,
        Tapping,
        Grinding,
        Burring,
        Deburring,
        Deglue_PD,
        Clipping,
        Flanging,
        Stretch,
        Setp,
        CabinetMouth,
        Waterjet,
        Arc,
        Welding,
        WeldAC,
        WeldDC,
        spotwelding,
        Gluing,
        SpraybondingBead,
        SpraybondingHandrun,
        Riveting,
        RiveNut,
        Twisting,
        LightMarking,
        Measuring,
        noprocess,
        Undefined,
        /// <summary>
        /// Every value after None is implicit, so Virtual is 13, PathOpimize 14 and Max 68.
        /// Inserting a member before Max shifts Max and every member after the insertion point,
        /// which changes any value stored as a number.
        /// </summary>
        Max
    }

    public enum RapidMoveType
    {
        None = -1,
        Linear = 0,
        Joint = 1,
        Circular = 2,
        AbsJoint = 3,
        /// <summary>
        /// fine, nozone and JTrigger continue after AbsJoint as 4, 5 and 6.
        /// </summary>
        fine,
        nozone,
        JTrigger,
        MoveL = Linear,
        MoveJ = Joint,
        MoveC = Circular,
        MoveAbsJ = AbsJoint,
        linear = Linear,
        joint = Joint,
        @default = None
    }


    public enum SourceofData
    {
        MPP,
        CAMConvert,
        UDE,
        IsMPPData = MPP
    }

    public enum TaskType
    {
        MotionTask,
        LogicalTask,
        Other
    }

    /// <summary>
    /// Each alias after None maps a short name onto one of the Level members. Wobj and Cutter here
    /// belong to this enum and are not interchangeable with EntityType's members of the same names.
    /// </summary>
    public enum GuidPostioner
    {
        ProcessLevel,
        LayoutLevel,
        ProgramLevel,
        OperationLevel,
        GeometryLevel,
        CutterLevel,
        NodeLevel,
        SafePlaneLevel,
        HomePositionLevel,
        None,
        Process = ProcessLevel,
        operationlevel = OperationLevel,
        Wobj = GeometryLevel,
        Cutter = CutterLevel,
        MachiningData = NodeLevel,
        SafePlane = SafePlaneLevel,
        HomePosition = HomePositionLevel
    }

    public enum SafePathType
    {
        None,
        Auto,
        Manual
    }

    public enum NodeCommitStatus
    {
        Tunning,
        Add,
        Delete,
        None
    }

    public enum TransferType
    {
        Use_Approach_Departing,
        Lift_Safe_Height,
        Direct,
        None,
        SafeZ,
        Scurve,
        NA = None
    }

    #region Cutter Mach Object property
    public enum ApproachType
    {
        Linear,
        Arc,
        Select_Template,
        None,
        Block,
        Line = Linear,
        NA = None
    }

    public enum CutterTypes
    {
        T_Cutter,
        Chamfer_Cutter,
        Flame_Cutter,
        Swallow_Cutter,
        SphericalTipCutter,
        CylinderCutter,
        None,
        TCutter = T_Cutter,
        ChamferCutter = Chamfer_Cutter,
        FlameCutter = Flame_Cutter,
        SwallowCutter = Swallow_Cutter,
        BallCutter = SphericalTipCutter,
        Unknown = None
    }

    public enum DepartingType
    {
        Linear,
        Arc,
        Select_Template,
        Same_as_Approach,
        None,
        Block,
        Back,
        Line = Linear,
        NA = None
    }

    public enum ToolAxisType
    {
        Part_Normal,
        Fixed_Axis,
        None,
        WO,
        /// <summary>
        /// Default is Part_Normal, which is also the 0 value an unset ToolAxisType holds.
        /// </summary>
        Default = Part_Normal,
        UserDefined = Fixed_Axis
    }

    public enum ToolRollType
    {
        FOLLOW_TYPE,
        FIXED_TOOL_AXIS,
        Z_AXIS_ROTATION,
        None,
        BackTrack,
        External,
        FirstMatInfo,
        NA = None
    }
    #endregion Cutter Mach Object property

    /// <summary>
    /// Every member returns void. Because object already has a parameterless ToString returning
    /// string, an implementer must provide this one by explicit interface implementation or by
    /// hiding the inherited method with new.
    /// </summary>
    public interface IDataContract
    {
        void CopyParam();

        void Clone();

        void CanAccept();

        void Delete();

        void Check();

        void ToString();
    }

    public interface IFileContract
    {
        string ExportFileName { get; set; }
    }

}
