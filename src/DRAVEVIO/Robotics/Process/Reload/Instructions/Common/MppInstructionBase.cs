/*
 * Holds the fields that each parsed motion instruction shares: a name, four integer ids and four
 * name/value parameter objects.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;

namespace DRAVEVIO.Robotics.Process.Reload.Instructions.Common
{
    public abstract class MppInstructionBase
    {
        public string Name { get; set; }
        public int ProgramId { get; set; }
        public int OperationId { get; set; }
        public int RoutineId { get; set; }
        public int InstructionId { get; set; }
        public MppSpeedData SpeedData { get; set; }
        public MppZoneData ZoneData { get; set; }
        public MppToolData ToolData { get; set; }
        public MppWorkObject WorkObject { get; set; }

        public MppInstructionBase()
        {
            // All four parameter objects are created up front, so callers can set their Name and
            // Value without null checks. The ids stay 0 until assigned.
            SpeedData = new MppSpeedData();
            ZoneData = new MppZoneData();
            ToolData = new MppToolData();
            WorkObject = new MppWorkObject();
        }
    }

}
