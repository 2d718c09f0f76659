using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Newtonsoft.Json;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class HomePosition : MachObject
    {
        /// <summary>
        /// TCP Positon in Robot Base Frame
        /// </summary>
        public SMatrix4 Position { get; set; }

        /// <summary>
        /// position of robot arm and axis of the working station
        /// </summary>
        public short[] Config { get; set; }

        public double[] Joints { get; set; }

        public double[] ExternalJoints { get; set; }

        public HomePosition()
        {
            // Only Position gets a default; Config, Joints and ExternalJoints stay null until they
            // are assigned.
            this.Position = new SMatrix4();
        }

    }
}
