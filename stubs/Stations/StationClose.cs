// Stand-in for the host's closing of a station (DRAVEVIO.Robotics.RobotStudio.Stations.Station.Closed):
// closing raises Closed and leaves no active project.
using System;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Station
    {
        public event EventHandler Closed;

        /// <summary>What the host does when the user closes the station.</summary>
        public void Close()
        {
            if (ActiveProject == this)
            {
                ActiveProject = null;
            }
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }
}
