using System;

using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Motion
{
  /// <summary>
  /// The strategy to calc robot target and research new table angle after rotary table has changed 
  /// its orientation.
  /// </summary>
  public static class ExAxisHelper
  {
    /// <summary>
    /// Calc the table angle between the provided projectionDir and the table toolspace.
    /// </summary>
    public static double CalcTableAngle(Matrix4 tableMat4, Vector3 projectionDir)
    {
      double tableAngle = 0.0;

      // Angle alone gives 0 to 180 degrees and cannot tell which side of X the direction lies on.
      double radAngle = projectionDir.Angle(tableMat4.GetAxisVector(Axis.X));
      tableAngle = Globals.RadToDeg(radAngle); // convert it to degree 
      // The cross product of the direction and table X points along table Z only for one turning
      // sense; otherwise the angle is mirrored to 360 minus it, so 90 degrees on the other side
      // gives 270.
      Vector3 tableX = projectionDir.Cross(tableMat4.GetAxisVector(Axis.X));
      tableX.Normalize();
      Vector3 tableX2 = tableMat4.GetAxisVector(Axis.Z);
      tableX2.Normalize();
      // A direction parallel to table X gives a zero cross product that cannot match Z, so an
      // angle of 0 comes out as 360.
      if (!tableX2.AlmostEquals(tableX))
      {
        tableAngle = 360 - tableAngle;
      }

      return tableAngle;
    }

    /// <summary>
    /// Calc target pose in world coordinate system after the rotary table rotate by an angle.
    /// <param name="target">the target pose in rotary table toolspace before rotate</param>
    /// <param name="table2WorldMat4">the current rotary table pose in world coordinate system</param>
    /// <param name="tableAngle">the angle about Z axis of the current rotary table pose</param>
    /// <return>the target pose in world coordinate system after the rotary table rotates by tableAngle</return>
    /// </summary>
    public static Matrix4 CalcTargetInWorldSys(Matrix4 target, Matrix4 table2WorldMat4, double tableAngle)
    {
      // result matrix
      Matrix4 resultMatrix = Matrix4.Identity;

      // 1. calc the target orientation after the rotation of the rotary table left assuming the robot has
      //    a fixed position and only the table has changed its orientation about its local Z axis up to
      //    tableAngle.
      table2WorldMat4.Rotate(table2WorldMat4.Translation, table2WorldMat4.GetAxisVector(Axis.Z), 
        Globals.DegToRad(tableAngle));

      // An identity source frame means axes and position are taken from the turned table frame
      // straight into world.
      Matrix4 table2WrldMat4Inv = Matrix4.Identity;  // assuming a global transformation
      Vector3 newX, newY, newZ;

      // compute the target ToolPos orientation in world frame with table2WorldMat4
      Vector3 xDir = target.GetAxisVector(Axis.X);
      // Each axis is normalized after transforming so small scaling in the table matrix does not
      // leak into the result.
      newX = xDir.TransformVector(table2WorldMat4, table2WrldMat4Inv);
      newX.Normalize();

      Vector3 yDir = target.GetAxisVector(Axis.Y);
      newY = yDir.TransformVector(table2WorldMat4, table2WrldMat4Inv);
      newY.Normalize();

      Vector3 zDir = target.GetAxisVector(Axis.Z);
      newZ = zDir.TransformVector(table2WorldMat4, table2WrldMat4Inv);
      newZ.Normalize();

      // compute the target ToolPos position in world frame with table2WorldMat4
      Vector3 newPos = (target.Translation).TransformPoint(table2WorldMat4, table2WrldMat4Inv);

      // new target in world coordinate system
      resultMatrix = new Matrix4(newX, newY, newZ, newPos);

      return resultMatrix;
    }

    /// <summary>
    /// Calc the new target pose in table2World system.
    /// </summary>
    public static Matrix4 CalcTargetInTableSys(Matrix4 target, Matrix4 table2WorldMat4, double tableAngle)
    {

      // Matrix4 is a value here only if the library makes it one; the rotation below acts on this
      // copy.
      Matrix4 resultMatrix = target;

      // rotate the target back by the table angle about the table z-axis
      resultMatrix.Rotate(table2WorldMat4.Translation, table2WorldMat4.GetAxisVector(Axis.Z), 
        -Globals.DegToRad(tableAngle)); //negative

      // compute the target toolPos orientation and position in tablespace frame with table2WorldMat4
      Matrix4 globalTransfMat4 = Matrix4.Identity;
      Vector3 xDir = resultMatrix.GetAxisVector(Axis.X);
      // Going from identity into the table frame inverts the mapping done in CalcTargetInWorldSys,
      // after the table turn has been undone.
      Vector3 newX = xDir.TransformVector(globalTransfMat4, table2WorldMat4);
      newX.Normalize();
      Vector3 yDir = resultMatrix.GetAxisVector(Axis.Y);
      Vector3 newY = yDir.TransformVector(globalTransfMat4, table2WorldMat4);
      newY.Normalize();
      Vector3 zDir = resultMatrix.GetAxisVector(Axis.Z);
      Vector3 newZ = zDir.TransformVector(globalTransfMat4, table2WorldMat4);
      newZ.Normalize();
      Vector3 newPos = (resultMatrix.Translation).TransformPoint(globalTransfMat4, table2WorldMat4);

      // new target with the same posture as ori target in wrldCoordSys but in tableCoordSys
      resultMatrix = new Matrix4(newX, newY, newZ, newPos);

      return resultMatrix;
    }

  }
}
