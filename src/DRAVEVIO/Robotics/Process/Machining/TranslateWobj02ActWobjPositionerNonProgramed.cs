/*
 * Takes a pose in the robot base frame into the active work object frame when a rotary table whose
 * user frame is not programmed carries the part. The pose is lifted to world by the base frame,
 * and the interpolator reverse-interpolates it at the given table angle. The result is then
 * expressed relative to the object frame. SetRobotBaseFrame must be called before Translate.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Motion;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 工件坐标系到活动工件坐标系转换
    /// 用于变位机场景（外轴未参与編程）
    /// </summary>
    public class TranslateWobj02ActWobjPositionerNonProgramed : ITranslateWobj02ActWobj
    {
        /// <summary>
        /// Does the reverse interpolation; its result decides whether Translate writes any output.
        /// </summary>
        private RotaryTableInterpolater _interpolater;                  // 转台插值器
        private Matrix4 _robBaseFrame = Matrix4.Identity;              // 机械手基础坐标系
        private Matrix4 _baseframe = Matrix4.Identity;                 // 外轴基座结构
        private Matrix4 _ofMatrix = Matrix4.Identity;                   // 工件坐标系

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rsActWobj">工件坐标系对象</param>
        /// <param name="rsExAxis">外轴机械单元</param>
        /// <param name="interpolater">变位机外轴插值器</param>
        public TranslateWobj02ActWobjPositionerNonProgramed(RsWorkObject rsActWobj, RsMechanicalUnit rsExAxis, 
            RotaryTableInterpolater interpolater)
        {
            if (rsExAxis != null)
            {
                // The first constructor converts frames only when an external axis unit is given;
                // otherwise every frame stays at identity and the interpolator stays null.
                _baseframe = rsExAxis.BaseFrame.GlobalMatrix;
                if (!_baseframe.IsNaN)
                {
                    TargetInfoHelper.MatM2MM(ref _baseframe);
                }
                // The object frame's own Matrix is taken here and is later applied by
                // Transform2ActiveWobj.
                _ofMatrix = rsActWobj.ObjectFrame.Matrix;
                if (!_baseframe.IsNaN)
                {
                    TargetInfoHelper.MatM2MM(ref _ofMatrix);
                }
                _interpolater = interpolater;
            }
        }

        /// <summary>
        /// 构造函数（使用直接矩阵）
        /// </summary>
        /// <param name="matWobjOFrame">工件坐标系矩阵</param>
        /// <param name="matExAxisBaseFrame">外轴基座矩阵</param>
        /// <param name="interpolater">变位机外轴插值器</param>
        public TranslateWobj02ActWobjPositionerNonProgramed(Matrix4 matWobjOFrame, Matrix4 matExAxisBaseFrame, 
            RotaryTableInterpolater interpolater)
        {
            _baseframe = matExAxisBaseFrame;
            // NaN and identity matrices are stored as given, without MatM2MM.
            if (!_baseframe.IsNaN && !_baseframe.IsIdentity())
            {
                TargetInfoHelper.MatM2MM(ref _baseframe);
            }
            _ofMatrix = matWobjOFrame;
            if (!_ofMatrix.IsNaN && !_ofMatrix.IsIdentity())
            {
                TargetInfoHelper.MatM2MM(ref _ofMatrix);
            }
            _interpolater = interpolater;
        }

        /// <summary>
        /// 执行坐标转换
        /// </summary>
        /// <param name="matInWobj0">机械手基础坐标系中的目标矩阵</param>
        /// <param name="matInActiveWobj">输出：活动工件坐标系中的目标矩阵</param>
        /// <param name="dExAxisValue">外轴角度值（输入）</param>
        public void Translate(Matrix4 matInWobj0, ref Matrix4 matInActiveWobj, double dExAxisValue)
        {
            Matrix4 newMatInWobj0 = Matrix4.Identity;
            // The pose is first lifted to world by the base frame, then undone at the given table
            // angle, for example the target's ExAxisValues entry.
            if (_interpolater.ReverseInterpolate(_robBaseFrame * matInWobj0, out newMatInWobj0, dExAxisValue))
            {
                // Written only on success; after a failure, matInActiveWobj keeps whatever the
                // caller passed in.
                matInActiveWobj = TargetInfoHelper.Transform2ActiveWobj(newMatInWobj0, _ofMatrix);
            }
        }

        /// <summary>
        /// 设置机械手基础坐标系
        /// </summary>
        /// <param name="MatRobotBaseFrame">机械手基础坐标系变换矩阵</param>
        public void SetRobotBaseFrame(Matrix4 MatRobotBaseFrame)
        {
            // Stored uninverted, because this direction goes from the base frame toward world.
            _robBaseFrame = MatRobotBaseFrame;
            TargetInfoHelper.MatM2MM(ref _robBaseFrame);
        }
    }
}
