/*
 * Builds external-axis interpolators from PathConvertSettings. A rotary-table interpolator needs a
 * table in the station and a PositionerInterpolationSetting in slot 0 of ExAxisSetting. Track
 * interpolators come from TrackInterpolationSetting entries in slots 1 onward when a track exists.
 * Table frames go through MatM2MM first, and the positioner type integer is cast straight to
 * EnumStrategyType.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public static class InterpolaterHelper
    {
        /// <summary>
        /// Returns null when there is no rotary table or slot 0 is not a positioner setting. Angle
        /// limits are fixed at -180 to 180, and the axis index is the first entry of
        /// ExAxisIndexList.
        /// </summary>
        public static RotaryTableInterpolater MakeRotaryTableInterpolater(PathConvertSettings settings)
        {
            RotaryTableInterpolater interpolater = null;
            if (settings._robotConfigSettings.RotaryTable != null) //工装变位机
            {
                PositionerInterpolationSetting positionerSetting = settings._targetConfigSettings.ExAxisSetting[0] as PositionerInterpolationSetting;

                if (positionerSetting != null)
                {
                    Matrix4 mat = settings._robotConfigSettings.RotaryTable.BaseFrame.GlobalMatrix;
                    TargetInfoHelper.MatM2MM(ref mat);
                    interpolater = new RotaryTableInterpolater(mat, settings._robotConfigSettings.ExAxisIndexList[0], -180, 180, (EnumStrategyType)positionerSetting.type);
                }
            }

            return interpolater;
        }

        public static System.Collections.Generic.List<ExAxisInterpolater> MakeExAxisInterplaters(PathConvertSettings
            settings)
        {

          // The rotary-table interpolator, if any, comes first, followed by track interpolators in
          // ExAxisSetting slot order.
          System.Collections.Generic.List<ExAxisInterpolater> eiList = new System.Collections.Generic.List<ExAxisInterpolater>();

            if (settings._robotConfigSettings.RotaryTable != null) //工装变位机
            {
                PositionerInterpolationSetting positionerSetting = settings._targetConfigSettings.ExAxisSetting[0] as PositionerInterpolationSetting;

                if (positionerSetting != null)
                {
                    Matrix4 mat = settings._robotConfigSettings.RotaryTable.BaseFrame.GlobalMatrix;
                    TargetInfoHelper.MatM2MM(ref mat);
                    RotaryTableInterpolater rtint = new RotaryTableInterpolater(mat, settings._robotConfigSettings.ExAxisIndexList[0], -180, 180, (EnumStrategyType)positionerSetting.type);
                    eiList.Add(rtint);
                }
                  
            }

            // Slot 1 must be non-null to enter; the loop then skips null and non-track entries.
            // ExAxisSetting is only indexed here when a track exists, and then it needs at least
            // two entries.
            if (settings._robotConfigSettings.Track != null && settings._targetConfigSettings.ExAxisSetting[1] != null) //导轨
            {
                for (int i = 1; i < settings._targetConfigSettings.ExAxisSetting.Length; i++)
                {
                    if (settings._targetConfigSettings.ExAxisSetting[i] != null && settings._targetConfigSettings.ExAxisSetting[i] is TrackInterpolationSetting)
                    {
                        TrackInterpolationSetting trackSetting = settings._targetConfigSettings.ExAxisSetting[i] as TrackInterpolationSetting;
                        // Each track interpolator copies indices, mode, start and end offsets and
                        // the return value from its setting. TrackOffset takes CurrentValue, which
                        // formateCurrent sets from the mode.
                        LinearTrackInterpolater interpolater = new LinearTrackInterpolater();
                        interpolater.JointIndex = trackSetting.JointIndex;
                        interpolater.ExternalAxisIndex = trackSetting.ExternalAxisIndex;
                        interpolater.Mode = trackSetting.mode;
                        interpolater.TrackOffset = trackSetting.CurrentValue;
                        interpolater.FirstTargetOffset = trackSetting.StartDis;
                        interpolater.LastTargetOffset = trackSetting.EndDis;
                        interpolater.ReturnValve = trackSetting.ReturnValve;
                       eiList.Add(interpolater);
                    }
                }
            }

            return eiList;
        }


    }
}
