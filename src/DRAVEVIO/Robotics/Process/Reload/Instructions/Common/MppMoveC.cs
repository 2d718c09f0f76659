/*
 * Adds FirstTarget and LastTarget to the shared instruction fields. Both are created empty after
 * the base constructor has built the shared parameters.
 */
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;

namespace DRAVEVIO.Robotics.Process.Reload.Instructions.Common
{
    public class MppMoveC : MppInstructionBase
    {
        public MppTarget FirstTarget { get; set; }
        public MppTarget LastTarget { get; set; }
        
        public MppMoveC():base()
        {
            FirstTarget = new MppTarget();
            LastTarget = new MppTarget();
        }
    }
}
