namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The kind of external axis an interpolation setting is for.
    /// </summary>
    public enum SettingType
    {
        POSITIONER,

        TRACK
    }
}
