namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Modal motion mode of the G-code state machine (GCStateData).
    /// </summary>
    public enum NC_MoveType
    {
        /// <summary>No motion word read yet: bare coordinates start no move.</summary>
        None,
        /// <summary>Rapid positioning (G0), emitted as a joint move.</summary>
        Rapid,
        /// <summary>Linear feed move (G1).</summary>
        Linear,
        /// <summary>Clockwise arc (G2).</summary>
        CW_Arc,
        /// <summary>Counter-clockwise arc (G3).</summary>
        CCW_Arc,
    }
}
