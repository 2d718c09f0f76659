using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Motion
{
  /// <summary>
  /// The rotations performed by rotary tables is keeping the table XY plane always goes through 
  /// the work point by changing its own orientation if the rotary table has enough DOF.
  /// </summary>
  public class PositionNoOrientation : TableStrategy
  {

    public override bool InterpolateExAxis(RotaryTable table, Matrix4 target, double angle, out double tableAngle)
    {
      bool ok = true;

      tableAngle = 0;
      Matrix4 tableMat = Matrix4.Identity;
      try
      {
        // calc the ExAxis target in world system
        // for position mode: table keeps its XY-plane passing the seam,
        // this is still the rotation with the translation on the rotary table z-axis
        tableMat.Rotate(tableMat.Translation, tableMat.GetAxisVector(Axis.Z), Globals.DegToRad(angle));

        // calc tableAngle
        Vector3 projectionX = tableMat.GetAxisVector(Axis.Z).Cross(target.Translation).Cross(tableMat.GetAxisVector(Axis.Z));
        // Uses the target position rather than its Z axis, so the angle follows where the point
        // lies about the table axis, measured from the origin.
        if (projectionX.Dot(target.Translation) < 0)
        {
          projectionX = projectionX.Multiply(-1);
        }

        // When the position lies on the table Z axis the projection is zero and the angle result
        // is undefined.
        tableAngle = ExAxisHelper.CalcTableAngle(tableMat, projectionX);
      }
      catch
      {
        ok = false;
      }

      return ok;
    }

  }

}
