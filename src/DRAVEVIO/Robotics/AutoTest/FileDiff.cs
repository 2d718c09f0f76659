/*
 * Holds two named lists of lines and a flag saying whether they differ.
 */
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.AutoTest
{
    public class FileDiff
    {
        public string LeftName { get; set; }
        public string RightName { get; set; }
        public List<string> LeftLines { get; set; }
        public List<string> RightLines { get; set; }
        public bool IsDiff { get; set; }
        /// <summary>
        /// Starts as "no difference" with empty lists; callers add lines and set IsDiff.
        /// </summary>
        public FileDiff(string leftName, string rightName)
        {
            LeftName = leftName;
            RightName = rightName;
            IsDiff = false;
            LeftLines = new List<string>();
            RightLines = new List<string>();
        }
    }
}
