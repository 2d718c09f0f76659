/*
 * Track variant of the external-axis interpolation setting. It holds a mode, fixed and distance
 * values, start and end offsets, a return value, and two indices: one within the track and one
 * among all external axes. formateCurrent copies the value belonging to the mode into
 * CurrentValue, which InterpolaterHelper passes on as the track offset.
 */
using DRAVEVIO.Robotics.Process.Motion;
using System;

namespace DRAVEVIO.Robotics.Process.Machining
{
    [Serializable]
    public class TrackInterpolationSetting : ExtAxisInterplationSetting
    {
        /// <summary>
        /// 导轨的类型
        /// </summary>
        public LinearTrackInterpolationMode mode;

        /// <summary>
        /// 固定导轨值
        /// </summary>
        public double FixedValue;

        /// <summary>
        /// 过渡偏离值
        /// </summary>
        public double DistanceValue;

        /// <summary>
        /// 起始段偏移
        /// </summary>
        public double StartDis;

        /// <summary>
        /// 结束段偏移
        /// </summary>
        public double EndDis;

        /// <summary>
        /// 返回值
        /// </summary>
        public double ReturnValve;

        /// <summary>
        /// 序号为第几个轴的序号是所有外部轴中的序号，与jointIndexInTrack不相同
        /// </summary>
        private int jointIndexInTrack;

        /// <summary>
        /// Both indices start at 0, SettingType keeps its default and Name stays empty.
        /// </summary>
        public TrackInterpolationSetting()
        {
            jointIndexInTrack = 0;
            externalAxisIndex = 0;
        }

        public int JointIndex
        {
            get => jointIndexInTrack;
            set => jointIndexInTrack = value;
        }

        private int externalAxisIndex;

        public int ExternalAxisIndex
        {
            get => externalAxisIndex;
            set => externalAxisIndex = value;
        }

        /// <summary>
        /// Marks the setting as TRACK. Mode and values keep their defaults until set.
        /// </summary>
        public TrackInterpolationSetting(string name, int jointIndexInTrack, int externalAxisIndex)
        {
            this.SettingType = SettingType.TRACK;
            this.Name = name;
            this.jointIndexInTrack = jointIndexInTrack;
            this.externalAxisIndex = externalAxisIndex;
        }

        /// <summary>
        /// Copy constructor behind Clone; it copies every field, including both indices.
        /// </summary>
        public TrackInterpolationSetting(TrackInterpolationSetting oldConfig)
        {
            mode = oldConfig.mode;
            this.SettingType = oldConfig.SettingType;
            CurrentValue = oldConfig.CurrentValue;
            FixedValue = oldConfig.FixedValue;
            DistanceValue = oldConfig.DistanceValue;
            StartDis = oldConfig.StartDis;
            EndDis = oldConfig.EndDis;
            ReturnValve = oldConfig.ReturnValve;
            Name = oldConfig.Name;
            jointIndexInTrack = oldConfig.jointIndexInTrack;
            externalAxisIndex = oldConfig.externalAxisIndex;
        }

        public override ExtAxisInterplationSetting Clone()
        {
            return new TrackInterpolationSetting(this);
        }

        public void formateCurrent()
        {
            // FIXED takes FixedValue and DISTANCE takes DistanceValue. Any other mode sets
            // CurrentValue to 0, whereas the positioner version leaves it unchanged for unknown
            // types.
            switch (mode)
            {
                case LinearTrackInterpolationMode.FIXED:
                    CurrentValue = FixedValue;
                    break;
                case LinearTrackInterpolationMode.DISTANCE:
                    CurrentValue = DistanceValue;
                    break;
                default:
                    CurrentValue = 0;
                    break;
            }
        }
    }
}
