/*
 * Copies a station path procedure into SimMoveInstruction objects that
 * SimOperationData.AddInPoints consumes. For each move instruction, the motion type is looked up
 * by instruction name in the active task's instruction descriptions. The circle and to targets,
 * when present and found, become new EditPoints that carry only a name and a pose.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;

/*
 * This class is used to save a path procedure 
 */

namespace DRAVEVIO.Robotics.Process.Simulation
{
    public class SimPathProcedure
    {
        public string Name = string.Empty;
        public List<SimMoveInstruction> Instructions = new List<SimMoveInstruction>();
        public int MinValidNameIndex { set; get; }

        public SimPathProcedure(string name)
        {
            this.Name = name;
            this.MinValidNameIndex = 1;
        }

        public SimPathProcedure(RsPathProcedure path) : this(path.Name)
        {
            foreach (RsMoveInstruction ins in path.Instructions)
            {
                // Each instruction name must map to an RsMoveInstructionDescription in the active
                // task, otherwise the lookup or the cast throws.
                SimMoveInstruction cins = new SimMoveInstruction(((RsMoveInstructionDescription)Station.ActiveStation.ActiveTask.InstructionDescriptions[ins.Name]).MotionType);

                // A move without a circle point, or one whose target cannot be found, keeps
                // Target1 null, and Target2 likewise; SimOperationData skips null targets.
                if (SimulationGlobal.HasCircPoint(ins))
                {
                    var cirTar = SimulationGlobal.CircPoint(ins);
                    if (cirTar != null)
                    {
                        cins.Target1 = new EditPoint();
                        cins.Target1.Name = cirTar.Name;
                        cins.Target1.MatInWobj0 = cirTar.Transform.Matrix;
                    }
                }
                if (SimulationGlobal.HasToPoint(ins))
                {
                    var toTar = SimulationGlobal.ToPoint(ins);
                    if (toTar != null)
                    {
                        cins.Target2 = new EditPoint();
                        cins.Target2.Name = toTar.Name;
                        cins.Target2.MatInWobj0 = toTar.Transform.Matrix;
                    }
                }

                // The instruction is added even when both targets are null, which keeps the
                // original order.
                Instructions.Add(cins);
            }
        }
    }
}
