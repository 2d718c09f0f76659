using DRAVEVIO.Robotics.Math;
using Newtonsoft.Json;
using System.Linq;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public enum SafePlaneMountEnum
    {
        CurrentWobj,
        WCS,
        WO = CurrentWobj,
        Global = WCS
    }

    public class MachiningSafePlane : MachObject
    {
        private Vector3 planeNormalDirection;
        /// <summary>
        /// normal Vector of Pickup Plane, from Begining point to end point (in Process View).
        /// </summary>
        public Vector3 PlaneNormalDirection
        {
            get { return planeNormalDirection; }
            set { planeNormalDirection = value; }
        }

        private double safePlaneHeight;
        /// <summary>
        /// Define the height of the Safe Plane. if PlaneNormalDirection === {0,0,1} then the property SaveHeight means offset along  Z	direction
        /// </summary>
        public double SafePlaneHeight
        {
            get { return safePlaneHeight; }
            set { safePlaneHeight = value; }
        }

        /// <summary>
        /// Not covered by the equality operators of MachWobj, which compare only the list
        /// reference.
        /// </summary>
        public double MoveLDistance { get; set; }

        /// <summary>
        /// Saved as the enum name in JSON, so renaming a SafePlaneMountEnum member breaks reading
        /// of files written earlier.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SafePlaneMountEnum SafePlaneAlignTo { get; set; }
    }
}
