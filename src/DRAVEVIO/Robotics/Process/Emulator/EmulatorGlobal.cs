using System.Threading.Tasks;
using DRAVEVIO.Robotics.Process;
using System.Windows;
using System.IO;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.Emulator
{
    /// <summary>
    /// Static access point to the virtual controller, RAPID task and file locations used by the
    /// emulator. All members read the active station's active task, so a station with an IRC5
    /// controller must be open.
    /// </summary>
    public class EmulatorGlobal
    {
        public static string StorageName { get; } = "MPPEmulatorCollection";
        public const string kEmulatorWindowStringId = "EmulatorWindowStringId";


        private static NetworkScanner _scanner = null;
        private static DRAVEVIO.Robotics.Controllers.Controller _controller = null;
        private static DRAVEVIO.Robotics.Controllers.RapidDomain.Task _task = null;

        public static string VCEntryPoint = "mppEmu";
        public static string VCModulename = "mPpTempEmu";

        /// <summary>
        /// Rescans the network for virtual controllers on every read and connects to the one whose
        /// base directory matches the active controller's system path. If no match is ready, the
        /// last cached controller (possibly null) is returned.
        /// </summary>
        public static Controller Ctrler
        {
            get
            {
                RsIrc5Controller rsController = (Project.ActiveProject as Station).ActiveTask.Parent as RsIrc5Controller;
                if (rsController.ControllerConnection == null) return null;

                // Full path, so the string comparison with BaseDirectory.FullName below is not
                // defeated by relative paths or different separators.
                string conDir = Path.GetFullPath(rsController.SystemPath);

                if (_scanner == null)
                {
                    _scanner = new NetworkScanner();
                }

                _scanner.Scan();

                ControllerInfo[] infos = _scanner.GetControllers(NetworkScannerSearchCriterias.Virtual);

                if (infos.Length != 0)
                {
                    for (int i = 0; i < infos.Length; ++i)
                    {
                        if (infos[i] != null)
                            if (infos[i].BaseDirectory != null)
                                if (conDir == infos[i].BaseDirectory.FullName)
                                {
                                    Controller cont = DRAVEVIO.Robotics.Controllers.Controller.Connect(infos[i], ConnectionType.RobotStudio, false);

                                    // Only a connected controller at ControllerReady run level is
                                    // kept; otherwise the loop goes on to other matches.
                                    if (IsControllerInReadyMode(cont))
                                    {
                                        _controller = cont;

                                        // Logs on as the default user only when not already logged
                                        // on as that user, so repeated reads do not stack logons.
                                        if ((_controller.CurrentUser == null) || (_controller.CurrentUser.Name != UserInfo.DefaultUser.Name))
                                        {
                                            _controller.Logon(UserInfo.DefaultUser);
                                        }
                                        break;
                                    }
                                }
                    }
                }

                return _controller;
            }
        }

        /// <summary>
        /// Depends on the controller cached by Ctrler; read Ctrler first or this returns null.
        /// </summary>
        public static DRAVEVIO.Robotics.Controllers.RapidDomain.Task RSTask
        {
            get
            {
                Station stn = Project.ActiveProject as Station;
                _task = FindTaskByName(_controller, stn.ActiveTask.Name);
                return _task;
            }
        }
        /// <summary>
        /// Creates the folder on first use. The returned path ends with a backslash, so callers may
        /// append a file name directly or use Path.Combine.
        /// </summary>
        public static string VCFileFolder
        {
            get
            {
                string segment = $"{((RsIrc5Controller)Station.ActiveStation.ActiveTask.Parent).SystemPath}\\HOME\\EMURAPID\\Main_test\\";
                string segMentFolder = $@"{((RsIrc5Controller)Station.ActiveStation.ActiveTask.Parent).SystemPath}\HOME\EMURAPID\Main_test";
                if (!Directory.Exists(segMentFolder))
                {
                    Directory.CreateDirectory(segMentFolder);
                }
                
                return segment;
            }
        }


        /// <summary>
        /// Checks only the station-side connection state, not the controller's run level.
        /// </summary>
        public static bool VCControllerReady()
        {
            RsIrc5Controller rsController = (Project.ActiveProject as Station).ActiveTask.Parent as RsIrc5Controller;
            if (rsController.ControllerConnection == null) return false;

            if (rsController.ControllerConnection.State != global::RobotStudio.API.Internal.ApiControllerConnectionState.Connected) return false;

            return true;
        }

        private static bool IsControllerInReadyMode(Controller Cont)
        {
            if (Cont == null) return false;
            if (!Cont.Connected) return false;
            if (Cont.RunLevel != Level.ControllerReady) return false;
            return true;
        }
        private static DRAVEVIO.Robotics.Controllers.RapidDomain.Task FindTaskByName(Controller con, string TaskName)
        {
            if (con == null) return null;
            DRAVEVIO.Robotics.Controllers.RapidDomain.Task[] tasks = con.Rapid.GetTasks();
            for (int i = 0; i < tasks.Length; ++i)
            {
                if (tasks[i].Name == TaskName) return tasks[i];
            }
            return null;
        }


        /// <summary>
        /// Deactivates every other task of the same controller in the simulation configuration, so
        /// only the active task runs in the simulation.
        /// </summary>
        public static void CheckActiveTask(Station stn)
        {
            RsTask m_task = stn.ActiveTask;
            RsIrc5Controller parent = m_task.Parent as RsIrc5Controller;

            foreach (ProjectObject tk in parent.Children)
            {
                if (tk is RsTask)
                {
                    bool isActive = Simulator.ActiveConfiguration.ControllerConfigurations[parent].TaskConfigurations[tk as RsTask].Active;
                    if ((tk.Name != m_task.Name) && isActive)
                        Simulator.ActiveConfiguration.ControllerConfigurations[parent].TaskConfigurations[tk as RsTask].Active = false;
                }
            }
        }
    }
}
