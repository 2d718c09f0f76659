/*
 * Order 400, after MoveL (100) and TriggL (300): reads each PROC Path body and takes its three
 * header numbers. Every TriggC line with nine tokens becomes an MppTriggC holding start and end
 * targets, speed, trigger, zone, tool and work object. Dictionary values come from the definition
 * steps, so this step relies on running after them. Instructions are gathered for all procedures
 * first, then attached to path procedures by ProgramId and OperationId.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using static DRAVEVIO.Robotics.Process.Reload.ParsingSteps.Utils;

namespace DRAVEVIO.Robotics.Process.Reload.ParsingSteps.Trigger
{
    /// <summary>
    /// Collects TriggC lines from procedures whose header begins "PROC Path", and appends them to
    /// path procedures that have the same ProgramId and OperationId.
    /// </summary>
    public class TriggCParsingStep : IParsingStep
    {
        public double Order => 400;

        public void Execute(MppRapidFilesFolder mppRapidFilesFolder, string rapid, Dictionary<string, string> dataBag)
        {
            List<MppTriggC> triggCInstructions = new List<MppTriggC>();

            #region TriggC
            if ((rapid.IndexOf("PROC Path", StringComparison.OrdinalIgnoreCase) >= 0)
           && (rapid.IndexOf("ENDPROC", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                List<string> routineNumeration = new List<string>();

                // (?s) lets each match span lines, from after "PROC Path" up to the first ENDPROC
                // that follows.
                foreach (Match pathData in Regex.Matches(rapid, "(?s)(?<=PROC Path).*?(?=ENDPROC)", RegexOptions.IgnoreCase))
                {
                    // Numbers come only from the first line, before "(". For "PROC Path10_20_3()"
                    // they give ProgramId 10, OperationId 20 and RoutineId 3.
                    MatchCollection data = Regex.Matches(Regex.Match(pathData.ToString(), "^.*?(?=\\()").ToString(), "[0-9]+");

                    routineNumeration.Clear();

                    if (data != null)
                    {
                        foreach (var item in data)
                        {
                            routineNumeration.Add(item.ToString());
                        }

                    }

                    // When the count is not 3, the procedure is skipped and the collected
                    // numbers are cleared before the next procedure.
                    if (data.Count == 3)
                    {
                        // Splitting on '\n' leaves a trailing '\r' on Windows line ends, which the
                        // token regex ignores. i, the line index within the body, becomes
                        // InstructionId.
                        var lines = pathData.ToString().Split('\n').ToList();

                        for (int i = 0; i < lines.Count; i++)
                        {
                            var instruction = new MppTriggC();

                            if (lines[i].Contains("TriggC"))
                            {
                                // "TriggC p10T1, p20T1, v100, trig1, z10, tool1\WObj:=wobj1;"
                                // yields nine tokens: command, two targets, speed, trigger, zone,
                                // tool, "WObj" and work object.
                                MatchCollection parameters = Regex.Matches(lines[i].ToString(), "[a-zA-Z0-9_.]+");

                                // Lines with another token count, such as those with optional
                                // arguments or expressions, are skipped without error.
                                if (parameters.Count == 9)
                                {
                                    List<string> parameterList = new List<string>();

                                    foreach (var item in parameters)
                                    {
                                        parameterList.Add(item.ToString());
                                    }

                                    // routineNumeration holds exactly three entries here, because
                                    // this block runs only when the header gave three numbers.
                                    instruction.ProgramId = int.Parse(routineNumeration[0]);
                                    instruction.OperationId = int.Parse(routineNumeration[1]);
                                    instruction.RoutineId = int.Parse(routineNumeration[2]);
                                    instruction.InstructionId = i;

                                    instruction.Name = parameterList[1];
                                    // Everything from the last "T1" on is removed, so "p10T1"
                                    // names the instruction "p10".
                                    if(instruction.Name.Contains("T1"))
                                        instruction.Name = instruction.Name.Remove(instruction.Name.LastIndexOf("T1"));

                                    // Both targets keep their full token, which is the key the
                                    // target step stored.
                                    instruction.FirstTarget.Name = parameterList[1];
                                    instruction.FirstTarget.Value = dataBag.ContainsKey(parameterList[1]) ? dataBag[parameterList[1]] : null;

                                    instruction.LastTarget.Name = parameterList[2];
                                    instruction.LastTarget.Value = dataBag.ContainsKey(parameterList[2]) ? dataBag[parameterList[2]] : null;

                                    instruction.SpeedData.Name = parameterList[3];
                                    instruction.SpeedData.Value = dataBag.ContainsKey(parameterList[3]) ? dataBag[parameterList[3]] : null;

                                    // The trigger data is not looked up; its Value is set to the
                                    // same token as its Name.
                                    instruction.TriggData.Name = parameterList[4];
                                    instruction.TriggData.Value = parameterList[4];

                                    instruction.ZoneData.Name = parameterList[5];
                                    instruction.ZoneData.Value = dataBag.ContainsKey(parameterList[5]) ? dataBag[parameterList[5]] : null;

                                    instruction.ToolData.Name = parameterList[6];
                                    instruction.ToolData.Value = dataBag.ContainsKey(parameterList[6]) ? dataBag[parameterList[6]] : null;

                                    // Index 7 is the "WObj" keyword, so the work object sits at
                                    // index 8.
                                    instruction.WorkObject.Name = parameterList[8];
                                    instruction.WorkObject.Value = dataBag.ContainsKey(parameterList[8]) ? dataBag[parameterList[8]] : null;

                                    triggCInstructions.Add(instruction);

                                    parameterList.Clear();
                                }
                            }
                        }
                        routineNumeration.Clear();
                    }
                }
            }
            #endregion

            // Matching uses ProgramId and OperationId, so procedures that share both all receive the
            // same instructions.
            foreach (var triggCData in mppRapidFilesFolder.PathProcedures)
            {
                // Each instruction object is shared by every matching procedure, and an
                // instruction with no matching procedure is not kept.
                foreach (var triggC in triggCInstructions)
                {
                    if (triggCData.ProgramId == triggC.ProgramId && triggCData.OperationId == triggC.OperationId)
                    {
                        triggCData.Instructions.Add(triggC);
                    }
                }
            }

        }
    }
}
