/*
 * Edits one CAM operation inside a tool window. In edit mode it works on a clone of the selected
 * operation node's tag. Otherwise it builds a new FixedContactPointOperation from the selected or
 * last-used geometry, tool and program groups. The working copy `_localOpr` is taken out of its
 * parents' Children lists, so it stays out of the model until OK adds it back (create) or
 * registers an EditOperationChange (edit); Cancel deletes it. Controls write straight into
 * `_localOpr`. Sub-setting windows hide this one with `_deleteDialog` false and reshow it through
 * `_restoreDialog`, and `_updateSensitivity` restacks the groups after every collapse or relevant
 * change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.IO;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.AutoTest;
using DRAVEVIO.Robotics.RobotStudio;
using System.Diagnostics;
using Aga.Controls.Tree;
using DRAVEVIO.Robotics.AppFx;
using DRAVEVIO.Robotics.Process.Machining;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public partial class UIOperation : UserControl, IToolWindowCtrl
    {
        #region Fields
        /// <summary>
        /// Working copy that every handler edits. Loading a template deletes it and replaces it
        /// with the template operation.
        /// </summary>
        private CAMOperation _localOpr;
        /// <summary>
        /// The node being edited, or null in create mode. This null test chooses the template UI,
        /// the counter update and how OK commits.
        /// </summary>
        NodeOperation _targetNode;
        /// <summary>
        /// Draws the generated path of `_localOpr`. It is cleared before each redraw and when the
        /// window closes for good.
        /// </summary>
        ToolPathPreview _preview = new ToolPathPreview();
        /// <summary>
        /// False while a sub-setting window replaces this one, so AfterHideToolWindow keeps the
        /// draft, the preview and the disabled ribbon. BeforeShowToolWindow sets it back to true.
        /// </summary>
        bool _deleteDialog = true;
        #endregion

        #region Constructor
        public UIOperation(NodeCAM node)
        {
            // Only the casts matching the node's runtime type are non-null. Each null group cast
            // falls back to CAMSetup's last-used group below.
            NodeOperation selectedNodeOpr = node as NodeOperation;
            
            NodeGeometryGroup selectedNodeGeomGrp = node as NodeGeometryGroup;
            NodeTool selectedNodeToolGrp = node as NodeTool;
            NodeProgramGroup selectedNodeProgramGrp = node as NodeProgramGroup;

            _targetNode = selectedNodeOpr;
            if (selectedNodeOpr != null)
            {
                // edit mode
                _localOpr = (selectedNodeOpr.GetTag() as CAMOperation).Clone() as CAMOperation;
            }
            else
            {
                // For example, when the node is a NodeTool, the tool comes from its Tag, while
                // geometry and program come from GetLastGeom and GetLastProgram.
                _localOpr = new FixedContactPointOperation(selectedNodeGeomGrp == null ? 
                    CAMSetup.Instance.GetLastGeom() : selectedNodeGeomGrp.Tag as CAMGroup, 
                    selectedNodeToolGrp == null ? CAMSetup.Instance.GetLastTool() : selectedNodeToolGrp.Tag as CAMGroup,
                    selectedNodeProgramGrp == null ? CAMSetup.Instance.GetLastProgram() : selectedNodeProgramGrp.Tag as CAMGroup);
            }
            // Removes the draft from all three parents' Children lists, so it is not part of the
            // model until OK adds it.
            _localOpr.GeomParent.Children.Remove(_localOpr);
            _localOpr.ToolParent.Children.Remove(_localOpr);
            _localOpr.ProgramParent.Children.Remove(_localOpr);
            
            // `_localOpr` must exist before this call, because the designer wires
            // m_name.TextChanged, which writes to it.
            InitializeComponent();
            
            // Localized resource strings replace the designer's English texts.
            m_grpTemplate.Text = AppResources.Template;
            m_lblSelectTemplate.Text = AppResources.SelectTemplate;
            m_lblExportImportTemplate.Text = AppResources.ExportImportTemplate;
            m_grpEvents.Text = AppResources.Events;

            m_grpParentSetting.Text = AppResources.Basic;
            m_lblName.Text = AppResources.Name;
            m_lblGeometry.Text = AppResources.Geometry;
            m_lblTool.Text = AppResources.Tool;
            m_lblProgram.Text = AppResources.Program;

            m_grpPathSetting.Text = AppResources.PathSetting;
            m_lblPattern.Text = AppResources.Pattern;
            m_lblToolAxis.Text = AppResources.ToolAxis;
            m_lblProcessMove.Text = AppResources.ProcessMoveSetting;
            m_lblNonProcessMove.Text = AppResources.NonProcessMoveSetting;
            m_lblReversePath.Text = AppResources.ReversePath;

            m_grpConfig.Text = AppResources.Target;
            m_lblTargetConfiguration.Text = AppResources.TargetConfiguration;

            m_btnPreview.Text = AppResources.Preview;
            m_btnOK.Text = AppResources.OK;
            m_btnCancel.Text = AppResources.Cancel;

            // These ResManager images replace the images the designer assigned.
            m_btnImport.Image = ResManager.GetImage("_21_Template_Import_button_28_28");
            m_btnExport.Image = ResManager.GetImage("_20_Template_Export_button_28_28");
            m_btnProcessMove.Image = ResManager.GetImage("_45_Process_Move_Setting_button_28_28");
            m_btnNonProcessMove.Image = ResManager.GetImage("_46_Non_process_Move_button_28_28");
            m_btnToolAxis.Image = ResManager.GetImage("_08_Context_menu_Edit_16_16");
            m_btnRevPath.Image= ResManager.GetImage("_11_Reverse_28_28");
            m_btnServiceMove.Image = ResManager.GetImage("_47_Service_move_button_28_28");

            // The Events and Target groups start collapsed. `_updateSensitivity` later stacks the
            // groups using their collapsed heights.
            m_grpEvents.Collapsed = true;
            m_grpConfig.Collapsed = true;

            // This temporary node wraps the draft so ONT can list the parents valid for it in each
            // view. It is never added to a tree.
            NodeOperation opNode = new NodeOperation(_localOpr, NodeSuffixType.ShowSolvability);
            
            // The lists hold CAMObject tags, so `_init` can select items by assigning the
            // operation's parent groups directly.
            m_comboGeom.DataSource = _getCAMObjectFromNodes(ONT.Instance.GetValidParentsInGeomView(opNode));
            m_comboTool.DataSource = _getCAMObjectFromNodes(ONT.Instance.GetValidParentsInToolView(opNode));
            m_comboProg.DataSource = _getCAMObjectFromNodes(ONT.Instance.GetValidParentsInProgramView(opNode));
            // The handlers cast SelectedIndex straight to ToolAxisType and PathPattern, so these
            // name lists must keep the enum order with values starting at zero.
            m_comToolAxis.DataSource = Enum.GetNames(typeof(ToolAxisType));
            m_comPattern.DataSource = Enum.GetNames(typeof(PathPattern));

            _initTemplateList();
            if (m_temList.Items.Count > 0)
                m_temList.SelectedIndex = 0;

            // Edit mode locks template selection and fills the controls from the clone. Create
            // mode applies the first template by calling the handler directly, because that
            // handler is not subscribed yet when SelectedIndex is set above.
            if (_targetNode != null)
            {
                m_temList.Enabled = false;
                m_btnImport.Enabled = false;
                m_grpTemplate.Collapsed = true;
                _init();
            }
            else
            {
                this.m_temList_SelectedIndexChanged(null, null);
            }

            // The tool-axis editor button is enabled only when the draft has at least two valid
            // tool parents. With a single tool group it stays disabled.
            NodeCAM[] toolnodes = ONT.Instance.GetValidParentsInToolView(opNode);
            if (toolnodes.Length > 1)
            {
                m_btnToolAxis.Enabled = true;
            }
            else
            {
                m_btnToolAxis.Enabled = false;
            }
            

            // Handlers are attached only after setup, so the DataSource bindings and `_init`'s
            // selections do not run them. For example, they do not reset the work angle through
            // the tool handler.
            m_comboGeom.SelectedIndexChanged += m_comboGeom_SelectedIndexChanged;
            m_comboTool.SelectedIndexChanged += m_comboTool_SelectedIndexChanged;
            m_comboProg.SelectedIndexChanged += m_comboProg_SelectedIndexChanged;
            m_comToolAxis.SelectedIndexChanged += m_comToolAxis_SelectedIndexChanged;
            m_comPattern.SelectedIndexChanged += m_comPattern_SelectedIndexChanged;
            m_temList.SelectedIndexChanged += new System.EventHandler(this.m_temList_SelectedIndexChanged);

            // The ribbon and tree stay disabled until AfterHideToolWindow runs with
            // `_deleteDialog` true.
            UIHelper.EnableRibbonAndTree(false);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Copies the draft's values into the controls. It runs in edit mode and after each
        /// template load. Setting m_name.Text writes the same name back through TextChanged.
        /// </summary>
        void _init()
        {
            m_name.Text = _localOpr.Name;
            m_comboGeom.SelectedItem = _localOpr.GeomParent;
            m_comboTool.SelectedItem = _localOpr.ToolParent;
            m_comboProg.SelectedItem = _localOpr.ProgramParent;
            // Pattern's enum value is used directly as the combo index.
            m_comPattern.SelectedIndex = (int)_localOpr.Pattern;
            // A null TemplatePath shows as "None".
            m_lbTemplateName.Text = AppResources.UsingTemplate + (_localOpr.TemplatePath == null ? "None" : _localOpr.TemplatePath);
            _initToolAxis();            
            _InitSafeTargetsList();
            _updateSensitivity();

            // The solvability text stays empty until a preview computes it.
            _percentLabel.Text = string.Empty;
        }

        /// <summary>
        /// Fills the draft's safe start and end path lists. OK clears both lists before committing.
        /// </summary>
        private void _InitSafeTargetsList()
        {                       
            _localOpr.ExtractSafeStartPath();
            _localOpr.ExtractSafeEndPath();
        }

        void _initToolAxis()
        {
            m_comToolAxis.SelectedIndex = (int)_localOpr.ToolAxis;
        }

        /// <summary>
        /// Restacks the groups from top to bottom: Template, Events, Basic, Path Setting, Target,
        /// the OK panel, then the percent label. Each starts 2 pixels below the previous one's
        /// bottom; for example, Template at y 0 with height 89 puts Events at 91.
        /// </summary>
        void _updateSensitivity()
        {
            // With the designer values, the panel lands at 40+21+1=62 and Path Setting becomes
            // 62+107+2=171 high.
            m_panMoveSetting.Location = new Point(m_panMoveSetting.Location.X, m_comToolAxis.Location.Y + m_comToolAxis.Size.Height + 1);
            m_grpPathSetting.Size = new Size(m_grpPathSetting.Size.Width, m_panMoveSetting.Location.Y + m_panMoveSetting.Size.Height + 2);

            m_grpEvents.Location = new Point(m_grpEvents.Location.X, m_grpTemplate.Location.Y + m_grpTemplate.Size.Height + 2);
            m_grpParentSetting.Location = new Point(m_grpParentSetting.Location.X, m_grpEvents.Location.Y + m_grpEvents.Size.Height + 2);
            m_grpPathSetting.Location = new Point(m_grpPathSetting.Location.X, m_grpParentSetting.Location.Y + m_grpParentSetting.Size.Height + 2);
            m_grpConfig.Location = new Point(m_grpConfig.Location.X, m_grpPathSetting.Location.Y + m_grpPathSetting.Size.Height + 2);

            m_panOKCancel.Location = new Point(m_panOKCancel.Location.X, m_grpConfig.Location.Y + m_grpConfig.Size.Height + 2);
            _percentLabel.Location = new Point(_percentLabel.Location.X, m_panOKCancel.Location.Y + m_panOKCancel.Size.Height + 2);
            // The tool axis cannot be changed for an FCOperation.
            m_comToolAxis.Enabled = !(_localOpr is FCOperation);

            // Pattern is enabled only when the geometry parent is a GeometryGroup with more than
            // one entity. One entity, or a parent of another type, disables it.
            GeometryGroup geomGroup = _localOpr.GeomParent as GeometryGroup;
            if (null != geomGroup && geomGroup.Entity.Count > 1)
            {
                m_comPattern.Enabled = true;
            }
            else
            {
                m_comPattern.Enabled = false;
            }

            // Create mode shows the template picker; edit mode shows only the name of the template
            // in use.
            if (null == _targetNode)
            {
                m_lbTemplateName.Visible = false;
                m_lblSelectTemplate.Visible = true;
                m_temList.Visible = true;                
            }
            else
            {
                m_lbTemplateName.Visible = true;
                m_lblSelectTemplate.Visible = false;
                m_temList.Visible = false;
            }

        }

        /// <summary>
        /// Returns the Tag of each node in input order, skipping nodes whose Tag is null. An empty
        /// input gives an empty array.
        /// </summary>
        CAMObject[] _getCAMObjectFromNodes(NodeCAM[] nodes)
        {
            List<CAMObject> objs = new List<CAMObject>();
            foreach (NodeCAM node in nodes)
            {
                if (node.Tag != null)
                {
                    objs.Add(node.Tag);
                }
            }
            return objs.ToArray();
        }

        string[] _getCAMObjectNameFromNodes(NodeCAM[] nodes)
        {
            List<string> objs = new List<string>();
            foreach (NodeCAM node in nodes)
            {
                if (node.Tag != null)
                {
                    objs.Add(node.Tag.Name);
                }
            }
            return objs.ToArray();
        }

        #endregion

        #region IToolWindowCtrl Members

        /// <summary>
        /// Tears down only on a real close, meaning OK, Cancel or an external hide, and not when a
        /// sub-setting window took over.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            if (_deleteDialog)
            {
                UIHelper.EnableRibbonAndTree(true);
                // Removes the tool window that hosts this control.
                UIEnvironment.Windows.Remove(ToolWindowManager.SearchToolWindow("BtnCreateOpr"));
                _preview.Clear();
            }
        }

        /// <summary>
        /// Marks the next hide as a real close unless a handler clears the flag again.
        /// </summary>
        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            _deleteDialog = true;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The order matters: validate, generate the path (an error ends here), count the new
        /// operation, regenerate the path and preview, clear the safe lists, then attach to the
        /// model and record undo.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // Returns 0, or the first error code, which ErrorsManager turns into message text.
            int iRet = _checkParameters();
            if( iRet != 0 )
            {
                MessageBox.Show(ErrorsManager.GetTextOfError(iRet));
                return;
            }
            // If generation fails, the window stays open so the user can fix the settings.
            iRet = _localOpr.GenerateOperation();
            if (iRet != 0)
            {
                MessageBox.Show(ErrorsManager.GetTextOfError(iRet));
                return;
            }
            if (null == _targetNode)
            {
                // update the counter only when create new operation
                _localOpr.AcceptAdd();
            }
            
            // Regenerates and redraws through the Preview handler. If that fails, the handler
            // shows its own message and OK still continues.
            m_btnPreview_Click(null, EventArgs.Empty);

            _localOpr.SafeEndPathList.Clear ();
            _localOpr.SafeStartPathList.Clear ();
            if (null == _targetNode)
            {
                // Reattaches the draft to its three parents, then adds a separate NodeOperation
                // under the matching node in the geometry, tool and program views.
                _localOpr.GeomParent.Children.Add(_localOpr);
                _localOpr.ToolParent.Children.Add(_localOpr);
                _localOpr.ProgramParent.Children.Add(_localOpr);

                NodeOperation opNode = new NodeOperation(_localOpr, NodeSuffixType.ShowSolvability);
                NodeCAM geomNode = ONT.Instance.GeometryView.FindNodeByObject(_localOpr.GeomParent);
                geomNode.Nodes.Add(opNode);

                NodeCAM toolNode = ONT.Instance.ToolView.FindNodeByObject(_localOpr.ToolParent);
                toolNode.Nodes.Add(new NodeOperation(_localOpr, NodeSuffixType.ShowSolvability));

                NodeCAM progNode = ONT.Instance.ProgramView.FindNodeByObject(_localOpr.ProgramParent);
                progNode.Nodes.Add(new NodeOperation(_localOpr, NodeSuffixType.ShowSolvability));

                // Records the creation with TestContext.
                TestContext.Instance.Record(new CreateOperationAction(_localOpr));

                // Only the geometry-view node is handed to the undo change.
                CreateOperationChange change = new CreateOperationChange(opNode);
                MainClass.UndoContext.AddChange(change);
            }
            else
            {
                // Registers the edit for undo, then runs Redo once before the draft is deleted.
                EditOperationChange change = new EditOperationChange(_targetNode, _localOpr);
                MainClass.UndoContext.AddChange(change);

                change.Redo();
                
                _localOpr.Delete();

                if (_targetNode != null)
                {
                    _targetNode.RefreshPreview();
                }
            }

            // `_deleteDialog` is true here, so hiding triggers the full teardown in
            // AfterHideToolWindow.
            ToolWindowManager.Hide("BtnCreateOpr");
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // Discard the local operation
            _localOpr.Delete();
            // Hiding with `_deleteDialog` true restores the ribbon and tree and clears the
            // preview.
            ToolWindowManager.Hide("BtnCreateOpr");
        }

        private void m_comboGeom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null or a CAMObject from the DataSource list.
            CAMObject selObject = m_comboGeom.SelectedItem as CAMObject;

            NodeOperation opNode = new NodeOperation(_localOpr, NodeSuffixType.ShowSolvability);
            // Valid parents are recomputed for the current draft, and only a matching CAMGroup is
            // accepted. The draft is removed from that group's Children so it stays out of the
            // model.
            CAMObject[] objs = _getCAMObjectFromNodes(ONT.Instance.GetValidParentsInGeomView(opNode));
            foreach(CAMObject obj in objs)
            {
                if (obj == selObject && obj is CAMGroup)
                {
                    _localOpr.GeomParent = obj as CAMGroup; 
                    ((CAMGroup)(obj)).Children.Remove(_localOpr);
                    break;
                }
            }

            // Relayout is needed here because Pattern's enabled state depends on the new
            // geometry's entity count.
            _updateSensitivity();
        }

        private void m_comboTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Follows the same pattern as the geometry handler, using the tool view.
            CAMObject selObject = m_comboTool.SelectedItem as CAMObject;
            NodeOperation opNode = new NodeOperation(_localOpr, NodeSuffixType.ShowSolvability);
            CAMObject[] objs = _getCAMObjectFromNodes(ONT.Instance.GetValidParentsInToolView(opNode));
            foreach (CAMObject obj in objs)
            {
                if (obj == selObject && obj is CAMGroup)
                {
                    _localOpr.ToolParent = obj as CAMGroup;
                    ((CAMGroup)(obj)).Children.Remove(_localOpr);
                    break;
                }
            }
            // A tool change resets the work angle to its default.
            OperationHelper.SetWorkAngleAsDefault(_localOpr);
        }

        private void m_comboProg_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Follows the same pattern as the geometry handler, using the program view.
            CAMObject selObject = m_comboProg.SelectedItem as CAMObject;

            NodeOperation opNode = new NodeOperation(_localOpr, NodeSuffixType.ShowSolvability);
            CAMObject[] objs = _getCAMObjectFromNodes(ONT.Instance.GetValidParentsInProgramView(opNode));
            foreach (CAMObject obj in objs)
            {
                if (obj == selObject && obj is CAMGroup)
                {
                    _localOpr.ProgramParent = obj as CAMGroup;
                    ((CAMGroup)(obj)).Children.Remove(_localOpr);
                    break;
                }
            }
        }

        private void m_name_TextChanged(object sender, EventArgs e)
        {
            // The name is stored as it is typed and checked only when OK is pressed.
            _localOpr.Name = m_name.Text;
        }
   
        int _checkParameters()
        {
            // Checks run for a new operation, or when an edit changed the name. An edit that keeps
            // the name returns 0 without checking the approach and departure lengths either.
            if (_targetNode==null || _targetNode.GetTag().Name != _localOpr.Name )
            {
                if (string.IsNullOrEmpty(_localOpr.Name) || 
                    !Station.ActiveStation.ActiveTask.IsValidRapidNameInTaskScope(_localOpr.Name))
                {
                    // Returned when the name is empty or is not a valid RAPID name in the active
                    // task's scope.
                    return 1202;
                }

                if (!SyntaxChecker.IsUniqueCAMName(_localOpr.Name))
                {
                    // Returned when another CAM object already uses the name.
                    return 1201;
                }

                // Returned when the approach type is end and ApproachLength is below zero.
                if (_localOpr.Approach == ApproachType.end && _localOpr.ApproachLength < 0)
                {
                    return 1203;
                }
                // Returned when the departing type is start and DepartingLength is below zero.
                if (_localOpr.Departing == DepartingType.start && _localOpr.DepartingLength < 0)
                {
                    return 1204;
                }
            }

            return 0;
        }

       

        private void m_btnGenerate_Click(object sender, EventArgs e)
        {
           
        }

        private void m_btnProcessMove_Click(object sender, EventArgs e)
        {
            // The sub-window edits the same draft object. Clearing `_deleteDialog` before hiding
            // keeps the draft and preview alive, and DialogClosed brings this window back.
            UCProcessMove processSetting = new UCProcessMove(_localOpr);
            processSetting.DialogClosed += _restoreDialog;
            ToolWindowManager.Add("BtnProcessMove", AppResources.ProcessMoveSetting, processSetting, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _deleteDialog = false;
            ToolWindowManager.Hide("BtnCreateOpr");
        }

        /// <summary>
        /// Runs when a sub-window closes. Only the tool-axis combo is re-read from the draft before
        /// this window is shown again.
        /// </summary>
        void _restoreDialog(object sender, EventArgs e)
        {
            _initToolAxis();
            ToolWindowManager.Show("BtnCreateOpr",true);
        }

        private void m_btnNonProcessMove_Click(object sender, EventArgs e)
        {
            // Follows the same hand-off as the process-move button, with the non-process settings.
            UCNonProcessMove nonProcessSetting = new UCNonProcessMove(_localOpr);
            nonProcessSetting.DialogClosed += _restoreDialog;
            ToolWindowManager.Add("BtnNonProcessMove", AppResources.NonProcessMoveSetting, nonProcessSetting, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _deleteDialog = false;
            ToolWindowManager.Hide("BtnCreateOpr");
        }

        private void m_btnTCS_Click(object sender, EventArgs e)
        {
            // Target configuration needs a GeometryGroup parent, both for its own TargetConfig and
            // as the default.
            GeometryGroup geomGroup = _localOpr.GeomParent as GeometryGroup;
            if (null == geomGroup)
            {
                MessageBox.Show(AppResources.PleaseSelectValidGeometryFirst, MainClass.App.DisplayName);
            }
            else
            {
                // Generates the path first so the dialog works on current targets.
                // SaveTargetConfig is passed as the save callback.
                _localOpr.GenerateOperation();
                TargetConfigBridge.ShowTargetConfig(string.Format("{0}: {1}", AppResources.TargetConfiguration, _localOpr.Name),
                    _localOpr.TargetConfig, geomGroup.TargetConfig, true, SaveTargetConfig, PathGroupType.Process, _localOpr);
            }
        }

        /// <summary>
        /// Called when the target configuration is saved; it regenerates and redraws through the
        /// Preview handler.
        /// </summary>
        private void SaveTargetConfig(ref global::DRAVEVIO.Robotics.Process.Machining.TargetConfigSetting config)
        {
            //Need to update program
            m_btnPreview_Click(null, EventArgs.Empty);
         }

        /// <summary>
        /// Every collapse change alters a group height, so the whole stack is recomputed.
        /// </summary>
        private void m_grpTemplate_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateSensitivity();
        }
       
        private void m_grpEvents_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateSensitivity();
        }

        private void m_comToolAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is cast to the enum, then the work angle is reset for the new axis.
            _localOpr.ToolAxis = (ToolAxisType)m_comToolAxis.SelectedIndex;
            OperationHelper.SetWorkAngleAsDefault(_localOpr);
            _updateSensitivity();
        }

      


        private void m_btnPreview_Click(object sender, EventArgs e)
        {
            // Previw the operation
            int iRet = _localOpr.GenerateOperation();
            // On failure it returns before clearing, so the previous drawing stays on screen.
            if(iRet != 0)
            {
                MessageBox.Show(ErrorsManager.GetTextOfError(iRet));
                return;
            }
            _preview.Clear();
            // The container stays null when the geometry parent is not a GeometryGroup.
            Part geomContainer = null;
            GeometryGroup geomGroup = _localOpr.GeomParent as GeometryGroup;
            if (geomGroup != null)
                geomContainer = geomGroup.GetGeomContainer();
            _preview.Draw(_localOpr, geomContainer);
            double computePercent = _localOpr.GetOperationData().Reachablity;

            // A reachability of -1 is shown as unknown.
            if (computePercent == -1)
            {
                _percentLabel.Text = string.Format("{0} {1}", AppResources.TARGET_PAGE2_SOLVABILITY, AppResources.Unknown);
            }
            else
            {
                // Other values use the P format; for example, 0.875 shows as 87.50% in an English
                // culture.
                _percentLabel.Text = string.Format("{0} {1:P}", AppResources.TARGET_PAGE2_SOLVABILITY, computePercent);
            }
        }

        private void m_comPattern_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index maps to PathPattern as in the tool-axis handler.
            _localOpr.Pattern = (PathPattern)m_comPattern.SelectedIndex;
        }

        void _initTemplateList()
        {
            // Only file names are listed; GetTemplatePath rebuilds the full path when a template
            // is selected.
            foreach (string item in OperationHelper.GetOprTems())
            {
                m_temList.Items.Add(Path.GetFileName(item));
            }
        }

        private void m_temList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns with no selection; an empty list never gets one.
            if (m_temList.SelectedItem == null)
                return;
            string path = OperationHelper.GetTemplatePath(m_temList.SelectedItem.ToString());
            // A missing file, or content that is not a CAMOperation, leaves the draft unchanged.
            if (File.Exists(path))
            {                
                try
                {
                    CAMOperation temOpr = XMLSerializer<CAMObject>.Load(path) as CAMOperation;
                    if (temOpr != null)
                    {
                        _initLocalOprFromTem(temOpr);
                        temOpr.TemplatePath = path;
                    }
                }
                catch (Exception ex)
                {
                    // On a load error, the message is logged and the draft stays as it was.
                    RALogger.Error("Failed to initialize operation from template: {0}", ex.Message);
                }

            }
        }

        private void m_btnExport_Click(object sender, EventArgs e)
        {
            // Saves the current draft to the user template directory.
            XMLSerializerWrapper.ExportCAMObject(_localOpr, OperationHelper.GetUserOprTemDir());
        }

        private void m_btnImport_Click(object sender, EventArgs e)
        {
            CAMObject camObj;
            string path;
            // Returns the chosen object and its path; a result that is not an operation is
            // ignored.
            XMLSerializerWrapper.RetrieveCAMObject(out camObj, out path);
            CAMOperation temOpr = camObj as CAMOperation;
            if (temOpr != null)
            {
                _initLocalOprFromTem(temOpr);
                temOpr.TemplatePath = path;
            }
        }

        void _initLocalOprFromTem(CAMOperation temOpr)
        {
            if (temOpr == null && _localOpr != null)
            {
                return;
            }

            // The template takes the current parents in place of the parents stored in it. They
            // are copied before the old draft is deleted.
            temOpr.ToolParent = _localOpr.ToolParent;
            temOpr.GeomParent = _localOpr.GeomParent;
            temOpr.ProgramParent = _localOpr.ProgramParent;
            _localOpr.Delete();

            // The template then replaces the draft, detached from the Children lists just like the
            // original.
            temOpr.GeomParent.Children.Remove(temOpr);
            temOpr.ToolParent.Children.Remove(temOpr);
            temOpr.ProgramParent.Children.Remove(temOpr);
            _localOpr = temOpr;
            
            // Renames the template if its stored name is already in use.
            _localOpr.Name = SyntaxChecker.GetUniqueCAMName(_localOpr.Name);
            // Refreshes the controls from the new draft, then resets its work angle.
            _init();
            OperationHelper.SetWorkAngleAsDefault(_localOpr);
        }

        private void m_grpConfig_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            // Recomputes the stack for the Target group's new height.
            _updateSensitivity();
        }

        private void m_btnToolAxis_Click(object sender, EventArgs e)
        {            
            // Follows the same hand-off as the move-setting buttons, with the tool-axis editor.
            UCToolAxis toolAxis = new UCToolAxis(_localOpr);
            toolAxis.DialogClosed += _restoreDialog;
            ToolWindowManager.Add("BtnToolAxis", AppResources.ToolAxisSetting, toolAxis, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _deleteDialog = false;
            ToolWindowManager.Hide("BtnCreateOpr");

        }

        private void m_checkReverseGeom_CheckedChanged(object sender, EventArgs e)
        {
           
        }

        private void m_btnRevPath_Click(object sender, EventArgs e)
        {
            // Flips the geometry direction and immediately regenerates and redraws the path.
            _localOpr.GeometryReverse = !_localOpr.GeometryReverse;
            m_btnPreview_Click(null, EventArgs.Empty);

        }

        private void m_btnServiceMove_Click(object sender, EventArgs e)
        {
            // In create mode, the draft takes CAMSetup's current OperationNum as its ID before
            // service moves are edited. In edit mode the existing ID is kept.
            if (_targetNode == null)
            {
                _localOpr.OperationID = CAMSetup.Instance.OperationNum;
            }
            // Follows the same hand-off as the other setting buttons.
            UCServiceMove serviceMoveSetting = new UCServiceMove(_localOpr);
            serviceMoveSetting.DialogClosed += _restoreDialog;
            ToolWindowManager.Add("BtnProcessMove", AppResources.ServiceMovesSetting, serviceMoveSetting, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _deleteDialog = false;
            ToolWindowManager.Hide("BtnCreateOpr");
        }
        #endregion
    }
}
