using System.Collections.Generic;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common;

namespace DRAVEVIO.Robotics.Process.Reload
{
    /// <summary>
    /// One path procedure, keyed by its program, operation and routine numbers. Parsing steps
    /// attach instructions to it by matching ProgramId and OperationId.
    /// </summary>
    public class MppPathProcedure
    {
        /// <summary>
        /// Name of the path procedure
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Program Id of the path procedure
        /// </summary>
        public int ProgramId { get; set; }

        // <summary>
        /// Operation Id of the path procedure
        /// </summary>
        public int OperationId { get; set; }

        // <summary>
        /// Routine Id of the path procedure
        /// </summary>
        public int RoutineId { get; set; }

        /// <summary>
        /// List of Instruction MoveL, MoveC, Trigger.
        /// </summary>
        public List<MppInstructionBase> Instructions { get; set; }

        /// <summary>
        /// Starts each procedure with an empty instruction list, so the parsing steps can append to
        /// it without a null check.
        /// </summary>
        public MppPathProcedure()
        {
            Instructions = new List<MppInstructionBase>();
        }
    }
}
