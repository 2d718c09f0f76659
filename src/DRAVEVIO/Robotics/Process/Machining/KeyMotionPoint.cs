/*
 * Pairs a position with the index of the target it came from, plus a track offset that defaults to
 * zero. KeyMotionLine reads TargetIndex and Position.x from it to search target lists.
 */
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class KeyMotionPoint
    {
        /// <summary>
        /// 点在列表中的位置
        /// </summary>
        public int TargetIndex { get; set; }

        /// <summary>
        /// 实际的点位置
        /// </summary>
        public Vector3 Position { get; set; }

        /// <summary>
        /// 经过导轨偏移后的实际的点
        /// </summary>
        public double TrackOffset { get; set; } = 0;

        public KeyMotionPoint(Vector3 position, int targetIndex)
        {
            Position = position;
            TargetIndex = targetIndex;
        }
    }
}
