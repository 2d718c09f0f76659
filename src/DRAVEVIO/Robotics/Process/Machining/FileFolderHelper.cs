/*
 * Small file helpers: parse YAML text into an untyped object, create a missing subfolder, and
 * write named module contents to files.
 */
using DRAVEVIO.Robotics.RobotStudio;
using Newtonsoft.Json;
using System.IO;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class FileFolderHelper
    {
        public static dynamic LoadYml(string source)
        {
            var input = new StringReader(source);
            var deserializer = new YamlDotNet.Serialization.Deserializer();
            return deserializer.Deserialize(input);
        }
        public static void CreateFolder(string folder, string parentDir)
        {
            string temp_dir = Path.Combine(parentDir, folder);
            if (!Directory.Exists(temp_dir))
            {
                Directory.CreateDirectory(temp_dir);
            }
        }
        /// <summary>
        /// Items are bound at run time, so each needs a name and a content member; a missing member
        /// throws only when that item is reached.
        /// </summary>
        public static void WriteSubMod(string path, dynamic mods)
        {
            if (mods == null) return;
            for (int i = 0; i < mods.Length; i++)
            {
                WriteMod(path, mods[i]);
            }
        }
        public static void WriteMod(string path, dynamic mod)
        {
            if (mod == null) return;
            path = System.IO.Path.Combine(path, mod.name);
            // StreamWriter replaces any existing file at this path.
            using (var sw = new StreamWriter(path))
            {
                sw.WriteLine(mod.content);
            }
        }
    }

}
