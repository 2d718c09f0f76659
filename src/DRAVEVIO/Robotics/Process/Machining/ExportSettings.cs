/*
 * Holds the settings used when exporting machining programs, split into four serializable groups:
 * instruction numbers from a rule library, base robot and axis data, user choices for splitting,
 * zones and naming, and counters for one export run. The static helper adds extension methods that
 * reset each group to defaults and copy it. ExportSettings and ExportUserLocalAtts run their reset
 * from their constructors, so new objects start with defaults. The rule-library group is filled
 * only by the overload that takes an ExportRuleLibrary, so it stays at zero until that overload is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public static class ExportSettingsHelper
    {
        /// <summary>
        /// Looks up one instruction number per export behavior, so these fields mirror the library
        /// only as it was at the time of the call.
        /// </summary>
        public static void UpdateValues(this ExportRuleLibraryAtts settings,
            ExportRuleLibrary _ruleLibrary)
        {
            settings._FileHead_Num = _ruleLibrary.GetInstructionNum(e_CNCBehavior.FILEHEAD);
            settings._SplitMainFileHead_Num = _ruleLibrary.GetInstructionNum(e_CNCBehavior.SPLITMAINFILEHEAD);
            settings._ProHead_Num = _ruleLibrary.GetInstructionNum(e_CNCBehavior.PROHEAD);
            settings._ProCodeHead_Num = _ruleLibrary.GetInstructionNum(e_CNCBehavior.PROCODEHEAD);
            settings._SplitMainProbody_Num = _ruleLibrary.GetInstructionNum(e_CNCBehavior.SPLITMAINPROBODY);
            settings._ProCodeEnd_Num = _ruleLibrary.GetInstructionNum(e_CNCBehavior.PROCODEEND);
            settings._ProEnd_Num = _ruleLibrary.GetInstructionNum(e_CNCBehavior.PROEND);
            settings._FileEnd_Num = _ruleLibrary.GetInstructionNum(e_CNCBehavior.FILEEND);
            settings._AxisAct_Num = _ruleLibrary.GetInstructionNum(e_CNCBehavior.AXISACT);
            settings._AxisDeact_Num = _ruleLibrary.GetInstructionNum(e_CNCBehavior.AXISDEACT);
        }

        /// <summary>
        /// All fields are ints, so this field-by-field copy is fully independent of the source.
        /// </summary>
        public static ExportRuleLibraryAtts Clone(this ExportRuleLibraryAtts settings)
        {
            return new ExportRuleLibraryAtts
            {
                _FileHead_Num = settings._FileHead_Num,

                _SplitMainFileHead_Num = settings._SplitMainFileHead_Num,

                _ProHead_Num = settings._ProHead_Num,

                _ProCodeHead_Num = settings._ProCodeHead_Num,

                _SplitMainProbody_Num = settings._SplitMainProbody_Num,

                _ProCodeEnd_Num = settings._ProCodeEnd_Num,

                _ProEnd_Num = settings._ProEnd_Num,

                _FileEnd_Num = settings._FileEnd_Num,

                _AxisAct_Num = settings._AxisAct_Num,

                _AxisDeact_Num = settings._AxisDeact_Num
            };
        }

        /// <summary>
        /// The axis lists are replaced by new empty lists, so a list reference taken before the
        /// reset no longer reflects this object.
        /// </summary>
        public static void UpdateValues(this ExportBaseAtts settings)
        {
            settings.AxisNameList = new List<string>();
            settings.AxisIndexList = new List<int>();
            settings.RobotName = @"R_12";
            settings.strLineSpace = "  ";
            settings._fileFord = string.Empty;
            settings._strdefaultSpeed = "customized_speeddata";
        }
        /// <summary>
        /// Copies the axis lists element by element so the clone can add or remove axes without
        /// touching the source; both source lists must be non-null, since a foreach over null
        /// throws.
        /// </summary>
        public static ExportBaseAtts Clone(this ExportBaseAtts settings)
        {
            ExportBaseAtts exportBaseAtts = new ExportBaseAtts();
            exportBaseAtts.AxisNameList = new List<string>();
            foreach (string item in settings.AxisNameList)
            {
                exportBaseAtts.AxisNameList.Add(item);
            }
            exportBaseAtts.AxisIndexList = new List<int>();
            foreach (int axisIndex in settings.AxisIndexList)
            {
                exportBaseAtts.AxisIndexList.Add(axisIndex);
            }
            exportBaseAtts.RobotName = settings.RobotName;
            exportBaseAtts.strLineSpace = settings.strLineSpace;
            exportBaseAtts._fileFord = settings._fileFord;
            exportBaseAtts._strdefaultSpeed = settings._strdefaultSpeed;
            return exportBaseAtts;
        }
        /// <summary>
        /// Max and MaxType become 0, MaxLineCountInSubFile becomes -1, and a new zone object is
        /// created whose name is also written to Zone, so the string and the object agree.
        /// ModuleName, RoutineName, Speed and the target fields are left as they are.
        /// </summary>
        public static void updateValues(this ExportUserDefinedAtts settings)
        {
            settings.Max = 0;
            settings.MaxType = 0;
            settings.Split = true;
            settings.ShowToolAndWork = true;
            settings.UseSpeed = false;
            settings.MaxLineCountInSubFile = -1;
            Zoneinfo zoneinfo = new Zoneinfo();
            zoneinfo.Name = "customized_zone";
            zoneinfo.PathTcpPath = 1f;
            zoneinfo.PathOrientation = 15f;
            zoneinfo.PathExiAxis = 15f;
            zoneinfo.Orientation = 1.5f;
            zoneinfo.LinearAxis = 15f;
            zoneinfo.RotatingAxis = 1.5f;
            settings.ZONE = zoneinfo;
            settings.Zone = zoneinfo.Name ;
        }
        /// <summary>
        /// Turns splitting on with Max 1500 and sets fixed sub-module and sub-routine names. Zone,
        /// ZONE and MaxLineCountInSubFile keep their current values, so call updateValues first if
        /// defaults are wanted there.
        /// </summary>
        public static void updateValuesforVCSimulation(this ExportUserDefinedAtts settings,
            string mname,
            string rname)
        {
            settings.Split = true;
            settings.MaxType = 0;
            settings.Max = 1500;
            settings.ModuleName = mname;
            settings.RoutineName = rname;
            settings.SubModuleName = @"mVC_sim_m";
            settings.SubRoutineName = @"mVC_sim_r";
            settings.UseSpeed = false;
        }
        /// <summary>
        /// Speed and ZONE are copied as references, so the clone shares those objects with the
        /// source. FileFord returns "HOME/" plus ModuleName when no folder is set, so the clone
        /// always ends up with a folder stored explicitly. ForceControl is copied as well.
        /// </summary>
        public static ExportUserDefinedAtts Clone(this ExportUserDefinedAtts settings)
        {
            // Reading FileFord here goes through the getter: with ModuleName "Main" and no folder
            // set, the clone stores "HOME/Main", and its folder no longer follows later ModuleName
            // changes.
            return new ExportUserDefinedAtts
            {
                Max = settings.Max,

                MaxType = settings.MaxType,

                Split = settings.Split,

                Zone = settings.Zone,

                ShowToolAndWork = settings.ShowToolAndWork,

                UseSpeed = settings.UseSpeed,

                ModuleName = settings.ModuleName,

                RoutineName = settings.RoutineName,

                SubModuleName = settings.SubModuleName,

                SubRoutineName = settings.SubRoutineName,

                Speed = settings.Speed,

                MaxLineCountInSubFile = settings.MaxLineCountInSubFile,

                ZONE = settings.ZONE,

                FileFord = settings.FileFord,

                TargetFileName = settings.TargetFileName,

                TargetModuleName = settings.TargetModuleName,

                ExportTarget = settings.ExportTarget,

                ForceControl = settings.ForceControl,
            };
        }

        /// <summary>
        /// Zeroes every counter, sets the sub-module and sub-routine names to empty strings and
        /// clears both operation flags.
        /// </summary>
        public static void updateValues(this ExportUserLocalAtts settings)
        {
            settings._strCurSpeed = string.Empty;
            settings._SplitNum = 0;
            settings._SplitCount = 0;
            settings._Linecount = 0;
            settings._operationNum = 0;
            settings._curoperation = 0;
            settings.CurrentSubModuleName = string.Empty;
            settings.CurrentSubRoutineName = string.Empty;
            settings.lineNumEachB = 0;
            settings._fullNum = 0;
            settings.FirstOperation = false;
            settings.EndOperation = false;
        }
        public static ExportUserLocalAtts Clone(this ExportUserLocalAtts settings)
        {
            return new ExportUserLocalAtts
            {
                _strCurSpeed = settings._strCurSpeed,

                _SplitNum = settings._SplitNum,

                _SplitCount = settings._SplitCount,

                _Linecount = settings._Linecount,

                _operationNum = settings._operationNum,

                _curoperation = settings._curoperation,

                CurrentSubModuleName = settings.CurrentSubModuleName,

                CurrentSubRoutineName = settings.CurrentSubRoutineName,

                lineNumEachB = settings.lineNumEachB,

                _fullNum = settings._fullNum,

                FirstOperation = settings.FirstOperation,

                EndOperation = settings.EndOperation,
            };
        }

        /// <summary>
        /// Resets only the base and user-defined groups; the rule-library group needs an
        /// ExportRuleLibrary and is refreshed by the next overload. Both sub-objects must exist,
        /// which the field initializers ensure when this runs from the constructor.
        /// </summary>
        public static void UpdateValues(this ExportSettings settings)
        {
            settings.exportBaseAtts.UpdateValues();
            settings.exportUserDefinedAtts.updateValues();
        }
        public static void UpdateValues(this ExportSettings settings,
            ExportRuleLibrary ruleLibrary)
        {
            settings.exportRuleLibraryAtts.UpdateValues(ruleLibrary);
        }

        /// <summary>
        /// The new object's constructor first applies defaults, and then the initializer replaces
        /// all three groups with copies of the source. Speed and ZONE inside the user-defined group
        /// stay shared. ExportUserLocalAtts is not part of ExportSettings, so it is not copied
        /// here.
        /// </summary>
        public static ExportSettings Clone(this ExportSettings settings)
        {
            return new ExportSettings
            {
                exportRuleLibraryAtts = settings.exportRuleLibraryAtts.Clone(),

                exportBaseAtts = settings.exportBaseAtts.Clone(),

                exportUserDefinedAtts = settings.exportUserDefinedAtts.Clone(),
            };
        }
    }

    [Serializable]
    public class ExportRuleLibraryAtts
    {
        /// <summary>
        /// Each field holds the value GetInstructionNum returned for the matching behavior. All are
        /// 0 until the library overload of UpdateValues runs.
        /// </summary>
        public int _FileHead_Num;
        public int _SplitMainFileHead_Num;
        public int _ProHead_Num;
        public int _ProCodeHead_Num;
        public int _SplitMainProbody_Num;
        public int _ProCodeEnd_Num;
        public int _ProEnd_Num;
        public int _FileEnd_Num;
        public int _AxisAct_Num;
        public int _AxisDeact_Num;
    }

    /// <summary>
    /// 当前机器人名字，
    /// 机床轴名字，机床轴序号，文件夹路径。
    /// </summary>
    [Serializable]
    public class ExportBaseAtts
    {
        public string strLineSpace;
        public List<string> AxisNameList;
        public List<int> AxisIndexList;
        public string RobotName;
        public string _fileFord;
        public string _strdefaultSpeed;
    }

    [Serializable]
    public class ExportUserDefinedAtts
    {
        public int Max;
        public int MaxType;
        public bool Split;
        public string Zone;
        public bool ShowToolAndWork;
        public bool UseSpeed;
        public string ModuleName;
        public string RoutineName;
        public string SubModuleName;
        public string SubRoutineName;
        public Speedinfo Speed;
        public Zoneinfo ZONE;
        public int MaxLineCountInSubFile;
        /// <summary>
        /// Both start as "TargetDef". TargetModuleName is read from the static TARGETMODULENAME as
        /// each instance is created, so changing the static affects only objects created
        /// afterwards.
        /// </summary>
        public string TargetFileName = "TargetDef";
        public string TargetModuleName = TARGETMODULENAME;
        public bool ExportTarget;

        /// <summary>
        /// The stored folder is excluded from binary and XML serialization. XmlSerializer still
        /// writes the public FileFord property, but after binary deserialization FileFord falls
        /// back to the HOME path.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        string _relativeDir;
        /// <summary>
        /// With a null ModuleName the fallback is just "HOME/". Setting null or an empty string
        /// brings the fallback back.
        /// </summary>
        public string FileFord { get { 
                if(string.IsNullOrEmpty(_relativeDir))
                {
                    return "HOME/" + ModuleName;
                }
                return _relativeDir;
            } 
                set 
            { _relativeDir = value;
            } }
        /// <summary>
        /// Static, so XmlSerializer does not write it.
        /// </summary>
        public static string TARGETMODULENAME = "TargetDef";
        /// <summary>
        /// None of the reset methods change this default.
        /// </summary>
        public bool ForceControl = true;
    }



    [Serializable]
    public class ExportUserLocalAtts
    {
        #region 局部变量
        // 当前速度字符串
        public string _strCurSpeed;
        // 分割数
        public int _SplitNum;
        // 分割计数
        public int _SplitCount;
        // 总行数计数
        public int _fullNum;
        // 行数计数
        public int _Linecount;
        // 当前Operation数（所有任务）
        public int _operationNum;
        // 当前Operation
        public int _curoperation;
        public string CurrentSubModuleName;
        public string CurrentSubRoutineName;
        // each file
        public double lineNumEachB;
        public bool FirstOperation;
        public bool EndOperation;
        #endregion

        /// <summary>
        /// Every counter starts at zero and the name strings start empty rather than null.
        /// </summary>
        public ExportUserLocalAtts()
        {
            this.updateValues();
        }
    }

    [Serializable]
    public class ExportSettings
    {
        public ExportRuleLibraryAtts exportRuleLibraryAtts = new ExportRuleLibraryAtts();
        public ExportBaseAtts exportBaseAtts = new ExportBaseAtts();
        public ExportUserDefinedAtts exportUserDefinedAtts = new ExportUserDefinedAtts();

        /// <summary>
        /// The field initializers have already created the three groups, so the reset fills the
        /// defaults in place.
        /// </summary>
        public ExportSettings()
        {
            this.UpdateValues();
        }
    }
}
