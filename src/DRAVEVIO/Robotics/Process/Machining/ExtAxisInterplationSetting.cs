/*
 * Serializable settings for external-axis interpolation, plus the robot configuration triple.
 * ExtAxisInterplationSetting holds the common type, current value and name. Its XmlInclude
 * attributes let XmlSerializer handle positioner and track subclasses through base-typed
 * references. Subclasses override Clone to copy themselves, and their formateCurrent methods copy
 * the field chosen by the interpolation type into CurrentValue.
 */
using System;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 位置器或者导轨插补信息设置基类，
    /// 基于继承，派生出了类PositionerInterpolationSetting和TrackInterpolationSetting
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(PositionerInterpolationSetting))]
    [XmlInclude(typeof(TrackInterpolationSetting))]
    public class ExtAxisInterplationSetting
    {
        /// <summary>
        /// 表示位置器或导轨,自己实现的时候这样两个如果相同可以直接运行，不同可以通过Convert运行
        /// </summary>
        public SettingType SettingType;
        public double CurrentValue;
        public string Name = string.Empty;

        public virtual ExtAxisInterplationSetting Clone()
        {
            return null;
        }

        /// <summary>
        /// Does not override object.Equals. It compares type, exact current value and name, and
        /// setting must not be null.
        /// </summary>
        public bool Equals(ExtAxisInterplationSetting setting)
        {
            return (this.SettingType == setting.SettingType && this.CurrentValue == setting.CurrentValue && this.Name == setting.Name);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// 机器人config选项的封装
    /// </summary>
    [Serializable]
    public class RobotConfig
    {
        /// <summary>
        /// config图标部分，据此可以确定具体是哪个解
        /// </summary>
        public int[] config = new int[3];

        public RobotConfig()
        {
            config[0] = 0;
            config[1] = 0;
            config[2] = 0;
        }

        /// <summary>
        /// Copies the three entries into the new instance's own array, so a clone never shares its
        /// array with the original.
        /// </summary>
        public RobotConfig(RobotConfig oldConfig)
        {
            config[0] = oldConfig.config[0];
            config[1] = oldConfig.config[1];
            config[2] = oldConfig.config[2];
        }

        public RobotConfig Clone()
        {
            return new RobotConfig(this);
        }
    }

    /// <summary>
    /// 位置器的插补类型
    /// </summary>
    [Serializable]
    public class PositionerInterpolationSetting : ExtAxisInterplationSetting
    {
        /// <summary>
        /// 位置器插补类型，0 指定定位角度 1 指定起止角度 通过定位角度过渡 2 指定起止角度  通过姿态过渡 3 起止角度
        /// </summary>
        public int type;
        /// <summary>
        /// 固定角度
        /// </summary>
        public double FixedValue;
        /// <summary>
        /// 两点位置角度限制
        /// </summary>
        public double PositionValue;
        /// <summary>
        /// 两点姿态角度限制，当操作旋转工具从进刀到吃刀布置乱时使用
        /// </summary>
        public double orientationValue;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. This one leaves SettingType at
        /// the enum's default value and Name empty.
        /// </summary>
        public PositionerInterpolationSetting()
        {

        }

        public PositionerInterpolationSetting(string name)
        {
            this.SettingType = SettingType.POSITIONER;
            this.Name = name;
        }

        public PositionerInterpolationSetting(PositionerInterpolationSetting oldConfig)
        {
            type = oldConfig.type;
            this.SettingType = oldConfig.SettingType;
            CurrentValue = oldConfig.CurrentValue;
            FixedValue = oldConfig.FixedValue;
            PositionValue = oldConfig.PositionValue;
            orientationValue = oldConfig.orientationValue;
            Name = oldConfig.Name;
        }

        /// <summary>
        /// Type 0 takes FixedValue, 1 takes PositionValue and 2 takes orientationValue. Any other
        /// type, such as 3, leaves CurrentValue unchanged.
        /// </summary>
        public void formateCurrent()
        {
            if (type == 0)
            {
                CurrentValue = FixedValue;
            }
            else if (type == 1)
            {
                CurrentValue = PositionValue;
            }
            else if (type == 2)
            {
                CurrentValue = orientationValue;
            }
        }

        public override ExtAxisInterplationSetting Clone()
        {
            return new PositionerInterpolationSetting(this);
        }

    }
}
