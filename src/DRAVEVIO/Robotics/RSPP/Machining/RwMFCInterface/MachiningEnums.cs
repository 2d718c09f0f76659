/*
 * Integer-backed enums; casts turn stored integers into these members, whose names become the text
 * written into the project file.
 */
namespace DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface
{
    public enum ForceDirection : int
    {
        X_Positive = 0,
        X_Negative = 1,
        Y_Positive = 2,
        Y_Negative = 3,
        Z_Positive = 4,
        Z_Negative = 5,
    }

    public enum MachiningProcessType : int
    {
        /// <summary>
        /// These values start at 10, not 0, so casting 0 gives no named member.
        /// </summary>
        SpeedChangeProcess = 10,
        PressureProcess = 20,
    }

    public enum MachiningTargetType : int
    {
        Approach = 0,
        Process = 1,
        Withdraw = 2,
    }

    public enum Movement : int
    {
        Linear = 0,
        Joint = 1,
        Circular = 2,
    }

    public enum ReferenceForceFrame : int
    {
        /// <summary>
        /// Tool, Wobj and Path follow the 0, 1, 2 order of ForceFrame.
        /// </summary>
        Tool = 0,
        Wobj = 1,
        Path = 2,
    }

    public enum StatusType : int
    {
        Untaught = 0,
        Taught = 1,
        Learned = 2,
        Exported = 3,
        Tested = 4,
    }
}
