/*
 * Holds a controller name, its tasks and whether the data came from a folder; it starts with no
 * tasks and the flag set to false.
 */
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class MppController
    {
        public string Name { get; set; }

        public List<MppTask> Tasks { get; set; }
        public bool IsReadFromFolder { get; set; }

        public MppController()
        {
            Tasks = new List<MppTask>();
            IsReadFromFolder = false;
        }

    }
}
