/*
 * Serializable tool-roll options: an interpolation type, a Z angle used with Z_AXIS_ROTATION, a
 * flag to disable Z rotation, and the first target's workobject-0 matrix with a string describing
 * it.
 */
using DRAVEVIO.Robotics.Math;
using System;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 工具滚转控制
    /// </summary>
    [Serializable]
    public class ToolRollSetting
    {
        /// <summary>
        /// 为了两边的工具Z轴想保持一致，保持第一个的工具Z轴方向不变，同时处理其它解的时候，从第一个解开始挨个处理，因此需要将第一个
        /// 解的工具矩阵记录下来
        /// </summary>
        public bool NoZRotation = false;
        /// <summary>
        /// The matrix is excluded from serialization, so only FirstMatInfo survives a save and
        /// load.
        /// </summary>
        [XmlIgnore]
        [NonSerialized]
        public Matrix4 FirstMatInWobj0;
        /// <summary>
        /// 存储第一个目标点信息，在导出文件时可以自动算出来，判断如果两个配置的该值相同，则认为改配置相同
        /// </summary>
        public string FirstMatInfo;

        public ToolRollInterpolationType Type = ToolRollInterpolationType.Z_AXIS_ROTATION;

        /// <summary>
        /// 在Type==Z_AXIS_ROTATION时有效
        /// 角度范围-360~360
        /// </summary>
        public double AngleZ = 180;

        public ToolRollSetting()
        {

        }

        public ToolRollSetting(ToolRollSetting oldConfig)
        {
            Type = oldConfig.Type;
            NoZRotation = oldConfig.NoZRotation;
            AngleZ = oldConfig.AngleZ;
            FirstMatInWobj0 = oldConfig.FirstMatInWobj0;
            FirstMatInfo = oldConfig.FirstMatInfo;
        }

        public ToolRollSetting Clone()
        {
            return new ToolRollSetting(this);
        }

        /// <summary>
        /// Equality leaves out FirstMatInWobj0 and compares FirstMatInfo instead. AngleZ uses
        /// double.Equals, so NaN counts as equal to NaN.
        /// </summary>
        public bool Equals(ToolRollSetting setting)
        {
            return Type == setting.Type
                && NoZRotation == setting.NoZRotation
                && AngleZ.Equals(setting.AngleZ)
                && FirstMatInfo == setting.FirstMatInfo;
        }
    }
}
