/*
 * Describes a robot flange by its name plus two SMatrix4 offsets, one relative to the robot base
 * and one to world coordinates. Neither matrix is created here, so both start null.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Newtonsoft.Json;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class SFlange
    {
        private Flange RS_Edition;
        /// <summary>
        /// 机器人法兰名称
        /// </summary>
        public string FlangeName { get; set; }
        /// <summary>
        /// 机器人法兰局部相对机器人Base的偏移矩阵
        /// </summary>
        public SMatrix4 Offset { get; set; }
        /// <summary>
        /// 机器人法兰相对世界坐标系的偏移矩阵
        /// </summary>
        public SMatrix4 GlobalMatrix { get; set; }
    }
}
