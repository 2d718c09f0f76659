using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.Process;
using DRAVEVIO.Robotics.RobotStudio;
using System.Windows;
using System.IO;
using System.Diagnostics;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.Process.Emulator
{
    #region RAPID RealtedClasses
    public partial class EmulatorRAPID
    {
        #region variable
        public List<CAMOperation> Oprs { get; set; }
        public CAMObject CAMObj { get; set; }
        public List<Speedinfo> OldSpeeds { get; set; }
        public static RapidGenerator Generator { get { return CAMSetup.Instance.RapidGenerator; } }
        #endregion
        #region member
        public Speedinfo RapidSpeed { get; set; }
        //change speed of RAPID instruction to be high accuracy level
        private void ChangeSpeed()
        {
            OldSpeeds = new List<Speedinfo>();
            foreach (var camOpr in Oprs)
            {
                foreach (CAMInstructionNode instru in camOpr.CAMPath)
                {
                    OldSpeeds.Add(instru.SpeedInfo);
                    if (instru.ProcessType.ToString().IndexOf("Proc") != -1)
                        instru.SpeedInfo = RapidSpeed;
                }
            }
        }

        /// <summary>
        /// Restores speeds by position in the flattened path list. This relies on the paths having
        /// the same instructions, in the same order, as when ChangeSpeed ran.
        /// </summary>
        private void RecoverSpeed()
        {
            List<CAMInstructionNode> all = new List<CAMInstructionNode>();
            foreach (var camOpr in Oprs)
            {
                all.AddRange(camOpr.CAMPath);
            }
            foreach (var instru in all)
            {
                // IndexOf returns the first match, so an instruction node that appears twice in
                // the paths gets the speed saved at its first position.
                int i = all.IndexOf(instru);
                instru.SpeedInfo = OldSpeeds[i];
            }
        }

        #endregion
        /// <summary>
        /// Defaults to the UltraHigh speed (v5) so the generated program moves slowly enough for
        /// fine material-removal steps.
        /// </summary>
        public EmulatorRAPID(CAMObject obj)
        {
            this.CAMObj = obj;
            this.RapidSpeed = EmulatorHelper.GetSpeedinfo(EmulatorAccuracy.UltraHigh);
            CollectData();
        }

        /// <summary>
        /// Speeds are swapped only for export and restored right afterwards, so the CAM data keeps
        /// its own speeds, also when export throws.
        /// </summary>
        public bool GenerateRAPID()
        {
            if (!EmulatorGlobal.VCControllerReady())
            {
                System.Windows.Forms.MessageBox.Show("VC controller is not ready!");
                return false;
            }
            ChangeSpeed();
            try
            {
                ExportVCRapid();
            }
            finally
            {
                RecoverSpeed();
            }
            return true;
        }

        private void ExportVCRapid()
        {
            if (Oprs.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No CAMOperation Found!");
                return;
            }
            var pgData = new ProgramGroupData();
            pgData.ProgName = "Program 1";
            // Tool data comes from the first operation only and is used for the whole program
            // group.
            pgData.ToolData = Oprs[0].GetPathConvertSetting().ToolData;

            //move to home positions
            if (this.CAMObj is CAMProgramGroup)
            {
                CAMProgramGroup camProgG = (CAMProgramGroup)CAMObj;
                if (camProgG.enableHome)
                {
                    // Home instructions are inserted temporarily at the start of the first path
                    // and the end of the last path. They are removed after generation by position,
                    // so nothing may add or remove path entries in between.
                    var opr = Oprs[0];
                    var instru = _CreateHomePositionInstruction(camProgG, 1);
                    opr.CAMPath.Insert(0, instru);

                    opr = Oprs[Oprs.Count - 1];
                    instru = _CreateHomePositionInstruction(camProgG, 2);
                    opr.CAMPath.Add(instru);
                }
            }

            //gather data
            var count = 0;
            foreach (var camOpr in Oprs)
            {
                var data = camOpr.GetOperationData();
                data.OperationName = "Opeartion " + camOpr.OperationID;
                // The nodes are named as the export names them.
                data.UpdateNodeNames();
                pgData.Add(data);
                count++;
            }

            //generate rapid
            try
            {
                GenerateVCRapidFiles(pgData);
            }
            finally
            {
                //remove home position instructions
                if (CAMObj is CAMProgramGroup && ((CAMProgramGroup)CAMObj).enableHome)
                {
                    var opr = Oprs[0];
                    opr.CAMPath.RemoveAt(0);

                    opr = Oprs[Oprs.Count - 1];
                    opr.CAMPath.RemoveAt(opr.CAMPath.Count - 1);
                }
            }
        }

        /// <summary>
        /// Builds a joint move to the group's home position. The number i (1 = start, 2 = end) only
        /// makes the target names unique.
        /// </summary>
        public static CAMInstructionNode _CreateHomePositionInstruction(CAMProgramGroup group, int i)
        {
            Matrix4 model = group.hp.Pos;
            // Converts the home pose from metres to millimetres for the RAPID target.
            TargetInfoHelper.MatM2MM(ref model);
            RobotTarget target = new RobotTarget(model, model, 0.0, 0);


            for (int j = 0; j < 6; ++j)
            {
                target.Joints[j] = (float)group.hp.Joints[j];
            }

            for (int j = 0; j < 6; ++j)
            {
                target.ExAxisValues[j] = group.hp.ExternalJoints[j];
            }

            // With a length of 0, this call copies no elements.
            Array.Copy(group.hp.Config, target.Config, 0);

            RobotInstructionNode node = new RobotInstructionNode(MoveType.Joint, target, 0.0);

            if (node.Target1 != null) node.Target1.TargetName = node.ExportName + "HP_" + i.ToString() + "T1";
            if (node.Target2 != null) node.Target2.TargetName = node.ExportName + "HP_" + i.ToString() + "T2";


            node.ProcessType = ProcessType.Moveabs;
            PosInfo info = new PosInfo();
            CAMInstructionNode ret = new CAMInstructionNode(node, info);


            // Copies attributes and speed from a linear process move so the home move uses
            // compatible settings. Because break leaves only the inner loop, the match found in
            // the last operation that has one wins.
            CAMInstructionNode similar = null;
            foreach (CAMObject tmp in group.Children)
            {
                foreach (CAMInstructionNode wp in ((CAMOperation)tmp).CAMPath)
                {
                    if (wp.ProcessType != ProcessType.Moveabs && wp.ProcessType != ProcessType.Movecirc)
                    {
                        similar = wp;
                        break;
                    }
                }
            }
            ret.MotionType = MoveType.Joint;
            ret.ProcessType = ProcessType.Moveabs;


            if (similar != null)
            {
                for (int j = 0; j < similar.UDEAttList.Count; ++j)
                {
                    ret.UDEAttList.Add(similar.UDEAttList[j]);
                }
                ret.SpeedInfo = similar.SpeedInfo;
                ret.Speed = similar.Speed;
                ret.SpeedName = similar.SpeedName;
            }

            return ret;
        }


        /// <summary>
        /// Event library paths must be set before GenerateVCRapid is called. The module and
        /// entry-point names must match what EmulatorVC loads and runs.
        /// </summary>
        public static void GenerateVCRapidFiles(ProgramGroupData pgData)
        {
            Generator.EventSystemPath = GetSysEventDir();
            Generator.EventUserPath = GetUserEventDir();
            Generator.GenerateVCRapid(CAMSetup.Instance.StationSettings,
                                      pgData,
                                      CAMSetup.Instance.Preferences.CustomSpeedList,
                                      EmulatorGlobal.VCFileFolder,
                                      EmulatorGlobal.VCModulename,
                                      EmulatorGlobal.VCEntryPoint);
        }

        public static string GetUserEventDir()
        {
            string userRSLibFolderPath = Path.Combine(RSHelper.GetRSHomeFolder(), "User Library");
            string serviceFolderPath = Path.Combine(userRSLibFolderPath, "User Service Move Library");

            if (!Directory.Exists(serviceFolderPath))
            {
                CreateDirectory(serviceFolderPath);
            }

            return serviceFolderPath;
        }

        public static string GetSysEventDir()
        {
            string systemLibDir = CAMSetup.AppDir;
            string userLibSysDir = Path.Combine(systemLibDir, "System Library");
            string serviceDir = Path.Combine(userLibSysDir, "System Service Move Library");

            if (!Directory.Exists(serviceDir))
            {
                CreateDirectory(serviceDir);
            }

            return serviceDir;
        }

        public static DirectoryInfo CreateDirectory(string path)
        {
            DirectoryInfo directory = null;
            try
            {
                directory = Directory.CreateDirectory(path);
            }
            catch
            {
                throw;
            }
            return directory;
        }
    }
    #endregion

    #region VC RealtedClasses
    public class EmulatorVC
    {
        private CAMEmulator Parent { get; set; }
        public Controllers.Controller Controller;
        public Controllers.RapidDomain.Task RSTask;
        public Mechanism Robot;
        public RsMechanicalUnit[] ExAixsList;
        public Action OnStop;
        /// <summary>
        /// Static state is shared across all emulator instances.
        /// </summary>
        public static string _loadedProgramHashCode = null;
        #region Constructor
        public EmulatorVC(CAMEmulator parent)
        {
            Parent = parent;
            Reset();
        }
        #endregion

        #region Member
        //Tracking
        public bool Trace
        {
            get { return Robot.TraceTCP; }
            set { Robot.ClearTrace(); Robot.TraceTCP = value; }
        }

        public static string CurrentProgramHashCode { get; set; }

        public string GetAbsolutePathOfMainRapidModule()
        {
            string filePath = Path.Combine(EmulatorGlobal.VCFileFolder, EmulatorGlobal.VCModulename + ".mod");
            return filePath;
        }

        /// <summary>
        /// Order matters: the task settings and program load come first, then the task is enabled,
        /// then auto mode and motors on. The mode change waits up to 5000 ms.
        /// </summary>
        public void ConfigVC()
        {
            Robot.Task.EntryPoint = EmulatorGlobal.VCEntryPoint;
            Robot.Task.Simulate = true;

            Robot.Task.Mechanism.ClearTrace();
            GraphicControl.ActiveGraphicControl.Update();

            CurrentProgramHashCode = _loadedProgramHashCode;
            string totalPath = GetAbsolutePathOfMainRapidModule();
            LoadRapid(totalPath);

            using (Mastership.Request(Controller.Rapid))
            {
                RSTask.Enabled = true;
            }

            try
            {
                var Panel = DRAVEVIO.Robotics.Controllers.VirtualPanel.Attach(Controller);
                Panel.AcknowledgeModeChanges = true;
                Panel.ChangeMode(ControllerOperatingMode.Auto, 5000);
                Controller.State = ControllerState.MotorsOn;

                Simulator.ActiveConfiguration.VirtualTimeMode = VirtualTimeMode.Scalable;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads only while RAPID is stopped, taking mastership if it is not already held. It
        /// returns true even when no load happens, and false only if the file is missing.
        /// </summary>
        private bool LoadRapid(string filePath)
        {
            if (!System.IO.File.Exists(filePath))
            {
                return false;
            }
            if (Controller.Rapid.IsMaster)
            {
                if (Controller.Rapid.ExecutionStatus == Controllers.RapidDomain.ExecutionStatus.Stopped)
                {

                    ChangePathInmPpTempSim(filePath);
                    // Controller-relative path to the same module written by the generator. It
                    // must stay in step with VCFileFolder and VCModulename.
                    RSTask.LoadModuleFromFile(@"HOME\\EMURAPID\\Main_test\\mPpTempEmu.mod", RapidLoadMode.Replace);
                    System.Threading.Thread.Sleep(1000);
                }
            }
            else
            {
                using (Mastership.Request(Controller.Rapid))
                {
                    if (Controller.Rapid.ExecutionStatus == Controllers.RapidDomain.ExecutionStatus.Stopped)
                    {
                        ChangePathInmPpTempSim(filePath);
                        RSTask.LoadModuleFromFile(@"HOME\\EMURAPID\\Main_test\\mPpTempEmu.mod", RapidLoadMode.Replace);
                        System.Threading.Thread.Sleep(1000);
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Rewrites the FilePath persistent in the generated module so RAPID resolves files
        /// relative to the controller HOME folder.
        /// </summary>
        private void ChangePathInmPpTempSim(string filePath)
        {

            string[] source = System.IO.File.ReadAllLines(filePath);

            for (int i = 0; i < source.Length; ++i)
            {
                if (source[i].Contains("PERS string FilePath:="))
                {
                    source[i] = @"PERS string FilePath:=""HOME\\EMURAPID\\Main_test\\"";";
                }
            }

            System.IO.File.WriteAllLines(filePath, source);
        }

        public void Reset()
        {
            this.Controller = EmulatorGlobal.Ctrler;
            this.RSTask = EmulatorGlobal.RSTask;
            this.ExAixsList = CAMSetup.Instance.StationSettings.ExAxisList;
            Robot = Station.ActiveStation.ActiveTask.Mechanism as Mechanism;
        }
        #endregion

        #region Operation
        /// <summary>
        /// Async void: exceptions after the first await are not seen by the caller.
        /// </summary>
        public async void Start()
        {
            EmulatorGlobal.CheckActiveTask(Station.ActiveStation);


            Parent.State = EmulatorState.Running;
            String errorInfo = String.Empty;


            if ((Controller == null) || (RSTask == null))
            {
                errorInfo = "Fail to Start, make sure the controller is ready!";
            }

            if (errorInfo.Length > 0)
            {
                System.Windows.Forms.MessageBox.Show(errorInfo);
                Parent.Stop();
                return;
            }

            // Hashes the module before ConfigVC rewrites its FilePath line.
            CurrentProgramHashCode = EmulatorHelper.ComputeHash(GetAbsolutePathOfMainRapidModule());

            ConfigVC();

            Simulator.ProcessTimerEnabled = true;
            Simulator.ResetProcessTimer();

            // Removing the handler before adding it keeps repeated starts from subscribing twice.
            Simulator.StateChanged -= Parent.Emulator_StateChanged;
            Simulator.StateChanged += this.Parent.Emulator_StateChanged;

            System.Threading.Thread.Sleep(100);
            System.Windows.Forms.Application.DoEvents();

            Simulator.RecordingEnabled = false;

            foreach (var axis in this.ExAixsList)
            {
                if (axis == null) continue;
                axis.Mechanism.SetJointValues(axis.Mechanism.GetHomePosition(), true, true);
            }
            Robot.SetJointValues(Robot.GetHomePosition(), true, true);

            System.Threading.Thread.Sleep(300);
            RSTask.GetModules();

            // Stops first so the simulation restarts from home with the newly loaded program.
            await Simulator.StopAsync();
            await Simulator.StartAsync();
        }

        public async void Stop()
        {
            if (OnStop != null) OnStop();
            if ((Simulator.State == SimulationState.Started) || (Simulator.State == SimulationState.ExecutingRapid))
                await Simulator.StopAsync();
            Simulator.StateChanged -= Parent.Emulator_StateChanged;
        }
        #endregion
    }
    #endregion
}
