using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Motion
{
  /// <summary>
  /// The rotations performed by rotary tables is keeping the orientation of the rotary table toward 
  /// work point by changing its own orientation if the rotary table still has enough DOF.
  /// </summary>
  public class Orientation : TableStrategy
  {
    public override bool InterpolateExAxis(RotaryTable table, Matrix4 target, double angle, out double tableAngle)
    {
      bool ok = true;

      tableAngle = 0;
      Matrix4 tableMat = Matrix4.Identity;
      try
      {
        // calc the ExAxis target in world system
        // for orientation mode: table keeps its z-axis towards the seam,
        tableMat.Rotate(tableMat.GetAxisVector(Axis.Z), Globals.DegToRad(angle));
        Vector3 targetZ = target.GetAxisVector(Axis.Z);

        // Z cross targetZ cross Z is the part of the target Z axis lying in the table XY plane; it
        // is zero when targetZ is parallel to table Z.
        Vector3 projectionX = tableMat.GetAxisVector(Axis.Z).Cross(targetZ).Cross(tableMat.GetAxisVector(Axis.Z));
        // The sign is forced to agree with targetZ so the angle points toward the target rather
        // than away from it.
        if (projectionX.Dot(targetZ) < 0)
        {
          // flip positive to negative
          projectionX = projectionX.Multiply(-1);
        }

        // calc the rotary table angle after the change of orientation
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
