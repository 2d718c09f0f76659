using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Routine
{
    /// <summary>
    /// One line of RAPID text in an export rule. The text holds placeholders such as %Speed or
    /// %Target1_name; the export fills each one listed in _paras from the move, target or module
    /// being written, and each one listed in _udeparas from a user defined attribute. Placeholders
    /// that are listed in neither are left for the export to handle or remove.
    /// </summary>
    public class ExportInstruction
    {
        #region Membership Variables and Associated Methods.

        public string _Instruction = string.Empty;

        public List<ExportPara> _paras = new List<ExportPara>();

        public List<ExportPara> _udeparas = new List<ExportPara>();

        #endregion
    }

    /// <summary>
    /// A placeholder of an instruction line.
    /// </summary>
    public class ExportPara
    {
        #region Membership Variables and Associated Methods.

        /// <summary>
        /// The placeholder as written in the line, with its leading %.
        /// </summary>
        public string _paraStr = string.Empty;

        /// <summary>
        /// For a user defined placeholder, the attribute whose value replaces it; "value" stands
        /// for the value of the user defined element itself.
        /// </summary>
        public string _behavior = string.Empty;

        #endregion
    }
}
