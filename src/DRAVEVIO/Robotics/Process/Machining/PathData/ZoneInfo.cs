/*
 * Plain container for a named zone: a path distance and several orientation and axis limits,
 * public so callers can overwrite any field.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;

namespace DRAVEVIO.Robotics.Process.Machining.PathData
{
    public class ZoneInfo
    {
        public string Name;
        public double PathTcpPath;
        public double PathOrientation;
        public double PathExiAxis;
        public double Orientation;
        public double LinearAxis;
        public double RotatingAxis;

        /// <summary>
        /// Every instance starts as customized_zone with these preset values; nothing checks later
        /// changes.
        /// </summary>
        public ZoneInfo()
        {
            //Predefined
            Name = "customized_zone";
            PathTcpPath = 1;     //mm
            PathOrientation = 15;//deg
            PathExiAxis = 15;    //deg
            Orientation = 1.5;   //deg
            LinearAxis = 15;     //deg
            RotatingAxis = 1.5;	 //deg
        }
    }
}
