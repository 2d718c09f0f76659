/*
 * Holds the in-memory setup for converting CAM operations into robot programs. A shared
 * CAMConvertSetup roots two trees: a robot group that holds program groups, which hold operations,
 * and a tool setup that maps operation tool tags to RobotStudio tool data. The classes are plain
 * containers with public getters and setters, and they do no validation. Clear replaces both roots
 * with new empty objects, so references to the old ones held elsewhere no longer match what
 * Instance exposes.
 */
using System;
using System.Collections.Generic;

using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.CAMApplication
{
    public class CAMConvertSetup
    {
        private static CAMConvertSetup _instance = null;

        private RobotGroup _robotGroup = new RobotGroup();

        private ToolSetup _toolSetup = new ToolSetup();

        private CAMConvertSetup()
        {
        }

        /// <summary>
        /// The getter creates the shared object on first read. The setter lets callers swap it out,
        /// and assigning null makes the next read build a fresh empty setup.
        /// </summary>
        public static CAMConvertSetup Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CAMConvertSetup();
                }
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        public RobotGroup RobotGroupRoot
        {
            get { return _robotGroup; }
            set { _robotGroup = value; }
        }

        public ToolSetup ToolSetup
        {
            get { return _toolSetup; }
            set { _toolSetup = value; }
        }

        /// <summary>
        /// Goes through the property setters, so code that cached RobotGroupRoot or ToolSetup
        /// before the call still points at the old objects.
        /// </summary>
        public void Clear()
        {
            RobotGroupRoot = new RobotGroup();
            ToolSetup = new ToolSetup();
        }
    }

    public class Operation
    {
        private OperationData _operationdata;

        private OperationProperty property = new OperationProperty();

        private bool _needRecal = false;

        public string Name;

        public OperationProperty Property  { get => property; set => property = value; }

        /// <summary>
        /// Starts null and is filled only by callers, unlike Property, which is created with the
        /// operation.
        /// </summary>
        public OperationData theOperationData { get => _operationdata;  set => _operationdata = value; }

        /// <summary>
        /// Starts false; the class only stores this flag and never sets it itself.
        /// </summary>
        public bool Recalculate
        {

            get { return _needRecal; }

            set { _needRecal = value; }
        }

    }

    public class OperationProperty
    {
        public Target_Config TargetconfigSettings;

        public Robot_Config RobotConfig;

        /// <summary>
        /// Both configs are created here, so they are not null after construction, but their inner
        /// Settings and Robotconfig stay null until assigned.
        /// </summary>
        public OperationProperty()
        {
            TargetconfigSettings= new Target_Config();
            RobotConfig = new Robot_Config();
        }
    }

    public class ProgramGroup
    {
        private ProgramGroupData _progrpdata;

        private List<Operation> operationlist = new List<Operation>();

        public string Name;

        public List<Operation> Operationlist { get => operationlist; set => operationlist = value; }

        /// <summary>
        /// Starts null until a caller assigns it; the operation list starts empty.
        /// </summary>
        public ProgramGroupData programdata { get => _progrpdata; set => _progrpdata = value; }
    }

    public class RobotGroup
    {
        private RobotGroupData _rgData = new RobotGroupData();
        
        private RobotProperty property = new RobotProperty();
    
        private List<ProgramGroup> programlist = new List<ProgramGroup>();

        /// <summary>
        /// The only field of the group left null at construction; the others are created up front.
        /// </summary>
        private PathConvertSettings _settings;


        public RobotGroupData RgData { get => _rgData; set => _rgData = value; }

        public RobotProperty Property { get => property; set => property = value; }

        public PathConvertSettings Settings { get => _settings; set => _settings = value; }

        public List<ProgramGroup> Programlist { get => programlist; set => programlist = value; }
    }

    public class RobotProperty
    {
        private Robot_Config robotConfig = new Robot_Config();

        public Robot_Config RobotConfig { get => robotConfig; set => robotConfig = value; }
    }

    public class Robot_Config
    {
        private StationSetting _Robotconfig;

        public StationSetting Robotconfig { get => _Robotconfig; set => _Robotconfig = value; }
    }

    public class Target_Config
    {
        public TargetConfigSetting Settings;
    }

    public class ToolSetup
    {
        private List<ToolMapping> _toolMappingList = new List<ToolMapping>();
        public List<ToolMapping> ToolMappingList { get => _toolMappingList; set => _toolMappingList = value; }
    }

    public class ToolMapping
    {
        //operation tcp tag
        private String _toolTag;

        //robotstudio tool data name and rs tool data reference
        private String _rsToolDataName;
        private double _offset;
        private RsToolData _rsToolData;

        public RsToolData ToolData
        {
            get => _rsToolData;
            // Assigning a tool also copies its Name into ToolDataName. Assigning null leaves the
            // previous name in place, so ToolDataName can hold a name while ToolData is null.
            set 
            { 
                _rsToolData = value;
                if (_rsToolData != null)
                {
                    _rsToolDataName = _rsToolData.Name;
                }
            }
                
        }

        public String ToolTag { get => _toolTag; set => _toolTag = value; }
        /// <summary>
        /// Setting the name directly does not change ToolData, so the name and the referenced tool
        /// can differ.
        /// </summary>
        public String ToolDataName { get => _rsToolDataName; set => _rsToolDataName = value; }
        public double Offset { get => _offset; set => _offset = value; }
    }
}
