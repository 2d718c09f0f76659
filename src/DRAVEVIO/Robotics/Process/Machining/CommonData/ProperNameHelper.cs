/*
 * Returns the current local date as year, month and day joined by underscores, and the current
 * time in the current culture's default format.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class ProperNameHelper
    {
        public static string GetSystemDate()
        {
            return DateTime.Now.ToString("yyyy-MM-dd").Replace("-", "_"); ;
        }
        public static string GetSystemTiem()
        {
            DateTime dateTime = DateTime.Now;
            dateTime = dateTime.ToLocalTime();
            return dateTime.ToString();
        }
    }
}
