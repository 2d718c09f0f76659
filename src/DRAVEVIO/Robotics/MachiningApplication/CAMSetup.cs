using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Process.Calibration;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// The machining model of the open station: the roots of the geometry, tool and program views,
    /// the preferences, the station settings, the RAPID generator and the libraries. One instance a
    /// station: opening another station starts a new model, which StationSerializer fills.
    /// </summary>
    public class CAMSetup
    {
        private static CAMSetup _instance;
        private static Station _station;

        private StationSetting _stationSettings;
        private NPTLibrary _tempLib;
        private ToolTemplateLibrary _toolLib;

        /// <summary>The add-in's machining folder (system libraries, help), set when the add-in starts.</summary>
        public static string AppDir { get; set; }

        public static CAMSetup Instance
        {
            get
            {
                if (_instance == null || _station != Station.ActiveStation)
                {
                    _instance = new CAMSetup();
                    _station = Station.ActiveStation;
                }
                return _instance;
            }
        }

        /// <summary>Makes setup the model of the open station.</summary>
        internal static void SetInstance(CAMSetup setup)
        {
            _instance = setup;
            _station = Station.ActiveStation;
        }

        public CAMSetup()
        {
            GeomRoot = new GeometryRoot { Name = "Geometry" };
            ToolRoot = new CAMGroup { Name = "Tool" };
            ProgramRoot = new ProgramRoot { Name = "Program" };
            // The program view's first child holds the operations of no program; 018's exchange
            // counts the programs from the second child on.
            new CAMUncategorized { Name = Process.App.Resources.UncategorizedItems, TreeViewType = 2 }.Parent = ProgramRoot;
            Preferences = new MachiningPreferences();
            RapidGenerator = new RapidGenerator();
            // The module and routine names an export uses until the export settings change them.
            RapidGenerator.SetCNCFileName("Machining");
            CalibrationCollection = new CCCalibrationCollection();
        }

        public GeometryRoot GeomRoot { get; internal set; }

        public CAMGroup ToolRoot { get; internal set; }

        public ProgramRoot ProgramRoot { get; internal set; }

        public MachiningPreferences Preferences { get; internal set; }

        public RapidGenerator RapidGenerator { get; internal set; }

        /// <summary>The calibrations that the Support group creates and exports.</summary>
        public CCCalibrationCollection CalibrationCollection { get; internal set; }

        /// <summary>The robot, tool, work object and external axes the paths are made for; read from the active task at first use.</summary>
        public StationSetting StationSettings
        {
            get { return _stationSettings ?? (_stationSettings = new StationSetting()); }
            internal set { _stationSettings = value; }
        }

        /// <summary>The approach and depart templates: the system library and the user's own.</summary>
        public NPTLibrary TempLib
        {
            get { return _tempLib ?? (_tempLib = NPTLibrary.Load()); }
            set { _tempLib = value; }
        }

        /// <summary>The tool templates, read from the user's library file at first use.</summary>
        public ToolTemplateLibrary ToolLib
        {
            get { return _toolLib ?? (_toolLib = ToolTemplateLibrary.Load()); }
            set { _toolLib = value; }
        }

        /// <summary>Approach and depart moves may be circular.</summary>
        public bool MoveCSupport { get { return true; } }

        /// <summary>The path optimizer opens as a tab (UCOptimizerTab), else as the older UCTargetOptimize alone.</summary>
        public bool NewOptimizer { get; set; } = true;

        /// <summary>The ID the next new operation gets: one more than the highest in the model.</summary>
        public int OperationNum
        {
            get
            {
                CAMOperation[] ops = AllOperations();
                return ops.Length == 0 ? 1 : ops.Max(o => o.OperationID) + 1;
            }
        }

        internal CAMOperation[] AllOperations()
        {
            return GeomRoot.GetAllOperations().Union(ToolRoot.GetAllOperations()).Union(ProgramRoot.GetAllOperations()).ToArray();
        }

        public CAMWorkobject[] GetAllCAMWobj()
        {
            return GeomRoot.Children.OfType<CAMWorkobject>().ToArray();
        }

        public CAMGroup GetLastWorkobject()
        {
            return GeomRoot.Children.OfType<CAMWorkobject>().LastOrDefault();
        }

        public CAMGroup GetLastGeom()
        {
            return GeomRoot.GetAllGeometry().LastOrDefault();
        }

        public CAMGroup GetLastTool()
        {
            return ToolRoot.Children.OfType<CAMTool>().LastOrDefault();
        }

        public CAMGroup GetLastProgram()
        {
            return ProgramRoot.Children.OfType<CAMProgramGroup>().LastOrDefault();
        }

        public CAMProgramGroup FindProgramByID(int id)
        {
            return ProgramRoot.Children.OfType<CAMProgramGroup>().FirstOrDefault(p => p.ProgramID == id);
        }

        /// <summary>The program whose start home position the program with this ID ends at.</summary>
        public CAMProgramGroup FindSourceProgramByID(int id)
        {
            return ProgramRoot.Children.OfType<CAMProgramGroup>().FirstOrDefault(p => p.hp != null && p.hp.SubscriberList.Contains(id));
        }

        /// <summary>
        /// Brings a program's home moves up to date: a program that starts at a home position hands
        /// it on to the programs that end there, whose paths then need regenerating.
        /// </summary>
        public void UpdateProgram(CAMProgramGroup program)
        {
            if (program.hp != null && program.hp.IsType(HomePosition.PosType.Start))
            {
                foreach (int id in program.hp.SubscriberList)
                {
                    CAMProgramGroup subscriber = FindProgramByID(id);
                    if (subscriber != null)
                    {
                        subscriber.hp.CopyPosition(program.hp);
                        subscriber.Status = CAMStatus.Modified;
                    }
                }
            }
            program.Status = CAMStatus.Modified;
        }
    }
}
