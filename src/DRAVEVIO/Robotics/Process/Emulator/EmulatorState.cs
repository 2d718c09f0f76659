namespace DRAVEVIO.Robotics.Process.Emulator
{
    /// <summary>
    /// Where a CAMEmulator is: configured for a run, running, or stopped.
    /// </summary>
    public enum EmulatorState
    {
        Init,
        Running,
        Stopped
    }
}
