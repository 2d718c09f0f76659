// Stand-in for the host's frames (DRAVEVIO.Robotics.RobotStudio.Stations.Frame and Station.Frames):
// named coordinate systems placed in the station, shown with their axes; nothing is drawn.
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public class Frame : ProjectObject
    {
        public Transform Transform { get; private set; }
        public bool ShowName { get; set; }
        public bool Visible { get; set; }

        /// <summary>The length of the axes shown, in metres.</summary>
        public double FrameSize { get; set; }

        public Frame()
        {
            Transform = new Transform();
            Visible = true;
        }
    }

    public partial class Station
    {
        private readonly List<Frame> _frames = new List<Frame>();

        public IList<Frame> Frames { get { return _frames; } }
    }
}
