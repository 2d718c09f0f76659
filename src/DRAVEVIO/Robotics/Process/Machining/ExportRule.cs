using System.Collections.Generic;
using DRAVEVIO.Robotics.Process.Routine;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The RAPID lines written for one part of a module or one kind of move. A rule for a user
    /// defined element has the behavior UDE, names the element in _UDEbehavior and keeps its lines
    /// in _UDEinstructions; every other rule keeps them in _instructions.
    /// </summary>
    public class ExportRule
    {
        #region Membership Variables and Associated Methods.

        public string _name = string.Empty;

        /// <summary>
        /// The name of an e_CNCBehavior member, such as FILEHEAD or LINEAR.
        /// </summary>
        public string _behavior = string.Empty;

        public string _UDEbehavior = string.Empty;

        public List<ExportInstruction> _instructions = new List<ExportInstruction>();

        public List<ExportInstruction> _UDEinstructions = new List<ExportInstruction>();

        #endregion
    }
}
