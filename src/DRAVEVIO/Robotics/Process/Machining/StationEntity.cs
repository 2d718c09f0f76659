/*
 * StationEntity is a static lookup layer over the active project, which must be a Station: it
 * lists tasks across its IRC5 controllers and finds tool data, work objects and external-axis
 * units in a task. StationSetting holds the robot, base tool, work object and two external-axis
 * slots (rotary table, track) as live objects that are not serialized, alongside name strings that
 * are. Restore resolves those names again against the active station and falls back to Init, which
 * reads the active task. TargetConfigSetting keeps per-target robot config, six external-axis
 * angles and flags, and interpolation settings, which UpdateExAxis rebuilds from a two-slot unit
 * array.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.App;
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public static class StationEntity
    {

        //获取当前激活的任务
        public static RsTask GetCurrentTask()
        {
            // The `as` cast gives null when the active project is not a Station, and reading
            // ActiveTask then throws; CheckStation tests this case first.
            return (Project.ActiveProject as Station).ActiveTask;
        }

        //通过机械装置名称查找任务
        public static RsTask GetTaskByMechanism(string mechanismName)
        {
            // Linear search over every controller's tasks; tasks without a mechanism are skipped,
            // the first exact, case-sensitive name match wins, and null is returned when nothing
            // matches.
            List<RsTask> taskList = GetAllTasks();
            RsTask task = null;
            foreach (RsTask tmp in taskList)
            {
                if (tmp.Mechanism != null && tmp.Mechanism.Name.Equals(mechanismName))
                {
                    task = tmp;
                    break;
                }
            }
            return task;
        }
        /// <summary>
        /// 按名称查找任务
        /// </summary>
        public static RsTask GetTask(string name)
        {
            // List.Find returns the first task whose name matches, or null when none does.
            return GetAllTasks().Find(item => item.Name == name);
        }

        /// <summary>
        /// 查找工作站中所有的任务
        /// </summary>
        public static List<RsTask> GetAllTasks()
        {
            // A new list is built on each call, with tasks in controller order and then in each
            // controller's task order, so callers may change it freely.
            List<RsTask> taskList = new List<RsTask>();
            foreach (RsIrc5Controller controller in (Project.ActiveProject as Station).Irc5Controllers)
            {
                foreach (RsTask task in controller.Tasks)
                {
                    taskList.Add(task);
                }
            }
            return taskList;
        }
        /// <summary>
        /// 检查当前激活的工作站
        /// </summary>
        public static bool CheckStation()
        {
            // The `is` test is also false when there is no active project, so null and non-station
            // projects both give false.
            if (!(Project.ActiveProject is Station))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 查找指定任务中定义的所有工具
        /// </summary>
        public static List<RsToolData> GetAllToolData(RsTask task)
        {
            List<RsToolData> toolDataList = new List<RsToolData>();
            // Declarations are kept in the order the task returns them; no filtering by name
            // happens here.
            foreach (RsDataDeclaration data in task.FindDataDeclarationsByType(typeof(RsToolData)))
            {
                RsToolData toolData = data as RsToolData;
                toolDataList.Add(toolData);
            }
            return toolDataList;
        }
        /// <summary>
        /// 查找指定任务中指定名称的工具
        /// </summary>
        public static RsToolData GetToolData(RsTask task, string toolName)
        {
            RsToolData resToolData = null;
            // Stops at the first declaration whose name equals toolName and returns null when none
            // does, so a missing or misspelled name quietly yields null.
            foreach (RsDataDeclaration data in task.FindDataDeclarationsByType(typeof(RsToolData)))
            {
                RsToolData toolData = data as RsToolData;
                if (toolData.Name == toolName)
                {
                    resToolData = toolData;
                    break;
                }
            }
            return resToolData;
        }
        /// <summary>
        /// 指定任务中定义的所有工件
        /// </summary>
        public static List<RsWorkObject> GetAllWorkObjects(RsTask task)
        {
            List<RsWorkObject> workObjectList = new List<RsWorkObject>();
            foreach (RsDataDeclaration data in task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                RsWorkObject workObject = data as RsWorkObject;
                workObjectList.Add(workObject);
            }
            return workObjectList;
        }
        /// <summary>
        /// 指定任务中指定名称的工件
        /// </summary>
        public static RsWorkObject GetWorkObject(RsTask task, string wobjName)
        {
            RsWorkObject resWorkObject = null;
            // Same search as GetToolData, over work object declarations: first exact name match,
            // otherwise null.
            foreach (RsDataDeclaration data in task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                RsWorkObject workObject = data as RsWorkObject;
                if (workObject.Name == wobjName)
                {
                    resWorkObject = workObject;
                    break;
                }
            }
            return resWorkObject;
        }
        /// <summary>
        /// 指定任务使用的附加轴机械单元
        /// </summary>
        public static List<RsMechanicalUnit> GetAllExternalAxisUnits(RsTask task)
        {
            // Keeps only units whose mechanism is an external axis; units with no mechanism are
            // dropped, so later callers can read Mechanism without a null check.
            RsMechanicalUnit[] units = RsIrc5Controller.FindMechanicalUnitsByTask(task);
            List<RsMechanicalUnit> externalList = new List<RsMechanicalUnit>();
            foreach (RsMechanicalUnit unit in units)
            {
                if (unit.Mechanism != null && unit.Mechanism.MechanismType == MechanismType.ExternalAxis)
                {
                    externalList.Add(unit);
                }
            }
            return externalList;
        }
        /// <summary>
        /// 根据名称获取附加轴
        /// </summary>
        public static RsMechanicalUnit GetExternalAxisUnit(RsTask task, string mechanismName)
        {
            // Matches on the mechanism name, not the unit name, and returns null when no
            // external-axis unit of the task has that name.
            RsMechanicalUnit resUnit = null;
            List<RsMechanicalUnit> externalList = GetAllExternalAxisUnits(task);
            foreach (RsMechanicalUnit axisUnit in externalList)
            {
                if (axisUnit.Mechanism.Name.Equals(mechanismName))
                {
                    resUnit = axisUnit;
                    break;
                }
            }
            return resUnit;
        }
    }
    /// <summary>
    /// The live station objects are NonSerialized or XmlIgnore, so a restored instance carries only
    /// names and axis indices until Restore looks the objects up again.
    /// </summary>
    [Serializable]
    public class StationSetting
    {
        /// <summary>
        /// Slot kRotaryTable (0) holds the rotary table and slot kTrack (1) the track; either slot
        /// may be null.
        /// </summary>
        [NonSerialized()]
        private RsMechanicalUnit[] _exAxisList;
        /// <summary>
        /// Units for which ExternalAxisFactory.Create returns null are skipped, so this list can be
        /// shorter than ExAxisList and its positions need not match kRotaryTable or kTrack.
        /// </summary>
        public List<ExternalAxis> ExternalAxis
        {
            get
            {
                // The wrapper list is built lazily from _exAxisList and is rebuilt after each
                // assignment to ExAxisList.
                if (_externalAxis == null)
                {
                    _externalAxis = new List<ExternalAxis>();
                    if (_exAxisList != null)
                    {
                        foreach (var axis in _exAxisList)
                        {
                            var extArx = ExternalAxisFactory.Create(axis);
                            if (extArx != null)
                            {
                                _externalAxis.Add(extArx);
                            }
                        }
                    }
                }
                return _externalAxis;
            }
        }
        // 旋转台索引
        public const int kRotaryTable = 0;
        // 变位机索引
        public const int kTrack = 1;
        // 附加轴的总个数
        public const int kExAxisCount = 2;
        
        /// <summary>
        /// These three names are the persistent identity of the robot, tool and work object; the
        /// Robot, BaseTooling and WorkObject setters keep them in step with the live objects.
        /// </summary>
        private string _robotName;
        private string _workObjectName;
        private string _baseToolingName;
        [NonSerialized()]
        private Mechanism _robot;
        [NonSerialized()]
        private RsWorkObject _wobj0;
        [NonSerialized()]
        private RsToolData _baseTooling;
        [NonSerialized()]
        private RsWorkObject _workObject;
        private string[] _exAxisNameList;
        private int[] _exAxisIndexList;
        
        private List<ExternalAxis> _externalAxis = null;
        /// <summary>
        /// Init reads Station.ActiveStation.ActiveTask, so construction needs an open station with
        /// an active task.
        /// </summary>
        public StationSetting()
        {
            Init();
        }

        /// <summary>
        /// Takes the first declaration named exactly "wobj0" in the current task; when none exists,
        /// _wobj0 keeps whatever value it held before.
        /// </summary>
        private void InitWobj0()
        {
            var task = StationEntity.GetCurrentTask();
            foreach (var wobjDataDeclaration in task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                var wobj = wobjDataDeclaration as RsWorkObject;
                if (string.Equals(wobj.Name, "wobj0"))
                {
                    _wobj0 = wobj;
                    return;
                }
            }
        }

        /// <summary>
        /// Resolves everything against the active task: on a new instance both names are still
        /// null, so the lookups normally find nothing and the property getters later fall back to
        /// the task's active tool and work object.
        /// </summary>
        private void Init()
        {
            var activeTask = Station.ActiveStation.ActiveTask;
            // 机器人
            Robot = activeTask.Mechanism;
            InitWobj0();
            // 默认工具数据
            BaseTooling = StationEntity.GetToolData(activeTask, _baseToolingName);
            // 默认工件数据
            WorkObject = StationEntity.GetWorkObject(activeTask, _workObjectName);
            // Both slots start empty; Init can fill only the rotary table slot, so the track slot
            // stays null until ExAxisList is assigned or Restore runs.
            RsMechanicalUnit[] mechanicalUnits = new RsMechanicalUnit[StationSetting.kExAxisCount];
            for (int i = 0; i < mechanicalUnits.Length; i++)
            {
                mechanicalUnits[i] = null;
            }
            // 获取所有附加轴信息
            if (WorkObject.UserFrameProgrammed == false)
            {
                if (WorkObject.UserFrameMechanicalUnit != String.Empty)
                {
                    var unit = GetExAxisAttachedWithWorkobj();
                    if (unit != null)
                    {
                        mechanicalUnits[0] = unit;
                    }
                }
            }
            // Assigning through the setter activates the chosen units and records their names and
            // joint indices.
            ExAxisList = mechanicalUnits;
        }

        /// <summary>
        /// The task is found through the stored robot mechanism name; when that fails, Init starts
        /// again from the active task, and any stored tool, work object and axis names are still
        /// used for its lookups.
        /// </summary>
        public void Restore()
        {
            Station station = Project.ActiveProject as Station;
            RsTask task = StationEntity.GetTaskByMechanism(_robotName);
            // 获取当前工作站中任务
            if (task != null)
            {
                // 机器人
                Robot = task.Mechanism;
                // 默认工具数据
                _baseTooling = StationEntity.GetToolData(task, _baseToolingName);
                // 默认工件数据
                _workObject = StationEntity.GetWorkObject(task, _workObjectName);
                // 获取所有附加轴信息
                RsMechanicalUnit[] mechanicalUnits = new RsMechanicalUnit[StationSetting.kExAxisCount];
                // With no stored names both slots stay null; when names exist, the array must have
                // at least kExAxisCount entries or the indexing below throws.
                if (_exAxisNameList != null)
                {
                    for (int i = 0; i < mechanicalUnits.Length; i++)
                    {
                        if (_exAxisNameList[i] == null)
                        {
                            mechanicalUnits[i] = null;
                        }
                        else
                        {
                            // A name that no longer matches an external-axis unit of the task
                            // leaves that slot null.
                            mechanicalUnits[i] = StationEntity.GetExternalAxisUnit(task, _exAxisNameList[i]);
                        }
                    }
                }
                // The setter rewrites _exAxisNameList from the resolved units, so names that
                // failed to resolve are stored as null from here on.
                ExAxisList = mechanicalUnits;     
                // This changes the station's active task, which the later InitWobj0 call and any
                // code reading GetCurrentTask depend on.
                station.ActiveTask = task;
                // InitWobj0 reads the current task, so it runs after the restored task is active.
                InitWobj0();
                // 激活工具数据
                if (_baseTooling != null)
                {
                    // The task's active tool and work object change only for items that were
                    // found; a missing name leaves the task's current choice in place.
                    task.ActiveTool = _baseTooling;
                }
                // 激活工件数据
                if (_workObject != null)
                {
                    task.ActiveWorkObject = _workObject;
                }
                if (!string.IsNullOrEmpty(_baseToolingName))
                {
                    _baseTooling = StationEntity.GetToolData(task, _baseToolingName);
                }
            }
            // 当前工作站中不存在该任务
            else
            {
                Init();
            }
        }

        /// <summary>
        /// Setting null stores an empty string as the robot name, while the tool and work object
        /// setters store null in the same case.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Mechanism Robot
        {
            get { return _robot; }
            set {
                _robot = value;
                if (_robot != null)
                {
                    _robotName = _robot.Name;
                }
                else
                {
                    _robotName = string.Empty;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public RsWorkObject Wobj0
        {
            get
            {
                return _wobj0;
            }
        }
        /// <summary>
        /// 设置基础工具
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public RsToolData BaseTooling
        {
            // When no tool is stored, the current task's active tool is cached in _baseTooling
            // without updating _baseToolingName, so the name that gets saved can remain null.
            get
            {
                if (_baseTooling == null)
                {
                    _baseTooling = StationEntity.GetCurrentTask().ActiveTool;
                }
                return _baseTooling;
            }
            set
            {
                _baseTooling = value;
                _baseToolingName = _baseTooling == null ? null : _baseTooling.Name;
            }
        }

        /// <summary>
        /// 工件
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public RsWorkObject WorkObject
        {
            get
            {
                // Same fallback as BaseTooling: the task's active work object is cached but
                // _workObjectName is left unchanged.
                if (_workObject == null)
                {
                    _workObject = StationEntity.GetCurrentTask().ActiveWorkObject;
                }
                return _workObject;
            }
            set
            {
                _workObject = value;
                _workObjectName = _workObject == null ? null : _workObject.Name;
            }
        }

        /// <summary>
        /// 设置附加轴
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public RsMechanicalUnit[] ExAxisList
        {
            get
            {
                return _exAxisList;
            }
            // Assigning clears the ExternalAxis cache; for each non-null unit it sets the unit
            // Active and records its mechanism name and first logical axis minus 7 (logical axis 7
            // gives 0, 9 gives 2), or -1 when it has no logical axes. Null slots record -1 and
            // null. Assigning null leaves both recorded arrays as they were.
            set
            {
                _exAxisList = value;
                _externalAxis = null;
                if (_exAxisList != null)
                {
                    _exAxisNameList = new string[_exAxisList.Length];
                    _exAxisIndexList = new int[_exAxisList.Length];
                    for (int index = 0; index < _exAxisList.Length; index++)
                    {
                        var tmpAxis = _exAxisList[index];
                        if (tmpAxis != null)
                        {
                            tmpAxis.ActivationMode = MechanicalUnitActivationMode.Active;
                            int enabledMechJointIndex = -1;
                            if (tmpAxis.GetLogicalAxis().Length > 0)
                            {
                                enabledMechJointIndex = tmpAxis.GetLogicalAxis()[0] - 7;
                            }
                            _exAxisIndexList[index] = enabledMechJointIndex;
                            _exAxisNameList[index] = tmpAxis.Mechanism.Name;
                        }
                        else
                        {
                            _exAxisIndexList[index] = -1;
                            _exAxisNameList[index] = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// [同步属性] 旋转台
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public RsMechanicalUnit RotaryTable
        {
            get
            {
                // Indexes the live array directly, so this throws while ExAxisList is null, for
                // example after Clean or after deserialization but before Restore.
                return ExAxisList[StationSetting.kRotaryTable];
            }
        }

        /// <summary>
        /// [同步属性] 变位机
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public RsMechanicalUnit Track
        {
            get
            {
                return ExAxisList[StationSetting.kTrack];
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool HasExAxis
        {
            // True when at least one slot holds a unit; Count on a null array throws
            // ArgumentNullException.
            get => _exAxisList.Count(item => item != null) > 0;
        }

        /// <summary>
        /// These name properties only store strings and look nothing up; changing one has effect
        /// only at the next Restore or Init.
        /// </summary>
        public string RobotName
        {
            get 
            {
                return _robotName;
            }
            set
            {
                _robotName = value;
            }
        }
        public string WorkObjectName
        {
            get
            {
                return _workObjectName;
            }
            set
            {
                _workObjectName = value;
            }
        }
        public string BaseToolingName
        {
            get
            {
                return _baseToolingName;
            }
            set
            {
                _baseToolingName = value;
            }
        }
        public string[] ExAxisNameList
        {
            get
            {
                return _exAxisNameList;
            }
            set
            {
                _exAxisNameList = value;
            }
        }

        public int[] ExAxisIndexList
        {
            get
            {
                return _exAxisIndexList;
            }
            set
            {
                _exAxisIndexList = value;
            }
        }
        /// <summary>
        /// Unlike GetExternalAxisUnit this compares the unit name, not the mechanism name, with the
        /// work object's UserFrameMechanicalUnit, and searches the current task rather than the
        /// task of Robot.
        /// </summary>
        private RsMechanicalUnit GetExAxisAttachedWithWorkobj()
        {
            RsTask task = StationEntity.GetCurrentTask();
            RsMechanicalUnit axisUnitFound = null;
            foreach (var unit in RsIrc5Controller.FindMechanicalUnitsByTask(task))
            {
                if(unit.Mechanism != null && unit.Mechanism.MechanismType == MechanismType.ExternalAxis && unit.Name == WorkObject.UserFrameMechanicalUnit)
                {
                    axisUnitFound = unit;
                    break;
                }
                
            }
            return axisUnitFound;
        }

        /// <summary>
        /// Robot and WorkObject go through their setters, so their names are cleared, but
        /// _baseTooling is cleared directly and _baseToolingName is kept; the axis name and index
        /// arrays are also kept, since assigning null to ExAxisList leaves them alone.
        /// </summary>
        public void Clean()
        {
            ExAxisList = null;
            Robot = null;
            _baseTooling = null;
            WorkObject = null;
        }
    }
    /// <summary>
    /// The angle and flag arrays always hold kExternalAxisCount (6) entries; Config and
    /// AxisSettings are created on first read, so they never come back null.
    /// </summary>
    [Serializable]
    public class TargetConfigSetting
    {
        // 直接继承不修改
        public bool Inherit = false;
        // 外部轴数量
        private const int kExternalAxisCount = 6;
        // 机器人具体状态
        private RobotConfig _RobotConfig;
        // 外部轴的方式
        public double[] ExAngle
        {
            get
            {
                return _ExAngles;
            }
            // Copies the first six values into the existing array, keeping its identity; the
            // source must have at least six elements. The getter hands out the internal array, so
            // writing its elements changes this object directly.
            set
            {
                for (int i = 0; i < kExternalAxisCount; i++)
                {
                    _ExAngles[i] = value[i];
                }
            }
        }
        public bool[] ExFlags
        {
            get
            {
                return _ExFlags;
            }
            set
            {
                for (int i = 0; i < kExternalAxisCount; i++)
                {
                    _ExFlags[i] = value[i];
                }
            }
        }
        private double[] _ExAngles = new double[kExternalAxisCount];
        private bool[] _ExFlags = new bool[kExternalAxisCount];
        private ToolRollSetting _AxisSettings;
        private ExtAxisInterplationSetting[] _exAxisSetting;
        /// <summary>
        /// All six interpolation slots start null until UpdateExAxis fills them for the units in
        /// use.
        /// </summary>
        public TargetConfigSetting()
        {
            ExAxisSetting = new ExtAxisInterplationSetting[kExternalAxisCount]; 
            for(int i = 0; i < ExAxisSetting.Length; i++)
            {
                ExAxisSetting[i] = null;
            }
        }

        /// <summary>
        /// Field initializers have already allocated the six-element arrays before CopyFrom writes
        /// into them.
        /// </summary>
        public TargetConfigSetting(TargetConfigSetting setting)
        {
            CopyFrom(setting);
        }
        /// <summary>
        /// exAxisList must have at least two entries, indexed by kRotaryTable and kTrack, as set up
        /// by StationSetting.
        /// </summary>
        public void UpdateExAxis(RsMechanicalUnit[] exAxisList)
        {
            // ExFlags are reset first, so a flag is set only for the axis units passed in this
            // call. Stored angles are kept, apart from the 9E+09 value tested below.
            for (int i = 0; i < kExternalAxisCount; i++)
            {
                ExFlags[i] = false;
            }
            if (ExAxisSetting == null || ExAxisSetting.Length != kExternalAxisCount)
            {
                ExAxisSetting = new ExtAxisInterplationSetting[kExternalAxisCount];
                for (int i = 0; i < ExAxisSetting.Length; i++)
                {
                    ExAxisSetting[i] = null;
                }
            }
           
            if (exAxisList[StationSetting.kRotaryTable] != null) // 旋转台
            {
                RsMechanicalUnit axisUnite = exAxisList[StationSetting.kRotaryTable];
                var axisName = axisUnite.Mechanism.Name;
                // Only the first logical axis of the rotary table is used: logical axis 7 gives
                // angle index 0, and 9 gives index 2.
                var axisID = axisUnite.GetLogicalAxis()[0] - 7;
                if (axisID >= 0 && axisID < ExAngle.Length && ExAngle[axisID] == 9E+09)
                {
                    ExAngle[axisID] = 0;
                }
                // Unlike the angle check above, this index is not range-checked, so a first
                // logical axis below 7 or above 12 throws here.
                ExFlags[axisID] = true;
                if (ExAxisSetting[StationSetting.kRotaryTable] == null)
                {
                    // 旋转台不需要支持可执行机，因为只能做旋转
                    ExAxisSetting[StationSetting.kRotaryTable] = new PositionerInterpolationSetting(axisName);
                }
            }
            else
            {
                ExAxisSetting[StationSetting.kRotaryTable] = null;
            }
            // Each logical axis of the track gets a slot at kTrack plus its position: logical axes
            // {8, 9} fill slots 1 and 2 with axis numbers 1 and 2. More than five logical axes
            // would run past the six slots. Track axes set no ExFlags.
            if (exAxisList[StationSetting.kTrack] != null) // 变位机
            {
                RsMechanicalUnit axisUnite = exAxisList[StationSetting.kTrack];
                int[] axisIDs = axisUnite.GetLogicalAxis();
                for (int axisIndex = 0; axisIndex < axisIDs.Length; axisIndex++)
                {
                    int settingIndex = StationSetting.kTrack + axisIndex;
                    var jointName = DRAVEVIO.Robotics.Process.App.RAHelper.GetJointName(axisUnite, axisIndex);
                    // An existing setting is kept when its name matches the joint name, so the
                    // options already chosen for that joint survive repeated updates.
                    if (ExAxisSetting[settingIndex] == null || ExAxisSetting[settingIndex].Name != jointName)
                    {
                        var trackSetting = new TrackInterpolationSetting(jointName,axisIndex, axisIDs[axisIndex] - 7);
                        ExAxisSetting[settingIndex] = trackSetting;
                    }
                }
            }
            else
            {
                // Only slot 1 is cleared; slots 2 to 5 filled earlier by a multi-axis track keep
                // their settings.
                ExAxisSetting[StationSetting.kTrack] = null;
            }
            
        }
       
        // 克隆默认设置
        public TargetConfigSetting Clone()
        {
            // Produces a separate copy through the copy constructor, so later edits to the clone
            // leave the source unchanged.
            return new TargetConfigSetting(this);
        }
        // 从另外的设置中恢复
        public void CopyFrom(TargetConfigSetting setting)
        {
            // The source getters create defaults when needed, so Config and AxisSettings are never
            // null here and are cloned rather than shared.
            Inherit = setting.Inherit;
            // 机器人轴的配置
            Config = setting.Config.Clone();

            AxisSettings = setting.AxisSettings.Clone();

            // Both loops run over the source arrays' lengths and write into this object's
            // six-element arrays.
            for (int i = 0; i < setting.ExAngle.Length; i++) {
                ExAngle[i] = setting.ExAngle[i];
            }
            for (int i = 0; i < setting.ExFlags.Length; i++)
            {
                ExFlags[i] = setting.ExFlags[i];
            }
            // The slot array is always rebuilt with six entries; each non-null source setting is
            // cloned, and slots missing in a shorter or null source stay null.
            ExAxisSetting = new ExtAxisInterplationSetting[kExternalAxisCount];
            for (int i = 0; i < ExAxisSetting.Length; i++)
            {
                if (setting.ExAxisSetting != null && i < setting.ExAxisSetting.Length &&setting.ExAxisSetting[i] != null)
                {
                    ExAxisSetting[i] = setting.ExAxisSetting[i].Clone();

                }
                else
                {
                    ExAxisSetting[i] = null;
                }
            }
        }
        // 机器人配置
        public RobotConfig Config {
            get {
                if (_RobotConfig == null)
                {
                    _RobotConfig = new RobotConfig();
                }
                return _RobotConfig;
            }
            set {
                _RobotConfig = value;
            }
        }

        // 机器人轴转动角度配置
        public ToolRollSetting AxisSettings {
            get {
                if (_AxisSettings == null)
                {
                    _AxisSettings = new ToolRollSetting();
                }
                return _AxisSettings;
            }
            set {
                _AxisSettings = value;
            }
        }

        // 机器人求解的外轴状态
        public ExtAxisInterplationSetting[] ExAxisSetting {
           // The array may be null or have any length once assigned; UpdateExAxis replaces it when
           // its length is not six, but CopyFrom reads it as it stands.
           get {
                return _exAxisSetting;
            }
            set {
                _exAxisSetting = value;
            }
        }
    }
}
