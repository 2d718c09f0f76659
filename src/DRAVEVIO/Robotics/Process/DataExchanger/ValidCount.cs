/*
 * Holds paired valid and local counts for operations, programs and instruction nodes as plain
 * public fields.
 */
namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    public class ValidCount
    {
        public int ValidOperationCount;
        public int LocalOperationCount;
        public int ValidProgramCount;
        public int LocalProgramCount;
        public int ValidInstructionNodeCount;
        public int LocalnstructionNodeCount;
    }
}
