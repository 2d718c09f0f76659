/*
 * Generates RAPID modules from a YAML rule library and template by running a JavaScript rule
 * function in a Jint engine, then writes the returned modules under the active controller's HOME
 * folder. ExportRAPID builds an option object from the export parameters, serializes it to JSON
 * and passes it to the function mapped to the template name. Templates whose name contains "Large"
 * take the per-operation folder path through WriteLargeNumMods; all others go through WriteMods.
 * Both writers record folders and module names in shared fields, which ExportResults reads
 * afterwards, so it reflects the most recent export.
 */
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Jint;
using Jint.Native;
using Jint.Native.Object;
using Jint.Runtime;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using System.Diagnostics;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class RAPIDHelper
    {
        /// <summary>
        /// 自动生成的程序的文件夹路径
        /// </summary>
        private string _exportFolder;

        /// <summary>
        /// 自动生成的含Home字符串的模块路径
        /// </summary>
        private string _exportProgFolder;

        /// <summary>
        /// 自动生成的模块名称
        /// </summary>
        private List<string> _exportFiles;

        /// <summary>
        /// A single instance is kept and refreshed on every read of ExportResults, so callers
        /// receive the same object each time.
        /// </summary>
        private ExportResults _exportResults;

        public List<string> ExportFiles
        {
            get
            {
                return _exportFiles;
            }
        }

        public ExportResults ExportResults
        {
            get
            {
                // The summary text is rebuilt on each read from the current folder and file list.
                _exportResults.ExportFolder = _exportFolder;
                _exportResults.ExportInfo = GetExportInfo(_exportFolder, _exportFiles);
                _exportResults.ExportProgFolder = _exportProgFolder;
                return _exportResults;
            }
        }

        public RAPIDHelper()
        {
            // The folder starts empty and _exportProgFolder stays null until a matching program
            // has been written.
            _exportFolder = "";
            _exportFiles = new List<string>();
            _exportResults = new ExportResults();
        }

        /// <summary>
        /// The case-sensitive test for "Large" in templateFileName picks both the option type here
        /// and the writer used after the script runs.
        /// </summary>
        public void ExportRAPID(ExportParam exportParam, dynamic processInfo, string templateFileName)
        {
            // 加载规则库 Json 数据
            string fileFolderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"..\Machining");
            // Rule files are read from ..\Machining\System Library\System Export Library, relative
            // to the assembly's directory.
            string systemExportFolderPath = Path.Combine(Path.Combine(fileFolderPath, "System Library"), "System Export Library");
            dynamic ruleLibJson = FileFolderHelper.LoadYml(File.ReadAllText(Path.Combine(systemExportFolderPath, "Com_Export_Rules_Library.yml")));
            dynamic templateJson = FileFolderHelper.LoadYml(File.ReadAllText(Path.Combine(systemExportFolderPath, templateFileName)));
            dynamic exportOption;

            // 判断使用输出选项的类型
            if (templateFileName.Contains("Large"))
            {
                exportOption = new ExportLargeNumOption();
                exportOption.processInfo = processInfo;
                exportOption.tasks = TaskHelper.GetTasks();
                exportOption.largeNumRuleLib = templateJson;
                exportOption.commonRuleLib = ruleLibJson;
                exportOption.optActUnit = GetOptUnit(exportParam.AxisNames);
                // Only the large-number option also carries deactivation lines, built with
                // "DeactUnit" instead of the default "ActUnit".
                exportOption.optDeactUnit = GetOptUnit(exportParam.AxisNames, "DeactUnit");
            }
            else
            {
                exportOption = new ExportOption();
                exportOption.processInfo = processInfo;
                exportOption.commonRuleLib = ruleLibJson;
                exportOption.ruleLib = templateJson;
                exportOption.mainModName = exportParam.MainModName;
                exportOption.mainProcName = exportParam.MainProcName;
                // Target values are enabled when the template name contains lowercase "value".
                exportOption.isTargetValues = templateFileName.Contains("value");
                exportOption.isSplitByMaxLine = exportParam.IsSplitByMaxLine;
                exportOption.maxLine = GetMaxLineInMod(templateJson, exportParam.MaxLineInMod);
                exportOption.maxSize = GetMaxSizeInMod(exportParam.MaxSizeInMod);
                exportOption.optActUnit = GetOptUnit(exportParam.AxisNames);
            }

            // The JSON text is inserted directly into the script call below as a JavaScript object
            // literal argument.
            var commonRuleLibJson = JsonConvert.SerializeObject(exportOption);

            // 执行基于属性和属性值选择的机床代码生成规则
            string scriptContent = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"index.js"));
            // A new engine is created per export, and index.js is executed first so the rule
            // functions it defines exist before the call.
            Engine engine = new Engine();

            engine.Execute(scriptContent);
            // The function is looked up by template name, and its completion value must convert to
            // an object array or the cast throws; the writers then enumerate each element's
            // properties by name.
            dynamic exportContents = (System.Object[])engine.Execute($"{RuleLibInfo.RuleNameMethodNameMap[templateFileName]}({commonRuleLibJson})").GetCompletionValue().ToObject();

            if (templateFileName.Contains("Large"))
            {
                WriteLargeNumMods(exportParam, exportContents);
            }
            else
            {
                WriteMods(exportParam, exportContents);
            }
        }

        /// <summary>
        /// Only the entry whose progName equals "LN" plus the selected program is written, e.g.
        /// selected "P1" matches "LNP1". Each element of its oprLargeNumArray gets its own folder
        /// HOME\LNP1\&lt;oprName&gt;.
        /// </summary>
        private void WriteLargeNumMods(ExportParam exportParam, dynamic rapidContents)
        {
            _exportFiles.Clear();

            string progName = exportParam.SelectedProg;

            // 程序输出根路径为：Station.ActiveStation.ActiveTask.Parent.SystemPath, "HOME" 
            string workFolderPath = Path.Combine((Station.ActiveStation.ActiveTask.Parent as RsIrc5Controller).SystemPath, "HOME");

            // 获取代码
            for (int i = 0; i < rapidContents.Length; ++i)
            {
                dynamic mainModName = rapidContents[i].progName;

                if (mainModName != "LN" + progName)
                {
                    continue;
                }

                // 创建一级目录
                _exportProgFolder = Path.Combine(workFolderPath, mainModName);
                FileFolderHelper.CreateFolder(mainModName, workFolderPath);

                // 大量数据的子模块逐个写入各自的二级目录
                for (int n = 0; n < rapidContents[i].oprLargeNumArray.Length; n++)
                {
                    FileFolderHelper.CreateFolder(rapidContents[i].oprLargeNumArray[n].oprName, Path.Combine(workFolderPath, mainModName));

                    dynamic path = Path.Combine(workFolderPath, mainModName, rapidContents[i].oprLargeNumArray[n].oprName);

                    // The last path segment is the operation folder, so ...\HOME\LNP1\Op1 is
                    // recorded as "..\Op1:".
                    dynamic pathParts = path.Split('\\');
                    string subModName = string.Format("..\\{0}:", pathParts[pathParts.Length - 1]);
                    _exportFiles.Add(subModName);

                    // The "oprName" key is skipped so the operation's name is not written as a
                    // module.
                    WriteMod(path, rapidContents[i].oprLargeNumArray[n], "oprName");
                }

                // 记录导出主程序的根路径
                _exportFolder = Path.Combine(workFolderPath, mainModName);
            }
        }

        /// <summary>
        /// Writes the entry whose ProgramName equals the selected program into
        /// HOME\&lt;program&gt;\&lt;main module&gt;. If no entry matches, the folders and file list
        /// from an earlier export are left as they were.
        /// </summary>
        private void WriteMods(ExportParam exportParam, dynamic rapidContents)
        {
            string progName = exportParam.SelectedProg;

            string mainModName = exportParam.MainModName;

            // 程序输出根路径为：Station.ActiveStation.ActiveTask.Parent.SystemPath, "HOME" 
            string workFolderPath = Path.Combine((Station.ActiveStation.ActiveTask.Parent as RsIrc5Controller).SystemPath, "HOME");

            for (int i = 0; i < rapidContents.Length; ++i)
            {
                dynamic programName = rapidContents[i].ProgramName;

                if (programName != progName)
                {
                    continue;
                }

                // 创建一级目录
                _exportProgFolder = Path.Combine(workFolderPath, programName);
                FileFolderHelper.CreateFolder(programName, workFolderPath);
                // 创建二级目录
                FileFolderHelper.CreateFolder(mainModName, Path.Combine(workFolderPath, programName));
                // 用于写导出程序的多级目录
                dynamic path = Path.Combine(workFolderPath, programName, mainModName);
                // 记录导出主程序的根路径和导出的程序数量
                _exportFolder = path;
                // Clearing after the folders are created leaves only the module names of the last
                // matching program.
                _exportFiles.Clear();

                WriteMod(path, rapidContents[i]);
            }
        }

        /// <summary>
        /// Every property except ignoreType and nulls is written. A non-empty array is written as
        /// sub modules with each element's name recorded, a non-array value as one module under its
        /// name, and an empty array is skipped. The array test compares the runtime type name with
        /// "Object[]".
        /// </summary>
        private void WriteMod(string path, dynamic rapidContent, string ignoreType = "ProgramName")
        {
            foreach(KeyValuePair<string, dynamic> kv in rapidContent)
            {
                string opItemType = kv.Key;
                dynamic opItem = kv.Value;

                if(opItemType == ignoreType || opItemType == null || opItem == null)
                {
                    continue;
                }

                bool isObjectArray = opItem.GetType().Name == "Object[]";

                if(isObjectArray && opItem.Length > 0)
                {
                    _exportFiles.AddRange(GetSubModNames(opItem));
                    FileFolderHelper.WriteSubMod(path, opItem);
                }
                else if(opItem != null && !isObjectArray)
                {
                    _exportFiles.Add(opItem.name);
                    FileFolderHelper.WriteMod(path, opItem);
                }
            }
        }
        
        private List<string> GetSubModNames(dynamic mods)
        {
            List<string> subModNames = new List<string>();
            for (int i = 0; i < mods.Length; i++)
            {
                subModNames.Add(mods[i].name);
            }
            return subModNames;
        }

        /// <summary>
        /// Produces the success line, a blank line, the folder label with the folder on a
        /// tab-indented line, a blank line, then the files label with one tab-indented file per
        /// line.
        /// </summary>
        private string GetExportInfo(string exportFolder, List<string> exportFiles)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DRAVEVIO.Robotics.Process.App.Resources.ExportSuccessfullyDone);
            sb.AppendLine();

            sb.AppendFormat("{0}: \n\t", DRAVEVIO.Robotics.Process.App.Resources.ExportFolder);
            sb.AppendLine(exportFolder);
            sb.AppendLine();

            sb.AppendFormat("{0}:\n", DRAVEVIO.Robotics.Process.App.Resources.ExportFiles);
            exportFiles.ForEach(exportFile =>
            {
                sb.AppendFormat("\t{0}\n", exportFile);
            });

            return sb.ToString();
        }

        /// <summary>
        /// 获取模块中单文件可用的最大行数
        /// </summary>
        /// <param name="ruleLibJson"></param>
        /// <param name="maxLineInMod"></param>
        /// <returns></returns>
        private int GetMaxLineInMod(dynamic ruleLibJson, int maxLineInMod)
        {
            // The template must provide Rules.Group.Instruction as a string; each of its lines
            // reduces the limit by one.
            string instruction = ruleLibJson["Rules"]["Group"]["Instruction"];

            // For example 1000 with a three-line instruction gives 997; a trailing newline counts
            // as one more line.
            maxLineInMod -= instruction.Split('\n').Length;

            return maxLineInMod;
        }

        /// <summary>
        /// 获取模块中单文件可用的最大字节数，ASCII编码下为该数目的字符数
        /// </summary>
        /// <param name="maxSizeInMod"></param>
        /// <returns></returns>
        private int GetMaxSizeInMod(int maxSizeInMod)
        {
            // For example 65536 becomes 65535.
            return maxSizeInMod - 1;
        }

        /// <summary>
        /// Builds one instruction per axis, e.g. ["A","B"] gives "ActUnit A;\n        ActUnit B;".
        /// Lines after the first get eight spaces of indentation, and an empty list returns an
        /// empty string.
        /// </summary>
        private string GetOptUnit(List<string> axisNames, string oprAxis = "ActUnit")
        {
            string optActUnitInstructions = "";

            axisNames.ForEach(axisName =>
            {
                if (optActUnitInstructions != "")
                {
                    optActUnitInstructions += "        " + $"{oprAxis} {axisName};\n";
                }
                else
                {
                    optActUnitInstructions += $"{oprAxis} {axisName};\n";
                }
            });

            if (optActUnitInstructions != "")
            {
                // Drops the final newline so the caller's template controls what follows the last
                // instruction.
                optActUnitInstructions = optActUnitInstructions.Substring(0, optActUnitInstructions.Length - 1);
            }

            return optActUnitInstructions;
        }

        /// <summary>
        /// 判断选中的程序是否为空程序
        /// </summary>
        /// <param name="exportParam"></param>
        /// <param name="processInfo"></param>
        /// <returns></returns>
        public bool IsSelectedProgEmpty(ExportParam exportParam, dynamic processInfo)
        {
            // Stays false when no program has the selected name, so only a found program with zero
            // operations counts as empty.
            bool isEmpty = false;
            string selectedProgName = exportParam.SelectedProg;

            foreach(dynamic program in processInfo.ProgramCollection.Data)
            {
                if(program.ProperName == selectedProgName)
                {
                    if(program.OperationList.Data.Count == 0)
                    {
                        isEmpty = true;
                    }

                    // Only the first program with a matching name is checked.
                    break;
                }
            }

            return isEmpty;
        }
    }
}
