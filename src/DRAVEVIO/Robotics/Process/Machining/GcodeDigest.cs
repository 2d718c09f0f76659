using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// What GCodeParser.PreProcess finds in a G-code file before it is parsed: whether the TCP mode
    /// is switched on, the rotary axis letters it drives and the sub-coordinate systems it uses.
    /// </summary>
    public class GcodeDigest
    {
        private List<char> _axisList = new List<char>();
        private List<int> _subCoords = new List<int>();

        /// <summary>
        /// True when a line holds the TCP-mode word of the rule library.
        /// </summary>
        public bool TcpMode
        {
            get;
            set;
        }

        /// <summary>
        /// Rotary axis letters found in the file, at most two, sorted.
        /// </summary>
        public List<char> AxisList
        {
            get { return _axisList; }
        }

        /// <summary>
        /// 0-based indexes of the sub-coordinate systems used (SubCoord1 gives 0).
        /// </summary>
        public List<int> SubCoords
        {
            get { return _subCoords; }
        }
    }
}
