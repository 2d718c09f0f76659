using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Option page for the general preferences: zooming onto a selected operation's path and the
    /// zoom radius, whether a large joint change counts as unreachable, and the path optimizer's
    /// defaults (UCPathOptimizerPref).
    /// </summary>
    public class UCGeneralPrefs : UserControl, IUCContentOption
    {
        private GroupBox m_grpGeneral;
        private CheckBox m_chkAutoZoom;
        private Label m_lblZoomRadius;
        private NumericTextBox m_numZoomRadius;
        private CheckBox m_chkLargeJointChange;
        private UCPathOptimizerPref m_pathOptimizerPref;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="prefs">The machining preferences to show</param>
        public UCGeneralPrefs(MachiningPreferences prefs)
        {
            // Created before InitializeComponent, which docks and adds this page and reads its
            // Height for the control's size. Creating it later would throw there.
            m_pathOptimizerPref = new UCPathOptimizerPref(prefs);
            InitializeComponent();
            m_grpGeneral.Text = AppResources.General;
            m_chkAutoZoom.Text = AppResources.AutoZoomToPath;
            m_lblZoomRadius.Text = AppResources.ZoomRadius;
            m_chkLargeJointChange.Text = AppResources.ConsiderLargeJointChangeAsUnreachability;

            m_chkAutoZoom.Checked = prefs.AutoZoomToPath;
            m_numZoomRadius.Value = prefs.ZoomRadius;
            m_chkLargeJointChange.Checked = prefs.ConsiderLargeJointChangeAsUnreachability;
        }

        /// <summary>
        /// Save the UI setting to the prefs
        /// </summary>
        /// <param name="prefs">The machining preferences to update</param>
        public void Save(MachiningPreferences prefs)
        {
            // Stays ahead of the Value read below, so the saved radius is the value after
            // ReadText.
            m_numZoomRadius.ReadText();
            prefs.AutoZoomToPath = m_chkAutoZoom.Checked;
            prefs.ZoomRadius = m_numZoomRadius.Value;
            prefs.ConsiderLargeJointChangeAsUnreachability = m_chkLargeJointChange.Checked;
            // The static flag on RobotTarget is set as well, so it matches the saved preference as
            // soon as the page is saved.
            RobotTarget.ConsiderLargeJointChangeAsUnreachability = prefs.ConsiderLargeJointChangeAsUnreachability;
            m_pathOptimizerPref.Save(prefs);
        }

        /// <summary>
        /// Controls docked to the top stack in reverse order of adding, so m_grpGeneral, added
        /// last, sits above the optimizer page. The height is 100 for the group plus the page's own
        /// height.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_grpGeneral = new System.Windows.Forms.GroupBox();
            this.m_chkAutoZoom = new System.Windows.Forms.CheckBox();
            this.m_lblZoomRadius = new System.Windows.Forms.Label();
            this.m_numZoomRadius = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_chkLargeJointChange = new System.Windows.Forms.CheckBox();
            this.m_grpGeneral.SuspendLayout();
            this.SuspendLayout();
            this.m_chkAutoZoom.Location = new System.Drawing.Point(8, 20);
            this.m_chkAutoZoom.Name = "m_chkAutoZoom";
            this.m_chkAutoZoom.Size = new System.Drawing.Size(300, 20);
            this.m_lblZoomRadius.Location = new System.Drawing.Point(8, 47);
            this.m_lblZoomRadius.Name = "m_lblZoomRadius";
            this.m_lblZoomRadius.Size = new System.Drawing.Size(150, 20);
            this.m_numZoomRadius.Location = new System.Drawing.Point(160, 44);
            this.m_numZoomRadius.MinValue = 0D;
            this.m_numZoomRadius.Name = "m_numZoomRadius";
            this.m_numZoomRadius.NumDecimals = 0;
            this.m_numZoomRadius.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.m_numZoomRadius.Size = new System.Drawing.Size(100, 20);
            this.m_chkLargeJointChange.Location = new System.Drawing.Point(8, 72);
            this.m_chkLargeJointChange.Name = "m_chkLargeJointChange";
            this.m_chkLargeJointChange.Size = new System.Drawing.Size(300, 20);
            this.m_grpGeneral.Controls.AddRange(new Control[] { this.m_chkAutoZoom, this.m_lblZoomRadius, this.m_numZoomRadius, this.m_chkLargeJointChange });
            this.m_grpGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_grpGeneral.Name = "m_grpGeneral";
            this.m_grpGeneral.Size = new System.Drawing.Size(320, 100);
            this.m_pathOptimizerPref.Dock = System.Windows.Forms.DockStyle.Top;
            this.Controls.Add(this.m_pathOptimizerPref);
            this.Controls.Add(this.m_grpGeneral);
            this.Name = "UCGeneralPrefs";
            this.Size = new System.Drawing.Size(320, 100 + this.m_pathOptimizerPref.Height);
            this.m_grpGeneral.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
