// Stand-in for the host's RAPID instructions in the station (DRAVEVIO.Robotics.RobotStudio.Stations):
// path procedures holding action instructions with their arguments, as plain objects; an action
// instruction can be made from a template of the task's instruction description.
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    /// <summary>The kind of RAPID data an instruction argument points at.</summary>
    public enum RsPointType
    {
        WorkObject,
        ZoneData,
        PayLoad,
        Undefined
    }

    public enum TrigValidity
    {
    }

    public class RsInstruction : ProjectObject
    {
        private readonly RsInstructionArgumentCollection _arguments = new RsInstructionArgumentCollection();

        public RsInstructionArgumentCollection InstructionArguments { get { return _arguments; } }

        public RsInstruction(string name) : base(name) { }
    }

    public class RsInstructionArgument
    {
        // Kept in fields of these names: the add-in copies them by reflection.
        private string _cachedDataType;
        private RsPointType? _cachedPointType;
        private bool? _conditional;

        public string Name { get; private set; }
        public string Value { get; set; }
        public bool Enabled { get; set; }

        public RsInstructionArgument(string name, string value)
        {
            Name = name;
            Value = value;
            Enabled = true;
        }
    }

    /// <summary>An instruction made from an instruction template, e.g. "SetDO".</summary>
    public class RsActionInstruction : RsInstruction
    {
        public string InstructionTemplateName { get; private set; }
        public TrigValidity? TrigValidity { get; set; }

        public RsActionInstruction(string templateName) : base(templateName)
        {
            InstructionTemplateName = templateName;
        }

        /// <summary>An instruction of the task's description of that name, with the arguments of one of its templates.</summary>
        public RsActionInstruction(RsTask task, string instructionName, string templateName) : this(templateName)
        {
            Name = instructionName;
            foreach (RsInstructionTemplate template in task.InstructionDescriptions[instructionName].InstructionTemplates)
            {
                if (template.Name == templateName)
                {
                    foreach (RsInstructionArgument argument in template.InstructionArguments)
                    {
                        InstructionArguments.Add(new RsInstructionArgument(argument.Name, argument.Value) { Enabled = argument.Enabled });
                    }
                }
            }
        }
    }

    public partial class RsPathProcedure : ProjectObject
    {
        private readonly List<RsInstruction> _instructions = new List<RsInstruction>();

        public IList<RsInstruction> Instructions { get { return _instructions; } }

        public RsPathProcedure(string name) : base(name) { }

        public string ModuleName { get; set; }
        public bool ShowName { get; set; }
        public bool Synchronize { get; set; }
        public bool Visible { get; set; }
    }
}
