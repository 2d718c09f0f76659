/*
 * Adds a TriggData parameter to MppMoveC. The base constructors run first, so the inherited
 * parameters and both targets also exist.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger.Params;

namespace DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger
{
    public class MppTriggC : MppMoveC
    {
        public MppTriggData TriggData { get; set; }

        public MppTriggC()
        {
            TriggData = new MppTriggData();
        }
    }
}
