/*
 * Routes simulation commands to one of two simulators: a QuickSimulator created up front and a
 * VCSimulator created on first need. _simulator holds the active one; IsQuickSimulatorOn switches
 * it, and State, Start, Pause and Stop act on it. The update and stop callbacks are stored here
 * and pushed into every simulator that exists, including ones created later, so callers may set
 * them before or after switching. Data is always read from the QuickSimulator, whichever simulator
 * is active.
 */
using System;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.Simulation
{
    public class Simulation
    {
        /// <summary>
        /// kSimulationWindowStringId: The unique identifier which is used to indentify our plugin window.
        /// </summary>
        public const string kSimulationWindowStringId = "SimulationWindowStringId";

        private CAMSimulator _simulator = null;
        /// <summary>
        /// Stored so that a VCSimulator built later receives the same callbacks.
        /// </summary>
        private Action<EditPoint, EditPoint> _onUpdate = null;
        private Action _onStop = null;
        /// <summary>
        /// _mech and _exAxisList are held only to construct the VCSimulator.
        /// </summary>
        private Mechanism _mech = null;
        private RsMechanicalUnit[] _exAxisList = null;

        /// <summary>
        /// QuickSimulator that uses RsPerformMotionCalc
        /// </summary>
        public QuickSimulator QuickSimulator { get; set; }

        /// <summary>
        /// VCSimulator that uses virtual controller
        /// </summary>
        public VCSimulator VCSimulator { get; set; }

        /// <summary>
        /// Because we only support calculation after running controller, the end becomes QuickSimulator, set this as true.
        /// </summary>
        public bool NeedRecalculation { get; set; } = false;

        private bool _isQuickSimulatorOn = true;

        public Simulation(Mechanism mech, RsMechanicalUnit[] exAxisList)
        {
            _mech = mech;
            _exAxisList = exAxisList;
            QuickSimulator = new QuickSimulator();
            QuickSimulator.OnUpdate = OnUpdate;
            QuickSimulator.OnStop = OnStop;
            // The quick simulator stays active until IsQuickSimulatorOn is set to false.
            _simulator = QuickSimulator;
        }

        /// <summary>
        /// Target data lives in the QuickSimulator even while the VC simulator is active.
        /// </summary>
        public SimOperationData Data
        { get { return QuickSimulator.Data; } }

        public SimulationState State
        { get { return _simulator.State; } }
        
        public Action<EditPoint, EditPoint> OnUpdate
        {
            set
            {
                // Only simulators that exist now receive the new value; one created later takes it
                // from _onUpdate.
                _onUpdate = value;
                if (QuickSimulator != null)
                    QuickSimulator.OnUpdate = _onUpdate;
                if (VCSimulator != null)
                    VCSimulator.OnUpdate = _onUpdate;
            }
            get
            { return _onUpdate; }
        }

        public Action OnStop
        {
            set
            {
                _onStop = value;
                if (QuickSimulator != null)
                    QuickSimulator.OnStop = _onStop;
                if (VCSimulator != null)
                    VCSimulator.OnStop = _onStop;
            }
            get
            { return _onStop; }
        }

        public bool IsQuickSimulatorOn
        {
            set
            {
                _isQuickSimulatorOn = value;
                if (_isQuickSimulatorOn)
                {
                    _simulator = QuickSimulator;
                }
                else
                {
                    // Turning the quick simulator off creates the VCSimulator on first use;
                    // turning it back on keeps that instance for reuse.
                    if (VCSimulator == null)
                    {
                        VCSimulator = new VCSimulator(_mech, _exAxisList);
                        VCSimulator.OnUpdate = _onUpdate;
                        VCSimulator.OnStop = _onStop;
                    }
                    _simulator = VCSimulator;
                }
            }
            get
            { return _isQuickSimulatorOn; }
        }

        /// <summary>
        /// Reset all targets with the state NonReady
        /// </summary>
        public void Reset()
        {
            foreach (var point in Data.ShowPoints)
            {
                point.IsReady = false;
                // Restores each shown target to its starting state; for example, a target whose
                // Intype is None goes back to NotReady.
                point.mError = SimOperationData.initErrorType(point.Intype);
            }
        }

        /// <summary>
        /// Prepare the VC conditions
        /// </summary>
        public void Prepare()
        {
            if (VCSimulator == null)
            {
                VCSimulator = new VCSimulator(_mech, _exAxisList);
                // A new VCSimulator is given both stored callbacks here.
                VCSimulator.OnUpdate = this.OnUpdate;
                VCSimulator.OnStop = this.OnStop;
            }
            else
            {
                // An existing VC simulator is reset instead of rebuilt, so its callbacks stay as
                // they are.
                VCSimulator.Reset();
            }
        }

        /// <summary>
        /// Show the stop controller row in the bottem window
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="ctrl"></param>
        public void Show(string caption, UCProcessBar ctrl, string tabId)
        {
            ctrl.AddinID = tabId;
            // Docks the progress control at the bottom under the fixed window id.
            ToolWindowManager.Add(kSimulationWindowStringId, caption, ctrl, DockStyle.Bottom, tabId);
        }

        /// <summary>
        /// For simulation
        /// </summary>
        public void Start()
        {
            GC.Collect();
            // A paused run is resumed rather than restarted; any other state starts a new run.
            if (_simulator.State == SimulationState.Paused)
            {
                _simulator.Resume();
                return;
            }
            _simulator.Start();
        }

        public void Pause()
        {
            _simulator.Pause();
        }

        public void Stop()
        {
            _simulator.Stop();
        }
    }
}
