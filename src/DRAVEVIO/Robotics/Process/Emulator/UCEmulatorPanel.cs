/*
 * A tool window panel lets the user pick a workpiece and a tool model and drives a CAMEmulator
 * from a command bar. The constructor creates the emulator before building the controls, then
 * fills the combo boxes from the station. Start calls CAMEmulator.Start with the selected parts,
 * and RunState disables the Start button while running until the emulator's stop callback resets
 * it. The speed combo regenerates the RAPID program, and the trace and preview buttons toggle.
 * Closing stops the emulation, restores the original workpiece and disposes the tool model.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.Emulator
{
    /// <summary>
    /// Tool window panel that configures and runs the machining emulation.
    /// </summary>
    public class UCEmulatorPanel : UserControl, IToolWindowCtrl
    {
        #region Private Member Variables

        /// <summary>
        /// Called on close, after the emulation is stopped and before the original workpiece is
        /// shown again.
        /// </summary>
        public System.Action OnClose;
        /// <summary>
        /// Each id is also the caption of its button and the key matched in cmd_ExecuteCommand.
        /// </summary>
        private const string kSimStartId = "Start";
        private const string kSimStopId = "Stop";
        private const string kSimHelpId = "Simulation Parameters";
        private const string kSimCloseId = "Close Simulation";
        private const string kSimTcpTraceId = "Enable TCP trace";
        private const string kSimPreviewId = "Show preview";

        private const int kActionBarHeight = 24;

        private ToolBarControl _toolStrip;
        private CommandBarComboBox _accuracyCombo;
        private CommandBarButton _startButton;
        private CommandBarButton _tcpTraceButton;
        private CommandBarButton _previewButton;
        private List<CommandBarControl> _commandBarControls = new List<CommandBarControl>();
        private string _addinid;
        private CAMEmulator emu;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Raised with the new value each time RunState is set.
        /// </summary>
        public event Action<bool> SimRunOrPause;
        /// <summary>
        /// Raised with the preview button's checked state when it is toggled and before the window
        /// is shown.
        /// </summary>
        public event Action<bool> PreviewCheckChanged;


        bool _runstate;

        public string AddinID
        {
            get { return _addinid; }
            set { _addinid = value; }
        }

        public CAMEmulator EmulatorEntity
        {
            get
            {
                return emu;
            }
        }
        /// <summary>
        /// Setting this raises SimRunOrPause and enables Start only while not running. It uses
        /// _startButton, so it must not be set before InitToolStrip.
        /// </summary>
        public bool RunState
        {
            get
            {
                return _runstate;
            }
            set
            {
                _runstate = value;
                if (SimRunOrPause != null)
                {
                    SimRunOrPause(_runstate);
                }
                if (_runstate)
                {
                    _startButton.Enabled = false;
                }
                else
                {
                    _startButton.Enabled = true;
                }
            }
        }
        /// <summary>
        /// The emulator is created first. InitToolStrip follows InitializeComponent so the toolbar
        /// takes the panel width set there, and FillUIData runs last, once the combo boxes exist.
        /// </summary>
        public UCEmulatorPanel(CAMObject res)
        {
            SetEmulator(res);

            InitializeComponent();
            InitToolStrip();
            FillUIData();


        }

        public void SetEmulator(CAMObject res)
        {
            emu = new CAMEmulator(res);
            // The controller's stop callback is wired directly, so a stop from the controller side
            // clears RunState.
            EmulatorEntity.EmuVC.OnStop = new Action(this.OnEmulationStop);
        }

        public void FillUIData()
        {
            // Turning the box on fires its CheckedChanged handler, which clears and disables the
            // tool combo.
            UseDefaultToolModelcheckBox.Checked = true;

            // Each combo gets its own list from the station, and index -1 starts both with nothing
            // chosen.
            WorkpiececomboBox.DataSource = EmulatorHelper.ReadStation();
            WorkpiececomboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            WorkpiececomboBox.SelectedIndex = -1;

            ToolModelcomboBox.DataSource = EmulatorHelper.ReadStation();
            ToolModelcomboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ToolModelcomboBox.SelectedIndex = -1;

        }

        List<CommandBarControl> CreateCommandBarControlsForEmulator()
        {
            // Must be called after the preview and trace buttons exist, since it places those same
            // instances in the list.
            return new List<CommandBarControl>
                  {
                      _previewButton,new CommandBarHeader("showpreview"),
                      new CommandBarSeparator(),
                      _tcpTraceButton,                      
                     new CommandBarHeader("enableTrace"),
                     new CommandBarSeparator(),

                     CreateCommandBarButton(kSimCloseId, Resources.CloseSimulation, Properties.Resources.Rbn16_Close),
                     new CommandBarHeader(Resources.Close)
                  };
        }

        CommandBarButton CreateCommandBarButton(string id, string helpText, System.Drawing.Image image)
        {
            // The id doubles as the caption, and every button reports to cmd_ExecuteCommand.
            var commandBarButton = new CommandBarButton(id)
            {
                HelpText = helpText,
                Caption = id,
                Image = image,
                DefaultEnabled = true,
            };
            commandBarButton.ExecuteCommand += cmd_ExecuteCommand;
            return commandBarButton;
        }

        void InitToolStrip()
        {
            _toolStrip = new ToolBarControl();
            var commandBar = _toolStrip.CommandBar;

            _previewButton = CreateCommandBarButton(kSimPreviewId, Resources.ShowPreview, Properties.Resources.Rbn16_Preview);
            _tcpTraceButton = CreateCommandBarButton(kSimTcpTraceId, Resources.EnableTCPTrace, Properties.Resources.Rbn16_TCPTrace);

            _accuracyCombo = new CommandBarComboBox(Resources.Speed)
            {
                Width = 75
            };
            // Item order must match the index mapping in _accuracyCombo_SelectionChanged.
            _accuracyCombo.Items.Add(new CommandBarComboBoxItem(EmulatorAccuracy.UltraHigh.ToString()));
            _accuracyCombo.Items.Add(new CommandBarComboBoxItem(EmulatorAccuracy.High.ToString()));
            _accuracyCombo.Items.Add(new CommandBarComboBoxItem(EmulatorAccuracy.Middle.ToString()));
            _accuracyCombo.Items.Add(new CommandBarComboBoxItem(EmulatorAccuracy.Low.ToString()));
            // Index 0 is set before the handler is attached, so this first selection does not
            // regenerate RAPID.
            _accuracyCombo.SelectedIndex = 0;
            _accuracyCombo.Caption = (Resources.Speed);
            _accuracyCombo.HelpText = Resources.QuickSimulationSpeed;
            _accuracyCombo.SelectionChanged += this._accuracyCombo_SelectionChanged;
            commandBar.Controls.Add(_accuracyCombo);

            _startButton = CreateCommandBarButton(kSimStartId, Resources.StartSimulation, Properties.Resources.Rbn16_Start);
            commandBar.Controls.Add(_startButton);
            commandBar.Controls.Add(CreateCommandBarButton(kSimStopId, Resources.StopSimulation, Properties.Resources.Rbn16_Stop));
            commandBar.Controls.Add(new CommandBarSeparator());
            _commandBarControls = CreateCommandBarControlsForEmulator();
            commandBar.Controls.AddRange(_commandBarControls);
            Controls.Add(_toolStrip);
            _toolStrip.Location = new System.Drawing.Point(0, 0);
            _toolStrip.Size = new System.Drawing.Size(Width, kActionBarHeight);
            _toolStrip.Dock = DockStyle.Top;
        }

        /// <summary>
        /// Maps index 0 to UltraHigh, 1 to High, 2 to Middle and any other index to Low, then
        /// regenerates RAPID with the new speed. Picking the third item, for example, sets Middle.
        /// </summary>
        private void _accuracyCombo_SelectionChanged(object sender, EventArgs e)
        {
            if (_accuracyCombo.SelectedIndex == 0)
            {
                EmulatorEntity.EmuRAPID.RapidSpeed = EmulatorHelper.GetSpeedinfo(EmulatorAccuracy.UltraHigh);
            }
            else if (_accuracyCombo.SelectedIndex == 1)
            {
                EmulatorEntity.EmuRAPID.RapidSpeed = EmulatorHelper.GetSpeedinfo(EmulatorAccuracy.High);
            }
            else if (_accuracyCombo.SelectedIndex == 2)
            {
                EmulatorEntity.EmuRAPID.RapidSpeed = EmulatorHelper.GetSpeedinfo(EmulatorAccuracy.Middle);
            }
            else
            {
                EmulatorEntity.EmuRAPID.RapidSpeed = EmulatorHelper.GetSpeedinfo(EmulatorAccuracy.Low);
            }
            EmulatorEntity.EmuRAPID.GenerateRAPID();
        }

        /// <summary>
        /// Dispatches by button id. Any exception is logged with its message and not rethrown, so a
        /// failed command leaves the panel open.
        /// </summary>
        private void cmd_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            try
            {
                switch (e.Id)
                {

                    case kSimStartId:
                        {
                            this.m_btnRun_Click(null, null);
                            break;
                        }
                    case kSimStopId:
                        {
                            this.m_btnStop_Click(null, null);
                            break;
                        }
                    case kSimTcpTraceId:
                        {
                            // Flips the button between checked and unchecked and passes the new
                            // state to EmuVC.Trace.
                            _tcpTraceButton.DefaultChecked = !_tcpTraceButton.IsChecked;
                            EmulatorEntity.EmuVC.Trace = _tcpTraceButton.IsChecked;
                            break;
                        }
                    case kSimPreviewId:
                        {
                            _previewButton.DefaultChecked = !_previewButton.IsChecked;

                            if (PreviewCheckChanged != null)
                            {
                                PreviewCheckChanged(_previewButton.IsChecked);
                            }
                            break;
                        }
                    case kSimCloseId:
                        {
                            this.OnEmulationClose();

                            // Removes the emulator tool window found by its fixed id string.
                            UIEnvironment.Windows.Remove(ToolWindowManager.SearchToolWindow("EmulatorWindowStringId"));

                            break;
                        }

                }
            }
            catch (Exception ex)
            {
                RALogger.Error("Simulation Error: {0}", ex.Message);
            }
        }

        private void m_btnRun_Click(object sender, EventArgs e)
        {
            // A missing workpiece makes Start fail its CanRun check. A missing tool does too,
            // unless the default box is checked, in which case the tool comes from the CAM object
            // instead.
            Part workpiece = WorkpiececomboBox.SelectedItem as Part;
            Part tool = ToolModelcomboBox.SelectedItem as Part;      
            
            if (EmulatorEntity.Start(workpiece, tool, UseDefaultToolModelcheckBox.Checked,EmulatorEntity .EmuRAPID.CAMObj) == false)
            {
                return;
            }
            // RunState is set only after a successful start, so a failed start leaves the Start
            // button enabled.
            RunState = true;
        }

        private void m_btnStop_Click(object sender, EventArgs e)
        {

            EmulatorEntity.Stop();

        }
        public void OnEmulationStop()
        {
            RunState = false;
        }

        /// <summary>
        /// Stops first, then lets the owner react, then shows the original workpiece again and
        /// disposes the tool model.
        /// </summary>
        private void OnEmulationClose()
        {

            EmulatorEntity.Stop();
            if (this.OnClose != null)
            {
                OnClose();
            }
            EmulatorEntity.RefreshVisible(false);   
            if (EmulatorEntity.Tool != null)
            {
                EmulatorEntity.Tool.Dispose();
            }                        
        }

        public void BeforeShowToolWindow(ToolWindow tw)
        {
            if (PreviewCheckChanged != null)
            {
                PreviewCheckChanged(_previewButton.IsChecked);
            }
        }

        /// <summary>
        /// Hiding the window ends the emulation the same way as the Close button, then removes the
        /// window.
        /// </summary>
        public void AfterHideToolWindow(ToolWindow tw)
        {
            this.OnEmulationClose();
            UIEnvironment.Windows.Remove(tw);
        }

        #region FormControl

        /// <summary>
        /// With the default tool in use, the tool combo is cleared and locked, so only the CAM
        /// object's tool is used.
        /// </summary>
        private void UseDefaultToolModelcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (UseDefaultToolModelcheckBox.Checked)
            {
                ToolModelcomboBox.SelectedIndex = -1;
                ToolModelcomboBox.Enabled = false;
            }
            else
            {
                ToolModelcomboBox.Enabled = true;
            }
        }
        #endregion
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _vcSimPanel = new System.Windows.Forms.Panel();

            WorkpiecegroupBox = new System.Windows.Forms.GroupBox();
            WorkpiececomboBox = new System.Windows.Forms.ComboBox();
            ToolgroupBox = new System.Windows.Forms.GroupBox();
            UseDefaultToolModelcheckBox = new System.Windows.Forms.CheckBox();
            ToolModelcomboBox = new System.Windows.Forms.ComboBox();

            _vcSimPanel.SuspendLayout();


            this.WorkpiecegroupBox.SuspendLayout();
            this.ToolgroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _vcSimPanel
            // 

            _vcSimPanel.Controls.Add(this.WorkpiecegroupBox);
            _vcSimPanel.Controls.Add(this.ToolgroupBox);
            _vcSimPanel.Location = new System.Drawing.Point(7, 47);
            _vcSimPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            _vcSimPanel.Name = "_vcSimPanel";
            _vcSimPanel.Size = new System.Drawing.Size(1179, 160);
            _vcSimPanel.TabIndex = 9;
             



            // 
            // WorkpiecegroupBox
            // 
            this.WorkpiecegroupBox.Controls.Add(this.WorkpiececomboBox);
            this.WorkpiecegroupBox.Location = new System.Drawing.Point(364, 25);
            this.WorkpiecegroupBox.Name = "WorkpiecegroupBox";
            this.WorkpiecegroupBox.Size = new System.Drawing.Size(232, 100);
            this.WorkpiecegroupBox.TabIndex = 0;
            this.WorkpiecegroupBox.TabStop = false;
            this.WorkpiecegroupBox.Text = "Workpiece Model";
            // 
            // WorkpiececomboBox
            // 
            this.WorkpiececomboBox.FormattingEnabled = true;
            this.WorkpiececomboBox.Location = new System.Drawing.Point(50, 38);
            this.WorkpiececomboBox.Name = "WorkpiececomboBox";
            this.WorkpiececomboBox.Size = new System.Drawing.Size(121, 24);
            this.WorkpiececomboBox.TabIndex = 1;

            // 
            // ToolgroupBox
            // 
            this.ToolgroupBox.Controls.Add(this.UseDefaultToolModelcheckBox);
            this.ToolgroupBox.Controls.Add(this.ToolModelcomboBox);
            this.ToolgroupBox.Location = new System.Drawing.Point(22, 25);
            this.ToolgroupBox.Name = "ToolgroupBox";
            this.ToolgroupBox.Size = new System.Drawing.Size(326, 100);
            this.ToolgroupBox.TabIndex = 0;
            this.ToolgroupBox.TabStop = false;
            this.ToolgroupBox.Text = "Tool Model";

            //
            // UseDefaultToolModelcheckBox
            // 
            this.UseDefaultToolModelcheckBox.AutoSize = true;
            this.UseDefaultToolModelcheckBox.Location = new System.Drawing.Point(29, 38);
            this.UseDefaultToolModelcheckBox.Name = "UseDefaultToolModelcheckBox";
            this.UseDefaultToolModelcheckBox.Size = new System.Drawing.Size(75, 21);
            this.UseDefaultToolModelcheckBox.TabIndex = 2;
            this.UseDefaultToolModelcheckBox.Text = "Default";
            this.UseDefaultToolModelcheckBox.UseVisualStyleBackColor = true;
            this.UseDefaultToolModelcheckBox.CheckedChanged += new System.EventHandler(this.UseDefaultToolModelcheckBox_CheckedChanged);

            // 
            // ToolModelcomboBox
            // 
            this.ToolModelcomboBox.FormattingEnabled = true;
            this.ToolModelcomboBox.Location = new System.Drawing.Point(169, 38);
            this.ToolModelcomboBox.Name = "ToolModelcomboBox";
            this.ToolModelcomboBox.Size = new System.Drawing.Size(121, 24);
            this.ToolModelcomboBox.TabIndex = 1;
            // 
            // UCEmulatorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._vcSimPanel);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "UCEmulatorPanel";
            this.Size = new System.Drawing.Size(1200, 214);
            _vcSimPanel.ResumeLayout(false);

            this.WorkpiecegroupBox.ResumeLayout(false);
            this.ToolgroupBox.ResumeLayout(false);
            this.ToolgroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        private ComboBox WorkpiececomboBox;
        private ComboBox ToolModelcomboBox;

        private GroupBox WorkpiecegroupBox;
        private GroupBox ToolgroupBox;
        private CheckBox UseDefaultToolModelcheckBox;
        private Panel _vcSimPanel;



        #endregion


    }
}
