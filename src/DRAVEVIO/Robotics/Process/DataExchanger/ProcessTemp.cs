/*
 * Converts a ProcessEntity into a versioned ProcessTemp. The constructor is private, so the static
 * Mapper is the only way to create one. The constructor copies the header fields and tags the
 * result "v2". Init then rebuilds the process data as a ProcessDataTemp: programs stay as objects,
 * while operations, models, external axes, cutters and work objects become "<name>.<kind>"
 * file-name strings. All whitespace is removed from names first, and for every kind except
 * programs this rewrites the source objects in place.
 */
using System;
using System.Text.RegularExpressions;
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using Newtonsoft.Json;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    public class ProcessTemp : DRAVEVIO.Robotics.Process.Machining.CommonData.MachObject
    {
        /// <summary>
        /// Written to JSON as the enum member's name rather than its number.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SourceofData DataFromFlag { get; set; }

        public string JsonFileName { get; set; }

        public string Version { get; set; }

        public ProcessDataTemp Data { get; set; }

        private ProcessTemp(ProcessEntity processEntity)
        {
            this.Version = "v2";
            this.DataFromFlag = processEntity.DataFromFlag;
            this.DisplayName = processEntity.DisplayName;
            this.JsonFileName = processEntity.JsonFileName;
            this.ProperName = processEntity.ProperName;
            this.ClassLevel = processEntity.ClassLevel;
            this.ID = processEntity.ID;

            Init(processEntity.Data);
        }

        private void Init(DRAVEVIO.Robotics.Process.Machining.CommonData.ProcessData originData)
        {
            this.Data = new ProcessDataTemp();
            foreach(var program in originData.ProgramCollection)
            {
                // Program names are cleaned only on this copy, so the source program keeps its
                // original names.
                var programTemp = new ProcessDataTemp.ProgramTemp()
                {
                    DisplayName = DeleteBlank(program.DisplayName),
                    ProperName = DeleteBlank(program.ProperName),
                    ID = program.ID,
                    RelatedProcessID = program.RelatedProcessID,
                    ProgIndex = program.ProgIndex,
                    EnableHome = program.Data.EnableHome,
                    HP = program.Data.HP,
                };
                foreach (var operation in program.Data.OperationList)
                {
                    // Unlike programs, operations are renamed on the source entity itself. For
                    // example, "Rough Pass 1" becomes "RoughPass1" there, and the list gets
                    // "RoughPass1.operation".
                    operation.DisplayName = DeleteBlank( operation.DisplayName );
                    operation.ProperName = DeleteBlank( operation.ProperName );
                    programTemp.Operations.Add($"{operation.DisplayName}.operation");
                }
                this.Data.ProgramCollection.Add(programTemp);
            }
            // The robot data list is shared rather than copied, so a later change made through
            // either object is seen by both.
            this.Data.Layout.RobotData = originData.Layout.RobotData;
            foreach (var model in originData.Layout.ModelData) 
            {
                model.DisplayName = DeleteBlank(model.DisplayName);
                model.ProperName = DeleteBlank(model.ProperName);
                this.Data.Layout.ModelData.Add($"{model.DisplayName}.model");
            }
            foreach (var exaxis in originData.ExAxis) 
            {
                exaxis.DisplayName = DeleteBlank(exaxis.DisplayName);
                exaxis.ProperName = DeleteBlank(exaxis.ProperName);
                this.Data.ExAxis.Add($"{exaxis.DisplayName}.exaxis");
            }
            // Exactly one fixed event library entry is added, whatever the source holds.
            this.Data.EventLibrary.Add("eventlibrary0.event");
            foreach (var cutter in originData.CutterCollection) 
            {
                cutter.DisplayName = DeleteBlank(cutter.DisplayName);
                cutter.ProperName = DeleteBlank(cutter.ProperName);
                this.Data.CutterCollection.Add($"{cutter.DisplayName}.cutter");
            }
            foreach (var wobj in originData.WobjCollection) 
            {
                wobj.DisplayName = DeleteBlank(wobj.DisplayName);
                wobj.ProperName = DeleteBlank(wobj.ProperName);
                this.Data.WobjCollection.Add($"{wobj.DisplayName}.wobj");
            }
            // Only null is tested, so an empty speed or zone list still yields a file name. When
            // the list is null, the field keeps its empty-string default.
            if(originData.SysDataList.speedInfos != null)
            {
                this.Data.SysDataList.SpeedInfo = "speedInfo.sys";
            }
            if(originData.SysDataList.zoneInfos != null)
            {
                this.Data.SysDataList.ZoneInfo = "zoneInfo.sys";
            }

        }

        /// <summary>
        /// \s matches spaces, tabs and line breaks anywhere in the string. A null name makes
        /// Regex.Replace throw ArgumentNullException, and two names that differ only in whitespace
        /// map to the same file name.
        /// </summary>
        private string DeleteBlank(string res)
        {
            return Regex.Replace(res, @"\s", "");
        }

        public static ProcessTemp Mapper(ProcessEntity processEntity)
        {
            return new ProcessTemp(processEntity);
        }
    }
}
