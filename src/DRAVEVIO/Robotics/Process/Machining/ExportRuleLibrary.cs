using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The rules that turn a robot path into RAPID modules, read from an XML rule file by
    /// ExportRuleLibraryBuilder. Rules are searched in file order and the first match wins.
    /// </summary>
    public class ExportRuleLibrary
    {
        #region Membership Variables and Associated Methods.

        public string _name;
        public double _version;
        public List<ExportRule> _rules = new List<ExportRule>();

        #endregion

        #region Member Methods.

        /// <summary>
        /// Returns the first rule of the given behavior, or null when the library has none, in
        /// which case nothing is written for it.
        /// </summary>
        public ExportRule SearchRules(e_CNCBehavior behavior)
        {
            string behaviorName = behavior.ToString();
            foreach (ExportRule rule in _rules)
            {
                if (rule._behavior == behaviorName)
                {
                    return rule;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first rule written for the user defined element of that name, or null.
        /// </summary>
        public ExportRule SearchUDERules(string UDEbehavior)
        {
            string behaviorName = e_CNCBehavior.UDE.ToString();
            foreach (ExportRule rule in _rules)
            {
                if (rule._behavior == behaviorName && rule._UDEbehavior == UDEbehavior)
                {
                    return rule;
                }
            }
            return null;
        }

        /// <summary>
        /// The number of lines the rule of that behavior writes, 0 when there is no such rule.
        /// </summary>
        public int GetInstructionNum(e_CNCBehavior behavior)
        {
            ExportRule rule = SearchRules(behavior);
            if (rule == null)
            {
                return 0;
            }
            return rule._instructions.Count;
        }

        /// <summary>
        /// True when the library defines targets by name, so the export writes them into a target
        /// module of their own, from which they can be read back (reloaded) after the program was
        /// changed. A library that writes target values into the moves has no such rule.
        /// </summary>
        public bool GetReloadFlag()
        {
            return SearchRules(e_CNCBehavior.TARGETDEF) != null || SearchRules(e_CNCBehavior.ABSJTARGETDEF) != null;
        }

        #endregion
    }
}
