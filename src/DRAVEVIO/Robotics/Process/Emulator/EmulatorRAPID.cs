using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.Process.Emulator
{
    public partial class EmulatorRAPID
    {
        /// <summary>
        /// The operations to emulate: the object itself when it is an operation, else every
        /// operation under it in tree order (a program's operations in their order).
        /// </summary>
        private void CollectData()
        {
            if (CAMObj is CAMOperation)
            {
                Oprs = new List<CAMOperation> { (CAMOperation)CAMObj };
            }
            else if (CAMObj is CAMGroup)
            {
                Oprs = ((CAMGroup)CAMObj).GetAllOperations().ToList();
            }
            else
            {
                Oprs = new List<CAMOperation>();
            }
        }
    }
}
