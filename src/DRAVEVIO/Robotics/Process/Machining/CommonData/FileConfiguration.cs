/*
 * Holds the gcode rule and export rule file names used by post-processing. The empty constructor
 * leaves both null until they are set.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    /// <summary>
    /// 后处理系统文件配置参数
    /// </summary>
    public class FileConfiguration
    {
        /// <summary>
        /// gcoderule文件名
        /// </summary>
        public string GcoderuleFileName { get; set; }
        /// <summary>
        /// exportrule文件名
        /// </summary>
        public string ExportruleFileName { get; set; }

        public FileConfiguration()
        {
        }
    }
}
