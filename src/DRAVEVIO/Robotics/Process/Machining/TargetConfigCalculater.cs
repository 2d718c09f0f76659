/*
 * Adjusts tool orientation along a target list and then expresses each pose in the active work
 * object frame. GetAdjustedTargetInfo clones the targets and applies one of three orientation
 * modes to MatInWobj0. It then fills MatInActiveWobj through a converter from Mat2ActWobjFactory.
 * CalcTargetInActiveWobj performs that last step for a single matrix and angle.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Motion;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 机器人和变位机运动学计算
    /// </summary>
    public static class TargetConfigCalculater
    {
        /// <summary>
        /// 获取调整后的目标信息
        /// </summary>
        /// <param name="listTargetInfo">原始目标信息列表</param>
        /// <param name="settings">路径转换设置</param>
        /// <returns>调整后的目标信息列表</returns>
        public static List<TargetInfo> GetAdjustedTargetInfo(List<TargetInfo> listTargetInfo, PathConvertSettings settings)
        {
            // The work is done on a new list of Clone results, so the caller's list keeps its own
            // entries.
            List<TargetInfo> listRes = new List<TargetInfo>();
            for (int i = 0; i < listTargetInfo.Count; i++)
                listRes.Add(listTargetInfo[i].Clone());

            // Each mode rewrites MatInWobj0 only; the active-frame step after the switch reads the
            // rewritten values.
            switch (settings._targetConfigSettings.AxisSettings.Type)
            {
                // 固定工具姿态
                case ToolRollInterpolationType.FIXED_TOOL_AXIS:
                    // The first target's pose is stored back into settings as the reference for
                    // the fixed axis. This needs at least one target, and it changes the caller's
                    // settings.
                    settings._targetConfigSettings.AxisSettings.FirstMatInWobj0 = listRes[0].MatInWobj0;
                    pvFixedOrientation(ref listRes, settings);
                    break;
                // 姿态Z轴旋转
                case ToolRollInterpolationType.Z_AXIS_ROTATION:
                    pvSphericalInterp(ref listRes, settings);
                    break;
                // 姿态自由
                default:
                    // AngleZ is in degrees, and offsets of 0.05 or less are skipped. For example,
                    // 0.03 leaves the poses unchanged, while 2 rotates every pose by about 0.0349
                    // rad about Z.
                    if (System.Math.Abs(settings._targetConfigSettings.AxisSettings.AngleZ) > 0.05)
                    {
                        double Errorz = Globals.DegToRad(settings._targetConfigSettings.AxisSettings.AngleZ);
                        Vector3 errorZ = new Vector3(0, 0, Errorz);
                        foreach (TargetInfo targetInfo in listRes)
                        {
                            targetInfo.MatInWobj0 = TargetInfoHelper.ApplyOffsetAngleXYS(targetInfo.MatInWobj0, true, Vector3.ZeroVector, errorZ);
                        }
                    }
                    break;
            }
            // This runs after the orientation change so that the active-frame poses reflect the
            // adjusted MatInWobj0.
            pvCalcTargetInActiveWobj(ref listRes, settings);
            return listRes;
        }

        /// <summary>
        /// 计算目标在活动工件坐标系中的位姿
        /// </summary>
        /// <param name="matInWobj0">工件坐标系中的变换矩阵</param>
        /// <param name="Angle_ExAxis">附加轴角度</param>
        /// <param name="settings">路径转换设置</param>
        /// <returns>活动工件坐标系中的变换矩阵</returns>
        public static Matrix4 CalcTargetInActiveWobj(Matrix4 matInWobj0, double Angle_ExAxis, PathConvertSettings settings)
        {
            Matrix4 matRes = Matrix4.Identity;
            // A new converter is built on every call. The rotary table interpolator from
            // InterpolaterHelper decides, together with the work object, which converter type is
            // used.
            ITranslateWobj02ActWobj actWobj = Mat2ActWobjFactory.Create(settings._robotConfigSettings.WorkObject, 
                settings._robotConfigSettings.ExAxisList, InterpolaterHelper.MakeRotaryTableInterpolater(settings));
            // The base frame must be set before Translate, otherwise the converter keeps the
            // identity frame.
            actWobj.SetRobotBaseFrame(settings._robotConfigSettings.Wobj0.UserFrame.GlobalMatrix);
            actWobj.Translate(matInWobj0, ref matRes, Angle_ExAxis);
            return matRes;
        }

        /// <summary>
        /// 计算目标在活动工件坐标系中的位姿(列表形式)
        /// </summary>
        /// <param name="listRes">目标信息列表</param>
        /// <param name="settings">路径转换设置</param>
        private static void pvCalcTargetInActiveWobj(ref List<TargetInfo> listRes, PathConvertSettings settings)
        {
            ITranslateWobj02ActWobj actWobj = Mat2ActWobjFactory.Create(settings._robotConfigSettings.WorkObject, 
                settings._robotConfigSettings.ExAxisList, InterpolaterHelper.MakeRotaryTableInterpolater(settings));
            actWobj.SetRobotBaseFrame(settings._robotConfigSettings.Wobj0.UserFrame.GlobalMatrix);
            // The same condition under which the factory can choose the positioner converter. Only
            // then does each target's own table angle matter; otherwise 0 is passed, and the fixed
            // converter ignores it.
            if (settings._robotConfigSettings.RotaryTable != null && !settings._robotConfigSettings.WorkObject.UserFrameProgrammed)
            {
                // The table's first logical axis number minus 7 indexes ExAxisValues; for example,
                // logical axis 8 gives index 1.
                int index = settings._robotConfigSettings.RotaryTable.GetLogicalAxis()[0] - 7;
                for (int i = 0; i < listRes.Count; i++)
                {
                    // MatInActiveWobj is written in place. If the positioner's reverse
                    // interpolation fails, it keeps its cloned value.
                    actWobj.Translate(listRes[i].MatInWobj0, ref listRes[i].MatInActiveWobj, listRes[i].ExAxisValues[index]);
                }
            }
            else
            {
                for (int i = 0; i < listRes.Count; i++)
                {
                    actWobj.Translate(listRes[i].MatInWobj0, ref listRes[i].MatInActiveWobj, 0);
                }
            }
        }

        /// <summary>
        /// 固定工具姿态计算
        /// </summary>
        /// <param name="listTargetInfo">目标信息列表</param>
        /// <param name="settings">路径转换设置</param>
        private static void pvFixedOrientation(ref List<TargetInfo> listTargetInfo, PathConvertSettings settings)
        {
            double Errorz = Globals.DegToRad(settings._targetConfigSettings.AxisSettings.AngleZ);
            Vector3 errorZ = new Vector3(0, 0, Errorz);
            // The Z offset is applied to the stored first pose, not to each target, so every
            // target is aligned to one shared direction.
            Matrix4 matFirstPoseInWobj0 = TargetInfoHelper.ApplyOffsetAngleXYS(
                settings._targetConfigSettings.AxisSettings.FirstMatInWobj0, true, Vector3.ZeroVector, errorZ);
            // The X axis of that offset first pose is the fixed direction that every target's X
            // axis is turned toward.
            Vector3 axisX = matFirstPoseInWobj0.GetAxisVector(Axis.X);
            foreach (TargetInfo targetInfo in listTargetInfo)
            {
                // Each pose is rotated about its own Z axis until its X axis points along the
                // shared direction, so the Z axes are kept.
                targetInfo.MatInWobj0 = TargetInfoHelper.RotateAround_Z_To_Vector(targetInfo.MatInWobj0, axisX);
            }
        }

        /// <summary>
        /// 球面插值计算
        /// </summary>
        /// <param name="listTargetInfo">目标信息列表</param>
        /// <param name="settings">路径转换设置</param>
        private static void pvSphericalInterp(ref List<TargetInfo> listTargetInfo, PathConvertSettings settings)
        {
            // NoZRotation selects the free-rotation interpolation type; otherwise the Z rotation
            // type is used.
            SphericalInterpolationHelper.eSphericalInterpType interpType = settings._targetConfigSettings.AxisSettings.NoZRotation ? 
                SphericalInterpolationHelper.eSphericalInterpType.Z_AXIS_FREEROTATION : SphericalInterpolationHelper.eSphericalInterpType.Z_AXIS_ROTATION;
            double Errorz = Globals.DegToRad(settings._targetConfigSettings.AxisSettings.AngleZ);
            List<Matrix4> lsMatsInWobj0 = new List<Matrix4>();
            SphericalInterpolationHelper helper = new SphericalInterpolationHelper();
            helper.SetInterpConfiguration(interpType);
            foreach (TargetInfo targetInfo in listTargetInfo)
            {
                lsMatsInWobj0.Add(targetInfo.MatInWobj0);
            }
            // The helper rewrites the whole matrix list in place, with the Z offset in radians.
            helper.ApplyInterpolation(ref lsMatsInWobj0, Errorz);
            for (int i = 0; i < lsMatsInWobj0.Count; i++)
            {
                TargetInfo targetInfo = listTargetInfo[i];
                // The results are written back by index, so the helper's list order must match the
                // target order.
                targetInfo.MatInWobj0 = lsMatsInWobj0[i];
                listTargetInfo[i] = targetInfo;
            }
        }
    }
}
