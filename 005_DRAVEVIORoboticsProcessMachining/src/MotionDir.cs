namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The way a motion runs along an axis: by sign of the axis, or by growing or shrinking
    /// coordinate.
    /// </summary>
    public enum MotionDir
    {
        Positive,

        Negative,

        ToBigger,

        ToSmaller
    }
}
