/*
 * Takes a pose in the robot base frame into the active work object frame when the work object does
 * not move. The pose is lifted to world by the robot base frame, then expressed relative to the
 * work object's global object frame. SetRobotBaseFrame must be called first, or the base frame
 * stays at identity.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Motion;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 工件坐标系到活动工件坐标系转换
    /// 用于固定工件场景（无外轴或外轴参与編程）
    /// </summary>
    public class TranslateWobj02ActWobj: ITranslateWobj02ActWobj
    {
        /// <summary>
        /// Held as given, not inverted, because this converter goes from the base frame toward
        /// world.
        /// </summary>
        private Matrix4 _robBaseFrame = Matrix4.Identity;    // 机械手基础坐标系
        private Matrix4 _oframe = Matrix4.Identity;          // 工件坐标系

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rsActWobj">工件坐标系对象</param>
        public TranslateWobj02ActWobj(RsWorkObject rsActWobj)
        {
            if (rsActWobj != null)
            {
                // A null work object keeps the identity, so the result equals the world pose. A
                // NaN frame skips MatM2MM.
                _oframe = rsActWobj.ObjectFrame.GlobalMatrix;
                if (!_oframe.IsNaN)
                {
                    TargetInfoHelper.MatM2MM(ref _oframe);
                }
            }
        }

        /// <summary>
        /// 执行坐标转换
        /// </summary>
        /// <param name="matInWobj0">机械手基础坐标系中的目标矩阵</param>
        /// <param name="matInActWobj">输出：活动工件坐标系中的目标矩阵</param>
        /// <param name="dExAxisValue">外轴角度值（未使用）</param>
        public void Translate(Matrix4 matInWobj0, ref Matrix4 matInActWobj, double dExAxisValue)
        {
            // world = base × pose, then Transform2ActiveWobj maps it into the object frame.
            // dExAxisValue does not enter the result.
            matInActWobj = TargetInfoHelper.Transform2ActiveWobj(_robBaseFrame * matInWobj0, _oframe);
        }

        /// <summary>
        /// 设置机械手基础坐标系
        /// </summary>
        /// <param name="MatRobotBaseFrame">机械手基础坐标系变换矩阵</param>
        public void SetRobotBaseFrame(Matrix4 MatRobotBaseFrame)
        {
            // The matrix is stored uninverted, so the result is the opposite direction of
            // TranslateOriginMat2Wobj0NoExAxis.
            _robBaseFrame = MatRobotBaseFrame;
            TargetInfoHelper.MatM2MM(ref _robBaseFrame);
        }
    }
}
