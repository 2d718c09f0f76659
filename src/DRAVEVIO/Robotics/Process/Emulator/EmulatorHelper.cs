using DRAVEVIO.Robotics.Math;
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Controllers.UserAccounts;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System.IO;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.Machining;
using System.Security.Cryptography;

namespace DRAVEVIO.Robotics.Process.Emulator
{
    public class EmulatorHelper
    {
        #region General
        public static List<GraphicComponent> ReadStation()
        {
            List<GraphicComponent> all = new List<GraphicComponent>();
            foreach (GraphicComponent item in Station.ActiveStation.GraphicComponents)
            {
                if ((item.Visible) && (item.UIVisible) && (CheckType(item)))
                {
                    all.Add(item);
                }
            }
            return all;

        }
        public static bool CheckType(GraphicComponent item)
        {
            string name = item.TypeDisplayName;
            // Keeps components whose type name mentions neither Mechanism nor Collision.
            if ((name.IndexOf("Mechanism")==-1) && (name.IndexOf("Collision")==-1))
            {
                return true;
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Returns the group that holds emulated workpieces, creating it once per station under
        /// StorageName.
        /// </summary>
        public static GraphicComponentGroup CheckStorage()
        {
            GraphicComponentCollection graphicComponents = Station.ActiveStation.GraphicComponents;
            GraphicComponent componentGroup = null;

            graphicComponents.TryGetGraphicComponent(EmulatorGlobal.StorageName, out componentGroup);
            if (componentGroup == null)
            {
                componentGroup = new GraphicComponentGroup();
                componentGroup.Name = EmulatorGlobal.StorageName;
                graphicComponents.Add(componentGroup);
            }

            return componentGroup as GraphicComponentGroup;
        }

        public static string ComputeHash(string filePath)
        {
            // The default HashAlgorithm is used only to detect module changes. The result is a
            // dash-separated hex string.
            using (HashAlgorithm algo = HashAlgorithm.Create())
            {
                using (FileStream stream = new FileStream(filePath, FileMode.Open))
                {
                    return BitConverter.ToString(algo.ComputeHash(stream));
                }
            }
        }

        /// <summary>
        /// Each accuracy level maps to a speed name, a TCP speed in mm/s and an orientation speed;
        /// any unlisted level falls back to v100.
        /// </summary>
        public static Speedinfo GetSpeedinfo(EmulatorAccuracy ac)
        {
            if(ac == EmulatorAccuracy.UltraHigh)
            {
                return new Speedinfo("v5", 5, 10);
            }
            else if (ac == EmulatorAccuracy.High)
            {
                return new Speedinfo("v10", 10.0, 60);
            }
            else if (ac == EmulatorAccuracy.Middle)
            {
                return new Speedinfo("v50", 50.0, 100);
            }
            else
            {
                return new Speedinfo("v100", 100, 200);
            }
        }

    }
}
