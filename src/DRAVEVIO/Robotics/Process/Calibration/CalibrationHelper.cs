using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.Calibration
{
    public static class CalibrationHelper
    {
        /// <summary>
        /// A point given in wobj0, the base frame of the active task's robot, expressed in the
        /// robot's flange frame at its current joint values. That is the frame a robot-held work
        /// object is defined in, so the point moves with the robot.
        /// </summary>
        public static Vector3 TransformPointInWobj0RobotHold(Vector3 point)
        {
            Mechanism robot = Station.ActiveStation.ActiveTask.Mechanism;
            Matrix4 wobj0 = robot.Transform.GlobalMatrix;
            Matrix4 flange = robot.GetFlanges()[0].GlobalMatrix;
            return flange.Inverse().MultiplyPoint(wobj0.MultiplyPoint(point));
        }
    }
}
