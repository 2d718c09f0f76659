namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The kind of name or text a user typed, which decides the rules RASyntaxChecker applies to
    /// it.
    /// </summary>
    public enum InputType
    {
        StationName,

        ToolName,

        GroupName,

        GripperName,

        MouldName,

        PositionName,

        PathName,

        ProgramDescription,

        CycleName,

        GeneralString,

        String,

        ModuleRoutine
    }
}
