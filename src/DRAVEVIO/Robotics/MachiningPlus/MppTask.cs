/*
 * Pairs a task name with the RAPID data parsed for it.
 */
using DRAVEVIO.Robotics.Process.Reload;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class MppTask
    {
        public string Name { get; set; }

        public MppRapidFilesFolder RapidFilesFolder { get; set; }
    }
}
