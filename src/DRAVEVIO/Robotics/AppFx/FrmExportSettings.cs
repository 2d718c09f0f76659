/*
 * A modal dialog edits the export settings held by the RapidGenerator passed to the constructor,
 * then writes them back only when OK passes validation. The constructor runs four steps in a fixed
 * order. The designer layout is built first. Labels are then localized. SetControls copies the
 * generator's stored values into the controls and leaves ZoneList with exactly one customized_zone
 * entry. Last, InitTemplate fills the template list, and its selection event can override the
 * split and tool check boxes that were just loaded. The OK handler checks the split limit, the
 * RAPID names and a duplicate-name table before copying every control value into the generator's
 * exportUserDefinedAtts and template name. Cancel closes without that copy, but ZoneList changes
 * made by SetControls have already happened.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.MachiningApplication;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Linq;

namespace DRAVEVIO.Robotics.AppFx
{
    public class FrmExportSettings : Form
    {

        #region Private Fields
        private string _HomePath = string.Empty;

        #endregion

        #region Public Fields

        /// <summary>
        /// Must be assigned by the caller before OK is pressed, because CheckDuplicateName reads
        /// its WorkObject name as a reserved "Work Object" name.
        /// </summary>
        public StationSetting StationSetting { get; set; }

        /// <summary>
        /// The constructor replaces this with an empty list, so callers must fill or assign it
        /// after construction; each entry is reserved as "Tool Data" in the duplicate check.
        /// </summary>
        public List<string> ToolNames { get; set; }
        #endregion

        #region Priavte API
        /// <summary>
        /// InitTemplate must run after SetControls: selecting a template fires
        /// m_CmbTemplate_SelectedIndexChanged, which for a .yml template forces split and tool
        /// export on, overriding the values just loaded from the generator.
        /// </summary>
        public FrmExportSettings(RapidGenerator generator)
        {
            InitializeComponent();
            this._generator = generator;
            this.BuildControls();
            this.SetControls();
            this.ToolNames = new List<string>();
            this.InitTemplate();
        }

        private void BuildControls()
        {
            // Replaces the designer's fixed English texts with the localized Resources strings.
            this.Text = Resources.EXPORT_SETTING_DIALOG;
            this.m_gprGeneralSettings.Text = Resources.ExportSettings;
            this.m_grpFolder.Text = Resources.FolderMainFileName;
            this.m_lblMainModule.Text = Resources.MainModuleName;
            this.m_lblMainRoutine.Text = Resources.MainRoutineName;
            this.m_lblExportFolder.Text = Resources.ExportFolder;
            this.m_grpWobjTooldata.Text = Resources.WorkObjectAndTooldata;
            this.m_cboxShowtool.Text = Resources.EXPORT_SHOW_TOOL;
            this.m_btnEditZone.Text = Resources.Edit;
            this.m_grpTemplateLibrary.Text = Resources.ExportTemplateLibrary;
            this.m_lblActiveTemplate.Text = Resources.ActiveTemplate;
            this.m_btnDetail.Text =Resources.Details;
            this.m_grpAdvancedSettings.Text = Resources.AdvancedSettings;
            this.m_grpSplitting.Text = Resources.SplittingMethod;
            this.m_cboxSplit.Text = Resources.EXPORT_SPLIT_OPERATION;
            this.m_cmbMaxType.Items.Clear();
            // The items are refilled in this order so that index 0 means max line count and index
            // 1 means max size; SetControls and the OK handler store and read MaxType as this
            // index.
            this.m_cmbMaxType.Items.AddRange(new object[] {Resources.EXPORT_SPLIT_MAX_LINE, Resources.EXPORT_SPLIT_MAX_SIZE});
            this.m_btnOK.Text = Resources.OK;
            this.m_btnCancel.Text = Resources.Cancel;
            // Hooked here rather than in the designer so that collapsing or expanding the advanced
            // group moves OK and Cancel and resizes the form.
            this.m_grpAdvancedSettings.CollapseChanged+=new DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox.OnCollapseChanged(collapsibleGroupBox1_CollapseChanged);
        }

        private RapidGenerator _generator;
        /// <summary>
        /// Ensures the generator's template folder exists, lists the accepted .yml libraries, and
        /// selects the entry whose file name equals the generator's TemplateFileName, falling back
        /// to the first entry. If nothing is listed, only a warning is shown and the combo stays
        /// empty.
        /// </summary>
        private void InitTemplate()
        {
            string templateDir = _generator.TemplateDir;
            if (!Directory.Exists(templateDir))
            {
                RAHelper.RACreateDirectory(templateDir);
            }

            m_CmbTemplate.Items.Clear();

            AppendYmlTemplates();

            if (m_CmbTemplate.Items.Count == 0)
            {
                MessageBox.Show(string.Format(Resources.TXT_WARNING_NO_EXPORT_TEMPLATE, _generator.TemplateDir), "No export template file");
            }
            else
            {
                //keep the old one
                m_CmbTemplate.SelectedIndex = 0;
                if (m_CmbTemplate.Items.Count > 0)
                {
                    for (int i = 0; i < m_CmbTemplate.Items.Count; i++)
                    {
                        // The match is an exact, case-sensitive string comparison of bare file
                        // names, so "a.yml" does not select "A.yml".
                        if (m_CmbTemplate.Items[i].ToString() == _generator.TemplateFileName)
                        {
                            m_CmbTemplate.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }

            // The Details button is hidden whatever the outcome above.
            m_btnDetail.Visible = false;
        }

        private void AppendYmlTemplates()
        {
            // The library folder is resolved relative to the running assembly's directory, one
            // level up under Machining, not from the generator's TemplateDir.
            string systemLibDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..\\Machining");
            {
                string systemExportLibDir = Path.Combine(systemLibDir, "System Library", "System Export Library");
                if (!Directory.Exists(systemExportLibDir))
                {
                    RAHelper.RACreateDirectory(systemExportLibDir);
                }

                List<string> ymlfilePathes = Directory.GetFiles(systemExportLibDir, "*.yml").ToList();
                // The filter tests the whole path, not just the file name, so any path containing
                // that text is dropped.
                ymlfilePathes = ymlfilePathes.Where(t => !t.Contains("Com_Export_Rules_Library")).ToList();

                foreach (string path in ymlfilePathes)
                {
                    // Only files that the rule-library builder accepts as YAML export libraries
                    // are offered.
                    if (ExportRuleLibraryBuilder.CheckYAMLExportLibrary(path))
                    {
                        // Keeps the text after the last backslash, e.g. "...\System Export
                        // Library\A.yml" becomes "A.yml", which is the form compared with
                        // TemplateFileName.
                        string fileName = path.Substring(path.LastIndexOf('\\') + 1);
                        this.m_CmbTemplate.Items.Add(fileName);
                    }
                }
            }
        }
        /// <summary>
        /// Keeps OK and Cancel 20 pixels below the advanced group and grows or shrinks the form by
        /// the distance OK moved. For example, OK's bottom starts at 472 (446 + 26). If the group
        /// expands to a bottom of 541, OK moves to 561 with a bottom of 587, and the form grows by
        /// 115.
        /// </summary>
        void collapsibleGroupBox1_CollapseChanged(DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox sender, bool bCollapsed)
        {
            // The old bottom is saved before moving so the height change can be measured.
            int dBottom = m_btnOK.Bottom;
            m_btnOK.Top = m_grpAdvancedSettings.Bottom + 20;
            m_btnCancel.Top = m_grpAdvancedSettings.Bottom + 20;
            this.Height += m_btnOK.Bottom - dBottom;
        }

        private void SetControls()
        {
            // This value is not what the folder box shows; the displayed folder comes from the
            // controller below.
            this._HomePath = this._generator._ExportSettings.exportBaseAtts._fileFord;
            this.m_txtModuleName.Text = this._generator._ExportSettings.exportUserDefinedAtts.ModuleName;
            this.m_txtRoutineName.Text = this._generator._ExportSettings.exportUserDefinedAtts.RoutineName;
            DRAVEVIO.Robotics.RobotStudio.Stations.RsIrc5Controller controller = MachiningApplication.CAMSetup.Instance.StationSettings.Robot.Task.Parent as DRAVEVIO.Robotics.RobotStudio.Stations.RsIrc5Controller;
            // The export folder is always the robot controller's system path plus \HOME,
            // normalized to a full path; the text box is read-only.
            this.m_txtFolder.Text = Path.GetFullPath(Path.GetFullPath(controller.SystemPath + @"\HOME"));
            this.m_cboxSplit.Checked = this._generator._ExportSettings.exportUserDefinedAtts.Split;
            this.m_cboxShowtool.Checked = this._generator._ExportSettings.exportUserDefinedAtts.ShowToolAndWork;

            // Two or more customized_zone entries are all removed, so the next check adds back a
            // single one; e.g. two entries become zero and then one.
            if (this._generator.ZoneList.Count(item => item.Name == "customized_zone") > 1)
            {
                this._generator.ZoneList.RemoveAll(item => item.Name == "customized_zone");
            }

            // Old project not store customrized zone data, it must add default one.
            if (this._generator.ZoneList.Count(item => item.Name == "customized_zone") == 0)
            {
                this._generator.AddCustomizedZone();
            }

            // ZoneList names are appended after the designer's preset z0 to z200 entries, so both
            // appear in the drop-down.
            foreach (Zoneinfo zoneInfo in this._generator.ZoneList)
            {
                m_cmbZone.Items.Add(zoneInfo.Name);
            }

            ExportUserDefinedAtts atts = this._generator._ExportSettings.exportUserDefinedAtts;
            // A stored ZONE object means a ZoneList zone was chosen on the last OK, so
            // customized_zone is selected.
            if (atts.ZONE != null)
            {
                m_cmbZone.SelectedItem = "customized_zone";
            }
            else
            {
                m_cmbZone.SelectedItem = atts.Zone;
            }

            // MaxType 0 is a line count with no unit shown; 1 is a size with the "KB" unit label.
            this.m_cmbMaxType.SelectedIndex = this._generator._ExportSettings.exportUserDefinedAtts.MaxType;
            if (this._generator._ExportSettings.exportUserDefinedAtts.MaxType == 0)
            {
                this.m_labMaxUnit.Visible = false;
            }
            else
            {
                this.m_labMaxUnit.Visible = true;
            }
            this.m_txtMax.Text = this._generator._ExportSettings.exportUserDefinedAtts.Max.ToString();
            // Same enabling rule as m_cboxSplit_CheckedChanged, applied directly for the loaded
            // value.
            if (this.m_cboxSplit.Checked)
            {              
                this.m_cmbMaxType.Enabled = true;
                this.m_txtMax.Enabled = true;
            }
            else
            {
                this.m_cmbMaxType.Enabled = false;
                this.m_txtMax.Enabled = false;
            }
            // Runs after the ZONE choice above and sets the combo text to the stored Zone name
            // again.
            this.m_cmbZone.Text = this._generator._ExportSettings.exportUserDefinedAtts.Zone;
        }

        private void m_cmbMaxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.m_cmbMaxType.SelectedIndex == 0)
            {
                this.m_labMaxUnit.Visible = false;
            }
            else
            {
                this.m_labMaxUnit.Visible = true;
            }
        }

        /// <summary>
        /// Builds a table of every name the generated program reserves, paired with a type label
        /// for the message, and lets RASyntaxChecker report clashes. An empty string means no
        /// clash, which the OK handler treats as success.
        /// </summary>
        private string CheckDuplicateName()
        {
            List<NameType> namelist = new List<NameType>();

            namelist.Add(new NameType("Group_", "Group"));

            namelist.Add(new NameType("Path_", "Path"));

            namelist.Add(new NameType(StationSetting.WorkObject.Name, "Work Object"));

            foreach (string toolname in this.ToolNames)
            {
                // Filled field by field without new, which compiles only because NameType is a
                // struct.
                NameType nametype;
                nametype.Name = toolname;
                nametype.Type = "Tool Data";

                namelist.Add(nametype);
            }

            namelist.Add(new NameType(this.m_txtModuleName.Text, "Main Module Name"));

            namelist.Add(new NameType(this.m_txtRoutineName.Text, "Main Routine Name"));

            //Follow old rapid generator, route name in this project will conflict with prog data -- vcn1.
            namelist.Add(new NameType("vCN1", "Speed Data"));
            namelist.Add(new NameType("vCN2", "Speed Data"));
            namelist.Add(new NameType("vCN3", "Speed Data"));
            namelist.Add(new NameType("vCN4", "Speed Data"));
            namelist.Add(new NameType("vCN5", "Speed Data"));
            namelist.Add(new NameType("vCN6", "Speed Data"));
            namelist.Add(new NameType("vCN7", "Speed Data"));
            namelist.Add(new NameType("vCN8", "Speed Data"));
            namelist.Add(new NameType("vCN9", "Speed Data"));
            namelist.Add(new NameType("vCN10", "Speed Data"));

            // Every zone in ZoneList is reserved, including customized_zone and any renamed zone.
            foreach (Zoneinfo zoneInfo in this._generator.ZoneList)
            {
                namelist.Add(new NameType(zoneInfo.Name, "Zone Data"));
            }

            return RASyntaxChecker.CheckDuplicateName(namelist);
        }

        /// <summary>
        /// OK handler. The checks run in order: split limit, module name, routine name, duplicate
        /// names, then module versus routine name. The first failure shows a message and returns,
        /// leaving the dialog open and the generator unchanged.
        /// </summary>
        private void m_settingButton_Click(object sender, EventArgs e)
        {
            // The limit is validated even when splitting is unchecked and the box is disabled.
            if (this.m_cmbMaxType.SelectedIndex == 0)
            {
                if (!ExportSettingHelper.m_boxMaxLine_Check(this.m_txtMax.Text))
                {
                    MessageBox.Show(Resources.TXT_WARNING_MAX_LINE_ERROR);
                    return;
                }
            }
            else if (!ExportSettingHelper.m_boxMaxSize_Check(this.m_txtMax.Text))
            {
                MessageBox.Show(Resources.TXT_WARNING_MAX_SIZE_ERROR);
                return;
            }


            //Check if module name and routines name is valid
            string strInfo = RASyntaxChecker.Check(InputType.ModuleRoutine, this.m_txtModuleName.Text);
            if (strInfo != string.Empty)
            {
                MessageBox.Show(Resources.TXT_WARNING_MODULE_ERROR + "( " + this.m_txtModuleName.Text + " ), " + strInfo + ".");
                return;
            }
            strInfo = RASyntaxChecker.Check(InputType.ModuleRoutine, this.m_txtRoutineName.Text);
            if (strInfo != string.Empty)
            {
                MessageBox.Show(Resources.TXT_WARNING_ROUTINE_ERROR + "( " + this.m_txtRoutineName.Text + " ), " + strInfo + ".");
                return;
            }
            strInfo = CheckDuplicateName();
            if (strInfo != string.Empty)
            {
                MessageBox.Show(strInfo);
                return;
            }
            if (!RASyntaxChecker.CheckName(new List<string>() { this.m_txtModuleName.Text, this.m_txtRoutineName.Text }))
            {
                MessageBox.Show(Resources.TXT_WARNING_NAME_SAME_ERROR);
                return;
            }

            // int.Parse depends on the helper check above having accepted the text.
            this._generator._ExportSettings.exportUserDefinedAtts.Max = int.Parse(this.m_txtMax.Text);
            this._generator._ExportSettings.exportUserDefinedAtts.MaxType = this.m_cmbMaxType.SelectedIndex;
            // A name found in ZoneList stores the zone object and its name; otherwise ZONE is
            // cleared and only the preset name is kept. For example, "z10" not in ZoneList gives
            // ZONE null and Zone "z10". SetControls uses that null test on the next open.
            var selectK = this._generator.ZoneList.Find(item => item.Name == this.m_cmbZone.Text);
            if (selectK != null)
            {
                this._generator._ExportSettings.exportUserDefinedAtts.ZONE = selectK;
                this._generator._ExportSettings.exportUserDefinedAtts.Zone = this._generator._ExportSettings.exportUserDefinedAtts.ZONE.Name;
            }
            else
            {
                this._generator._ExportSettings.exportUserDefinedAtts.ZONE = null;
                this._generator._ExportSettings.exportUserDefinedAtts.Zone = this.m_cmbZone.Text;
            }
            this._generator._ExportSettings.exportUserDefinedAtts.Split = this.m_cboxSplit.Checked;
            this._generator._ExportSettings.exportUserDefinedAtts.ShowToolAndWork = this.m_cboxShowtool.Checked;
            this._generator._ExportSettings.exportUserDefinedAtts.ModuleName = this.m_txtModuleName.Text;
            this._generator._ExportSettings.exportUserDefinedAtts.RoutineName = this.m_txtRoutineName.Text;

            // The controller HOME folder shown in the dialog is created here if it does not exist
            // yet.
            if (!Directory.Exists(this.m_txtFolder.Text))
            {
                RAHelper.RACreateDirectory(this.m_txtFolder.Text);
            }

            //set the template file name
            _generator.TemplateFileName = m_CmbTemplate.Text;

            // The OK button has no DialogResult of its own, so it is set here, only after
            // validation passes.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The limit type and value controls are editable only while splitting is on.
        /// </summary>
        private void m_cboxSplit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_cboxSplit.Checked)
            {
                this.m_cmbMaxType.Enabled = true;
                this.m_txtMax.Enabled = true;
            }
            else
            {
                this.m_cmbMaxType.Enabled = false;
                this.m_txtMax.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the zone editor with all names currently listed, so it can reject duplicates, and
        /// with the ZoneList zone matching the current text, or null if none. On OK the edited
        /// zone's name replaces the selected entry.
        /// </summary>
        private void m_btnEditZone_Click(object sender, EventArgs e)
        {
            List<string> alreadyName = new List<string>();
            foreach (var item in this.m_cmbZone.Items)
            {
                alreadyName.Add(item.ToString());
            }
            var select = this._generator.ZoneList.Find(item => item.Name == this.m_cmbZone.Text);
            FrmNewZone frmNewZone = new FrmNewZone(alreadyName, select);
            if (frmNewZone.ShowDialog() == DialogResult.OK)
            {
                var newZone = frmNewZone.GetZone();
                // The zone may have a new name: the list shows it in place of the old one, chosen.
                int index = this.m_cmbZone.SelectedIndex;
                this.m_cmbZone.Items[index] = newZone.Name;
                this.m_cmbZone.SelectedIndex = index;
            }
        }

        private void m_txtModuleName_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Zones are editable only when the exact text customized_zone is selected.
        /// </summary>
        private void m_cmbZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.m_cmbZone.Text.Equals("customized_zone"))
            {
                this.m_btnEditZone.Visible = true;
            }
            else
            {
                this.m_btnEditZone.Visible = false;
            }
        }

        /// <summary>
        /// The existence check uses the generator's current template path, while the library is
        /// built from the combo's selection, which becomes the generator's template only when OK is
        /// pressed.
        /// </summary>
        private void m_BtnDetail_Click(object sender, EventArgs e)
        {
            string fullName = _generator.TemplateFullPath;
            if (!File.Exists(fullName))
            {
                MessageBox.Show(string.Format(Resources.TXT_WARNING_NO_EXPORT_TEMPLATE, _generator.TemplateDir), "No export template file");
                return;
            }
            string configFile = _generator.TemplateDir;
            string selectedFile = m_CmbTemplate.Text;
            ExportRuleLibrary libTemp = ExportRuleLibraryBuilder.BuildInitLibrary(configFile, selectedFile);
            if (libTemp != null)
            {
                FrmTemplateDetails frmDetails = new FrmTemplateDetails(libTemp, null);
                frmDetails.ShowDialog();
            }
        }

        /// <summary>
        /// Any .yml template forces splitting and tool and work-object export on and locks both
        /// boxes, so OK saves both as true. Large_Export_Rules_Library.yml additionally disables
        /// the whole advanced group.
        /// </summary>
        private void m_CmbTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_CmbTemplate.SelectedItem.ToString().Contains(".yml"))
            {
                m_cboxSplit.Checked = true;
                m_cboxSplit.Enabled = false;

                m_cboxShowtool.Checked = true;
                m_cboxShowtool.Enabled = false;

                if (m_CmbTemplate.SelectedItem.ToString() == "Large_Export_Rules_Library.yml")
                {
                    this.m_grpAdvancedSettings.Enabled = false;
                }
                else
                {
                    this.m_grpAdvancedSettings.Enabled = true;
                }
            }
            else
            {
                m_cboxSplit.Enabled = true;
                m_cboxShowtool.Enabled = true;
                this.m_grpAdvancedSettings.Enabled = true;
            }
        }
        #endregion

        #region Window Forms Control

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox m_cmbMaxType;
        private System.Windows.Forms.TextBox m_txtMax;
        private System.Windows.Forms.Label m_labMaxUnit;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.ComboBox m_cmbZone;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox m_cboxSplit;
        private System.Windows.Forms.CheckBox m_cboxShowtool;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox m_grpWobjTooldata;
        private System.Windows.Forms.GroupBox m_grpSplitting;
        /// <summary>
        /// Starts collapsed at a height of 22; its CollapseChanged event drives
        /// collapsibleGroupBox1_CollapseChanged.
        /// </summary>
        private DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox m_grpAdvancedSettings;
        private System.Windows.Forms.GroupBox m_gprGeneralSettings;
        private System.Windows.Forms.GroupBox m_grpFolder;
        private System.Windows.Forms.TextBox m_txtRoutineName;
        private System.Windows.Forms.TextBox m_txtModuleName;
        private System.Windows.Forms.Label m_lblMainRoutine;
        private System.Windows.Forms.Label m_lblMainModule;
        private System.Windows.Forms.TextBox m_txtFolder;
        private System.Windows.Forms.Label m_lblExportFolder;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnEditZone;
        private System.Windows.Forms.GroupBox m_grpTemplateLibrary;
        private System.Windows.Forms.ComboBox m_CmbTemplate;
        private System.Windows.Forms.Button m_btnDetail;
        private System.Windows.Forms.Label m_lblActiveTemplate;

        /// <summary>
        /// Disposes the components container only when it is non-null, then lets the base form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Cancel is both the form's CancelButton and a DialogResult.Cancel
        /// button, so Esc or Cancel closes without running the OK handler. The zone combo is seeded
        /// with the preset z0 to z200 names.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_btnEditZone = new System.Windows.Forms.Button();
            this.m_cmbZone = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.m_grpWobjTooldata = new System.Windows.Forms.GroupBox();
            this.m_cboxShowtool = new System.Windows.Forms.CheckBox();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_gprGeneralSettings = new System.Windows.Forms.GroupBox();
            this.m_grpFolder = new System.Windows.Forms.GroupBox();
            this.m_txtRoutineName = new System.Windows.Forms.TextBox();
            this.m_txtModuleName = new System.Windows.Forms.TextBox();
            this.m_lblMainRoutine = new System.Windows.Forms.Label();
            this.m_lblMainModule = new System.Windows.Forms.Label();
            this.m_txtFolder = new System.Windows.Forms.TextBox();
            this.m_lblExportFolder = new System.Windows.Forms.Label();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_grpAdvancedSettings = new DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox();
            this.m_grpSplitting = new System.Windows.Forms.GroupBox();
            this.m_cmbMaxType = new System.Windows.Forms.ComboBox();
            this.m_txtMax = new System.Windows.Forms.TextBox();
            this.m_cboxSplit = new System.Windows.Forms.CheckBox();
            this.m_labMaxUnit = new System.Windows.Forms.Label();
            this.m_grpTemplateLibrary = new System.Windows.Forms.GroupBox();
            this.m_CmbTemplate = new System.Windows.Forms.ComboBox();
            this.m_btnDetail = new System.Windows.Forms.Button();
            this.m_lblActiveTemplate = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.m_grpWobjTooldata.SuspendLayout();
            this.m_gprGeneralSettings.SuspendLayout();
            this.m_grpFolder.SuspendLayout();
            this.m_grpAdvancedSettings.SuspendLayout();
            this.m_grpSplitting.SuspendLayout();
            this.m_grpTemplateLibrary.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_btnEditZone);
            this.groupBox2.Controls.Add(this.m_cmbZone);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(9, 247);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Size = new System.Drawing.Size(591, 59);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Zone";
            // 
            // m_btnEditZone
            // 
            this.m_btnEditZone.Location = new System.Drawing.Point(493, 21);
            this.m_btnEditZone.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_btnEditZone.Name = "m_btnEditZone";
            this.m_btnEditZone.Size = new System.Drawing.Size(67, 25);
            this.m_btnEditZone.TabIndex = 28;
            this.m_btnEditZone.Text = "Edit";
            this.m_btnEditZone.UseVisualStyleBackColor = true;
            this.m_btnEditZone.Click += new System.EventHandler(this.m_btnEditZone_Click);
            // 
            // m_cmbZone
            // 
            this.m_cmbZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbZone.FormattingEnabled = true;
            this.m_cmbZone.Items.AddRange(new object[] {
            "z0",
            "z1",
            "z5",
            "z10",
            "z15",
            "z20",
            "z30",
            "z40",
            "z50",
            "z60",
            "z80",
            "z100",
            "z150",
            "z200"});
            this.m_cmbZone.Location = new System.Drawing.Point(180, 21);
            this.m_cmbZone.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_cmbZone.Name = "m_cmbZone";
            this.m_cmbZone.Size = new System.Drawing.Size(277, 24);
            this.m_cmbZone.TabIndex = 18;
            this.m_cmbZone.SelectedIndexChanged += new System.EventHandler(this.m_cmbZone_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 17);
            this.label6.TabIndex = 16;
            this.label6.Text = "Zone";
            // 
            // m_grpWobjTooldata
            // 
            this.m_grpWobjTooldata.Controls.Add(this.m_cboxShowtool);
            this.m_grpWobjTooldata.Location = new System.Drawing.Point(9, 190);
            this.m_grpWobjTooldata.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_grpWobjTooldata.Name = "m_grpWobjTooldata";
            this.m_grpWobjTooldata.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_grpWobjTooldata.Size = new System.Drawing.Size(591, 50);
            this.m_grpWobjTooldata.TabIndex = 30;
            this.m_grpWobjTooldata.TabStop = false;
            this.m_grpWobjTooldata.Text = "Wobj&&Tooldata";
            // 
            // m_cboxShowtool
            // 
            this.m_cboxShowtool.AutoSize = true;
            this.m_cboxShowtool.Location = new System.Drawing.Point(20, 18);
            this.m_cboxShowtool.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_cboxShowtool.Name = "m_cboxShowtool";
            this.m_cboxShowtool.Size = new System.Drawing.Size(201, 21);
            this.m_cboxShowtool.TabIndex = 23;
            this.m_cboxShowtool.Text = "Export Tool and workobject";
            this.m_cboxShowtool.UseVisualStyleBackColor = true;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Location = new System.Drawing.Point(472, 446);
            this.m_btnOK.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(67, 26);
            this.m_btnOK.TabIndex = 1;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_settingButton_Click);
            // 
            // m_gprGeneralSettings
            // 
            this.m_gprGeneralSettings.BackColor = System.Drawing.SystemColors.Control;
            this.m_gprGeneralSettings.Controls.Add(this.m_grpFolder);
            this.m_gprGeneralSettings.Controls.Add(this.groupBox2);
            this.m_gprGeneralSettings.Controls.Add(this.m_grpWobjTooldata);
            this.m_gprGeneralSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_gprGeneralSettings.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_gprGeneralSettings.Location = new System.Drawing.Point(12, 12);
            this.m_gprGeneralSettings.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_gprGeneralSettings.Name = "m_gprGeneralSettings";
            this.m_gprGeneralSettings.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_gprGeneralSettings.Size = new System.Drawing.Size(605, 319);
            this.m_gprGeneralSettings.TabIndex = 0;
            this.m_gprGeneralSettings.TabStop = false;
            this.m_gprGeneralSettings.Text = "Output File";
            // 
            // m_grpFolder
            // 
            this.m_grpFolder.Controls.Add(this.m_txtRoutineName);
            this.m_grpFolder.Controls.Add(this.m_txtModuleName);
            this.m_grpFolder.Controls.Add(this.m_lblMainRoutine);
            this.m_grpFolder.Controls.Add(this.m_lblMainModule);
            this.m_grpFolder.Controls.Add(this.m_txtFolder);
            this.m_grpFolder.Controls.Add(this.m_lblExportFolder);
            this.m_grpFolder.Location = new System.Drawing.Point(9, 21);
            this.m_grpFolder.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_grpFolder.Name = "m_grpFolder";
            this.m_grpFolder.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_grpFolder.Size = new System.Drawing.Size(591, 162);
            this.m_grpFolder.TabIndex = 31;
            this.m_grpFolder.TabStop = false;
            this.m_grpFolder.Text = "Folder && Main file name";
            // 
            // m_txtRoutineName
            // 
            this.m_txtRoutineName.Location = new System.Drawing.Point(180, 82);
            this.m_txtRoutineName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_txtRoutineName.Name = "m_txtRoutineName";
            this.m_txtRoutineName.Size = new System.Drawing.Size(380, 22);
            this.m_txtRoutineName.TabIndex = 33;
            // 
            // m_txtModuleName
            // 
            this.m_txtModuleName.Location = new System.Drawing.Point(180, 36);
            this.m_txtModuleName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_txtModuleName.Name = "m_txtModuleName";
            this.m_txtModuleName.Size = new System.Drawing.Size(380, 22);
            this.m_txtModuleName.TabIndex = 32;
            this.m_txtModuleName.TextChanged += new System.EventHandler(this.m_txtModuleName_TextChanged);
            // 
            // m_lblMainRoutine
            // 
            this.m_lblMainRoutine.AutoSize = true;
            this.m_lblMainRoutine.Location = new System.Drawing.Point(13, 85);
            this.m_lblMainRoutine.Name = "m_lblMainRoutine";
            this.m_lblMainRoutine.Size = new System.Drawing.Size(132, 17);
            this.m_lblMainRoutine.TabIndex = 31;
            this.m_lblMainRoutine.Text = "Main Routine Name";
            // 
            // m_lblMainModule
            // 
            this.m_lblMainModule.AutoSize = true;
            this.m_lblMainModule.Location = new System.Drawing.Point(13, 39);
            this.m_lblMainModule.Name = "m_lblMainModule";
            this.m_lblMainModule.Size = new System.Drawing.Size(129, 17);
            this.m_lblMainModule.TabIndex = 30;
            this.m_lblMainModule.Text = "Main Module Name";
            // 
            // m_txtFolder
            // 
            this.m_txtFolder.Location = new System.Drawing.Point(180, 130);
            this.m_txtFolder.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_txtFolder.Name = "m_txtFolder";
            this.m_txtFolder.ReadOnly = true;
            this.m_txtFolder.Size = new System.Drawing.Size(380, 22);
            this.m_txtFolder.TabIndex = 23;
            // 
            // m_lblExportFolder
            // 
            this.m_lblExportFolder.AutoSize = true;
            this.m_lblExportFolder.Location = new System.Drawing.Point(13, 130);
            this.m_lblExportFolder.Name = "m_lblExportFolder";
            this.m_lblExportFolder.Size = new System.Drawing.Size(88, 17);
            this.m_lblExportFolder.TabIndex = 29;
            this.m_lblExportFolder.Text = "Export folder";
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(548, 446);
            this.m_btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(67, 26);
            this.m_btnCancel.TabIndex = 30;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_grpAdvancedSettings
            // 
            this.m_grpAdvancedSettings.Collapsed = true;
            this.m_grpAdvancedSettings.CollapseHeight = 22;
            this.m_grpAdvancedSettings.Controls.Add(this.m_grpSplitting);
            this.m_grpAdvancedSettings.Location = new System.Drawing.Point(12, 411);
            this.m_grpAdvancedSettings.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_grpAdvancedSettings.Name = "m_grpAdvancedSettings";
            this.m_grpAdvancedSettings.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_grpAdvancedSettings.Size = new System.Drawing.Size(605, 22);
            this.m_grpAdvancedSettings.TabIndex = 29;
            this.m_grpAdvancedSettings.TabStop = false;
            this.m_grpAdvancedSettings.Text = "Advanced Settings";
            // 
            // m_grpSplitting
            // 
            this.m_grpSplitting.Controls.Add(this.m_cmbMaxType);
            this.m_grpSplitting.Controls.Add(this.m_txtMax);
            this.m_grpSplitting.Controls.Add(this.m_cboxSplit);
            this.m_grpSplitting.Controls.Add(this.m_labMaxUnit);
            this.m_grpSplitting.Location = new System.Drawing.Point(5, 21);
            this.m_grpSplitting.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_grpSplitting.Name = "m_grpSplitting";
            this.m_grpSplitting.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_grpSplitting.Size = new System.Drawing.Size(595, 89);
            this.m_grpSplitting.TabIndex = 23;
            this.m_grpSplitting.TabStop = false;
            this.m_grpSplitting.Text = "Splitting Method";
            // 
            // m_cmbMaxType
            // 
            this.m_cmbMaxType.AutoCompleteCustomSource.AddRange(new string[] {
            "Max Line",
            "Max Size"});
            this.m_cmbMaxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbMaxType.FormattingEnabled = true;
            this.m_cmbMaxType.Items.AddRange(new object[] {
            "Max Line",
            "Max Size"});
            this.m_cmbMaxType.Location = new System.Drawing.Point(20, 48);
            this.m_cmbMaxType.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_cmbMaxType.Name = "m_cmbMaxType";
            this.m_cmbMaxType.Size = new System.Drawing.Size(87, 24);
            this.m_cmbMaxType.TabIndex = 14;
            this.m_cmbMaxType.SelectedIndexChanged += new System.EventHandler(this.m_cmbMaxType_SelectedIndexChanged);
            // 
            // m_txtMax
            // 
            this.m_txtMax.Location = new System.Drawing.Point(183, 48);
            this.m_txtMax.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_txtMax.Name = "m_txtMax";
            this.m_txtMax.Size = new System.Drawing.Size(277, 22);
            this.m_txtMax.TabIndex = 12;
            // 
            // m_cboxSplit
            // 
            this.m_cboxSplit.AutoSize = true;
            this.m_cboxSplit.Location = new System.Drawing.Point(20, 18);
            this.m_cboxSplit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_cboxSplit.Name = "m_cboxSplit";
            this.m_cboxSplit.Size = new System.Drawing.Size(233, 21);
            this.m_cboxSplit.TabIndex = 22;
            this.m_cboxSplit.Text = "Auto split huge RAPID operation";
            this.m_cboxSplit.UseVisualStyleBackColor = true;
            this.m_cboxSplit.CheckedChanged += new System.EventHandler(this.m_cboxSplit_CheckedChanged);
            // 
            // m_labMaxUnit
            // 
            this.m_labMaxUnit.AutoSize = true;
            this.m_labMaxUnit.Location = new System.Drawing.Point(493, 53);
            this.m_labMaxUnit.Name = "m_labMaxUnit";
            this.m_labMaxUnit.Size = new System.Drawing.Size(26, 17);
            this.m_labMaxUnit.TabIndex = 5;
            this.m_labMaxUnit.Text = "KB";
            // 
            // m_grpTemplateLibrary
            // 
            this.m_grpTemplateLibrary.Controls.Add(this.m_CmbTemplate);
            this.m_grpTemplateLibrary.Controls.Add(this.m_btnDetail);
            this.m_grpTemplateLibrary.Controls.Add(this.m_lblActiveTemplate);
            this.m_grpTemplateLibrary.Location = new System.Drawing.Point(12, 336);
            this.m_grpTemplateLibrary.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_grpTemplateLibrary.Name = "m_grpTemplateLibrary";
            this.m_grpTemplateLibrary.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_grpTemplateLibrary.Size = new System.Drawing.Size(605, 70);
            this.m_grpTemplateLibrary.TabIndex = 31;
            this.m_grpTemplateLibrary.TabStop = false;
            this.m_grpTemplateLibrary.Text = "Export template library";
            // 
            // m_CmbTemplate
            // 
            this.m_CmbTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_CmbTemplate.FormattingEnabled = true;
            this.m_CmbTemplate.Location = new System.Drawing.Point(189, 28);
            this.m_CmbTemplate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_CmbTemplate.Name = "m_CmbTemplate";
            this.m_CmbTemplate.Size = new System.Drawing.Size(276, 24);
            this.m_CmbTemplate.TabIndex = 3;
            this.m_CmbTemplate.SelectedIndexChanged += new System.EventHandler(this.m_CmbTemplate_SelectedIndexChanged);
            // 
            // m_btnDetail
            // 
            this.m_btnDetail.Location = new System.Drawing.Point(503, 27);
            this.m_btnDetail.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_btnDetail.Name = "m_btnDetail";
            this.m_btnDetail.Size = new System.Drawing.Size(67, 23);
            this.m_btnDetail.TabIndex = 2;
            this.m_btnDetail.Text = "Details";
            this.m_btnDetail.UseVisualStyleBackColor = true;
            this.m_btnDetail.Click += new System.EventHandler(this.m_BtnDetail_Click);
            // 
            // m_lblActiveTemplate
            // 
            this.m_lblActiveTemplate.AutoSize = true;
            this.m_lblActiveTemplate.Location = new System.Drawing.Point(27, 31);
            this.m_lblActiveTemplate.Name = "m_lblActiveTemplate";
            this.m_lblActiveTemplate.Size = new System.Drawing.Size(109, 17);
            this.m_lblActiveTemplate.TabIndex = 1;
            this.m_lblActiveTemplate.Text = "Active Template";
            // 
            // FrmExportSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(629, 485);
            this.Controls.Add(this.m_grpTemplateLibrary);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_gprGeneralSettings);
            this.Controls.Add(this.m_grpAdvancedSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FrmExportSettings";
            this.Text = "Export settings";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.m_grpWobjTooldata.ResumeLayout(false);
            this.m_grpWobjTooldata.PerformLayout();
            this.m_gprGeneralSettings.ResumeLayout(false);
            this.m_grpFolder.ResumeLayout(false);
            this.m_grpFolder.PerformLayout();
            this.m_grpAdvancedSettings.ResumeLayout(false);
            this.m_grpSplitting.ResumeLayout(false);
            this.m_grpSplitting.PerformLayout();
            this.m_grpTemplateLibrary.ResumeLayout(false);
            this.m_grpTemplateLibrary.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
