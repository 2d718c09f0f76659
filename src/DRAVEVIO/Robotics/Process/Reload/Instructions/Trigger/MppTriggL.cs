/*
 * Adds a TriggData parameter to MppMoveL. The base constructors run first, so the inherited
 * parameters and the single Target also exist.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger.Params;

namespace DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger
{
    public class MppTriggL : MppMoveL
    {
        public MppTriggData TriggData { get; set; }

        public MppTriggL()
        {
            TriggData = new MppTriggData();
        }
    }
}
