using System;
using ProtoBuf;
using ProtoBuf.Meta;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Class for position adjustment
    /// </summary>
    [Serializable]
    [ProtoContract(SkipConstructor = true)]
    public struct PosAdjustment
    {
        /// <summary>
        /// Flag of enable
        /// </summary>
        public bool enable;
        /// <summary>
        /// Travel
        /// </summary>
        public double travel;
        /// <summary>
        /// Work
        /// </summary>
        public double work;
        /// <summary>
        /// RZ
        /// </summary>
        public double rotz;
        public double tcpRz;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="e"></param>
        public PosAdjustment(bool e)
        {
            enable = e;
            tcpRz = 0;
            travel = 0;
            work = 0;
            rotz = 0;
        }
    }
}
