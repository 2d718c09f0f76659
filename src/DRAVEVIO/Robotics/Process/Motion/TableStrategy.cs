/*
 * Supplies the robot-side conversions shared by every rotary table strategy, delegating to
 * ExAxisHelper. Subclasses only implement InterpolateExAxis to choose the table angle.
 */
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Motion
{
  /// <summary>
  /// The base class of the rotary table strategies.
  /// </summary>
  public abstract class TableStrategy : Strategy
  {
    public override bool InterpolateRobot(RotaryTable table, Matrix4 target, ref Matrix4 newTarget,
      double tableAngle)
    {
      bool ok = true;
      try
      {
        newTarget = ExAxisHelper.CalcTargetInWorldSys(target, table.Mat4, tableAngle);
      }
      catch
      {
        // Any exception from the matrix math becomes a false return, and newTarget keeps whatever
        // the caller passed in.
        ok = false;
      }

      return ok;
    }

    public override bool ReverseInterpolate(RotaryTable table, Matrix4 target, ref Matrix4 newTarget, 
      double tableAngle)
    {
      bool ok = true;
      try
      {
        newTarget = ExAxisHelper.CalcTargetInTableSys(target, table.Mat4, tableAngle);
      }
      catch
      {
        ok = false;
      }

      return ok;
    }

  }

}
