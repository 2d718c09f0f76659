/*
 * Type is written to JSON by its name rather than its number. The angles and the vector are
 * nullable, so each can be left unset.
 */
using DRAVEVIO.Robotics.Math;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class ToolAxisData
    {
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ToolAxisType Type { get; set; }

        public double? WorkAngle { get; set; }

        public double? TravelAngle { get; set; }

        public Vector3? ToolAxisVector { get; set; }
    }
}
