// Stand-in for the running virtual controller behind a station controller, and the members of the
// controller SDK (DRAVEVIO.Robotics.Controllers) that reach it: operating mode, motors, the RAPID
// domain's mastership, the task programs with their modules loaded from files under the controller's
// system folder (HOME), and whether the program executes. The RAPID program is not interpreted: a
// module is known by its name and routine names, and executing it moves nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Controllers
{
    public enum ControllerOperatingMode
    {
        Auto,
        ManualReducedSpeed
    }

    public enum ControllerState
    {
        MotorsOff,
        MotorsOn
    }

    /// <summary>The run level of a controller's system; a started system runs in AutoRun.</summary>
    public enum Level
    {
        AutoRun,
        /// <summary>The emulator's name for a started system's level: ready to run.</summary>
        ControllerReady = AutoRun
    }

    public enum NetworkScannerSearchCriterias
    {
        All,
        Virtual
    }

    public class UserInfo
    {
        public static readonly UserInfo DefaultUser = new UserInfo("Default User");

        public string Name { get; private set; }

        public UserInfo(string name) { Name = name; }
    }

    /// <summary>The state of the running virtual controller, shared by every connection to it.</summary>
    internal class VirtualControllerSystem
    {
        private readonly RsIrc5Controller _controller;
        private readonly Dictionary<string, TaskProgram> _programs = new Dictionary<string, TaskProgram>();

        public ControllerOperatingMode OperatingMode = ControllerOperatingMode.Auto;
        public ControllerState State = ControllerState.MotorsOff;
        public Rapid Master;
        public bool Running;

        internal VirtualControllerSystem(RsIrc5Controller controller)
        {
            _controller = controller;
        }

        public TaskProgram Program(string taskName)
        {
            TaskProgram program;
            if (!_programs.TryGetValue(taskName, out program))
            {
                program = new TaskProgram();
                _programs[taskName] = program;
            }
            return program;
        }

        /// <summary>A task's program runs when the motors are on and its enabled program holds the entry routine.</summary>
        public bool CanRun(RsTask task)
        {
            TaskProgram program = Program(task.Name);
            return State == ControllerState.MotorsOn && program.Enabled
                && program.Modules.Any(m => m.Routines.Contains(task.EntryPoint));
        }

        /// <summary>A path in the system folder, e.g. "HOME\\SIMRAPID\\m.mod" or "HOME/m.mod".</summary>
        public string ResolvePath(string path)
        {
            string[] parts = path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            return Path.Combine(new[] { _controller.SystemPath }.Concat(parts).ToArray());
        }

        public void CheckMaster()
        {
            if (Master == null)
            {
                throw new InvalidOperationException("The RAPID domain's mastership is not held.");
            }
        }
    }

    internal class TaskProgram
    {
        public bool Enabled = true;
        public readonly List<Module> Modules = new List<Module>();
    }

    public partial class ControllerInfo
    {
        public DirectoryInfo BaseDirectory { get { return new DirectoryInfo(SystemPath); } }
    }

    public partial class Controller
    {
        private VirtualControllerSystem System { get { return Info.StationController.VirtualController; } }

        /// <summary>Connected while the controller's system folder exists.</summary>
        public bool Connected { get { return Directory.Exists(SystemPath); } }

        public Level RunLevel { get { return Level.AutoRun; } }

        public UserInfo CurrentUser { get; private set; }

        public ControllerOperatingMode OperatingMode { get { return System.OperatingMode; } }

        /// <summary>The motors can be switched only in automatic mode.</summary>
        public ControllerState State
        {
            get { return System.State; }
            set
            {
                if (System.OperatingMode == ControllerOperatingMode.Auto)
                {
                    System.State = value;
                }
            }
        }

        public static Controller Connect(ControllerInfo info, ConnectionType type, bool local)
        {
            return Connect(info, type);
        }

        public void Logon(UserInfo user)
        {
            CurrentUser = user;
        }
    }

    /// <summary>The controller's panel: its operating mode key.</summary>
    public class VirtualPanel
    {
        private readonly Controller _controller;

        /// <summary>Whether a change to automatic mode is acknowledged, as the panel asks before it takes effect.</summary>
        public bool AcknowledgeModeChanges { get; set; }

        private VirtualPanel(Controller controller) { _controller = controller; }

        public static VirtualPanel Attach(Controller controller)
        {
            return new VirtualPanel(controller);
        }

        /// <summary>Turns the mode key; a change of mode switches the motors off. An unacknowledged change to automatic mode does not take effect.</summary>
        public void ChangeMode(ControllerOperatingMode mode, int millisecondsTimeout)
        {
            VirtualControllerSystem system = _controller.Info.StationController.VirtualController;
            if (mode == system.OperatingMode || (mode == ControllerOperatingMode.Auto && !AcknowledgeModeChanges))
            {
                return;
            }
            system.OperatingMode = mode;
            system.State = ControllerState.MotorsOff;
        }
    }

    /// <summary>Write access to a controller domain, held until disposed.</summary>
    public class Mastership : IDisposable
    {
        private readonly Rapid _rapid;

        private Mastership(Rapid rapid) { _rapid = rapid; }

        /// <summary>Refused while another connection holds the mastership.</summary>
        public static Mastership Request(Rapid rapid)
        {
            if (rapid.System.Master != null && rapid.System.Master != rapid)
            {
                throw new InvalidOperationException("The RAPID domain's mastership is held by another client.");
            }
            rapid.System.Master = rapid;
            return new Mastership(rapid);
        }

        public void Dispose()
        {
            if (_rapid.System.Master == _rapid)
            {
                _rapid.System.Master = null;
            }
        }
    }
}

