using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// The settings objects of 005 (target configuration, station settings, RAPID generator) are
    /// binary serializable only; the model keeps them as bytes in its XML. The libraries and
    /// templates are read from XML files.
    /// </summary>
    internal static class Persistence
    {
        internal static byte[] ToBytes(object value)
        {
            if (value == null)
            {
                return null;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return stream.ToArray();
            }
        }

        internal static T FromBytes<T>(byte[] data) where T : class
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }
            using (MemoryStream stream = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(stream) as T;
            }
        }

        /// <summary>The T of an XML file, or null when there is no such file or it cannot be read (logged).</summary>
        internal static T LoadXml<T>(string path) where T : class
        {
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                return XMLSerializer<T>.Load(path);
            }
            catch (System.Exception ex)
            {
                RALogger.Error("Load {0} failed: {1}", path, ex.Message);
                return null;
            }
        }
    }
}
