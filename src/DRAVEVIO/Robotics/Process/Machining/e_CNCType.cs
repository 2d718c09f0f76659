namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Kind of a G-code rule: a motion word (G0..G3) or a word that only changes the machine state.
    /// </summary>
    public enum e_CNCType
    {
        MOTION,
        STATE,
    }
}
