/*
 * Turns machining robot paths into controller program modules (.mod text files) and writes them to
 * disk. GenerateRapid and GenerateVCRapid share one flow. Init resets the per-run state. The work
 * objects, tools, process parameters and speeds used by each operation are then collected.
 * pvPrepareRapidProgram turns every operation into instruction lines, with an optional target
 * definition per move. The lines are written either inline in one main module or in numbered
 * sub-modules that a main module lists. The collected lists, the rule library and
 * exportUserLocalAtts are instance state that every step reads and changes, so one instance can
 * serve only one generation at a time.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Holds the export settings, the template location and the zone list, which persist across
    /// serialization. Everything else is per-run state that Init rebuilds at the start of each
    /// generation.
    /// </summary>
    [Serializable]
    public class RapidGenerator
    {
        /// <summary>
        /// Prefix for speed entries created from path speeds, giving vNC1, vNC2 and so on;
        /// PrepareSpeedList picks the lowest free number.
        /// </summary>
        public const string kSpeedPrefix = "vNC"; 
        /// <summary>
        /// Name given to the zone entry that AddCustomizedZone appends to ZoneList.
        /// </summary>
        public const string kCustomizedZoneName = "customized_zone";

        /// <summary>
        /// Module names, without extension, produced by the last generation. Both generate methods
        /// return this same list instance, so Init's Clear also empties any list handed back by an
        /// earlier call.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private List<string> _listExportFiles;
        public List<string> ListExportFiles
        {
            get
            {
                return _listExportFiles;
            }
        }

        /// <summary>
        /// Persistent settings. GenerateRapid writes straight into them, while GenerateVCRapid
        /// works on a clone.
        /// </summary>
        public ExportSettings _ExportSettings = new ExportSettings();


        /// <summary>
        /// Event names whose .mod files are copied next to the main module after it is written;
        /// pvPrepareRapidProgram adds each name only once.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private List<string> _listCopyFiles;

        /// <summary>
        /// Target-definition module names created by pvSaveSubProgramToFile; the split paths append
        /// them after the program modules in the returned list.
        /// </summary>
        [NonSerialized]
        private List<string> _listTtargetFiles;

        /// <summary>
        /// Rule library built from TemplateFullPath in Init; the instruction builders and every
        /// file writer read from it.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private ExportRuleLibrary _ruleLibrary;

        /// <summary>
        /// Mutable per-run state shared by the writers: the current speed name, the first and last
        /// operation flags, the split count and the current sub-module and sub-routine names.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private ExportUserLocalAtts exportUserLocalAtts = new ExportUserLocalAtts();


        /// <summary>
        /// Null until set or first read; the TemplateFileName getter then supplies the default
        /// library file name.
        /// </summary>
        private string _templateFileName;
        private string _templateDir;
        /// <summary>
        /// Created lazily by the ZoneList getter, so callers never receive null.
        /// </summary>
        private List<Zoneinfo> _zoneList;
        private StationSetting _stationSetting;
       
        /// <summary>
        /// Set by Init to the caller's list object, so speeds added during a run also show up in
        /// that caller's list.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private List<Speedinfo> _speedList;

        /// <summary>
        /// 工件坐标信息列表
        /// </summary>
        [NonSerialized, XmlIgnore]
        private List<WorkObjectInfo> _wobjInfoList;

        /// <summary>
        /// 所有导出程序中使用到的工具数据列表
        /// </summary>
        [NonSerialized, XmlIgnore]
        private List<MachToolDataInfo> _toolInfoList;

        /// <summary>
        /// Distinct (behavior, value) pairs taken from the UDE attributes on path nodes; written to
        /// the main module's data section.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private List<ProcessParameter> _processParameterList;

        /// <summary>
        /// Defaults to line-count splitting with a 2000-line limit per module.
        /// CalcMaxLineNumInSubFile later subtracts the template lines from that limit.
        /// </summary>
        public RapidGenerator()
        {
            _ExportSettings.exportUserDefinedAtts.Max = 2000;
            _ExportSettings.exportUserDefinedAtts.MaxType = (int)enumMaxType.MAXLINE;
        }

        /// <summary>
        /// 模板目录
        /// </summary>
        public string TemplateDir
        {
            // Unset, it is the system export library, where the default rule library ships.
            get { return _templateDir ?? ExportRuleLibraryBuilder.SystemExportLibraryDir; }
            // Setting the directory also re-picks TemplateFileName from the .xml files found
            // there.
            set { _templateDir = value; pvSetTemplateName(); }
        }

        /// <summary>
        /// Scans TemplateDir for .xml files and takes the first one, in Directory.GetFiles order,
        /// that CheckExportLibrary accepts. If the directory is missing or no file qualifies,
        /// TemplateFileName keeps its previous value.
        /// </summary>
        private void pvSetTemplateName()
        {
            string strDir = TemplateDir;

            if (Directory.Exists(strDir))
            {
                string[] files = Directory.GetFiles(strDir, "*.xml");

                foreach (string file in files)
                {
                    if (ExportRuleLibraryBuilder.CheckExportLibrary(file))
                    {
                        TemplateFileName = file.Substring(file.LastIndexOf('\\') + 1);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 基准目录，模板目录、绑定程序文件目录
        /// </summary>
        public string BaseDir { get; set; }

        /// <summary>
        /// 模板文件名
        /// </summary>
        public string TemplateFileName 
        {
            get
            {
                // Falls back to the default rule library file name whenever nothing has been set.
                if (_templateFileName == null)
                {                   
                    _templateFileName = "Default_Export_Rules_Library.xml";                    
                }

                return _templateFileName;
            }
            set { _templateFileName = value; }
        }

        [XmlIgnore]
        public string EventSystemPath { get; set; }

        [XmlIgnore]
        public string EventUserPath {  get; set; }

        /// <summary>
        /// 模板全路径
        /// </summary>
        [XmlIgnore]        
        public string TemplateFullPath
        {
            get
            {
                // Path.Combine joins the two parts, e.g. directory D:\tpl and file Rules.xml give
                // D:\tpl\Rules.xml; Init loads this library.
                return Path.Combine(TemplateDir, TemplateFileName);
            }
        }

        /// <summary>
        /// 当前zone的列表集合
        /// </summary>        
        public List<Zoneinfo> ZoneList
        {
            // Lazily creates an empty list, so AddCustomizedZone can append even when no zones
            // were deserialized.
            get
            {
                if (_zoneList == null)
                {
                    _zoneList = new List<Zoneinfo>();
                }

                return _zoneList;
            }

            set
            {
                _zoneList = value;
            }
        }

        /// <summary>
        /// Builds the zone entry named kCustomizedZoneName with fixed path and orientation values;
        /// nothing checks whether ZoneList already holds one.
        /// </summary>
        private Zoneinfo CreateCustomizedZone()
        {
            return new Zoneinfo()
            {
                Name = RapidGenerator.kCustomizedZoneName,
                PathTcpPath = 1.0,
                PathOrientation = 15.0,
                PathExiAxis = 15.0,
                Orientation = 1.5,
                LinearAxis = 15.0,
                RotatingAxis = 1.5,
            };
        }

        /// <summary>
        /// Each call appends another entry, so repeated calls give duplicates with the same name.
        /// </summary>
        public void AddCustomizedZone()
        {
            ZoneList.Add(CreateCustomizedZone());
        }

        /// <summary>
        /// Derives the module and routine names from a file name. Any character outside 0-9, a-z,
        /// A-Z and underscore becomes an underscore, e.g. "part-1 v2" gives module Main_part_1_v2
        /// and sub-routine SubPath_part_1_v2.
        /// </summary>
        public void SetCNCFileName(string filename)
        {
            // check validity
            string name = filename;
            for (int i = 0; i < name.Length; i++)
            {
                if ((name[i] < '0' || name[i] > '9') && (name[i] < 'a' || name[i] > 'z') && (name[i] < 'A' || name[i] > 'Z') && name[i] != '_')
                {
                    // String.Replace swaps every occurrence of that character at once; the length
                    // stays the same, so index i still lines up for the rest of the loop.
                    name = name.Replace(name[i], '_');
                }
            }

            _ExportSettings.exportUserDefinedAtts.ModuleName = "Main_" + name;
            _ExportSettings.exportUserDefinedAtts.RoutineName = "Main";
            _ExportSettings.exportUserDefinedAtts.SubModuleName = "Sub_" + name;
            _ExportSettings.exportUserDefinedAtts.SubRoutineName = "SubPath_" + name;
        }

        /// <summary>
        /// Loads ProcessParameters.xml from TemplateDir each time it is called; both main-module
        /// writers use it to resolve the collected process parameters.
        /// </summary>
        private ProcessParameterLibrary LoadProcessParameters()
        {
            string path = Path.Combine(TemplateDir, "ProcessParameters.xml");
            return ProcessParameterLibrary.Load(path);
        }

        /// <summary>
        /// Resets all per-run state before a generation. It creates the export folder, records the
        /// robot and external axes, seeds the work object and tool lists, builds the rule library
        /// and clears the file lists. It must run before anything else, because every later step
        /// reads what it sets.
        /// </summary>
        private void Init(ExportSettings exportSetting, StationSetting stationSetting, List<Speedinfo> speedList)
        {
            // Output goes into a sub-folder named after the module, e.g. _fileFord D:\out and
            // module Main_A give D:\out\Main_A.
            string exportDir = Path.Combine(exportSetting.exportBaseAtts._fileFord, exportSetting.exportUserDefinedAtts.ModuleName);

            if (!Directory.Exists(exportDir))
            {
                RAHelper.RACreateDirectory(exportDir);
            }

            _stationSetting = stationSetting;
            exportSetting.exportBaseAtts.RobotName = stationSetting.Robot.Name;

            exportSetting.exportBaseAtts.AxisNameList = new List<string>();
            exportSetting.exportBaseAtts.AxisIndexList = new List<int>();
            // ExAxisList and ExAxisIndexList are parallel arrays. Null slots are skipped in both,
            // so AxisNameList[k] and AxisIndexList[k] stay paired.
            for (int i = 0; i < stationSetting.ExAxisList.Length; i++)
            {
                RsMechanicalUnit mechanicalUnit = stationSetting.ExAxisList[i];
                if (mechanicalUnit != null)
                {
                    exportSetting.exportBaseAtts.AxisNameList.Add(mechanicalUnit.Name);
                    exportSetting.exportBaseAtts.AxisIndexList.Add(stationSetting.ExAxisIndexList[i]);
                }
            }

            // The lists are replaced, not cleared, so work objects and tools from an earlier run
            // never carry over.
            _wobjInfoList = new List<WorkObjectInfo>();
            _toolInfoList = new List<MachToolDataInfo>();

            // The station's own work object and base tool are registered first, so they come
            // before any per-operation entries.
            AddWorkObject(stationSetting, stationSetting.WorkObject);
            AddToolData(stationSetting.BaseTooling);

            if (exportUserLocalAtts == null)
            {
                exportUserLocalAtts = new ExportUserLocalAtts();
            }

            string fileName = TemplateFileName;
            // Copies the library's values into the rule attributes and takes ExportTarget from its
            // reload flag. If the library can't be built, both keep their old values.
            _ruleLibrary = ExportRuleLibraryBuilder.BuildInitLibrary(TemplateDir, fileName);
            if (_ruleLibrary != null)
            {
                ExportSettingsHelper.UpdateValues(exportSetting.exportRuleLibraryAtts, _ruleLibrary);
                exportSetting.exportUserDefinedAtts.ExportTarget = _ruleLibrary.GetReloadFlag();
            }

            // Current speed starts as the default speed; pvPrepareRapidProgram updates it node by
            // node and carries it across operations.
            _speedList = speedList;
            exportUserLocalAtts._strCurSpeed = string.Empty;

            if (exportUserLocalAtts._strCurSpeed == string.Empty)
            { 
                exportUserLocalAtts._strCurSpeed = exportSetting.exportBaseAtts._strdefaultSpeed;
            }

            // Existing lists are cleared rather than replaced, which keeps the instance exposed
            // through ListExportFiles.
            if (_listExportFiles == null)
            {
                _listExportFiles = new List<string>();
            }
            else
            {
                _listExportFiles.Clear();
            }

            if (_listCopyFiles == null)
            {
                _listCopyFiles = new List<string>();
            }
            else
            {
                _listCopyFiles.Clear();
            }
            if (_listTtargetFiles == null)
            {
                _listTtargetFiles = new List<string>();
            }
            else
            {
                _listTtargetFiles.Clear();
            }

            _processParameterList = new List<ProcessParameter>();            
        }

        /// <summary>
        /// Generates modules for a whole robot group and returns their names. In split mode each
        /// operation gets its own sub-modules and a main module calls them; otherwise all
        /// instructions go inline into one main module, with an optional separate target module. It
        /// returns null if a program or operation name has no number after its first space.
        /// </summary>
        public List<string> GenerateRapid(StationSetting stationSetting, RobotGroupData group, List<Speedinfo> speedList)
        {
            Init(_ExportSettings, stationSetting, speedList);
            // Runs after Init because the line budget depends on the rule-library head and tail
            // counts that Init copies in.
            _ExportSettings.exportUserDefinedAtts.MaxLineCountInSubFile = CalcMaxLineNumInSubFile(_ExportSettings, group);

            // Every work object, tool and process parameter must be gathered before any main
            // module is written, because the main module declares them all in its data section.
            foreach (ProgramGroupData program in group.PathCollectionList)
            {
                foreach (OperationData op in program.OperationDataList)
                {
                    if (op.WorkObject != null)
                    {
                        AddWorkObject(stationSetting, op.WorkObject);
                    }
                    if (op.ToolData != null)
                    {
                        AddToolData(op.ToolData);
                    }
                    AddProcessParameters(op.RobotPath);
                }
                if (program.ToolData != null)
                {
                    AddToolData(program.ToolData);
                }
            }

            // Registers speeds from the group's combined path, so every speed value has a named
            // entry before instructions refer to speeds by name.
            pvPrepareRapidSpeed(group.RobotPath, _ExportSettings);
            
            if (_ExportSettings.exportUserDefinedAtts.Split)
            {
                List<string> homeInstructionList = new List<string>();
                List<string> homeTargetDefList = new List<string>();

                for (int i = 0; i < group.PathCollectionList.Count; i++)
                {
                    ProgramGroupData pData = group.PathCollectionList[i];
                    // Names must be a word, a space and an integer, e.g. "Program 3"; the number
                    // becomes the zero-padded group part of the module name.
                    string[] pNames = pData.ProgName.Split(new char[1] { ' ' });
                    int pns = 0;
                    if (pNames.Length < 2 || !Int32.TryParse(pNames[1],out pns)) { return null; }

                    for (int j = 0; j < pData.OperationDataList.Count; j++)
                    {
                        // Flags the first and last operation of the whole group; the keyword
                        // builder reads them when the sub-module is written.
                        exportUserLocalAtts.FirstOperation = (i == 0 && j == 0);
                        exportUserLocalAtts.EndOperation = (group.PathCollectionList.Count - 1 == i && pData.OperationDataList.Count - 1 == j);

                        OperationData oData= pData.OperationDataList[j];
                        string[] oNames = oData.OperationName.Split(new char[1] { ' ' });
                        int ons = 0;
                        if (oNames.Length < 2 || !Int32.TryParse(oNames[1], out ons)) { return null; }
                        // E.g. program 3 and operation 7 give "Group_003_007_";
                        // pvSaveSubProgramToFile appends a three-digit chunk index.
                        string strHeadName = "Group_" + pns.ToString("000") + "_" + ons.ToString("000") + "_";
                        Dictionary<int, List<string>> insTotarget;
                        int linenumber;
                        List<string> sublists = pvPrepareRapidProgram(pData, oData, _ExportSettings, out insTotarget, out linenumber);

                        if (sublists != null && sublists.Count > 0)
                        {
                            string str = sublists[0];
                            // A first line containing "HP" moves to the main module and is blanked
                            // here. The blank line stays, so line positions still match the target
                            // dictionary keys.
                            if (str.Contains("HP"))
                            {
                                homeInstructionList.Add(str);
                                sublists[0] = string.Empty;
                                // insTotarget[0] only holds target lines when ExportTarget is on.
                                if (insTotarget.ContainsKey(0) && insTotarget[0] != null)
                                {
                                    homeTargetDefList.Add(insTotarget[0][0]);
                                    insTotarget[0][0]=string.Empty;
                                }
                            }

                            // Same handling for the last line. Keys run from 0 without gaps when
                            // targets are exported, so Count - 1 is the key of the last line.
                            string strend = sublists[sublists.Count - 1];
                            if (strend.Contains("HP"))
                            {
                                homeInstructionList.Add(strend);
                                sublists[sublists.Count - 1] = string.Empty;
                                if (insTotarget.ContainsKey(insTotarget.Count - 1) && insTotarget[insTotarget.Count - 1] != null)
                                {
                                    homeTargetDefList.Add(insTotarget[insTotarget.Count - 1][0]);
                                    insTotarget[insTotarget.Count - 1][0]=string.Empty;
                                }
                            }
                        }

                        // Sub-modules are written now, before the main module, because the main
                        // module lists the names saved in _listExportFiles.
                        _listExportFiles.AddRange(pvSaveSubProgramToFile(strHeadName, sublists, insTotarget, _ExportSettings, true));
                    }
                }

                // Records how many sub-modules exist before the main module is built.
                exportUserLocalAtts._SplitNum = _listExportFiles.Count;
                // The main module is written last but placed first in the returned list, followed
                // by the sub-modules and then the target modules.
                _listExportFiles.InsertRange(0, SaveMainRapidFileWithoutPaths(homeInstructionList, homeTargetDefList, _ExportSettings, true));
                _listExportFiles.AddRange(_listTtargetFiles);
            }
            else
            {
                // Inline mode: all operations are joined into one instruction list, and their
                // target entries are re-keyed into one running index.
                List<string> instructions = new List<string>();
                Dictionary<int, List<string>> targetDic = new Dictionary<int, List<string>>();
                int index = 0;
                foreach (ProgramGroupData program in group.PathCollectionList)
                {
                    foreach (OperationData op in program.OperationDataList)
                    {
                        Dictionary<int, List<string>> insTotarget;
                        int linenumber;
                        instructions.AddRange(pvPrepareRapidProgram(program, op, _ExportSettings, out insTotarget, out linenumber));
                        // linenumber counts the keyed lines of one operation, so index keeps
                        // counting across operations, e.g. 4 and 3 lines give keys 0 to 6.
                        for (int k = 0; k < linenumber; k++)
                        {
                            targetDic.Add(index, insTotarget[k]);
                            index++;
                        }
                    }
                }

                _listExportFiles.AddRange(SaveMainRapidFileWithPaths(instructions, _ExportSettings, true));
                // The target module is only written when target export is on; index tells it how
                // many keys to walk.
                if (_ExportSettings.exportUserDefinedAtts.ExportTarget)
                {
                    _listExportFiles.AddRange(pvSaveTargetProgramToFile(targetDic, index, _ExportSettings, true, _ExportSettings.exportUserDefinedAtts.TargetFileName));
                }
            }

            return _listExportFiles;
        }

        /// <summary>
        /// Generates split modules for a single program into filePath, using a clone of the
        /// settings so _ExportSettings stays as it was. Sub-modules are named Group_000_,
        /// Group_001_ and so on by operation position, and every file goes straight into filePath
        /// with no module sub-folder.
        /// </summary>
        public List<string> GenerateVCRapid(StationSetting stationSetting, ProgramGroupData program, List<Speedinfo> speedList, string filePath, string mname, string rname)
        {
            ExportSettings viuGenSettingLocal = ExportSettingsHelper.Clone(_ExportSettings);
            viuGenSettingLocal.exportBaseAtts._fileFord = filePath;

            // Init runs on the clone, so the rule-library values and the axis lists land in the
            // clone too.
            Init(viuGenSettingLocal, stationSetting, speedList);

            List<string> homeInstructionList = new List<string>();
            List<string> homeTargetDefList = new List<string>();

            foreach (OperationData op in program.OperationDataList)
            {
                if (op.WorkObject != null)
                {
                    AddWorkObject(stationSetting, op.WorkObject);
                }
                if (op.ToolData != null)
                {
                    AddToolData(op.ToolData);
                }
                AddProcessParameters(op.RobotPath);
            }

            if (program.ToolData != null)
            {
                AddToolData(program.ToolData);
            }

            pvPrepareRapidSpeed(program.RobotPath, viuGenSettingLocal);
            // Applies the given module and routine names before the line budget and the file names
            // are worked out from them.
            ExportSettingsHelper.updateValuesforVCSimulation(viuGenSettingLocal.exportUserDefinedAtts, mname, rname);
            // Doubles each backslash, e.g. C:\sim becomes C:\\sim, before the folder is stored in
            // FileFord.
            viuGenSettingLocal.exportUserDefinedAtts.FileFord = filePath.Replace("\\", "\\\\");

            // No group is passed here; in line-count mode the group isn't read.
            viuGenSettingLocal.exportUserDefinedAtts.MaxLineCountInSubFile = CalcMaxLineNumInSubFile(viuGenSettingLocal, null);

            for (int j = 0; j < program.OperationDataList.Count; j++)
            {
                OperationData op = program.OperationDataList[j];

                exportUserLocalAtts.FirstOperation = (j == 0);
                exportUserLocalAtts.EndOperation = (program.OperationDataList.Count - 1 == j);

                // Unlike GenerateRapid, the operation's position is used, e.g. the third operation
                // gives "Group_002_".
                string strHeadName = "Group_" + j.ToString("000") + "_";

                Dictionary<int, List<string>> insTotarget;
                int linenumber;
                List<string> sublists = pvPrepareRapidProgram(program, op, viuGenSettingLocal, out insTotarget, out linenumber);

                if (sublists != null && sublists.Count > 0)
                {
                    string str = sublists[0];
                    if (str.Contains("HP"))
                    {
                        homeInstructionList.Add(str);
                        sublists[0] = string.Empty;
                        if (insTotarget.ContainsKey(0) && insTotarget[0] != null)
                        {
                            homeTargetDefList.Add(insTotarget[0][0]);
                            insTotarget[0][0] = string.Empty;
                        }
                    }

                    string strend = sublists[sublists.Count - 1];
                    if (strend.Contains("HP"))
                    {
                        homeInstructionList.Add(strend);
                        sublists[sublists.Count - 1] = string.Empty;
                        if (insTotarget.ContainsKey(insTotarget.Count - 1) && insTotarget[insTotarget.Count - 1] != null)
                        {
                            homeTargetDefList.Add(insTotarget[insTotarget.Count-1][0]);
                            insTotarget[insTotarget.Count - 1][0] = string.Empty;
                        }
                    }
                }

                // Sub-modules are saved before the main module, so the main module can list their
                // names.
                _listExportFiles.AddRange(pvSaveSubProgramToFile(strHeadName, sublists, insTotarget, viuGenSettingLocal, false));
            }

            // As in GenerateRapid, the main module goes first in the result, followed by the
            // sub-modules and target files.
            _listExportFiles.InsertRange(0, SaveMainRapidFileWithoutPaths(homeInstructionList, homeTargetDefList, viuGenSettingLocal, false));
            _listExportFiles.AddRange(_listTtargetFiles);
            return _listExportFiles;
        }

        /// <summary>
        /// Skips "tool0" and ignores a tool whose name is already listed, so the first tool data
        /// registered under a name wins.
        /// </summary>
        private void AddToolData(RsToolData tool)
        {
            if (tool.Name != "tool0")
            {
                if (!_toolInfoList.Exists(delegate(MachToolDataInfo item) { return (item.Name == tool.Name); }))
                {
                    MachToolDataInfo t = ExportHelper.TransRStoTool(tool);
                    _toolInfoList.Add(t);
                }
            }
        }

        /// <summary>
        /// Registers a work object once per name and skips "wobj0". Each entry takes the station's
        /// rotary table name as its mechanical unit, or an empty string when there is none.
        /// </summary>
        private void AddWorkObject(StationSetting stationSetting, RsWorkObject wobj)
        {
            if (wobj.Name != "wobj0")
            {
                if (!_wobjInfoList.Exists(delegate(WorkObjectInfo item) { return (item.Name == wobj.Name); }))
                {
                    WorkObjectInfo y = new WorkObjectInfo();

                    y.Name = wobj.Name;
                    y.RobotHold = wobj.RobotHold;
                    y.UserFrameProgrammed = wobj.UserFrameProgrammed;

                    if (stationSetting.RotaryTable != null)
                    {
                        y.MechanicalUnit = stationSetting.RotaryTable.Name;
                    }
                    else
                    {
                        y.MechanicalUnit = string.Empty;
                    }

                    // Frame positions are scaled by 1000, e.g. X 0.25 becomes 250. Rotations are
                    // built from the three RX, RY and RZ components.
                    y.UserFramePos = new Vector3(wobj.UserFrame.X * 1000, wobj.UserFrame.Y * 1000, wobj.UserFrame.Z * 1000);
                    y.UserFrameRotate = new Quaternion(wobj.UserFrame.RX, wobj.UserFrame.RY, wobj.UserFrame.RZ);

                    y.ObjectFramePos = new Vector3(wobj.ObjectFrame.X * 1000, wobj.ObjectFrame.Y * 1000, wobj.ObjectFrame.Z * 1000);
                    y.ObjectFrameRotate = new Quaternion(wobj.ObjectFrame.RX, wobj.ObjectFrame.RY, wobj.ObjectFrame.RZ);

                    _wobjInfoList.Add(y);
                }
            }

        }

        /// <summary>
        /// Collects one ProcessParameter per distinct behavior and value pair across all nodes. The
        /// library data argument is null; the writer resolves entries against
        /// LoadProcessParameters.
        /// </summary>
        private void AddProcessParameters(List<RobotInstructionNode> robotPath)
        {
            foreach (RobotInstructionNode node in robotPath)
            {
                foreach (UDEAtt attr in node.UDEAttList)
                {
                    if (!_processParameterList.Exists(item => item.Type == attr._UDEbehavior && item.Name == attr._value))
                    {
                        _processParameterList.Add(new ProcessParameter(attr._UDEbehavior, attr._value, null));
                    }
                }
            }
        }
            
        /// <summary>
        /// Adds the user-chosen speed, if any, to the speed list. Only when UseSpeed is off are the
        /// path's own speed values turned into named entries.
        /// </summary>
        private void pvPrepareRapidSpeed(List<RobotInstructionNode> path, ExportSettings settings)
        {
            if (settings.exportUserDefinedAtts.Speed != null)
            {
                _speedList.Add(settings.exportUserDefinedAtts.Speed);
            }

            if (!settings.exportUserDefinedAtts.UseSpeed)
            {
                path.ForEach(item => PrepareSpeedList(item.Speed));
            }
        }

        /// <summary>
        /// Looks for &lt;eventName&gt;.mod first under EventSystemPath, then under EventUserPath.
        /// Returns null when neither holds the file, and callers then leave out the event lines or
        /// the copy.
        /// </summary>
        public string GetEventFile(string eventName)
        {
            string filePath = EventSystemPath + "\\" + eventName + ".mod";
            if (!File.Exists(filePath))
            {
                filePath = EventUserPath + "\\" + eventName + ".mod";

                if (!File.Exists(filePath))
                {
                    filePath = null;
                }
            }

            return filePath;
        }

        #region Prepare and Split

       
        /// <summary>
        /// Builds the instruction lines for one operation. The order is: force-control start, start
        /// event, each node's non-move and move lines, end event, force-control end. instotarget
        /// maps line positions to target definitions. Every non-move line gets a key, but move
        /// lines get keys only when ExportTarget is on. lineNumber returns the number of keys, so
        /// it equals Text.Count only when targets are exported.
        /// </summary>
        private List<string> pvPrepareRapidProgram(ProgramGroupData pgData, OperationData operationData, ExportSettings settings, out Dictionary<int, List<string>> instotarget, out int lineNumber)
        {
            List<string> Text = new List<string>();
            instotarget = new Dictionary<int, List<string>>();
            lineNumber = 0;

            if (settings.exportUserDefinedAtts.ForceControl)
            {
                List<string> force = ExportHelper.CreateForceOprStartLines(_ruleLibrary);
                Text.AddRange(force);
                foreach(string ss in force)
                {
                    instotarget.Add(lineNumber, null);
                    lineNumber++;
                } 
            }

            if (!string.IsNullOrEmpty(operationData.StartEventName))
            {
                if (GetEventFile(operationData.StartEventName) != null)
                {
                    // Three lines per event: load the event module, call p_<name>, unload it. All
                    // three get null target entries so the positions stay aligned.
                    Text.Add("Load\\Dynamic, FilePath\\File:=\"" + operationData.StartEventName + ".mod\";");
                    Text.Add("%\"p_" + operationData.StartEventName + "\"%;");
                    Text.Add("UnLoad FilePath\\File:=\"" + operationData.StartEventName + ".mod\";");

                    instotarget.Add(lineNumber, null);
                    lineNumber++;
                    instotarget.Add(lineNumber, null);
                    lineNumber++;
                    instotarget.Add(lineNumber, null);
                    lineNumber++;

                    // Records the event so the main-module writer copies its .mod file once,
                    // however many operations use it.
                    if (!_listCopyFiles.Contains(operationData.StartEventName))
                        _listCopyFiles.Add(operationData.StartEventName);
                }
            }

            // Work object falls back from the operation's to the station's, and then to "wobj0".
            string wobjName = null;
            if (operationData.WorkObject != null)
            {
                wobjName = operationData.WorkObject.Name;
            }
            else if (_stationSetting.WorkObject != null)
            {
                wobjName = _stationSetting.WorkObject.Name;
            }
            else
            {
                wobjName = "wobj0";
            }
           
            // Without operation tool data, the program's tool data is used; the program must then
            // have one.
            string toolName = null;
            if (operationData.ToolData != null)
            {
                toolName = operationData.ToolData.Name;
            }
            else
            {
                toolName = pgData.ToolData.Name;
            }

            foreach (RobotInstructionNode node in operationData.RobotPath)
            {
                // A node's own SpeedInfo name wins; otherwise UpdateCurSpeed looks up its numeric
                // speed. With neither, the previous node's speed carries over.
                if (node.SpeedInfo != null)
                {
                    exportUserLocalAtts._strCurSpeed = node.SpeedInfo.Name;
                }
                else
                {
                    UpdateCurSpeed(node.Speed);
                }

                List<string> list = BuildRapidInstruction.CreateNonMoveInstructionLines(node, _ruleLibrary);
                Text.AddRange(list);
                foreach (string ss in list)
                {
                    instotarget.Add(lineNumber, null);
                    lineNumber++;
                }
                               
                // Each move line is built with the current speed, the zone setting and the tool
                // and work object names chosen above.
                using (MoveInstAtts moveInstAtts = new MoveInstAtts(exportUserLocalAtts._strCurSpeed, settings.exportUserDefinedAtts.Zone, toolName, wobjName))
                {                    
                    List<string> movelist = BuildRapidInstruction.CreateMoveInstuctionLines(node, _ruleLibrary, operationData, moveInstAtts);
                    Text.AddRange(movelist);

                    if (settings.exportUserDefinedAtts.ExportTarget)
                    {
                        List<string> targets = BuildRapidInstruction.CreateTargetDefLines(node, _ruleLibrary, operationData);
                        for (int i = 0; i < movelist.Count; i++)
                        {
                            // A node's target definitions are attached to its first move line
                            // only. Later move lines of the node get null, so every move line
                            // still gets one key.
                            if (i == 0)
                            {
                                instotarget.Add(lineNumber, targets);
                            }
                            else
                            {
                                instotarget.Add(lineNumber, null);
                            }
                            lineNumber++;
                        }
                    }
                }               
            }

            if (!string.IsNullOrEmpty(operationData.EndEventName))
            {
                if (GetEventFile(operationData.EndEventName) != null)
                {
                    Text.Add("Load\\Dynamic, FilePath\\File:=\"" + operationData.EndEventName + ".mod\";");
                    Text.Add("%\"p_" + operationData.EndEventName + "\"%;");
                    Text.Add("UnLoad FilePath\\File:=\"" + operationData.EndEventName + ".mod\";");

                    instotarget.Add(lineNumber, null);
                    lineNumber++;
                    instotarget.Add(lineNumber, null);
                    lineNumber++;
                    instotarget.Add(lineNumber, null);
                    lineNumber++;

                    if (!_listCopyFiles.Contains(operationData.EndEventName))
                        _listCopyFiles.Add(operationData.EndEventName);
                }
            }

            // Closes the force-control block opened at the start, so a force operation is
            // bracketed on both sides.
            if (settings.exportUserDefinedAtts.ForceControl)
            {
                List<string> force = ExportHelper.CreateForceOprEndLines(_ruleLibrary);
                Text.AddRange(force);
                foreach(string ss in force)
                {
                    instotarget.Add(lineNumber, null);
                    lineNumber++;
                }
            }

            return Text;
        }
        
        /// <summary>
        /// Registers a named speed entry for a path speed unless one with an almost-equal TCP value
        /// already exists.
        /// </summary>
        private void PrepareSpeedList(double speedVal)
        {
            // Speeds below 0.001, including zero and negatives, are skipped and get no entry.
            if (speedVal < 0.001)
            {
                return;
            }

            int count = _speedList.Where(item => item.TCP.AlmostEquals(speedVal)).Count();
            if (count == 0)
            {
                string name = string.Empty;

                // Takes the lowest unused number, e.g. with vNC1 and vNC3 present the new entry is
                // vNC2.
                for (int i = 1; ; i++)
                {
                    name = RapidGenerator.kSpeedPrefix + i.ToString();
                    if (!_speedList.Exists(delegate(Speedinfo item) { return item.Name == name; }))
                    {
                        break;
                    }
                }

                Speedinfo item0 = new Speedinfo(name, speedVal, 500);
                _speedList.Add(item0);

                if (exportUserLocalAtts._strCurSpeed == string.Empty)
                {
                    exportUserLocalAtts._strCurSpeed = item0.Name;
                }
            }
        }

        /// <summary>
        /// Switches the current speed to the first entry whose TCP almost equals speedVal. First
        /// throws when there is no match; the catch then leaves the current speed as it was.
        /// </summary>
        private void UpdateCurSpeed(double speedVal)
        {
            if (speedVal < 0.001)
            {
                return;
            }

            try
            {
                Speedinfo s = _speedList.Where(item => item.TCP.AlmostEquals(speedVal)).First();
                exportUserLocalAtts._strCurSpeed = s.Name;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Save Disk File

        #region Save In File

        #region Save All-In-One

        /// <summary>
        /// Works out how many instruction lines a sub-module may hold once the template head and
        /// tail lines are taken off. In line-count mode it is Max minus the template lines, e.g.
        /// 2000 - 25 = 1975. In file-size mode Max is read as a size in KB and is turned into lines
        /// by measuring sample output.
        /// </summary>
        private int CalcMaxLineNumInSubFile(ExportSettings settings, RobotGroupData robotGroup)
        {
            int nHeadLine = settings.exportRuleLibraryAtts._FileHead_Num + settings.exportRuleLibraryAtts._ProHead_Num + settings.exportRuleLibraryAtts._ProCodeHead_Num;
            int nTailLine = settings.exportRuleLibraryAtts._FileEnd_Num + settings.exportRuleLibraryAtts._ProEnd_Num + settings.exportRuleLibraryAtts._ProCodeEnd_Num;
            int templateLineCount = nHeadLine + nTailLine;

            if (settings.exportUserDefinedAtts.MaxType == (int)enumMaxType.MAXLINE)
            {
                int maxLineCount = settings.exportUserDefinedAtts.Max;
                return maxLineCount - templateLineCount;
            }
            else
            {
                Dictionary<int, List<string>> tardic;
                int linenumber;
                // Size mode builds the first operation of the first program as a sample, so the
                // group needs at least one program and one operation. The call also updates the
                // current speed and the event copy list.
                List<string> strlist = pvPrepareRapidProgram(robotGroup.PathCollectionList[0], robotGroup.PathCollectionList[0].OperationDataList[0], settings, out tardic, out linenumber);

                if(strlist.Count > 1000)
                {
                    strlist = strlist.Take(1000).ToList();
                }

                // Writes up to 1000 sample lines to test.mod in the export folder, measures its
                // byte size and deletes it again.
                string fileName = Path.GetFullPath(settings.exportBaseAtts._fileFord + "\\" + "test.mod");

                StreamWriter sw = new StreamWriter(fileName);
                strlist.ForEach(item => sw.WriteLine(item));
                sw.Close();

                FileInfo fi = new FileInfo(fileName);
                double st = (int)fi.Length;
                fi.Delete();

                // Lines per KB, e.g. 1000 lines in 40960 bytes give 25. With Max 64 that is 64 *
                // 25 - 25 template lines = 1575.
                double bodyLineSize = (1024 * strlist.Count) / st;
                int maxCount = (int)(settings.exportUserDefinedAtts.Max * bodyLineSize - templateLineCount);

                return maxCount;                
            }
        }

        /// <summary>
        /// Writes one main module holding every instruction inline. It returns the module name
        /// followed by the event module names.
        /// </summary>
        private List<string> SaveMainRapidFileWithPaths(List<string> _listInstructionText, ExportSettings settings, bool bActiveSubPath)
        {
            List<string> fileNames = new List<string>();
            // With bActiveSubPath, files go into a sub-folder named after the module, e.g.
            // D:\out\Main_A\Main_A.mod.
            string temp = bActiveSubPath ? settings.exportUserDefinedAtts.ModuleName + "\\" : "";
            string fileName = Path.GetFullPath(settings.exportBaseAtts._fileFord + "\\" + temp + settings.exportUserDefinedAtts.ModuleName + ".mod");
            fileNames.Insert(0, settings.exportUserDefinedAtts.ModuleName);
           
            StreamWriter sw = new StreamWriter(fileName);

            try
            {
                //writer fileheader
                Dictionary<string, string> keywords = WriteRapidFiles.BuildKeyWords(settings, exportUserLocalAtts);
                // If the keyword table is empty, nothing is written and an empty file is left
                // behind. Any exception ends writing early, and finally still closes the file.
                if (keywords.Count > 0)
                {
                    WriteRapidFiles.Write_MainFileHead(sw, _ruleLibrary, keywords);

                    //writer wobj,tool ,speed ,zone
                    WriteRapidFiles.Write_Wobj(sw, _wobjInfoList, settings);
                    WriteRapidFiles.Write_Tool(sw, _toolInfoList, settings);
                    WriteRapidFiles.Write_SpeedValue(sw, _speedList, settings);
                    WriteRapidFiles.Write_Zone(sw, settings);

                    WriteRapidFiles.Write_ProcessParameters(sw, _processParameterList, LoadProcessParameters(), settings);

                    // The file path declaration is needed when event modules are loaded at run
                    // time or the target module is loaded.
                    if (_listCopyFiles.Count != 0||settings.exportUserDefinedAtts.ExportTarget)
                    {
                        WriteRapidFiles.Write_FilepathDef(sw, settings);
                    }
                    
                    ///force part.  force_control_enable or not
                    if (settings.exportUserDefinedAtts.ForceControl)
                    {
                        WriteRapidFiles.Write_ForceLoadData(sw, _ruleLibrary, keywords);
                        WriteRapidFiles.Write_ForceBoolDeclare(sw, _ruleLibrary, keywords);
                        WriteRapidFiles.Write_ForceProcBeforeMainProc(sw, _ruleLibrary, keywords);
                    }

                    //write mainproc.
                    WriteRapidFiles.Write_MainProHead(sw, _ruleLibrary, keywords);

                    //axis act
                    for (int i = 0; i < settings.exportBaseAtts.AxisNameList.Count; i++)
                    {
                        // Axes are activated in list order here and deactivated in reverse order
                        // after the instructions, so the last axis activated is the first
                        // deactivated.
                        WriteRapidFiles.Write_AxisAct(sw, _ruleLibrary, settings.exportBaseAtts.AxisNameList[i]);
                    }

                    //write robot.
                    WriteRapidFiles.Write_ProCodeHead(sw, _ruleLibrary, keywords);
                    // The target module is loaded before the instructions that use its targets and
                    // unloaded after them.
                    if (settings.exportUserDefinedAtts.ExportTarget)
                    {
                        WriteRapidFiles.Write_LoadTargetDef(sw, settings, settings.exportUserDefinedAtts.TargetFileName);
                    }
                    // Each instruction line is written with the configured line indent in front.
                    _listInstructionText.ForEach(item => sw.WriteLine(settings.exportBaseAtts.strLineSpace + item));
                    if (settings.exportUserDefinedAtts.ExportTarget)
                    {
                        WriteRapidFiles.Write_UnloadTargetDef(sw, settings, settings.exportUserDefinedAtts.TargetFileName);
                    }
                    //axis deact
                    for (int i = settings.exportBaseAtts.AxisNameList.Count - 1; i >= 0; i--)
                    {
                        WriteRapidFiles.Write_AxisDeact(sw, _ruleLibrary, settings.exportBaseAtts.AxisNameList[i], _stationSetting);
                    }

                    //exit robot.
                    WriteRapidFiles.Write_ProCodeEnd(sw, _ruleLibrary, keywords);


                    //writer the tail of mainproc
                    WriteRapidFiles.Write_ProEnd(sw, _ruleLibrary, keywords);

                    WriteRapidFiles.Write_FileEnd(sw, _ruleLibrary, keywords);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                sw.Close();
            }

            // Event modules are copied next to the main module, overwriting any existing copy;
            // events that can no longer be found are skipped.
            for (int i = 0; i < _listCopyFiles.Count; i++)
            {
                string filepath = GetEventFile(_listCopyFiles[i]);
                if (filepath != null)
                {
                    File.Copy(filepath, Path.GetFullPath(settings.exportBaseAtts._fileFord + "\\" + temp + _listCopyFiles[i] + ".mod"), true);
                }
            }

            fileNames.AddRange(_listCopyFiles);
            return fileNames;
        }

        #endregion  

        #region Save Multi

        /// <summary>
        /// Writes the main module for split output. It declares the data, the home target
        /// definitions and the array of sub-module names, then places the first home instruction,
        /// the split-call body and the second home instruction. Because the name array comes from
        /// ListExportFiles, the sub-modules must already be saved.
        /// </summary>
        private List<string> SaveMainRapidFileWithoutPaths(List<string> homeInstruction, List<string> homeTargetDeclare, ExportSettings settings, bool bActiveSubPath)
        {
            
            string temp = bActiveSubPath ? settings.exportUserDefinedAtts.ModuleName + "\\" : "";
            string fileName = Path.GetFullPath(settings.exportBaseAtts._fileFord + "\\" + temp + settings.exportUserDefinedAtts.ModuleName + ".mod");
            // Set here from the files saved so far, so the keywords built next see the current
            // count.
            exportUserLocalAtts._SplitNum= ListExportFiles.Count();

            StreamWriter sw = new StreamWriter(fileName);

            try
            {
                //writer fileheader
                Dictionary<string, string> keywords = WriteRapidFiles.BuildKeyWords(settings, exportUserLocalAtts);
                if (keywords.Count > 0)
                {
                    WriteRapidFiles.Write_MainFileHead(sw, _ruleLibrary, keywords);

                    //writer wobj,tool ,speed ,zone
                    WriteRapidFiles.Write_Wobj(sw, _wobjInfoList, settings);
                    WriteRapidFiles.Write_Tool(sw, _toolInfoList, settings);
                    WriteRapidFiles.Write_SpeedValue(sw, _speedList, settings);
                    WriteRapidFiles.Write_Zone(sw, settings);
                    // Home target definitions taken from the sub-modules are declared here with a
                    // two-space indent, so the home instructions in this module can use them.
                    foreach (string s in homeTargetDeclare)
                    {
                        sw.Write("  " + s);
                        sw.Write(Environment.NewLine);
                    }

                    WriteRapidFiles.Write_ProcessParameters(sw, _processParameterList, LoadProcessParameters(), settings);

                    // Lists every module name in ListExportFiles at this point: the sub-modules,
                    // plus any target files already added.
                    WriteRapidFiles.Write_SubFileNameArray(sw, ListExportFiles, settings);

                    WriteRapidFiles.Write_SplitMainFileHead(sw, _ruleLibrary, keywords);
                    ///force part.  force_control_enable or not
                    if (settings.exportUserDefinedAtts.ForceControl)
                    {
                        WriteRapidFiles.Write_ForceLoadData(sw, _ruleLibrary, keywords);
                        WriteRapidFiles.Write_ForceBoolDeclare(sw, _ruleLibrary, keywords);
                        WriteRapidFiles.Write_ForceProcBeforeMainProc(sw, _ruleLibrary, keywords);
                    }

                    //write mainproc.
                    WriteRapidFiles.Write_MainProHead(sw, _ruleLibrary, keywords);

                    //axis act
                    for (int i = 0; i < settings.exportBaseAtts.AxisNameList.Count; i++)
                    {
                        WriteRapidFiles.Write_AxisAct(sw, _ruleLibrary, settings.exportBaseAtts.AxisNameList[i]);
                    }

                    //write robot.
                    WriteRapidFiles.Write_ProCodeHead(sw, _ruleLibrary, keywords);
                     // Entry 0 is the first home instruction collected and goes before the split
                     // body; entry 1 follows after axis deactivation.
                     if (!(homeInstruction.Count == 0))
                    {
                        sw.Write("  " + homeInstruction[0]);
                        sw.Write(Environment.NewLine);
                    }                                       
                    WriteRapidFiles.Write_SplitMainProBody(sw, _ruleLibrary, keywords);
                    //axis deact
                    for (int i = settings.exportBaseAtts.AxisNameList.Count - 1; i >= 0; i--)
                    {
                        WriteRapidFiles.Write_AxisDeact(sw, _ruleLibrary, settings.exportBaseAtts.AxisNameList[i], _stationSetting);
                    }
                    if (!(homeInstruction.Count == 0))
                    {
                        sw.Write("  " + homeInstruction[1]);
                        sw.Write(Environment.NewLine);
                    }
                    //exit robot.
                    WriteRapidFiles.Write_ProCodeEnd(sw, _ruleLibrary, keywords);

                    //writer the tail of mainproc
                    WriteRapidFiles.Write_ProEnd(sw, _ruleLibrary, keywords);

                    WriteRapidFiles.Write_Utils(sw, _ruleLibrary, keywords);
                    WriteRapidFiles.Write_FileEnd(sw, _ruleLibrary, keywords);
                }
            }
            catch (Exception x)
            {
                // Unlike the other writers, a write failure is logged; the file is still closed in
                // finally.
                Logger.AddMessage(x.Message);
            }
            finally
            {
                sw.Close();
            }
            
            // The module name is returned without a path, followed by the event modules copied
            // beside it.
            List<string> fileNames = new List<string>();
            fileNames.Add(settings.exportUserDefinedAtts.ModuleName);
            for (int i = 0; i < _listCopyFiles.Count; i++)
            {
                string filepath = GetEventFile(_listCopyFiles[i]);
                if (filepath != null)
                {
                    File.Copy(filepath, Path.GetFullPath(settings.exportBaseAtts._fileFord + "\\" + temp + _listCopyFiles[i] + ".mod"), true);
                }
            }

            fileNames.AddRange(_listCopyFiles);
            return fileNames;
        }

        /// <summary>
        /// Cuts the list into consecutive chunks keyed 0, 1, 2 and so on. -1 means no limit and
        /// gives one chunk, e.g. 2500 lines with limit 1000 give 1000, 1000 and 500. An empty list
        /// still gives one empty chunk at key 0.
        /// </summary>
        private Dictionary<int, List<string>> SplitInstructionListByLineCount(List<string> listInstructionText, int MaxLineCount)
        {
            Dictionary<int, List<string>> instructionsDic = new Dictionary<int, List<string>>();

            if (MaxLineCount == -1)
            {
                MaxLineCount = listInstructionText.Count;
            }

            int fileCount = 0;
            int i = 0;
            do
            {
                // Takes a full chunk while at least MaxLineCount lines remain past i, otherwise
                // the remainder.
                int j = (i + MaxLineCount < listInstructionText.Count) ? MaxLineCount : listInstructionText.Count - i;
                instructionsDic.Add(fileCount, listInstructionText.GetRange(i, j));
                fileCount++;
                i += j;
            }
            while (i < listInstructionText.Count);

            return instructionsDic;
        }

        /// <summary>
        /// Splits by counted characters. Max is read in KB, and values below 10 become 20. A chunk
        /// is closed when the budget is reached or at the last line. An empty list gives no chunks.
        /// </summary>
        private Dictionary<int, List<string>> SplitInstructionListByFileSize(List<string> listInstructionText, ExportSettings settings)
        {
            ///file max length
            int fileSize = settings.exportUserDefinedAtts.Max;

            Dictionary<int, List<string>> instructionsDic = new Dictionary<int, List<string>>();

            if (fileSize < 10)
            { fileSize = 20; }

            int fileCount = 0;
            int index = 0;
            int sublength = 0;
            int length = 0;
            // The budget is Max KB minus 1 KB, in characters, e.g. 64 gives 64512. Only string
            // lengths are counted, without newlines or indent.
            int singleSize = fileSize * 1024 - 1024;
            
            for (int i = 0; i < listInstructionText.Count; i++)
            {
                length += listInstructionText[i].Length;

                if (length >= singleSize || i == listInstructionText.Count - 1)
                {
                    // When the budget is hit before the end, the chunk stops before line i, which
                    // opens the next chunk. At the last line the chunk takes everything that
                    // remains.
                    sublength = (i == listInstructionText.Count - 1) ? listInstructionText.Count - index : i - index;
                    instructionsDic.Add(fileCount, listInstructionText.GetRange(index, sublength));
                    index += sublength;
                    fileCount++;
                    length = 0;
                }
            }

            return instructionsDic;
        }

        /// <summary>
        /// Writes all target definitions into one module named TargetModuleName, walking keys 0 to
        /// dicnumber-1 and skipping null entries. An empty dictionary writes no file and returns an
        /// empty list.
        /// </summary>
        private List<string> pvSaveTargetProgramToFile(Dictionary<int, List<string>> targetDefText, int dicnumber, ExportSettings settings, bool bActiveSubPath, string filename)
        {
            List<string> fileNames = new List<string>();
            if (targetDefText.Count == 0)
            {
                return fileNames;
            }

            string temp = bActiveSubPath ? settings.exportUserDefinedAtts.ModuleName + "\\" : "";
            string targetname=Path.GetFullPath(settings.exportBaseAtts._fileFord + "\\" + temp + filename + ".mod");
            
            StreamWriter swtarget = new StreamWriter(targetname);
           
                       
            try
            {
                Dictionary<string, string> keywords = WriteRapidFiles.BuildKeyWords(settings, exportUserLocalAtts);
                if (keywords.Count > 0)
                {
                    
                    swtarget.WriteLine("MODULE " + settings.exportUserDefinedAtts.TargetModuleName);
                    
                    // Keys must run from 0 without gaps up to dicnumber-1, as GenerateRapid's
                    // running index provides.
                    for (int i= 0 ; i <dicnumber ; i++)
                    {
                        List<string> targetDef=targetDefText[i];
                        if ( targetDef!=null)
                        {
                            targetDef.ForEach(d => swtarget.WriteLine(settings.exportBaseAtts.strLineSpace + d));     
                           
                        }
                    }
                    swtarget.WriteLine("ENDMODULE");
                }
                       
            }
            catch 
            {  
            }
            finally
            {
                swtarget.Close();
            }
         
            // The name is returned even if writing stopped early, since the catch swallows the
            // error.
            fileNames.Add(filename);
            return fileNames;
        }


        /// <summary>
        /// Splits one operation's lines into chunk files named subModuleName plus a three-digit
        /// index, e.g. Group_003_007_000. When targets are exported, each chunk also gets a
        /// matching target module whose lines follow the chunk's instruction lines.
        /// </summary>
        private List<string> pvSaveSubProgramToFile(string subModuleName, List<string> listInstructionText, Dictionary<int, List<string>> targets, ExportSettings settings, bool bActiveSubPath)
        {
            List<string> fileNames = new List<string>();
            Dictionary<int, List<string>> d;
            // The mode decides the split: the line budget from CalcMaxLineNumInSubFile, or the raw
            // KB size in Max.
            if (settings.exportUserDefinedAtts.MaxType == (int)enumMaxType.MAXLINE)
            {
                d = SplitInstructionListByLineCount(listInstructionText, settings.exportUserDefinedAtts.MaxLineCountInSubFile);
            }
            else            
            {
                d = SplitInstructionListByFileSize(listInstructionText, settings);
            }

            exportUserLocalAtts._SplitNum = d.Count;

            // index moves through targets across all chunks together with the instruction lines,
            // so targets needs one key per line of listInstructionText.
            int index = 0;

            for (int i = 0; i < d.Count; i++)
            {
                string filename = subModuleName + i.ToString("000");
                exportUserLocalAtts.CurrentSubModuleName = filename;
                // The routine name swaps "Group" for "Path", e.g. Group_003_007_000 becomes
                // Path_003_007_000. Both names are set before BuildKeyWords so the header uses
                // them.
                exportUserLocalAtts.CurrentSubRoutineName = filename.Replace("Group", "Path");

                string temp = bActiveSubPath ? settings.exportUserDefinedAtts.ModuleName + "\\" : "";
                string fileName = Path.GetFullPath(settings.exportBaseAtts._fileFord + "\\" + temp + filename + ".mod");

                // The target file name is TargetFileName followed by the chunk name, in the same
                // folder as the chunk.
                string targetname = Path.GetFullPath(settings.exportBaseAtts._fileFord + "\\" + temp + settings.exportUserDefinedAtts.TargetFileName + filename + ".mod");

                StreamWriter sw = new StreamWriter(fileName);
                StreamWriter swtarget = null;
                // The target name is recorded before writing, so it is listed even if writing that
                // file stops early.
                if (settings.exportUserDefinedAtts.ExportTarget)
                {
                    _listTtargetFiles.Add(settings.exportUserDefinedAtts.TargetFileName + filename);
                    swtarget = new StreamWriter(targetname); 
                }
                try
                {
                    Dictionary<string, string> keywords = WriteRapidFiles.BuildKeyWords(settings, exportUserLocalAtts);
                    if (keywords.Count > 0)
                    {
                        //writer fileHeader
                        WriteRapidFiles.Write_SubFileHead(sw, _ruleLibrary, keywords);

                        //write mainproc.
                        WriteRapidFiles.Write_SubProHead(sw, _ruleLibrary, keywords);
                        if (swtarget != null)
                        {
                            swtarget.WriteLine("MODULE " + settings.exportUserDefinedAtts.TargetModuleName + filename);
                        }
                        // Each instruction line is written with its indent. Its target
                        // definitions, if any, go to the target module in the same order.
                        d[i].ForEach(item =>
                        {
                            sw.WriteLine(settings.exportBaseAtts.strLineSpace + item);
                            if (swtarget != null)
                            {
                                List<string> lines = targets[index];
                                if (lines != null)
                                {
                                    lines.ForEach(line => swtarget.WriteLine(settings.exportBaseAtts.strLineSpace + line));
                                }
                                index++;
                            }
                            
                        });
                        if (swtarget != null)
                        {
                            swtarget.WriteLine("ENDMODULE");
                        }
                       
                        //writer the tail of mainproc
                        WriteRapidFiles.Write_ProEnd(sw, _ruleLibrary, keywords);

                        WriteRapidFiles.Write_FileEnd(sw, _ruleLibrary, keywords);                        
                        // A chunk's name is added only after its file is fully written with a
                        // non-empty keyword table; failed chunks are left out of the result.
                        fileNames.Add(filename);
                    }
                }
                catch
                {
                }
                finally
                {
                    // Both writers are closed for every chunk, including when writing threw.
                    sw.Close();
                    if (swtarget != null)
                    {
                        swtarget.Close();
                    }
                }
            }

            return fileNames;
        }
        #endregion  

        #endregion

        #endregion


    }
}
