/*
 * Groups a process's configuration: its own ID, a PowerPacTag, the ID of the process it belongs
 * to, and localization, RobotStudio and file sub-configurations.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class MachConfiguration
    {
        /// <summary>
        /// 配置参数ID
        /// </summary>
        public Guid MachiningConfigID { get; set; }

        public PowerPacTag PowerPacTag { get; set; }

        /// <summary>
        /// 指向当前配置参数的工程指针
        /// </summary>
        public Guid RelatedProcessID { get; set; }

        /// <summary>
        /// 本地化相关配置参数
        /// </summary>
        public LocalizationConfiguration LocalizationConfig { get; set; }

        /// <summary>
        /// RobotStudio配置参数
        /// </summary>
        public RSConfiguration RSConfig { get; set; }

        /// <summary>
        /// 后处理文件配置参数
        /// </summary>
        public FileConfiguration FileConfig { get; set; }

        /// <summary>
        /// Nothing is created here, so PowerPacTag and the three sub-configurations start null and
        /// both Guids start as Guid.Empty.
        /// </summary>
        public MachConfiguration()
        {
        }

    }
}
