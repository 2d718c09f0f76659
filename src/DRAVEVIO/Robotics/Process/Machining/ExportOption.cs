/*
 * Holds export settings as untyped properties: process info, rule libraries, main module and
 * procedure names, line-splitting and size limits, and optActUnit.
 */
namespace DRAVEVIO.Robotics.Process.Machining
{
    public class ExportOption
    {
        public object processInfo { get; set; }
        public object commonRuleLib { get; set; }
        public object ruleLib { get; set; }
        public object mainModName { get; set; }
        public object mainProcName { get; set; }
        
        public object isTargetValues {get; set;}
        public object isSplitByMaxLine {get; set;}
        public object maxLine {get; set;}
        public object maxSize { get; set; }
        public object optActUnit { get; set; }
    }
}
