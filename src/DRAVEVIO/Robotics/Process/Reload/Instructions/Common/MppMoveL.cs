/*
 * Adds one Target to the shared instruction fields. It is created empty, so callers can fill it
 * directly.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;

namespace DRAVEVIO.Robotics.Process.Reload.Instructions.Common
{
    public class MppMoveL : MppInstructionBase
    {
        public MppTarget Target { get; set; }

        public MppMoveL() : base()
        {
            Target = new MppTarget();
        }
    }
}
