/*
 * Lets the user edit the robot targets of one operation interactively. It hosts a target list view
 * in a docked tool window. It keeps three selections in step: list rows, the station selection and
 * one helper RsTarget placed on the first selected target. When that helper is moved with the
 * freehand handles or the set-position tool, the move becomes new matrices for every selected
 * target, which go to Delegate and into the undo context. Smoothing previews, tool-part moves and
 * joint jumps also go through Delegate and the mechanisms. Task is set by the constructor, and
 * members that use _targetsView without a null check need ShowTargetsView to have run first.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.PathEvent;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public class PathEdit
    {
        public static string RIBBON_TAB_ID_HOME = "Home";
        public static string RIBBON_TAB_ID_POWER_PAC = "Addin_CamConvert_ID";
        public static string RIBBON_GROUP_ID_FREEHAND = "Freehand";
        /// <summary>
        /// Holds the same id as RIBBON_TAB_ID_POWER_PAC, and is used to find the tool window that
        /// the set-position tool docks against.
        /// </summary>
        public static string POST_TREE_STRING_ID = "Addin_CamConvert_ID";

        /// <summary>
        /// Created in ShowTargetsView only when no "OperationInstructions" window exists yet; most
        /// members below dereference it directly.
        /// </summary>
        private UCTargetListView _targetsView;
        /// <summary>
        /// Found by the id "OperationInstructions" rather than kept from creation, so it also picks
        /// up a window that already exists; Active reports its visibility.
        /// </summary>
        private ToolWindow _targetsToolWindow;
        /// <summary>
        /// OnApply is wired to FreehandApply in the constructor; the wrapper is loaded and unloaded
        /// as the ribbon tab and the view change.
        /// </summary>
        private FreehandWrapper _freehandWrapper;
        /// <summary>
        /// Created lazily by ShowSetPositionTool and reused afterwards; its OnClose unsubscribes
        /// the position-change handler.
        /// </summary>
        private SetPositionToolWrapper _setPositionTool;
        /// <summary>
        /// A single helper target shared by all selections: created on the first selection,
        /// repositioned for later ones and removed by RemoveRsTarget; its moved frame is compared
        /// with the first selected target to derive the edit.
        /// </summary>
        private RsTarget _rsTarget;
        /// <summary>
        /// Kept in selection order; index 0 is the reference target whose matrix is compared with
        /// the helper target's new frame.
        /// </summary>
        private List<RobotTarget> _selectedTargets;
        private List<RobotInstructionNode> _lastSelectedNodes;
        /// <summary>
        /// Remembers the previous tab id so UIEnvironment_ActiveRibbonTabChanged can tell when the
        /// user leaves the add-in tab.
        /// </summary>
        private string _activeRibbonId;
        /// <summary>
        /// Raised while this class changes the grid selection itself, so that SelectedTargetChanged
        /// ignores the callbacks this causes.
        /// </summary>
        private bool _forbidTargetITargetView;

        /// <summary>
        /// Static so that the static helpers below (RemoveDataDeclaration, ValidateName) can reach
        /// it; each new PathEdit overwrites it with the active station's task.
        /// </summary>
        public static RsTask Task { get; set; }

        /// <summary>
        /// Receives every computed change. AddPoints, DeletePoints, SelectedTargetChanged and
        /// ApplyNewPositionImpl check it for null, while the Calc and Apply smoothing methods call
        /// it directly.
        /// </summary>
        public IPathEdit Delegate { get; set; }

        private RsMechanicalUnit[] _exAxisList;
        /// <summary>
        /// ExternalJustJumpTo reads entries 0 and 1: the first unit gets its value in degrees
        /// turned into radians, and the second gets millimetres turned into metres.
        /// </summary>
        public RsMechanicalUnit[] ExAxisList
        {
            get
            {
                return _exAxisList;
            }
            set { _exAxisList = value; }
        }
        public List<Speedinfo> SpeedList { get; set; }

        /// <summary>
        /// Raised at the end of ViewDidClose, after tools, previews and selections have been
        /// cleaned up.
        /// </summary>
        public event EventHandler OnClose;

        /// <summary>
        /// Filled by the Calc methods from Delegate output; nothing is applied to targets until an
        /// Apply smoothing method runs.
        /// </summary>
        public List<Matrix4> PreviewMatrices { get; set; }

        /// <summary>
        /// PreviewMatrices holds one matrix per target, Target1 then Target2 of each node, so a
        /// node's first matrix comes after those of the nodes before it.
        /// </summary>
        public static int PreviewMatrixIndex(List<RobotInstructionNode> nodes, int nodeIndex)
        {
            // Example: three nodes holding 2, 1 and 2 targets with nodeIndex 2 give 2 + 1 = 3, the
            // position of the third node's Target1. nodeIndex may be at most nodes.Count.
            int matrixIndex = 0;
            for (int i = 0; i < nodeIndex; i++)
                matrixIndex += nodes[i].Targets.Count;
            return matrixIndex;
        }

        /// <summary>
        /// Used only when no ToolPart is set, to show the tool at a single selected instruction;
        /// deleted in ViewDidClose.
        /// </summary>
        private SimTool _simTool;
        private Part _toolPart;
        private CCCanvas _previewCanvas;
        private int _dynamicPreviewIndex;
        /// <summary>
        /// While true, position changes of the helper target are not turned into edits. A 500 ms
        /// timer clears it, so changes that come right after the helper is repositioned onto a
        /// newly selected target are not applied back to the targets.
        /// </summary>
        private bool _ignoreRsTargetChange;
        private System.Windows.Forms.Timer _ignoreRsTargetChangeTimer;
        /// <summary>
        /// Setting a value first removes the current part from the station and deletes it. The new
        /// part is then added to the station graphics, and a failed add is only logged.
        /// </summary>
        public Part ToolPart
        {
            get
            {
                return _toolPart;
            }
            set
            {
                RemoveToolPart();
                _toolPart = value;
                if (_toolPart != null)
                {
                    try
                    {
                        Station.ActiveStation.GraphicComponents.Add(_toolPart);
                    }
                    catch (Exception ex)
                    {
                        RALogger.Debug(ex.Message);
                    }
                }
            }
        }

        public double ToolHLimit { get; set; }

        /// <summary>
        /// Resumed in ViewDidOpen and suspended in ViewDidClose; ApplyNewPosition records each
        /// position edit in it.
        /// </summary>
        public RAUndoContext UndoContext { get; set; }

        /// <summary>
        /// Needs Station.ActiveStation to be non-null, since it reads the active task.
        /// </summary>
        public PathEdit()
        {
            _activeRibbonId = RIBBON_TAB_ID_POWER_PAC;
            _selectedTargets = new List<RobotTarget>();
            _lastSelectedNodes = new List<RobotInstructionNode>();
            _freehandWrapper = new FreehandWrapper();
            _freehandWrapper.OnApply = FreehandApply;
            Task = Station.ActiveStation.ActiveTask;
            UndoContext = new RAUndoContext();
        }
        /// <summary>
        /// False until a tool window has been found or created; after that it follows the window's
        /// visibility.
        /// </summary>
        public bool Active
        {
            get
            {
                if (_targetsToolWindow == null)
                {
                    return false;
                }
                return _targetsToolWindow.Visible;
            }
        }

        /// <summary>
        /// Reads false and ignores writes while no list view exists.
        /// </summary>
        public bool Enabled
        {
            get
            {
                if (_targetsView == null)
                {
                    return false;
                }
                return _targetsView.Enabled;
            }
            set
            {
                if (_targetsView != null)
                {
                    _targetsView.Enabled = value;
                }
            }
        }

        public void EnablePlayer(bool enabled)
        {
            if (_targetsView != null)
            {
                _targetsView.EnablePlayer(enabled);
            }
        }

        /// <summary>
        /// Read by SetPositionToolApply for non-local frames: when true the helper's motion is
        /// applied as a delta, and when false every selected target is placed exactly at the
        /// helper's pose.
        /// </summary>
        public bool IsPositionRelative { get; set; }

        public bool IsSetPositionToolActive
        {
            get
            {
                if (_setPositionTool == null)
                {
                    return false;
                }
                return _setPositionTool.Visible;
            }
        }

        private void Project_Undoing(object sender, EventArgs e)
        {
            RALogger.Debug("Project_Undoing");
        }

        /// <summary>
        /// The new tab id is stored before the Active check, so tab transitions are tracked even
        /// while the view is hidden. Entering the add-in tab notifies the set-position tool and
        /// loads the freehand handles. Leaving it does the reverse and clears the station
        /// selection, but only when the previous tab was the add-in tab.
        /// </summary>
        public void UIEnvironment_ActiveRibbonTabChanged()
        {
            string oldTabId = _activeRibbonId;
            _activeRibbonId = UIEnvironment.ActiveRibbonTab.Id;

            if (!Active) return;

            RALogger.Debug("ActiveRibbonTabChanged caption:{0}, id:{1}", UIEnvironment.ActiveRibbonTab.Caption, UIEnvironment.ActiveRibbonTab.Id);

            if (UIEnvironment.ActiveRibbonTab.Id == RIBBON_TAB_ID_POWER_PAC)
            {
                //enter pac tab
                if (_setPositionTool != null)
                {
                    _setPositionTool.OnRibbonActivate();
                }

                _freehandWrapper.Load();
            }
            else
            {
                //left pac tab
                if (oldTabId == RIBBON_TAB_ID_POWER_PAC)
                {
                    if (_setPositionTool != null)
                    {
                        _setPositionTool.OnRibbonDeActivate();
                    }

                    _freehandWrapper.Unload();
                    Selection.SelectedObjects.Clear();
                }
            }
        }

        /// <summary>
        /// robotTargets and matrices are paired by position. The new positions go to Delegate
        /// first, and then only the list rows of the affected instructions are redrawn.
        /// </summary>
        public void ApplyNewPositionImpl(List<RobotTarget> robotTargets, List<Matrix4> matrices)
        {
            if (Delegate != null && robotTargets.Count > 0)
            {
                Delegate.TargetsUpdated(_targetsView.OperationIndex, robotTargets, matrices);
            }

            //update listview
            List<RobotInstructionNode> nodes = new List<RobotInstructionNode>();
            // Two targets of one instruction (Target1 and Target2) give the instruction only once,
            // so its row is refreshed once.
            foreach (RobotTarget target in robotTargets)
            {
                if (nodes.Contains(target.Instruction) == false)
                {
                    nodes.Add(target.Instruction);
                }
            }
            List<RobotInstructionNode> robotPath = _targetsView.RobotPath;
            List<int> itemIndices = new List<int>();
            foreach (RobotInstructionNode node in nodes)
            {
                int idx = robotPath.IndexOf(node); 
                // Instructions that are not in the view's RobotPath are skipped rather than
                // refreshed.
                if (idx >= 0)
                {
                    itemIndices.Add(idx);
                }
            }
            _targetsView.UpdateListViewItems(itemIndices);

            CCSelection.ActiveSelection.UpdateGraphic();
        }

        private void ApplyNewPosition(List<RobotTarget> robotTargets, List<Matrix4> matrices)
        {
            // The undo change is created before ApplyNewPositionImpl runs and is added to the
            // context only after the new positions have been applied.
            SetPositionUndoChange undoChange = new SetPositionUndoChange(robotTargets, matrices, this);

            ApplyNewPositionImpl(robotTargets, matrices);

            UndoContext.AddChange(undoChange);
        }
        private List<Matrix4> TransformByRefCoordSys(Matrix4 refCoordSys, Matrix4 mat0, Matrix4 mat1, List<Matrix4> matList0)
        {
            Matrix4 invRefCoordSys = refCoordSys.Inverse();
            Matrix4 invRefCoordSysMulMat0 = invRefCoordSys * mat0;
            Matrix4 invRefCoordSysMulMat1 = invRefCoordSys * mat1;
            // Relative motion of the handle as seen in refCoordSys: (inv(R)*M1)*inv(inv(R)*M0).
            // Each matrix is mapped into refCoordSys, moved by that delta on the left and mapped
            // back through refCoordSys.
            Matrix4 newTransMatrix = invRefCoordSysMulMat1 * invRefCoordSysMulMat0.Inverse();

            List<Matrix4> result = new List<Matrix4>();
            foreach (Matrix4 mat in matList0)
            {
                // For every target this is refCoordSys * delta * inv(refCoordSys) * mat. If the
                // handle did not move, mat0 equals mat1, the delta is identity and each target
                // keeps its matrix.
                result.Add(refCoordSys * (newTransMatrix * invRefCoordSys * mat));
            }
            return result;
        }

        /// <summary>
        /// Turns the freehand move of the helper target into new matrices for all selected targets.
        /// The move is the change from the first selected target's matrix (mat0) to the helper's
        /// new frame (mat1). Does nothing when no target is selected.
        /// </summary>
        public void FreehandApply()
        {
            List<RobotTarget> robotTargets = new List<RobotTarget>();
            List<Matrix4> matrices = new List<Matrix4>();

            if (_selectedTargets.Count == 0)
            {
                return;
            }

            //calc new position
            Matrix4 mat0 = _selectedTargets[0].MatInActiveWobj;
            Matrix4 mat1 = _rsTarget.RobTarget.Frame.Matrix;

            //workaround for rsTarget.RobTarget.Frame.Matrix unit is meter
            //MatInActiveWobj unit is mm
            TargetInfoHelper.MatM2MM(ref mat1);

            Matrix4 newMat = Matrix4.Identity;

            int index = _freehandWrapper.RefCoordSysIndex;
            switch (index)
            {
                case 0: //World
                    // Delta taken on the left, in the work-object frame: newMat * mat0 = mat1, so
                    // the first target lands exactly on the helper and the others keep their
                    // offsets to it. Example: a pure 10 mm shift in X moves every target 10 mm
                    // along the work object's X.
                    newMat = mat1 * mat0.Inverse();
                    foreach (RobotTarget target in _selectedTargets)
                    {
                        matrices.Add(newMat * target.MatInActiveWobj);
                    }
                    break;
                case 1: //Local
                    // Delta taken on the right, in each target's own frame: mat0 * newMat = mat1
                    // again, but the other targets turn and shift about their own axes.
                    newMat = mat0.Inverse() * mat1;
                    foreach (RobotTarget target in _selectedTargets)
                    {
                        matrices.Add(target.MatInActiveWobj * newMat);
                    }
                    break;
                case 2: //Station
                    matrices = TransformByRefCoordSys(Station.ActiveStation.UCS.GlobalMatrix, mat0, mat1, _selectedTargets.Select(item => item.MatInActiveWobj).ToList());
                    break;
                case 3: //Wobj
                    matrices = TransformByRefCoordSys(_targetsView.WorkObject.ObjectFrame.GlobalMatrix, mat0, mat1, _selectedTargets.Select(item => item.MatInActiveWobj).ToList());
                    break;
                case 4: //Tool
                    matrices = TransformByRefCoordSys(_targetsView.ToolData.Frame.GlobalMatrix, mat0, mat1, _selectedTargets.Select(item => item.MatInActiveWobj).ToList());
                    break;
                // A RefCoordSysIndex outside 0 to 4 leaves every target unchanged and records no
                // undo change.
                default:
                    return;
            }

            //apply new positons
            robotTargets.AddRange(_selectedTargets);
            ApplyNewPosition(robotTargets, matrices);

            if (ToolPart != null)
            {        
                // Uses the first target's matrix as read after the update, so the tool follows the
                // reference target.
                MoveToolPart(robotTargets[0].MatInActiveWobj);
            }
        }

        /// <summary>
        /// Works like FreehandApply, but the frame comes from the set-position tool's current
        /// reference item. Reads _selectedTargets[0], so at least one target must be selected.
        /// </summary>
        private void SetPositionToolApply()
        {
            List<RobotTarget> robotTargets = new List<RobotTarget>();
            List<Matrix4> matrices = new List<Matrix4>();

            //calc new position
            Matrix4 mat0 = _selectedTargets[0].MatInActiveWobj;
            Matrix4 mat1 = _rsTarget.RobTarget.Frame.Matrix;

            //workaround for rsTarget.RobTarget.Frame.Matrix unit is meter
            //MatInActiveWobj unit is mm
            TargetInfoHelper.MatM2MM(ref mat1);

            Matrix4 newMat = Matrix4.Identity;

            RefCoordSysItem refCoordSys = _setPositionTool.ReferenceCoordSys.Current;

            //check if coordsys is local
            if (refCoordSys is LocalRefCoordSys)
            {
                newMat = mat0.Inverse() * mat1;
                foreach (RobotTarget target in _selectedTargets)
                {
                    matrices.Add(target.MatInActiveWobj * newMat);
                }
            }
            else
            {
                //check if it's a relative move
                if (IsPositionRelative)
                {
                    //check coordsys type
                    if (refCoordSys is WorldRefCoordSys)
                    {
                        newMat = mat1 * mat0.Inverse();
                        foreach (RobotTarget target in _selectedTargets)
                        {
                            matrices.Add(newMat * target.MatInActiveWobj);
                        }
                    }
                    else if (refCoordSys is UcsRefCoordSys)
                    {
                        // UCS uses the station's user coordinate system, and Parent uses the work
                        // object's object frame, as the reference for the delta.
                        matrices = TransformByRefCoordSys(Station.ActiveStation.UCS.GlobalMatrix, mat0, mat1,
                            _selectedTargets.Select(item => item.MatInActiveWobj).ToList()
                            );
                    }
                    else if (refCoordSys is ParentRefCoordSys)
                    {
                        matrices = TransformByRefCoordSys(_targetsView.WorkObject.ObjectFrame.GlobalMatrix, mat0, mat1,
                            _selectedTargets.Select(item => item.MatInActiveWobj).ToList()
                            );
                    }

                    RALogger.Debug("coordSys: " + refCoordSys.Text);
                }
                else
                {
                    // For an absolute set, every selected target gets the same matrix mat1, so
                    // several targets end up on one pose.
                    foreach (RobotTarget target in _selectedTargets)
                    {
                        matrices.Add(mat1);
                    }
                }
            }

            //apply new positons
            robotTargets.AddRange(_selectedTargets);
            ApplyNewPosition(robotTargets, matrices);
        }

        /// <summary>
        /// Unsubscribes so that a closed tool no longer turns helper moves into edits.
        /// </summary>
        private void SetPositionToolClose()
        {
            ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(RsTargetPositionChanged);
        }

        /// <summary>
        /// Applies a set-position edit only when all of these hold: the add-in tab is active, the
        /// ignore window is over, the tool is visible, and the event is a SetPosition change of the
        /// helper target.
        /// </summary>
        private void RsTargetPositionChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            if (UIEnvironment.ActiveRibbonTab.Id != RIBBON_TAB_ID_POWER_PAC)
            {
                return;
            }

            if (_ignoreRsTargetChange)
            {
                return;
            }

            if (_setPositionTool.Visible
                && _rsTarget != null
                && e.ChangedObject == _rsTarget
                && e.ChangeType == ProjectObjectChangeType.SetPosition)
            {
                RALogger.Debug("RsTarget Position Set");
                SetPositionToolApply();
            }
        }

        /// <summary>
        /// Clears the ignore flag, so the first position change after opening the tool is applied.
        /// </summary>
        private void ShowSetPositionTool()
        {
            _ignoreRsTargetChange = false;
            if (_setPositionTool == null)
            {
                _setPositionTool = new SetPositionToolWrapper();
                _setPositionTool.OnClose = SetPositionToolClose;

            }
            _setPositionTool.Show();
            // Removing the handler before adding it keeps it subscribed once, even when the tool
            // is shown repeatedly.
            ProjectObject.ProjectObjectChanged -= RsTargetPositionChanged;
            ProjectObject.ProjectObjectChanged += RsTargetPositionChanged;
            if (_selectedTargets.Count > 1)
            {
                _setPositionTool.Caption = App.Resources.SetPosition + ": Multiple";
            }
            ToolWindow postTreeToolWindow = ToolWindowManager.SearchToolWindow(POST_TREE_STRING_ID);
            _setPositionTool.Dock(DockStyle.Top, postTreeToolWindow);
        }

        /// <summary>
        /// Calls Update with force, so the view reloads even if it already shows the same
        /// operation. For a new view, Update runs before ToolWindowManager.Add, so the window is
        /// created with the caption of the loaded operation.
        /// </summary>
        public void ShowTargetsView(string operationGroup, int operationIndex, bool enabled)
        {
            _lastSelectedNodes.Clear();

            _targetsToolWindow = ToolWindowManager.SearchToolWindow("OperationInstructions");
            if (_targetsToolWindow == null)
            {
                _targetsView = new UCTargetListView();
                _targetsView.Enabled = enabled;
                _targetsView.PathEdit = this;
                Update(operationGroup, operationIndex, true, true);
                _targetsToolWindow = ToolWindowManager.Add("OperationInstructions", _targetsView.Caption, _targetsView, DockStyle.Right, RIBBON_TAB_ID_POWER_PAC);
            }
            else
            {
                Update(operationGroup, operationIndex, true, true);
            }

            _targetsToolWindow.ActiveTab = true;
        }

        public void CloseTargetsView()
        {
            if (Active)
            {
                _targetsToolWindow.Close();
                // Searched again after closing, so the field matches whatever the manager still
                // holds.
                _targetsToolWindow = ToolWindowManager.SearchToolWindow("OperationInstructions");
            }
        }

        public void Update()
        {
            _targetsView.UpdateListViewItems(null);
        }

        public void UpdateSpeed()
        {
            _targetsView.UpdateSpeed();
        }

        public void UpdateForLockStatus()
        {
            if (_targetsView != null)
            {
                _targetsView.UpdateForLockStatus();
            }
        }

        private void ClearDisplayedTargets()
        {    
            Selection.SelectedObjects.Clear();
        }

        /// <summary>
        /// Without force, the call is skipped when the group is unchanged and either the view acts
        /// on a group and operationGroup is null, or the view acts on an operation with the same
        /// index. For example, showing group "A" with index 3 again does nothing. With force it
        /// always reloads.
        /// </summary>
        public void Update(string operationGroup, int operationIndex, bool force, bool updateComboBox)
        {
            if (force == false)
            {
                if (_targetsView.OperationGroup == operationGroup)
                {
                    if (_targetsView.ActionObject == UCTargetListView.ActionObjectType.OperationGroup && operationGroup == null
                        || _targetsView.ActionObject == UCTargetListView.ActionObjectType.Operation && operationIndex == _targetsView.OperationIndex)
                    {
                        return;
                    }
                }
            }

            // The tool's visibility is captured before the view update, which may change it, so
            // that the tool can be reopened afterwards.
            bool isSetting = IsSetPositionToolActive;

            //check targetsView displayed targets
            if (_targetsView.OperationGroup != operationGroup || _targetsView.OperationIndex != operationIndex)
            {
                ClearDisplayedTargets();
            }

            _targetsView.Update(operationGroup, operationIndex, updateComboBox);

            //re-open set position tool
            if (isSetting)
            {
                ShowSetPositionTool();
            }
        }

        public bool IsOperationInEditor(string operationGroup, int operationIndex)
        {
            return _targetsView.OperationGroup == operationGroup && _targetsView.OperationIndex == operationIndex;
        }

        /// <summary>
        /// Only the first target of a selection positions the helper target; later targets are just
        /// appended. A second target changes the tool caption to "Multiple". Any exception is
        /// logged as a warning, and the target is then not recorded.
        /// </summary>
        private void SelectTarget(RobotTarget target)
        {
            try
            {
                int cnt = _selectedTargets.Count;
                if (cnt == 0)
                {
                    RsWorkObject workObject = _targetsView.WorkObject;
                    if (_setPositionTool != null && _setPositionTool.Visible)
                    {
                        RALogger.Debug("Set ignoreRsTargetChange with true");
                        _ignoreRsTargetChange = true;
                        // A single timer is reused: it is stopped and started again, so every new
                        // first selection restarts the full 500 ms window.
                        if (_ignoreRsTargetChangeTimer == null)
                        {
                            _ignoreRsTargetChangeTimer = new System.Windows.Forms.Timer();
                            _ignoreRsTargetChangeTimer.Interval = 500;
                            _ignoreRsTargetChangeTimer.Tick += _ignoreRsTargetChangeTimer_Tick;
                        }
                        else
                        {
                            _ignoreRsTargetChangeTimer.Stop();
                        }
                        _ignoreRsTargetChangeTimer.Start();
                    }

                    if (_rsTarget == null)
                    {
                        //Remove RsTargets which not been used. for example PathRecorder's RsTarget.
                        RSHelper.RemoveRsTargetsCreatedByPathEditor();

                        _rsTarget = RSHelper.CreateRsTarget(target, workObject);
                        Task.DataDeclarations.Add(_rsTarget.RobTarget);
                        Task.Targets.Add(_rsTarget);
                    }
                    else
                    {
                        RSHelper.ResetRsTarget(_rsTarget, target, workObject);
                        _rsTarget.Visible = true;
                    }

                    Selection.SelectedObjects.Add(_rsTarget);

                    if (IsSetPositionToolActive && _rsTarget != null)
                    {
                        _setPositionTool.Caption = App.Resources.SetPosition + ": " + _rsTarget.Name;
                    }
                }
                else if (cnt == 1)
                {
                    if (IsSetPositionToolActive)
                    {
                        _setPositionTool.Caption = App.Resources.SetPosition + ": Multiple";
                    }
                }

                _selectedTargets.Add(target);

                CCSelection.SelectedTargets.Add(target);
            }
            catch (Exception e)
            {
                RALogger.Warning("SelectTarget {0}", e.Message);
            }
        }

        /// <summary>
        /// Stopping the timer makes each ignore window a one-shot.
        /// </summary>
        private void _ignoreRsTargetChangeTimer_Tick(object sender, EventArgs e)
        {
            RALogger.Debug("Reset ignoreRsTargetChange");
            _ignoreRsTargetChange = false;
            (sender as System.Windows.Forms.Timer).Stop();
        }

        /// <summary>
        /// Selects Target1 before Target2, the same order GetRobotTargets uses.
        /// </summary>
        private void SelectInstruction(RobotInstructionNode node)
        {
            //Select target
            if (node.Target1 != null)
            {
                SelectTarget(node.Target1);
            }

            if (node.Target2 != null)
            {
                SelectTarget(node.Target2);
            }
        }

        public void UpdateSelectedNode(int oprIndex, int nodeIndex)
        {
            _targetsView.UpdateSelectedNode(oprIndex, nodeIndex);
        }

        /// <summary>
        /// The helper is unregistered from the task's targets and its declarations, so the next
        /// SelectTarget creates a new one.
        /// </summary>
        private void RemoveRsTarget()
        {
            Selection.SelectedObjects.Clear();
            if (_rsTarget != null && Station.ActiveStation != null)
            {
                Task.Targets.Remove(_rsTarget);
                RemoveDataDeclaration(_rsTarget.RobTarget);
                _rsTarget = null;
            }
        }

        /// <summary>
        /// Clears only the target lists and the grid; the helper target stays in the station. The
        /// flag keeps the grid's own selection event from clearing the targets again.
        /// </summary>
        public void OnMouseClear(object sender)
        {
            if (_targetsView.Enabled == false)
            {
                return;
            }

            _selectedTargets.Clear();
            CCSelection.SelectedTargets.Clear();
            _forbidTargetITargetView = true;
            _targetsView.DataGrid.ClearSelection();
            _forbidTargetITargetView = false;
        }

        /// <summary>
        /// An empty list removes the helper target. Otherwise the targets are appended to the
        /// current selection, and, only while the view is visible, their rows are marked in the
        /// grid.
        /// </summary>
        public void OnMouseSelect(object sender, List<RobotTarget> targets)
        {
            if (_targetsView.Enabled == false)
            {
                return;
            }

            if (targets.Count == 0)
            {
                RemoveRsTarget();
                return;
            }

            if (Active)
            {
                foreach (RobotTarget target in targets)
                {
                    SelectTarget(target);
                }

                _forbidTargetITargetView = true;

                List<RobotInstructionNode> nodes = _targetsView.CurrentInstructions;
                if (nodes != null)
                {
                    foreach (RobotTarget target in targets)
                    {
                        // Takes the row index to be the instruction's position in
                        // CurrentInstructions; targets whose instruction is not listed select no
                        // row.
                        int rowIndex = nodes.FindIndex(node => node == target.Instruction);
                        if (rowIndex >= 0)
                        {
                            _targetsView.DataGrid.Rows[rowIndex].Selected = true;
                        }
                    }
                }

                _forbidTargetITargetView = false;
                if (_targetsView.DataGrid.SelectedRows.Count > 0)
                {
                    // Scrolls to the last row in the grid's SelectedRows collection.
                    _targetsView.DataGrid.FirstDisplayedScrollingRowIndex = _targetsView.DataGrid.SelectedRows[_targetsView.DataGrid.SelectedRows.Count - 1].Index;
                }
            }
        }

        public void ViewDidOpen()
        {
            CCSelection.ActiveSelection.OnActivate();
            _freehandWrapper.Load();

            UndoContext.Resume();
        }

        public void RemoveToolPart()
        {
            if (_toolPart != null)
            {
                if (Station.ActiveStation != null)
                {
                    try
                    {
                        Station.ActiveStation.GraphicComponents.Remove(_toolPart);
                        _toolPart.Delete();
                    }
                    catch (Exception ex)
                    {
                        RALogger.Debug(ex.Message);
                    }
                }

                _toolPart = null;
            }
        }
        /// <summary>
        /// Tears down in order: selection handling, freehand handles, undo recording, selection,
        /// sim tool, tool part, preview frames and the set-position tool, and then raises OnClose.
        /// </summary>
        public void ViewDidClose()
        {
            CCSelection.ActiveSelection.OnDeactivate();
            _freehandWrapper.Unload();
            UndoContext.Suspend();
            ClearDisplayedTargets();
            if (_simTool != null)
            {
                _simTool.Delete();
                _simTool = null;
            }

            RemoveToolPart();

            if (_previewCanvas != null)
            {
                _previewCanvas.Clear();
            }

            if (_setPositionTool != null)
            {
                _setPositionTool.Close();
            }

            if (OnClose != null)
            {
                OnClose(this, new EventArgs());
            }
        }

        /// <summary>
        /// The three Calc methods only fill PreviewMatrices for display; the matching Apply method
        /// writes to the targets.
        /// </summary>
        public void CalcBasedOnHValues(List<RobotInstructionNode> nodes, double[] hValues, bool toolAxisFixed)
        {
            List<Matrix4> matrices;
            Delegate.TargetsConvertHValue(_targetsView.OperationIndex, nodes, hValues, toolAxisFixed, out matrices);
            PreviewMatrices = matrices;
        }

        public void CalcBasedOnRotation(List<RobotInstructionNode> nodes, double[] angles)
        {
            List<Matrix4> matrices;
            Delegate.TargetsConvertContactAngle(_targetsView.OperationIndex, nodes, angles, out matrices);
            PreviewMatrices = matrices;
        }

        public void CalcBeltSanderRotation(List<RobotInstructionNode> nodes, List<double[]> ccsdeltas, List<double> tcsdeltas)
        {

            List<Matrix4> matrices;
            Delegate.TargetsConvertAngle(_targetsView.OperationIndex, nodes, ccsdeltas, tcsdeltas, out matrices);
            PreviewMatrices = matrices;
        }

        /// <summary>
        /// The matrix is in millimetres within the work object; it is turned into metres and moved
        /// into world space by the work object's global frame before Delegate places the tool.
        /// </summary>
        public void MoveToolPart(Matrix4 mat)
        {
            TargetInfoHelper.MatMM2M(ref mat);
            Delegate.MoveToolPart(ToolPart, _targetsView.WorkObject.ObjectFrame.GlobalMatrix * mat, _targetsView.OperationIndex);
        }

        /// <summary>
        /// Draws all matrices as frames of size 0.05 and puts the tool at matrices[index], so index
        /// must be valid whenever the list is not empty.
        /// </summary>
        public void Preview(List<Matrix4> matrices, int index)
        {
            if (_previewCanvas == null)
            {
                _previewCanvas = new CCCanvas();
            }

            //Draw preview frames
            _previewCanvas.Clear();
            _previewCanvas.DrawFrames(matrices, 0.05);

            GraphicControl.UpdateAll();

            if (matrices.Count > 0)
            {
                MoveToolPart(matrices[index]);
            }
        }

        /// <summary>
        /// Steps the tool through every matrix on the UI thread, pausing 100 ms per step; for
        /// example, 20 matrices take about two seconds. DoEvents keeps the window responsive, and
        /// hiding the list view ends the loop early.
        /// </summary>
        public void DynamicPreview(List<Matrix4> matrices)
        {
            _dynamicPreviewIndex = 0;
            while (_dynamicPreviewIndex < matrices.Count)
            {
                //Stop preview when UCTargetListView is not visible anymore.
                if (_targetsView.Visible == false)
                {
                    break;
                }

                MoveToolPart(matrices[_dynamicPreviewIndex]);
                GraphicControl.UpdateAll();
                Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
                _dynamicPreviewIndex++;
            }
        }

        public void ApplyHValueSmoothing(List<RobotInstructionNode> nodes, double[] hValues, bool toolAxisFixed)
        {
            Delegate.TargetsHValuesUpdated(_targetsView.OperationIndex, nodes, hValues, toolAxisFixed);
            _targetsView.UpdateSelectedItems();
            CCSelection.ActiveSelection.UpdateGraphic();
        }

        /// <summary>
        /// CCS data is updated before the target positions, using the same matrices for both.
        /// </summary>
        public void ApplyPositionSmoothing(List<RobotTarget> targets, List<Matrix4> matrices, List<RobotInstructionNode> nodes)
        {
            Delegate.CCSUpdated(_targetsView.OperationIndex, nodes, matrices);
            Delegate.TargetsUpdated(_targetsView.OperationIndex, targets, matrices);
            _targetsView.UpdateSelectedItems();
            CCSelection.ActiveSelection.UpdateGraphic();
        }

        public void ApplyRotationSmoothing(List<RobotInstructionNode> nodes, double[] angles)
        {
            Delegate.TargetsRotationUpdated(_targetsView.OperationIndex, nodes, angles);
            _targetsView.UpdateSelectedItems();
            CCSelection.ActiveSelection.UpdateGraphic();
        }

        public void ApplyBeltSanderAngleSmoothing(List<RobotInstructionNode> nodes, List<double[]> ccsDelta, List<double> tcsDelta)
        {
            Delegate.UpdateBeltSanderAngle(_targetsView.OperationIndex, nodes, ccsDelta, tcsDelta);
            _targetsView.UpdateSelectedItems();
            CCSelection.ActiveSelection.UpdateGraphic();
        }

        public void GetBeltSanderNodesPara(List<RobotInstructionNode> nodes, out double[] limits, out List<double[]> ccsAngles, out List<double> tcsAngles, out bool isFixed)
        {
            Delegate.GetBeltSanderNodesPara(_targetsView.OperationIndex, nodes, out limits, out ccsAngles, out tcsAngles, out isFixed);
        }

        /// <summary>
        /// Always opens the set-position tool after adding, even when no Delegate is set.
        /// </summary>
        public void AddPoints(int index, RobotInstructionNode node)
        {
            if (Delegate != null)
            {
                Delegate.TargetsAdded(_targetsView.OperationIndex, index, node);
            }

            ShowSetPositionTool();
        }

        public void DeletePoints(List<RobotInstructionNode> points)
        {
            if (Delegate != null)
            {
                Delegate.TargetsDeleted(_targetsView.OperationIndex, points);
            }
        }

        /// <summary>
        /// With a non-empty list the previous selection is replaced by the given targets; with null
        /// or an empty list the current selection is kept. Either way the set-position tool is
        /// shown.
        /// </summary>
        public void SetPosition(List<RobotTarget> targets)
        {
            //if not select targets before click SetPosition Button on the ribbon
            if (targets != null && targets.Count > 0)
            {
                Selection.SelectedObjects.Clear();
                CCSelection.SelectedTargets.Clear();

                _selectedTargets.Clear();

                foreach (RobotTarget target in targets)
                {
                    SelectTarget(target);
                }
            }

            ShowSetPositionTool();
        }

        /// <summary>
        /// Rebuilds the selection from the grid's nodes. Calls made while _forbidTargetITargetView
        /// is set are ignored.
        /// </summary>
        public void SelectedTargetChanged(List<RobotInstructionNode> nodes)
        {
            if (_forbidTargetITargetView)
            {
                return;
            }

            CCSelection.SelectedTargets.Clear();
            _selectedTargets.Clear();

            int cnt = nodes.Count;

            if (cnt == 0)
            {
                Selection.SelectedObjects.Clear();
            }
            else if (cnt > 0)
            {
                if (cnt == 1)
                {
                    if (Delegate != null)
                    {
                        Delegate.TargetSelectionChanged(nodes.First().Targets);
                    }

                    //Move Tool
                    if (ToolPart != null)
                    {
                        MoveToolPart(nodes.First().Target1.MatInActiveWobj);
                    }
                    else
                    {
                        if (_simTool == null)
                        {
                            _simTool = SimTool.Create(Matrix4.Identity);
                        }

                        if (_simTool != null)
                        {
                            _simTool.Attach(_targetsView.WorkObject);
                            Matrix4 mat = nodes.First().Target1.MatInActiveWobj;
                            TargetInfoHelper.MatMM2M(ref mat);
                            _simTool.Matrix = mat;
                        }
                    }
                }

                foreach (RobotInstructionNode node in nodes)
                {
                    SelectInstruction(node);
                }
            }
        }

        /// <summary>
        /// External axis logical numbers start at 7, so subtracting 7 gives the index into joints;
        /// logical axis 8 reads joints[1]. Only each mechanism's first joint changes. Examples: 90
        /// degrees on unit 0 becomes π/2 rad, and 1500 mm on unit 1 becomes 1.5 m.
        /// </summary>
        private void ExternalJustJumpTo(double[] joints)
        {
            RsMechanicalUnit unit = ExAxisList[0];
            if (unit != null)
            {
                int subIdx = unit.GetLogicalAxis()[0] - 7;
                var curAngles = unit.Mechanism.GetJointValues();                
                curAngles[0] = joints[subIdx] / 180 * System.Math.PI;
                unit.Mechanism.SetJointValues(curAngles, false);
            }
            unit = ExAxisList[1];
            if (unit != null)
            {
                int subIdx = unit.GetLogicalAxis()[0] - 7;
                var curAngles = unit.Mechanism.GetJointValues();
                curAngles[0] = joints[subIdx] / 1000;
                unit.Mechanism.SetJointValues(curAngles, false);
            }
        }

        /// <summary>
        /// The robot joints are set only when the target has no axis-limit, collision or
        /// configuration error and its first joint is above -900000000. The external axes are moved
        /// in every case.
        /// </summary>
        public void JumpTo(RobotTarget target)
        {
            if (target.ErrorType != Motion.MotionErrorType.AxisLim
                && target.ErrorType != Motion.MotionErrorType.Collision
                && target.ErrorType != Motion.MotionErrorType.ConfigError
                && target.Joints[0] > -900000000)
            {
                Task.Mechanism.SetJointValues(target.DoubleJoints(), false);
            }

            ExternalJustJumpTo(target.ExAxisValues);
        }

        public void JumpHome()
        {
            double[] homeJointValues = Task.Mechanism.GetHomePosition();
            Task.Mechanism.SetJointValues(homeJointValues, true, true);
        }

        /// <summary>
        /// Removes the declaration only if the task finds one with the same name in the "user"
        /// module scope; the removal then matches by reference, not by name.
        /// </summary>
        public static void RemoveDataDeclaration(RsDataDeclaration declaration)
        {
            RsDataDeclarationCollection collection = Task.DataDeclarations;
            RsDataDeclaration dataDeclaration = Task.FindDataDeclarationFromModuleScope(declaration.Name, "user");
            //check if it can be removed
            if (dataDeclaration != null)
            {
                foreach (RsDataDeclaration decl in collection)
                {
                    if (decl == declaration)
                    {
                        collection.Remove(decl);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Returns the first work object with an exact name match, or null.
        /// </summary>
        public static RsWorkObject GetWobjByName(RsTask task, string name)
        {
            RsDataDeclarationCollection result = task.FindDataDeclarationsByType(typeof(RsWorkObject));
            foreach (RsDataDeclaration decl in result)
            {
                RsWorkObject wobj = decl as RsWorkObject;
                if (wobj != null && wobj.Name == name)
                {
                    return wobj;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches depth-first in pre-order, matching the full type name, and returns the first
        /// hit or null.
        /// </summary>
        public static Control FindControl(Control ctrl, string typeName)
        {
            if (ctrl.GetType().FullName == typeName)
            {
                return ctrl;
            }
            else if (ctrl.HasChildren)
            {
                foreach (var child in ctrl.Controls)
                {
                    Control ret = FindControl((Control)child, typeName);
                    if (ret != null)
                    {
                        return ret;
                    }
                }
            }

            return null;
        }

        public static Control FindControl(Control ctrl, string typeName, string text)
        {
            if (ctrl.GetType().FullName == typeName && ctrl.Text == text)
            {
                return ctrl;
            }
            else if (ctrl.HasChildren)
            {
                foreach (var child in ctrl.Controls)
                {
                    Control ret = FindControl((Control)child, typeName, text);
                    if (ret != null)
                    {
                        return ret;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Tries name first and then appends separator and an increasing step to the original name.
        /// Example: with "T", "_" and 1, where "T" and "T_1" exist, it returns "T_2". Loops until a
        /// free name is found.
        /// </summary>
        public static string GetValidName(string name, string separator, int step)
        {
            string tempName = name;
            while (true)
            {
                if (ValidateName(tempName) == true)
                {
                    break;
                }

                tempName = string.Format("{0}{1}{2}", name, separator, step++);
            }

            return tempName;
        }

        /// <summary>
        /// Case-sensitive exact comparison against every data declaration of the static Task.
        /// </summary>
        private static bool ValidateName(string name)
        {
            bool result = true;
            foreach (RsDataDeclaration decl in Task.DataDeclarations)
            {
                if (decl.Name == name)
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Lists Target1 before Target2 for each node and skips nulls, the same order
        /// PreviewMatrixIndex assumes.
        /// </summary>
        public static List<RobotTarget> GetRobotTargets(List<RobotInstructionNode> robotPath)
        {
            List<RobotTarget> targets = new List<RobotTarget>();
            foreach (RobotInstructionNode node in robotPath)
            {
                if (node.Target1 != null)
                {
                    targets.Add(node.Target1);
                }

                if (node.Target2 != null)
                {
                    targets.Add(node.Target2);
                }
            }
            return targets;
        }
    }
}
