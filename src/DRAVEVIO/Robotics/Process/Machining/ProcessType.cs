namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The part a target or a robot instruction plays in the process. The data exchange maps it
    /// member by member to and from the common data's own process types.
    /// </summary>
    public enum ProcessType
    {
        #region Kinds of move

        /// <summary>
        /// Transition comes first and the nine approach, process and depart moves follow in this
        /// order: the target list (UCTargetListView) picks a move's mark by its number, triangle
        /// for linear, round for circular and diamond for joint.
        /// </summary>
        Transition,
        Approach_Linear,
        Approach_Circular,
        Approach_Joint,
        Process_Linear,
        Process_Circular,
        Process_Joint,
        Depart_Linear,
        Depart_Circular,
        Depart_Joint,

        #endregion

        #region Place of a target in an operation

        ProcStart,
        ProcVia,
        ProcEnd,
        ApproachStart,
        ApproachVia,
        ApproachEnd,
        DepartStart,
        DepartVia,
        DepartEnd,
        Approach,
        HomePosition,
        ChangeToolHomePosition,
        ReturnToTheStartHome,

        #endregion

        #region Moves and actions of a non-process path

        Move,
        Moveabs,
        Movecirc,
        RapidMoveInstruction,
        CirclularMove,
        CircularArcTransitionWithTheFlange,
        CircularArcTransitionWithTheAngle,
        CircularArcTransitionToTheFlangeSurface,
        PerpendicularToFlangeInternal,
        PerpendicularToFlangeExternal,
        PerpendicularToFlangeExternalWithContactLineEdge,
        SetProcessParameter,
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

        #endregion

        #region Processes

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

        #endregion

        #region No valid process

        Undefined,
        Invalid,
        error

        #endregion
    }
}
