using System;
using System.Collections.Generic;
using System.Globalization;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Reload;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Takes the speed data that reloaded RAPID programs declare into the user's speed list, so the
    /// reloaded moves find their speeds by name.
    /// </summary>
    public static class SpeeddataLoader
    {
        /// <summary>
        /// Each speed declared in the programs ("[tcp,ori,leax,reax]") is added to the user's speeds,
        /// or replaces the values of the user's speed of that name; system speeds are left alone.
        /// </summary>
        public static void LoadSpeeddataValue(List<MppController> reloadInfo)
        {
            if (reloadInfo == null)
            {
                return;
            }
            MachiningPreferences prefs = CAMSetup.Instance.Preferences;
            foreach (MppController ctrl in reloadInfo)
            {
                foreach (MppTask task in ctrl.Tasks)
                {
                    foreach (MppPathProcedure proc in task.RapidFilesFolder.PathProcedures)
                    {
                        foreach (MppInstructionBase instr in proc.Instructions)
                        {
                            Speedinfo speed = Parse(instr.SpeedData.Name, instr.SpeedData.Value);
                            if (speed == null || prefs.SpeedList.Exists(s => s.isSystem && s.Name == speed.Name))
                            {
                                continue;
                            }
                            prefs.CustomSpeedList.RemoveAll(s => s.Name == speed.Name);
                            prefs.CustomSpeedList.Add(speed);
                        }
                    }
                }
            }
        }

        /// <summary>Null for a speed without a declared value or with fewer than four numbers.</summary>
        public static Speedinfo Parse(string name, string speedValue)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(speedValue))
            {
                return null;
            }
            string[] fields = speedValue.Replace('[', ' ').Replace(']', ' ').Split(',');
            double[] values = new double[4];
            if (fields.Length < 4)
            {
                return null;
            }
            for (int i = 0; i < 4; i++)
            {
                if (!double.TryParse(fields[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                {
                    return null;
                }
            }
            return new Speedinfo(name, values[0], values[1]) { Leax = values[2], Reax = values[3] };
        }
    }
}
