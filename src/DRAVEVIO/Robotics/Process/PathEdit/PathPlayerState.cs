/*
 * Declares four named states, valued zero through three by default.
 */
namespace DRAVEVIO.Robotics.Process.PathEdit
{
	public enum PathPlayerState
	{
		Idle,

		Running,

		Paused,

		Stopped
	}
}
