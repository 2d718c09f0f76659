/*
 * Maps a raw target pose into the robot base frame when no external axis moves the part. The pose
 * is first taken into world coordinates through the work object's global object frame, then
 * multiplied by the inverse robot base frame. SetRobotBaseFrame must be called before Translate,
 * or the base frame stays at identity.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Motion;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 工件坐标系到机械手基础坐标系转换
    /// 用于无外轴场景
    /// </summary>
    public class TranslateOriginMat2Wobj0NoExAxis : ITranslateOriginMat2Wobj0
    {
        /// <summary>
        /// Stored already inverted, so each Translate costs only one multiplication.
        /// </summary>
        private Matrix4 _robBaseFrameInverse = Matrix4.Identity;  // 机械手基础坐标系逆矩阵
        private Matrix4 _actWobjFrameInWorld = Matrix4.Identity;  // 工件坐标系在世界坐标系中

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rsActWobj">工件坐标系对象</param>
        public TranslateOriginMat2Wobj0NoExAxis(RsWorkObject rsActWobj)
        {
            if (rsActWobj != null)
            {
                // A null work object leaves this at identity, which treats target poses as already
                // in world coordinates. A NaN frame is kept without MatM2MM.
                _actWobjFrameInWorld = rsActWobj.ObjectFrame.GlobalMatrix;
                if (!_actWobjFrameInWorld.IsNaN)
                {
                    TargetInfoHelper.MatM2MM(ref _actWobjFrameInWorld);
                }
            }
        }

        /// <summary>
        /// 准备阶段（空实现）
        /// </summary>
        /// <param name="targets">目标列表</param>
        public void Prepare(List<TargetInfo> targets) { }

        /// <summary>
        /// 执行坐标转换
        /// </summary>
        /// <param name="target">目标信息</param>
        /// <param name="targetIndex">目标索引</param>
        public void Translate(TargetInfo target, int targetIndex)
        {
            // target.Mat goes to world through the object frame, then into the base frame: result
            // = inverse(base) × world pose.
            target.MatInWobj0 = _robBaseFrameInverse * TargetInfoHelper.Transform2World(target.Mat, _actWobjFrameInWorld);
        }

        /// <summary>
        /// 设置机械手基础坐标系
        /// </summary>
        /// <param name="MatRobotBaseFrame">机械手基础坐标系变换矩阵</param>
        public void SetRobotBaseFrame(Matrix4 MatRobotBaseFrame)
        {
            // The inversion happens before MatM2MM, so MatM2MM applies to the inverted matrix.
            _robBaseFrameInverse = MatRobotBaseFrame.Inverse();
            TargetInfoHelper.MatM2MM(ref _robBaseFrameInverse);
        }
    }
}
