// Stand-in for the host's controller SDK (DRAVEVIO.Robotics.Controllers): discovery finds only the
// virtual controllers of the open station, on this machine; a connected controller shows their
// RAPID tasks. There is no network and no real controller.
using System.Collections;
using System.Collections.Generic;
using System.Net;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Controllers
{
    public enum ConnectionType
    {
        Standalone,
        RobotStudio
    }

    public partial class ControllerInfo
    {
        internal RsIrc5Controller StationController { get; private set; }

        public string Name { get { return StationController.Name; } }
        public string SystemName { get { return StationController.Name; } }
        public bool IsVirtual { get { return true; } }
        public IPAddress IPAddress { get { return IPAddress.Loopback; } }

        /// <summary>The controller's system folder on this machine.</summary>
        public string SystemPath { get { return StationController.SystemPath; } }

        internal ControllerInfo(RsIrc5Controller controller)
        {
            StationController = controller;
        }
    }

    public class ControllerInfoCollection : IEnumerable<ControllerInfo>
    {
        private readonly List<ControllerInfo> _items = new List<ControllerInfo>();

        internal void Add(ControllerInfo info) { _items.Add(info); }

        public IEnumerator<ControllerInfo> GetEnumerator() { return _items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class Controller
    {
        public ControllerInfo Info { get; private set; }
        public string SystemPath { get { return Info.SystemPath; } }
        public Rapid Rapid { get; private set; }

        private Controller(ControllerInfo info)
        {
            Info = info;
            Rapid = new Rapid(info.StationController);
        }

        /// <summary>
        /// The connection type is ignored here. Every call gives a new Controller over the same
        /// station controller, and all such objects share that controller's state. In the SDK, the
        /// type selects how the controller is reached.
        /// </summary>
        public static Controller Connect(ControllerInfo info, ConnectionType type)
        {
            return new Controller(info);
        }

        public string SystemName { get { return Info.SystemName; } }

        /// <summary>The virtual controllers of the stand-in run controller software 6.</summary>
        public System.Version RobotWareVersion { get { return new System.Version(6, 15); } }
    }
}

namespace DRAVEVIO.Robotics.Controllers.Discovery
{
    /// <summary>Finds the virtual controllers of the active station; it scans no network.</summary>
    public partial class NetworkScanner
    {
        public ControllerInfoCollection Controllers { get; private set; }

        public NetworkScanner()
        {
            Controllers = new ControllerInfoCollection();
        }

        public void Scan()
        {
            Controllers = new ControllerInfoCollection();
            if (Station.ActiveStation == null)
            {
                return;
            }
            foreach (RsIrc5Controller controller in Station.ActiveStation.Irc5Controllers)
            {
                Controllers.Add(new ControllerInfo(controller));
            }
        }
    }
}

namespace DRAVEVIO.Robotics.Controllers.RapidDomain
{
    public partial class Task
    {
        public string Name { get; private set; }

        /// <summary>A motion task moves a mechanical unit.</summary>
        public bool Motion { get; private set; }

        internal Task(RsTask task)
        {
            Name = task.Name;
            Motion = task.Mechanism != null;
            StationTask = task;
        }
    }

    public partial class Rapid
    {
        private readonly RsIrc5Controller _controller;

        internal Rapid(RsIrc5Controller controller)
        {
            _controller = controller;
        }

        public Task[] GetTasks()
        {
            List<Task> tasks = new List<Task>();
            foreach (RsTask task in _controller.Tasks)
            {
                tasks.Add(new Task(task));
            }
            return tasks.ToArray();
        }
    }
}
