/*
 * Order 50, the last definition step: records each wobjdata definition in the shared dictionary
 * and in the folder's WorkObjects list.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Process.Reload.ParsingSteps.Common
{
    public class GetWorkObjectDefinitionStep : IParsingStep
    {
        public double Order => 50;

        public void Execute(MppRapidFilesFolder mppRapidFilesFolder, string rapid, Dictionary<string, string> dataBag)
        {
            // This runs only when "PERS wobjdata" occurs. After that, every "wobjdata " occurrence
            // ended by ";" on the same line is read.
            if ((rapid.IndexOf("PERS wobjdata", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                MatchCollection matches = Regex.Matches(rapid, "(?<=wobjdata ).*?(?=;)", RegexOptions.IgnoreCase);

                for (int i = 0; i < matches.Count; i++)
                {
                    var w = new MppWorkObject();

                    // Takes the span from the first "[" to the last "]", so "wobj1
                    // :=[FALSE,TRUE,[[0,0,0],[1,0,0,0]]]" gives name "wobj1" and the whole outer
                    // bracket.
                    Match name = Regex.Match(matches[i].ToString(), @"(\[[^\]].*\])");
                    // The name stops before the colon and any spaces in front of it, and it is
                    // not otherwise trimmed.
                    Match value = Regex.Match(matches[i].ToString(), @"^.*?(?=\s*:)");

                    if (name != null && value != null)
                    {
                        w.Name = value.ToString();
                        w.Value = name.ToString();

                        // Only the first definition of a name reaches WorkObjects; later
                        // duplicates, and names already stored by another step, are ignored.
                        if (!dataBag.ContainsKey(w.Name))
                        {
                            dataBag.Add(w.Name, w.Value);
                            mppRapidFilesFolder.WorkObjects.Add(w);
                        }
                    }
                }
            }
        }
    }
}
