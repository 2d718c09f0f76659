using DRAVEVIO.Robotics.RobotStudio.Stations;

/*
 * This class is used to save *Move* instruction in a path procedure
 */
namespace DRAVEVIO.Robotics.Process.Simulation
{
	/// <summary>
	/// One move instruction: Target1 is the circle point of a circular move, Target2 the end point.
	/// </summary>
	public class SimMoveInstruction
	{
		public MotionType         MotionType;

		public EditPoint          Target1;
		public EditPoint          Target2;

        public SimMoveInstruction(MotionType motionType)
        {
            MotionType = motionType;
        }
	}
}
