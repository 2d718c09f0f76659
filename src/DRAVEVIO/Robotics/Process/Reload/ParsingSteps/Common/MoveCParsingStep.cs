using DRAVEVIO.Robotics.Process.Reload.Instructions.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Process.Reload.ParsingSteps.Common
{
    /// <summary>
    /// Collects MoveC lines from procedures whose header begins "PROC Path", and appends them to
    /// path procedures that have the same ProgramId and OperationId.
    /// </summary>
    public class MoveCParsingStep : IParsingStep
    {
        public double Order => 200;

        public void Execute(MppRapidFilesFolder mppRapidFilesFolder, string rapid, Dictionary<string, string> dataBag)
        {
            List<MppMoveC> moveCInstructions = new List<MppMoveC>();

            #region MoveC
            if ((rapid.IndexOf("PROC Path", StringComparison.OrdinalIgnoreCase) >= 0)
                && (rapid.IndexOf("ENDPROC", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                List<string> routineNumeration = new List<string>();

                foreach (Match pathData in Regex.Matches(rapid, "(?s)(?<=PROC Path).*?(?=ENDPROC)", RegexOptions.IgnoreCase))
                {
                    // Takes the digits in the header before "(" as program, operation and routine
                    // numbers. Exactly three are needed.
                    MatchCollection data = Regex.Matches(Regex.Match(pathData.ToString(), "^.*?(?=\\()").ToString(), "[0-9]+");

                    routineNumeration.Clear();

                    if (data != null)
                    {
                        foreach (var item in data)
                        {
                            routineNumeration.Add(item.ToString());
                        }

                    }

                    // Headers without three numbers are skipped; routineNumeration is cleared for
                    // each header.
                    if (data.Count == 3)
                    {
                        var lines = pathData.ToString().Split('\n').ToList();

                        for (int i = 0; i < lines.Count; i++)
                        {
                            var instruction = new MppMoveC();

                            if (lines[i].Contains("MoveC"))
                            {
                                MatchCollection parameters = Regex.Matches(lines[i].ToString(), "[a-zA-Z0-9_.]+");

                                // Exactly 8 tokens are expected: the keyword, two targets, speed,
                                // zone, tool, a skipped token, and the work object.
                                if (parameters.Count == 8)
                                {
                                    List<string> parameterList = new List<string>();

                                    foreach (var item in parameters)
                                    {
                                        parameterList.Add(item.ToString());
                                    }

                                    instruction.ProgramId = int.Parse(routineNumeration[0]);
                                    instruction.OperationId = int.Parse(routineNumeration[1]);
                                    instruction.RoutineId = int.Parse(routineNumeration[2]);
                                    instruction.InstructionId = i;

                                    instruction.Name = parameterList[1];
                                    // Strips from the last "T1" onward. For example, "p40T1"
                                    // becomes "p40".
                                    if(instruction.Name.Contains("T1"))
                                        instruction.Name = instruction.Name.Remove(instruction.Name.LastIndexOf("T1"));

                                    instruction.FirstTarget.Name = parameterList[1];
                                    instruction.FirstTarget.Value = dataBag.ContainsKey(parameterList[1]) ? dataBag[parameterList[1]] : null;

                                    instruction.LastTarget.Name = parameterList[2];
                                    instruction.LastTarget.Value = dataBag.ContainsKey(parameterList[2]) ? dataBag[parameterList[2]] : null;

                                    instruction.SpeedData.Name = parameterList[3];
                                    instruction.SpeedData.Value = dataBag.ContainsKey(parameterList[3]) ? dataBag[parameterList[3]] : null;

                                    instruction.ZoneData.Name = parameterList[4];
                                    instruction.ZoneData.Value = dataBag.ContainsKey(parameterList[4]) ? dataBag[parameterList[4]] : null;

                                    instruction.ToolData.Name = parameterList[5];
                                    instruction.ToolData.Value = dataBag.ContainsKey(parameterList[5]) ? dataBag[parameterList[5]] : null;

                                    instruction.WorkObject.Name = parameterList[7];
                                    instruction.WorkObject.Value = dataBag.ContainsKey(parameterList[7]) ? dataBag[parameterList[7]] : null;

                                    moveCInstructions.Add(instruction);

                                    parameterList.Clear();
                                }
                            }
                        }
                        routineNumeration.Clear();
                    }
                }
            }
            #endregion

            // Instructions are appended to every procedure whose ProgramId and OperationId match,
            // regardless of the RoutineId.
            foreach (var moveCData in mppRapidFilesFolder.PathProcedures)
            {
                foreach (var moveC in moveCInstructions)
                {
                    if (moveCData.ProgramId == moveC.ProgramId && moveCData.OperationId == moveC.OperationId)
                    {
                        moveCData.Instructions.Add(moveC);
                    }
                }
            }
        }
    }
}
