/*
 * Stores plane coefficients x, y, z and d for JSON next to a Plane field that JSON skips; nothing
 * here links the two.
 */
using Newtonsoft.Json;
using Plane = DRAVEVIO.Robotics.Math.Plane; 

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class SPlane
    {
        [JsonIgnore]
        public Plane RS_Edtion;
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }
        public double d { get; set; }
    }
}
