/*
 * Converts between process objects and JSON with Newtonsoft. It produces in-memory UTF-8 streams
 * for zip entries and parses a JSON string back into a ProcessEntity.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using Newtonsoft.Json;
using System.IO;
using System.Text;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    /// <summary>
    /// 序列化helper类
    /// </summary>
    public static class SerializeHelper
    {
        /// <summary>
        /// Json序列化某个对象至字节流
        /// </summary>
        /// <param name="object">序列化对象</param>
        /// <returns>字节流</returns>
        public static Stream JsonSerializeintoStream(object @object)
        {
            string jsonString = JsonConvert.SerializeObject(@object);
            // GetBytes writes no byte-order mark and the new stream starts at position 0; the
            // caller owns the stream and disposes it.
            return new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
        }

        /// <summary>
        /// 反序列化某个json格式的字符串到 ProcessEntity格式
        /// </summary>
        /// <param name="hmisyncJson">合并了同一类程序模块数据的Json字符串</param>
        /// <returns>ProcessEntity格式对象</returns>
        public static ProcessEntity JsonDeserializeintoMachProcess(string hmisyncJson)
        {
            // Malformed JSON throws JsonReaderException instead of returning a partial entity.
            return JsonConvert.DeserializeObject<ProcessEntity>(hmisyncJson, new JsonSerializerSettings
            {
                StringEscapeHandling = StringEscapeHandling.EscapeNonAscii
            });
        }
    }
}
