namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The way a motion runs along an axis: by sign of the axis, or by growing or shrinking
    /// coordinate; the two pairs name the same two directions.
    /// </summary>
    public enum MotionDir
    {
        Positive,

        Negative,

        ToBigger = Positive,

        ToSmaller = Negative
    }
}
