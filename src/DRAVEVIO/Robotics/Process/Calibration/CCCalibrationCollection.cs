using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Process.Machining;
using ProtoBuf;

namespace DRAVEVIO.Robotics.Process.Calibration
{
    /// <summary>
    /// The calibrations of the CAM model. Calibrations and their points share one set of RAPID
    /// names, compared without letter case as RAPID compares them.
    /// </summary>
    [ProtoContract]
    public class CCCalibrationCollection : List<CCCalibration>
    {
        /// <summary>
        /// The ribbon tab id that the calibration tool windows are shown on.
        /// </summary>
        public static string AddInId;

        /// <summary>
        /// A name is valid when it is a RAPID module or routine name and no calibration or point
        /// in the collection has it.
        /// </summary>
        public bool IsValidRapidName(string name)
        {
            if (RASyntaxChecker.Check(InputType.ModuleRoutine, name) != string.Empty)
            {
                return false;
            }
            return !this.Any(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)
                || c.CalibPoints.Any(p => p != null && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// The first valid name made of the prefix, the separator and a counter from start on, e.g.
        /// "Calib_1".
        /// </summary>
        public string GetValidRapidName(string prefix, string separator, int start)
        {
            int i = start;
            while (!IsValidRapidName(prefix + separator + i))
            {
                i++;
            }
            return prefix + separator + i;
        }
    }
}
