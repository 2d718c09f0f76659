/*
 * Order 40: records each tooldata definition both in the shared dictionary and in the folder's
 * ToolDatas list.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Process.Reload.ParsingSteps.Common

{
    public class GetToolDataDefinitionStep : IParsingStep
    {
        public double Order => 40;

        public void Execute(MppRapidFilesFolder mppRapidFilesFolder, string rapid, Dictionary<string, string> dataBag)
        {
            if ((rapid.IndexOf("PERS tooldata", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                // This runs only when "PERS tooldata" occurs, but it then collects every "tooldata
                // " occurrence that is ended by ";" on its line.
                MatchCollection matches = Regex.Matches(rapid, "(?<=tooldata ).*?(?=;)", RegexOptions.IgnoreCase);

                for (int i = 0; i < matches.Count; i++)
                {
                    var t = new MppToolData();

                    Match name = Regex.Match(matches[i].ToString(), @"(\[[^\]].*\])");
                    // The name stops before the colon and any spaces ahead of it.
                    Match value = Regex.Match(matches[i].ToString(), @"^.*?(?=\s*:)");

                    if (name != null && value != null)
                    {
                        t.Name = value.ToString();
                        t.Value = name.ToString();

                        // A name already in the dictionary, from an earlier definition or an
                        // earlier step, is skipped. ToolDatas therefore holds one entry per new
                        // name, and the first definition wins.
                        if (!dataBag.ContainsKey(t.Name))
                        {
                            dataBag.Add(t.Name, t.Value);
                            mppRapidFilesFolder.ToolDatas.Add(t);
                        }
                    }
                }
            }
        }
    }
}
