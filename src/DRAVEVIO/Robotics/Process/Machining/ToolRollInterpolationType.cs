namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// How the tool's roll about its axis is set along a path.
    /// </summary>
    public enum ToolRollInterpolationType
    {
        /// <summary>
        /// The orientation turns about the tool Z axis between the key targets.
        /// </summary>
        Z_AXIS_ROTATION,

        /// <summary>
        /// Every target keeps the orientation of the first one.
        /// </summary>
        FIXED_TOOL_AXIS,

        Wobj,

        Path,

        FirstMatInfo,

        BackTrack,

        External
    }
}
