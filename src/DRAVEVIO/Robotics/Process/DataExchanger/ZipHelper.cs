using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    /// <summary>
    /// 压缩包操作类
    /// </summary>
    public class ZipHelper
    {
        /// <summary>
        /// 将序列化的数据流封装进压缩文件
        /// </summary>
        /// <param name="zipFilePath">需要创建的压缩包的路径</param>
        /// <param name="sourceExportStreams">序列化的数据流</param>
        public static void CreateZipFile(string zipFilePath, List<ExportStream> sourceExportStreams)
        {
            // FileMode.Create truncates any existing package.
            using (var zipStream = new FileStream(zipFilePath, FileMode.Create))
            {
                using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create, false))
                {
                    foreach (var sourceExportStream in sourceExportStreams)
                    {
                        var zipEntry = archive.CreateEntry(sourceExportStream.NameWithExtension, CompressionLevel.Optimal);
                        using (var targetStream = zipEntry.Open())
                        using (Stream sourceStream = sourceExportStream.Stream)
                        {
                            sourceStream.CopyTo(targetStream);
                            sourceStream.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 将路径为sourceFilePaths的文件封装进压缩文件
        /// </summary>
        /// <param name="zipFilePath">需要创建的压缩包的路径</param>
        /// <param name="sourceFilePaths">文件路径列表</param>
        /// <param name="removeSourceFile">是否保留源文件 - 默认为不保留</param>
        public static void CreateZipFile(string zipFilePath, List<string> sourceFilePaths, bool removeSourceFile = false)
        {
            using (var zipStream = new FileStream(zipFilePath, FileMode.Create))
            {
                using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create, false))
                {
                    foreach (var sourcePath in sourceFilePaths)
                    {
                        FileInfo fileInfo = new FileInfo(sourcePath);
                        var zipEntry = archive.CreateEntry(fileInfo.Name, CompressionLevel.Optimal);
                        using (var targetStream = zipEntry.Open())
                        using (FileStream sourceStream = fileInfo.OpenRead())
                        {
                            sourceStream.CopyTo(targetStream);
                            sourceStream.Close();
                        }
                        if (removeSourceFile)
                        {
                            fileInfo.Delete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 将序列化的数据流封装进压缩文件
        /// </summary>
        /// <param name="zipFilePath">需要创建的压缩包的路径</param>
        /// <param name="source">序列化的数据流</param>
        public static void AddStreamtoZipFile(string zipFilePath, ExportStream source)
        {
            using (var archive = System.IO.Compression.ZipFile.Open(zipFilePath, ZipArchiveMode.Update))
            {

                var zipEntry = archive.CreateEntry(source.NameWithExtension, CompressionLevel.Optimal);
                using (var targetStream = zipEntry.Open())
                using (Stream sourceStream = source.Stream)
                {
                    sourceStream.CopyTo(targetStream);
                    sourceStream.Close();
                }
            }
        }

        /// <summary>
        /// 将序列化的数据流封装进压缩文件
        /// </summary>
        /// <param name="zipFilePath">需要创建的压缩包的路径</param>
        /// <param name="sources">序列化的数据流</param>
        public static void AddStreamstoZipFile(string zipFilePath, List<ExportStream> sources)
        {
            using (var archive = System.IO.Compression.ZipFile.Open(zipFilePath, ZipArchiveMode.Update))
            {
                foreach (var source in sources)
                {
                    var zipEntry = archive.CreateEntry(source.NameWithExtension, CompressionLevel.Optimal);
                    using (var targetStream = zipEntry.Open())
                    using (Stream sourceStream = source.Stream)
                    {
                        sourceStream.CopyTo(targetStream);
                        sourceStream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// The archive is disposed on return, so the file is closed; First throws when no entry name
        /// contains ".json".
        /// </summary>
        public static string GetJsonfronZip(string fullPath)
        {
            using var zip = System.IO.Compression.ZipFile.OpenRead(fullPath);
            string jsonString;

            var json = zip.Entries.Where(x => x.Name.Contains(".json")).First();
            using (var reader = new StreamReader(json.Open(), Encoding.UTF8))
            {
                jsonString = reader.ReadToEnd();
            }
            return MergeParts(zip, jsonString);
        }

        /// <summary>
        /// A v2 package (as SaveProcessFile writes it) names each part's entry in the process entry:
        /// the parts are put back in their places, so that the result reads as one process. Other
        /// versions hold the whole process in that entry and are returned as they are.
        /// </summary>
        private static string MergeParts(ZipArchive zip, string jsonString)
        {
            JObject process = JObject.Parse(jsonString);
            if ((string)process["Version"] != "v2")
            {
                return jsonString;
            }
            Func<JToken, JToken> part = name =>
            {
                using (var reader = new StreamReader(zip.GetEntry((string)name).Open(), Encoding.UTF8))
                {
                    return JToken.Parse(reader.ReadToEnd());
                }
            };
            JObject data = (JObject)process["Data"];
            foreach (JObject program in data["ProgramCollection"])
            {
                program["Data"] = new JObject
                {
                    ["HP"] = program["HP"],
                    ["EnableHome"] = program["EnableHome"],
                    ["OperationList"] = new JArray(program["Operations"].Select(part))
                };
            }
            data["Layout"]["ModelData"] = new JArray(data["Layout"]["ModelData"].Select(part));
            foreach (string list in new[] { "ExAxis", "CutterCollection", "WobjCollection" })
            {
                data[list] = new JArray(data[list].Select(part));
            }
            data["EventLibrary"] = part(data["EventLibrary"][0]);
            JObject sysData = (JObject)data["SysDataList"];
            data["SysDataList"] = new JObject
            {
                ["speedInfos"] = (string)sysData["SpeedInfo"] == "" ? null : part(sysData["SpeedInfo"]),
                ["zoneInfos"] = (string)sysData["ZoneInfo"] == "" ? null : part(sysData["ZoneInfo"])
            };
            return process.ToString();
        }
    }
}
