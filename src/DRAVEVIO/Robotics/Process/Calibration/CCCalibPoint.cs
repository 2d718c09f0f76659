using DRAVEVIO.Robotics.Math;
using ProtoBuf;

namespace DRAVEVIO.Robotics.Process.Calibration
{
    /// <summary>
    /// One reference point of a calibration: a RAPID name and a position in metres. The position
    /// travels through its three coordinates, since the math types are no protobuf members.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class CCCalibPoint
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        public Vector3 Position { get; set; }

        [ProtoMember(2)]
        private double X { get { return Position.x; } set { Position = new Vector3(value, Position.y, Position.z); } }

        [ProtoMember(3)]
        private double Y { get { return Position.y; } set { Position = new Vector3(Position.x, value, Position.z); } }

        [ProtoMember(4)]
        private double Z { get { return Position.z; } set { Position = new Vector3(Position.x, Position.y, value); } }

        public CCCalibPoint(string name)
        {
            Name = name;
            Position = new Vector3();
        }
    }
}
