namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// What a G-code rule needs on a line before it is accepted (GcodeRuleLibraryToolkit.CheckValidation).
    /// </summary>
    public enum e_acceptType
    {
        /// <summary>The rule's own keyword, e.g. "G1".</summary>
        KeyWord,
        /// <summary>The keyword and at least one of the rule's attributes.</summary>
        KeyWordAndAtts,
        /// <summary>The keyword or at least one attribute, so bare coordinates continue a modal move.</summary>
        KeyWordOrAtts,
    }
}
