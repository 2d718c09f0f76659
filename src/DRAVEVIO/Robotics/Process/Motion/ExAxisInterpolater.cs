namespace DRAVEVIO.Robotics.Process.Motion
{
    /// <summary>
    /// Base of the interpolaters for the robot's external axes (linear track, rotary table).
    /// </summary>
    public abstract class ExAxisInterpolater
    {
    }
}
