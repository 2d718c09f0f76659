/*
 * Stores a typed-RAPID event as a flat XML record of name, raw RAPID text, description and system
 * flag, without splitting the text into instructions. It can be built from a PathEvent or from a
 * string row, or copied field by field.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class RAPIDEventTemplate
    {
        [XmlElement]
        public string EventName;
        [XmlElement]
        public string InsContent;
        [XmlElement]
        public string Des;
        [XmlElement]
        public bool IsSys { get; set; }

        public RAPIDEventTemplate Copy()
        {
            return new RAPIDEventTemplate
            {
                EventName = this.EventName,
                InsContent = this.InsContent,
                Des = this.Des,
                IsSys = this.IsSys
            };
        }
        public static RAPIDEventTemplate Create(PathEvent pathEvent)
        {
            return new RAPIDEventTemplate
            {
                EventName = pathEvent.Name,
                InsContent = pathEvent.InsContent,
                Des = pathEvent.DescriptionInPathEvent,
                IsSys = pathEvent.IsSys,
            };
        }

        /// <summary>
        /// Reads columns 0, 1, 2 and 4 and ignores column 3, so the row needs at least five
        /// entries. Column 4 must be "True" or "False" in any letter case, or Convert.ToBoolean
        /// throws FormatException; a null entry gives false.
        /// </summary>
        public static RAPIDEventTemplate Create(string[] resData)
        {
            return new RAPIDEventTemplate
            {
                EventName = resData[0],
                Des = resData[1],
                InsContent = resData[2],
                IsSys = Convert.ToBoolean(resData[4])
            };
        }
        public override string ToString()
        {
            return this.EventName;
        }
    }
}
