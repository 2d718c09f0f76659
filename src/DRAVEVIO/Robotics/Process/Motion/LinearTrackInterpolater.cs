/*
 * Holds linear track settings, such as joint and external axis indices, mode and several offsets,
 * as plain settable properties; Interpolate reads none of them.
 */
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Motion
{
    /// <summary>
    /// Interpreter responsible for handling a linear track.
    /// </summary>
    public class LinearTrackInterpolater : ExAxisInterpolater
    {
        public int JointIndex { get; set; }

        public int ExternalAxisIndex { get; set; }

        public LinearTrackInterpolationMode Mode { get; set; }

        public double TrackOffset { get; set; }

        public double OffsetToTarget { get; set; }

        public double FirstTargetOffset { get; set; }

        public double LastTargetOffset { get; set; }

        public double ReturnValve { get; set; }

        public LinearTrackInterpolater()
        {
        }

        /// <summary>
        /// Ignores target and every property: offset is always set to 0 and the result is always
        /// true.
        /// </summary>
        public bool Interpolate(Matrix4 target, out double offset)
        {
            offset = 0;
            return true;
        }
    }
}
