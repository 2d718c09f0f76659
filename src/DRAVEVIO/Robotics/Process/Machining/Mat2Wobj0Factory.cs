/*
 * Builds the converters that map a raw target pose into the robot base frame. There are three
 * cases: a linear track, a rotary table whose user frame is not programmed, and no external axis.
 * The list overload makes one converter with no interpolator and then one for each interpolator
 * from InterpolaterHelper, so callers get every candidate in one list.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Motion;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 工件坐标系到机械手基础坐标系转换工厂
    /// 支持线性轨道、转台外轴和无外轴三种转换场景
    /// </summary>
    public class Mat2Wobj0Factory
    {
        /// <summary>
        /// 创建坐标转换器
        /// </summary>
        /// <param name="settings">路径转换设置</param>
        /// <param name="interpolater">外轴插值器（null 则使用无外轴转换）</param>
        /// <returns>坐标转换器</returns>
        public static ITranslateOriginMat2Wobj0 Create(PathConvertSettings settings, ExAxisInterpolater interpolater)
        {
            RsWorkObject Wobj0 = settings._robotConfigSettings.Wobj0;
            RsWorkObject workObject = settings._robotConfigSettings.WorkObject;
            StationSetting stationsetting = settings._robotConfigSettings;

            // Both frames are required. If either is missing the result is null, and the list
            // overload stores that null as an element.
            if (Wobj0 == null || workObject == null)
                return null;
            if (interpolater != null)
            {
                // 工件坐标系在线性轨道上 - 坐标转换成工件坐标系在线性轨道上
                if (interpolater is LinearTrackInterpolater && stationsetting.Track != null)
                {
                    return new TranslateOriginMat2Wobj0LinearTrack(Wobj0, stationsetting.Track, interpolater);
                }
                // 工件坐标系在转台上 - 坐标转换成工件坐标系在转台上
                else if (interpolater is RotaryTableInterpolater && !workObject.UserFrameProgrammed && stationsetting.RotaryTable != null)
                {
                    // The rotary converter starts from the current value of the first external
                    // axis setting. An interpolator of any other type, or a missing track or
                    // table, falls through to the no-axis converter below.
                    double interpolatedAngle = settings._targetConfigSettings.ExAxisSetting[0].CurrentValue;
                    return new TranslateOriginMat2Wobj0PositionerNonProgramed(workObject, stationsetting.RotaryTable, interpolatedAngle, interpolater);
                }
            }
            
            // 无外轴的情况
            return new TranslateOriginMat2Wobj0NoExAxis(workObject);
        }

        /// <summary>
        /// 创建坐标转换器列表
        /// 第一个元素为无外轴转换器，后续元素为各外轴插值器对应的转换器
        /// </summary>
        /// <param name="settings">路径转换设置</param>
        /// <returns>坐标转换器列表</returns>
        public static List<ITranslateOriginMat2Wobj0> Create(PathConvertSettings settings)
        {
            // The result holds one more entry than there are interpolators; for example, two
            // interpolators give three converters.
            List<ExAxisInterpolater> interpolaters = InterpolaterHelper.MakeExAxisInterplaters(settings);
            List<ITranslateOriginMat2Wobj0> res = new List<ITranslateOriginMat2Wobj0>();
            // Index 0 is always the no-external-axis converter, because a null interpolator skips
            // both branches.
            res.Add(Mat2Wobj0Factory.Create(settings, null));
            foreach (ExAxisInterpolater interp in interpolaters)
            {
                res.Add(Mat2Wobj0Factory.Create(settings, interp));
            }
            return res;
        }
    }
}
