/*
 * Tree node for a program group whose child nodes are its operation nodes. Selecting the group
 * redraws every child preview and updates the path editor when it is active; unselecting clears
 * them. Deletion first repairs home position links with other programs, then removes the group's
 * operations from the geometry and tool views before the base deletion. The context menu offers
 * edit, delete with confirmation, regeneration across a multiple selection, simulation, path
 * editing and RAPID export, plus FBW export entries when their library file exists.
 */
using DRAVEVIO.Robotics.AppFx;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using ICollection = System.Collections.ICollection;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class NodeProgramGroup : NodeCAM
    {
        public NodeProgramGroup(CAMProgramGroup tool, NodeSuffixType suff)
            : base(tool, NodeImageIndex.Program, suff)
        {
        }

        public CAMProgramGroup GetTag()
        {
            return _object as CAMProgramGroup;
        }

        public void ClearPathPreview()
        {
            // Every child is treated as an operation node and its drawn path is cleared; the
            // preview objects themselves are kept.
            foreach (NodeOperation node in this.Nodes)
            {
                node.ClearPreview();
            }
        }

        public void RefreshPathPreview()
        {
            // Each child redraws its own preview and creates one on first use.
            foreach (NodeOperation node in this.Nodes)
            {
                node.RefreshPreview();
            }
        }

        public override void OnSelect()
        {
            // Previews are drawn before the path editor is updated, and the editor receives the
            // group itself.
            RefreshPathPreview();
            CAMProgramGroup tmpOp = this.GetTag();
            if (tmpOp != null && (MainClass.PathEditBridge.Active))
            {
                MainClass.PathEditBridge.UpdatePathEditor(tmpOp, false, true);
            }
        }

        public override void OnUnselect()
        {
            // Unselecting clears all child previews, whereas an operation node on its own only
            // hides its preview.
            ClearPathPreview();
        }

        public override void OnDelete()
        {
            CAMProgramGroup programGroup = GetTag(); 
            // A group with a Start-type home position is the source for the other programs whose
            // IDs are in its subscriber list.
            if (programGroup.enableHome && programGroup.hp.IsType(HomePosition.PosType.Start))
            {
                foreach (int prgID in programGroup.hp.SubscriberList)
                {
                    CAMProgramGroup prgSubscriber;
                    // Each subscriber becomes a Start source itself and is saved through
                    // UpdateProgram, so it stops depending on the group being deleted.
                    prgSubscriber = CAMSetup.Instance.FindProgramByID(prgID);
                    if (prgSubscriber != null)
                    {
                        prgSubscriber.hp.SetType(HomePosition.PosType.Start);
                        CAMSetup.Instance.UpdateProgram(prgSubscriber);
                    }
                    else
                    {
                        // A missing subscriber abandons the whole deletion: subscribers already
                        // handled keep their Start type and the list is not cleared.
                        MessageBox.Show("Fail to delete program!");
                        return;
                    }
                }
                // Emptied only after every subscriber has been converted.
                programGroup.hp.SubscriberList.Clear();
            }
            else if (programGroup.enableHome && programGroup.hp.IsType(HomePosition.PosType.End))
            {
                // An End-type group is a subscriber, so it is taken off its source program's list
                // and the source is saved.
                CAMProgramGroup prgSource = CAMSetup.Instance.FindSourceProgramByID(programGroup.ProgramID); 
                if (prgSource != null)
                {
                    prgSource.hp.RemoveProgramFromSubscribeList(programGroup.ProgramID);
                    CAMSetup.Instance.UpdateProgram(prgSource);
                }
                else
                {
                    // When no source program is found, the deletion stops before any node is
                    // removed.
                    MessageBox.Show("Fail to delete program!");
                    return;
                }

            }

            // Decremented on every deletion that gets this far, whether or not enableHome is set.
            HomePosition.hpCount--;
            CAMProgramGroup pg = GetTag();
            // Children are walked from the last index down so the index stays valid if the list
            // shrinks. Only the geometry and tool view nodes are removed here, because in this
            // view the operations are children of this node.
            for (int i = pg.Children.Count - 1; i >= 0; i--)
            {
                CAMOperation opr = pg.Children[i] as CAMOperation;
                NodeCAM node;
                node = ONT.Instance.GeometryView.FindNodeByObject(opr);
                if (node != null)
                    node.Remove();
                node = ONT.Instance.ToolView.FindNodeByObject(opr);
                if (node != null)
                    node.Remove();
            }
            // The base deletion runs after the other views are cleaned up, and the child previews
            // are cleared last.
            base.OnDelete();
            ClearPathPreview();
        }

        public override void OnDoubleClick()
        {
            // Double-click opens the same edit window as the Edit entry.
            btnEdit_ExecuteCommand(null, null);
        }

        public override CAMObjectType GetType()
        {
            return CAMObjectType.NodeProgramGroup;
        }

        protected override void CreatePopup()
        {
            this.AddPopupButton("BtnEditPG", DRAVEVIO.Robotics.Process.App.Resources.Edit, ResManager.GetImage("_08_Context_menu_Edit_16_16"), 
                btnEdit_ExecuteCommand);
            this.AddPopupButton("BtnDeleteCAMObject", DRAVEVIO.Robotics.Process.App.Resources.Delete, ResManager.GetImage("_09_Context_Menu_Delete_32_32"),
                btnDelete_ExecuteCommand);
            // added copy , paste option
            if (CanBeCopy())
                this.AddPopupButton("BtnCopy", DRAVEVIO.Robotics.Process.App.Resources.COPY, Resources.copy16, btnCopy_Node);
            if (CanBePasted())
                this.AddPopupButton("BtnPaste", DRAVEVIO.Robotics.Process.App.Resources.PASTE, Resources.paste16, btnPaste_Node);
            this.AddPopupSeparator();
            // The Regenerate entry uses the static multi-selection handler, so it acts on every
            // selected program group, not only this one.
            this.AddPopupButton("BtnRegenerate", DRAVEVIO.Robotics.Process.App.Resources.RegeneratePath, ResManager.GetImage("_16_Regenerate_16_16"), 
                btnRegenerateAllMulti_ExecuteCommand);
            this.AddPopupButton("BtnSimulate", DRAVEVIO.Robotics.Process.App.Resources.SimulatePath, ResManager.GetImage("simulation_16"), 
                btnSimulation_ExecuteCommand);
            this.AddPopupButton("BtnPathEditor", DRAVEVIO.Robotics.Process.App.Resources.EditPath, ResManager.GetImage("robotpatheditor_16"), 
                btnPathEditor_ExecuteCommand);
            AddPopupSeparator();

            this.AddPopupButton("BtnExport", DRAVEVIO.Robotics.Process.App.Resources.ExportRAPID, ResManager.GetImage("exportrapid_16"), btnExport_ExecuteCommand);

            // The two FBW export entries appear only if the file at FBWDelegate.ExportDllPath
            // exists when the menu is built.
            if (System.IO.File.Exists(FBWDelegate.ExportDllPath))
            {
                this.AddPopupButton("BtnExportFBWRobotPath", DRAVEVIO.Robotics.Process.App.Resources.ExportRAPIDFBWRobotPath, ResManager.GetImage("exportrapid_16"),
                    btnExportFBWRobotPath_ExecuteCommand);
                this.AddPopupButton("BtnExportFBWSearchPath", DRAVEVIO.Robotics.Process.App.Resources.ExportRAPIDFBWSearchPath, ResManager.GetImage("exportrapid_16"),
                    btnExportFBWSearchPath_ExecuteCommand);
            }
        }

        private void btnEdit_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {           
            if (GetTag() == null) return;
            // Unlike the operation editor, this window receives the program group object rather
            // than the node.
            UIProgramGroup ui = new UIProgramGroup(GetTag());
            ToolWindowManager.Add("BtnCreateProgram", DRAVEVIO.Robotics.Process.App.Resources.EditProgramGroup, ui, DockStyle.Right, "ADDIN_MACHINING_PLUS_ID");
        }

        private void btnDelete_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            // Asks for OK or Cancel; any answer other than OK leaves the node and its children in
            // place.
            DialogResult result = MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.DoYouWantToDeleteTheWholeNodeIncludingItsChildren,
                                       MainClass.App.DisplayName, MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                this.btnDelete_DeleteNode(sender, e);
            }
            
        }

        private void btnPathEditor_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CAMProgramGroup PG = GetTag();
            if (PG != null)
            {
                MainClass.PathEditBridge.ShowPathEditor(PG);
            }
        }

        private void btnSimulation_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {            
            CAMProgramGroup PG = GetTag();
            if (PG != null)
                MainClass.SimulationBridge.ShowSimulation(PG);
            
        }

        private void btnExport_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CAMProgramGroup program = GetTag();
            if (program != null)
                ExportBridge.Export(program, true);
        }
        private void btnExportFBWRobotPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CAMProgramGroup program = GetTag();
            if (program != null)
                FBWDelegate.ExportRapidRobotPath(program);
        }

        private void btnExportFBWSearchPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CAMProgramGroup program = GetTag();
            if (program != null)
                FBWDelegate.ExportRapidSearchPath(program);
        }

        /// <summary>
        /// Returns 0 when every operation generates, or when there are none. Otherwise generation
        /// stops at the first failing operation and returns its error code, so later operations are
        /// not regenerated.
        /// </summary>
        private int GeneratePath()
        {
            int nErr = 0;

            NodeOperation opr;
            foreach (NodeCAM node in this.Nodes)
            {
                opr = node as NodeOperation;
                if (opr != null)
                {
                    // Child nodes that are not operation nodes fail the cast and are skipped.
                    nErr = opr.GetTag().GenerateOperation();
                    if (nErr != 0)
                        break;
                }

            }
            return nErr;
        }

        /// <summary>
        /// Selected nodes that are not a NodeProgramGroup are skipped; a failure in one group is
        /// logged and the other groups are still processed.
        /// </summary>
        public static void btnRegenerateAllMulti_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            NodeProgramGroup tool;
            ICollection nodes = ONT.Instance.CurrentView.SelectedNodes;
            int nErr;
            foreach (NodeCAM node in nodes)
            {

                tool = node as NodeProgramGroup;
                if (tool == null)
                    continue;
                nErr = tool.GeneratePath();
                if (nErr != 0)
                    DRAVEVIO.Robotics.Process.App.RALogger.Error(ErrorsManager.GetTextOfError(nErr));
            }
            DRAVEVIO.Robotics.Process.App.RALogger.Info(DRAVEVIO.Robotics.Process.App.Resources.RegenerationDone);
            ONT.Instance.UpdateStatus();
        }
    }
}
