using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Moves a target given in wobj0 into the active work object, for the external axis value of
    /// that target. Set the base frame first, then translate each target.
    /// </summary>
    public interface ITranslateWobj02ActWobj
    {
        void SetRobotBaseFrame(Matrix4 MatRobotBaseFrame);

        void Translate(Matrix4 matInWobj0, ref Matrix4 matInActWobj, double dExAxisValue);
    }
}
