/*
 * Lists three strategy kinds; with no explicit values, they number 0, 1 and 2.
 */
namespace DRAVEVIO.Robotics.Process.Motion
{
	public enum EnumStrategyType
	{
		
		FIXED,
		
		POSITION_NO_ORIENTATION,
		
		ORIENTATION
	}
}
