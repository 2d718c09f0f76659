using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Simulation;
using DRAVEVIO.Robotics.MachiningApplication;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.Process.PathEdit;
using System;
namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// A Class that extends NodeCAM to contain a CAMWorkobject object
    /// </summary>
    public class NodeWorkobject : NodeCAM
    {

        #region Constructors
        /// <summary>
        /// Type tag used by the clipboard paste checks.
        /// </summary>
        public override CAMObjectType GetType()
        {
            return CAMObjectType.NodeWorkobject;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wobj">The Workobject corresponds to this NodeCAM</param>
        /// <param name="suff">Defines what text will be obtained for this node</param>
        public NodeWorkobject(CAMWorkobject wobj, NodeSuffixType suff)
            : base(wobj, NodeImageIndex.Workobject, suff)
        {
            // Only the Wrong status is shown; any other workobject status keeps the default
            // workobject icon.
            if (wobj.Status == CAMStatus.Wrong)
            {
                this.SetStatus(NodeStatus.Wrong);
            }
        }
        #endregion

        /// <summary>
        /// Get the CAMWorkobject of this node	
        /// </summary>
        /// <returns>The CAMWorkobject corresponding to this node</returns>
        public CAMWorkobject GetTag()
        {
            return _object as CAMWorkobject;
        }

        /// <summary>
        /// Respond to double clicking event, edit the CAMWorkobject in the UICAMWorkobject dialog	
        /// </summary>
        public override void OnDoubleClick()
        {
            btnEdit_ExecuteCommand(null, null);
        }

        /// <summary>
        /// Show the origin for the CAMWorkobject	
        /// </summary>
        public override void OnSelect()
        {
            // Selecting the node shows the workobject origin in the station, and deselecting it
            // hides the origin again.
            GetTag().Visible = true;
        }
        private void ClearGeometryPreview()
        {
            // Assumes all children are geometry group nodes; the cast throws for any other child
            // type.
            foreach (NodeGeometryGroup geomWrapper in this.Nodes)
            {
                geomWrapper.ClearPathPreview();

            }
        }
        /// <summary>
        /// Hide the origin for the CAMWorkobject	
        /// </summary>
        public override void OnUnselect()
        {
            GetTag().Visible = false;
            ClearGeometryPreview();
        }

        /// <summary>
        /// Delete the operations of this CAMWorkobject , and Delete the node 
        /// </summary>
        public override void OnDelete()
        {
            // Assumes the node always has a workobject tag; a null tag would throw on
            // GetAllOperations.
            CAMWorkobject wobj = GetTag();
            // get all the operations of this CAMWorkobject
            CAMOperation[] operations = wobj.GetAllOperations();
            // Removes every operation under the workobject from the tool and program views,
            // because base.OnDelete only removes this tree's node.
            for (int index = operations.Length - 1; index >= 0; index--)
            {
                CAMOperation operation = operations[index];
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
            // delete the CAMWorkobject node
            base.OnDelete();
            // Runs after removal so that no path drawings stay visible for the deleted workobject.
            ClearGeometryPreview();
        }

       

        /// <summary>
        /// Create a context menu for a CAMWorkobject node, can be extended
        /// </summary>
        protected override void CreatePopup()
        {
            // add edit button
            AddPopupButton("BtnEditGeometry", Process.App.Resources.Edit, 
                ResManager.GetImage("_08_Context_menu_Edit_16_16"), new ExecuteCommandEventHandler(this.btnEdit_ExecuteCommand));

            // add delete button
            AddPopupButton("BtnDeleteCAMObject", Process.App.Resources.Delete, 
                ResManager.GetImage("_09_Context_Menu_Delete_32_32"), new ExecuteCommandEventHandler(this.btnDelete_ExecuteCommand));

            // add copy button
            if (CanBeCopy())
                AddPopupButton("BtnCopy", Process.App.Resources.COPY, Resources.copy16, new ExecuteCommandEventHandler(btnCopy_Node));

            // add paste button
            if (CanBePasted())
                AddPopupButton("BtnPaste", Process.App.Resources.PASTE, Resources.paste16, new ExecuteCommandEventHandler(btnPaste_Node));

            // Separates the edit and clipboard items from the geometry actions.
            AddPopupSeparator(); //add separator

            //add regenerate geometry button
            AddPopupButton("BtnRegenerateGeometry", Process.App.Resources.RegenerateGeometry, 
                ResManager.GetImage("xx_regenerate_geometry_16_16"), new ExecuteCommandEventHandler(this.btnRegenerateGeometry_ExecuteCommand));

            // add export geometry button
            AddPopupButton("BtnExportGeometry", Process.App.Resources.ExportGeometry, 
                ResManager.GetImage("_19_Export_Curve_16_16"), new ExecuteCommandEventHandler(btnExportToModeling_Export));

            // Separates the geometry actions from the path actions.
            AddPopupSeparator();    // add separator

            // add regenerate path button
            AddPopupButton("BtnRegenerate", Process.App.Resources.RegeneratePath, 
                ResManager.GetImage("_16_Regenerate_16_16"), new ExecuteCommandEventHandler(btnRegeneratePath_ExecuteCommand));

            //add show robot path button
            AddPopupButton("BtnShowRobotPath", Process.App.Resources.ShowPath, 
                ResManager.GetImage("quicksim_verifypath_161"), new ExecuteCommandEventHandler(btnShowRobotPath_ExecuteCommand));


            // add simulate path button
            AddPopupButton("BtnSimulate", Process.App.Resources.SimulatePath, 
                ResManager.GetImage("simulation_16"), new ExecuteCommandEventHandler(OpenSimulation));

            // add edit path button
            AddPopupButton("BtnEditRobotPath", Process.App.Resources.EditPath, 
                ResManager.GetImage("robotpatheditor_16"), new ExecuteCommandEventHandler(btnEditRobotPath_ExecuteCommand));

        }

        #region "regenerate many"
        /// <summary>
        /// Regenerate geometry for all selected nodes
        /// </summary>
        public static void btnRegenerateGeometryMulti_ExecuteCommand(System.Object sender, ExecuteCommandEventArgs e)
        {
            CAMWorkobject wobj = null;
            int ret = 0;
            // Expects every selected node to be a NodeWorkobject; a mixed selection throws an
            // invalid cast.
            foreach (NodeWorkobject selectedNode in ONT.Instance.CurrentView.SelectedNodes)
            {
                wobj = selectedNode.GetTag();
                if (wobj != null)
                {
                    // Errors are logged for each workobject and the loop continues with the rest.
                    ret = wobj.GenerateGeometries();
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

        /// <summary>
        /// Regenerate path for all selected nodes	
        /// </summary>
        public static void btnRegeneratePathMulti_ExecuteCommand(System.Object sender, ExecuteCommandEventArgs e)
        {
            CAMWorkobject wobj = null;
            int ret = 0;
            foreach (NodeWorkobject selectedNode in ONT.Instance.CurrentView.SelectedNodes)
            {
                wobj = selectedNode.GetTag();
                if (wobj != null)
                {
                    // The same error handling as geometry regeneration, but with the path rebuilt
                    // for each workobject.
                    ret = wobj.RegeneratePath();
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
        /// Regnerate the geometry of the CAMWorkobject
        /// </summary>
        private void btnRegenerateGeometry_ExecuteCommand(System.Object sender, ExecuteCommandEventArgs e)
        {
            CAMWorkobject wobj = GetTag();
            if (wobj != null)
            {
                // Regenerates all the geometry under the workobject in one call.
                int ret = wobj.GenerateGeometries();
                if (ret == (int)CAMError.NoError)
                {
                    MessageBox.Show(
Process.App.Resources.RegenerationDone);
                }
                else
                {
                    MessageBox.Show(ErrorsManager.GetTextOfError(ret));
                }
                // Cascades the update to the child geometry groups and their operations, even
                // after an error.
                Update();
            }
        }

        /// <summary>
        /// regnerate the path of the CAMWorkobject
        /// </summary>
        private void btnRegeneratePath_ExecuteCommand(System.Object sender, ExecuteCommandEventArgs e)
        {
            CAMWorkobject wobj = GetTag();
            if (wobj != null)
            {
                // Rebuilds the paths for every operation under the workobject.
                int ret = wobj.RegeneratePath();
                if (ret == (int)CAMError.NoError)
                {
                    MessageBox.Show(
Process.App.Resources.RegenerationDone);
                }
                else
                {
                    MessageBox.Show(ErrorsManager.GetTextOfError(ret));
                }
                Update();
            }

        }

        /// <summary>
        /// Edit the CAMWorkobject	
        /// </summary>
        private void btnEdit_ExecuteCommand(System.Object sender, ExecuteCommandEventArgs e)
        {
            if (GetTag() == null)
                return;
            // create the dialog
            UICAMWorkobject dlg = new UICAMWorkobject(GetTag());
            // add the dialog to the main frame of RobotStudio
            ToolWindowManager.Add("BtnCreateWobj", Process.App.Resources.EditWorkObject, dlg, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
        }

        /// <summary>
        /// Delete the CAMWorkobject and its children
        /// </summary>
        private void btnDelete_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            // diaplay a confirm dialog 
            DialogResult result = MessageBox.Show(
Process.App.Resources.DoYouWantToDeleteTheWholeNodeIncludingItsChildren, MainClass.App.DisplayName, MessageBoxButtons.OKCancel);
            // Any answer other than OK leaves the node and its children untouched.
            if (result == DialogResult.OK)
            {
                btnDelete_DeleteNode(sender, e);
            }
        }

        /// <summary>
        /// Export the geometries in the CAMWorkobject to Modeling -> Design -> My Library	
        /// </summary>
        private void btnExportToModeling_Export(object sender, ExecuteCommandEventArgs e)
        {
            // The later null check inside the try block can never be false, because this early
            // return already handles a null tag.
            CAMWorkobject wobj = GetTag(); if (wobj == null)
                return;

            try
            {
                if (wobj != null)
                {
                    // Reports that there is nothing to export but still goes on; the loop below
                    // then has nothing to do.
                    if (wobj.Children.Count <= 0)
                        MessageBox.Show(wobj.Name + Process.App.Resources.HasNoValidGeometry);


                    // Children that are not geometry groups are skipped. Each exported group shows
                    // its own message.
                    foreach (CAMObject geom in wobj.Children)
                    {
                        GeometryGroup Geom = geom as GeometryGroup;
                        if (Geom != null)
                        {
                            string newName = SyntaxChecker.GetUniquePartName(Geom.Name);

                            GeometryHelper.AddBodiesToStation(newName, Geom.Entity.Bodies, true);

                            MessageBox.Show(newName + Process.App.Resources.HasBeenExportedToModeling);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // An exception stops the export at that group, so groups exported before it stay
                // in the station.
                DRAVEVIO.Robotics.RobotStudio.Logger.AddMessage("Export Failed");
            }
        }

        /// <summary>
        /// Edit the path of the CAMWorkobject	
        /// </summary>
        private void btnEditRobotPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CAMWorkobject wobj = GetTag();
            if (wobj == null) return;

            MainClass.PathEditBridge.ShowPathEditor(wobj);

        }

        /// <summary>
        /// Show the path in RobotStudio	
        /// </summary>
        private void btnShowRobotPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            // Refreshes the path preview of every child geometry group, so all operations under
            // the workobject are drawn.
            foreach (NodeGeometryGroup geomWrapper in this.Nodes)
            {
                geomWrapper.RefreshPathPreview();

            }

        }
        /// <summary>
        /// Get the quick simulate window 	
        /// </summary>
        private void OpenSimulation(object sender, ExecuteCommandEventArgs e)
        {
            CAMWorkobject wobj = GetTag();
            if (wobj != null)
                MainClass.SimulationBridge.ShowSimulation(wobj);
        }
        #endregion

        /// <summary>
        /// Update the node and also the tool view and program view.
        /// </summary>
        public override void Update()
        {
            base.Update();
            // Each child update also refreshes that child's operations in the tool view and
            // program view.
            foreach (NodeCAM geomGroup in Nodes)
            {
                geomGroup.Update();
            }
        }
    }
}
