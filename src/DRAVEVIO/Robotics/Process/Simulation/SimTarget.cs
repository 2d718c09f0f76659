using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Motion;

namespace DRAVEVIO.Robotics.Process.Simulation
{
    /// <summary>
    /// One point the quick simulator moves the robot to: a programmed target, or a point interpolated
    /// on the way to it. EditPoint is the shown target it belongs to; Joints stay null until the
    /// pose is solved.
    /// </summary>
    public class SimTarget
    {
        public SimMoveType motionType { get; private set; }
        public EditPoint EditPoint { get; private set; }

        /// <summary>
        /// The pose in wobj0.
        /// </summary>
        public Matrix4 CurrMatrix;
        public MotionErrorType ErrorType;
        public double[] Joints;
        public double[] ExAngles;
        public bool[] ExFlags;

        /// <summary>
        /// Set for points made by interpolation, which stand for no programmed target.
        /// </summary>
        public bool IsInterpolated;

        /// <summary>
        /// Set once the move to this point has been interpolated.
        /// </summary>
        public bool InterpolateFlag;

        public SimTarget(SimMoveType motionType, EditPoint editPoint)
        {
            this.motionType = motionType;
            EditPoint = editPoint;
        }
    }
}
