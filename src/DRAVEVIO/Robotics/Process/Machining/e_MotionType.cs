namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The motion of a target. A circle is two targets: the CircularVia point, then the Circular
    /// end point.
    /// </summary>
    public enum e_MotionType
    {
        Linear,

        Joint,

        CircularVia,

        Circular,

        /// <summary>
        /// Another name for Circular.
        /// </summary>
        CIRCULAR = Circular
    }
}
