// Stand-in for the host's notice that a station was closed (DRAVEVIO.Robotics.RobotStudio.Stations.
// Station.Closed), which the add-in listens to. Nothing closes a station in the stand-in host.
using System;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Station
    {
        public event EventHandler Closed;
    }
}
