/*
 * Holds one instruction argument in XML-serializable form, mirroring the six values of
 * EventInstructionArgument. The nullable flags and point type stay null when the source had no
 * value. Copy makes a field-by-field duplicate, used when a template is copied.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class ArguTemplate
    {
        [XmlElement]
        public string Value{ get; set; }
        [XmlElement]
        public bool? Conditional { get; set; }
        [XmlElement]
        public bool? Enabled { get; set; }
        [XmlElement]
        public string CachedDataType { get; set; }
        [XmlElement]
        public RsPointType? CachedPointType { get; set; }
        [XmlElement]
        public string Name { get; set; }
        
        public ArguTemplate Copy()
        {
            ArguTemplate arguTemplate = new ArguTemplate();
            arguTemplate.CachedDataType = CachedDataType;
            arguTemplate.CachedPointType = CachedPointType;
            arguTemplate.Conditional= Conditional;
            arguTemplate.Enabled= Enabled;
            arguTemplate.Name = Name;
            arguTemplate.Value = Value;
            return arguTemplate;
        }
    }
}
