/*
 * Order 300, between MoveL and TriggC: reads each PROC Path body and takes its three header
 * numbers. Every TriggL line with eight tokens becomes an MppTriggL holding target, speed,
 * trigger, zone, tool and work object. Target, speed, zone, tool and work object are looked up in
 * the dictionary filled by the definition steps (Order 10 to 50). All instructions are collected
 * first, then attached to the path procedures with matching ids.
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
    /// Collects TriggL lines from procedures whose header begins "PROC Path", and appends them to
    /// path procedures that have the same ProgramId and OperationId.
    /// </summary>
    public class TriggLParsingStep : IParsingStep
    {
        public double Order => 300;

        public void Execute(MppRapidFilesFolder mppRapidFilesFolder, string rapid, Dictionary<string, string> dataBag)
        {
            List<MppTriggL> triggLInstructions = new List<MppTriggL>();

            #region TriggL
            // Both markers are searched ignoring case, as is the PROC Path match below.
            if ((rapid.IndexOf("PROC Path", StringComparison.OrdinalIgnoreCase) >= 0)
           && (rapid.IndexOf("ENDPROC", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                List<string> routineNumeration = new List<string>();

                foreach (Match pathData in Regex.Matches(rapid, "(?s)(?<=PROC Path).*?(?=ENDPROC)", RegexOptions.IgnoreCase))
                {
                    // The header is the first-line text before "(", so "_4_2_1(" gives ProgramId
                    // 4, OperationId 2 and RoutineId 1.
                    MatchCollection data = Regex.Matches(Regex.Match(pathData.ToString(), "^.*?(?=\\()").ToString(), "[0-9]+");

                    routineNumeration.Clear();

                    if (data != null)
                    {
                        foreach (var item in data)
                        {
                            routineNumeration.Add(item.ToString());
                        }

                    }

                    // routineNumeration is cleared before each procedure, so only the numbers
                    // of the current header are used.
                    if (data.Count == 3)
                    {
                        var lines = pathData.ToString().Split('\n').ToList();

                        // i counts lines from the start of the body, with the header line as 0. It
                        // is stored as InstructionId so that Parse can sort instructions by source
                        // position.
                        for (int i = 0; i < lines.Count; i++)
                        {
                            var instruction = new MppTriggL();

                            if (lines[i].Contains("TriggL"))
                            {
                                // With "TriggL p10T1, v100, trig1, z10, tool1\WObj:=wobj1;" the
                                // tokens are TriggL, p10T1, v100, trig1, z10, tool1, WObj and
                                // wobj1, eight in all.
                                MatchCollection parameters = Regex.Matches(lines[i].ToString(), "[a-zA-Z0-9_.]+");

                                // Other shapes, such as an Offs(...) target or extra optional
                                // arguments, change the count, and the line is then skipped.
                                if (parameters.Count == 8)
                                {
                                    List<string> parameterList = new List<string>();

                                    foreach (var item in parameters)
                                    {
                                        parameterList.Add(item.ToString());
                                    }

                                    // A header number beyond the int range makes int.Parse throw
                                    // OverflowException.
                                    instruction.ProgramId = int.Parse(routineNumeration[0]);
                                    instruction.OperationId = int.Parse(routineNumeration[1]);
                                    instruction.RoutineId = int.Parse(routineNumeration[2]);
                                    instruction.InstructionId = i;

                                    // The instruction name drops everything from the last "T1", so
                                    // "p10T1" becomes "p10".
                                    instruction.Name = parameterList[1];
                                    if(instruction.Name.Contains("T1"))
                                        instruction.Name = instruction.Name.Remove(instruction.Name.LastIndexOf("T1"));

                                    instruction.Target.Name = parameterList[1];
                                    // Names absent from the dictionary leave Value null.
                                    instruction.Target.Value = dataBag.ContainsKey(parameterList[1]) ? dataBag[parameterList[1]] : null;

                                    instruction.SpeedData.Name = parameterList[2];
                                    instruction.SpeedData.Value = dataBag.ContainsKey(parameterList[2]) ? dataBag[parameterList[2]] : null;

                                    // TriggData.Value is the token itself; it is not looked up in
                                    // the dictionary.
                                    instruction.TriggData.Name = parameterList[3];
                                    instruction.TriggData.Value = parameterList[3];

                                    instruction.ZoneData.Name = parameterList[4];
                                    instruction.ZoneData.Value = dataBag.ContainsKey(parameterList[4]) ? dataBag[parameterList[4]] : null;

                                    instruction.ToolData.Name = parameterList[5];
                                    instruction.ToolData.Value = dataBag.ContainsKey(parameterList[5]) ? dataBag[parameterList[5]] : null;

                                    // Index 6 is the "WObj" keyword, so index 7 holds the work
                                    // object name.
                                    instruction.WorkObject.Name = parameterList[7];
                                    instruction.WorkObject.Value = dataBag.ContainsKey(parameterList[7]) ? dataBag[parameterList[7]] : null;

                                    triggLInstructions.Add(instruction);

                                    parameterList.Clear();
                                }
                            }
                        }
                        routineNumeration.Clear();
                    }
                }
            }
            #endregion

            // An instruction is added to every procedure with the same ProgramId and OperationId,
            // even when RoutineId differs.
            foreach (var triggLData in mppRapidFilesFolder.PathProcedures)
            {
                // The same MppTriggL object goes into each matching procedure, and instructions
                // with no matching procedure are discarded.
                foreach (var triggL in triggLInstructions)
                {
                    if (triggLData.ProgramId == triggL.ProgramId && triggLData.OperationId == triggL.OperationId)
                    {
                        triggLData.Instructions.Add(triggL);
                    }
                }
            }
        }
    }
}
