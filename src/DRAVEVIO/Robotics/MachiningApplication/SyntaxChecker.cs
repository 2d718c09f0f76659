using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Names of CAM objects, parts and safe planes. CAM names end up in RAPID, where case does not
    /// count, so two names that differ only in case are the same name.
    /// </summary>
    public static class SyntaxChecker
    {
        /// <summary>Whether no object of the machining model has the name.</summary>
        public static bool IsUniqueCAMName(string name)
        {
            return !AllNames().Contains(name, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>The name itself when free, else the name with the lowest free suffix _1, _2, ….</summary>
        public static string GetUniqueCAMName(string name)
        {
            return Unique(name, new HashSet<string>(AllNames(), StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>A name no component of the station has yet.</summary>
        public static string GetUniquePartName(string name)
        {
            HashSet<string> taken = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (Station.ActiveStation != null)
            {
                foreach (GraphicComponent gc in Station.ActiveStation.GraphicComponents)
                {
                    taken.Add(gc.Name);
                }
            }
            return Unique(name, taken);
        }

        /// <summary>SafePlane_1, SafePlane_2, …: the first not used by the work object's safe planes.</summary>
        public static string GetUniqueSafePlaneName(CAMWorkobject wobj)
        {
            HashSet<string> taken = new HashSet<string>(wobj.SafePlaneList.Select(p => p.Name), StringComparer.OrdinalIgnoreCase);
            string name;
            int i = 1;
            do
            {
                name = "SafePlane_" + i++;
            }
            while (taken.Contains(name));
            return name;
        }

        private static string Unique(string name, HashSet<string> taken)
        {
            if (!taken.Contains(name))
            {
                return name;
            }
            int i = 1;
            while (taken.Contains(name + "_" + i))
            {
                i++;
            }
            return name + "_" + i;
        }

        private static IEnumerable<string> AllNames()
        {
            CAMSetup setup = CAMSetup.Instance;
            return new CAMGroup[] { setup.GeomRoot, setup.ToolRoot, setup.ProgramRoot }.SelectMany(root => root.Descendants()).Select(o => o.Name);
        }
    }
}
