/*
 * Stores one action event as a flat, XML-serializable record: its name, instruction names,
 * description, system flag and argument values. Create takes these from the first instruction of a
 * PathEvent only. Copy produces an independent duplicate with fresh argument objects, which
 * ActionEventLibrary.Copy relies on before saving.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class ActionEventTemplate
    {
        [XmlElement]
        public string EventName;
        [XmlElement]
        public string InstructionName;
        [XmlElement]
        public string EventInstructionTemplateName;
        [XmlElement]
        public string Des;
        [XmlElement]
        public bool IsSys { get; set; }
        [XmlElement]
        public List<ArguTemplate> arguTemplates { get; set; }

        public ActionEventTemplate Copy()
        {
            ActionEventTemplate eventTemplate = new ActionEventTemplate();

            eventTemplate.EventName = EventName;
            eventTemplate.EventInstructionTemplateName = EventInstructionTemplateName;
            eventTemplate.InstructionName = InstructionName;
            eventTemplate.Des = Des;
            eventTemplate.IsSys = IsSys;
            List<ArguTemplate> args = new List<ArguTemplate>();
            // arguTemplates must not be null here; templates built by Create always have a list,
            // even an empty one.
            foreach (ArguTemplate item in arguTemplates)
            {
                args.Add(item.Copy());
            }
            eventTemplate.arguTemplates = args;
            return eventTemplate;
        }

        public static ActionEventTemplate Create(PathEvent pathEvent)
        {
            ActionEventTemplate eventTemplate = new ActionEventTemplate();
            eventTemplate.EventName = pathEvent.Name;
            // Only EventInstructions[0] is read. A PathEvent with no instructions throws here, and
            // any instructions after the first are not stored.
            eventTemplate.EventInstructionTemplateName = pathEvent.EventInstructions[0].EventInstructionTemplateName;
            eventTemplate.InstructionName = pathEvent.EventInstructions[0].InstructionName;
            eventTemplate.Des = pathEvent.DescriptionInPathEvent;
            eventTemplate.IsSys = pathEvent.IsSys;
            List<ArguTemplate> args = new List<ArguTemplate>();
            foreach (EventInstructionArgument item in pathEvent.EventInstructions[0].Arguments)
            {
                // Each argument is copied value by value into a new ArguTemplate, so the template
                // does not share argument objects with the PathEvent.
                ArguTemplate arguTemplate = new ArguTemplate();
                arguTemplate.CachedDataType = item.CachedDataType;
                arguTemplate.CachedPointType = item.CachedPointType;
                arguTemplate.Conditional = item.Conditional;
                arguTemplate.Enabled = item.Enabled;
                arguTemplate.Name = item.Name;
                arguTemplate.Value = item.Value;
                args.Add(arguTemplate);
            }
            eventTemplate.arguTemplates = args;
            return eventTemplate;
        }
        /// <summary>
        /// Anything that displays the object shows the event name.
        /// </summary>
        public override string ToString()
        {
            return this.EventName;
        }

    }
}
