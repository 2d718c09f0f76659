/*
 * Order 30: stores each zonedata definition in the shared dictionary, mapping name to bracketed
 * value, for the zone arguments of move and trigger instructions.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Process.Reload.ParsingSteps.Common
{
    public class GetZoneDataDefinitionStep : IParsingStep
    {
        public double Order => 30;

        public void Execute(MppRapidFilesFolder mppRapidFilesFolder, string rapid, Dictionary<string, string> dataBag)
        {
            if ((rapid.IndexOf("zonedata ", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                MatchCollection matches = Regex.Matches(rapid, "(?<=zonedata ).*?(?=;)", RegexOptions.IgnoreCase);

                for (int i = 0; i < matches.Count; i++)
                {
                    var z = new MppZoneData();

                    Match name = Regex.Match(matches[i].ToString(), @"(\[[^\]].*\])");
                    // For "z10:=[FALSE,10,15,15,1.5,15,1.5]" the name is "z10" and the value is
                    // the bracketed part. Both are trimmed, unlike target names, and only the
                    // first definition of a name is kept.
                    Match value = Regex.Match(matches[i].ToString(), "^.*?(?=:)");

                    if (value != null && name != null)
                    {
                        z.Name = value.ToString().Trim();
                        z.Value = name.ToString().Trim();

                        if (!dataBag.ContainsKey(z.Name))
                            dataBag.Add(z.Name, z.Value);
                    }
                }
            }
        }
    }
}
