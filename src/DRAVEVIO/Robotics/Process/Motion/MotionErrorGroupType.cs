/*
 * Defines groups of motion errors. Undefined is -1, so None takes 0, the enum's default value.
 */
namespace DRAVEVIO.Robotics.Process.Motion
{
	public enum MotionErrorGroupType
	{
		
		Undefined = -1,
		
		None,
		
		Static,
		
		Dynamic,
		
		Collision
	}
}
