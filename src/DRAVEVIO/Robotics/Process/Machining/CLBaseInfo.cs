using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// One cutter location read from CNC code: the tool tip position and tool axis at the end of a
    /// move, how the move gets there and with which feed. CNCCodeParser.ConvertTarget turns a list
    /// of them into TargetInfo frames.
    /// </summary>
    public class CLBaseInfo
    {
        #region Membership Variables and Associated Methods.

        /// <summary>
        /// End point of the move, in mm.
        /// </summary>
        public Vector3 Position;
        /// <summary>
        /// Tool axis at the end point, a unit vector.
        /// </summary>
        public Vector3 Direction;
        public CL_MoveType Type;
        /// <summary>
        /// Feed in mm/min; 0 while the code has set none.
        /// </summary>
        public float Feed;
        /// <summary>
        /// Program-group and operation changes read since the previous move; null or empty when
        /// there is none.
        /// </summary>
        public List<CLPathAttribute> pathAttrs = new List<CLPathAttribute>();
        public List<UDE> UDElist = new List<UDE>();
        public List<UDEAtt> UDEAttList = new List<UDEAtt>();

        #endregion

        #region Constructors.

        public CLBaseInfo(CL_MoveType type, Vector3 position, Vector3 direction, float feed)
        {
            Type = type;
            Position = position;
            Direction = direction;
            Feed = feed;
        }

        #endregion
    }
}
