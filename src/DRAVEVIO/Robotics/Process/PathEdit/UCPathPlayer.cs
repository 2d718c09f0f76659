/*
 * A play, pause and stop control that moves a TrackBar across the indices of a robot path. Setting
 * RobotPath sets the bar range to 0 through Count - 1. Play starts a 10 ms timer whose Tick runs
 * Run once. Run advances the bar one step at a time and pumps messages with Application.DoEvents,
 * so Pause and Stop clicks can set _cancellationPending during the loop. Every bar change raises
 * ValueChanged unless the Value setter made it, and State moves between Idle, Running, Paused and
 * Stopped.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public partial class UCPathPlayer : UserControl
    {
        List<RobotInstructionNode> _robotPath = null;
        /// <summary>
        /// Set only while the Value setter writes the bar, so that change does not come back
        /// through ValueChanged; writes made by Run are not guarded and do raise it.
        /// </summary>
        bool _forbidRecursive = false;
        /// <summary>
        /// Set by Pause and Stop while Run is looping; Run clears it on entry and checks it after
        /// each DoEvents.
        /// </summary>
        bool _cancellationPending = false;
        private Timer _asyncTimer = null;

        #region interface
        public Action<RobotTarget> JumpToTarget;
        public event Action ValueChanged;

        public UCPathPlayer()
        {
            InitializeComponent();
            Init();
        }

        public List<RobotInstructionNode> RobotPath
        {
            get
            {
                return _robotPath;
            }
            set
            {
                _robotPath = value;
                // reset bar
                if (_robotPath != null && _robotPath.Count > 0)
                {
                    // Five nodes give Maximum 4; a null or empty path gives 0.
                    Maximum = _robotPath.Count - 1;
                }
                else
                {
                    Maximum = 0;
                }
                // Keeps the bar position inside the new range.
                if (_processBar.Value > Maximum)
                {
                    _processBar.Value = Maximum;
                }
            }
        }
        public int Minimum
        {
            get
            {
                return _processBar.Minimum;
            }
            set
            {
                _processBar.Minimum = value;
            }
        }
        public int Maximum
        {
            get
            {
                return _processBar.Maximum;
            }
            set
            {
                _processBar.Maximum = value;
            }
        }
        public int Value
        {
            get
            {
                return _processBar.Value;
            }
            set
            {
                _forbidRecursive = true;
                _processBar.Value = value;
                _forbidRecursive = false;
            }
        }
        public PathPlayerState State { get; set; }
        #endregion

        #region implementation
        void Init()
        {
            State = PathPlayerState.Idle;
            // default value
            Minimum = 0;
            Maximum = 100;

            _toolTip.SetToolTip(_infoPictureBox, App.Resources.PathEditorTips);
            _toolTip.SetToolTip(_playButton, App.Resources.StartSimplePathSimulation);
            _toolTip.SetToolTip(_stopButton, App.Resources.Stop);
        }
        private void _playButton_Click(object sender, EventArgs e)
        {
            // Any state other than Running starts playback. State is not changed here; Run sets
            // Running on its first tick. The timer is created once and reused, and Run is attached
            // only at creation, so one Tick calls it only once.
            if (State == PathPlayerState.Idle
                || State == PathPlayerState.Paused
                || State == PathPlayerState.Stopped)
            {
                _toolTip.SetToolTip(_playButton, "Pause");
                _playButton.Image = Resources.player_pause;
                if (_asyncTimer == null)
                {
                    _asyncTimer = new Timer();
                    _asyncTimer.Interval = 10; // milliseconds
                    _asyncTimer.Tick += Run;
                }
                _asyncTimer.Start();
            }
            else if (State == PathPlayerState.Running)
            {
                // While running, restores the play icon and tooltip and sets the pause flag; the
                // loop sees the flag on its next pass.
                _toolTip.SetToolTip(_playButton, "Start simple path simulation");
                _playButton.Image = Resources.player_start;
                Pause();
            }
        }

        private void _stopButton_Click(object sender, EventArgs e)
        {
            Stop();
        }

        private void _processBar_ValueChanged(object sender, EventArgs e)
        {
            if (!_forbidRecursive && ValueChanged != null)
            {
                ValueChanged.Invoke();
            }
        }

        private void Run(object obj, EventArgs args)
        {
            (obj as Timer).Stop();

            // play step by step
            _cancellationPending = false;
            State = PathPlayerState.Running;
            // short paths get a delay of 100 ms per step
            int step = 0;
            // When Maximum is below 1000, each step sleeps 100 ms, so 50 steps take about 5 s;
            // longer paths run without delay.
            if (Maximum < 1000)
            {
                step = 100;
            }
            // Starts from the current bar position, so playback after Pause resumes where it
            // stopped.
            for (int i = _processBar.Value; i <= Maximum; i++)
            {
                // DoEvents lets Pause and Stop clicks run inside this loop, which is why
                // cancellation is checked right after it.
                Application.DoEvents();
                if (_cancellationPending)
                {
                    break;
                }
                _processBar.Value = i;
                GraphicControl.UpdateAll();
                // delay
                if (step > 0)
                {
                    System.Threading.Thread.Sleep(step);
                }
            }
            // The bar resets to Minimum and State becomes Idle only when the end was reached or
            // Stop was pressed. After Pause the bar stays where it is and State remains Paused.
            if (_processBar.Value == Maximum
                || State == PathPlayerState.Stopped)
            {
                // finished
                _processBar.Value = _processBar.Minimum;
                State = PathPlayerState.Idle;
                _playButton.Image = Resources.player_start;
            }
        }

        // pause running
        void Pause()
        {
            // Only sets flags; Run's loop exits at its next check.
            _cancellationPending = true;
            State = PathPlayerState.Paused;
        }

        public void Stop()
        {
            // While running, Stop only sets the flag, and Run's end block resets the bar and icon
            // because State is then Stopped; in any other state the reset happens here directly.
            if (State == PathPlayerState.Running)
            {
                _cancellationPending = true;
            }
            else
            {
                _processBar.Value = _processBar.Minimum;
                _playButton.Image = Resources.player_start;
            }
            State = PathPlayerState.Stopped;
        }
        #endregion
    }
}
