/*
 * Models external mechanisms of the station and their joints. Assigning MechanismName looks the
 * unit up in the active station task and goes through MechanicalUnit, whose setter always calls
 * InitJoints so a subclass can build its Joint array. ExternalAxisFactory only yields a
 * LinearTrack, and only for external-axis units that RAHelper classifies as a track. RotaryTable
 * builds no joints.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 外部关节.
    /// </summary>
    [Serializable]
    public abstract class ExternalAxis
    {
        /// <summary>
        /// 名称.
        /// </summary>
        public string MechanismName
        {
            // Yields null when no unit is set.
            get => MechanicalUnit?.Mechanism.Name;
            // Setting the name depends on Station.ActiveStation having an active task at that
            // moment.
            set => MechanicalUnit = RAHelper.GetExternalAxisUnit(Station.ActiveStation.ActiveTask, value);
        }

        /// <summary>
        /// 机械单元.
        /// </summary>
        public RsMechanicalUnit MechanicalUnit
        {
            get => _unit;
            // Every assignment, including null, triggers InitJoints.
            set { _unit = value; InitJoints(); }
        }

        /// <summary>
        /// 机械单元.
        /// </summary>
        protected RsMechanicalUnit _unit;

        /// <summary>
        /// 关节
        /// </summary>
        public Joint[] Joints { get; set; }

        /// <summary>
        /// 初始化关节
        /// </summary>
        protected abstract void InitJoints();
    }

    /// <summary>
    /// 定位器.
    /// </summary>
    [Serializable]
    public class RotaryTable : ExternalAxis
    {
        /// <summary>
        /// 初始化关节
        /// </summary>
        protected override void InitJoints()
        {

        }
    }

    /// <summary>
    /// 导轨.
    /// </summary>
    [Serializable]
    public class LinearTrack : ExternalAxis
    {
        /// <summary>
        /// 关节对应的坐标轴.
        /// </summary>
        public static readonly Axis[,] AxisOfJoint = new Axis[3, 2]
        {
            {Axis.X, Axis.Undefined },
            {Axis.X, Axis.X },
            {Axis.X, Axis.Y },
        };

        /// <summary>
        /// 初始化关节.
        /// </summary>
        protected override void InitJoints()
        {
            // Joints are built only once: if Joints already exists, assigning another unit keeps
            // the old array.
            if (_unit != null && Joints == null)
            {
                int logicalAxisCount = _unit.GetLogicalAxis().Length;
                Joints = new Joint[logicalAxisCount];
                for (int iJoint = 0; iJoint < logicalAxisCount; iJoint++)
                {
                    // Names use one-based joint numbers after the mechanism name, e.g. a mechanism
                    // called Track gives Track:J1.
                    Joint joint = new Joint(iJoint, $"{MechanismName}:J{1 + iJoint}");
                    // The axis comes from the table row for the axis count. One axis gives X; two
                    // give X, X; three give X, Y and then Undefined for the third, since the table
                    // has two columns. The rows cover one to three logical axes.
                    joint.Axis = iJoint < AxisOfJoint.GetLength(1) ? AxisOfJoint[logicalAxisCount - 1, iJoint] : Axis.Undefined;
                    Joints[iJoint] = joint;
                }

                // With three axes, the second joint (index 1) is marked as reversed.
                if (logicalAxisCount == 3)
                {
                    Joints[1].Reverse = true;
                }
            }
        }
    }

    /// <summary>
    /// 关节.
    /// </summary>
    public class Joint
    {
        /// <summary>
        /// 索引.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 名称.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 该关节所在轴.
        /// </summary>
        public Axis Axis { get; set; }

        public bool Reverse { get; set; }

        public Joint(int index, string name)
        {
            Index = index;
            Name = name;
        }

        /// <summary>
        /// 字符串.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// 外部关节工厂.
    /// </summary>
    public class ExternalAxisFactory
    {
        /// <summary>
        /// 创建.
        /// </summary>
        public static ExternalAxis Create(RsMechanicalUnit unit)
        {
            // Returns null for a null unit, for a mechanism that is not an external axis, and for
            // an external axis that is not a track.
            ExternalAxis ex = null;
            if (unit != null)
            {
                if (unit.Mechanism.MechanismType == MechanismType.ExternalAxis)
                {
                    if (RAHelper.IsTrack(unit))
                    {
                        ex = new LinearTrack();
                        ex.MechanicalUnit = unit;
                    }
                }
            }
            return ex;
        }
    }
}
