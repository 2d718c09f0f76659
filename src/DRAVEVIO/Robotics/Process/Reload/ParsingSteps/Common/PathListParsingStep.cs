/*
 * Scans the rapid text for PROC Path…ENDPROC blocks. For each block, it reads three digit groups
 * from the procedure name and adds a MppPathProcedure holding them as ProgramId, OperationId and
 * RoutineId to the folder's PathProcedures.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Process.Reload.ParsingSteps.Common
{
    public class PathListParsingStep : IParsingStep
    {
        public double Order { get { return 70; } }
        public void Execute(MppRapidFilesFolder mppRapidFilesFolder, string rapid, Dictionary<string,string> dataBag)
        {
            /////////////////////////////////////////////////////////////////
            // Process Path lists starting with PROC Path
            /////////////////////////////////////////////////////////////////
            if ((rapid.IndexOf("PROC Path", System.StringComparison.OrdinalIgnoreCase) >= 0) &&
                (rapid.IndexOf("ENDPROC", System.StringComparison.OrdinalIgnoreCase) >= 0))
            {
                // Holds one name's three digit groups and is cleared after each use.
                List<string> ids = new List<string>();
                // (?s) lets the dot cross newlines, and the lazy match stops at the nearest
                // ENDPROC. Because of the lookbehind, each match starts right after "PROC Path",
                // e.g. "12_3_45()…".
                foreach (Match match in Regex.Matches(rapid, "(?s)(?<=PROC Path).*?(?=ENDPROC)", RegexOptions.IgnoreCase))
                {
                    MppPathProcedure mppPathProcedure = new MppPathProcedure();
                    var procname = Regex.Match(match.ToString(), @"^.*?(?=\()");
                    if (procname != null)
                    {
                        // Without a '(' on the name's line, procname is an empty failed match, so
                        // no digits are found and the block is skipped.
                        MatchCollection digits = Regex.Matches(procname.ToString(), @"[0-9]+");
                        // For example, "12_3_45" yields 12, 3 and 45. Names with two or four
                        // groups are skipped.
                        if (digits.Count == 3)
                        {
                            foreach (Match digitMatch in digits)
                            {
                                ids.Add(digitMatch.ToString());
                            }
                            // Restores the "Path" prefix that the lookbehind dropped, e.g.
                            // "Path12_3_45".
                            mppPathProcedure.Name = "Path" + procname.ToString();
                            // A digit run too large for int makes int.Parse throw
                            // OverflowException.
                            mppPathProcedure.ProgramId = int.Parse(ids[0]);
                            mppPathProcedure.OperationId = int.Parse(ids[1]);
                            mppPathProcedure.RoutineId = int.Parse(ids[2]);
                            ids.Clear();
                            mppRapidFilesFolder.PathProcedures.Add(mppPathProcedure);
                        }
                    }
                }
            }
        }
    }
}
