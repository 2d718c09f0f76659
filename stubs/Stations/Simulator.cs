// Stand-in for the host's station simulator (DRAVEVIO.Robotics.RobotStudio.Stations.Simulator and its
// configuration): which objects and controller tasks take part, and the simulation's state with its
// change event. Starting sets the simulated virtual controllers to executing (pausing and stopping set
// them back); no program is interpreted and nothing moves. A program that cannot run (motors off, task
// disabled, entry routine not loaded) makes the simulation fail.
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum SimulationState
    {
        Stopped,
        Running,
        Paused,
        Completed,
        Failed,
        /// <summary>The emulator's names for a running simulation, which executes the RAPID programs.</summary>
        Started = Running,
        ExecutingRapid = Running
    }

    public enum VirtualTimeMode
    {
        Estimated,
        Sim,
        Scalable
    }

    public class TaskConfiguration
    {
        public bool Active { get; set; }

        internal TaskConfiguration() { Active = true; }
    }

    public class ControllerConfiguration
    {
        public TaskConfigurationCollection TaskConfigurations { get; private set; }

        internal ControllerConfiguration()
        {
            TaskConfigurations = new TaskConfigurationCollection();
        }
    }

    public class TaskConfigurationCollection
    {
        private readonly Dictionary<RsTask, TaskConfiguration> _tasks = new Dictionary<RsTask, TaskConfiguration>();

        internal TaskConfigurationCollection() { }

        /// <summary>Every task takes part unless it is set inactive.</summary>
        public TaskConfiguration this[RsTask task]
        {
            get
            {
                TaskConfiguration configuration;
                if (!_tasks.TryGetValue(task, out configuration))
                {
                    configuration = new TaskConfiguration();
                    _tasks[task] = configuration;
                }
                return configuration;
            }
        }
    }

    public class ControllerConfigurationCollection
    {
        private readonly Dictionary<RsIrc5Controller, ControllerConfiguration> _controllers = new Dictionary<RsIrc5Controller, ControllerConfiguration>();

        public ControllerConfiguration this[RsIrc5Controller controller]
        {
            get
            {
                ControllerConfiguration configuration;
                if (!_controllers.TryGetValue(controller, out configuration))
                {
                    configuration = new ControllerConfiguration();
                    _controllers[controller] = configuration;
                }
                return configuration;
            }
        }
    }

    /// <summary>The station's table of events (signal conditions and actions) during a simulation.</summary>
    public class EventTable
    {
        private readonly List<object> _entries = new List<object>();

        public IList<object> EventTableEntries { get { return _entries; } }
    }

    public class SimulationConfiguration
    {
        private readonly List<ProjectObject> _simulated = new List<ProjectObject>();

        public IList<ProjectObject> SimulatedObjects { get { return _simulated; } }
        public ControllerConfigurationCollection ControllerConfigurations { get; private set; }
        public EventTable EventTable { get; private set; }
        public VirtualTimeMode VirtualTimeMode { get; set; }

        public SimulationConfiguration()
        {
            ControllerConfigurations = new ControllerConfigurationCollection();
            EventTable = new EventTable();
        }
    }

    public static class Simulator
    {
        private static SimulationState _state = SimulationState.Stopped;

        public static SimulationConfiguration ActiveConfiguration { get; private set; } = new SimulationConfiguration();

        public static SimulationState State { get { return _state; } }

        public static event EventHandler StateChanged;

        public static bool ProcessTimerEnabled { get; set; }

        public static bool RecordingEnabled { get; set; }

        /// <summary>The stand-in keeps no simulated time, so there is nothing to reset.</summary>
        public static void ResetProcessTimer()
        {
        }

        /// <summary>Starts the programs of the simulated controllers' active tasks; fails when one cannot run.</summary>
        public static System.Threading.Tasks.Task StartAsync()
        {
            foreach (ProjectObject obj in ActiveConfiguration.SimulatedObjects)
            {
                RsIrc5Controller controller = obj as RsIrc5Controller;
                if (controller == null)
                {
                    continue;
                }
                foreach (RsTask task in controller.Tasks)
                {
                    if (ActiveConfiguration.ControllerConfigurations[controller].TaskConfigurations[task].Active
                        && !controller.VirtualController.CanRun(task))
                    {
                        SetState(SimulationState.Failed);
                        return System.Threading.Tasks.Task.CompletedTask;
                    }
                }
            }
            RunControllers(true);
            SetState(SimulationState.Running);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public static void PauseAsync()
        {
            RunControllers(false);
            SetState(SimulationState.Paused);
        }

        public static void Resume()
        {
            RunControllers(true);
            SetState(SimulationState.Running);
        }

        public static void Stop()
        {
            RunControllers(false);
            SetState(SimulationState.Stopped);
        }

        private static void RunControllers(bool run)
        {
            foreach (ProjectObject obj in ActiveConfiguration.SimulatedObjects)
            {
                RsIrc5Controller controller = obj as RsIrc5Controller;
                if (controller != null)
                {
                    controller.VirtualController.Running = run;
                }
            }
        }

        /// <summary>Stops a simulation that is not stopped already.</summary>
        public static System.Threading.Tasks.Task StopAsync()
        {
            if (_state != SimulationState.Stopped)
            {
                Stop();
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }

        private static void SetState(SimulationState state)
        {
            _state = state;
            StateChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
