/*
 * Describes one named event on a path as an ordered list of instructions, plus a description,
 * source kind, raw instruction text and system flag, serialized with protobuf and JSON. A
 * constructed instance gets a fresh Guid and an empty instruction list, and EventInstructions
 * never returns null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// With SkipConstructor, deserialized events skip both the constructor and the initializer of
    /// DescriptionInPathEvent, so the description stays null when it is not stored; the getter
    /// still supplies an instruction list.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public sealed class PathEvent
    {
        [ProtoMember(1)]
        public Guid ID { get; set; }
        [ProtoMember(2)]
        public bool Visible { get; set; }
        /// <summary>
        /// JSON writes the source kind by its name instead of its number.
        /// </summary>
        [ProtoMember(3)]
        [JsonConverter(typeof(StringEnumConverter))]
        public EventWhence EventWhence { get; set; }
        [ProtoMember(4)]
        public List<EventInstruction> EventInstructions
        {
            get { return this.eventInstructions ?? (this.eventInstructions = new List<EventInstruction>()); }
            set { this.eventInstructions = value; }
        }
        [ProtoMember(5)]
        public string DescriptionInPathEvent = string.Empty;//描述
        [ProtoMember(6)]
        public string Name;//事件名称
        [ProtoMember(7)]
        public string InsContent { get; set; }//指令内容
        [ProtoMember(8)]
        public bool IsSys { get; set; }


        public PathEvent()
        {
            // ID is still Guid.Empty at this point, so every constructed event gets a new Guid.
            if (this.ID == Guid.Empty)
            {
                this.ID = Guid.NewGuid();
            }
            else
            {
                Guid id = this.ID;
            }
            this.eventInstructions = new List<EventInstruction>();
        }
        private List<EventInstruction> eventInstructions;
    }
}
