// Stand-in for the host's RAPID instructions in the station (DRAVEVIO.Robotics.RobotStudio.Stations):
// path procedures holding action instructions with their arguments, as plain objects.
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    /// <summary>The kind of RAPID data an instruction argument points at.</summary>
    public enum RsPointType
    {
        WorkObject,
        ZoneData,
        PayLoad
    }

    public enum TrigValidity
    {
    }

    public class RsInstruction : ProjectObject
    {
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
        private readonly List<RsInstructionArgument> _arguments = new List<RsInstructionArgument>();

        public string InstructionTemplateName { get; private set; }
        public IList<RsInstructionArgument> InstructionArguments { get { return _arguments; } }
        public TrigValidity? TrigValidity { get; set; }

        public RsActionInstruction(string templateName) : base(templateName)
        {
            InstructionTemplateName = templateName;
        }
    }

    public class RsPathProcedure : ProjectObject
    {
        private readonly List<RsInstruction> _instructions = new List<RsInstruction>();

        public IList<RsInstruction> Instructions { get { return _instructions; } }

        public RsPathProcedure(string name) : base(name) { }
    }
}
