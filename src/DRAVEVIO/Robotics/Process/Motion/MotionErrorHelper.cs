/*
 * Sorts each motion error type into a coarser group: None, Static, Dynamic or Collision, with
 * Undefined for anything else, through a single static switch.
 */
namespace DRAVEVIO.Robotics.Process.Motion
{
  /// <summary>
  /// Motion error helper
  /// </summary>
  public class MotionErrorHelper
  {

    static MotionErrorGroupType GetMotionErrorGroupType(MotionErrorType errType)
    {
      switch (errType)
      {
        case MotionErrorType.None:
          return MotionErrorGroupType.None;

        case MotionErrorType.OutsideReach:
        case MotionErrorType.OutOfRange:
        case MotionErrorType.Singularity:
          return MotionErrorGroupType.Static;

        case MotionErrorType.WristFlip:
        case MotionErrorType.LargeJointChange:
        case MotionErrorType.CircleUncertain:
          return MotionErrorGroupType.Dynamic;

        case MotionErrorType.Collision:
          return MotionErrorGroupType.Collision;
      }
      // Any value without a case, such as an integer cast to MotionErrorType, falls out of the
      // switch here instead of throwing.
      return MotionErrorGroupType.Undefined;
    }

  }
}
