using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// The settings objects of 005 (target configuration, station settings, RAPID generator) are
    /// binary serializable only; the model keeps them as bytes in its XML.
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
    }
}
