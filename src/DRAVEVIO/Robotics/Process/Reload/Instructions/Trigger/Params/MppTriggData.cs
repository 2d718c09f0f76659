/*
 * Pairs a trigger name with its string value; both start null.
 */
namespace DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger.Params
{
    public class MppTriggData
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
