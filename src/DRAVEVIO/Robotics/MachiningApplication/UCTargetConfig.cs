using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.AppFx;
using DRAVEVIO.Robotics.Process.Machining;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Edits the target configuration of a work object, geometry or operation: whether it takes its
    /// parent's setting, the robot configuration (cf1, cf4, cf6) and the tool's turn about its Z
    /// axis. Recommend finds the turn at which the sampled targets reach best; Apply hands the
    /// setting to the owner; Close raises CloseEvent from the Close button.
    /// </summary>
    public class UCTargetConfig : UserControl
    {
        private TargetConfigSetting _config;
        private TargetConfigSetting _parentConfig;
        private TargetConfigOptimizer _optimizer;
        private SaveSettings _onSave;
        private bool _hasTargets;

        private CheckBox m_chkInherit;
        private GroupBox m_grpRobotConfig;
        private NumericUpDown[] m_numConfig;
        private Label m_lblAngle;
        private NumericUpDown m_numAngle;
        private Button m_btnRecommend;
        private Label m_lblReachability;
        private Panel m_panButtons;
        private Button m_btnApply;
        private Button m_btnClose;

        /// <summary>The id of the tool window that shows the panel.</summary>
        public string StrID { get; set; }

        /// <summary>Height of the linear track's preview above the floor, in metres.</summary>
        public double LinearTrackPreviewHeight { get; set; }

        /// <summary>Raised by the Close button (the sender), which sits in a panel of this control.</summary>
        public event EventHandler CloseEvent;

        public UCTargetConfig(StationSetting stationSetting, TargetConfigSetting targetConfig, TargetConfigSetting parentConfig,
            bool hideRobotConfig, List<TargetInfo> toolPath, TargetConfigOptimizer optimizer, SaveSettings onSave)
        {
            _config = targetConfig;
            _parentConfig = parentConfig;
            _optimizer = optimizer;
            _onSave = onSave;
            InitializeComponent();

            m_chkInherit.Text = AppResources.InheritParentSettings;
            m_grpRobotConfig.Text = AppResources.TARGETCONFIG_ROBOT_CONFIGURATION;
            m_lblAngle.Text = AppResources.TARGETCONFIG_PAGE2_ROTATION;
            m_btnRecommend.Text = AppResources.Recommend;
            m_btnApply.Text = AppResources.Apply;
            m_btnClose.Text = AppResources.Close;

            m_chkInherit.Visible = parentConfig != null;
            // Inherit is shown checked only when there is a parent, so a stored Inherit without a
            // parent shows the setting's own values.
            m_chkInherit.Checked = parentConfig != null && targetConfig.Inherit;
            m_grpRobotConfig.Visible = !hideRobotConfig;
            // Without targets there is nothing to sample.
            _hasTargets = toolPath != null && toolPath.Count > 0;
            ShowSetting(m_chkInherit.Checked ? parentConfig : targetConfig);
        }

        private void ShowSetting(TargetConfigSetting setting)
        {
            for (int i = 0; i < 3; i++)
            {
                // The value is clamped into the control's range of -4 to 3, because setting
                // NumericUpDown.Value outside Minimum and Maximum throws.
                m_numConfig[i].Value = System.Math.Max(m_numConfig[i].Minimum, System.Math.Min(m_numConfig[i].Maximum, setting.Config.config[i]));
            }
            // The angle is clamped to the control's range of ±360 for the same reason.
            m_numAngle.Value = (decimal)System.Math.Max(-360, System.Math.Min(360, setting.AxisSettings.AngleZ));
            // While inheriting, the parent's values are shown read-only.
            m_grpRobotConfig.Enabled = m_numAngle.Enabled = !m_chkInherit.Checked || _parentConfig == null;
            // This is read after Enabled has just been set above, so Recommend follows the same
            // rule and also needs targets.
            m_btnRecommend.Enabled = m_numAngle.Enabled && _hasTargets;
        }

        private void ReadSetting(TargetConfigSetting setting)
        {
            for (int i = 0; i < 3; i++)
            {
                setting.Config.config[i] = (int)m_numConfig[i].Value;
            }
            setting.AxisSettings.AngleZ = (double)m_numAngle.Value;
        }

        private void m_chkInherit_CheckedChanged(object sender, EventArgs e)
        {
            ShowSetting(m_chkInherit.Checked ? _parentConfig : _config);
        }

        /// <summary>
        /// Converts the sampled targets at every turn of 5 degrees and keeps the turn with the best
        /// reachability; the nearest to no turn wins a tie.
        /// </summary>
        private void m_btnRecommend_Click(object sender, EventArgs e)
        {
            TargetConfigSetting trial = new TargetConfigSetting(_config);
            // The search runs on the values now shown, not on the last applied ones.
            ReadSetting(trial);
            double[] data;
            int[] validCount;
            _optimizer.CalculateData(trial, out data, out validCount);
            int best = -1;
            for (int i = 0; i < data.Length; i++)
            {
                if (best < 0 || data[i] > data[best] || (data[i] == data[best] && System.Math.Abs(AngleAt(i, data.Length)) < System.Math.Abs(AngleAt(best, data.Length))))
                {
                    best = i;
                }
            }
            // An empty data array leaves best at -1, and then the angle and the label stay as they
            // are.
            if (best >= 0)
            {
                m_numAngle.Value = AngleAt(best, data.Length);
                // data holds fractions, so 0.875 shows as "87.5%".
                m_lblReachability.Text = string.Format("{0}: {1:0.#}%", AppResources.Reachablity, data[best] * 100);
            }
        }

        /// <summary>Slots 0 to 71 hold 0 to 355 degrees, the rest -360 to 0 degrees.</summary>
        private static int AngleAt(int index, int count)
        {
            // For example, with a count of 145, index 72 gives -72 steps and index 144 gives 0
            // steps, which is the same angle as index 0.
            int half = count / 2;
            return (index < half ? index : index - count + 1) * TargetConfigOptimizer.STEP_ROTATION_DEGREE;
        }

        private void m_btnApply_Click(object sender, EventArgs e)
        {
            // Inherit can only be stored as true when there is a parent.
            _config.Inherit = _parentConfig != null && m_chkInherit.Checked;
            // While inheriting, the setting's own values are left untouched, so unchecking the box
            // later brings them back.
            if (!_config.Inherit)
            {
                ReadSetting(_config);
            }
            if (_onSave != null)
            {
                // The callback takes _config by ref and may swap it, and later Apply and Recommend
                // clicks then work on what it left there.
                _onSave(ref _config);
            }
        }

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            if (CloseEvent != null)
            {
                CloseEvent(sender, e);
            }
        }

        private void InitializeComponent()
        {
            this.m_chkInherit = new System.Windows.Forms.CheckBox();
            this.m_grpRobotConfig = new System.Windows.Forms.GroupBox();
            this.m_numConfig = new System.Windows.Forms.NumericUpDown[] { new NumericUpDown(), new NumericUpDown(), new NumericUpDown() };
            this.m_lblAngle = new System.Windows.Forms.Label();
            this.m_numAngle = new System.Windows.Forms.NumericUpDown();
            this.m_btnRecommend = new System.Windows.Forms.Button();
            this.m_lblReachability = new System.Windows.Forms.Label();
            this.m_panButtons = new System.Windows.Forms.Panel();
            this.m_btnApply = new System.Windows.Forms.Button();
            this.m_btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_chkInherit
            // 
            this.m_chkInherit.Location = new System.Drawing.Point(6, 6);
            this.m_chkInherit.Name = "m_chkInherit";
            this.m_chkInherit.Size = new System.Drawing.Size(220, 20);
            this.m_chkInherit.CheckedChanged += new System.EventHandler(this.m_chkInherit_CheckedChanged);
            // 
            // m_grpRobotConfig: cf1, cf4 and cf6, each a quarter revolution count
            // 
            this.m_grpRobotConfig.Location = new System.Drawing.Point(6, 30);
            this.m_grpRobotConfig.Name = "m_grpRobotConfig";
            this.m_grpRobotConfig.Size = new System.Drawing.Size(220, 50);
            for (int i = 0; i < 3; i++)
            {
                this.m_numConfig[i].Location = new System.Drawing.Point(8 + 70 * i, 20);
                this.m_numConfig[i].Minimum = -4;
                this.m_numConfig[i].Maximum = 3;
                this.m_numConfig[i].Name = "m_numConfig" + i;
                this.m_numConfig[i].Size = new System.Drawing.Size(60, 20);
                this.m_grpRobotConfig.Controls.Add(this.m_numConfig[i]);
            }
            // 
            // m_lblAngle, m_numAngle: degrees
            // 
            this.m_lblAngle.Location = new System.Drawing.Point(6, 90);
            this.m_lblAngle.Name = "m_lblAngle";
            this.m_lblAngle.Size = new System.Drawing.Size(110, 20);
            this.m_numAngle.Location = new System.Drawing.Point(120, 88);
            this.m_numAngle.Minimum = -360;
            this.m_numAngle.Maximum = 360;
            this.m_numAngle.Name = "m_numAngle";
            this.m_numAngle.Size = new System.Drawing.Size(106, 20);
            // 
            // m_btnRecommend, m_lblReachability
            // 
            this.m_btnRecommend.Location = new System.Drawing.Point(6, 116);
            this.m_btnRecommend.Name = "m_btnRecommend";
            this.m_btnRecommend.Size = new System.Drawing.Size(90, 23);
            this.m_btnRecommend.Click += new System.EventHandler(this.m_btnRecommend_Click);
            this.m_lblReachability.Location = new System.Drawing.Point(102, 120);
            this.m_lblReachability.Name = "m_lblReachability";
            this.m_lblReachability.Size = new System.Drawing.Size(124, 20);
            // 
            // m_panButtons
            // 
            this.m_panButtons.Controls.Add(this.m_btnApply);
            this.m_panButtons.Controls.Add(this.m_btnClose);
            this.m_panButtons.Location = new System.Drawing.Point(6, 148);
            this.m_panButtons.Name = "m_panButtons";
            this.m_panButtons.Size = new System.Drawing.Size(220, 30);
            this.m_btnApply.Location = new System.Drawing.Point(58, 3);
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.Size = new System.Drawing.Size(75, 23);
            this.m_btnApply.Click += new System.EventHandler(this.m_btnApply_Click);
            this.m_btnClose.Location = new System.Drawing.Point(139, 3);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // UCTargetConfig
            // 
            this.Controls.Add(this.m_chkInherit);
            this.Controls.Add(this.m_grpRobotConfig);
            this.Controls.Add(this.m_lblAngle);
            this.Controls.Add(this.m_numAngle);
            this.Controls.Add(this.m_btnRecommend);
            this.Controls.Add(this.m_lblReachability);
            this.Controls.Add(this.m_panButtons);
            this.Name = "UCTargetConfig";
            this.Size = new System.Drawing.Size(232, 184);
            this.ResumeLayout(false);
        }
    }
}
