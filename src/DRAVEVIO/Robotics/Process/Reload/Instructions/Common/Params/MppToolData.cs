/*
 * Pairs a tool name with its string value; both start null.
 */
namespace DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params
{
    public class MppToolData
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
