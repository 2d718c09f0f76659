/*
 * Order 20: stores each speeddata definition in the shared dictionary, mapping its name to its
 * bracketed value, so later instruction steps can resolve speed names.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Process.Reload.ParsingSteps.Common

{
    public class GetSpeedDataDefinitionStep : IParsingStep
    {
        public double Order => 20;

        public void Execute(MppRapidFilesFolder mppRapidFilesFolder, string rapid, Dictionary<string, string> dataBag)
        {
            if ((rapid.IndexOf("speeddata ", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                MatchCollection matches = Regex.Matches(rapid, "(?<=speeddata ).*?(?=;)", RegexOptions.IgnoreCase);

                for (int i = 0; i < matches.Count; i++)
                {
                    var s = new MppSpeedData();

                    // For "v100:=[100,500,5000,1000]" the match called value gives "v100", the
                    // text before the first ":", and name gives the span from the first "[" to the
                    // last "]". Both are trimmed, and only the first definition of a name is kept.
                    Match name = Regex.Match(matches[i].ToString(), @"(\[[^\]].*\])");
                    Match value = Regex.Match(matches[i].ToString(), "^.*?(?=:)");

                    if (value != null && name != null)
                    {
                        s.Name = value.ToString().Trim();
                        s.Value = name.ToString().Trim();

                        if (!dataBag.ContainsKey(s.Name))
                            dataBag.Add(s.Name, s.Value);
                    }
                }
            }


        }
    }
}
