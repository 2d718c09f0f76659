namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The level of the path tree that a configuration is solved for.
    /// </summary>
    public enum PathGroupType
    {
        Normal,

        Process,

        Workobject,

        Geometry,

        Operation,

        ProgramGroup,

        ProgramCoordinatedGroup
    }
}
