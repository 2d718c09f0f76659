// Stand-in for the host's RAPID instruction descriptions in a task (DRAVEVIO.Robotics.RobotStudio.Stations):
// each instruction's parameters in groups (the members of a group exclude each other) and its templates
// (argument defaults), and the task's path procedures.
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    /// <summary>How a RAPID parameter is passed.</summary>
    public enum ParameterAccessMode
    {
    }

    public class RsInstructionParameter
    {
        public string Name { get; private set; }
        public string DataType { get; private set; }
        public bool Optional { get; set; }
        public RsPointType PointType { get; set; }
        public ParameterAccessMode AccessMode { get; set; }

        public RsInstructionParameter(string name, string dataType)
        {
            Name = name;
            DataType = dataType;
            PointType = RsPointType.Undefined;
        }
    }

    public class RsInstructionParameterGroup
    {
        private readonly List<RsInstructionParameter> _parameters = new List<RsInstructionParameter>();

        public IList<RsInstructionParameter> InstructionParameters { get { return _parameters; } }

        public RsInstructionParameterGroup(params RsInstructionParameter[] parameters)
        {
            _parameters.AddRange(parameters);
        }
    }

    /// <summary>A named set of argument defaults for new instructions, e.g. "Default".</summary>
    public class RsInstructionTemplate
    {
        private readonly List<RsInstructionArgument> _arguments = new List<RsInstructionArgument>();

        public string Name { get; private set; }
        public IList<RsInstructionArgument> InstructionArguments { get { return _arguments; } }

        public RsInstructionTemplate(string name, params RsInstructionArgument[] arguments)
        {
            Name = name;
            _arguments.AddRange(arguments);
        }
    }

    public class RsInstructionDescription
    {
        private readonly List<RsInstructionParameterGroup> _groups = new List<RsInstructionParameterGroup>();
        private readonly List<RsInstructionTemplate> _templates = new List<RsInstructionTemplate>();

        public string Name { get; private set; }
        public IList<RsInstructionParameterGroup> InstructionParameterGroups { get { return _groups; } }
        public IList<RsInstructionTemplate> InstructionTemplates { get { return _templates; } }

        public RsInstructionDescription(string name) { Name = name; }
    }

    public class RsInstructionDescriptionCollection : List<RsInstructionDescription>
    {
        /// <summary>The description of that instruction name; throws when the task has none.</summary>
        public RsInstructionDescription this[string name]
        {
            get
            {
                RsInstructionDescription description = Find(d => d.Name == name);
                if (description == null)
                {
                    throw new KeyNotFoundException(name);
                }
                return description;
            }
        }
    }

    public class RsInstructionArgumentCollection : List<RsInstructionArgument>
    {
        public bool TryGetInstructionArgument(string name, ref RsInstructionArgument argument)
        {
            RsInstructionArgument found = Find(a => a.Name == name);
            if (found != null)
            {
                argument = found;
            }
            return found != null;
        }
    }

    public partial class RsTask
    {
        private readonly RsInstructionDescriptionCollection _descriptions = new RsInstructionDescriptionCollection();
        private readonly List<RsPathProcedure> _paths = new List<RsPathProcedure>();

        public RsInstructionDescriptionCollection InstructionDescriptions { get { return _descriptions; } }

        public IList<RsPathProcedure> PathProcedures { get { return _paths; } }

        public RsPathProcedure ActivePathProcedure { get; set; }

    }
}
