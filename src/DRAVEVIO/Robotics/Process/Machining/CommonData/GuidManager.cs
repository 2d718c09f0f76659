/*
 * Supplies one process-wide GuidTree, a helper that returns a new random Guid on every call, and a
 * formatter for Guid text.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;

using System;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public static class GuidManager
    {
        public static GuidTree TheIDsTree = new GuidTree();
        public static Guid GuidGenerator(Object Instance)
        {
            Instance.GetType();
            return Guid.NewGuid();
        }

        public static string Guid2String(Guid res)
        {
            return res.ToString();
        }
    }
}
