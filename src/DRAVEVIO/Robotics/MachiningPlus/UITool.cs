/*
 * Provides a tool window for creating a new CAM tool or editing an existing one, with every change
 * made on a detached working copy until OK. The constructor clones the given tool into _localTool,
 * or builds a fresh ChamferCutter when there is none, and keeps the original in _targetTool.
 * Control handlers write each edit straight into _localTool and call _preview, which validates the
 * tool and rebuilds its visible part model. The Initializing flag silences preview and type
 * switching while Init reloads the controls. OK either inserts the copy into the tool tree with an
 * undo entry, or pushes it into the existing tool. Cancel, or hiding the window, throws the copy
 * away.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.AutoTest;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using Aga.Controls.Tree;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Also serves as the window's IToolWindowCtrl, so hiding the window runs the same path as
    /// Cancel.
    /// </summary>
    public class UITool : UserControl, IToolWindowCtrl
    {
        /// <summary>
        /// Working copy that every control edits. Its Parent is kept, but it is left out of
        /// Parent.Children until OK adds it back.
        /// </summary>
        private CAMTool _localTool;
        /// <summary>
        /// Tool being edited, or null when creating. Several branches test this for null to tell
        /// edit mode from create mode.
        /// </summary>
        private CAMTool _targetTool;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox m_name;
        private System.Windows.Forms.Label m_lblName;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numHL;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numHD;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numTL;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numTD;
        private System.Windows.Forms.ComboBox m_comType;
        private System.Windows.Forms.Label m_lblType;
        private System.Windows.Forms.Label m_lblHolderLength;
        private System.Windows.Forms.Label m_lblHolderDiameter;
        private System.Windows.Forms.Label m_lblTipLength;
        private System.Windows.Forms.Label m_lblTipDiameter;
        private CollapsibleGroupBox m_grpBasic;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox m_grpParam;
        private System.Windows.Forms.RadioButton m_rbFace;
        private System.Windows.Forms.RadioButton m_rbSide;
        private CollapsibleGroupBox m_grpMount;
        private System.Windows.Forms.Label m_lblContactHeight;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_numCH;
        private System.Windows.Forms.Panel m_panOK;
        private CollapsibleGroupBox m_grpProcessSetting;
        private System.Windows.Forms.RadioButton m_rbCW;
        private System.Windows.Forms.RadioButton m_rbCCW;
        private System.Windows.Forms.Label m_txtWarning;
        private CollapsibleGroupBox m_grpTemplate;
        private System.Windows.Forms.Label m_lblExportImportTool;
        private System.Windows.Forms.Button _exportButton;
        private System.Windows.Forms.Button _retrieveButton;
        private System.Windows.Forms.ComboBox m_comToolData;
        private System.Windows.Forms.Button m_btnNewToolData;
        private System.Windows.Forms.Button m_btnEditToolData;
        private System.Windows.Forms.Label m_lblMachiningMethod;
        private System.Windows.Forms.Label m_lblRotationDirection;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel m_panParam;
        private System.Windows.Forms.ComboBox m_comTask;
        private System.Windows.Forms.Label m_lblTask;

        /// <summary>
        /// The setter writes both radio buttons explicitly, so the pair always shows exactly one
        /// direction, whatever the previous state.
        /// </summary>
        public bool UICCW
        {
            get
            {
                return m_rbCCW.Checked;
            }
            set
            {
                m_rbCCW.Checked = value;
                m_rbCW.Checked = !value;
            }
        }

        /// <summary>
        /// Kept in step with the radio buttons in the same way as UICCW. The getter reads only
        /// m_rbSide, so face machining is simply "not side".
        /// </summary>
        public bool UISideMachining
        {
            get
            {
                return m_rbSide.Checked;
            }
            set
            {
                m_rbSide.Checked = value;
                m_rbFace.Checked = !value;
            }
        }

        /// <summary>
        /// Starts true because InitializeComponent and the DataSource assignment fire
        /// SelectedIndexChanged and ValueChanged before any tool values are loaded. While it is
        /// true, the type handler returns early and _preview does nothing.
        /// </summary>
        private bool Initializing = true;

        public UITool(CAMTool tool)
        {
            // Hides the original tool's model so that only the preview of the working copy appears
            // while editing.
            if (tool != null)
            {
                tool.PartModel.Visible = false;
            }
            // Edits happen on a clone, so Cancel leaves the original untouched. With no tool, a
            // ChamferCutter under ToolRoot is the default, which Init then shows at type index 1.
            _localTool = ((tool != null) ? tool.Clone() : new ChamferCutter(CAMSetup.Instance.ToolRoot)) as CAMTool;
            // Takes the copy out of its parent's child list but keeps Parent set. OK later uses
            // that Parent to re-add it, and the type switch uses it to rebuild it.
            _localTool.Parent.Children.Remove(_localTool);
            if (tool != null)
            {
                // Hides the clone's part model and drops it, so _preview builds a new model from
                // the edited values instead of showing the one taken from the original.
                _localTool.PartModel.Visible = false;
                _localTool.PartModel = null;
            }
            _targetTool = tool;
            InitializeComponent();
            m_grpTemplate.Text = DRAVEVIO.Robotics.Process.App.Resources.Template;
            m_lblExportImportTool.Text = DRAVEVIO.Robotics.Process.App.Resources.ExportImportTool;
            m_grpBasic.Text = DRAVEVIO.Robotics.Process.App.Resources.Basic;
            m_lblName.Text = DRAVEVIO.Robotics.Process.App.Resources.Name;
            m_grpMount.Text = DRAVEVIO.Robotics.Process.App.Resources.Tooldata;
            m_lblTask.Text = DRAVEVIO.Robotics.Process.App.Resources.Task;
            m_btnNewToolData.Text = DRAVEVIO.Robotics.Process.App.Resources.New;
            m_btnEditToolData.Text = DRAVEVIO.Robotics.Process.App.Resources.Edit;
            m_grpProcessSetting.Text = DRAVEVIO.Robotics.Process.App.Resources.ProcessSetting;
            m_lblRotationDirection.Text = DRAVEVIO.Robotics.Process.App.Resources.RotationDirection;
            m_rbCCW.Text = DRAVEVIO.Robotics.Process.App.Resources.CCW;
            m_rbCW.Text = DRAVEVIO.Robotics.Process.App.Resources.CW;
            m_lblMachiningMethod.Text = DRAVEVIO.Robotics.Process.App.Resources.MachiningMethod;
            m_rbSide.Text = DRAVEVIO.Robotics.Process.App.Resources.SideMachining;
            m_rbFace.Text = DRAVEVIO.Robotics.Process.App.Resources.FaceMachining;
            m_grpParam.Text = DRAVEVIO.Robotics.Process.App.Resources.ShapeDefinition;
            m_lblType.Text = DRAVEVIO.Robotics.Process.App.Resources.Type;
            m_lblTipDiameter.Text = DRAVEVIO.Robotics.Process.App.Resources.TipDiametermm;
            m_lblTipLength.Text = DRAVEVIO.Robotics.Process.App.Resources.TipLengthmm;
            m_lblContactHeight.Text = DRAVEVIO.Robotics.Process.App.Resources.ContactHeightmm;
            m_lblHolderDiameter.Text = DRAVEVIO.Robotics.Process.App.Resources.HolderDiametermm;
            m_lblHolderLength.Text = DRAVEVIO.Robotics.Process.App.Resources.HolderLengthmm;
            m_btnOK.Text = DRAVEVIO.Robotics.Process.App.Resources.OK;
            m_btnCancel.Text = DRAVEVIO.Robotics.Process.App.Resources.Cancel;
            m_txtWarning.Text = DRAVEVIO.Robotics.Process.App.Resources.Warning + ":";
            m_grpTemplate.Collapsed = true;
            _retrieveButton.Image = ResManager.GetImage("_64_Retrieve_tool_from_library_32_32");
            _exportButton.Image = ResManager.GetImage("_63_Export_Tool_to_Library_32_32");
            // The combo's indices follow the declaration order of CAMToolTypes. The fixed indices
            // in Init and m_comType_SelectedIndexChanged, and the template cast in
            // _retrieveButton_Click, rely on that order.
            m_comType.DataSource = Enum.GetNames(typeof(CAMToolTypes));
            Init();
            // Locks the ribbon and tree while the window is open. Both OK and Cancel unlock them
            // again.
            UIHelper.EnableRibbonAndTree(enable: false);
        }

        /// <summary>
        /// Rebuilds the tool-data list from the station's tool data for _localTool.Task. Clearing
        /// the items also clears the selection, so callers pick an entry afterwards.
        /// </summary>
        private void ResetRsToolDataCombo()
        {
            m_comToolData.Items.Clear();
            List<RsToolData> allToolData = StationEntity.GetAllToolData(_localTool.Task);
            foreach (RsToolData item in allToolData)
            {
                m_comToolData.Items.Add(item.Name);
            }
        }

        /// <summary>
        /// Copies _localTool into every control. Because Initializing is true, the handlers this
        /// triggers only write values back and never preview, which happens once at the end. Init
        /// is called again after every type switch.
        /// </summary>
        private void Init()
        {
            Initializing = true;
            // Tasks with empty names are skipped. Selecting the tool's task name fires
            // m_comTask_SelectedIndexChanged when the selection changes, which fills the tool-data
            // list for that task.
            m_comTask.Items.Clear();
            List<RsTask> allTasks = StationEntity.GetAllTasks();
            foreach (RsTask item in allTasks)
            {
                if (!string.IsNullOrEmpty(item.Name))
                {
                    m_comTask.Items.Add(item.Name);
                }
            }
            m_comTask.SelectedItem = _localTool.Task.Name;
            m_name.Text = _localTool.Name;
            // Each branch selects the combo index of the concrete type and loads the dimension
            // boxes. Each assignment may fire that box's ValueChanged handler, which writes the
            // value back into _localTool.
            if (_localTool is TCutter)
            {
                m_comType.SelectedIndex = 0;
                TCutter tool = _localTool as TCutter;
                m_numHD.Value = tool.HolderDiameter;
                m_numHL.Value = tool.HolderLength;
                m_numTD.Value = tool.TipDiameter;
                m_numTL.Value = tool.Tiplength;
            }
            else if (_localTool is ChamferCutter)
            {
                m_comType.SelectedIndex = 1;
                ChamferCutter tool = _localTool as ChamferCutter;
                m_numHD.Value = tool.HolderDiameter;
                m_numHL.Value = tool.HolderLength;
                m_numTD.Value = tool.TipDiameter;
                m_numTL.Value = tool.Tiplength;
            }
            else if (_localTool is FlameCutter)
            {
                m_comType.SelectedIndex = 2;
                FlameCutter tool = _localTool as FlameCutter;
                m_numHD.Value = tool.HolderDiameter;
                m_numHL.Value = tool.HolderLength;
                m_numTD.Value = tool.TipDiameter;
                m_numTL.Value = tool.Tiplength;
            }
            else if (_localTool is None)
            {
                // None sits at index 5, after BallCutter at index 4, even though its branch comes
                // earlier in this chain.
                m_comType.SelectedIndex = 5;
                None tool = _localTool as None;
                m_numHD.Value = tool.HolderDiameter;
                m_numHL.Value = tool.HolderLength;
                m_numTD.Value = tool.TipDiameter;
                m_numTL.Value = tool.Tiplength;
            }
            else if (_localTool is SwallowCutter)
            {
                m_comType.SelectedIndex = 3;
                SwallowCutter tool = _localTool as SwallowCutter;
                m_numHD.Value = tool.HolderDiameter;
                m_numHL.Value = tool.HolderLength;
                m_numTD.Value = tool.TipDiameter;
                m_numTL.Value = tool.Tiplength;
            }
            else if (_localTool is BallCutter)
            {
                m_comType.SelectedIndex = 4;
                BallCutter tool = _localTool as BallCutter;
                m_numHD.Value = tool.HolderDiameter;
                m_numHL.Value = tool.HolderLength;
                m_numTD.Value = tool.TipDiameter;
            }
            m_numCH.Value = _localTool.ContactHValue;
            UICCW = _localTool.CCWDirection;
            UISideMachining = _localTool.SideMachining;
            // Layout must be fixed while Initializing is still true. Clearing the flag next lets
            // the single _preview call validate and draw the tool.
            _updateSensitivity();
            Initializing = false;
            _preview();
        }

        /// <summary>
        /// Refreshes the schematic picture, the enabled state of the radio buttons, the contact
        /// label and the vertical stacking of the groups for the current type and mode. It runs
        /// after every type, mode or direction change and whenever a group collapses or expands.
        /// </summary>
        private void _updateSensitivity()
        {
            m_rbFace.Enabled = true;
            if (_localTool is TCutter)
            {
                if (UISideMachining)
                {
                    pictureBox1.Image = ResManager.GetImage("_58_T_Cutter_Shape_schema____Side_machining_217_101");
                }
                else
                {
                    pictureBox1.Image = ResManager.GetImage("_61_T_Cutter_Shape_schema____Face_machining_217_101");
                }
            }
            else if (_localTool is ChamferCutter)
            {
                if (UISideMachining)
                {
                    pictureBox1.Image = ResManager.GetImage("_59_Chamfer_Cutter_Shape_schema_Side_machining__217_101");
                }
                else
                {
                    pictureBox1.Image = ResManager.GetImage("_62_Chamfer_Cutter_Shape_schema_Face_machining_217_101");
                }
            }
            else if (_localTool is BallCutter)
            {
                m_rbFace.Enabled = false;
                pictureBox1.Image = ResManager.GetImage("SphericalTipCutter_SideMachining");
            }
            else if (_localTool is SwallowCutter)
            {
                if (UISideMachining)
                {
                    pictureBox1.Image = ResManager.GetImage("EndMillCutter_SideMachining");
                }
                else
                {
                    pictureBox1.Image = ResManager.GetImage("EndMillCutter_FaceMachining");
                }
            }
            else
            {
                m_rbFace.Enabled = false;
                pictureBox1.Image = ResManager.GetImage("_60_Flame_Cutter_Shape_schema_Side_Machining_217_101");
            }
            // A tool's type can be chosen, or taken from the library, only when creating. For an
            // existing tool both controls are greyed out.
            _retrieveButton.Enabled = _targetTool == null;
            m_comType.Enabled = _targetTool == null;
            // In face mode the same numeric box, m_numCH, is labelled as a contact diameter
            // instead of a contact height. Only the label changes, not the stored ContactHValue.
            if (!UISideMachining)
            {
                m_lblContactHeight.Text = DRAVEVIO.Robotics.Process.App.Resources.ContactDiametermm;
            }
            else
            {
                m_lblContactHeight.Text = DRAVEVIO.Robotics.Process.App.Resources.ContactHeightmm;
            }
            // Stacks each group one pixel below the one above, so a collapsed group pulls the rest
            // up. For example, template at Y 3 with height 54 puts Basic at 58, and Basic at
            // height 53 puts Tooldata at 112.
            m_grpBasic.Location = new Point(m_grpBasic.Location.X, m_grpTemplate.Location.Y + m_grpTemplate.Height + 1);
            m_grpMount.Location = new Point(m_grpMount.Location.X, m_grpBasic.Location.Y + m_grpBasic.Height + 1);
            // For None the process settings are hidden and the parameter group shrinks to 42
            // pixels, which leaves only its type row visible. The OK panel then follows directly
            // below it.
            if (_localTool is None)
            {
                m_grpProcessSetting.Visible = false;
                m_grpParam.Size = new Size(m_grpParam.Width, 42);
                m_grpParam.Location = new Point(m_grpParam.Location.X, m_grpMount.Location.Y + m_grpMount.Height + 1);
                m_panOK.Location = new Point(m_panOK.Location.X, m_grpParam.Location.Y + m_grpParam.Height + 1);
            }
            else
            {
                m_grpProcessSetting.Visible = true;
                m_grpParam.Size = new Size(m_grpParam.Width, 301);
                m_grpProcessSetting.Location = new Point(m_grpProcessSetting.Location.X, m_grpMount.Location.Y + m_grpMount.Height + 1);
                m_grpParam.Location = new Point(m_grpParam.Location.X, m_grpProcessSetting.Location.Y + m_grpProcessSetting.Height + 1);
                m_panOK.Location = new Point(m_panOK.Location.X, m_grpParam.Location.Y + m_grpParam.Height + 1);
            }
            // The warning label always goes last, under the OK panel, so a long wrapped message
            // grows downward without covering other controls.
            m_txtWarning.Location = new Point(m_txtWarning.Location.X, m_panOK.Location.Y + m_panOK.Height + 1);
        }

        /// <summary>
        /// Validation failure shows a message and keeps the window open. On success it commits in
        /// create or edit mode, then unsubscribes, unlocks the UI and closes the window.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            int errCode = _checkParameters();
            if (errCode > 0)
            {
                MessageBox.Show("Error: " + ErrorsManager.GetTextOfError(errCode));
                return;
            }
            // Create mode inserts the copy into the tree, adds a node to the tool view, records
            // the action for tests and registers an undo change named after the tool.
            if (_targetTool == null)
            {
                _localTool.Parent.Children.Add(_localTool);
                NodeTool nodeTool = new NodeTool(_localTool, NodeSuffixType.ShowSolvability);
                ONT.Instance.ToolView.Model.Nodes.Add(nodeTool);
                _localTool.PartModel.Visible = false;
                TestContext.Instance.Record(new CreateToolAction(nodeTool));
                CreateGroupChange change = new CreateGroupChange("Create Tool: " + _localTool.Name, nodeTool);
                MainClass.UndoContext.AddChange(change);
            }
            else
            {
                _targetTool.PartModel.Visible = false;
                _targetTool.CleanPart();
                // The old side-machining flag is saved before the copy or swap, because the
                // comparison further down needs the value from before the edit.
                bool sideMachining = _targetTool.SideMachining;
                // Same class means CopyParam is enough, and the working copy is then detached. A
                // different class means the copy replaces the target at the same index in the
                // parent's list and takes over its child operations.
                if (_targetTool.GetType() == _localTool.GetType())
                {
                    _targetTool.CopyParam(_localTool);
                    _localTool.PartModel = null;
                    _localTool.Parent = null;
                }
                else
                {
                    for (int i = 0; i < _targetTool.Parent.Children.Count; i++)
                    {
                        if (_targetTool.Parent.Children[i] == _targetTool)
                        {
                            _targetTool.Parent.Children[i] = _localTool;
                            _localTool.Children.AddRange(_targetTool.Children);
                            _localTool.PartModel.Visible = false;
                            break;
                        }
                    }
                }
                // Every operation under the tool is marked Need2Update, since its path depends on
                // the tool's geometry.
                foreach (CAMOperation child in _targetTool.Children)
                {
                    child.Status = CAMStatus.Need2Update;
                }
                // Only when side or face machining changed are the work angles of child operations
                // reset to their defaults.
                if (sideMachining != _localTool.SideMachining)
                {
                    foreach (CAMObject child2 in _targetTool.Children)
                    {
                        CAMOperation cAMOperation = child2 as CAMOperation;
                        if (cAMOperation != null)
                        {
                            OperationHelper.SetWorkAngleAsDefault(cAMOperation);
                        }
                    }
                }
                NodeCAM nodeCAM = ONT.Instance.ToolView.FindNodeByObject(_targetTool);
                nodeCAM.Update();
            }
            ProjectObject.ProjectObjectChanged -= Project_ProjectObjectChanged;
            UIHelper.EnableRibbonAndTree(enable: true);
            UIEnvironment.Windows.Remove(ToolWindowManager.SearchToolWindow("BtnCreateTool"));
        }

        /// <summary>
        /// Detaches the working copy and clears its part. _targetTool is not modified here, so
        /// nothing from the edit reaches the station.
        /// </summary>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            _localTool.Parent = null;
            _localTool.CleanPart();
            ProjectObject.ProjectObjectChanged -= Project_ProjectObjectChanged;
            UIHelper.EnableRibbonAndTree(enable: true);
            UIEnvironment.Windows.Remove(ToolWindowManager.SearchToolWindow("BtnCreateTool"));
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            m_btnCancel_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// The subscription starts when the window is shown and ends in OK or Cancel, so tool-data
        /// events reach only an open editor.
        /// </summary>
        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            ProjectObject.ProjectObjectChanged += Project_ProjectObjectChanged;
        }

        /// <summary>
        /// Reacts only to RsToolData events. A new tool data, for example one made through the New
        /// button, is selected straight away. Removing the tool data the copy uses rebuilds its
        /// preview.
        /// </summary>
        private void Project_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            RsToolData rsToolData = e.ChangedObject as RsToolData;
            if (!(rsToolData != null))
            {
                return;
            }
            if (e.ChangeType == ProjectObjectChangeType.Created)
            {
                ResetRsToolDataCombo();
                m_comToolData.SelectedItem = e.ChangedObject.Name;
            }
            else if (e.ChangeType == ProjectObjectChangeType.Removed && _localTool.ToolData == e.ChangedObject)
            {
                _localTool.CleanPart();
                _localTool.GetPartModel(useCache: true).Visible = true;
            }
        }

        /// <summary>
        /// The name goes into the copy on every keystroke, so _checkParameters and template export
        /// always see the current text.
        /// </summary>
        private void m_name_TextChanged(object sender, EventArgs e)
        {
            _localTool.Name = m_name.Text;
        }

        /// <summary>
        /// Returns 0 when valid and a positive code otherwise. Uniqueness is checked only when
        /// creating or renaming, so an edited tool keeping its own name doesn't clash with itself.
        /// A duplicate gives 1201 and skips the tool's own Check.
        /// </summary>
        private int _checkParameters()
        {
            int result = 0;
            if (_targetTool == null || _targetTool.Name != _localTool.Name)
            {
                bool isUnique = SyntaxChecker.IsUniqueCAMName(_localTool.Name);
                if (!isUnique)
                {
                    result = 1201;
                }
            }
            if (result == 0)
            {
                result = _localTool.Check();
            }
            return result;
        }

        /// <summary>
        /// Errors go to the warning label instead of a message box, and the model is left undrawn.
        /// </summary>
        private void _preview()
        {
            if (!Initializing)
            {
                int errCode = _checkParameters();
                if (errCode > 0)
                {
                    m_txtWarning.Text = $"{DRAVEVIO.Robotics.Process.App.Resources.Warning}: {ErrorsManager.GetTextOfError(errCode)}";
                    return;
                }
                m_txtWarning.Text = string.Empty;
                // A ball cutter whose tip length is under half its tip diameter is flagged and not
                // redrawn. For example, diameter 10 and length 4 warns, since 4 is less than 5.
                if (_localTool is BallCutter && m_numTL.Value < m_numTD.Value / 2.0)
                {
                    m_txtWarning.Text = $"{DRAVEVIO.Robotics.Process.App.Resources.Warning}: {DRAVEVIO.Robotics.Process.App.Resources.ERROR_TOOL_INVALID_TIP_HEIGHT}";
                }
                else
                {
                    // CleanPart runs first, so GetPartModel builds a new model from the current
                    // parameters.
                    _localTool.CleanPart();
                    _localTool.GetPartModel(useCache: true).Visible = true;
                }
            }
        }

        private void m_numHL_ValueChanged(object sender, EventArgs e)
        {
            _localTool.HolderLength = m_numHL.Value;
            _preview();
        }

        /// <summary>
        /// For a ball cutter, the model's tip length is compared with the box after the holder
        /// diameter is set. If they differ by more than the epsilon, the box is reset, which runs
        /// m_numTL_ValueChanged again.
        /// </summary>
        private void m_numHD_ValueChanged(object sender, EventArgs e)
        {
            _localTool.HolderDiameter = m_numHD.Value;
            if (_localTool is BallCutter && System.Math.Abs(m_numTL.Value - _localTool.Tiplength) > MathHelper.M_MATH_EPSLON)
            {
                m_numTL.Value = _localTool.Tiplength;
            }
            _preview();
        }

        private void m_numTL_ValueChanged(object sender, EventArgs e)
        {
            // For a ball cutter the tip length is not written. It is used to derive the tip
            // diameter as HD²/(4·TL) + TL, and this is applied only if it changes and TL exceeds
            // half of it, which works out to TL > HD/2.
            if (_localTool is BallCutter)
            {
                // Worked example: HD 6 and TL 4 give 36/16 + 4 = 6.25, and 4 > 3.125, so 6.25 is
                // written. TL 2 gives 6.5, and 2 < 3.25, so the value is left as is.
                double tipDiameter = System.Math.Pow(_localTool.HolderDiameter, 2.0) / (4.0 * m_numTL.Value) + m_numTL.Value;
                if (System.Math.Abs(m_numTD.Value - tipDiameter) > MathHelper.M_MATH_EPSLON && m_numTL.Value > tipDiameter / 2.0)
                {
                    // Writes the model first and then the box. The box's handler sets the same
                    // diameter again and resyncs the tip length if the model changed it.
                    m_numTD.Value = (_localTool.TipDiameter = tipDiameter);
                }
            }
            else
            {
                _localTool.Tiplength = m_numTL.Value;
            }
            _preview();
        }

        private void m_numTD_ValueChanged(object sender, EventArgs e)
        {
            _localTool.TipDiameter = m_numTD.Value;
            if (_localTool is BallCutter && System.Math.Abs(m_numTL.Value - _localTool.Tiplength) > MathHelper.M_MATH_EPSLON)
            {
                m_numTL.Value = _localTool.Tiplength;
            }
            _preview();
        }

        private void m_numCH_ValueChanged(object sender, EventArgs e)
        {
            _localTool.ContactHValue = m_numCH.Value;
            _preview();
        }

        /// <summary>
        /// Face has no handler of its own. Both buttons share panel2, so choosing face unchecks
        /// side and this handler runs either way.
        /// </summary>
        private void m_rbSide_CheckedChanged(object sender, EventArgs e)
        {
            _localTool.SideMachining = UISideMachining;
            _preview();
            _updateSensitivity();
        }

        /// <summary>
        /// Replaces _localTool with a new instance of the chosen class and carries over the shared
        /// parameters with CopyParam. Nothing happens during Init or when the class already
        /// matches.
        /// </summary>
        private void m_comType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Initializing)
            {
                return;
            }
            if (m_comType.SelectedIndex == 0)
            {
                if (!(_localTool is TCutter))
                {
                    // Each branch detaches and cleans the old copy, builds the new one under
                    // ToolRoot, sets the saved parent back and removes it from the child list,
                    // just as the constructor does. Init then reloads the controls.
                    CAMGroup parent = _localTool.Parent;
                    _localTool.Parent = null;
                    _localTool.CleanPart();
                    CAMTool localTool = _localTool;
                    _localTool = new TCutter(CAMSetup.Instance.ToolRoot);
                    _localTool.CopyParam(localTool);
                    _localTool.Parent = parent;
                    parent.Children.Remove(_localTool);
                    Init();
                }
            }
            else if (m_comType.SelectedIndex == 1)
            {
                if (!(_localTool is ChamferCutter))
                {
                    CAMGroup parent2 = _localTool.Parent;
                    _localTool.Parent = null;
                    _localTool.CleanPart();
                    CAMTool localTool2 = _localTool;
                    _localTool = new ChamferCutter(CAMSetup.Instance.ToolRoot);
                    _localTool.CopyParam(localTool2);
                    _localTool.Parent = parent2;
                    parent2.Children.Remove(_localTool);
                    Init();
                }
            }
            else if (m_comType.SelectedIndex == 2)
            {
                if (!(_localTool is FlameCutter))
                {
                    CAMGroup parent3 = _localTool.Parent;
                    _localTool.Parent = null;
                    _localTool.CleanPart();
                    CAMTool localTool3 = _localTool;
                    _localTool = new FlameCutter(CAMSetup.Instance.ToolRoot);
                    _localTool.CopyParam(localTool3);
                    // Flame cutters are forced to side machining, matching the disabled face
                    // button in _updateSensitivity.
                    _localTool.SideMachining = true;
                    _localTool.Parent = parent3;
                    parent3.Children.Remove(_localTool);
                    Init();
                }
            }
            else if (m_comType.SelectedIndex == 5)
            {
                if (!(_localTool is None))
                {
                    CAMGroup parent4 = _localTool.Parent;
                    _localTool.Parent = null;
                    _localTool.CleanPart();
                    CAMTool localTool4 = _localTool;
                    _localTool = new None(CAMSetup.Instance.ToolRoot);
                    _localTool.CopyParam(localTool4);
                    // None is forced to face machining, and its process settings group is hidden
                    // by _updateSensitivity.
                    _localTool.SideMachining = false;
                    _localTool.Parent = parent4;
                    parent4.Children.Remove(_localTool);
                    Init();
                }
            }
            else if (m_comType.SelectedIndex == 3)
            {
                if (!(_localTool is SwallowCutter))
                {
                    CAMGroup parent5 = _localTool.Parent;
                    _localTool.Parent = null;
                    _localTool.CleanPart();
                    CAMTool localTool5 = _localTool;
                    _localTool = new SwallowCutter(CAMSetup.Instance.ToolRoot);
                    _localTool.CopyParam(localTool5);
                    _localTool.Parent = parent5;
                    parent5.Children.Remove(_localTool);
                    Init();
                }
            }
            else if (m_comType.SelectedIndex == 4 && !(_localTool is BallCutter))
            {
                CAMGroup parent6 = _localTool.Parent;
                _localTool.Parent = null;
                _localTool.CleanPart();
                CAMTool localTool6 = _localTool;
                _localTool = new BallCutter(CAMSetup.Instance.ToolRoot);
                _localTool.CopyParam(localTool6);
                // Ball cutters are forced to side machining, matching the disabled face button in
                // _updateSensitivity.
                _localTool.SideMachining = true;
                _localTool.Parent = parent6;
                parent6.Children.Remove(_localTool);
                Init();
            }
        }

        /// <summary>
        /// Collapsing or expanding any group changes heights, so the stack is recomputed.
        /// </summary>
        private void m_grpType_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateSensitivity();
        }

        private void m_grpMount_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateSensitivity();
        }

        private void m_grpParam_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateSensitivity();
        }

        /// <summary>
        /// CW has no handler. Both buttons share panel1, so choosing CW unchecks CCW and this
        /// handler runs.
        /// </summary>
        private void m_rbCCW_CheckedChanged(object sender, EventArgs e)
        {
            _localTool.CCWDirection = UICCW;
            _updateSensitivity();
        }

        private void m_grpDirection_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateSensitivity();
        }

        /// <summary>
        /// Writes the whole library to storage before confirming, so the message appears only after
        /// Save returns.
        /// </summary>
        private void SaveToolLibAndShowMessage()
        {
            CAMSetup.Instance.ToolLib.Save();
            MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.TemplateExportSucceed);
        }

        /// <summary>
        /// Exports the copy only after the same validation as OK. A name clash asks the user to
        /// overwrite or rename. Any other dialog result saves nothing.
        /// </summary>
        private void _exportButton_Click(object sender, EventArgs e)
        {
            int errCode = _checkParameters();
            if (errCode > 0)
            {
                MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.Error + ": " + ErrorsManager.GetTextOfError(errCode));
                return;
            }
            ToolTemplate toolTemplate = ToolTemplate.Create(_localTool);
            ToolTemplateLibrary toolLib = CAMSetup.Instance.ToolLib;
            if (toolLib.FindTemplate(toolTemplate.Name) != null)
            {
                FmMessageBox fmMessageBox = new FmMessageBox(DRAVEVIO.Robotics.Process.App.Resources.TheTemplateWithSameNameAlreadyExists, MainClass.App.DisplayName);
                fmMessageBox.YesButton.Text = DRAVEVIO.Robotics.Process.App.Resources.Overwrite;
                fmMessageBox.NoButton.Text = DRAVEVIO.Robotics.Process.App.Resources.UseValidName;
                fmMessageBox.ResizeButtons();
                DialogResult dialogResult = fmMessageBox.ShowDialog();
                if (dialogResult == DialogResult.Yes)
                {
                    toolLib.ToolTemplateCol[toolTemplate.Name] = toolTemplate;
                    SaveToolLibAndShowMessage();
                }
                else if (dialogResult == DialogResult.No)
                {
                    // The new name comes from GetValidName with "_" and 1. It is also put into the
                    // name box, which renames _localTool through m_name_TextChanged.
                    string validName = toolLib.GetValidName(toolTemplate.Name, "_", 1);
                    toolTemplate.Name = validName;
                    m_name.Text = validName;
                    toolLib.ToolTemplateCol.Add(toolTemplate);
                    SaveToolLibAndShowMessage();
                }
            }
            else
            {
                toolLib.ToolTemplateCol.Add(toolTemplate);
                SaveToolLibAndShowMessage();
            }
        }

        /// <summary>
        /// Available only in create mode. Setting the type first makes Init rebuild _localTool as
        /// the template's class before any values arrive.
        /// </summary>
        private void _retrieveButton_Click(object sender, EventArgs e)
        {
            FmToolTemplateLibrary fmToolTemplateLibrary = new FmToolTemplateLibrary();
            fmToolTemplateLibrary.EnterRetrieveMode();
            if (fmToolTemplateLibrary.ShowDialog() == DialogResult.OK)
            {
                ToolTemplate selectedTemplate = fmToolTemplateLibrary.SelectedTemplate;
                m_comType.SelectedIndex = (int)selectedTemplate.Type;
                UISideMachining = selectedTemplate.SideMachining;
                // A template with no tool-data name falls back to "tool0".
                if (string.IsNullOrEmpty(selectedTemplate.RsToolDataName))
                {
                    m_comToolData.SelectedItem = "tool0";
                }
                else
                {
                    m_comToolData.SelectedItem = selectedTemplate.RsToolDataName;
                }
                UICCW = selectedTemplate.CCW;
                m_name.Text = selectedTemplate.Name;
                // The boxes are set in order and each handler runs, so later values win. For a
                // ball cutter, TL first derives TD, then the template's TD overwrites it.
                m_numHL.Value = selectedTemplate.HL;
                m_numHD.Value = selectedTemplate.HD;
                m_numTL.Value = selectedTemplate.TL;
                m_numTD.Value = selectedTemplate.TD;
                m_numCH.Value = selectedTemplate.CH;
            }
        }

        /// <summary>
        /// Points the copy at the selected task and reloads its tool data. The current tool data is
        /// kept if the new task has it, and "tool0" is used otherwise. Either selection runs
        /// m_comToolData_SelectedIndexChanged.
        /// </summary>
        private void m_comTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            string taskName = m_comTask.SelectedItem.ToString();
            _localTool.Task = StationEntity.GetTask(taskName);
            ResetRsToolDataCombo();
            List<RsToolData> allToolData = StationEntity.GetAllToolData(_localTool.Task);
            if (allToolData.Contains(_localTool.ToolData))
            {
                m_comToolData.SelectedItem = _localTool.ToolData.Name;
            }
            else
            {
                m_comToolData.SelectedItem = "tool0";
            }
        }

        /// <summary>
        /// Despite its name, taskName holds the selected tool-data name here. "tool0" cannot be
        /// edited, so its Edit button is disabled, and the chosen tool data is also selected in the
        /// station.
        /// </summary>
        private void m_comToolData_SelectedIndexChanged(object sender, EventArgs e)
        {
            string taskName = m_comToolData.SelectedItem.ToString();
            _localTool.ToolData = StationEntity.GetToolData(_localTool.Task, taskName);
            _preview();
            if (taskName == "tool0")
            {
                m_btnEditToolData.Enabled = false;
            }
            else
            {
                m_btnEditToolData.Enabled = true;
            }
            SelectRsToolData(_localTool.ToolData);
        }

        /// <summary>
        /// Does nothing if the tool data is already selected. Otherwise every other RsToolData is
        /// removed from the selection, while other objects stay selected.
        /// </summary>
        private void SelectRsToolData(RsToolData toolData)
        {
            if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Contains(toolData))
            {
                return;
            }
            // Matches are collected into a list first, so the selection isn't changed while it is
            // being enumerated.
            List<ProjectObject> list = new List<ProjectObject>();
            foreach (ProjectObject selectedObject in DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects)
            {
                if (selectedObject is RsToolData)
                {
                    list.Add(selectedObject);
                }
            }
            foreach (ProjectObject item in list)
            {
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Remove(item);
            }
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(toolData);
        }

        /// <summary>
        /// Runs the station's create-tool-data command. The new object reaches this window as a
        /// Created event in Project_ProjectObjectChanged.
        /// </summary>
        private void m_btnNewToolData_Click(object sender, EventArgs e)
        {
            CommandBarButton commandBarButton = CommandBarButton.FromID("ToolCreateToolData");
            commandBarButton.Execute();
        }

        private void m_btnEditToolData_Click(object sender, EventArgs e)
        {
            // Clearing the whole selection first means only the chosen tool data is selected when
            // the edit command runs.
            string taskName = m_comToolData.SelectedItem.ToString();
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
            SelectRsToolData(StationEntity.GetToolData(_localTool.Task, taskName));
            CommandBarButton commandBarButton = CommandBarButton.FromID("ToolEditToolData");
            commandBarButton.Execute();
        }

        private void m_grpTemplate_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateSensitivity();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Y positions and heights set here are only starting values, since
        /// _updateSensitivity restacks the groups each time it runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_panOK = new System.Windows.Forms.Panel();
            this.m_txtWarning = new System.Windows.Forms.Label();
            this.m_grpParam = new System.Windows.Forms.GroupBox();
            this.m_panParam = new System.Windows.Forms.Panel();
            this.m_numTL = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_numTD = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_lblHolderLength = new System.Windows.Forms.Label();
            this.m_lblContactHeight = new System.Windows.Forms.Label();
            this.m_lblHolderDiameter = new System.Windows.Forms.Label();
            this.m_numHD = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_numCH = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_lblTipLength = new System.Windows.Forms.Label();
            this.m_numHL = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_lblTipDiameter = new System.Windows.Forms.Label();
            this.m_comType = new System.Windows.Forms.ComboBox();
            this.m_lblType = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_grpTemplate = new DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox();
            this.m_lblExportImportTool = new System.Windows.Forms.Label();
            this._exportButton = new System.Windows.Forms.Button();
            this._retrieveButton = new System.Windows.Forms.Button();
            this.m_grpProcessSetting = new DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox();
            this.m_lblMachiningMethod = new System.Windows.Forms.Label();
            this.m_lblRotationDirection = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_rbFace = new System.Windows.Forms.RadioButton();
            this.m_rbSide = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_rbCCW = new System.Windows.Forms.RadioButton();
            this.m_rbCW = new System.Windows.Forms.RadioButton();
            this.m_grpMount = new DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox();
            this.m_comTask = new System.Windows.Forms.ComboBox();
            this.m_lblTask = new System.Windows.Forms.Label();
            this.m_btnEditToolData = new System.Windows.Forms.Button();
            this.m_btnNewToolData = new System.Windows.Forms.Button();
            this.m_comToolData = new System.Windows.Forms.ComboBox();
            this.m_grpBasic = new DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox();
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_name = new System.Windows.Forms.TextBox();
            this.m_panOK.SuspendLayout();
            this.m_grpParam.SuspendLayout();
            this.m_panParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.m_grpTemplate.SuspendLayout();
            this.m_grpProcessSetting.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.m_grpMount.SuspendLayout();
            this.m_grpBasic.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(6, 3);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(91, 3);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 3;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_panOK
            // 
            this.m_panOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panOK.Controls.Add(this.m_btnCancel);
            this.m_panOK.Controls.Add(this.m_btnOK);
            this.m_panOK.Location = new System.Drawing.Point(112, 610);
            this.m_panOK.Name = "m_panOK";
            this.m_panOK.Size = new System.Drawing.Size(165, 30);
            this.m_panOK.TabIndex = 17;
            // 
            // m_txtWarning
            // 
            this.m_txtWarning.AutoSize = true;
            this.m_txtWarning.ForeColor = System.Drawing.Color.Red;
            this.m_txtWarning.Location = new System.Drawing.Point(6, 645);
            this.m_txtWarning.MaximumSize = new System.Drawing.Size(262, 0);
            this.m_txtWarning.Name = "m_txtWarning";
            this.m_txtWarning.Size = new System.Drawing.Size(53, 13);
            this.m_txtWarning.TabIndex = 24;
            this.m_txtWarning.Text = "Warning: ";
            // 
            // m_grpParam
            // 
            this.m_grpParam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpParam.Controls.Add(this.m_panParam);
            this.m_grpParam.Controls.Add(this.m_comType);
            this.m_grpParam.Controls.Add(this.m_lblType);
            this.m_grpParam.Controls.Add(this.pictureBox1);
            this.m_grpParam.Location = new System.Drawing.Point(0, 308);
            this.m_grpParam.Name = "m_grpParam";
            this.m_grpParam.Size = new System.Drawing.Size(286, 296);
            this.m_grpParam.TabIndex = 12;
            this.m_grpParam.TabStop = false;
            this.m_grpParam.Text = "Shape Definition";
            // 
            // m_panParam
            // 
            this.m_panParam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panParam.Controls.Add(this.m_numTL);
            this.m_panParam.Controls.Add(this.m_numTD);
            this.m_panParam.Controls.Add(this.m_lblHolderLength);
            this.m_panParam.Controls.Add(this.m_lblContactHeight);
            this.m_panParam.Controls.Add(this.m_lblHolderDiameter);
            this.m_panParam.Controls.Add(this.m_numHD);
            this.m_panParam.Controls.Add(this.m_numCH);
            this.m_panParam.Controls.Add(this.m_lblTipLength);
            this.m_panParam.Controls.Add(this.m_numHL);
            this.m_panParam.Controls.Add(this.m_lblTipDiameter);
            this.m_panParam.Location = new System.Drawing.Point(3, 151);
            this.m_panParam.Name = "m_panParam";
            this.m_panParam.Size = new System.Drawing.Size(277, 137);
            this.m_panParam.TabIndex = 26;
            // 
            // m_numTL
            // 
            this.m_numTL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_numTL.ErrorProviderControl = null;
            this.m_numTL.ExpressionErrorString = "Bad Expression";
            this.m_numTL.LabelText = null;
            this.m_numTL.Location = new System.Drawing.Point(182, 30);
            this.m_numTL.MaxValue = 1000000000D;
            this.m_numTL.MaxValueErrorString = "Value exceeds maximum";
            this.m_numTL.MinValue = 0D;
            this.m_numTL.MinValueErrorString = "Value is below minimum";
            this.m_numTL.Name = "m_numTL";
            this.m_numTL.NumDecimals = 3;
            this.m_numTL.Quantity = RobotStudio.BuiltinQuantity.Length;
            this.m_numTL.ReadOnly = false;
            this.m_numTL.ShowLabel = false;
            this.m_numTL.Size = new System.Drawing.Size(89, 20);
            this.m_numTL.StepSize = 1D;
            this.m_numTL.TabIndex = 6;
            this.m_numTL.UserEdited = false;
            this.m_numTL.Value = 0D;
            this.m_numTL.ValueChanged += new System.EventHandler(this.m_numTL_ValueChanged);
            // 
            // m_numTD
            // 
            this.m_numTD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_numTD.ErrorProviderControl = null;
            this.m_numTD.ExpressionErrorString = "Bad Expression";
            this.m_numTD.LabelText = null;
            this.m_numTD.Location = new System.Drawing.Point(182, 2);
            this.m_numTD.MaxValue = 1000000000D;
            this.m_numTD.MaxValueErrorString = "Value exceeds maximum";
            this.m_numTD.MinValue = 0D;
            this.m_numTD.MinValueErrorString = "Value is below minimum";
            this.m_numTD.Name = "m_numTD";
            this.m_numTD.NumDecimals = 3;
            this.m_numTD.Quantity = RobotStudio.BuiltinQuantity.Length;
            this.m_numTD.ReadOnly = false;
            this.m_numTD.ShowLabel = false;
            this.m_numTD.Size = new System.Drawing.Size(89, 20);
            this.m_numTD.StepSize = 1D;
            this.m_numTD.TabIndex = 7;
            this.m_numTD.UserEdited = false;
            this.m_numTD.Value = 0D;
            this.m_numTD.ValueChanged += new System.EventHandler(this.m_numTD_ValueChanged);
            // 
            // m_lblHolderLength
            // 
            this.m_lblHolderLength.AutoSize = true;
            this.m_lblHolderLength.Location = new System.Drawing.Point(6, 116);
            this.m_lblHolderLength.Name = "m_lblHolderLength";
            this.m_lblHolderLength.Size = new System.Drawing.Size(99, 13);
            this.m_lblHolderLength.TabIndex = 12;
            this.m_lblHolderLength.Text = "Holder Length (mm)";
            // 
            // m_lblContactHeight
            // 
            this.m_lblContactHeight.AutoSize = true;
            this.m_lblContactHeight.Location = new System.Drawing.Point(6, 62);
            this.m_lblContactHeight.Name = "m_lblContactHeight";
            this.m_lblContactHeight.Size = new System.Drawing.Size(103, 13);
            this.m_lblContactHeight.TabIndex = 17;
            this.m_lblContactHeight.Text = "Contact Height (mm)";
            // 
            // m_lblHolderDiameter
            // 
            this.m_lblHolderDiameter.AutoSize = true;
            this.m_lblHolderDiameter.Location = new System.Drawing.Point(6, 88);
            this.m_lblHolderDiameter.Name = "m_lblHolderDiameter";
            this.m_lblHolderDiameter.Size = new System.Drawing.Size(108, 13);
            this.m_lblHolderDiameter.TabIndex = 13;
            this.m_lblHolderDiameter.Text = "Holder Diameter (mm)";
            // 
            // m_numHD
            // 
            this.m_numHD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_numHD.ErrorProviderControl = null;
            this.m_numHD.ExpressionErrorString = "Bad Expression";
            this.m_numHD.LabelText = null;
            this.m_numHD.Location = new System.Drawing.Point(182, 84);
            this.m_numHD.MaxValue = 1000000000D;
            this.m_numHD.MaxValueErrorString = "Value exceeds maximum";
            this.m_numHD.MinValue = 0D;
            this.m_numHD.MinValueErrorString = "Value is below minimum";
            this.m_numHD.Name = "m_numHD";
            this.m_numHD.NumDecimals = 3;
            this.m_numHD.Quantity = RobotStudio.BuiltinQuantity.Length;
            this.m_numHD.ReadOnly = false;
            this.m_numHD.ShowLabel = false;
            this.m_numHD.Size = new System.Drawing.Size(89, 20);
            this.m_numHD.StepSize = 1D;
            this.m_numHD.TabIndex = 5;
            this.m_numHD.UserEdited = false;
            this.m_numHD.Value = 0D;
            this.m_numHD.ValueChanged += new System.EventHandler(this.m_numHD_ValueChanged);
            // 
            // m_numCH
            // 
            this.m_numCH.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_numCH.ErrorProviderControl = null;
            this.m_numCH.ExpressionErrorString = "Bad Expression";
            this.m_numCH.LabelText = null;
            this.m_numCH.Location = new System.Drawing.Point(182, 58);
            this.m_numCH.MaxValue = 1000000000D;
            this.m_numCH.MaxValueErrorString = "Value exceeds maximum";
            this.m_numCH.MinValue = 0D;
            this.m_numCH.MinValueErrorString = "Value is below minimum";
            this.m_numCH.Name = "m_numCH";
            this.m_numCH.NumDecimals = 3;
            this.m_numCH.Quantity = RobotStudio.BuiltinQuantity.Length;
            this.m_numCH.ReadOnly = false;
            this.m_numCH.ShowLabel = false;
            this.m_numCH.Size = new System.Drawing.Size(89, 20);
            this.m_numCH.StepSize = 1D;
            this.m_numCH.TabIndex = 16;
            this.m_numCH.UserEdited = false;
            this.m_numCH.Value = 0D;
            this.m_numCH.ValueChanged += new System.EventHandler(this.m_numCH_ValueChanged);
            // 
            // m_lblTipLength
            // 
            this.m_lblTipLength.AutoSize = true;
            this.m_lblTipLength.Location = new System.Drawing.Point(6, 34);
            this.m_lblTipLength.Name = "m_lblTipLength";
            this.m_lblTipLength.Size = new System.Drawing.Size(83, 13);
            this.m_lblTipLength.TabIndex = 14;
            this.m_lblTipLength.Text = "Tip Length (mm)";
            // 
            // m_numHL
            // 
            this.m_numHL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_numHL.ErrorProviderControl = null;
            this.m_numHL.ExpressionErrorString = "Bad Expression";
            this.m_numHL.LabelText = "Holder Length (HL)";
            this.m_numHL.Location = new System.Drawing.Point(182, 112);
            this.m_numHL.MaxValue = 1000000000D;
            this.m_numHL.MaxValueErrorString = "Value exceeds maximum";
            this.m_numHL.MinValue = 0D;
            this.m_numHL.MinValueErrorString = "Value is below minimum";
            this.m_numHL.Name = "m_numHL";
            this.m_numHL.NumDecimals = 3;
            this.m_numHL.Quantity = RobotStudio.BuiltinQuantity.Length;
            this.m_numHL.ReadOnly = false;
            this.m_numHL.ShowLabel = false;
            this.m_numHL.Size = new System.Drawing.Size(89, 20);
            this.m_numHL.StepSize = 1D;
            this.m_numHL.TabIndex = 4;
            this.m_numHL.UserEdited = false;
            this.m_numHL.Value = 0D;
            this.m_numHL.ValueChanged += new System.EventHandler(this.m_numHL_ValueChanged);
            // 
            // m_lblTipDiameter
            // 
            this.m_lblTipDiameter.AutoSize = true;
            this.m_lblTipDiameter.Location = new System.Drawing.Point(6, 6);
            this.m_lblTipDiameter.Name = "m_lblTipDiameter";
            this.m_lblTipDiameter.Size = new System.Drawing.Size(92, 13);
            this.m_lblTipDiameter.TabIndex = 15;
            this.m_lblTipDiameter.Text = "Tip Diameter (mm)";
            // 
            // m_comType
            // 
            this.m_comType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comType.FormattingEnabled = true;
            this.m_comType.Location = new System.Drawing.Point(144, 17);
            this.m_comType.Name = "m_comType";
            this.m_comType.Size = new System.Drawing.Size(134, 21);
            this.m_comType.TabIndex = 8;
            this.m_comType.SelectedIndexChanged += new System.EventHandler(this.m_comType_SelectedIndexChanged);
            // 
            // m_lblType
            // 
            this.m_lblType.AutoSize = true;
            this.m_lblType.Location = new System.Drawing.Point(9, 20);
            this.m_lblType.Name = "m_lblType";
            this.m_lblType.Size = new System.Drawing.Size(31, 13);
            this.m_lblType.TabIndex = 11;
            this.m_lblType.Text = "Type";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(31, 45);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(220, 101);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // m_grpTemplate
            // 
            this.m_grpTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpTemplate.Collapsed = false;
            this.m_grpTemplate.CollapseHeight = 22;
            this.m_grpTemplate.Controls.Add(this.m_lblExportImportTool);
            this.m_grpTemplate.Controls.Add(this._exportButton);
            this.m_grpTemplate.Controls.Add(this._retrieveButton);
            this.m_grpTemplate.Location = new System.Drawing.Point(0, 3);
            this.m_grpTemplate.Name = "m_grpTemplate";
            this.m_grpTemplate.Size = new System.Drawing.Size(286, 54);
            this.m_grpTemplate.TabIndex = 25;
            this.m_grpTemplate.TabStop = false;
            this.m_grpTemplate.Text = "Tool Library";
            this.m_grpTemplate.CollapseChanged += new DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox.OnCollapseChanged(this.m_grpTemplate_CollapseChanged);
            // 
            // m_lblExportImportTool
            // 
            this.m_lblExportImportTool.AutoSize = true;
            this.m_lblExportImportTool.Location = new System.Drawing.Point(9, 27);
            this.m_lblExportImportTool.Name = "m_lblExportImportTool";
            this.m_lblExportImportTool.Size = new System.Drawing.Size(95, 13);
            this.m_lblExportImportTool.TabIndex = 26;
            this.m_lblExportImportTool.Text = "Export/Import Tool";
            // 
            // _exportButton
            // 
            this._exportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._exportButton.Image = Resources.exportrapid_32;
            this._exportButton.Location = new System.Drawing.Point(204, 17);
            this._exportButton.Name = "_exportButton";
            this._exportButton.Size = new System.Drawing.Size(32, 32);
            this._exportButton.TabIndex = 19;
            this._exportButton.UseVisualStyleBackColor = true;
            this._exportButton.Click += new System.EventHandler(this._exportButton_Click);
            // 
            // _retrieveButton
            // 
            this._retrieveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._retrieveButton.Image = Resources.download_32;
            this._retrieveButton.Location = new System.Drawing.Point(242, 17);
            this._retrieveButton.Name = "_retrieveButton";
            this._retrieveButton.Size = new System.Drawing.Size(32, 32);
            this._retrieveButton.TabIndex = 20;
            this._retrieveButton.UseVisualStyleBackColor = true;
            this._retrieveButton.Click += new System.EventHandler(this._retrieveButton_Click);
            // 
            // m_grpProcessSetting
            // 
            this.m_grpProcessSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpProcessSetting.Collapsed = false;
            this.m_grpProcessSetting.CollapseHeight = 22;
            this.m_grpProcessSetting.Controls.Add(this.m_lblMachiningMethod);
            this.m_grpProcessSetting.Controls.Add(this.m_lblRotationDirection);
            this.m_grpProcessSetting.Controls.Add(this.panel2);
            this.m_grpProcessSetting.Controls.Add(this.panel1);
            this.m_grpProcessSetting.Location = new System.Drawing.Point(0, 190);
            this.m_grpProcessSetting.Name = "m_grpProcessSetting";
            this.m_grpProcessSetting.Size = new System.Drawing.Size(286, 117);
            this.m_grpProcessSetting.TabIndex = 19;
            this.m_grpProcessSetting.TabStop = false;
            this.m_grpProcessSetting.Text = "Process Setting";
            this.m_grpProcessSetting.CollapseChanged += new DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox.OnCollapseChanged(this.m_grpDirection_CollapseChanged);
            // 
            // m_lblMachiningMethod
            // 
            this.m_lblMachiningMethod.AutoSize = true;
            this.m_lblMachiningMethod.Location = new System.Drawing.Point(9, 68);
            this.m_lblMachiningMethod.Name = "m_lblMachiningMethod";
            this.m_lblMachiningMethod.Size = new System.Drawing.Size(98, 13);
            this.m_lblMachiningMethod.TabIndex = 22;
            this.m_lblMachiningMethod.Text = "Machining Method:";
            // 
            // m_lblRotationDirection
            // 
            this.m_lblRotationDirection.AutoSize = true;
            this.m_lblRotationDirection.Location = new System.Drawing.Point(9, 22);
            this.m_lblRotationDirection.Name = "m_lblRotationDirection";
            this.m_lblRotationDirection.Size = new System.Drawing.Size(95, 13);
            this.m_lblRotationDirection.TabIndex = 21;
            this.m_lblRotationDirection.Text = "Rotation Direction:";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.m_rbFace);
            this.panel2.Controls.Add(this.m_rbSide);
            this.panel2.Location = new System.Drawing.Point(12, 85);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(255, 25);
            this.panel2.TabIndex = 20;
            // 
            // m_rbFace
            // 
            this.m_rbFace.AutoSize = true;
            this.m_rbFace.Location = new System.Drawing.Point(145, 3);
            this.m_rbFace.Name = "m_rbFace";
            this.m_rbFace.Size = new System.Drawing.Size(101, 17);
            this.m_rbFace.TabIndex = 14;
            this.m_rbFace.TabStop = true;
            this.m_rbFace.Text = "Face Machining";
            this.m_rbFace.UseVisualStyleBackColor = true;
            // 
            // m_rbSide
            // 
            this.m_rbSide.AutoSize = true;
            this.m_rbSide.Location = new System.Drawing.Point(9, 3);
            this.m_rbSide.Name = "m_rbSide";
            this.m_rbSide.Size = new System.Drawing.Size(98, 17);
            this.m_rbSide.TabIndex = 13;
            this.m_rbSide.TabStop = true;
            this.m_rbSide.Text = "Side Machining";
            this.m_rbSide.UseVisualStyleBackColor = true;
            this.m_rbSide.CheckedChanged += new System.EventHandler(this.m_rbSide_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.m_rbCCW);
            this.panel1.Controls.Add(this.m_rbCW);
            this.panel1.Location = new System.Drawing.Point(12, 38);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(255, 22);
            this.panel1.TabIndex = 19;
            // 
            // m_rbCCW
            // 
            this.m_rbCCW.AutoSize = true;
            this.m_rbCCW.Location = new System.Drawing.Point(9, 3);
            this.m_rbCCW.Name = "m_rbCCW";
            this.m_rbCCW.Size = new System.Drawing.Size(50, 17);
            this.m_rbCCW.TabIndex = 13;
            this.m_rbCCW.TabStop = true;
            this.m_rbCCW.Text = "CCW";
            this.m_rbCCW.UseVisualStyleBackColor = true;
            this.m_rbCCW.CheckedChanged += new System.EventHandler(this.m_rbCCW_CheckedChanged);
            // 
            // m_rbCW
            // 
            this.m_rbCW.AutoSize = true;
            this.m_rbCW.Location = new System.Drawing.Point(145, 3);
            this.m_rbCW.Name = "m_rbCW";
            this.m_rbCW.Size = new System.Drawing.Size(43, 17);
            this.m_rbCW.TabIndex = 18;
            this.m_rbCW.TabStop = true;
            this.m_rbCW.Text = "CW";
            this.m_rbCW.UseVisualStyleBackColor = true;
            // 
            // m_grpMount
            // 
            this.m_grpMount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpMount.Collapsed = false;
            this.m_grpMount.CollapseHeight = 22;
            this.m_grpMount.Controls.Add(this.m_comTask);
            this.m_grpMount.Controls.Add(this.m_lblTask);
            this.m_grpMount.Controls.Add(this.m_btnEditToolData);
            this.m_grpMount.Controls.Add(this.m_btnNewToolData);
            this.m_grpMount.Controls.Add(this.m_comToolData);
            this.m_grpMount.Location = new System.Drawing.Point(0, 112);
            this.m_grpMount.Name = "m_grpMount";
            this.m_grpMount.Size = new System.Drawing.Size(286, 72);
            this.m_grpMount.TabIndex = 16;
            this.m_grpMount.TabStop = false;
            this.m_grpMount.Text = "Tooldata";
            this.m_grpMount.CollapseChanged += new DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox.OnCollapseChanged(this.m_grpMount_CollapseChanged);
            // 
            // m_comTask
            // 
            this.m_comTask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comTask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comTask.FormattingEnabled = true;
            this.m_comTask.Location = new System.Drawing.Point(144, 15);
            this.m_comTask.Name = "m_comTask";
            this.m_comTask.Size = new System.Drawing.Size(133, 21);
            this.m_comTask.TabIndex = 6;
            this.m_comTask.SelectedIndexChanged += new System.EventHandler(this.m_comTask_SelectedIndexChanged);
            // 
            // m_lblTask
            // 
            this.m_lblTask.AutoSize = true;
            this.m_lblTask.Location = new System.Drawing.Point(10, 23);
            this.m_lblTask.Name = "m_lblTask";
            this.m_lblTask.Size = new System.Drawing.Size(31, 13);
            this.m_lblTask.TabIndex = 5;
            this.m_lblTask.Text = "Task";
            // 
            // m_btnEditToolData
            // 
            this.m_btnEditToolData.Location = new System.Drawing.Point(67, 41);
            this.m_btnEditToolData.Name = "m_btnEditToolData";
            this.m_btnEditToolData.Size = new System.Drawing.Size(54, 23);
            this.m_btnEditToolData.TabIndex = 4;
            this.m_btnEditToolData.Text = "Edit";
            this.m_btnEditToolData.UseVisualStyleBackColor = true;
            this.m_btnEditToolData.Click += new System.EventHandler(this.m_btnEditToolData_Click);
            // 
            // m_btnNewToolData
            // 
            this.m_btnNewToolData.Location = new System.Drawing.Point(12, 41);
            this.m_btnNewToolData.Name = "m_btnNewToolData";
            this.m_btnNewToolData.Size = new System.Drawing.Size(54, 23);
            this.m_btnNewToolData.TabIndex = 3;
            this.m_btnNewToolData.Text = "New";
            this.m_btnNewToolData.UseVisualStyleBackColor = true;
            this.m_btnNewToolData.Click += new System.EventHandler(this.m_btnNewToolData_Click);
            // 
            // m_comToolData
            // 
            this.m_comToolData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comToolData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comToolData.FormattingEnabled = true;
            this.m_comToolData.Location = new System.Drawing.Point(143, 42);
            this.m_comToolData.Name = "m_comToolData";
            this.m_comToolData.Size = new System.Drawing.Size(134, 21);
            this.m_comToolData.TabIndex = 0;
            this.m_comToolData.SelectedIndexChanged += new System.EventHandler(this.m_comToolData_SelectedIndexChanged);
            // 
            // m_grpBasic
            // 
            this.m_grpBasic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpBasic.Collapsed = false;
            this.m_grpBasic.CollapseHeight = 22;
            this.m_grpBasic.Controls.Add(this.m_lblName);
            this.m_grpBasic.Controls.Add(this.m_name);
            this.m_grpBasic.Location = new System.Drawing.Point(0, 58);
            this.m_grpBasic.Name = "m_grpBasic";
            this.m_grpBasic.Size = new System.Drawing.Size(286, 53);
            this.m_grpBasic.TabIndex = 16;
            this.m_grpBasic.TabStop = false;
            this.m_grpBasic.Text = "Basic";
            this.m_grpBasic.CollapseChanged += new DRAVEVIO.Robotics.Process.UIControls.CollapsibleGroupBox.OnCollapseChanged(this.m_grpType_CollapseChanged);
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Location = new System.Drawing.Point(9, 29);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(35, 13);
            this.m_lblName.TabIndex = 1;
            this.m_lblName.Text = "Name";
            // 
            // m_name
            // 
            this.m_name.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_name.Location = new System.Drawing.Point(143, 24);
            this.m_name.Name = "m_name";
            this.m_name.Size = new System.Drawing.Size(134, 20);
            this.m_name.TabIndex = 0;
            this.m_name.TextChanged += new System.EventHandler(this.m_name_TextChanged);
            // 
            // UITool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_grpTemplate);
            this.Controls.Add(this.m_txtWarning);
            this.Controls.Add(this.m_grpProcessSetting);
            this.Controls.Add(this.m_panOK);
            this.Controls.Add(this.m_grpMount);
            this.Controls.Add(this.m_grpParam);
            this.Controls.Add(this.m_grpBasic);
            this.Name = "UITool";
            this.Size = new System.Drawing.Size(286, 665);
            this.m_panOK.ResumeLayout(false);
            this.m_grpParam.ResumeLayout(false);
            this.m_grpParam.PerformLayout();
            this.m_panParam.ResumeLayout(false);
            this.m_panParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.m_grpTemplate.ResumeLayout(false);
            this.m_grpTemplate.PerformLayout();
            this.m_grpProcessSetting.ResumeLayout(false);
            this.m_grpProcessSetting.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.m_grpMount.ResumeLayout(false);
            this.m_grpMount.PerformLayout();
            this.m_grpBasic.ResumeLayout(false);
            this.m_grpBasic.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
