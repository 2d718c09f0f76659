using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.Simulation
{
    /// <summary>
    /// The simulation's bottom window: the simulator to use, start or pause, stop, the run speed and
    /// options, a track bar over the targets and, for each path, a UCTargetBar with the state of its
    /// targets. The track bar counts the shown targets of all paths in order.
    /// </summary>
    public class UCProcessBar : UserControl, IToolWindowCtrl
    {
        /// <summary>
        /// Null until SetSimulate; the run, stop, recalculate and track bar handlers use it without
        /// a null check, so SetSimulate must come first.
        /// </summary>
        private Simulation _simulation;
        private readonly List<UCTargetBar> _bars = new List<UCTargetBar>();
        /// <summary>
        /// Makes CloseSimulation run once, since both the close button and hiding the window call
        /// it.
        /// </summary>
        private bool _closed;

        private FlowLayoutPanel _toolPanel;
        private ComboBox _cbMode;
        private Button _btnRun;
        private Button _btnStop;
        private ComboBox _cbSpeed;
        private Button _btnRecalculate;
        private CheckBox _chkTrace;
        private CheckBox _chkStopWhenCollision;
        private CheckBox _chkPreview;
        private Label _lblParameters;
        private Label _lblCollision;
        private Button _btnClose;
        private TrackBar _trackBar;
        private Panel _barsPanel;
        private ToolTip _toolTip;

        /// <summary>
        /// The ribbon tab the window shows on.
        /// </summary>
        public string AddinID { get; set; }

        /// <summary>
        /// Called when the window is closed.
        /// </summary>
        public Action OnClose { get; set; }

        /// <summary>
        /// Called when a run ends, is paused or is stopped.
        /// </summary>
        public Action SimulationStopped { get; set; }

        public event EventHandler Recalculate;

        /// <summary>
        /// Raised with the path index and the target index in the path when the track bar is moved.
        /// </summary>
        public event Action<int, int> TrackBarUpdated;

        /// <summary>
        /// Raised with true when a run starts and false when it pauses or stops.
        /// </summary>
        public event Action<bool> SimRunOrPause;

        public event Action<bool> PreviewCheckChanged;

        /// <param name="simMode">the SimMode to start with</param>
        public UCProcessBar(int simMode)
        {
            InitializeComponent();
            // Setting the index raises SelectedIndexChanged, but ApplyMode and the speed handler
            // return while _simulation is null, so SetSimulate applies both later. simMode must be
            // 0 or 1.
            _cbMode.SelectedIndex = simMode;
            // Index 2 is the middle of the five speeds, SpeedNormal.
            _cbSpeed.SelectedIndex = 2;
        }

        /// <summary>
        /// Connects the window to the simulation, whose callbacks then report to it.
        /// </summary>
        public void SetSimulate(Simulation simulation)
        {
            _simulation = simulation;
            _simulation.OnUpdate = OnSimulationUpdate;
            _simulation.OnStop = OnSimulationStop;
            // RunSpeed takes the combo index, 0 slowest to 4 fastest.
            _simulation.QuickSimulator.RunSpeed = _cbSpeed.SelectedIndex;
            _simulation.QuickSimulator.CollisionStop = _chkStopWhenCollision.Checked;
            // ApplyMode comes last so a VCSimulator made by the mode switch gets this window's
            // callbacks.
            ApplyMode();
        }

        /// <summary>
        /// Makes the track bar span the targets and one target bar for each path.
        /// </summary>
        public void SetControl(int targetsCount, int operationsCount)
        {
            // Maximum is the last target index: 12 targets give 0 to 11, and 0 targets still give
            // 0 to 0.
            _trackBar.Maximum = System.Math.Max(0, targetsCount - 1);
            _trackBar.Value = 0;
            _barsPanel.Controls.Clear();
            foreach (UCTargetBar bar in _bars)
            {
                bar.Dispose();
            }
            _bars.Clear();
            for (int i = 0; i < operationsCount; i++)
            {
                UCTargetBar bar = new UCTargetBar();
                bar.Dock = DockStyle.Top;
                _bars.Add(bar);
            }
            // Added in reverse because the last control added with DockStyle.Top is docked
            // topmost, so bar 0 ends up at the top.
            for (int i = _bars.Count - 1; i >= 0; i--)
            {
                _barsPanel.Controls.Add(_bars[i]);
            }
        }

        /// <summary>
        /// Redraws the target bars from the simulation's paths and the buttons from its state.
        /// </summary>
        public void RefreshUI()
        {
            if (_simulation == null)
                return;
            List<PathNode> nodes = _simulation.Data.PathNodes;
            // Bars and path nodes are paired by index; extra ones on either side are skipped, and
            // a node with no points leaves its bar as it was.
            for (int i = 0; i < _bars.Count && i < nodes.Count; i++)
            {
                if (nodes[i].Points.Count > 0)
                    _bars[i].Init(nodes[i].Points);
            }
            bool running = _simulation.State == SimulationState.Running;
            _btnRun.Text = running ? App.Resources.Pause : Resources.Start;
            _btnRun.Image = running ? Resources.Rbn16_Pause : Resources.Rbn16_Start;
            _cbMode.Enabled = !running;
            _btnRecalculate.Enabled = !running;
            // Mode, recalculation and the track bar stay locked while a run goes on.
            _trackBar.Enabled = !running;
        }

        /// <summary>
        /// Shows the parameters the virtual controller simulation runs with; null ones are left out.
        /// </summary>
        public void UpdateVCSimParam(string speed, string tool, string zone, string workObject)
        {
            List<string> parameters = new List<string>();
            if (speed != null)
                parameters.Add(Resources.Speed + ": " + speed);
            if (tool != null)
                parameters.Add(tool);
            if (zone != null)
                parameters.Add(Resources.Zone + ": " + zone);
            if (workObject != null)
                parameters.Add(workObject);
            // Parts are joined by two spaces; with every value null the label becomes empty.
            _lblParameters.Text = string.Join("  ", parameters);
        }

        /// <summary>
        /// Moves the track bar to a target chosen in the path editor and the robot there.
        /// </summary>
        public void PathEditSelectHandler(int index)
        {
            // An index outside the track bar range is ignored.
            if (index < _trackBar.Minimum || index > _trackBar.Maximum)
                return;
            _trackBar.Value = index;
            JumpTo(index);
        }

        private void ApplyMode()
        {
            if (_simulation == null)
                return;
            // The cast relies on the SimMode values following the item order, quick first.
            _simulation.IsQuickSimulatorOn = (SimMode)_cbMode.SelectedIndex == SimMode.Quick;
            VCSimulator vc = _simulation.VCSimulator;
            // The collision icon callbacks and the stop-on-collision setting reach the VCSimulator
            // only through here.
            if (vc != null)
            {
                vc.OnUpdate = OnSimulationUpdate;
                vc.OnStop = OnSimulationStop;
                vc.ShowCollisionIcon = ShowCollisionIcon;
                vc.ResetCollisionIcon = ResetCollisionIcon;
                vc.SetStopWhenHaveCollision = _chkStopWhenCollision.Checked;
            }
        }

        private bool ShowCollisionIcon()
        {
            _lblCollision.Visible = true;
            return true;
        }

        private bool ResetCollisionIcon()
        {
            _lblCollision.Visible = false;
            return true;
        }

        /// <summary>
        /// Draws the state of the targets passed and moves the track bar to the last one.
        /// </summary>
        private void OnSimulationUpdate(EditPoint from, EditPoint to)
        {
            List<EditPoint> points = _simulation.Data.ShowPoints;
            // Draws from the lower index up to to.totalIndex within ShowPoints: from 3 to 7 draws
            // 3 to 7, from 5 to 3 draws only 3.
            int first = from.totalIndex <= to.totalIndex ? from.totalIndex : to.totalIndex;
            for (int i = first; i <= to.totalIndex && i < points.Count; i++)
            {
                EditPoint point = points[i];
                // Points whose path has no bar, or whose bar has no points yet, are skipped.
                if (point.pathindex < _bars.Count && _bars[point.pathindex].Points != null)
                {
                    _bars[point.pathindex].DrawLine(point.pointindex);
                    _bars[point.pathindex].NotifyRedraw();
                }
            }
            if (to.totalIndex >= _trackBar.Minimum && to.totalIndex <= _trackBar.Maximum)
                _trackBar.Value = to.totalIndex;
        }

        private void OnSimulationStop()
        {
            RefreshUI();
            SimRunOrPause?.Invoke(false);
            SimulationStopped?.Invoke();
        }

        private void JumpTo(int index)
        {
            List<EditPoint> points = _simulation.Data.ShowPoints;
            // A target without an OpPoint does not move the robot.
            if (index < points.Count && points[index].OpPoint != null)
            {
                _simulation.QuickSimulator.JumpTo(points[index].OpPoint);
            }
        }

        private void _btnRun_Click(object sender, EventArgs e)
        {
            if (_simulation.State == SimulationState.Running)
            {
                _simulation.Pause();
            }
            else
            {
                // Listeners are told before Start is called.
                SimRunOrPause?.Invoke(true);
                _simulation.Start();
            }
            RefreshUI();
        }

        private void _btnStop_Click(object sender, EventArgs e)
        {
            _simulation.Stop();
            RefreshUI();
        }

        private void _btnRecalculate_Click(object sender, EventArgs e)
        {
            Recalculate?.Invoke(this, EventArgs.Empty);
            RefreshUI();
        }

        private void _cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyMode();
        }

        private void _cbSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_simulation != null)
                _simulation.QuickSimulator.RunSpeed = _cbSpeed.SelectedIndex;
        }

        private void _chkTrace_CheckedChanged(object sender, EventArgs e)
        {
            // Trace is set only when QuickSimulator has a robot; otherwise the check has no effect
            // until toggled again.
            if (_simulation != null && _simulation.QuickSimulator.robot != null)
                _simulation.QuickSimulator.Trace = _chkTrace.Checked;
        }

        private void _chkStopWhenCollision_CheckedChanged(object sender, EventArgs e)
        {
            if (_simulation == null)
                return;
            // The VCSimulator gets the setting here only if it exists; a later one gets it from
            // ApplyMode.
            _simulation.QuickSimulator.CollisionStop = _chkStopWhenCollision.Checked;
            if (_simulation.VCSimulator != null)
                _simulation.VCSimulator.SetStopWhenHaveCollision = _chkStopWhenCollision.Checked;
        }

        private void _chkPreview_CheckedChanged(object sender, EventArgs e)
        {
            PreviewCheckChanged?.Invoke(_chkPreview.Checked);
        }

        /// <summary>
        /// The track bar shows the robot at the chosen target; it is locked while a run goes on.
        /// </summary>
        private void _trackBar_Scroll(object sender, EventArgs e)
        {
            List<EditPoint> points = _simulation.Data.ShowPoints;
            // The track bar value indexes ShowPoints; a value past its end is ignored.
            if (_trackBar.Value < points.Count)
            {
                TrackBarUpdated?.Invoke(points[_trackBar.Value].pathindex, points[_trackBar.Value].pointindex);
                JumpTo(_trackBar.Value);
            }
        }

        private void _btnClose_Click(object sender, EventArgs e)
        {
            CloseSimulation();
        }

        /// <summary>
        /// Stops a run, tells the owner and removes the window.
        /// </summary>
        private void CloseSimulation()
        {
            if (_closed)
                return;
            _closed = true;
            // A run is stopped only when it is neither Stopped nor Completed.
            if (_simulation != null && _simulation.State != SimulationState.Stopped && _simulation.State != SimulationState.Completed)
                _simulation.Stop();
            // The owner is told before the window is removed.
            OnClose?.Invoke();
            ToolWindowManager.Remove(Simulation.kSimulationWindowStringId);
        }

        #region Implement IToolWindowCtrl interface
        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
        }

        /// <summary>
        /// Hiding the window closes the simulation.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            // The _closed flag keeps this from running again after the close button already closed
            // the simulation.
            CloseSimulation();
        }
        #endregion

        private void InitializeComponent()
        {
            _toolTip = new ToolTip();
            _toolPanel = new FlowLayoutPanel { Name = "_toolPanel", Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            _cbMode = new ComboBox { Name = "_cbMode", DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
            _cbMode.Items.AddRange(new object[] { Resources.QuickSimulation, Resources.VCSimulation });
            _cbMode.SelectedIndexChanged += _cbMode_SelectedIndexChanged;
            _toolTip.SetToolTip(_cbMode, Resources.SimulationMode);
            _btnRun = new Button { Name = "_btnRun", Text = Resources.Start, Image = Resources.Rbn16_Start, TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = true };
            _btnRun.Click += _btnRun_Click;
            _toolTip.SetToolTip(_btnRun, Resources.StartSimulation);
            _btnStop = new Button { Name = "_btnStop", Text = App.Resources.Stop, Image = Resources.Rbn16_Stop, TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = true };
            _btnStop.Click += _btnStop_Click;
            _toolTip.SetToolTip(_btnStop, Resources.StopSimulation);
            Label lblSpeed = new Label { Text = Resources.Speed, AutoSize = true, Margin = new Padding(3, 8, 0, 0) };
            _cbSpeed = new ComboBox { Name = "_cbSpeed", DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
            _cbSpeed.Items.AddRange(new object[] { Resources.SpeedSlowest, Resources.SpeedSlow, Resources.SpeedNormal, Resources.SpeedFast, Resources.SpeedFastest });
            _cbSpeed.SelectedIndexChanged += _cbSpeed_SelectedIndexChanged;
            _toolTip.SetToolTip(_cbSpeed, Resources.SpeedHelp);
            _btnRecalculate = new Button { Name = "_btnRecalculate", Text = Resources.Recalculate, Image = Resources.Rbn16_Recal, TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = true };
            _btnRecalculate.Click += _btnRecalculate_Click;
            _toolTip.SetToolTip(_btnRecalculate, Resources.RecalculateHelp);
            _chkTrace = new CheckBox { Name = "_chkTrace", Text = Resources.EnableTCPTrace, AutoSize = true, Margin = new Padding(3, 6, 3, 0) };
            _chkTrace.CheckedChanged += _chkTrace_CheckedChanged;
            _chkStopWhenCollision = new CheckBox { Name = "_chkStopWhenCollision", Text = Resources.StopWhenCollision, AutoSize = true, Margin = new Padding(3, 6, 3, 0) };
            _chkStopWhenCollision.CheckedChanged += _chkStopWhenCollision_CheckedChanged;
            _chkPreview = new CheckBox { Name = "_chkPreview", Text = Resources.ShowPreview, AutoSize = true, Margin = new Padding(3, 6, 3, 0) };
            _chkPreview.CheckedChanged += _chkPreview_CheckedChanged;
            _lblParameters = new Label { Name = "_lblParameters", AutoSize = true, Margin = new Padding(3, 8, 3, 0) };
            _toolTip.SetToolTip(_lblParameters, Resources.SimulationParametersTip);
            _lblCollision = new Label { Name = "_lblCollision", Text = Resources.Collision, AutoSize = true, ForeColor = Color.Red, Visible = false, Margin = new Padding(3, 8, 3, 0) };
            _btnClose = new Button { Name = "_btnClose", Text = App.Resources.Close, Image = Resources.Rbn16_Close, TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = true };
            _btnClose.Click += _btnClose_Click;
            _toolPanel.Controls.AddRange(new Control[] { _cbMode, _btnRun, _btnStop, lblSpeed, _cbSpeed, _btnRecalculate, _chkTrace, _chkStopWhenCollision, _chkPreview, _lblParameters, _lblCollision, _btnClose });
            _trackBar = new TrackBar { Name = "_trackBar", Dock = DockStyle.Top, TickStyle = TickStyle.None, Minimum = 0, Maximum = 0 };
            _trackBar.Scroll += _trackBar_Scroll;
            _barsPanel = new Panel { Name = "_barsPanel", Dock = DockStyle.Fill, AutoScroll = true };
            Controls.Add(_barsPanel);
            Controls.Add(_trackBar);
            Controls.Add(_toolPanel);
            Name = "UCProcessBar";
            Size = new Size(880, 200);
        }
    }
}