namespace DRAVEVIO.Robotics.Controllers.Discovery
{
    public partial class NetworkScanner
    {
        /// <summary>The controllers found by the last scan; all of them are virtual.</summary>
        public ControllerInfo[] GetControllers(NetworkScannerSearchCriterias criterias)
        {
            return Controllers.Where(c => c.IsVirtual || criterias == NetworkScannerSearchCriterias.All).ToArray();
        }
    }
}

namespace DRAVEVIO.Robotics.Controllers.RapidDomain
{
    public enum ExecutionStatus
    {
        Running,
        Stopped
    }

    public enum RapidLoadMode
    {
        Replace
    }

    public class Routine
    {
        public string Name { get; private set; }

        internal Routine(string name) { Name = name; }
    }

    public class Module
    {
        internal readonly List<string> Routines = new List<string>();

        public string Name { get; private set; }

        internal Module(string name) { Name = name; }

        /// <summary>The file the module was loaded from.</summary>
        internal string File { get; private set; }

        /// <summary>A system module (SYSMODULE in its head).</summary>
        public bool IsSystem { get; private set; }

        /// <summary>A module whose text cannot be read (NOVIEW in its head).</summary>
        public bool IsEncoded { get; private set; }

        /// <summary>Writes the module's text into the folder, as name.mod or name.sys.</summary>
        public void SaveToFile(string folder)
        {
            System.IO.File.Copy(File, Path.Combine(folder, Name + (IsSystem ? ".sys" : ".mod")), true);
        }

        public Routine[] GetRoutines()
        {
            return Routines.Select(r => new Routine(r)).ToArray();
        }

        /// <summary>The module's name and routine names as its text declares them.</summary>
        internal static Module Read(string file)
        {
            Module module = null;
            foreach (string line in System.IO.File.ReadAllLines(file))
            {
                Match head = Regex.Match(line, @"^\s*MODULE\s+(\w+)", RegexOptions.IgnoreCase);
                Match routine = Regex.Match(line, @"^\s*(LOCAL\s+)?(PROC|TRAP|FUNC\s+\w+)\s+(\w+)", RegexOptions.IgnoreCase);
                if (module == null && head.Success)
                {
                    module = new Module(head.Groups[1].Value);
                    module.File = file;
                    module.IsSystem = Regex.IsMatch(line, @"\bSYSMODULE\b", RegexOptions.IgnoreCase);
                    module.IsEncoded = Regex.IsMatch(line, @"\bNOVIEW\b", RegexOptions.IgnoreCase);
                }
                else if (module != null && routine.Success)
                {
                    module.Routines.Add(routine.Groups[3].Value);
                }
            }
            if (module == null)
            {
                throw new InvalidDataException(file + " holds no RAPID module.");
            }
            return module;
        }
    }

    public partial class Rapid
    {
        internal VirtualControllerSystem System { get { return _controller.VirtualController; } }

        /// <summary>Whether this connection holds the RAPID domain's mastership.</summary>
        public bool IsMaster { get { return System.Master == this; } }

        public ExecutionStatus ExecutionStatus { get { return System.Running ? ExecutionStatus.Running : ExecutionStatus.Stopped; } }
    }

    public partial class Task
    {
        internal RsTask StationTask { get; private set; }

        private VirtualControllerSystem System { get { return ((RsIrc5Controller)StationTask.Parent).VirtualController; } }

        private TaskProgram Program { get { return System.Program(Name); } }

        public bool Enabled
        {
            get { return Program.Enabled; }
            set
            {
                System.CheckMaster();
                Program.Enabled = value;
            }
        }

        /// <summary>Loads a module from a file given in the controller's system folder, e.g. "HOME/SIMRAPID/m.mod", in the place of a module of that name (Replace, the one mode the add-in asks for).</summary>
        public void LoadModuleFromFile(string path, RapidLoadMode mode)
        {
            System.CheckMaster();
            Module module = Module.Read(System.ResolvePath(path));
            int index = Program.Modules.FindIndex(m => string.Equals(m.Name, module.Name, StringComparison.OrdinalIgnoreCase));
            if (index >= 0)
            {
                Program.Modules[index] = module;
            }
            else
            {
                Program.Modules.Add(module);
            }
        }

        /// <summary>Unloads the task's program modules.</summary>
        public void DeleteProgram()
        {
            System.CheckMaster();
            Program.Modules.Clear();
        }

        public Module[] GetModules()
        {
            return Program.Modules.ToArray();
        }
    }
}
