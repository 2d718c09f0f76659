using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Motion;

namespace DRAVEVIO.Robotics.Process.Simulation
{
    /// <summary>
    /// A target as the simulation shows it: its pose, the joints solved for it, the errors found on
    /// it and where it stands in the paths. OpPoint is the simulation target that stands for it.
    /// </summary>
    public class EditPoint
    {
        public string Name;

        /// <summary>
        /// The pose in the active work object.
        /// </summary>
        public Matrix4 Mat;

        /// <summary>
        /// The pose in wobj0, which the robot moves to.
        /// </summary>
        public Matrix4 MatInWobj0;

        /// <summary>
        /// The error the target came with from the robot path.
        /// </summary>
        public MotionErrorType Intype;

        /// <summary>
        /// The errors the simulation found, as flags.
        /// </summary>
        public ErrorType mError;

        public double[] Joints;
        public double[] ExAngles;
        public bool[] ExFlags;

        /// <summary>
        /// Set once the simulation reached the target.
        /// </summary>
        public bool IsReady;

        /// <summary>
        /// Set when the current run has cleared the target's old collision flags.
        /// </summary>
        public bool IsChecked;

        /// <summary>
        /// Set for the first target of its instruction: the circle point of a circular move, else its
        /// only target.
        /// </summary>
        public bool IsFirstTarget;

        public int pathindex;
        public int totalIndex;
        public int pointindex;
        public int instructionindex;
        public SimMoveType motionType;
        public SimTarget OpPoint;

        /// <summary>
        /// The six external axes start at zero.
        /// </summary>
        public EditPoint()
        {
            ExAngles = new double[6];
            ExFlags = new bool[6];
        }

        public EditPoint(int instructionIndex, bool isFirstTarget, string name) : this()
        {
            instructionindex = instructionIndex;
            IsFirstTarget = isFirstTarget;
            Name = name;
        }
    }
}
