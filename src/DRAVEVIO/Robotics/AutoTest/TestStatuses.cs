/*
 * Enumerates test case outcomes and whether testing is idle, recording or playing.
 */
namespace DRAVEVIO.Robotics.AutoTest
{
    public enum TestCaseStatus
    {
        /// <summary>
        /// Value zero, so an unset status reads as NotRun.
        /// </summary>
        NotRun,
        Failed,
        Passed
    }
    public enum TestStatus
    {
        Idle,
        Recording,
        Playing
    }
}
