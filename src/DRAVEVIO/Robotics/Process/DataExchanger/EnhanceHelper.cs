/*
 * Breaks a ProcessEntity into separate JSON entries for the process zip. ProcessTemp.Mapper first
 * builds a metadata object whose lists hold the entry names, and that metadata is written first.
 * Then come each operation, cutter, external axis, work object and model, the event library and
 * the speed and zone data, each under the name found at the matching position in the metadata.
 * Every stream is a UTF-8 JSON MemoryStream from SerializeHelper.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    /// <summary>
    /// 文件扩展的helper类
    /// 扩展文件在导出时将程序数据分割为独立的json并重新命名
    /// </summary>
    public static class EnhanceHelper
    {
        /// <summary>
        /// 为压缩包文件导出服务
        /// </summary>
        public static List<ExportStream> SplitProcess(ProcessEntity entity)
        {
            List<ExportStream> exportStreams = new List<ExportStream>();
            // Entry names come from this metadata, so its lists must line up one to one with the
            // entity's collections; an index that has no name there throws.
            var metadata = ProcessTemp.Mapper(entity);

            exportStreams.Add(new ExportStream
            {
                NameWithExtension = metadata.JsonFileName,
                Stream = SerializeHelper.JsonSerializeintoStream(metadata)
            });

            //program
            foreach (var program in entity.Data.ProgramCollection)
            {
                // Positions tie items to names: operation 2 of program 0 is written under
                // metadata.Data.ProgramCollection[0].Operations[2].
                int programIndex = entity.Data.ProgramCollection.IndexOf(program);

                foreach (var operation in program.Data.OperationList)
                {
                    int operationIndex = program.Data.OperationList.IndexOf(operation);
                    exportStreams.Add(new ExportStream
                    {
                        NameWithExtension = metadata.Data.ProgramCollection[programIndex].Operations[operationIndex],
                        Stream = SerializeHelper.JsonSerializeintoStream(operation)
                    });
                }
            }

            //cutter
            foreach (var cutter in entity.Data.CutterCollection)
            {
                int cutterIndex = entity.Data.CutterCollection.IndexOf(cutter);
                exportStreams.Add(new ExportStream
                {
                    NameWithExtension = metadata.Data.CutterCollection[cutterIndex],
                    Stream = SerializeHelper.JsonSerializeintoStream(cutter)
                });
            }

            //library
            exportStreams.Add(new ExportStream
            {
                NameWithExtension = metadata.Data.EventLibrary[0],
                Stream = SerializeHelper.JsonSerializeintoStream(entity.Data.EventLibrary)
            });

            //axis
            foreach (var exAxis in entity.Data.ExAxis)
            {
                int exAxisIndex = entity.Data.ExAxis.IndexOf(exAxis);
                exportStreams.Add(new ExportStream
                {
                    NameWithExtension = metadata.Data.ExAxis[exAxisIndex],
                    Stream = SerializeHelper.JsonSerializeintoStream(exAxis)
                });
            }

            //Wobj
            foreach (var wobj in entity.Data.WobjCollection)
            {
                int wobjIndex = entity.Data.WobjCollection.IndexOf(wobj);
                exportStreams.Add(new ExportStream
                {
                    NameWithExtension = metadata.Data.WobjCollection[wobjIndex],
                    Stream = SerializeHelper.JsonSerializeintoStream(wobj)
                });
            }

            //model
            foreach (var model in entity.Data.Layout.ModelData)
            {
                int glbIndex = entity.Data.Layout.ModelData.IndexOf(model);
                exportStreams.Add(new ExportStream
                {
                    NameWithExtension = metadata.Data.Layout.ModelData[glbIndex],
                    Stream = SerializeHelper.JsonSerializeintoStream(model)
                });
            }


            // Speed and zone data each become a single entry, and they close the list in that
            // order.
            exportStreams.Add(new ExportStream
            {
                NameWithExtension = metadata.Data.SysDataList.SpeedInfo,
                Stream = SerializeHelper.JsonSerializeintoStream(entity.Data.SysDataList.speedInfos)
            });

            exportStreams.Add(new ExportStream
            {
                NameWithExtension = metadata.Data.SysDataList.ZoneInfo,
                Stream = SerializeHelper.JsonSerializeintoStream(entity.Data.SysDataList.zoneInfos)
            });


            // SaveProcessFile adds the entries to the zip in the order of this list.
            return exportStreams;
        }
    }
}
