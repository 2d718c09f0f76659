using System;
using System.IO;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>The host's folders, views and station for the machining model.</summary>
    public static class RSHelper
    {
        /// <summary>The user's machining folder, where the user libraries are.</summary>
        public static string GetRSHomeFolder()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "RobotStudio", "Machining");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }

        /// <summary>The 3D view of the main document window (as 008's RSHelper finds it), else the active view, or null.</summary>
        public static GraphicControl GetMainGraphicControl()
        {
            return Process.PathEdit.RSHelper.GetMainGraphicControl() ?? GraphicControl.ActiveGraphicControl;
        }

        /// <summary>Puts a part (back) into the open station.</summary>
        public static void AttachGraphicComponent(Part part)
        {
            Station station = Station.ActiveStation;
            if (station != null && part != null && !station.GraphicComponents.Contains(part))
            {
                station.GraphicComponents.Add(part);
            }
        }
    }
}
