// Stand-in setting for where the host keeps its virtual controllers' system folders on this
// machine: the environment variable DRAVEVIO_VC_HOME, else a folder under the user's temp folder.
using System;
using System.IO;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public static class VirtualControllerSettings
    {
        public static string Folder
        {
            get
            {
                string folder = System.Environment.GetEnvironmentVariable("DRAVEVIO_VC_HOME");
                return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "DRAVEVIO", "Controllers") : folder;
            }
        }
    }
}
