/*
 * Declares one parameterless, void callback, OnClose, for implementing classes to provide.
 */
namespace DRAVEVIO.Robotics.AutoTest
{
    public interface UCTestCaseDelegate
    {
        void OnClose();
    }
}
