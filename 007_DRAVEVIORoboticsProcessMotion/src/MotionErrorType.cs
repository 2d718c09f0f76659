namespace DRAVEVIO.Robotics.Process.Motion
{
	public enum MotionErrorType
	{
		
		Other = -1,
		
		None,
		
		OutsideReach,
		
		OutOfRange,
		
		Singularity,
		
		/// <summary>
		/// Numbering jumps here: 4 is unassigned, so LargeJointChange is 6 and CircleUncertain is
		/// 7.
		/// </summary>
		WristFlip = 5,
		
		LargeJointChange,
		
		CircleUncertain,
		
		Collision = 9
	}
}
