/*
 * Tree node for one machining operation that owns a tool path preview, created on first use, and
 * ties tree events to it. Selecting the node redraws the preview, feeds the path editor when it is
 * open and can zoom the graphics view onto the path; unselecting only hides the preview. Context
 * menu commands edit, regenerate, simulate or path-edit the operation. The same operation object
 * has a node in the geometry, tool and program views, so the static helpers look it up in all
 * three to refresh or delete it everywhere.
 */
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class NodeOperation : NodeCAM
    {
        /// <summary>
        /// Created by the first RefreshPreview and reused after that; it is hidden on unselect and
        /// cleared on delete, but never replaced.
        /// </summary>
        ToolPathPreview _preview;

        public NodeOperation(CAMOperation operation, NodeSuffixType suff)
            : base(operation, NodeImageIndex.OperationRight, suff)
        {
            // The icon set is assigned before SetStatus so the starting status is shown with
            // operation icons; the first two entries are the same image.
            StatusIcons = new NodeImageIndex[] {
                NodeImageIndex.OperationWrong,
                NodeImageIndex.OperationWrong,
                NodeImageIndex.OperationOutofdate,
                NodeImageIndex.OperationRight };
            SetStatus(operation.Status);
        }

        public CAMOperation GetTag()
        {
            return _object as CAMOperation;
        }

        public bool PathPreviewShown
        {
            get
            {
                // False both before any preview has been created and while an existing one is
                // hidden.
                return _preview != null && _preview.IsVisible;
            }
        }

        public override void OnDoubleClick()
        {
            // Double-click opens the same edit window as the Edit menu entry.
            btnEdit_ExecuteCommand(null, null);
        }

        public void ClearPreview()
        {
            if (_preview != null)
                _preview.Clear();
        }

        public void RefreshPreview()
        {
            // The preview is built on demand, so a node that is never selected or shown holds
            // none.
            if (_preview == null)
                _preview = new ToolPathPreview();
            CAMOperation operation = GetTag();
            if (operation != null)
            {
                Part parent = null;
                // The owning part is found only when the operation's geometry parent is a
                // GeometryGroup; otherwise Draw receives a null parent.
                GeometryGroup geomParent = operation.GeomParent as GeometryGroup;
                if (geomParent != null)
                    parent = geomParent.GetGeomContainer();
                // Cleared first so each refresh replaces the earlier drawing instead of adding to
                // it.
                _preview.Clear();
                _preview.Draw(operation, parent);
            }
        }

        public override void OnSelect()
        {            
            RefreshPreview();
            CAMOperation tmpOp = this.GetTag();
            // The path editor is told about the selection only while it is active, and it receives
            // the operation's geometry group rather than the operation.
            if(tmpOp!=null && (MainClass.PathEditBridge.Active))
            {
                MainClass.PathEditBridge.UpdatePathEditor(tmpOp.GeomParent as GeometryGroup, false, true);
            }

            // Auto zoom needs at least one path node and a work object, because the target
            // positions are taken in the active work object and its object frame maps them to
            // world space.
            if (CAMSetup.Instance.Preferences.AutoZoomToPath && tmpOp != null && tmpOp.CAMPath.Count > 0 && tmpOp.CAMWorkobj != null)
            {
                // v1 is the first target position; the loop makes v2 the sum and then mean of all
                // target positions, and v3 the mean tool Z axis.
                Vector3 v1 = tmpOp.CAMPath[0].Target1.MatInActiveWobj.Translation;
                Vector3 v2 = Vector3.ZeroVector, v3 = Vector3.ZeroVector;
                foreach (CAMInstructionNode node in tmpOp.CAMPath)
                {
                    v2 += node.Target1.MatInActiveWobj.Translation;
                    v3 += node.Target1.MatInActiveWobj.GetAxisVector(Axis.Z);
                }
                v3 /= tmpOp.CAMPath.Count;
                v2 /= tmpOp.CAMPath.Count;
                // Reflecting the first point through the centroid gives the opposite corner of a
                // box centred on the path: for a first point (0,0,0) and centroid (10,0,0), v is
                // (20,0,0).
                Vector3 v = 2 * v2 - v1;
                // The mean axis, and on the next lines both corners, are divided by 1000 before
                // being taken into world space.
                v3 /= 1000;
                v3.Normalize();
                v /= 1000; v1 /= 1000;

                // The axis goes through TransformVector and the corners through TransformPoint, so
                // only the corners pick up the frame's translation.
                v3 = v3.TransformVector(tmpOp.CAMWorkobj.WorkObj.ObjectFrame.GlobalMatrix);
                v1 = v1.TransformPoint(tmpOp.CAMWorkobj.WorkObj.ObjectFrame.GlobalMatrix);
                v = v.TransformPoint(tmpOp.CAMWorkobj.WorkObj.ObjectFrame.GlobalMatrix);
                Vector3 diff = v - v1;
                // With a single target, or a first point equal to the centroid, v equals v1 and
                // diff is zero; the loop below could then never grow the box, so no zoom is done.
                if (diff.SquareLength() != 0)
                {
                    // Each pass moves both corners outward by half of diff, so the box grows by
                    // one diff length while its centre stays put: a length of 1 with ZoomRadius 2
                    // grows to 2, 3, then 4 and stops.
                    while (v.Distance(v1) < CAMSetup.Instance.Preferences.ZoomRadius * 2)
                    {
                        v1 -= diff / 2;
                        v += diff / 2;
                    }                    
                    // The view is aimed at the box along the mean tool axis.
                    RAHelper.FocusGraphicViewToBox(new BoundingBox(v1, v), v3, 1.0f);
                }
            }
        }

        public override void OnUnselect()
        {            
            // Only hidden, so the next selection can redraw into the same preview object.
            if (_preview != null)
                _preview.Hide();
        }

        public override void OnDelete()
        {
            // The base deletion runs first, and then the drawn path is cleared so none stays in
            // the graphics after the node is gone.
            base.OnDelete();
            ClearPreview();
        }

        public override CAMObjectType GetType()
        {
            return CAMObjectType.NodeOperation;
        }

        protected override void CreatePopup()
        {            
            this.AddPopupButton("BtnEditOperation", DRAVEVIO.Robotics.Process.App.Resources.Edit, ResManager.GetImage("_08_Context_menu_Edit_16_16"),
                btnEdit_ExecuteCommand);
            this.AddPopupButton("BtnDeleteCAMObject", DRAVEVIO.Robotics.Process.App.Resources.Delete, ResManager.GetImage("_09_Context_Menu_Delete_32_32"), 
                btnDelete_DeleteNode);
            // added copy , paste option
            if (CanBeCopy())
                this.AddPopupButton("BtnCopy", DRAVEVIO.Robotics.Process.App.Resources.COPY, Resources.copy16, btnCopy_Node);
            if (CanBePasted())
                this.AddPopupButton("BtnPaste", DRAVEVIO.Robotics.Process.App.Resources.PASTE, Resources.paste16, btnPaste_Node);
            this.AddPopupSeparator();
            this.AddPopupButton("BtnRegenerate", DRAVEVIO.Robotics.Process.App.Resources.RegeneratePath, ResManager.GetImage("_16_Regenerate_16_16"), 
                btnRegenerate_ExecuteCommand);
            this.AddPopupButton("BtnSimulate", DRAVEVIO.Robotics.Process.App.Resources.SimulatePath, ResManager.GetImage("simulation_16"), 
                btnSimulation_ExecuteCommand);
            this.AddPopupButton("BtnEditRobotPath", DRAVEVIO.Robotics.Process.App.Resources.EditPath, ResManager.GetImage("robotpatheditor_16"), 
                btnPathEditor_ExecuteCommand);
        }

        private void btnEdit_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            if (GetTag() == null)
                return;

            UIOperation ui = new UIOperation(this);
            // The edit window is docked on the right and receives this node itself, not just the
            // operation.
            ToolWindowManager.Add("BtnCreateOpr", DRAVEVIO.Robotics.Process.App.Resources.EditOperation, ui, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            _preview.Hide();
        }

        /// <summary>
        /// Static so one handler serves a multiple selection: each selected operation is
        /// regenerated, a non-zero error code is logged rather than shown, and one completion
        /// message is logged after the loop.
        /// </summary>
        public static void btnRegenerateMulti_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            NodeOperation oprNode;
            CAMOperation opr;
            int errorCode;
            foreach (NodeCAM node in ONT.Instance.CurrentView.SelectedNodes)
            {

                oprNode = node as NodeOperation;
                opr = oprNode.GetTag();

                if (opr != null)
                {
                    errorCode = opr.GenerateOperation();
                    if (errorCode != 0)
                        DRAVEVIO.Robotics.Process.App.RALogger.Error(ErrorsManager.GetTextOfError(errorCode));
                    // The views are refreshed even after a failed generation, so every view shows
                    // the operation's current state.
                    UpdateOperationInAllViews(opr);
                }
            }
            DRAVEVIO.Robotics.Process.App.RALogger.Info(DRAVEVIO.Robotics.Process.App.Resources.RegenerationDone);

        }

        protected virtual void btnRegenerate_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CAMOperation opr = GetTag();
            if (opr != null)
            {
                int errorCode = opr.GenerateOperation();
                // A single regeneration reports through a message box, unlike the multi-selection
                // handler, which logs.
                if (errorCode == 0)
                    System.Windows.Forms.MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.RegenerationDone);
                else
                    System.Windows.Forms.MessageBox.Show(ErrorsManager.GetTextOfError(errorCode));
                // After the three views are updated, the preview is redrawn to show the
                // regenerated path.
                UpdateOperationInAllViews(opr);
                RefreshPreview();
            }
        }

        /// <summary>
        /// The same operation has a node in each of the three views; each one is updated so their
        /// status displays agree.
        /// </summary>
        public static void UpdateOperationInAllViews(CAMOperation opr)
        {
            NodeCAM node;
            node = ONT.Instance.GeometryView.FindNodeByObject(opr);
            node.Update();
            node = ONT.Instance.ToolView.FindNodeByObject(opr);
            node.Update();
            node = ONT.Instance.ProgramView.FindNodeByObject(opr);
            node.Update();
        }

        private void btnPathEditor_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CAMOperation opr = GetTag();
            if (opr != null)
            {
                MainClass.PathEditBridge.ShowPathEditor(opr);
            }            
        }

        protected virtual void btnSimulation_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CAMOperation opr = GetTag();
            if (opr != null)
                MainClass.SimulationBridge.ShowSimulation(opr);
        }

        private void btnReloadRobotPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CAMOperation opr = GetTag();
            if (opr != null)
                MainClass.PathEditBridge.ReloadPath(opr);
        }

        /// <summary>
        /// Runs OnDelete on the operation's node in each view where one is found, so each copy also
        /// clears its preview; views without a node are skipped.
        /// </summary>
        public static void DeleteByCAMObject(CAMOperation camOpr)
        {
            
            NodeCAM node;
            node = ONT.Instance.GeometryView.FindNodeByObject(camOpr);
            if (node != null)
                node.OnDelete();
            node = ONT.Instance.ToolView.FindNodeByObject(camOpr);
            if (node != null)
                node.OnDelete();
            node = ONT.Instance.ProgramView.FindNodeByObject(camOpr);
            if (node != null)
                node.OnDelete();
        }

    }

}
