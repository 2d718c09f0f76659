using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Motion
{
  /// <summary>
  /// Mother class of all strategies.
  /// </summary>
  public abstract class Strategy
  {
    /// <summary>
    /// Interpolate new position and pose for the table for the given angle. Returns the corresponding
    /// new position and pose with the given angle expressed in the table's coordinate system.
    /// </summary>
    /// <param name="table"> the table that the seam was created for</param>
    /// <param name="target"> the target to translate between table sys and world sys</param>
    public abstract bool InterpolateExAxis(RotaryTable table, Matrix4 target, double angle, out double tableAngle);

    /// <summary>
    /// Interpolate new target pose and position in world system for the robot
    /// </summary>
    public abstract bool InterpolateRobot(RotaryTable table, Matrix4 target, ref Matrix4 newTarget, double tableAngle);

    /// <summary>
    /// Reverse the interpolation performed with Interpolate and return the original position and pose 
    /// expressed in the table's coordinate system.
    /// </summary>
    public abstract bool ReverseInterpolate(RotaryTable table, Matrix4 target, ref Matrix4 newTarget, double tableAngle);
  }
	
}
