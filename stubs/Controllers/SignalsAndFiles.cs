// Stand-in for the controller SDK's IO system and file system (DRAVEVIO.Robotics.Controllers.
// IOSystemDomain, FileSystemDomain) and for connecting to a controller by its system id. The
// signals are in memory, one set a station controller, shared by every connection to it: a signal
// exists once AddDigitalSignal has defined it (standing in for the controller's I/O configuration),
// and a change of its value raises Changed at once, on the caller's thread. The file system is the
// controller's system folder on this machine: remote paths are taken under its HOME folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.Controllers.FileSystemDomain;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Controllers
{
    public partial class ControllerInfo
    {
        /// <summary>The id of the controller's system.</summary>
        public Guid SystemId { get { return StationController.SystemId; } }
    }

    public partial class Controller : IDisposable
    {
        public IOSystem IOSystem { get { return Info.StationController.IOSystem; } }

        public FileSystem FileSystem { get { return new FileSystem(Info.StationController); } }

        /// <summary>Connects to the open station's controller whose system has that id.</summary>
        public static Controller Connect(Guid systemId, ConnectionType type)
        {
            RsIrc5Controller controller = Station.ActiveStation == null ? null
                : Station.ActiveStation.Irc5Controllers.FirstOrDefault(c => c.SystemId == systemId);
            if (controller == null)
            {
                throw new InvalidOperationException("No controller has the system id " + systemId + ".");
            }
            return Connect(new ControllerInfo(controller), type);
        }

        public void Dispose()
        {
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class RsIrc5Controller
    {
        private readonly Guid _systemId = Guid.NewGuid();
        private IOSystem _ioSystem;

        /// <summary>The id of the controller's system, new for each station controller.</summary>
        public Guid SystemId { get { return _systemId; } }

        internal IOSystem IOSystem { get { return _ioSystem ?? (_ioSystem = new IOSystem()); } }
    }
}

namespace DRAVEVIO.Robotics.Controllers.IOSystemDomain
{
    public class SignalState
    {
        public float Value { get; private set; }

        internal SignalState(float value) { Value = value; }
    }

    public class SignalChangedEventArgs : EventArgs
    {
        public SignalState NewSignalState { get; private set; }

        internal SignalChangedEventArgs(float value) { NewSignalState = new SignalState(value); }
    }

    public class Signal
    {
        private float _value;

        public float Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    EventHandler<SignalChangedEventArgs> changed = Changed;
                    if (changed != null) changed(this, new SignalChangedEventArgs(value));
                }
            }
        }

        public event EventHandler<SignalChangedEventArgs> Changed;
    }

    public class DigitalSignal : Signal
    {
        public void Set() { Value = 1; }

        public void Reset() { Value = 0; }
    }

    /// <summary>The controller's signals by name.</summary>
    public class IOSystem
    {
        private readonly Dictionary<string, Signal> _signals = new Dictionary<string, Signal>();

        /// <summary>The signal of that name, or null when the controller has none.</summary>
        public Signal GetSignal(string name)
        {
            Signal signal;
            return _signals.TryGetValue(name, out signal) ? signal : null;
        }

        /// <summary>Defines a digital signal, as the controller's I/O configuration does; an existing one is kept.</summary>
        public DigitalSignal AddDigitalSignal(string name)
        {
            if (!_signals.ContainsKey(name))
            {
                _signals[name] = new DigitalSignal();
            }
            return (DigitalSignal)_signals[name];
        }
    }
}

namespace DRAVEVIO.Robotics.Controllers.FileSystemDomain
{
    public class FileSystem
    {
        private readonly RsIrc5Controller _controller;

        internal FileSystem(RsIrc5Controller controller)
        {
            _controller = controller;
        }

        /// <summary>A remote path, taken from HOME in the controller's system folder.</summary>
        private string Remote(string path)
        {
            return _controller.VirtualController.ResolvePath("HOME/" + path);
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(Remote(path));
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(Remote(path));
        }

        /// <summary>Copies a local file to the controller.</summary>
        public void PutFile(string localFile, string remoteFile, bool overwrite)
        {
            string target = Remote(remoteFile);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(localFile, target, overwrite);
        }
    }
}
