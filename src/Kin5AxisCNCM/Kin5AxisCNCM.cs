using DRAVEVIO.Robotics.Math;

namespace Kin5AxisCNCM
{
    /// <summary>
    /// The layout of a four- or five-axis machine: which rotary axes turn the head and which the
    /// table.
    /// </summary>
    public enum MachineType
    {
        _5_Axis_Dual_Head,
        _5_Axis_Dual_Table,
        _5_Axis_Head_Table,
        _4_Axis_Head,
        _4_Axis_Table
    }

    /// <summary>
    /// The plane a rotary axis turns in; OTHER when its vector is none of the main axes.
    /// </summary>
    public enum RotoaryAxisPlane
    {
        XY,
        YZ,
        ZX,
        OTHER
    }

    public enum RotoaryAxisType
    {
        None,
        Head,
        Table
    }

    public enum AxisRotation
    {
        STANDARD,
        REVERS
    }

    /// <summary>
    /// The letter of a rotary axis, in alphabetical order so that a letter maps by its offset
    /// from A.
    /// </summary>
    public enum RotoaryAxisName
    {
        A,
        B,
        C
    }

    /// <summary>
    /// One rotary axis of the machine, as a machine kinematics file describes it.
    /// </summary>
    public class RotaryAxis
    {
        public RotoaryAxisName axis_name;
        public RotoaryAxisType axis_type;
        public AxisRotation axis_rotation;
        public RotoaryAxisPlane axis_plane;
        public Vector3 axis_vector;
        public Vector3 axis_center_offset;
    }

    /// <summary>
    /// The kinematics of a four- or five-axis machine: its layout, the pivot distance of the head
    /// and its two rotary axes.
    /// </summary>
    public class Kin5AxisData
    {
        public MachineType Type;
        public double pivot_distance;
        public RotaryAxis Axis4;
        public RotaryAxis Axis5;
    }
}
