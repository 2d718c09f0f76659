namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Shows a line of the CNC file while it is parsed; indexRange marks the words that a rule
    /// accepted, and is null for an empty line.
    /// </summary>
    public delegate void ShowLineTextHandler(string line, IndexRangeCollection indexRange);
}
