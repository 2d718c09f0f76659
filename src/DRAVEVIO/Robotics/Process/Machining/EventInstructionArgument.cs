/*
 * Carries one instruction argument's name, value, flags and cached type information in a
 * protobuf-serializable form. EventConverter uses it as the middle step between
 * RsInstructionArgument and ArguTemplate. The properties only wrap private fields, and Value and
 * Name start as empty strings rather than null.
 */
using ProtoBuf;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// With SkipConstructor, protobuf deserialization bypasses the field initializers, so Value and
    /// Name stay null rather than empty when the data does not contain them.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class EventInstructionArgument
    {
        [ProtoMember(1)]
        public string Value
        {
            get { return this._value; }
            set { this._value = value; }
        }
        [ProtoMember(2)]
        public bool? Conditional
        {
            get { return this._conditional; }
            set { this._conditional = value; }
        }
        [ProtoMember(3)]
        public bool? Enabled
        {
            get { return this._enabled; }
            set { this._enabled = value; }
        }
        [ProtoMember(4)]
        public string CachedDataType
        {
            get { return this._cachedDataType; }
            set { this._cachedDataType = value; }
        }
        [ProtoMember(5)]
        public RsPointType? CachedPointType
        {
            get { return this._cachedPointType; }
            set { this._cachedPointType = value; }
        }
        [ProtoMember(6)]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        private string _value = string.Empty;
        private bool? _conditional=default;
        private bool? _enabled=default;
        private string _cachedDataType;
        private RsPointType? _cachedPointType=default;
        private string _name= string.Empty;
    }
}
