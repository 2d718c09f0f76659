/*
 * Holds one named zone record, marked for both binary and protobuf-net serialization, and writes
 * it out as a zonedata declaration line.
 */
using System;
using ProtoBuf;
using System.Globalization;
namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 区域信息类，用于存储机器人TCP的区域参数
    /// 包含区域名称、TCP路径、姿态、附加轴等属性
    /// </summary>
    [Serializable, ProtoContract(SkipConstructor = true)]
    public class Zoneinfo
    {
        /// <summary>
        /// The protobuf tag numbers 1 to 7 identify the fields in stored data. With
        /// SkipConstructor, deserialization creates the object without running a constructor.
        /// </summary>
        [ProtoMember(1)]
        public string Name;
        [ProtoMember(2)]
        public double PathTcpPath;
        [ProtoMember(3)]
        public double PathOrientation;
        [ProtoMember(4)]
        public double PathExiAxis;
        [ProtoMember(5)]
        public double Orientation;
        [ProtoMember(6)]
        public double LinearAxis;
        [ProtoMember(7)]
        public double RotatingAxis;
        public override string ToString()
        {
            // The first element is always the literal FALSE, followed by the six numbers in field
            // order, each written with en-US formatting. For example, Name z1 with 10, 15, 15,
            // 1.5, 15 and 1.5 gives VAR zonedata z1 := [ FALSE, 10, 15, 15, 1.5, 15, 1.5 ];.
            return "VAR zonedata " + Name + " := "
                + "[ " +"FALSE" + ", "
                + PathTcpPath.ToString(new CultureInfo("en-US")) + ", "
                + PathOrientation.ToString(new CultureInfo("en-US")) + ", "
                + PathExiAxis.ToString(new CultureInfo("en-US")) + ", "
                + Orientation.ToString(new CultureInfo("en-US")) + ", "
                + LinearAxis.ToString(new CultureInfo("en-US")) + ", "
                + RotatingAxis.ToString(new CultureInfo("en-US")) + " ];";
        }
    }
}
