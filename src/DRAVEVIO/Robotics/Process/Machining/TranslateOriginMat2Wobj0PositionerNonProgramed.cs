/*
 * Maps a raw target pose into the robot base frame when a rotary table carries the part and its
 * user frame is not programmed. The rotary interpolator receives the pose in object-frame terms
 * together with a starting angle. It returns a pose and a table angle; the angle is passed through
 * a continuity helper, and the pose is moved into the robot base frame. Because the continuity
 * helper keeps state between calls, targets should be translated in path order.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Motion;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 工件坐标系到机械手基础坐标系转换
    /// 用于变位机场景（外轴未参与編程）
    /// </summary>
    public class TranslateOriginMat2Wobj0PositionerNonProgramed : ITranslateOriginMat2Wobj0
    {
        private RotaryTableInterpolater _interpolater;          // 转台插值器
        private double _interplatedAngle;                       // 插值角度
        private AngleContinuityInOperation _angleHelper;       // 角度连续性处理器
        /// <summary>
        /// Index into TargetInfo.ExAxisValues. It is set only by the first constructor and stays 0
        /// after the matrix constructor.
        /// </summary>
        private int _rotaryIndex;                               // 转台轴索引
        private Matrix4 _robBaseFrame = Matrix4.Identity;       // 机械手基础坐标系
        private Matrix4 _oframe = Matrix4.Identity;             // 工件坐标系
        private Matrix4 _baseframe = Matrix4.Identity;          // 外轴基座结构

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rsActWobj">工件坐标系对象</param>
        /// <param name="rsExAxis">外轴机械单元</param>
        /// <param name="interplationAngle">插值角度</param>
        /// <param name="interpolater">外轴插值器</param>
        public TranslateOriginMat2Wobj0PositionerNonProgramed(RsWorkObject rsActWobj, RsMechanicalUnit rsExAxis, 
            double interplationAngle, ExAxisInterpolater interpolater)
        {
            if (rsExAxis != null)
            {
                // The object frame's own Matrix is taken here and later premultiplies each raw
                // pose.
                _oframe = rsActWobj.ObjectFrame.Matrix;
                if (!_oframe.IsNaN)
                {
                    TargetInfoHelper.MatM2MM(ref _oframe);
                }
                _baseframe = rsExAxis.BaseFrame.GlobalMatrix;
                if (!_baseframe.IsNaN)
                {
                    TargetInfoHelper.MatM2MM(ref _baseframe);
                }
                // The `as` cast leaves this null for any interpolator that is not a
                // RotaryTableInterpolater.
                _interpolater = interpolater as RotaryTableInterpolater;
                _interplatedAngle = interplationAngle;
                // One helper serves the whole instance, so each AdjustAngle result depends on the
                // angles that came before it.
                _angleHelper = new AngleContinuityInOperation(0);
                // The first logical axis number minus 7; for example, logical axis 7 gives index
                // 0.
                _rotaryIndex = rsExAxis.GetLogicalAxis()[0] - 7;
            }
        }

        /// <summary>
        /// 构造函数（使用直接矩阵）
        /// </summary>
        /// <param name="matWobjOFrame">工件坐标系矩阵</param>
        /// <param name="matExAxisBaseFrame">外轴基座矩阵</param>
        /// <param name="interplationAngle">插值角度</param>
        /// <param name="interpolater">转台插值器</param>
        public TranslateOriginMat2Wobj0PositionerNonProgramed(Matrix4 matWobjOFrame, Matrix4 matExAxisBaseFrame, 
            double interplationAngle, RotaryTableInterpolater interpolater)
        {
            _oframe = matWobjOFrame;
            // NaN and identity matrices are stored as given, without MatM2MM.
            if (!_oframe.IsNaN && !_oframe.IsIdentity())
            {
                TargetInfoHelper.MatM2MM(ref _oframe);
            }
            _baseframe = matExAxisBaseFrame;
            if (!_baseframe.IsNaN && !_baseframe.IsIdentity())
            {
                TargetInfoHelper.MatM2MM(ref _baseframe);
            }
            _interpolater = interpolater;
            _interplatedAngle = interplationAngle;
            _angleHelper = new AngleContinuityInOperation(0);
        }

        /// <summary>
        /// 准备阶段（空实现）
        /// </summary>
        /// <param name="targets">目标列表</param>
        public void Prepare(List<TargetInfo> targets) { }

        /// <summary>
        /// 执行坐标转换
        /// </summary>
        /// <param name="originMat">原始变换矩阵</param>
        /// <param name="matInWobj0">输出：机械手基础坐标系中的目标矩阵</param>
        /// <param name="dExAxisValue">输出：外轴角度值</param>
        public void Translate(Matrix4 originMat, ref Matrix4 matInWobj0, ref double dExAxisValue)
        {
            Matrix4 newMatInWobj0 = Matrix4.Identity;
            double newExAxisValue = 0.0;
            // If Interpolate fails, neither output is touched, so the caller keeps its previous
            // pose and angle.
            if (_interpolater.Interpolate(_interplatedAngle, _oframe * originMat, out newMatInWobj0, out newExAxisValue))
            {
                // The raw table angle is passed through the continuity helper before it is
                // reported.
                dExAxisValue = _angleHelper.AdjustAngle(newExAxisValue);
                matInWobj0 = newMatInWobj0;
                // _robBaseFrame holds the inverted base frame, so this takes the interpolated pose
                // into the robot base frame.
                matInWobj0 = _robBaseFrame * matInWobj0;
            }
        }

        /// <summary>
        /// 执行坐标转换（使用 TargetInfo）
        /// </summary>
        /// <param name="target">目标信息</param>
        /// <param name="targetIndex">目标索引</param>
        public void Translate(TargetInfo target, int targetIndex)
        {
            double dExAxisValue = 0.0;
            this.Translate(target.Mat, ref target.MatInWobj0, ref dExAxisValue);
            // The angle is written into the table's slot. On a failed interpolation that slot
            // becomes 0.0, because dExAxisValue starts at 0.0 and is left unchanged.
            target.ExAxisValues[_rotaryIndex] = dExAxisValue;
        }

        /// <summary>
        /// 设置机械手基础坐标系
        /// </summary>
        /// <param name="MatRobotBaseFrame">机械手基础坐标系变换矩阵</param>
        public void SetRobotBaseFrame(Matrix4 MatRobotBaseFrame)
        {
            // The inverse is stored, and MatM2MM is applied to it.
            _robBaseFrame = MatRobotBaseFrame.Inverse();
            TargetInfoHelper.MatM2MM(ref _robBaseFrame);
        }
    }
}
