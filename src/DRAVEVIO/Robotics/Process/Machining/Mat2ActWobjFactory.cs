/*
 * Picks the converter that takes a pose in the robot base frame into the active work object frame.
 * The positioner converter is used only when the first external axis exists, the work object's
 * user frame is not programmed and a rotary table interpolator is given. In every other case the
 * fixed work object converter is used.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Motion;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 工件坐标系转换工厂
    /// 支持外轴工件和固定工件的坐标转换
    /// </summary>
    public class Mat2ActWobjFactory
    {
        /// <summary>
        /// 创建工件坐标系转换器
        /// </summary>
        /// <param name="wobj">工件坐标系（为 null 时返回 null）</param>
        /// <param name="exAxisList">外轴机械单元数组</param>
        /// <param name="interpolater">转台外轴插值器</param>
        /// <returns>工件坐标系转换器</returns>
        public static ITranslateWobj02ActWobj Create(RsWorkObject wobj, RsMechanicalUnit[] exAxisList, RotaryTableInterpolater interpolater)
        {
            if (wobj == null)
                return null;
            // This reads exAxisList[0], so the array needs at least one element, even if that
            // element is null.
            if (exAxisList[0] != null && !wobj.UserFrameProgrammed && interpolater != null)
            {
                return new TranslateWobj02ActWobjPositionerNonProgramed(wobj, exAxisList[0], interpolater);
            }
            return new TranslateWobj02ActWobj(wobj);
        }
    }
}
