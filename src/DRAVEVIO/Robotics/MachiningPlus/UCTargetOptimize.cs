using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// The automatic path optimizer: turns each target of CAMObj's operations about its tool axis,
    /// within a range of angles either way (the preferences' default axis range) and in steps of
    /// degrees, so that the robot can follow the whole path without errors. Optimize scans the turns (OptimizerModel) and takes the recommended one
    /// of each target; Apply gives the targets those turns.
    /// </summary>
    public class UCTargetOptimize : UserControl, IToolWindowCtrl
    {
        private OptimizerModel _model;
        private int _step, _min, _max;
        private Label m_lblRange, m_lblStep, m_lblResult;
        private NumericUpDown m_numRange, m_numStep;
        private ProgressBar m_progress;
        private Button m_btnOptimize, m_btnApply, m_btnClose;

        /// <summary>Whether the optimizer's window is open.</summary>
        public static bool Active { get; private set; }

        /// <summary>The geometry, program or operation whose targets are turned; their OperationIndex is their operation's place in it.</summary>
        public static CAMObject CAMObj { get; set; }

        public event EventHandler OnOpen;
        public event EventHandler OnClose;
        public event EventHandler OnConfirm;

        public UCTargetOptimize()
        {
            InitializeComponent();
            m_lblRange.Text = AppResources.AngleRangedeg;
            m_lblStep.Text = AppResources.Stepdeg;
            // Any preference value other than the AxisRange360 text starts the range at 180.
            m_numRange.Value = CAMSetup.Instance.Preferences.PathOptimizerDefaultAxisRange == AppResources.AxisRange360 ? 360 : 180;
            m_btnOptimize.Text = AppResources.Optimize;
            m_btnApply.Text = AppResources.Apply;
            m_btnClose.Text = AppResources.Close;
            m_btnApply.Enabled = false;
        }

        /// <summary>The operations of CAMObj, each at the index its targets carry.</summary>
        private static List<CAMOperation> Operations()
        {
            CAMOperation opr = CAMObj as CAMOperation;
            if (opr != null)
            {
                return new List<CAMOperation>() { opr };
            }
            // Children that are not operations become null entries, kept so each operation stays
            // at its OperationIndex; callers skip the nulls. CAMObj must be an operation or a
            // group, or this throws.
            return (CAMObj as CAMGroup).Children.Select(child => child as CAMOperation).ToList();
        }

        private void m_btnOptimize_Click(object sender, EventArgs e)
        {
            List<CAMOperation> ops = Operations();
            _model = new OptimizerModel(ops.Where(op => op != null).SelectMany(op => op.RobotTargets).ToList(), ops);
            // Clamped because setting ProgressBar.Value outside its 0 to 100 range throws
            // ArgumentOutOfRangeException.
            _model.ReportProgress = percent => m_progress.Value = System.Math.Max(0, System.Math.Min(100, percent));
            _step = (int)m_numStep.Value;
            _max = (int)m_numRange.Value;
            // The range is symmetric: 180 scans -180 to 180 degrees.
            _min = -_max;
            m_btnApply.Enabled = false;
            // Apply stays disabled on any failure. The TargetCount check skips the optimizer when
            // there is nothing to turn.
            if (_model.TargetCount == 0 || !_model.Optimizer(_step, _min, _max, true) || !_model.HasConnected())
            {
                m_lblResult.Text = AppResources.PATH_OPTIMIZER_ERROR_NOT_CONFIRMED;
                return;
            }
            _model.UpdateWithOffsets(Offsets(_model.GetRecommend(), _model.TargetCount), _step, _min, _max);
            m_progress.Value = 100;
            m_lblResult.Text = AppResources.Recommend;
            m_btnApply.Enabled = true;
        }

        /// <summary>
        /// Each target's turn, in steps, read off the recommended points (1-based target positions
        /// with turns in steps) by straight lines between them, within the scanned range; then the
        /// nearest turn whose cell leads on without errors (IsConnected) within a step of the target
        /// before, so that the path can be followed.
        /// </summary>
        private List<int> Offsets(List<Point> points, int count)
        {
            List<int> offsets = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int position = i + 1;
                // Positions past the last point keep its turn, and positions up to the first point
                // take the first point's turn.
                double offset = points.Count > 0 ? points[points.Count - 1].Y : 0;
                for (int j = 0; j + 1 < points.Count; j++)
                {
                    Point a = points[j], b = points[j + 1];
                    if (position <= a.X)
                    {
                        offset = a.Y;
                        break;
                    }
                    if (position <= b.X && b.X > a.X)
                    {
                        // With a at (1, 0), b at (5, 8) and position 3, the turn is 0 + 8 * 2 / 4
                        // = 4 steps.
                        offset = a.Y + (b.Y - a.Y) * (double)(position - a.X) / (b.X - a.X);
                        break;
                    }
                }
                // Integer division sets the bounds in steps: range 180 with step 5 gives -36 to
                // 36, and with step 7 gives -25 to 25.
                int wanted = System.Math.Max(_min / _step, System.Math.Min(_max / _step, (int)System.Math.Round(offset)));
                // YInMatrix counts from the lowest turn, so adding _min / _step gives a signed
                // turn: with -36 as the lowest, row 0 is -36.
                List<int> connected = _model.CurErrors[i].Where(cell => cell.IsConnected).Select(cell => cell.YInMatrix + _min / _step)
                    .Where(turn => i == 0 || System.Math.Abs(turn - offsets[i - 1]) <= 1).ToList();
                // With no connected cell, the clamped wanted turn is used even if it jumps more
                // than a step. Among equal distances, the first cell in CurErrors order wins.
                offsets.Add(connected.Count == 0 ? wanted : connected.OrderBy(turn => System.Math.Abs(turn - wanted)).First());
            }
            return offsets;
        }

        private void m_btnApply_Click(object sender, EventArgs e)
        {
            _model.ConfirmDatas();
            foreach (CAMOperation op in Operations())
            {
                if (op != null)
                {
                    op.GetOperationData().NeedRecalculate = true;
                }
            }
            if (OnConfirm != null)
            {
                OnConfirm(this, e);
            }
        }

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            ToolWindowManager.Hide(RibbonMenu.BTN_PATH_OPTIMIZE);
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            Active = true;
            if (OnOpen != null)
            {
                OnOpen(this, EventArgs.Empty);
            }
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            if (_model != null)
            {
                // Stops an optimization still running when the window is hidden.
                _model.CancelOptimizer();
            }
            Active = false;
            if (OnClose != null)
            {
                OnClose(this, EventArgs.Empty);
            }
            UIEnvironment.Windows.Remove(tw);
        }

        private static NumericUpDown NewNumber(string name, int y, int min, int max, int value)
        {
            NumericUpDown box = new NumericUpDown();
            box.Location = new System.Drawing.Point(110, y);
            box.Minimum = min;
            box.Maximum = max;
            box.Value = value;
            box.Name = name;
            box.Size = new System.Drawing.Size(120, 20);
            return box;
        }

        private void InitializeComponent()
        {
            this.m_lblRange = new Label() { Location = new System.Drawing.Point(6, 37), Size = new System.Drawing.Size(100, 20) };
            this.m_lblStep = new Label() { Location = new System.Drawing.Point(6, 63), Size = new System.Drawing.Size(100, 20) };
            this.m_numRange = NewNumber("m_numRange", 34, 5, 360, 180);
            this.m_numStep = NewNumber("m_numStep", 60, 1, 45, 5);
            this.m_progress = new ProgressBar() { Location = new System.Drawing.Point(6, 90), Size = new System.Drawing.Size(224, 16), Name = "m_progress" };
            this.m_lblResult = new Label() { Location = new System.Drawing.Point(6, 110), Size = new System.Drawing.Size(224, 20), Name = "m_lblResult" };
            this.m_btnOptimize = new Button() { Location = new System.Drawing.Point(6, 136), Size = new System.Drawing.Size(72, 23), Name = "m_btnOptimize" };
            this.m_btnApply = new Button() { Location = new System.Drawing.Point(82, 136), Size = new System.Drawing.Size(72, 23), Name = "m_btnApply" };
            this.m_btnClose = new Button() { Location = new System.Drawing.Point(158, 136), Size = new System.Drawing.Size(72, 23), Name = "m_btnClose" };
            this.m_btnOptimize.Click += new System.EventHandler(this.m_btnOptimize_Click);
            this.m_btnApply.Click += new System.EventHandler(this.m_btnApply_Click);
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            this.Controls.AddRange(new Control[] { this.m_lblRange, this.m_numRange, this.m_lblStep, this.m_numStep,
                this.m_progress, this.m_lblResult, this.m_btnOptimize, this.m_btnApply, this.m_btnClose });
            this.Name = "UCTargetOptimize";
            this.Size = new System.Drawing.Size(240, 166);
        }
    }
}
