namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public enum EntityType
    {
        Wobj,
        Cutter
    }


    public enum JointType
    {
        Rotational,
        Prismatic,
        Undefined
    }

    public enum MotionErrorType
    {
        /// <summary>
        /// Values are explicit and skip 4 and 8, so stored or exchanged integers must not be
        /// renumbered.
        /// </summary>
        Other = -1,
        None = 0,
        OutsideReach = 1,
        OutOfRange = 2,
        Singularity = 3,
        WristFlip = 5,
        LargeJointChange = 6,
        CircleUncertain = 7,
        Collision = 9
    }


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
        Extend
    }


    public enum PathPattern
    {

        Zig,
        Zigzag,
        None
    }

    public enum PowerPacTag
    {
        Mpp,
        CAMCovert,
        None
    }

    public enum ProcessType
    {
        /// <summary>
        /// None is 0, the default of an unset field; Max comes last and can serve as a count bound,
        /// so new members go before it.
        /// </summary>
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
        Max
    }

    public enum RapidMoveType
    {
        /// <summary>
        /// None is -1 so that Linear stays 0 and the other values keep their fixed numbers.
        /// </summary>
        None = -1,
        Linear = 0,
        Joint = 1,
        Circular = 2,
        AbsJoint = 3
    }


    public enum SourceofData
    {
        MPP,
        CAMConvert,
        UDE

    }

    public enum TaskType
    {
        MotionTask,
        LogicalTask,
        Other
    }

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
        None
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
        None
    }

    #region Cutter Mach Object property
    /// <summary>
    /// Members from here to ToolRollType are saved by name where StringEnumConverter is used, so
    /// renaming them breaks files written earlier.
    /// </summary>
    public enum ApproachType
    {
        Linear,
        Arc,
        Select_Template,
        None
    }

    public enum CutterTypes
    {
        T_Cutter,
        Chamfer_Cutter,
        Flame_Cutter,
        Swallow_Cutter,
        SphericalTipCutter,
        CylinderCutter,
        None
    }

    public enum DepartingType
    {
        Linear,
        Arc,
        Select_Template,
        Same_as_Approach,
        None
    }

    public enum ToolAxisType
    {
        Part_Normal,
        Fixed_Axis,
        None
    }

    public enum ToolRollType
    {
        FOLLOW_TYPE,
        FIXED_TOOL_AXIS,
        Z_AXIS_ROTATION,
        None
    }
    #endregion Cutter Mach Object property

    /// <summary>
    /// Every member returns void, including ToString, which hides object.ToString instead of
    /// overriding it.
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
