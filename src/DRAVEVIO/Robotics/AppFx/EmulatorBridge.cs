/*
 * Opens and closes a docked emulator panel for a CAM object and keeps the rest of the UI out of
 * its way while the panel is open. ShowEmulator(CAMObject) gathers the playable operations and
 * stores the object. The parameterless ShowEmulator then builds the panel from that stored object,
 * so it needs an earlier call that set it. While the panel is open, the ribbon, the tree and the
 * path-edit player are disabled, and the panel's close callback turns them back on.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Process.Emulator;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;
namespace DRAVEVIO.Robotics.AppFx
{
	/// <summary>
	/// Interface for EmulatorBridge
	/// </summary>
	public class EmulatorBridge
	{        
        private UCEmulatorPanel _ctrl;
        private CAMObject _camObj;
        /// <summary>
        /// Filled only by ShowEmulator(CAMObject) and read again on close to find the tool model to
        /// hide; it holds operations whose Check() returned 0 and whose CAMPath has at least one
        /// node.
        /// </summary>
        private List<CAMOperation> _operationList;
        private bool _isActive = false;

        public List<CAMOperation> OperationList
        {
            get { return _operationList; }
        }
        public void ShowEmulator(CAMObject obj)
        {
            _camObj = obj;
            // A new list is made on each call, so operations from an earlier emulator session
            // don't carry over.
            _operationList = new List<CAMOperation>();
            // A workobject is walked two levels down: each child group, then that group's
            // operations. Groups and tools are walked one level, and a single operation is tested
            // on its own. Any other object type leaves the list empty, but the panel still opens.
            if (_camObj is CAMWorkobject) 
            {
                CAMWorkobject wobj =_camObj as CAMWorkobject;
                foreach (CAMObject child in wobj.Children)
                {
                    GeometryGroup geometryGroup = (GeometryGroup)child;
                    foreach (CAMOperation operation in geometryGroup.Children)
                    {
                        if (operation.Check() == 0 && operation.CAMPath.Count > 0)
                        {
                            _operationList.Add(operation);
                        }
                    }
                }
            }
            else if (_camObj is GeometryGroup || _camObj is CAMProgramGroup || _camObj is CAMTool)
            {
                CAMGroup geometryGroup = _camObj as CAMGroup;
                foreach (CAMOperation operation in geometryGroup.Children)
                {
                    if (operation.Check() == 0 && operation.CAMPath.Count > 0)
                    {
                        _operationList.Add(operation);
                    }
                }
            }
            else if (_camObj is CAMOperation)
            {
                CAMOperation operation = _camObj as CAMOperation;
                if (operation.Check() == 0 && operation.CAMPath.Count > 0)
                {
                    _operationList.Add(operation);
                }
            }
            this.ShowEmulator();
        }
        public void ShowEmulator()
        {
            this._isActive = true;
            string nodeName = _camObj.Name;
            this._ctrl = new UCEmulatorPanel(_camObj);
            this.BindEvent();
            this._ctrl.AddinID = "ADDIN_MACHINING_PLUS_ID";
            string tabText = string.Format("{0}: {1}", "Emu", nodeName);
            DRAVEVIO.Robotics.Process.UIControls.ToolWindowManager.Add("EmulatorWindowStringId", tabText, this._ctrl, System.Windows.Forms.DockStyle.Bottom, "ADDIN_MACHINING_PLUS_ID");
            // When path editing is open, its player is switched off and its tool model hidden, so
            // only the emulator drives the view; OnEmuClose switches both back on.
            if (MainClass.PathEditBridge.Active)
            {
                MainClass.PathEditBridge.PathEdit.EnablePlayer(false);
                if (MainClass.PathEditBridge.PathEdit.ToolPart != null)
                {
                    MainClass.PathEditBridge.PathEdit.ToolPart.Visible = false;
                }
            }
            UIHelper.EnableRibbonAndTree(false);
        }
        public void BindEvent()
        {
            if (this._ctrl != null)
            {
                // OnClose is assigned and replaces any earlier handler, while the handler is added
                // to SimRunOrPause on this newly built panel.
                this._ctrl.OnClose = new Action(this.OnEmuClose);
                this._ctrl.SimRunOrPause += new Action<bool>(this.OnSimRunOrPause);
            }
        }
        private void OnEmuClose()
        {
            this._isActive = false;
            // With an empty list there is no operation to take a tool from, so this guard keeps
            // the close path from indexing into it.
            if (_operationList.Count > 0)
            {
                (_operationList[0].ToolParent as CAMTool).GetPartModel(true).Visible = false;
            }
            UIHelper.EnableRibbonAndTree(true);
            if (MainClass.PathEditBridge.Active)
            {
                MainClass.PathEditBridge.PathEdit.EnablePlayer(true);
                if (MainClass.PathEditBridge.PathEdit.ToolPart != null)
                {
                    MainClass.PathEditBridge.PathEdit.ToolPart.Visible = true;
                }
            }
        }
        /// <summary>
        /// Receives true when the simulation starts running: path editing is disabled during a run
        /// and enabled again when it pauses.
        /// </summary>
        private void OnSimRunOrPause(bool run)
        {
            MainClass.PathEditBridge.PathEdit.Enabled = !run;
        }

	}
}
