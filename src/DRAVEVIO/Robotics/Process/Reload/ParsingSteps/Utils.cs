/*
 * Shares one static name-to-value dictionary across all parsing steps of a Parse run.
 */
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Reload.ParsingSteps
{
    public static class Utils
    {
        public static readonly Dictionary<string, string> DataBag = new Dictionary<string, string>();
    }
}
