using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Motion
{
  /// <summary>
  /// Applying no change on the rotary table even though the rotary table spins. i.e. The rotary table 
  /// rotates along with the workpoint.
  /// </summary>
  public class Fixed : TableStrategy
  {
    public override bool InterpolateExAxis(RotaryTable table, Matrix4 target, double angle, 
      out double tableAngle)
    {
      bool ok = true;
      // The requested angle is passed through unchanged, so this strategy never fails and ignores
      // the table and target.
      tableAngle = angle; // simplest case, please notice table target's orientation change in world coordinate 
      // system since it spins around the work point.

      return ok;
    }
  }
}
