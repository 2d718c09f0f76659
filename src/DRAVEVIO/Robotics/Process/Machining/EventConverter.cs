/*
 * Converts between RobotStudio action instructions, the PathEvent and EventInstruction types of
 * this namespace, and stored ActionEventTemplate records. Argument conversion in both directions
 * reads or writes three private fields of RsInstructionArgument by name through ReflectionChanger,
 * alongside the public Enabled, Name and Value. Typed RAPID text is split on semicolons into one
 * EventInstruction per statement, and each keeps only its raw text. Events built from action
 * instructions or templates are marked ActionInstruction, and typed RAPID is marked RAPID.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public static class EventConverter
    {
        /// <summary>
        /// RsPathProcedure对象转PathEvent对象
        /// </summary>
        /// <param name="rsPathProcedure"></param>
        /// <returns></returns>
        public static PathEvent ConvertRsPathProcedure2PathEvent(in RsPathProcedure rsPathProcedure)
        {
            // Each procedure instruction becomes one EventInstruction, in order; the foreach casts
            // every item, so the procedure must hold only RsActionInstruction entries. Name and
            // IsSys keep PathEvent defaults (null and false), and the description stays empty.
            PathEvent pathEvent = new PathEvent();
            foreach (RsActionInstruction item in rsPathProcedure.Instructions)
            {
                pathEvent.EventInstructions.Add(ConvertActionInstruction2EventInstruction(in item));
            }
            pathEvent.Visible = true;
            pathEvent.EventWhence = EventWhence.ActionInstruction;
            return pathEvent;
        }
        /// <summary>
        /// RsActionInstruction对象转EventInstruction对象
        /// </summary>
        /// <param name="rsActionInstruction"></param>
        /// <returns></returns>
        public static EventInstruction ConvertActionInstruction2EventInstruction(in RsActionInstruction rsActionInstruction)
        {
            // Arguments keep their source order. RAPIDString is empty here, whereas instructions
            // made from typed RAPID carry their text in it.
            EventInstruction eventInstruction = new EventInstruction();
            foreach (RsInstructionArgument item in rsActionInstruction.InstructionArguments)
            {
                EventInstructionArgument eventInstructionArgument = ConvertRsInstructionArgument2EventInstructionArgument(item);
                eventInstruction.Arguments.Add(eventInstructionArgument);
            }
            eventInstruction.InstructionName = rsActionInstruction.Name;
            eventInstruction.EventInstructionTemplateName = rsActionInstruction.InstructionTemplateName;
            eventInstruction.TrigValidity = rsActionInstruction.TrigValidity;
            eventInstruction.RAPIDString = string.Empty;
            return eventInstruction;
        }
        /// <summary>
        /// 从RsActionInstruction对象转Event With Desc
        /// </summary>
        /// <param name="rsActionInstruction"></param>
        /// <param name="eventName"></param>
        /// <param name="des"></param>
        /// <returns></returns>
        public static PathEvent ConvertActionInstruction2PathEvent(in RsActionInstruction rsActionInstruction, string eventName, string des)
        {
            // Builds the same single instruction as ConvertActionInstruction2EventInstruction,
            // except that RAPIDString stays null, and wraps it in a named, non-system event with
            // empty InsContent. Visible is not set, so it keeps its default of false.
            PathEvent pathEvent = new PathEvent();
            EventInstruction eventInstruction = new EventInstruction();
            foreach (RsInstructionArgument item in rsActionInstruction.InstructionArguments)
            {
                EventInstructionArgument eventInstructionArgument = ConvertRsInstructionArgument2EventInstructionArgument(item);
                eventInstruction.Arguments.Add(eventInstructionArgument);
            }
            eventInstruction.InstructionName = rsActionInstruction.Name;
            eventInstruction.EventInstructionTemplateName = rsActionInstruction.InstructionTemplateName;
            eventInstruction.TrigValidity = rsActionInstruction.TrigValidity;
            pathEvent.EventWhence = EventWhence.ActionInstruction;
            pathEvent.EventInstructions.Add(eventInstruction);
            pathEvent.Name = eventName;
            pathEvent.DescriptionInPathEvent = des;
            pathEvent.IsSys = false;
            pathEvent.InsContent = "";
            return pathEvent;
        }
        /// <summary>
        /// RsInstructionArgument对象转EventInstructionArgument对象
        /// </summary>
        /// <param name="rsInstructionArgument"></param>
        /// <returns></returns>
        public static EventInstructionArgument ConvertRsInstructionArgument2EventInstructionArgument(RsInstructionArgument rsInstructionArgument)
        {
            // The three cached values are read from private fields by name on the argument's
            // runtime type. GetInstanceField returns null when the field is not found there, and
            // `as` yields null when the stored object has another type, so a missing field becomes
            // a null property.
            return new EventInstructionArgument
            {
                Enabled = rsInstructionArgument.Enabled,
                CachedDataType = ReflectionChanger.GetInstanceField(rsInstructionArgument.GetType(), rsInstructionArgument, "_cachedDataType") as string,
                Name = rsInstructionArgument.Name,
                CachedPointType = ReflectionChanger.GetInstanceField(rsInstructionArgument.GetType(), rsInstructionArgument, "_cachedPointType") as RsPointType?,
                Conditional = ReflectionChanger.GetInstanceField(rsInstructionArgument.GetType(), rsInstructionArgument, "_conditional") as bool?,
                Value = rsInstructionArgument.Value
            };
        }
        /// <summary>
        /// EventInstructionArgument对象转RsInstructionArgument对象
        /// </summary>
        /// <param name="eventInstructionArgument"></param>
        /// <returns></returns>
        public static RsInstructionArgument ConvertEventInstructionArgument2RsInstructionArgument(EventInstructionArgument eventInstructionArgument)
        {
            // Enabled.Value throws InvalidOperationException when Enabled is null, so the argument
            // must have it set. The three private fields are written after construction and
            // overwrite whatever the constructor set.
            RsInstructionArgument rsInstructionArgument = new RsInstructionArgument(eventInstructionArgument.Name, eventInstructionArgument.Value);
            rsInstructionArgument.Enabled = eventInstructionArgument.Enabled.Value;
            ReflectionChanger.ChangeInstanceField(typeof(RsInstructionArgument), rsInstructionArgument, "_cachedDataType", eventInstructionArgument.CachedDataType);
            ReflectionChanger.ChangeInstanceField(typeof(RsInstructionArgument), rsInstructionArgument, "_cachedPointType", eventInstructionArgument.CachedPointType);
            ReflectionChanger.ChangeInstanceField(typeof(RsInstructionArgument), rsInstructionArgument, "_conditional", eventInstructionArgument.Conditional);
            return rsInstructionArgument;
        }

        /// <summary>
        /// 从自建RAPID构造PathEvent
        /// </summary>
        /// <param name="name"></param>
        /// <param name="des"></param>
        /// <param name="ins"></param>
        /// <returns></returns>
        public static PathEvent ConvertTypingRAPID2PathEvent(string name, string des, string ins)
        {
            // Example: "MoveL p1;\r\nWaitTime 1;" splits into "MoveL p1", "\r\nWaitTime 1" and "".
            // Line breaks are stripped and the empty last piece is skipped, giving the two
            // instructions "MoveL p1" and "WaitTime 1" without their semicolons. InsContent keeps
            // the full original text.
            string[] splitins = SplitRAPID(ins);
            PathEvent peRAPID = new PathEvent();
            peRAPID.EventWhence = EventWhence.RAPID;
            peRAPID.DescriptionInPathEvent = des;
            peRAPID.Visible = true;
            for (int i = 0; i < splitins.Length; i++)
            {
                string item = splitins[i];
                item = Regex.Replace(item, "[\\r\\n]", "");
                // A piece of only spaces or tabs is skipped too, but kept pieces are not trimmed,
                // so leading spaces stay in the instruction text.
                if (string.IsNullOrEmpty(item) ||item.Trim()==string.Empty )
                {
                    continue;
                }
                var eii = ConvertTypingtRAPID2EventInstruction(item);
                peRAPID.EventInstructions.Add(eii);
            }
            peRAPID.Name = name;
            peRAPID.InsContent = ins;
            return peRAPID;
        }
        /// <summary>
        /// 为customerRAPID创建一个EventInstruction
        /// </summary>
        /// <param name="ins"></param>
        /// <returns></returns>
        public static EventInstruction ConvertTypingtRAPID2EventInstruction(string ins)
        {
            // Only the text is kept, in both InstructionName and RAPIDString. Arguments is set to
            // null, but the property getter turns it back into an empty list on the next read.
            return new EventInstruction
            {
                InstructionName = ins,
                Arguments = null,
                EventInstructionTemplateName = null,
                RAPIDString = ins,
                TrigValidity = null
            };
        }

        /// <summary>
        /// RAPID语句Splitter
        /// </summary>
        /// <param name="ins"></param>
        /// <returns></returns>
        public static string[] SplitRAPID(string ins)
        {
            // The pattern is a plain semicolon, so IgnoreCase has no effect. No quoting is
            // recognized, so every semicolon in the text splits it.
            return Regex.Split(ins, ";", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 模板转PathEvent
        /// </summary>
        /// <param name="ActionEventTemplate"></param>
        /// <returns></returns>
        public static PathEvent CovertActionEventTemplate2PathEvent(ActionEventTemplate ActionEventTemplate)
        {
            // Rebuilds a one-instruction event from a template, the reverse of
            // ActionEventTemplate.Create for name, description, IsSys, both instruction names and
            // arguments. TrigValidity and RAPIDString are not stored in templates, so they stay
            // null, and the instruction and event get new IDs. arguTemplates must not be null.
            PathEvent pathevent = new PathEvent();
            EventInstruction ei = new EventInstruction();
            pathevent.Name = ActionEventTemplate.EventName;
            pathevent.DescriptionInPathEvent = ActionEventTemplate.Des;
            pathevent.IsSys = ActionEventTemplate.IsSys;
            pathevent.Visible = true;
            pathevent.EventWhence = EventWhence.ActionInstruction;
            pathevent.InsContent = "";
            List<EventInstructionArgument> ll = new List<EventInstructionArgument>();
            // Arguments are copied into new EventInstructionArgument objects, so the event does
            // not share state with the template.
            foreach (var item in ActionEventTemplate.arguTemplates)
            {
                var eei = new EventInstructionArgument();
                eei.CachedDataType = item.CachedDataType;
                eei.CachedPointType = item.CachedPointType;
                eei.Conditional = item.Conditional;
                eei.Enabled = item.Enabled;
                eei.Name = item.Name;
                eei.Value = item.Value;
                ll.Add(eei);
            }
            ei.Arguments = ll;
            ei.InstructionName = ActionEventTemplate.InstructionName;
            ei.EventInstructionTemplateName = ActionEventTemplate.EventInstructionTemplateName;
            pathevent.EventInstructions.Add(ei);
            return pathevent;
        }
    }
}
