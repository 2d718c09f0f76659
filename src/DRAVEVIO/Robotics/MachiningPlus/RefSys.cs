/*
 * Names four reference systems: world, local, work object and tool.
 */
namespace DRAVEVIO.Robotics.MachiningPlus
{
    public enum RefSys
    {
        World,
        Local,
        Wobj,
        Tool
    }
}
