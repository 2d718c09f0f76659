using System.Xml.Serialization;
using DRAVEVIO.Robotics.Controllers.RapidDomain;

namespace DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface
{
    /// <summary>
    /// One taught point of a MachiningPath: its robtarget, the move to it, its speed and zone data
    /// names and the process force. The Order values fix the sequence of elements in the saved XML.
    /// </summary>
    public class MachiningTarget
    {
        private string _name = "";
        private MachiningTargetType _targetType = MachiningTargetType.Process;
        private StatusType _status = StatusType.Untaught;
        private Movement _move = Movement.Linear;
        private double _force;
        private string _speed = "";
        private string _zone = "";
        private RobTarget _target;

        [XmlElement(Order = 1)]
        public string Name
        {
            get { return _name; }
            set { if (_name != value) { _name = value; _bDirty = true; } }
        }

        [XmlElement(Order = 2)]
        public MachiningTargetType TargetType
        {
            get { return _targetType; }
            set { if (_targetType != value) { _targetType = value; _bDirty = true; } }
        }

        [XmlElement(Order = 3)]
        public StatusType Status
        {
            get { return _status; }
            set { if (_status != value) { _status = value; _bDirty = true; } }
        }

        [XmlElement(Order = 4)]
        public Movement Move
        {
            get { return _move; }
            set { if (_move != value) { _move = value; _bDirty = true; } }
        }

        /// <summary>
        /// The contact force at this target, used by the grinding process moves.
        /// </summary>
        [XmlElement(Order = 5)]
        public double Force
        {
            get { return _force; }
            set { if (_force != value) { _force = value; _bDirty = true; } }
        }

        /// <summary>
        /// Name of the speeddata written in the move instruction.
        /// </summary>
        [XmlElement(Order = 6)]
        public string Speed
        {
            get { return _speed; }
            set { if (_speed != value) { _speed = value; _bDirty = true; } }
        }

        /// <summary>
        /// Name of the zonedata written in the move instruction.
        /// </summary>
        [XmlElement(Order = 7)]
        public string Zone
        {
            get { return _zone; }
            set { if (_zone != value) { _zone = value; _bDirty = true; } }
        }

        [XmlElement(Order = 8)]
        public RobTarget Target
        {
            get { return _target; }
            set { _target = value; _bDirty = true; }
        }

        bool _bDirty;

        [XmlIgnore]
        public bool Dirty
        {
            get { return _bDirty; }
            set { _bDirty = value; }
        }

        public MachiningTarget()
        {
            _bDirty = true;
        }

        /// <summary>
        /// Copies every value; RobTarget is a value type, so the copy shares nothing with the
        /// source.
        /// </summary>
        public MachiningTarget(MachiningTarget mt)
        {
            _name = mt.Name;
            _targetType = mt.TargetType;
            _status = mt.Status;
            _move = mt.Move;
            _force = mt.Force;
            _speed = mt.Speed;
            _zone = mt.Zone;
            _target = mt.Target;
            _bDirty = true;
        }
    }
}
