using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Reads export rule libraries. The XML libraries are ExportRuleLibrary objects written by the
    /// XML serializer; the YAML libraries of the system export library are only checked here.
    /// </summary>
    public static class ExportRuleLibraryBuilder
    {
        /// <summary>
        /// The system export library, in the Machining folder beside the add-in's own folder. The
        /// add-in ships its default rule library there.
        /// </summary>
        public static string SystemExportLibraryDir
        {
            get
            {
                string systemLibDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..\\Machining");
                return Path.Combine(systemLibDir, "System Library", "System Export Library");
            }
        }

        /// <summary>
        /// Deserializes an ExportRuleLibrary from the given file. Read and parse failures throw.
        /// </summary>
        static ExportRuleLibrary ReadXmlTemplate(string FileName)
        {
            using (TextReader txtReader = new StreamReader(FileName))
            {
                XmlTextReader reader = new XmlTextReader(txtReader);
                XmlSerializer deserializer = new XmlSerializer(typeof(ExportRuleLibrary));
                return (ExportRuleLibrary)deserializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// True when the file is an XML export rule library. Other XML files, such as the process
        /// parameters kept in the same folder, give false.
        /// </summary>
        public static bool CheckExportLibrary(string full_file_name)
        {
            try
            {
                return ReadXmlTemplate(full_file_name) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the file is YAML holding the Rules map that the export templates of the
        /// system export library are made of.
        /// </summary>
        public static bool CheckYAMLExportLibrary(string full_file_name)
        {
            try
            {
                IDictionary<object, object> library = FileFolderHelper.LoadYml(File.ReadAllText(full_file_name)) as IDictionary<object, object>;
                return library != null && library.ContainsKey("Rules");
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the folder if it is missing, then reads the library file from it. A missing or
        /// invalid file is logged and gives null.
        /// </summary>
        public static ExportRuleLibrary BuildInitLibrary(string strTemplateDir, string strFileName)
        {
            if (!Directory.Exists(strTemplateDir))
            {
                RAHelper.RACreateDirectory(strTemplateDir);
            }

            string file = Path.Combine(strTemplateDir, strFileName);
            try
            {
                return ReadXmlTemplate(file);
            }
            catch (Exception e)
            {
                RALogger.Error("{0} is not a valid export rule library: {1}", file, e.Message);
                return null;
            }
        }
    }
}
