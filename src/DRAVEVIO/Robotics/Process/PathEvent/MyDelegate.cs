/*
 * Declares a callback type that takes one boolean named doneOrNot.
 */
namespace DRAVEVIO.Robotics.Process.PathEvent
{
    public delegate void MyDelegate(bool doneOrNot);
}
