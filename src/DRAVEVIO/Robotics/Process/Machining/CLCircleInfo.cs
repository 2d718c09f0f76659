using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Cutter location at the end of an arc. The arc starts at the previous cutter location; its
    /// centre is that start plus IJKOffset when IsIJKFlag is set, otherwise it is found from Radius.
    /// </summary>
    public class CLCircleInfo : CLBaseInfo
    {
        #region Membership Variables and Associated Methods.

        public bool IsClockwise;
        /// <summary>
        /// True when the code gave the centre as I/J/K offsets.
        /// </summary>
        public bool IsIJKFlag;
        /// <summary>
        /// Vector from the start point to the centre, in mm.
        /// </summary>
        public Vector3 IJKOffset;
        public double Radius;
        /// <summary>
        /// Normal of the arc plane; seen from its tip a counter-clockwise arc turns positively. A
        /// field, since MathHelper.GetArcInfo takes it by ref.
        /// </summary>
        public Vector3 RefNormal;

        #endregion

        #region Constructors.

        public CLCircleInfo(Vector3 position, Vector3 direction, float feed, bool isClockwise, Vector3 refNormal)
            : base(CL_MoveType.Circular, position, direction, feed)
        {
            IsClockwise = isClockwise;
            RefNormal = refNormal;
        }

        #endregion
    }
}
