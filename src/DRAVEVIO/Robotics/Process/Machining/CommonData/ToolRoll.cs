/*
 * Holds tool-roll settings, defaulting to Z_AXIS_ROTATION with AngleZ 180. Type is serialized by
 * name, and the constructor gives FirstMatInWobj0 a new matrix.
 */
using DRAVEVIO.Robotics.Math;
using Newtonsoft.Json;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class ToolRoll
    {

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ToolRollType Type = ToolRollType.Z_AXIS_ROTATION;

        public bool NoZRotation = false;

        public double? AngleZ = 180.0;

        public SMatrix4 FirstMatInWobj0;

        public string FirstMatInfo = null;

        public ToolRoll()
        {
            FirstMatInWobj0 = new SMatrix4();
        }
    }
}
