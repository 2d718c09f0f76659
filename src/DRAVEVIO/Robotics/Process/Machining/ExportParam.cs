/*
 * Carries module export parameters: per-module line and size limits (both 2000 by default), a
 * split-by-line flag, program names, main names and axis names.
 */
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class ExportParam
    {
        
        public int MaxLineInMod { get; set; } = 2000;
        public int MaxSizeInMod { get; set; } = 2000;
        public string[] ProgNames { get; set; }
        public string MainProcName { get; set; }
        public string MainModName { get; set; }
        public string SelectedProg { get; set; }
        public bool IsSplitByMaxLine { get; set; }
        public List<string> AxisNames { get; set; }
    }
}
