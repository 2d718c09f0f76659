/*
 * Five XML-serializable records each pair a name string with one RAPID data value: a tool, work
 * object, speed, zone or load. Every class has the same shape. Its public parameterless
 * constructor creates a default data value, so that property is non-null until a setter replaces
 * it. The name starts empty, and XmlSerializer writes Name before the data element because of the
 * Order settings.
 */
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface
{
    public class ToolItem
    {
        private ToolData _value;
        private string _name = "";
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances when it
        /// reads XML.
        /// </summary>
        public ToolItem()
        {
            _value = new ToolData();
        }
        /// <summary>
        /// Once one member carries an Order, XmlSerializer requires every serialized public member
        /// of the class to have one, so a new property here needs its own Order value.
        /// </summary>
        [XmlElement(Order = 1)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// The XML element takes the property's name, so renaming the property changes the format
        /// that existing files must match.
        /// </summary>
        [XmlElement(Order = 2)]
        public ToolData ToolData
        {
            get { return _value; }
            set { _value = value; }
        }
    }
    public class WobjItem
    {
        private WobjData _value;
        private string _name = "";
        public WobjItem()
        {
            _value = new WobjData();
        }
        [XmlElement(Order = 1)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [XmlElement(Order = 2)]
        public WobjData WobjData
        {
            get { return _value; }
            set { _value = value; }
        }
    }
    public class SpeedItem
    {
        private SpeedData _value;
        private string _name = "";
        public SpeedItem()
        {
            _value = new SpeedData();
        }
        [XmlElement(Order = 1)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [XmlElement(Order = 2)]
        public SpeedData SpeedData
        {
            get { return _value; }
            set { _value = value; }
        }
    }
    public class ZoneItem
    {
        private ZoneData _value;
        private string _name = "";
        public ZoneItem()
        {
            _value = new ZoneData();
        }
        [XmlElement(Order = 1)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [XmlElement(Order = 2)]
        public ZoneData ZoneData
        {
            get { return _value; }
            set { _value = value; }
        }
    }
    /// <summary>
    /// This class follows the same pattern as ToolItem, and the same Order and naming rules apply.
    /// </summary>
    public class LoadItem
    {
        private LoadData _value;
        private string _name = "";
        public LoadItem()
        {
            _value = new LoadData();
        }
        [XmlElement(Order = 1)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [XmlElement(Order = 2)]
        public LoadData LoadData
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
