/*
 * Pairs a name with a string value; both stay null until set.
 */
namespace DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params
{
    public class MppSpeedData
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
