namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Which parts of a rule were found on a line when it was checked.
    /// </summary>
    public enum RuleStatus
    {
        /// <summary>Neither the keyword nor any attribute.</summary>
        None,
        /// <summary>Only the rule's keyword.</summary>
        KeyWords,
        /// <summary>Only attributes, e.g. bare coordinates.</summary>
        Attribute,
        /// <summary>The keyword and at least one attribute.</summary>
        KeyWordsAndAttributes,
    }
}
