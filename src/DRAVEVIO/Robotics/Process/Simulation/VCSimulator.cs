/*
 * Runs a RAPID program as a station simulation on the virtual controller held in SimulationGlobal.
 * Start hashes the main module file and, if NeedReloadRapid reports a change, calls LoadToVC:
 * PrepareVC sets the simulated objects, Auto mode and motors on, and Load rewrites the module's
 * FilePath line, loads the module, enables the task and sets the entry point. Start then attaches
 * collision and state handlers, picks the virtual time mode, homes the axes and starts
 * asynchronously. The static hashes are shared by all instances, so an unchanged program skips
 * reloading. Stop detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.EventLogDomain;
using DRAVEVIO.Robotics.Controllers.FileSystemDomain;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.Controllers.Messaging;
using DRAVEVIO.Robotics.Controllers.MotionDomain;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Controllers.SafetyDomain;
using DRAVEVIO.Robotics.Controllers.UserDomain;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.Process.Simulation
{
    public class VCSimulator : CAMSimulator
    {
        /// <summary>
        /// Both are read from SimulationGlobal by Reset; Start refuses to run while either is null.
        /// </summary>
        private Controller _controller;
        private Controllers.RapidDomain.Task _task;
        private Mechanism _robot;
        /// <summary>
        /// Entries may be null; Start homes only the non-null ones.
        /// </summary>
        private RsMechanicalUnit[] _exAxisList;

        /// <summary>
        /// We should always give 1 complete program to simulate
        /// </summary>
        public static string CurrentProgramHashCode
        {
            get;
            set;
        }
        /// <summary>
        /// Hash of the module file recorded after the last successful load; it is static, so it is
        /// shared across instances and outlives a single simulator.
        /// </summary>
        private static string _loadedProgramHashCode;

        private bool _stopCalled = false;
        /// <summary>
        /// Start and StopWhenCollision invoke these without a null check, so both must be assigned
        /// before Start; their return values are ignored.
        /// </summary>
        public CollisionIconControl ShowCollisionIcon;
        public CollisionIconControl ResetCollisionIcon;

        /// <summary>
        /// When true, a collision during a running simulation calls Stop.
        /// </summary>
        public bool SetStopWhenHaveCollision;
        public VCSimulator(Mechanism robot, RsMechanicalUnit[] exAxisList)
        {
            _robot = robot;
            _exAxisList = exAxisList;
            // Captures the current global controller and task.
            Reset();
        }

        public void Reset()
        {
            // Nothing else in this class refreshes these fields, so Reset must be called again
            // after SimulationGlobal switches controller or task.
            _controller = SimulationGlobal.CONTROLLER;
            _task = SimulationGlobal.TASK;
        }
         
        private string GetAbsolutePathOfMainRapidModule()
        {
            // Start and Load both hash this same path: the module name plus .mod inside
            // VCFileFolder.
            return Path.Combine(SimulationGlobal.VCFileFolder, SimulationGlobal.VCModulename + ".mod");
        }

        /// <summary>
        /// A missing file gives false. If execution is not stopped, loading is skipped and
        /// false is returned.
        /// </summary>
        private bool LoadRapid(string filePath)
        {
            if (!System.IO.File.Exists(filePath))
                return false;
            bool loaded = false;
            // Both branches run the same steps; the second holds mastership through the using
            // block, which releases it once the load finishes.
            if (_controller.Rapid.IsMaster)
            {
                if (_controller.Rapid.ExecutionStatus == ExecutionStatus.Stopped)
                {
                    // The current program is deleted before the rewrite and the load, and the
                    // module is loaded in Replace mode from a fixed controller path; filePath
                    // itself only receives the FilePath rewrite.
                    UnLoad();
                    ChangePathInmPpTempSim(filePath);
                    _task.LoadModuleFromFile("HOME\\\\SIMRAPID\\\\mPpTempSim.mod", RapidLoadMode.Replace);
                    Thread.Sleep(1000);
                    loaded = true;
                }
            }
            else
            {
                using (Mastership.Request(_controller.Rapid))
                {
                    if (_controller.Rapid.ExecutionStatus == ExecutionStatus.Stopped)
                    {
                        UnLoad();
                        ChangePathInmPpTempSim(filePath);
                        _task.LoadModuleFromFile("HOME\\\\SIMRAPID\\\\mPpTempSim.mod", RapidLoadMode.Replace);
                        Thread.Sleep(1000);
                        loaded = true;
                    }
                }
            }
            return loaded;
        }

        /// <summary>
        /// 替换路径
        /// </summary>
        /// <param name="filePath"></param>
        private void ChangePathInmPpTempSim(string filePath)
        {
            // Rewrites in place every line that contains the FilePath declaration and saves the
            // whole file, so the content and its hash change whenever the line held anything else.
            // Load hashes the file after this rewrite, while Start hashed it before, so a
            // rewritten file matches only on the next Start.
            string[] lines = System.IO.File.ReadAllLines(filePath);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Contains("PERS string FilePath:="))
                {
                    lines[i] = "PERS string FilePath:=\"HOME\\\\SIMRAPID\\\\\";";
                }
            }
            File.WriteAllLines(filePath, lines);
        }
        /// <summary>
        /// The following are helper method for ppt: 
        /// LoadToVC, UnLoad, PrepareVC, Load, SetEnable, SetControllerState
        /// </summary>
        public bool LoadToVC()
        {
            // Stops at the first failing step, so no load is attempted when preparation fails.
            if (!PrepareVC())
                return false;
            if (!Load())
            {
                return false;
            }
            return true;
        }

        private void UnLoad()
        {
            // Deletes the task's program, then waits one second before the caller continues.
            _task.DeleteProgram();
            Thread.Sleep(1000);
        }

        private bool PrepareVC()
        {
            // Removes each IRC5 controller of the active station from the simulated objects and
            // then adds the parent of the robot's task, which leaves the other controllers out of
            // the simulation.
            foreach (RsIrc5Controller il in Station.ActiveStation.Irc5Controllers)
            {
                if (Simulator.ActiveConfiguration.SimulatedObjects.Contains(il))
                    Simulator.ActiveConfiguration.SimulatedObjects.Remove(il);
            }


            Simulator.ActiveConfiguration.SimulatedObjects.Add(_robot.Task.Parent);

            // SetControllerState only changes state in Auto mode, so the mode is switched first
            // through a virtual panel with a 5000 ms timeout; an exception, or a mode that is
            // still not Auto, returns false.
            if (_controller.OperatingMode != ControllerOperatingMode.Auto)
            {
                try
                {
                    VirtualPanel vp = VirtualPanel.Attach(_controller);
                    vp.AcknowledgeModeChanges = true;
                    vp.ChangeMode(ControllerOperatingMode.Auto, 5000);
                    if (_controller.OperatingMode != ControllerOperatingMode.Auto)
                        return false;
                }
                catch
                { return false; }
            }
            // The motors-on state is requested last; failing to reach it ends preparation with
            // false.
            if (!SetControllerState(ControllerState.MotorsOn))
            {
                return false;
            }
            return true;
        }

        private bool Load()
        {
            // Nothing is loaded when the check finds the program current, and that counts as
            // success.
            if (NeedReloadRapid())
            {
                Station tempStation = Station.ActiveStation;
                string modulePath = GetAbsolutePathOfMainRapidModule();
                
                if (LoadRapid(modulePath))
                {
                    // The hash is recorded only after a successful load, and it is taken from the
                    // file as rewritten by ChangePathInmPpTempSim.
                    _loadedProgramHashCode = ComputeHash(modulePath);
                    SetEnable(true);
                    _robot.Task.EntryPoint = SimulationGlobal.VCEntryPoint;
                    _robot.Task.Simulate = true;
                    // Clears the old trace, refreshes the graphics view and pumps pending window
                    // messages so the display shows the newly loaded program.
                    _robot.Task.Mechanism.ClearTrace();
                    Thread.Sleep(100);
                    GraphicControl.ActiveGraphicControl.Update();
                    Application.DoEvents();
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// With the AutoVTMode option true, Sim is used only when the event table has entries;
        /// otherwise Sim is used when the FreeRun option exists and is false; every other case gets
        /// Estimated. Example: AutoVTMode true with an empty event table gives Estimated even if
        /// FreeRun is false.
        /// </summary>
        private void HandleVirtualTimeMode()
        {
            bool useSimMode = false;
            bool IsHaveEvent = false;

            if (Simulator.ActiveConfiguration.EventTable.EventTableEntries.Count > 0)
            {
                IsHaveEvent = true;
            }
            object hasBeenChanged = Options.GetValue("RobotStudio", "VirtualTime.AutoVTMode");
            object isFreeRun = Options.GetValue("RobotStudio", "VirtualTime.FreeRun");
            // A null option value is treated like false here.
            if (hasBeenChanged != null && (bool)hasBeenChanged)
            {
                if (IsHaveEvent)
                {
                    useSimMode = true;
                }
            }
            else if (isFreeRun != null && !(bool)isFreeRun)
            {
                useSimMode = true;
            }

            if (useSimMode)
            {
                Simulator.ActiveConfiguration.VirtualTimeMode = VirtualTimeMode.Sim;
            }
            else
            {
                Simulator.ActiveConfiguration.VirtualTimeMode = VirtualTimeMode.Estimated;
            }
        }

        /// <summary>
        /// Only a Failed state triggers Stop; Running and all other states are ignored.
        /// </summary>
        private void Simulator_StateChanged(object sender, EventArgs e)
        {
            if (Simulator.State == SimulationState.Running)
            {
                return;
            }
            if (Simulator.State == SimulationState.Failed)
            {
                Stop();
            }
        }

        /// <summary>
        /// Returns true both when the task already had the requested state and after changing it;
        /// mastership is requested only when it is not already held.
        /// </summary>
        private bool SetEnable(bool enabled)
        {
            bool enableChanged = false;

            if (_task.Enabled != enabled)
            {
                if (_controller.Rapid.IsMaster)
                {
                    _task.Enabled = enabled;
                    enableChanged = true;
                }
                else
                {
                    using (Mastership.Request(_controller.Rapid))
                    {
                        _task.Enabled = enabled;
                        enableChanged = true;
                    }
                }
            }
            else
            {
                enableChanged = true;
            }
            return enableChanged;
        }

        /// <summary>
        /// Already being in the state counts as success. Otherwise the change is tried only in Auto
        /// mode and then polled every 100 ms for up to 200 tries, about 20 seconds; outside Auto,
        /// or on timeout, the result is false.
        /// </summary>
        private bool SetControllerState(ControllerState State)
        {
            if (_controller.State == State)
            {
                return true;
            }


            bool modeChanged = false;
            if (_controller.OperatingMode == ControllerOperatingMode.Auto)
            {
                _controller.State = State;
                for (int i = 0; _controller.State != State && i < 200; i++)
                {
                    Thread.Sleep(100);
                }
                if (_controller.State == State)
                {
                    modeChanged = true;
                }
            }

            return modeChanged;
        }

        /// <summary>
        /// The following enables us to judge if IS needs to reload the rapid code
        /// </summary>
        public bool NeedReloadRapid()
        {
            // A reload is needed when the entry point, the file hash or the loaded routine differ.
            // Example: on the first Start the loaded hash is null, so even an empty current hash
            // gives true.
            if (_robot.Task.EntryPoint != SimulationGlobal.VCEntryPoint)
            {
                return true;
            }

            if (CurrentProgramHashCode != _loadedProgramHashCode)
            {
                return true;
            }

            // The check passes only when a module named VCModulename holds a routine named
            // VCEntryPoint; a missing module or routine, or a null list, gives true.
            Controllers.RapidDomain.Module[] modules = _task.GetModules();
            if (modules != null)
            {
                foreach (Controllers.RapidDomain.Module mod in modules)
                {
                    if (mod.Name == SimulationGlobal.VCModulename)
                    {
                        Controllers.RapidDomain.Routine[] routines = mod.GetRoutines();
                        if (routines != null)
                        {
                            foreach (Controllers.RapidDomain.Routine routine in routines)
                            {
                                if (routine.Name == SimulationGlobal.VCEntryPoint)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Events are subscribed before the controller check, and that check's failure path calls
        /// Stop, which detaches them again; the reload and homing run before the asynchronous
        /// start.
        /// </summary>
        public override bool Start()
        {
            SimulationGlobal._checkActiveTask(Station.ActiveStation);
            base.Start();

            // collision check
            CollisionDetector.Collision += StopWhenCollision;
            ResetCollisionIcon.Invoke();
            string errorInfo = String.Empty;
            if (_controller == null || _task == null)
            {
                errorInfo = "Fail to Start, make sure the controller is ready!";
            }
            if (errorInfo.Length > 0)
            {
                MessageBox.Show(errorInfo);
                Stop();
                return false;
            }
            string path = GetAbsolutePathOfMainRapidModule();
            // A missing module file gives an empty hash, which never equals a recorded hash, so a
            // reload is attempted and LoadRapid returns false for the missing file.
            CurrentProgramHashCode = File.Exists(path) ? ComputeHash(path) : String.Empty;
            if (NeedReloadRapid())
            {
                // Load runs NeedReloadRapid again, so this outer check only saves the PrepareVC
                // work when nothing has changed.
                if (!LoadToVC())
                {
                    MessageBox.Show("Failed to prepare for vc!");
                    Stop();
                    return false;
                }
            }
            Simulator.ProcessTimerEnabled = true;
            Simulator.ResetProcessTimer();
            // Removing before adding keeps a single subscription across repeated Starts.
            Simulator.StateChanged -= Simulator_StateChanged;
            Simulator.StateChanged += Simulator_StateChanged;
            Thread.Sleep(100);
            Application.DoEvents();

            HandleVirtualTimeMode();
            Simulator.RecordingEnabled = false;
            //Reset position
            foreach (RsMechanicalUnit ex in _exAxisList)
            {
                if (ex != null)
                    ex.Mechanism.SetJointValues(ex.Mechanism.GetHomePosition(), true, true);
            }
            _robot.SetJointValues(_robot.GetHomePosition(), true, true);
            Thread.Sleep(300);
            _task.GetModules();
            // StartAsync returns without waiting, so true here means the start was requested, not
            // that it ran.
            Simulator.StartAsync();
            return true;
        }

        /// <summary>
        /// Calls OnStop before pausing, and pauses only a running simulation.
        /// </summary>
        public override void Pause()
        {
            base.Pause();
            if (OnStop != null)
                OnStop();
            if (Simulator.State == SimulationState.Running)
            {
                Simulator.PauseAsync();
            }
        }
        public override void Resume()
        {
            base.Resume();
            // A paused simulation resumes in place, and a failed one goes through the whole Start
            // again, including the reload check and homing; other states get nothing beyond the
            // base call.
            switch (Simulator.State)
            {
                case SimulationState.Paused:
                    Simulator.Resume();
                    break;
                case SimulationState.Failed:
                    Start();
                    break;
            }
        }

        public override void Stop()
        {
            base.Stop();
            if (OnStop != null)
                OnStop();
            // The simulator is stopped only when it is paused or running, while the handlers are
            // always detached.
            if (Simulator.State == SimulationState.Paused || Simulator.State == SimulationState.Running)
                Simulator.Stop();
            // collision check
            CollisionDetector.Collision -= StopWhenCollision;
            Simulator.StateChanged -= Simulator_StateChanged;
        }

        /// <summary>
        /// Hashes the file's bytes with the algorithm that HashAlgorithm.Create returns and gives
        /// them back as hyphen-separated hex pairs; FileMode.Open throws when the file is missing,
        /// which Start avoids with File.Exists.
        /// </summary>
        public static string ComputeHash(string filePath)
        {
            using (HashAlgorithm hashAlgorithm = HashAlgorithm.Create())
            {
                using (FileStream stream = new FileStream(filePath, FileMode.Open))
                {
                    string hash = BitConverter.ToString(hashAlgorithm.ComputeHash(stream));
                    return hash;
                }
            }
        }

        /// <summary>
        /// collision check
        /// </summary>
        public void StopWhenCollision(object sender, CollisionEventArgs e)
        {
            // Stopping depends on the flag and a running state, but the icon is shown at the start
            // of every collision either way.
            if (SetStopWhenHaveCollision && Simulator.State == SimulationState.Running)
            {
                Stop();
            }
            if (e.CollisionEvent == CollisionEvent.Begun)
            {
                ShowCollisionIcon();
            }
        }

        /// <summary>
        /// Signature of the icon callbacks; the callers in this class ignore the bool they return.
        /// </summary>
        public delegate bool CollisionIconControl();
    }
}
