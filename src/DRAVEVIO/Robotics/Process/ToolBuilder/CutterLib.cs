using System.Collections.Generic;

using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.ToolBuilder
{
    /// <summary>
    /// A cutter of the CAM converter's tool builder: its tip, and the tool data it is mounted on.
    /// </summary>
    public class Cutter
    {
        private RsToolData _rsToolData;

        public Cutter(RsToolData toolData)
        {
            _rsToolData = toolData;
        }

        public double Radius { get; set; }

        public double Length { get; set; }

        public bool BallTip { get; set; }

        public RsToolData GetRsToolData()
        {
            return _rsToolData;
        }
    }

    /// <summary>
    /// The tool builder's cutters, one library for the application.
    /// </summary>
    public class CutterLib
    {
        private static CutterLib _instance;

        private List<Cutter> _cutterList = new List<Cutter>();

        public static CutterLib Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CutterLib();
                }
                return _instance;
            }
        }

        public List<Cutter> CutterList
        {
            get { return _cutterList; }
        }
    }
}
