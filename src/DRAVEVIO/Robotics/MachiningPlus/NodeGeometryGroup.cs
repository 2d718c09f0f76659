using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Simulation;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.MachiningApplication;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.PathEdit;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// A Class that extends NodeCAM to contain a GeometryGroup object	
    /// </summary>
    public class NodeGeometryGroup : NodeCAM
    {

        #region Constructors
        /// <summary>
        /// Hides object.GetType with a CAM-specific type tag; callers such as CanBePasted compare
        /// this value to decide what may be pasted where.
        /// </summary>
        public override CAMObjectType GetType()
        {
            return CAMObjectType.NodeGeometryGroup;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="geom">The GeometryGroup corresponds to this NodeCAM</param>
        /// <param name="suff">Defines what text will be obtained for this node</param>
        public NodeGeometryGroup(GeometryGroup geom, NodeSuffixType suff) : base(geom, NodeImageIndex.GeometryRight, suff)
        {
            // Entries follow the NodeStatus order None, Wrong, OutOfTime, Right, so None and Right
            // both show the valid geometry icon.
            StatusIcons = new NodeImageIndex[] { NodeImageIndex.GeometryRight, NodeImageIndex.GeometryWrong, NodeImageIndex.GeometryOutofdate, NodeImageIndex.GeometryRight};
            // Applies the group's stored status at once so a reloaded group shows its error or
            // out-of-date icon without waiting for an update.
            SetStatus(geom.Status);
        }
        #endregion

        /// <summary>
        /// Created lazily on first selection and reused, so it may still be null if the node was
        /// never selected.
        /// </summary>
        public GeometryPreview Preview { get; set; }

        /// <summary>
        /// Get the GeometryGroup of this node
        /// </summary>
        /// <returns>The GeometryGroup corresponding to this node</returns>
        public GeometryGroup GetTag()
        {
            return _object as GeometryGroup;
        }

        /// <summary>
        /// Respond to double clicking event, edit the GeometryGroup in the UIGeometryGroup dialog	
        /// </summary>
        public override void OnDoubleClick()
        {
            // Dummy geometry groups cannot be edited, so double-click does nothing for them; this
            // matches the missing Edit item in their context menu.
            if (( Tag  as DummyGeometry) == null)
            btnEdit_ExecuteCommand(null, null);
        }

        /// <summary>
        /// Every child of this node is cast to NodeOperation, so a child of any other node type
        /// would throw here.
        /// </summary>
        public void ClearPathPreview()
        {
            foreach (NodeOperation node in Nodes)
            {
                node.ClearPreview();
            }
        }
        public void RefreshPathPreview()
        {
            foreach (NodeOperation node in Nodes)
            {
                node.RefreshPreview();
            }
        }


        /// <summary>
        /// Set the image of the node according to its status
        /// </summary>
        protected override void SetImageIndex(NodeStatus status)
        {
            // Any status outside these four cases leaves the current image unchanged.
            switch (status)
            {
                case NodeStatus.None:
                    this.ImageIndex = (int)NodeImageIndex.GeometryRight;
                    break;
                case NodeStatus.Wrong:
                    this.ImageIndex = (int)NodeImageIndex.GeometryWrong;
                    break;
                case NodeStatus.OutOfTime:
                    this.ImageIndex = (int)NodeImageIndex.GeometryOutofdate;
                    break;
                case NodeStatus.Right:
                    this.ImageIndex = (int)NodeImageIndex.GeometryRight;
                    break;
            }
        }

        /// <summary>
        /// Preview the GeometryGroup in RWS	
        /// </summary>
        public override void OnSelect()
        {
            // The preview is built on first selection and cleared on each later one, so curves
            // from an earlier selection do not pile up.
            if (Preview == null)
                Preview = new GeometryPreview();
            Preview.Clear();
            // Point geometry has no feature curves, so it is drawn as a point list; every other
            // kind of group is drawn from its curves.
            if (Tag as PointGeometry != null)
            {
                Preview.DrawPointList(GetTag());
            }
            else
                Preview.DrawFeatureCurves(GetTag());




            // The path editor is refreshed only while it is already open; selecting a node never
            // opens it.
            if (MainClass.PathEditBridge.Active)
            {
                MainClass.PathEditBridge.UpdatePathEditor(GetTag(), false, true);
            }
        }
        /// <summary>
        /// End preview the GeometryGroup
        /// </summary>
        public override void OnUnselect()
        {
            // Preview stays null if the node was deselected before it was ever selected.
            if (Preview != null)
                Preview.Hide();
            ClearPathPreview();
        }

        /// <summary>
        /// Delete the GeometryGroup and all the operations that correspond it
        /// </summary>
        public override void OnDelete()
        {
           GeometryGroup geomGroup = this.GetTag();
            // Walks the children backwards so the list stays valid if removing a view node also
            // removes the operation from the group.
            for (int index = geomGroup.Children.Count - 1; index >= 0; index--)
            {
                // A child that is not a CAMOperation becomes null here and simply finds no node in
                // either view.
                CAMOperation operation = geomGroup.Children[index] as CAMOperation;
                NodeCAM node;
                // remove the corresponding node in Tool View
                node = ONT.Instance.ToolView.FindNodeByObject(operation);
                if (node != null)
                    node.Remove();

                // remove the corresponding node in Program View
                node = ONT.Instance.ProgramView.FindNodeByObject(operation);
                if (node != null)
                    node.Remove();
            }
            // remove the geometry group node
            base.OnDelete();
            // Preview and child path previews are cleared after the node is removed so no drawings
            // stay behind for a deleted group.
            if (Preview != null)
                Preview.Clear();

            ClearPathPreview();
        }

        /// <summary>
        /// Create a context menu for a GeometryGroup node, can be extended
        /// </summary>
        protected override void CreatePopup()
        {
            // add edit button
            if (!(this.Tag is DummyGeometry))       // add edit button if not a DummeyGeometry
            AddPopupButton("BtnEditGeometry", Process.App.Resources.Edit, 
                ResManager.GetImage("_08_Context_menu_Edit_16_16"), new ExecuteCommandEventHandler(this.btnEdit_ExecuteCommand));

            // add delete button
            AddPopupButton("BtnDeleteCAMObject", Process.App.Resources.Delete, 
                ResManager.GetImage("_09_Context_Menu_Delete_32_32"), new ExecuteCommandEventHandler(this.btnDelete_ExecuteCommand));
            // add copy button
            if (CanBeCopy())
                AddPopupButton("BtnCopy",  Process.App.Resources.COPY, Resources.copy16, new ExecuteCommandEventHandler(btnCopy_Node));

            // add paste button
            if (CanBePasted())
                AddPopupButton("BtnPaste",  Process.App.Resources.PASTE, Resources.paste16, new ExecuteCommandEventHandler(btnPaste_Node));

            // Separates the edit and clipboard items from the geometry and path actions.
            AddPopupSeparator(); //add separator

            // add regenerate geometry button
            if (((Tag as PointGeometry) == null))
            {
                // Point geometry gets none of the geometry items. Dummy geometry still gets the
                // curve editor, but not regenerate or export.
                if ((Tag as DummyGeometry) == null)    // add regnerate button if not a DummeyGeometry
                AddPopupButton("BtnRegenerateGeometry", Process.App.Resources.RegenerateGeometry, 
                    ResManager.GetImage("xx_regenerate_geometry_16_16"), new ExecuteCommandEventHandler(this.btnRegenerate_ExecuteCommand));
                // add fracture curve editor button
                AddPopupButton("BtnFratureCurveEditor", Process.App.Resources.EditFeatureCurves, 
                    ResManager.GetImage("_18_Edit_Geometry_Curve_16_16"), new ExecuteCommandEventHandler(this.btnEditCurve_ExecuteCommand));

                // add export geometry button
                if ((Tag as DummyGeometry) == null)    // add export button if not a DummeyGeometry
                AddPopupButton("BtnExportGeometry", Process.App.Resources.ExportGeometry, 
                    ResManager.GetImage("_19_Export_Curve_16_16"), new ExecuteCommandEventHandler(btnExportToModeling_Export));

                // This separator sits inside the block, so point geometry menus show only one
                // separator.
                AddPopupSeparator(); // add separator
            }

            // add regenerate path button
            AddPopupButton("BtnRegenerate", Process.App.Resources.RegeneratePath, 
                ResManager.GetImage("_16_Regenerate_16_16"), new ExecuteCommandEventHandler(btnRegeneratePath_ExecuteCommand));

            //add show robot path button
            AddPopupButton("BtnShowRobotPath", Process.App.Resources.ShowPath, 
                ResManager.GetImage("quicksim_verifypath_161"), new ExecuteCommandEventHandler(btnShowRobotPath_ExecuteCommand));

            // add simulate path button
            AddPopupButton("BtnSimulate", Process.App.Resources.SimulatePath, 
                ResManager.GetImage("simulation_16"), new ExecuteCommandEventHandler(btnSimulation_ExecuteCommand));

            // add edit path button
            AddPopupButton("BtnEditRobotPath", Process.App.Resources.EditPath, 
                ResManager.GetImage("robotpatheditor_16"), new ExecuteCommandEventHandler(btnEditRobotPath_ExecuteCommand));
        }

        #region "regenerate many"
        /// <summary>
        /// Regenerate geometry for all selected nodes
        /// </summary>
        public static void btnRegenerateMulti_ExecuteCommand(System.Object sender, ExecuteCommandEventArgs e)
        {
            // Each selected node is cast to NodeGeometryGroup, so the command expects the
            // selection to hold only geometry group nodes.
            GeometryGroup geomGroup = null;
            int ret = 0;
            foreach (NodeGeometryGroup selectedNode in ONT.Instance.CurrentView.SelectedNodes)
            {
                geomGroup = selectedNode.GetTag();
                if (geomGroup != null)
                {


                    // A failure is logged and the loop goes on, so one bad group does not stop the
                    // rest of the selection.
                    ret = geomGroup.GenerateGeometry();
                    if (ret != (int)CAMError.NoError)
                    {
                        RALogger.Error(ErrorsManager.GetTextOfError(ret));
                    }
                    // Runs even when generation failed, so existing operations are always marked
                    // as needing a path rebuild.
                    geomGroup.SetChildrenStatus(CAMStatus.OutOfDate);

                    selectedNode.Update();
                }
                
                   
             }
            // The completion message is logged even when some groups reported errors.
            RALogger.Info(
Process.App.Resources.RegenerationDone);
        }

        /// <summary>
        /// Regenerate path for all selected nodes
        /// </summary>
        public static void btnRegeneratePathMulti_ExecuteCommand(System.Object sender, ExecuteCommandEventArgs e)
        {
            GeometryGroup geomGroup = null;
            int ret = 0;
            // The same loop as geometry regeneration, but children are not marked out of date
            // because the geometry itself is unchanged.
            foreach (NodeGeometryGroup selectedNode in ONT.Instance.CurrentView.SelectedNodes)
            {
                geomGroup = selectedNode.GetTag();
                if (geomGroup != null)
                {
                    ret = geomGroup.RegeneratePath();
                    if (ret != (int)CAMError.NoError)
                    {
                        RALogger.Error(ErrorsManager.GetTextOfError(ret));
                    }
                    selectedNode.Update();
                }
            }
            RALogger.Info(
Process.App.Resources.RegenerationDone);
        }
        #endregion

        #region "context menu events"
        /// <summary>
        /// Regenerate the path and keep the geometry data.	
        /// </summary>
        private void btnRegeneratePath_ExecuteCommand(System.Object sender, ExecuteCommandEventArgs e)
        {
            GeometryGroup geomGroup = GetTag();
            if (geomGroup != null)
            {
                int ret = geomGroup.RegeneratePath();
                if (ret == (int)CAMError.NoError)
                {
                    MessageBox.Show(
Process.App.Resources.RegenerationDone);
                }
                else
                {
                    MessageBox.Show(ErrorsManager.GetTextOfError(ret));
                }
                // Refreshes the node and its operations in all views, even after a failed
                // regeneration.
                Update();
            }
        }

        /// <summary>
        /// Regenerate the geometry of the GeometryGroup	
        /// </summary>
        private void btnRegenerate_ExecuteCommand(System.Object sender, ExecuteCommandEventArgs e)
        {
            GeometryGroup geomGroup = GetTag();
            if (geomGroup != null)
            {
                int ret = geomGroup.GenerateGeometry();
                if (ret == (int)CAMError.NoError)
                {
                    MessageBox.Show(Process.App.Resources.RegenerationDone);
                }
                else
                {
                    MessageBox.Show(ErrorsManager.GetTextOfError(ret));
                }
                // New geometry makes the existing operation paths stale, so children are marked
                // OutOfDate even when generation failed.
                geomGroup.SetChildrenStatus(CAMStatus.OutOfDate);

                Update();
            }
        }

        /// <summary>
        /// Edit the Geometry Group	
        /// </summary>
        private void btnEdit_ExecuteCommand(System.Object sender, ExecuteCommandEventArgs e)
        {
            // Without a GeometryGroup tag, such as a dummy, no dialog is opened.
            if (GetTag() == null)
                return;

            // create the UIGeometryGroup dialog
            UIGeometryGroup dlg = new UIGeometryGroup(this);
            // add it to the main frame of RobotStudio
            ToolWindowManager.Add("BtnCreateGeom", Process.App.Resources.EditGeometry, dlg, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
            // The selection preview is hidden while the dialog is open. This assumes the node was
            // selected before, so that Preview exists.
            Preview.Hide();
        }

        /// <summary>
        /// Delete the GeometryGroup and all its operations.	
        /// </summary>

        private void btnDelete_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            // display the confirm dialog
            DialogResult result = MessageBox.Show(
Process.App.Resources.DoYouWantToDeleteTheWholeNodeIncludingItsChildren, MainClass.App.DisplayName, MessageBoxButtons.OKCancel);
            // Any answer other than OK leaves the node and its children untouched.
            if (result == DialogResult.OK)
            {
                // delete the node
                btnDelete_DeleteNode(sender, e);
            }
        }

        /// <summary>
        /// Export the GeometryGroup in CAD format to Modeling -> Design -> My Library	
        /// </summary>
        private void btnExportToModeling_Export(object sender, ExecuteCommandEventArgs e)
        {
            GeometryGroup geomGroup = GetTag();
            if (geomGroup == null)
                return;

            try
            {
                // Takes a part name not yet in the station so the export does not clash with an
                // existing part.
                string newName = SyntaxChecker.GetUniquePartName(geomGroup.Name);

                GeometryHelper.AddBodiesToStation(newName, geomGroup.Entity.Bodies, true);

                MessageBox.Show(newName + " has been exported to modeling!");
            }
            catch (Exception)
            {
                // Any exception is only logged, so the user gets no message box when the export
                // fails.
                DRAVEVIO.Robotics.RobotStudio.Logger.AddMessage("Export Failed");
            }
        }
        /// <summary>
        /// Edit the FeatureCurve of the geometry group
        /// </summary>
        private void btnEditCurve_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            // The tag may be null, and that value is passed on to the editor unchecked.
            UCFeatureCurveEditor dlg = new UCFeatureCurveEditor(GetTag());
            ToolWindowManager.Add("BtnFratureCurveEditor", Process.App.Resources.EditFeatureCurves, dlg, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
        }

        /// <summary>
        /// Edit the path of the geometry group	
        /// </summary>
        private void btnEditRobotPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {

            GeometryGroup geomGroup = GetTag();
            if (geomGroup != null)
                MainClass.PathEditBridge.ShowPathEditor(geomGroup);
        }

        /// <summary>
        /// Reload the Path Editor	
        /// </summary>
        private void btnReloadRobotPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {

            GeometryGroup geomGroup = GetTag();
            if (geomGroup != null)
                MainClass.PathEditBridge.ReloadPath(geomGroup);
        }

        /// <summary>
        /// Show the Paths in RobotStudio	
        /// </summary>
        private void btnShowRobotPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            RefreshPathPreview();
        }

        /// <summary>
        /// Open the Simulation window	
        /// </summary>
        private void btnSimulation_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            GeometryGroup geomGroup = GetTag();
            if (geomGroup != null)
                MainClass.SimulationBridge.ShowSimulation(geomGroup);

        }
        #endregion

        /// <summary>
        /// Update the node and also the tool view and program view.
        /// </summary>
        public override void Update()
        {
            // Operations are shown in several views, so each child operation is refreshed
            // everywhere, not only under this node.
            base.Update();

            // update the corresponding node if the operation is also contained in tool view or program view
            foreach (NodeOperation child in this.Nodes)
            {
                NodeOperation.UpdateOperationInAllViews(child.GetTag());
            }

        }
    }
}
