/*
 * Keeps three static slots, Kid, Self and Father, each holding a name and Guid pair. They are
 * shared by all callers for the life of the process, and nothing here resets them.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;

using System;
using System.Runtime.CompilerServices;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public static class GuidTempSaver
    {
        // return {the type and Name of KidObject, the Guid of KidObject}
        static Tuple<string, Guid> kid;
        static Tuple<string, Guid> self;
        static Tuple<string, Guid> father;
        public static Tuple<string, Guid> Kid { get => kid; set => kid = value; }
        public static Tuple<string, Guid> Self { get => self; set => self = value; }
        public static Tuple<string, Guid> Father { get => father; set => father = value; }
    }
}
