using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.App
{
    /// <summary>
    /// Reads and writes whole objects of type T to files as XML. Load can also read the Binary
    /// format, written by the runtime's binary formatter, for which T must be Serializable.
    /// </summary>
    public class XMLSerializer<T>
    {
        /// <summary>
        /// Reads an XML file. A missing file or text that is not a T throws, so callers that can
        /// meet such files catch the exception.
        /// </summary>
        public static T Load(string path)
        {
            return Load(path, SerializedFormat.Document);
        }

        public static T Load(string path, SerializedFormat format)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                if (format == SerializedFormat.Binary)
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    return (T)formatter.Deserialize(stream);
                }

                XmlSerializer serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Writes obj as XML, replacing any file of that name. The folder must already exist.
        /// </summary>
        public static void Save(T obj, string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(stream, obj);
            }
        }
    }
}
