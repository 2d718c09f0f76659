/*
 * Holder for localization settings. It declares no members, so every instance serializes as an
 * empty object.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    /// <summary>
    /// 与本地化相关配置参数
    /// </summary>
    public class LocalizationConfiguration
    {

        public LocalizationConfiguration()
        {
        }
    }
}
