/*
 * Tree node for a cutting tool whose child nodes are the operations that use it. Selecting it
 * shows the tool's part model and adds its tool data to the station selection, and unselecting
 * reverses both. Deleting removes its operations from the geometry and program views before the
 * base deletion, and Update also refreshes those operations in every view. Menu commands
 * regenerate, show, simulate or path-edit all operations of the tool.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Windows.Forms;

using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.UIControls;
using System.Collections;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class NodeTool : NodeCAM
    {        
        public override CAMObjectType GetType()
        {
            return CAMObjectType.NodeTool;
        }

        public NodeTool(CAMTool tool, NodeSuffixType suff) : base(tool, NodeImageIndex.Tooling, suff)
        {
        }

        public CAMTool GetTag()
        {
            return _object as CAMTool;
        }

        public override void OnSelect()
        {
            CAMTool tmpTool = GetTag();            
            // GetPartModel is called with true here, whereas OnUnselect reads PartModel directly
            // and checks it for null.
            tmpTool.GetPartModel(true).Visible = true;
            // The Contains check keeps the tool data from being added to the selection twice when
            // the node is selected again.
            if (tmpTool.ToolData != null && !Selection.SelectedObjects.Contains(tmpTool.ToolData))
                Selection.SelectedObjects.Add(tmpTool.ToolData);
        }

        public override void OnUnselect()
        {
            CAMTool tmpTool = GetTag();
            if (tmpTool.PartModel != null)
                tmpTool.PartModel.Visible = false;
            // Takes back the selection entry that OnSelect added for the tool data.
            Selection.SelectedObjects.Remove(tmpTool.ToolData);            
        }

        public override void OnDelete()
        {            
            CAMTool tool = this.GetTag();
            // Walked from the last index down. The operations' nodes in the geometry and program
            // views are removed here, while those in this tool view are this node's own children.
            for (int i = tool.Children.Count - 1; i >= 0; i--)
            {
                CAMOperation opr = tool.Children[i] as CAMOperation;
                NodeCAM node;
                node = ONT.Instance.GeometryView.FindNodeByObject(opr);
                if (node != null)
                    node.Remove();
                node = ONT.Instance.ProgramView.FindNodeByObject(opr);
                if (node != null)
                    node.Remove();
            }
            base.OnDelete();
        }

        public override void OnDoubleClick()
        {
            btnEdit_ExecuteCommand(null, null);
        }

        
        protected override void CreatePopup()
        {            
            this.AddPopupButton("BtnEditTool", DRAVEVIO.Robotics.Process.App.Resources.Edit, ResManager.GetImage("_08_Context_menu_Edit_16_16"), 
                btnEdit_ExecuteCommand);
            this.AddPopupButton("BtnDeleteCAMObject", DRAVEVIO.Robotics.Process.App.Resources.Delete, ResManager.GetImage("_09_Context_Menu_Delete_32_32"),
                btnDelete_ExecuteCommand);
            // added copy , paste option
            if (CanBeCopy())
                this.AddPopupButton("BtnCopy", DRAVEVIO.Robotics.Process.App.Resources.COPY, Resources.copy16, btnCopy_Node);
            if (CanBePasted())
                this.AddPopupButton("BtnPaste", DRAVEVIO.Robotics.Process.App.Resources.PASTE, Resources.paste16, btnPaste_Node);
            this.AddPopupSeparator();
            this.AddPopupButton("BtnRegenerate", DRAVEVIO.Robotics.Process.App.Resources.RegeneratePath, ResManager.GetImage("_16_Regenerate_16_16"), 
                btnRegenerateAll_ExecuteCommand);
            this.AddPopupButton("BtnShowRobotPath", DRAVEVIO.Robotics.Process.App.Resources.ShowPath, ResManager.GetImage("quicksim_verifypath_161"), btnShowRobotPath_ExecuteCommand);
            this.AddPopupButton("BtnSimulate", DRAVEVIO.Robotics.Process.App.Resources.SimulatePath, ResManager.GetImage("simulation_16"), 
                btnSimulation_ExecuteCommand);            
            this.AddPopupButton("BtnEditRobotPath", DRAVEVIO.Robotics.Process.App.Resources.EditPath, ResManager.GetImage("robotpatheditor_16"), 
                btnEditRobotPath_ExecuteCommand);
        }

        private void btnEdit_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            if (GetTag() == null) return;
            UITool ui = new UITool(GetTag());
            ToolWindowManager.Add("BtnCreateTool", DRAVEVIO.Robotics.Process.App.Resources.EditTool, ui, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
        }

        private void btnDelete_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            DialogResult result = MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.DoYouWantToDeleteTheWholeNodeIncludingItsChildren,
                                       MainClass.App.DisplayName, MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                this.btnDelete_DeleteNode(sender, e);
            }
            
        }

        private int GeneratePath()
        {
            // Returns 0 when all operations generate or there are none; the first non-zero code
            // stops the loop and is returned.
            int nErr = 0;

            NodeOperation opr;
            foreach (NodeCAM node in this.Nodes)
            {
                opr = node as NodeOperation;
                if (opr != null)
                {
                    nErr = opr.GetTag().GenerateOperation();
                    if (nErr != 0)
                        break;
                }

            }
            return nErr;
        }

        /// <summary>
        /// Static handler for a multiple selection: each selected tool's operations are
        /// regenerated, a failure is logged for that tool and the loop moves on, then one
        /// completion message is logged and the tree status is updated.
        /// </summary>
        public static void btnRegenerateAllMulti_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            NodeTool tool;
            ICollection nodes = ONT.Instance.CurrentView.SelectedNodes; 
            int nErr;
            foreach (NodeCAM node in nodes)
            {

                tool = node as NodeTool;
                nErr = tool.GeneratePath();
                if (nErr != 0)
                    DRAVEVIO.Robotics.Process.App.RALogger.Error(ErrorsManager.GetTextOfError(nErr));
            }
            DRAVEVIO.Robotics.Process.App.RALogger.Info(DRAVEVIO.Robotics.Process.App.Resources.RegenerationDone);
            ONT.Instance.UpdateStatus();
        }


        private void btnRegenerateAll_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {            
            // Single-tool regeneration reports its result in a message box, and only the first
            // error code reaches the user.
            int nErr = this.GeneratePath();
            if(nErr == 0)
               System.Windows.Forms.MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.RegenerationDone);
            else
                System.Windows.Forms.MessageBox.Show(ErrorsManager.GetTextOfError(nErr));
            // The status refresh runs whether or not generation failed.
            ONT.Instance.UpdateStatus();       
        }

        private void btnEditRobotPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CAMTool tool = GetTag();
            if (tool != null)
            {
                MainClass.PathEditBridge.ShowPathEditor(tool);
            }            
        }

        private void btnShowRobotPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            // Show Path redraws every child operation's preview and creates any that do not exist
            // yet.
            RefreshPathPreview();
        }

        private void btnSimulation_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {            
            CAMTool tool = GetTag();
            if(tool != null)
                MainClass.SimulationBridge.ShowSimulation(tool);
        }

        public void RefreshPathPreview()
        {
            foreach (NodeOperation node in this.Nodes)
            {
                node.RefreshPreview();
            }
        }

        public override void Update()
        {
            // After the base update, each child operation is refreshed in the geometry, tool and
            // program views so that their displays match the tool.
            base.Update();
            foreach (NodeOperation node in this.Nodes)
            {
                NodeOperation.UpdateOperationInAllViews(node.GetTag());
            }
        }
    }
}
