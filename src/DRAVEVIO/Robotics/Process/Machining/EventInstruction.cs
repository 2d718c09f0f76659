/*
 * Holds one instruction of a path event for protobuf serialization. It is either an action
 * instruction with template name, instruction name, trigger validity and arguments, or typed RAPID
 * text in RAPIDString with no arguments. A constructed instance gets a fresh Guid, and Arguments
 * never returns null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Process.App;
using System.Runtime.CompilerServices;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// SkipConstructor means protobuf deserialization does not run the constructor, so a
    /// deserialized instance has only the ID stored in the data. The lazy Arguments getter supplies
    /// an empty list when none was stored.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public sealed class EventInstruction
    {
        [ProtoMember(1)]
        public string EventInstructionTemplateName { get; set; }
        [ProtoMember(2)]
        public string InstructionName { get; set; }
        [ProtoMember(3)]
        public Guid ID { get; set; }
        [ProtoMember(4)]
        public TrigValidity? TrigValidity { get; set; }
        [ProtoMember(5)]
        public List<EventInstructionArgument> Arguments
        {
            get
            {
                // A null list, as set for typed-RAPID instructions, is replaced on the next read
                // by a new empty list that is kept.
                if (this.arguments == null)
                {
                    this.arguments = new List<EventInstructionArgument>();
                }
                return this.arguments;
            }
            set
            {
                this.arguments = value;
            }
        }
        [ProtoMember(6)]
        public string RAPIDString
        {
            get; set;
        }

        public EventInstruction()
        {
            this.arguments = new List<EventInstructionArgument>();
            Guid id = this.ID;
            if (this.ID == Guid.Empty)
            {
                this.ID = Guid.NewGuid();
            }
        }
        private List<EventInstructionArgument> arguments;
    }
}
