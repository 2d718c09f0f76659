using System;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// State of a CAM object. The tree shows None, Wrong, OutOfTime and Right with their own icons;
    /// the other states mark what changed since the object was last generated.
    /// </summary>
    public enum CAMStatus
    {
        None,
        Right,
        Wrong,
        OutOfTime,
        Modified,
        NeedUpdate,
        Need2Update,
        Changed,
        InProgram,
        Invalid,
        NotApplicable,
        NotCalculated,
        OutOfDate,
        Synchronized
    }

    public enum CAMError
    {
        NoError
    }

    /// <summary>Error codes the windows pass to the error texts.</summary>
    public enum ErrorCode
    {
        PointsCanNotBeSame = 1006
    }

    [Flags]
    public enum Errortype
    {
        KIN_ERR = 1
    }

    /// <summary>How an operation moves onto its first process target.</summary>
    public enum ApproachType
    {
        Linear,
        Select_Template,
        Arc,
        NONE,
        Line,
        LineApproach,
        NA,
        end
    }

    /// <summary>How an operation leaves its last process target.</summary>
    public enum DepartingType
    {
        Linear,
        Select_Template,
        Same_as_Approach,
        Arc,
        NONE,
        Line,
        Back,
        Block,
        ReturnToStart,
        start
    }

    /// <summary>How the tool goes from the end of one feature curve to the start of the next.</summary>
    public enum TransferType
    {
        Direct,
        SafeZ,
        LiftAndSafeHeight,
        Scurve
    }

    /// <summary>
    /// Default: the tool axis against the surface normal; WorkingAngle: that axis tilted by the work
    /// and travel angles; WO: along the fixed vector given in the work object; Parallel: that vector
    /// laid into the surface, for machining with the side of the tool.
    /// </summary>
    public enum ToolAxisType
    {
        Default,
        WorkingAngle,
        WO,
        Parallel
    }

    /// <summary>Parallel: every curve in its own direction; Perpendicular: every other curve run back (zigzag).</summary>
    public enum PathPattern
    {
        Parallel,
        Perpendicular
    }

    public enum SafePathType
    {
        Plane,
        SafePlane
    }

    /// <summary>Whether a path start or end is lengthened or shortened along the curve.</summary>
    public enum PathExtendShrink
    {
        None,
        Extend,
        Shrink
    }

    /// <summary>The parts of a generated instruction name, in the order the preferences list them.</summary>
    public enum NameComponent
    {
        None,
        TaskName,
        ProgramName,
        ProgramId,
        OperationName,
        OperationId,
        ProcessType,
        InstructionIndex
    }

    /// <summary>How the driver curves of a projection geometry are made.</summary>
    public enum CreateCurveType
    {
        Selectcurves,
        Polyline,
        Spline,
        LineArray,
        BasePatternPolyline,
        BasePatternSpline,
        BasePatternLineArray
    }

    /// <summary>
    /// Parallel: planes stepped along the frame's X; Cylinder: planes turned about the frame's Z;
    /// UserDefined: parallel planes from a recommended or picked frame.
    /// </summary>
    public enum PlaneCreationType
    {
        Parallel,
        Cylinder,
        UserDefined
    }

    public enum SupportFlags
    {
        None = 0,
        Hotshot = 1
    }

    public enum InterpolationMethod
    {
        offline_calcu
    }

    /// <summary>The ribbon's path preview: the contact path on the part, or the robot's TCP path.</summary>
    public enum PathPreviewType
    {
        DrawContact,
        DrawTCP
    }

    public enum EmulatorAccuracy
    {
        Low,
        Middle,
        High,
        UltraHigh
    }

    /// <summary>The cutter kinds in the order the tool window lists them.</summary>
    public enum CAMToolTypes
    {
        TCutter,
        ChamferCutter,
        FlameCutter,
        SwallowCutter,
        BallCutter,
        None
    }
}
