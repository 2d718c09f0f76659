/*
 * Names the outcomes of a version check, with None as the zero default.
 */
namespace DRAVEVIO.Robotics.Process.App
{
	public enum VersionCheckResult
	{
        None,
		Succeed,
		Cancelled,
		Timeout
	}
}
