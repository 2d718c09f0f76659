using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Simulation
{
    /// <summary>
    /// The shown targets of one path procedure, in path order.
    /// </summary>
    public class PathNode
    {
        public string Title;
        public List<EditPoint> Points = new List<EditPoint>();
    }
}
