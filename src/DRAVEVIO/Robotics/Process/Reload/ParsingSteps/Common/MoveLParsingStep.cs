/*
 * Order 100, after all definition steps: reads each PROC Path body and takes the three numbers in
 * its header. Every MoveL line with the expected shape becomes an MppMoveL whose arguments are
 * resolved through the shared dictionary. Instructions are gathered for all procedures first, then
 * added to the matching entries of PathProcedures, where Parse later sorts them by InstructionId.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Process.Reload.ParsingSteps.Common
{
    /// <summary>
    /// Collects MoveL lines from procedures whose header begins "PROC Path", and appends them to
    /// path procedures that have the same ProgramId and OperationId.
    /// </summary>
    public class MoveLParsingStep : IParsingStep
    {
        public double Order => 100;

        public void Execute(MppRapidFilesFolder mppRapidFilesFolder, string rapid, Dictionary<string, string> dataBag)
        {
            List<MppMoveL> moveLInstructions = new List<MppMoveL>();

            #region MoveL
            if ((rapid.IndexOf("PROC Path", StringComparison.OrdinalIgnoreCase) >= 0)
                && (rapid.IndexOf("ENDPROC", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                List<string> routineNumeration = new List<string>();

                // Each match runs from just after "PROC Path" to the next ENDPROC, and (?s) lets
                // it span lines.
                foreach (Match pathData in Regex.Matches(rapid, "(?s)(?<=PROC Path).*?(?=ENDPROC)", RegexOptions.IgnoreCase))
                {
                    // The header is the text before the first "(" on the first line, so for
                    // "_1_2_3()" the numbers 1, 2 and 3 become ProgramId, OperationId and
                    // RoutineId. A header with no "(" on that line yields no numbers.
                    MatchCollection data = Regex.Matches(Regex.Match(pathData.ToString(), "^.*?(?=\\()").ToString(), "[0-9]+");

                    routineNumeration.Clear();

                    if (data != null)
                    {
                        foreach (var item in data)
                        {
                            routineNumeration.Add(item.ToString());
                        }

                    }

                    // Procedures without exactly three header numbers are skipped, and their
                    // numbers are cleared before the next procedure is read.
                    if (data.Count == 3)
                    {
                        // The index i within the body becomes InstructionId; index 0 is the rest
                        // of the header line.
                        var lines = pathData.ToString().Split('\n').ToList();

                        for (int i = 0; i < lines.Count; i++)
                        {
                            var instruction = new MppMoveL();

                            if (lines[i].Contains("MoveL"))
                            {
                                // Tokens are runs of letters, digits, "_" and ".". "MoveL p10T1,
                                // v100, z10, tool1\WObj:=wobj1;" gives 7 tokens, and "WObj" at
                                // index 5 is skipped.
                                MatchCollection parameters = Regex.Matches(lines[i].ToString(), "[a-zA-Z0-9_.]+");

                                // Any other count skips the line silently. For example, "MoveL
                                // Offs(p10,0,0,10), v100, z10, tool1\WObj:=wobj1;" gives 11
                                // tokens.
                                if (parameters.Count == 7)
                                {
                                    List<string> parameterList = new List<string>();

                                    foreach (var item in parameters)
                                    {
                                        parameterList.Add(item.ToString());
                                    }

                                    // int.Parse throws OverflowException when a header number is
                                    // beyond the int range.
                                    instruction.ProgramId = int.Parse(routineNumeration[0]);
                                    instruction.OperationId = int.Parse(routineNumeration[1]);
                                    instruction.RoutineId = int.Parse(routineNumeration[2]);
                                    instruction.InstructionId = i;

                                    instruction.Name = parameterList[1];
                                    // The name is cut at the last "T1", so "p10T1" becomes "p10",
                                    // while Target keeps the full token for lookup.
                                    if(instruction.Name.Contains("T1"))
                                        instruction.Name = instruction.Name.Remove(instruction.Name.LastIndexOf("T1"));

                                    instruction.Target.Name = parameterList[1];
                                    // A name with no stored definition leaves Value null instead
                                    // of failing.
                                    instruction.Target.Value = dataBag.ContainsKey(parameterList[1]) ? dataBag[parameterList[1]] : null;

                                    instruction.SpeedData.Name = parameterList[2];
                                    instruction.SpeedData.Value = dataBag.ContainsKey(parameterList[2]) ? dataBag[parameterList[2]] : null;

                                    instruction.ZoneData.Name = parameterList[3];
                                    instruction.ZoneData.Value = dataBag.ContainsKey(parameterList[3]) ? dataBag[parameterList[3]] : null;

                                    instruction.ToolData.Name = parameterList[4];
                                    instruction.ToolData.Value = dataBag.ContainsKey(parameterList[4]) ? dataBag[parameterList[4]] : null;

                                    instruction.WorkObject.Name = parameterList[6];
                                    instruction.WorkObject.Value = dataBag.ContainsKey(parameterList[6]) ? dataBag[parameterList[6]] : null;

                                    moveLInstructions.Add(instruction);

                                    parameterList.Clear();
                                }
                            }
                        }
                        routineNumeration.Clear();
                    }
                }
            }
            #endregion

            // Instructions are attached by ProgramId and OperationId, to each procedure that matches.
            foreach (var moveLData in mppRapidFilesFolder.PathProcedures)
            {
                // The same instance is added to every matching procedure, and instructions with no
                // matching procedure are dropped.
                foreach (var moveL in moveLInstructions)
                {
                    if (moveLData.ProgramId == moveL.ProgramId && moveLData.OperationId == moveL.OperationId)
                    {
                        moveLData.Instructions.Add(moveL);
                    }
                }
            }
        }
    }
}
