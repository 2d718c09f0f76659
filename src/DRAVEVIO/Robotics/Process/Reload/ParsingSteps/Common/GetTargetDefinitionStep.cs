/*
 * Order 10, the first step: stores each robtarget definition in the shared dictionary under its
 * name, for the MoveL and trigger steps to look up.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;
using System;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Process.Reload.ParsingSteps.Common
{
    public class GetTargetDefinitionStep : IParsingStep
    {
        public double Order => 10;

        public void Execute(MppRapidFilesFolder mppRapidFilesFolder, string rapid, System.Collections.Generic.Dictionary<string, string> dataBag)
        {
            if (rapid.IndexOf("robtarget", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // The lookbehind needs "robtarget " followed by a space, and without (?s) the ";"
                // must be on the same line.
                MatchCollection matches = Regex.Matches(rapid, "(?<=robtarget ).*?(?=;)", RegexOptions.IgnoreCase);

                for (int i = 0; i < matches.Count; i++)
                {
                    var t = new MppTarget();

                    // The bracket span must end in "]]", so "p10:=[[1,2,3],[1,0,0,0]]" gives name
                    // "p10" and value "[[1,2,3],[1,0,0,0]]". Neither part is trimmed, so spaces
                    // before ":" stay in the key.
                    Match name = Regex.Match(matches[i].ToString(), @"(\[[^\]].*\]\])");
                    Match value = Regex.Match(matches[i].ToString(), "^.*?(?=:)");

                    if (value != null && name != null)
                    {
                        t.Name = value.ToString();
                        t.Value = name.ToString();

                        if (!dataBag.ContainsKey(t.Name))
                            dataBag.Add(t.Name, t.Value);
                    }
                }
            }

           

        }
    }
}
