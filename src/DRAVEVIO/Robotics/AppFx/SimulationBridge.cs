/*
 * Runs a robot simulation for the CAM operations under a selected object and keeps it in step with
 * the path editor. ShowSimulation(CAMObject) collects the valid operations into _operationList and
 * recalculates their robot paths. It then sets up kinematics from the first operation's settings,
 * turns each CAMPath into a SimPathProcedure of move instructions, and opens the simulator with a
 * UCProcessBar whose events call back into this class. _operationList, _paths and _ctrl are shared
 * by all later calls, so the other public methods expect ShowSimulation to have run first. The
 * virtual-controller RAPID program is generated when the simulation opens and again on each
 * recalculation, and OnSimClose reverses the UI changes made on opening.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.MachiningApplication;

using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Simulation;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Motion;

using DRAVEVIO.Robotics.MachiningPlus;



namespace DRAVEVIO.Robotics.AppFx
{
    public class SimulationBridge
    {
        private Simulation _simulate;
        /// <summary>
        /// Created on first use from the active station's active task, so a station must be open at
        /// that moment; the same instance is reused afterwards.
        /// </summary>
        public Simulation Simulate
        {
            get
            {
                if (_simulate == null)
                {
                    Mechanism me = Station.ActiveStation.ActiveTask.Mechanism;
                    _simulate = new Simulation(me, CAMSetup.Instance.StationSettings.ExAxisList);
                }
                return _simulate;

            }
        }

        private CAMObject _camObj;
        private List<CAMOperation> _operationList;

        private UCProcessBar _ctrl;
        /// <summary>
        /// Set once every check in ShowSimulation has passed, and cleared by OnSimClose.
        /// </summary>
        private bool _isActive = false;

        public bool Active
        {
            get
            {
                return _isActive;
            }
        }

        public List<CAMOperation> OperationList
        {
            get
            {
                return _operationList;
            }
        }

        /// <summary>
        /// Holds one procedure per entry of _operationList, in the same order, and AddTargets
        /// relies on that index match. It is set to null when the simulation closes, which forces a
        /// rebuild on the next opening.
        /// </summary>
        private List<DRAVEVIO.Robotics.Process.Simulation.SimPathProcedure> _paths = new List<DRAVEVIO.Robotics.Process.Simulation.SimPathProcedure>();

        public SimulationBridge()
        {

        }

        /// <summary>
        /// Runs when the simulation stops. For operation i it reads the simulator's path node i and
        /// marks robot target j as colliding exactly when edit point j has the KIN_ERR bit set; an
        /// error value combining KIN_ERR with another bit still counts. It needs path nodes in
        /// operation order and at least as many points as targets.
        /// </summary>
        private void UpdateRobotpathAndPreview()
        {
            for (int oprIndex = 0; oprIndex < _operationList.Count; oprIndex++)
            {
                PathNode pn = this.Simulate.QuickSimulator.Data.PathNodes[oprIndex];
                List<RobotTarget> robotTargets = _operationList[oprIndex].GetOperationData().RobotTargets;
                for (int dataIndex = 0; dataIndex < robotTargets.Count; dataIndex++)
                {
                    EditPoint point = pn.Points[dataIndex];
                    if (((Errortype)point.mError & Errortype.KIN_ERR) == Errortype.KIN_ERR)
                    {
                        robotTargets[dataIndex].Collision = true;
                    }
                    else
                    {
                        robotTargets[dataIndex].Collision = false;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only operations whose Check() returns 0 and whose CAMPath is non-empty. A work
        /// object contributes the operations of each of its geometry groups, the three group types
        /// contribute their direct children, and an operation contributes itself. Any other object
        /// type leaves the list empty, which the private overload then reports.
        /// </summary>
        public void ShowSimulation(CAMObject obj)
        {
            _camObj = obj;
            this._operationList = new List<CAMOperation>();
            if (_camObj is CAMWorkobject)
            {
                foreach (GeometryGroup grp in
                    (_camObj as CAMWorkobject).Children)
                {
                    foreach (CAMOperation opr in grp.Children)
                    {
                        if (opr.Check() == 0 && opr.CAMPath.Count > 0)
                        {
                            this._operationList.Add(opr);
                        }
                    }
                }
            }
            else if (_camObj is GeometryGroup || _camObj is CAMProgramGroup || _camObj is CAMTool)
            {
                foreach (CAMOperation opr in
                    (_camObj as CAMGroup).Children)
                {
                    if (opr.Check() == 0 && opr.CAMPath.Count > 0)
                    {
                        this._operationList.Add(opr);
                    }
                }
            }
            else if (_camObj is CAMOperation)
            {
                CAMOperation opr = _camObj as CAMOperation;
                if (opr.Check() == 0 && opr.CAMPath.Count > 0)
                {
                    this._operationList.Add(opr);
                }
            }
            ShowSimulation();
        }

        /// <summary>
        /// The checks run in this order: open station, then robot path and operation count, then
        /// controller readiness. Each failure shows a message and returns before the simulator is
        /// configured. Every listed operation is recalculated before the path checks, so those
        /// checks see the recalculated data.
        /// </summary>
        private void ShowSimulation()
        {
            if (!StationEntity.CheckStation())
            {
                System.Windows.Forms.MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.TXT_WARNING_PLEASE_OPEN_STATION_FIRST);
                return;
            }
            foreach (CAMOperation opr in _operationList)
            {
                Recalculate(opr);
            }
            if (_camObj is CAMOperation)
            {
                CAMOperation opr = _camObj as CAMOperation;
                OperationData data = opr.GetOperationData();
                if (data.ToolPath == null || data.ToolPath.Count <= 0)
                {
                    System.Windows.Forms.MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.TXT_WARNING_NO_ROBOTPATH);
                    return;
                }
                else if (opr.CAMPath == null || opr.CAMPath.Count <= 0)
                {
                    System.Windows.Forms.MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.TXT_WARNING_NO_ROBOTPATH);
                    return;
                }
                else if (_operationList.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.PleaseCreateOperationFirst);
                    return;
                }
            }
            else
            {
                if (_operationList.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.PleaseCreateOperationFirst);
                    return;
                }
            }
            if (!SimulationGlobal.VCControllerReady())
            {
                System.Windows.Forms.MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.TXT_WARNING_CONTROL_IS_NOT_READY);
                return;
            }

            Mechanism me = Station.ActiveStation.ActiveTask.Mechanism;

            StationSetting stSetting = CAMSetup.Instance.StationSettings;

            // Kinematics use only the first operation's tool and work object. A robot-held work
            // object comes from that operation's settings; otherwise the station's Wobj0 is used.
            PathConvertSettings pSetting = _operationList[0].GetPathConvertSetting();

            Kin kinSimulation = new Kin();
            kinSimulation.DefineRobotDH(me);
            kinSimulation.SetTool(pSetting.ToolData, me);
            if (pSetting._robotConfigSettings.WorkObject.RobotHold)
            {
                kinSimulation.SetWorkObject(pSetting._robotConfigSettings.WorkObject, me);
            }
            else
            {
                kinSimulation.SetWorkObject(stSetting.Wobj0, me);
            }
            (_operationList[0].ToolParent as CAMTool).GetPartModel(true).Visible = true;
            kinSimulation.PrepareIKCalculation();


            _isActive = true;
            Simulate.QuickSimulator.SetMechanism(me, stSetting.ExAxisList);
            Simulate.QuickSimulator.kin = kinSimulation;
            // Paths are rebuilt when the simulation asks for it or when none exist yet, for
            // example after OnSimClose has set _paths to null. Otherwise the loaded paths are kept
            // and only the simulation is reset.
            if (Simulate.NeedRecalculation || (_paths == null || _paths.Count == 0))
            {
                _paths = CreatePaths();
                // The simulator gets a new list that holds the same procedure objects. Edits that
                // AddTargets makes to a procedure's Instructions therefore reach it, but later
                // changes to the _paths list itself do not.
                List<SimPathProcedure> paths1 = new List<SimPathProcedure>(_paths);
                Simulate.QuickSimulator.Setpath(paths1);
                Simulate.NeedRecalculation = false;
            }
            else
            {
                Simulate.Reset();
            }
            Simulate.QuickSimulator.Setconfig(pSetting._targetConfigSettings.Config.config);
            string text = _camObj.Name;

            // The bar is sized from the total robot targets across all listed operations; for
            // example, operations with 12 and 8 targets pass 20, together with the operation
            // count.
            int targetsCount = 0;
            foreach (CAMOperation opr in _operationList)
            {
                targetsCount += opr.RobotTargets.Count;
            }
            // A new bar is created on each opening, and its events are bound to this instance's
            // handlers, so recalculation, trackbar moves, stops and closing all come back here.
            _ctrl = new UCProcessBar(0);
            _ctrl.OnClose = new System.Action(OnSimClose);
            _ctrl.Recalculate += new EventHandler(UpdateSimulation);
            _ctrl.TrackBarUpdated += new System.Action<int, int>(_updatePathEdit);
            _ctrl.SimRunOrPause += new Action<bool>(OnSimRunOrPause);
            _ctrl.PreviewCheckChanged += new Action<bool>(PreviewCheckChanged);
            _ctrl.SimulationStopped = new Action(UpdateRobotpathAndPreview);
            _ctrl.SetSimulate(Simulate);
            _ctrl.SetControl(targetsCount, _operationList.Count);
            _ctrl.RefreshUI();

            String strZone = CAMSetup.Instance.RapidGenerator._ExportSettings.exportUserDefinedAtts.Zone;
            _ctrl.UpdateVCSimParam(null, null, strZone, null);
            // The RAPID files are generated after Prepare and before Show. A failed name check
            // inside the export only shows a message, so the simulation still opens.
            Simulate.Prepare();
            ExportVCRapid();
            Simulate.Show(string.Format("{0}: {1}", DRAVEVIO.Robotics.Process.App.Resources.Simulate, text), _ctrl, "ADDIN_MACHINING_PLUS_ID");
            // While the simulation is open, the path editor's player is disabled, its tool part is
            // hidden, and the ribbon and tree are locked; OnSimClose reverses each of these.
            if (MainClass.PathEditBridge.Active)
            {
                MainClass.PathEditBridge.PathEdit.EnablePlayer(false);
                if (MainClass.PathEditBridge.PathEdit.ToolPart != null)
                    MainClass.PathEditBridge.PathEdit.ToolPart.Visible = false;
            }
            UIHelper.EnableRibbonAndTree(false);
            
        }

        private void ExportVCRapid()
        {
            // A non-empty string from the duplicate-name check is the message shown to the user,
            // and no files are written.
            string ret = ExportBridge.CheckDuplicateName(CAMSetup.Instance.RapidGenerator, true);
            if (ret != string.Empty)
            {
                System.Windows.Forms.MessageBox.Show(ret);
                return;
            }
            if (_operationList.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No CAMOperation Found!");
                return;
            }
            // All operations go into one program group, which takes its tool data from the first
            // operation.
            ProgramGroupData pgd = new ProgramGroupData();
            pgd.ProgName = "Program 1";
            pgd.ToolData = this._operationList[0].GetPathConvertSetting().ToolData;
            
            if (_camObj is CAMProgramGroup)
            {
                CAMProgramGroup progroup = (CAMProgramGroup)_camObj;
                if (progroup.enableHome)
                {
                    CAMOperation operation = _operationList[0];
                    CAMInstructionNode node = ExportBridge._CreateHomePositionInstruction(progroup, 1);
                    // Home instructions go in only for the export: one at the start of the first
                    // operation and one at the end of the last. They are removed again after
                    // generation, also when it fails, so CAMPath is left as before.
                    operation.CAMPath.Insert(0, node);
                    operation = _operationList[_operationList.Count - 1];
                    node = ExportBridge._CreateHomePositionInstruction(progroup, 2);
                    operation.CAMPath.Add(node);
                }
            }

            int i = 0;
            foreach (CAMOperation operation in _operationList)
            {
                OperationData oprData = operation.GetOperationData();
                // Each operation's data is renamed from its OperationID before export, and the
                // name stays on the data afterwards.
                oprData.OperationName = "Opeartion " + operation.OperationID;
                // The nodes are named as the export names them.
                oprData.UpdateNodeNames();
                pgd.Add(oprData);
                i++;
            }
            try
            {
                ExportBridge.GenerateVCRapidFiles(pgd);
            }
            finally
            {
                // An exception from generation still propagates after this cleanup.
                if (_camObj is CAMProgramGroup)
                {
                    CAMProgramGroup progroup = (CAMProgramGroup)_camObj;
                    if (progroup.enableHome)
                    {
                        // With a single operation, both removals act on the same CAMPath. For
                        // example, 3 nodes grow to 5; RemoveAt(0) leaves 4, and removing index 3
                        // drops the appended home node, restoring the original 3.
                        CAMOperation operation = _operationList[0];
                        operation.CAMPath.RemoveAt(0);
                        operation = _operationList[_operationList.Count - 1];
                        operation.CAMPath.RemoveAt(operation.CAMPath.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Maps MoveJ to free motion, MoveL to linear and MoveC to circular; any other move type
        /// falls back to inverse kinematics.
        /// </summary>
        private MotionType trans(MoveType movetype)
        {
            MotionType motionType = MotionType.InverseKinematics;

            switch (movetype)
            {
                case MoveType.MoveJ:
                    motionType = MotionType.FreeMotion;
                    break;
                case MoveType.MoveL:
                    motionType = MotionType.Linear;
                    break;
                case MoveType.MoveC:
                    motionType = MotionType.Circular;
                    break;
                default:
                    motionType = MotionType.InverseKinematics;
                    break;
            }

            return motionType;
        }

        /// <summary>
        /// Copies a robot target into an edit point. Both matrices pass through
        /// TargetInfoHelper.MatMM2M before being stored, joints are copied into a new array, and
        /// external flags and angles start as copies of the operation data's lists. The target's
        /// external-axis values then overwrite the leading angles; two axis values replace
        /// ExAngles[0] and ExAngles[1] and keep the rest, so ExAngles must be at least as long as
        /// ExAxisValues.
        /// </summary>
        public static void UpdataEditpoint(OperationData oprData, EditPoint point, RobotTarget target)
        {
            Matrix4 mat = target.Mat;
            DRAVEVIO.Robotics.Process.Machining.TargetInfoHelper.MatMM2M(ref mat);
            point.Mat = mat;

            Matrix4 mat2 = target.MatInRobotFrame;
            DRAVEVIO.Robotics.Process.Machining.TargetInfoHelper.MatMM2M(ref mat2);
            point.MatInWobj0 = mat2;

            point.Intype = target.ErrorType;

            point.Joints = new double[target.SimJoints.Length];
            for (int i = 0; i < target.SimJoints.Length; i++)
            {
                point.Joints[i] = target.SimJoints[i];
            }

            point.ExFlags = oprData.ExFlags.ToArray();
            point.ExAngles = oprData.ExAngles.ToArray();
            for (int i = 0; i < target.ExAxisValues.Length; i++)
            {
                point.ExAngles[i] = target.ExAxisValues[i];
            }

        }

        /// <summary>
        /// Inserts simulation instructions for new robot nodes directly after refPoint in the given
        /// operation's procedure. Their targets are named from the procedure's next free Target_
        /// number, and each gets the instruction index it lands on. Any exception, such as an
        /// operationIndex outside _paths, is logged and not rethrown.
        /// </summary>
        public void AddTargets(int operationIndex, OperationData oprData, EditPoint refPoint, List<RobotInstructionNode> list)
        {
            try
            {
                SimPathProcedure path = _paths[operationIndex];
                int minValidNameIndex = path.MinValidNameIndex;

                int insIndex = refPoint.instructionindex + 1;
                List<SimMoveInstruction> SimMoveInstruction = new List<SimMoveInstruction>();
                foreach (RobotInstructionNode node in list)
                {
                    SimMoveInstruction rur = new SimMoveInstruction(trans(node.MotionType));
                    if (node.Target1 != null)
                    {
                        rur.Target1 = new EditPoint(insIndex, true, "Target_" + minValidNameIndex);
                        minValidNameIndex++;
                        UpdataEditpoint(oprData, rur.Target1, node.Target1);
                    }
                    if (node.Target2 != null)
                    {
                        rur.Target2 = new EditPoint(insIndex, false, "Target_" + minValidNameIndex);
                        minValidNameIndex++;
                        UpdataEditpoint(oprData, rur.Target2, node.Target2);
                    }
                    SimMoveInstruction.Add(rur);
                    insIndex++;
                }
                path.MinValidNameIndex = minValidNameIndex;
                path.Instructions.InsertRange(refPoint.instructionindex + 1, SimMoveInstruction);


                // After the loop, insIndex points past the inserted block, so only the
                // instructions that followed are shifted. For example, with refPoint at index 4
                // and two new nodes, the new nodes take 5 and 6 and insIndex ends at 7. The
                // instructions formerly at 5 and beyond now start at 7, and their target indices
                // are raised by 2.
                int addLenth = list.Count;
                for (int i = insIndex; i < path.Instructions.Count; i++)
                {
                    SimMoveInstruction rur = path.Instructions[i];
                    if (rur.Target1 != null)
                    {
                        rur.Target1.instructionindex += addLenth;
                    }
                    if (rur.Target2 != null)
                    {
                        rur.Target2.instructionindex += addLenth;
                    }
                }
                // The simulator holds these same procedure objects, so UpdatePaths is called on it
                // rather than setting the paths again.
                this.Simulate.QuickSimulator.UpdatePaths();
                if( _ctrl != null)
                    _ctrl.RefreshUI();
            }
            catch (Exception ex)
            {
                Logger.AddMessage(new LogMessage(ex.ToString(), LogMessageSeverity.Error));
            }
            
        }

        /// <summary>
        /// Builds one procedure from an operation's nodes, skipping SetProcessParameter nodes.
        /// insIndex counts only the kept nodes, so each edit point's index equals its instruction's
        /// position in the list. Names continue from the procedure's MinValidNameIndex, one per
        /// target, so a node with two targets uses two numbers. The next free number is stored back
        /// for AddTargets.
        /// </summary>
        private SimPathProcedure TransRobotPathToSiPath(OperationData oprData, IEnumerable<RobotInstructionNode> list, string name)
        {
            SimPathProcedure pathProcedure = new SimPathProcedure(name);
            int minValidNameIndex = pathProcedure.MinValidNameIndex;
            int insIndex = 0;
            foreach (RobotInstructionNode node in list)
            {
                if (node.ProcessType != ProcessType.SetProcessParameter)
                {
                    SimMoveInstruction item = new SimMoveInstruction(trans(node.MotionType));
                    if (node.Target1 != null)
                    {
                        item.Target1 = new EditPoint(insIndex, true, "Target_" + minValidNameIndex);
                        minValidNameIndex++;
                        UpdataEditpoint(oprData, item.Target1, node.Target1);
                    }
                    if (node.Target2 != null)
                    {
                        item.Target2 = new EditPoint(insIndex, false, "Target_" + minValidNameIndex);
                        minValidNameIndex++;
                        UpdataEditpoint(oprData, item.Target2, node.Target2);
                    }
                    insIndex++;
                    pathProcedure.Instructions.Add(item);
                }
            }
            pathProcedure.MinValidNameIndex = minValidNameIndex;
            return pathProcedure;
            
        }

        /// <summary>
        /// Rebuilds the procedures from each listed operation's current CAMPath, in list order.
        /// </summary>
        private List<SimPathProcedure> CreatePaths()
        {
            List<SimPathProcedure> paths = new List<SimPathProcedure>();
            foreach (CAMOperation opr in _operationList)
            {
                IEnumerable<RobotInstructionNode> rw = opr.CAMPath;

                if (rw != null)
                {
                    OperationData oprData = opr.GetOperationData();
                    SimPathProcedure path = TransRobotPathToSiPath(oprData, rw, opr.Name);
                    paths.Add(path);
                }
            }
            return paths;
        }

        /// <summary>
        /// Clearing _paths makes the next ShowSimulation rebuild the paths. Hiding the tool part
        /// again requires _operationList to still hold the first operation that was shown on
        /// opening.
        /// </summary>
        private void OnSimClose()
        {
            _isActive = false;
            _paths = null;
            (_operationList[0].ToolParent as CAMTool).GetPartModel(true).Visible = false;
            UIHelper.EnableRibbonAndTree(true);
            if (MainClass.PathEditBridge.Active)
            {
                MainClass.PathEditBridge.PathEdit.EnablePlayer(true);
                if(MainClass.PathEditBridge.PathEdit.ToolPart != null)
                    MainClass.PathEditBridge.PathEdit.ToolPart.Visible = true;
            }
        }

        /// <summary>
        /// Returns at once unless the operation is flagged NeedRecalculate. Otherwise it
        /// recalculates the robot path with a new six-element array and marks the operation
        /// Synchronized only when every point received a configuration (HasConfig equals Count),
        /// else NotCalculated. The flag is cleared in both cases, so a partly failed result is not
        /// recalculated until something sets the flag again.
        /// </summary>
        public void Recalculate(CAMOperation operation)
        {
            ConfigurationResult result = new ConfigurationResult();
            PathConvertSettings pSetting = operation.GetPathConvertSetting();
            OperationData data = operation.GetOperationData();
            if (!data.NeedRecalculate)
            {
                return;
            }

            ConvertCalculator.RecalculateRobotPath(data.RobotPath, pSetting, new double[6], ref result);
            if (result.HasConfig == result.Count)
            {
                operation.Status = CAMStatus.Synchronized;
            }
            else
            {
                operation.Status = CAMStatus.NotCalculated;
            }
            if (MainClass.PathEditBridge.Active)
            {
                MainClass.PathEditBridge.PathEdit.Update();
            }
            data.NeedRecalculate = false;
        }

        /// <summary>
        /// Handles the bar's Recalculate event. It recalculates flagged operations, rebuilds every
        /// procedure and passes the _paths list itself to the simulator. It then resizes the bar
        /// and regenerates the RAPID files.
        /// </summary>
        public void UpdateSimulation(object sender, EventArgs e)
        {
            if (Simulate == null)
            {
                return;
            }

            foreach (CAMOperation opr in _operationList)
            {
                Recalculate(opr);
            }
            _paths = CreatePaths();
            Simulate.QuickSimulator.Setpath(_paths);
            Simulate.NeedRecalculation = false;
            int targetsCount = 0;
            foreach (CAMOperation opr in _operationList)
            {
                targetsCount += opr.RobotTargets.Count;
            }
            _ctrl.SetControl(targetsCount, _operationList.Count);
            ExportVCRapid();
        }

        private void PreviewCheckChanged(bool isChecked)
        {
        }

        /// <summary>
        /// Forwards trackbar moves to the path editor only while the editor is open and no listed
        /// operation is still flagged for recalculation. Negative indices are ignored.
        /// </summary>
        private void _updatePathEdit(int oprIndex, int nodeIndex)
        {
            if (!MainClass.PathEditBridge.Active)
            {
                return;
            }

            foreach (CAMOperation opr in _operationList)
            {
                if (opr.GetOperationData().NeedRecalculate)
                {
                    return;
                }
            }

            if (oprIndex >= 0 && nodeIndex >= 0)
            {
                MainClass.PathEditBridge.PathEdit.UpdateSelectedNode(oprIndex,nodeIndex);
            }
        }

        private void OnSimRunOrPause(bool run)
        {
            MainClass.PathEditBridge.PathEdit.Enabled = !run;
        }

        /// <summary>
        /// Finds the trackbar position of a selected target by counting the targets before it,
        /// across operations in order. A MoveC node counts 2 and any other node counts 1, and a
        /// match on Target2 adds 1 for the first target of its own node. For example, with nodes
        /// MoveL, MoveC, MoveL, the MoveC's Target1 gives 1, its Target2 gives 2 and the last
        /// MoveL's target gives 3. Nothing is sent if the target is not found or no bar exists.
        /// </summary>
        public void UpdateTrackBar(RobotTarget selectedTarget)
        {
            int trackBarCounter = 0;
            bool targetFound = false;
            for (int i = 0; i < _operationList.Count; i++)
            {
                CAMOperation opr = _operationList[i];
                foreach (RobotInstructionNode rinNode in opr.CAMPath)
                {
                    if (rinNode.Target1 == selectedTarget)
                    {
                        targetFound = true;
                        break;
                    }
                    else if (rinNode.Target2 == selectedTarget)
                    {
                        targetFound = true;
                        trackBarCounter++;
                        break;
                    }
                    else if (rinNode.MotionType == MoveType.MoveC)
                    {
                        trackBarCounter = trackBarCounter + 2;
                    }
                    else
                    {
                        trackBarCounter++;
                    }
                }
                if (targetFound)
                {
                    break;
                }
            }

            if (_ctrl != null)
            {
                if (targetFound)
                {
                    _ctrl.PathEditSelectHandler(trackBarCounter);
                }
            }
        }
    }

}
