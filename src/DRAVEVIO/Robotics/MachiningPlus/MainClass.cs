/*
 * Runs a machining add-in inside a host station application and ties its lifetime to the host's
 * activate and deactivate calls. OnActivate checks the license and the station, shows the version
 * prompts, hooks project, station, ribbon and assembly-resolve events, migrates stored data,
 * builds the ribbon and navigation tree, and loads an optional FBW assembly. OnDeactivate undoes
 * these steps. The exchange command rebuilds work objects, programs and operations from serialized
 * geometry records on a background worker. Static fields hold state for the whole session: the app
 * object, the PathEdit and simulation bridges, the undo context and the station-closed and
 * active-tab flags.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Calibration;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.Process.PathEdit;
using DRAVEVIO.Robotics.Process.Simulation;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Aga.Controls.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    #region MainClass

    /// <summary>
    /// The host calls CanActivate before OnActivate and CanDeactivate before OnDeactivate. Most
    /// state is static because many callers reach it through MainClass.App, PathEditBridge,
    /// SimulationBridge and UndoContext rather than through an instance.
    /// </summary>
    public class MainClass : DRAVEVIO.Robotics.RobotStudio.HostedAddInBase
    {
        #region VersionCheck
        /// <summary>
        /// This address is opened in the default browser only when the user accepts the new-version
        /// prompt in OnVersionCheckResult.
        /// </summary>
        const String kUpdateUrl = "http://updates.example/products/downloads";
        #endregion

        #region Data and Property

        /// <summary>
        /// OnActivate looks for this key among the attributes of the active task. When it is
        /// present, the old-version prompt is shown, unless the user has turned that prompt off.
        /// </summary>
        private const string KeyNewMachiningStationBoolean = "KeyNewMachiningStationBoolean";

        /// <summary>
        /// This is created lazily on first access. OnActivate and OnDeactivate set it to null, so
        /// the next access after either call builds a fresh instance.
        /// </summary>
        private static DRAVEVIO.Robotics.Process.App.RAApp _app;
        public static DRAVEVIO.Robotics.Process.App.RAApp App
        {
            get
            {
                if (_app == null)
                {
                    _app = new DRAVEVIO.Robotics.Process.App.RAApp("Machining", "Machining PowerPac - Machining", "6.03.01");
                }
                return _app;
            }
        }

        /// <summary>
        /// stn_Closed sets this flag and OnActivate clears it. While it is true, the tab-change
        /// handler does nothing and OnDeactivate skips the save prompt, because the station is
        /// already gone.
        /// </summary>
        private static bool _stationClosed = false;

        /// <summary>
        /// This is created lazily like App. OnDeactivate assigns null through the setter, so the
        /// next session gets a new bridge.
        /// </summary>
        private static DRAVEVIO.Robotics.AppFx.PathEditBridge _pathEditBridge = null;
        public static DRAVEVIO.Robotics.AppFx.PathEditBridge PathEditBridge
        {
            get
            {
                if (_pathEditBridge == null)
                {
                    _pathEditBridge = new DRAVEVIO.Robotics.AppFx.PathEditBridge();
                }
                return _pathEditBridge;
            }
            set { _pathEditBridge = value; }
        }

        /// <summary>
        /// This follows the same lazy pattern as PathEditBridge and is also reset to null in
        /// OnDeactivate.
        /// </summary>
        private static DRAVEVIO.Robotics.AppFx.SimulationBridge _simulationBridge = null;
        public static DRAVEVIO.Robotics.AppFx.SimulationBridge SimulationBridge
        {
            get
            {
                if (_simulationBridge == null)
                {
                    _simulationBridge = new DRAVEVIO.Robotics.AppFx.SimulationBridge();
                }
                return _simulationBridge;
            }
            set { _simulationBridge = value; }
        }

        /// <summary>
        /// OnActivate creates a new instance for each activation. It has no lazy getter, so code
        /// that runs before OnActivate reads null here. The tab-change handler suspends and resumes
        /// it.
        /// </summary>
        protected static DRAVEVIO.Robotics.Process.App.RAUndoContext _undoContext;
        public static DRAVEVIO.Robotics.Process.App.RAUndoContext UndoContext
        {
            get
            {
                return _undoContext;
            }
            set
            {
                _undoContext = value;
            }
        }

        /// <summary>
        /// Station Serializer
        /// </summary>
        private StationSerializer _stationSerializer = new StationSerializer();

        /// <summary>
        /// Marking whether current tab of ribbon is machining PowerPac
        /// </summary>
        private static bool _machiningIsActiveTab = false;

        /// <summary>
        /// PreLoad Data
        /// </summary>
        private PreLoadData _preLoadData = null;
        #endregion

        #region Initialization
        /// <summary>
        /// Setting the thread culture to en-US makes numbers format and parse with a period as the
        /// decimal separator on this thread, whatever the user's locale.
        /// </summary>
        public override void OnLoad()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            Logger.AddMessage(new LogMessage("New Machining PowerPac Loading...", "License", LogMessageSeverity.Information));
        }

        /// <summary>
        /// This handles the station's Closed event. It raises the closed flag first, so the
        /// deactivation that follows skips the save prompt. It then unhooks itself and runs the
        /// host's deactivate command to shut the add-in down.
        /// </summary>
        static private void stn_Closed(object sender, EventArgs e)
        {
            _stationClosed = true;

            Station stn = (Station)sender;

            if (stn != null)
            {
                stn.Closed -= new EventHandler(stn_Closed);
                CommandBarButton button = CommandBarButton.FromID("DeactivatePowerPac");
                button.Execute();
            }
        }

        /// <summary>
        /// The version checker calls this back after Start. It only prompts when the preference
        /// allows it, the check succeeded and a newer version was reported. Ticking the check box
        /// turns off later prompts, and the choice is saved right away.
        /// </summary>
        void OnVersionCheckResult(DRAVEVIO.Robotics.Process.App.MachiningVersionChecker checker)
        {
            if (_preLoadData.PromptWhenNewVersionFound)
            {
                if (DRAVEVIO.Robotics.Process.App.VersionCheckResult.Succeed == checker.Result && checker.HasNewVersion)
                {
                    string prompt = String.Format(DRAVEVIO.Robotics.Process.App.Resources.NewVersionIsReadyDoYouWantToUpdate, checker.Version);
                    MessageBoxWithCheck msgBox = new MessageBoxWithCheck(prompt, App.DisplayName, DRAVEVIO.Robotics.Process.App.Resources.DontShowThisMessageOnStartup, MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button1);
                    if (DialogResult.OK == msgBox.ShowDialog())
                    {
                        DRAVEVIO.Robotics.Process.App.RAApp.OpenURL(kUpdateUrl);
                    }
                    _preLoadData.PromptWhenNewVersionFound = !msgBox.Checked;
                    _preLoadData.Save();
                }
            }
        }

        /// <summary>
        /// Activation fails, and nothing is hooked, when the license is invalid, when there is no
        /// active station, or when the user cancels either version prompt. Every check comes before
        /// the event subscriptions, so an early return leaves nothing for OnDeactivate to detach.
        /// </summary>
        public override bool OnActivate()
        {
            if (!DRAVEVIO.Robotics.Process.App.LicenseChecker.IsValidLicense())
            {
                return false;
            }

            if (Station.ActiveStation == null)
            {
                return false;
            }

            _undoContext = new DRAVEVIO.Robotics.Process.App.RAUndoContext();
            _stationClosed = false;

            // Clearing the cached app makes the App getter below build a fresh object for this
            // activation.
            _app = null;
            _preLoadData = PreLoadData.Load();

            // The old-version prompt only appears for tasks that carry the marker attribute.
            // Cancel aborts activation. OK, with the box ticked, stops the prompt from appearing
            // next time.
            if (DRAVEVIO.Robotics.Process.App.ObjAttributes.Exists(Station.ActiveStation.ActiveTask, KeyNewMachiningStationBoolean))
            {
                if (_preLoadData.PromptWhenOldVersion)
                {
                    MessageBoxWithCheck msgBox = new MessageBoxWithCheck(DRAVEVIO.Robotics.Process.App.Resources.OldVersionPrompt, App.DisplayName, DRAVEVIO.Robotics.Process.App.Resources.DontShowNextTime, MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button1);
                    if (DialogResult.Cancel == msgBox.ShowDialog())
                    {
                        return false;
                    }
                    _preLoadData.PromptWhenOldVersion = !msgBox.Checked;
                    _preLoadData.Save();
                }
            }

            // A stored record whose version parses to 0 triggers the test-version prompt, which
            // uses the same Cancel and don't-show-again rules as the old-version prompt.
            if (_stationSerializer.RecordExists && (DRAVEVIO.Robotics.Process.App.RAHelper.ParseVersion(App.RecordVersion) == 0) && _preLoadData.PromptWhenTestVersion)
            {
                MessageBoxWithCheck msgBox = new MessageBoxWithCheck(DRAVEVIO.Robotics.Process.App.Resources.InternalTestVersionPrompt, App.DisplayName, DRAVEVIO.Robotics.Process.App.Resources.DontShowNextTime, MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button1);
                if (DialogResult.Cancel == msgBox.ShowDialog())
                {
                    return false;
                }
                _preLoadData.PromptWhenTestVersion = !msgBox.Checked;
                _preLoadData.Save();
            }

            // The check is started after the callback is assigned, so a result that arrives
            // quickly still reaches OnVersionCheckResult.
            App.VersionChecker.OnResult = this.OnVersionCheckResult;
            App.VersionChecker.Start(true);

            Project.ActiveProject.Saving += new SavingProjectEventHandler(OnProjectSaving);
            Project.ActiveProject.Saved += new EventHandler(OnProjectSaved);
            ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler(Project_ProjectObjectChanged);

            // The resolver loads dependent assemblies from the FBW folder. It has to be registered
            // before ActivateFBW below loads that folder's DLL.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            (Station.ActiveStation as Station).Closed += stn_Closed;
            Station.ActiveStation.IsDirty = true;	// Enable save button in application menu

            UIEnvironment.ActiveRibbonTabChanged += new EventHandler(UIEnvironment_ActiveRibbonTabChanged);

            // The application directory is a Machining folder beside the folder of this assembly.
            // It is set before the serializer loads, and before CAMSetup.Instance preferences are
            // read further down.
            CAMSetup.AppDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"..\Machining");
            _stationSerializer.OnLoad();

            // Each updater migrates the stored data one version step. They are added oldest first,
            // presumably so that data several versions old passes through each step in turn.
            UpdaterManager updateManager = new UpdaterManager(App);
            updateManager.Add(new Updater_6_01_to_6_02());
            updateManager.Add(new Updater_6_02_to_6_02_01());
            updateManager.Add(new Updater_6_03_to_6_03_01());
            updateManager.Update();

            #region Paste compatible
            // This registers the command that the exchange handler responds to. The handler is
            // attached on every activation, but the control is only added to the host if it is not
            // already there.
            CommandBarButton process_Exchange = new CommandBarButton("MachiningExchange", "MachiningExchange");
            process_Exchange.DefaultEnabled = true;
            process_Exchange.ExecuteCommand += new ExecuteCommandEventHandler(exchangeButton_ExecuteCommand);
            if (!UIEnvironment.CommandBarControls.Contains("MachiningExchange"))
            {
                UIEnvironment.CommandBarControls.Add(process_Exchange);
            }
            #endregion

            RibbonMenu.ShowMachiningRibbon();

            CreateONT();

            // The PathEdit component is pointed at this add-in's ribbon tab and tree window id.
            PathEdit.RIBBON_TAB_ID_POWER_PAC = "ADDIN_MACHINING_PLUS_ID";
            PathEdit.POST_TREE_STRING_ID = "ADDIN_MACHINING_PLUS_ID";

            // Copying the preference values into these static settings means later conversions and
            // reachability checks use the current preferences.
            ConvertCalculator.SimTolerance = CAMSetup.Instance.Preferences.SimTolerance;
            RobotTarget.ConsiderLargeJointChangeAsUnreachability = CAMSetup.Instance.Preferences.ConsiderLargeJointChangeAsUnreachability;
            // When no instruction-name components are stored, a default is used: task name, then
            // program name, then operation name.
            if ((CAMSetup.Instance.Preferences.InstructionNameComponents == null) || (CAMSetup.Instance.Preferences.InstructionNameComponents.Count == 0))
            {
                CAMSetup.Instance.Preferences.InstructionNameComponents = new List<NameComponent>() { NameComponent.TaskName, NameComponent.ProgramName, NameComponent.OperationName };
            }

            ActivateFBW();

            #region verify if another HostedAddInBase instance has been already activated
            // When the tree window already exists, only this add-in's tab is made visible in it
            // and every other ribbon tab is hidden, so a window reused from an earlier activation
            // does not show other tabs.
            ToolWindow groupWin = ToolWindowManager.SearchToolWindow("ADDIN_MACHINING_PLUS_ID");
            if (groupWin != null)
            {
                foreach (RibbonTab tab in DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonTabs)
                {
                    groupWin.SetTabVisibility(tab.Id, tab.Id == "ADDIN_MACHINING_PLUS_ID");
                }
            }
            #endregion
            return true;
        }

        /// <summary>
        /// The undo context is resumed when this add-in's tab becomes active and suspended when the
        /// user leaves it. The flag records whether the tab was active, so leaving some other tab
        /// does nothing.
        /// </summary>
        private void UIEnvironment_ActiveRibbonTabChanged(object sender, EventArgs e)
        {
            if (_stationClosed)
            {
                return;
            }

            if (UIEnvironment.ActiveRibbonTab.Id == "ADDIN_MACHINING_PLUS_ID")
            {
                _machiningIsActiveTab = true;
                    // The undo context is not resumed while PathEdit is active.
                    if (!PathEditBridge.Active)
                    {
                        // Resume the undo context
                        _undoContext.Resume();
                    }
                }
            else if (_machiningIsActiveTab)
            {
                // Suspend the undo context
                _undoContext.Suspend();

                // When the tab is left while PathEdit is active, both the PathEdit undo history
                // and the project undo history are cleared.
                if (Station.ActiveStation != null && PathEditBridge.Active)
                {
                    // clear the RobotStudio undo context if PathEdit is in effect
                    PathEditBridge.PathEdit.UndoContext.Clear();
                    DRAVEVIO.Robotics.RobotStudio.Project.UndoContext.Clear();
                }
                _machiningIsActiveTab = false;
            }
        }
        #endregion
        #region Compatible
        public void _bWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// This imports the serialized geometry records. First the track, if there is one, is moved
        /// to its home position. Then each collection gets a work object and a program on the
        /// worker thread. Once the worker finishes, the completion handler on the UI thread creates
        /// a program per collection, plus point geometries and operations from rule templates.
        /// </summary>
        void exchangeButton_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            RALogger.Debug("MachiningExchange start");
            RsMechanicalUnit track = OperationHelper.GetTrack() as RsMechanicalUnit;
            if (track != null)
            {
                track.Mechanism.SetJointValues(track.Mechanism.GetHomePosition(), true, true);
            }

            // The total geometry count computed here is the denominator for the progress ranges
            // passed to CreateOperations.
            var geometryListGroup = _stationSerializer.LoadGeometries();
            int amount = 0;
            foreach (DummyGeometryCollection dGeomCollect in geometryListGroup)
            {
                amount += dGeomCollect.Geometries.Count;
            }

            System.ComponentModel.BackgroundWorker bWorker = new System.ComponentModel.BackgroundWorker();
            bWorker.WorkerSupportsCancellation = true;
            bWorker.WorkerReportsProgress = true;
            FrmProgressBar pBar = new FrmProgressBar("Creating Operation...");

            // ProgressChanged and RunWorkerCompleted are raised on the UI thread when the worker
            // is started from it, so the progress form and CAM objects can be touched here.
            bWorker.ProgressChanged += new ProgressChangedEventHandler(delegate(object senderPC, ProgressChangedEventArgs ePC)
            {
                pBar.SetBar(ePC.ProgressPercentage);
            });
            bWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object senderRC, RunWorkerCompletedEventArgs eRC)
            {
                // The timer only ticks after this handler returns to the message loop. The modal
                // progress form therefore stays open for the whole generation loop, plus about a
                // second, and then closes.
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                t.Interval = 1000;
                t.Tick += new EventHandler(delegate(object obj, EventArgs args)
                    {
                        System.Windows.Forms.Timer timer = obj as System.Windows.Forms.Timer;
                        timer.Stop();
                        pBar.Close();
                    });  // Asynchrous Close
                t.Start();

                // Each early return below leaves the loop before ONT.Instance.UpdateTree is called
                // at the end of this handler.
                if (geometryListGroup != null)
                {
                    ProcessRuleMap rulemap = ProcessRuleMap.Load();
                    String path = ProcessRuleMap.GetFBWOperationTemplateDir();
                    if (rulemap == null)
                    {
                        return;
                    }

                    foreach (DummyGeometryCollection dGeomCollect in geometryListGroup)
                    {
                        CAMProgramGroup prog = OperationHelper.CreateProgram(String.Format("BG{0}_SeaPath", dGeomCollect.BoxId));
                        foreach (DummyGeometry dGeom in dGeomCollect.Geometries)
                        {
                            // A geometry is matched to its rule by comparing its RuleName with the
                            // rule's Identify value. If no rule matches, the error is logged and
                            // the import stops.
                            ProcessRule rule = rulemap.Rules.Find(item => item.Identify == dGeom.RuleName);
                            if (rule == null)
                            {
                                DRAVEVIO.Robotics.Process.App.RALogger.Error("Cannot find the operation generation rule for {0}", dGeom.RuleName);
                                return;
                            }

                            // Geometries with no search points get no operation here.
                            if (dGeom.SearchPoints.Count > 0)
                            {
                                PointGeometry pointGeom = new PointGeometry(dGeom.CAMWorkObj);
                                pointGeom.Name = String.Format("BG{0}_S{1}_SeaGeo", dGeom.BoxId, dGeom.SeamId);
                                // Search points are taken in pairs. Each pair is followed by a
                                // virtual copy of its first point. For example, 4 search points
                                // give a list of 6 points: p0, p1, p0_virtual, p2, p3, p2_virtual.
                                for (int i = 0; i < dGeom.SearchPoints.Count; i += 2)
                                {
                                    pointGeom.PointList.Add(dGeom.SearchPoints[i]);
                                    pointGeom.PointList.Add(dGeom.SearchPoints[i + 1]);

                                    // Create a virtual auxiliary point as the added point for arc segment instruction:
                                    CAMPoint newCamPoint = dGeom.SearchPoints[i].Clone();
                                    newCamPoint.Name += "_virtual";
                                    newCamPoint.Virtual = true;
                                    pointGeom.PointList.Add(newCamPoint);
                                }

                                // The tool is looked up by the rule's tool name, and a null result
                                // is allowed. The side-machining check below tests the tool for
                                // null before using it.
                                CAMTool tool = OperationHelper.FindOrCrateTool(rule.ToolName);

                                object operation = null;
                                String templateFileName = System.IO.Path.Combine(path, rule.OperationTemplatePath);
                                // The template path is relative to the FBW operation template
                                // directory. A load exception is logged and counted as a null
                                // operation, which also ends the import.
                                if (File.Exists(templateFileName))
                                {
                                    try
                                    {
                                        operation = XMLSerializer<CAMObject>.Load(templateFileName) as CAMOperation;
                                    }
                                    catch (Exception ex)
                                    {
                                        DRAVEVIO.Robotics.Process.App.RALogger.Error("Load operation template failed: {0}", ex.Message);
                                    }
                                    if (operation == null)
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    DRAVEVIO.Robotics.Process.App.RALogger.Error("Operation template not found: {0}", templateFileName);
                                    return;
                                }

                                // A missing template file ends the import at this geometry.
                                CAMOperation opr = operation as CAMOperation;
                                // The name is made unique among CAM names. For example, box 2,
                                // seam 5 gives the base name BG2_S5_SeaOpr.
                                opr.Name = SyntaxChecker.GetUniqueCAMName(String.Format("BG{0}_S{1}_SeaOpr", dGeom.BoxId, dGeom.SeamId));
                                // The path is emptied and the geometry, tool and program parents
                                // are set before AcceptAdd. The approach and departing types are
                                // assigned afterwards.
                                opr.CAMPath = new List<CAMInstructionNode>();
                                opr.GeomParent = pointGeom;
                                opr.ToolParent = tool;
                                opr.ProgramParent = prog;
                                opr.AcceptAdd();
                                opr.Approach = ApproachType.LineApproach;
                                opr.Departing = DepartingType.ReturnToStart;

                                // For a side-machining tool with a parallel tool axis, the work
                                // angle is the tool's include angle at its contact height. The
                                // sign follows the cut direction: positive for counter-clockwise,
                                // negative otherwise.
                                if ((tool != null) && tool.SideMachining && opr.ToolAxis == ToolAxisType.Parallel)
                                {
                                    if (opr.CCWDirection)
                                    {
                                        opr.WorkAngle = tool.GetIncludeAngle(tool.ContactHValue);
                                    }
                                    else
                                    {
                                        opr.WorkAngle = (-1) * tool.GetIncludeAngle(tool.ContactHValue);
                                    }
                                }

                                if (track != null)
                                {
                                    // Logical axis numbers are shifted by 7 to index the stored
                                    // external-axis values. For example, logical axis 7 reads
                                    // ExAxisValues[0] and logical axis 8 reads ExAxisValues[1].
                                    int[] logicalAxis = track.GetLogicalAxis();
                                    for (int exAxisIndex = 0; exAxisIndex < logicalAxis.Length; exAxisIndex++)
                                    {
                                        int exAxisSettingIndex = logicalAxis[exAxisIndex] - 7;
                                        string exAxisName = RAHelper.GetJointName(track, exAxisIndex);
                                        TrackInterpolationSetting ts = new TrackInterpolationSetting(exAxisName, exAxisIndex, exAxisSettingIndex);
                                        ts.mode = LinearTrackInterpolationMode.Fixed;
                                        ts.FixedValue = dGeom.ExAxisValues[exAxisSettingIndex];
                                        ts.formateCurrent();

                                        // Settings are written from slot 1 onward, so slot 0 of
                                        // ExAxisSetting is left as it is. Each axis gets a fixed
                                        // value, and Inherit is cleared so these settings take
                                        // effect.
                                        opr.TargetConfig.ExAxisSetting[1 + exAxisIndex] = ts;
                                    }
                                    opr.TargetConfig.Inherit = false;
                                }

                                // When the collection has its safe plane enabled, the operation's
                                // start and end safe paths both use the safe plane.
                                if (dGeomCollect.SafePlaneEnabled)
                                {
                                    opr.StartSafePathType = SafePathType.SafePlane;
                                    opr.EndSafePathType = SafePathType.SafePlane;
                                }

                                //Generate operation
                                int state = opr.GenerateOperation();
                                // A non-zero state from GenerateOperation is a failure. It is
                                // logged with the state code and stops the import.
                                if (state != 0)
                                {
                                    DRAVEVIO.Robotics.Process.App.RALogger.Error("Generate {0} failed: {1}", opr.Name, state);
                                    return;
                                }
                            }
                        }
                    }
                }
                ONT.Instance.UpdateTree();
            });
            // This runs on the worker thread. Each collection gets a work object and a
            // BG{BoxId}_RobPath program, and every geometry in it is parented to them. The
            // collection is then handed to CreateOperations along with its share of the progress
            // range.
            bWorker.DoWork += new DoWorkEventHandler(delegate(object senderDW, DoWorkEventArgs eDW)
            {
                int cnt = 0;
                if (geometryListGroup != null)
                {
                    foreach (DummyGeometryCollection dGeomCollect in geometryListGroup)
                    {
                        CAMWorkobject workobj = OperationHelper.CreateWobj("CAMWorkobject");
                        workobj.Task = dGeomCollect.Task;
                        workobj.WorkObj = dGeomCollect.WorkObj;
                        workobj.SafePlaneHeight = dGeomCollect.SafePlaneHeight;
                        workobj.SafePlaneWithdrawDistance = dGeomCollect.SafePlaneWithdrawDistance;
                        CAMProgramGroup prog = OperationHelper.CreateProgram(String.Format("BG{0}_RobPath", dGeomCollect.BoxId));
                        foreach (DummyGeometry geom in dGeomCollect.Geometries)
                        {
                            geom.Parent = workobj;
                            geom.Program = prog;
                        }
                        // The progress range is the collection's slice of all geometries. For
                        // example, with 10 geometries in total, a first collection of 4 gets 0.0
                        // to 0.4, and the next collection starts at 0.4.
                        OperationHelper.CreateOperations(dGeomCollect, bWorker, (double)cnt / amount, (double)(cnt + dGeomCollect.Geometries.Count) / amount);
                        cnt += dGeomCollect.Geometries.Count;
                    }
                }
            });
            // The worker is started before ShowDialog, because ShowDialog blocks until the timer
            // closes the form.
            bWorker.RunWorkerAsync();
            pBar.ShowDialog();
        }
        #endregion
        #region HostedAddInBase OnDeactivate and CanDeactivate

        /// <summary>
        /// This releases the license taken for the session and hides every tool window.
        /// </summary>
        private static void pvCloseMachiningPP()
        {
            DRAVEVIO.Robotics.Process.App.LicenseChecker.ReleaseLicense();
            ToolWindowManager.HideAll();
        }

        /// <summary>
        /// A Cancel in the save prompt is the only way this returns false. If any other step
        /// throws, the exception is logged, the remaining steps are skipped, and deactivation still
        /// reports success.
        /// </summary>
        public override bool OnDeactivate()
        {
            try
            {
                // Machining
                App.VersionChecker.Stop();

                // The save question is only asked while the station is still open. Yes runs the
                // host's FileSave command before teardown continues.
                if (!_stationClosed)
                {
                    // Ask user whether to save
                    MessageBoxButtons boxButtons = MessageBoxButtons.YesNoCancel;
                    DialogResult result = MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.YouHaveUnsavedChangesInStation,
                                                            App.DisplayName,
                                                            boxButtons,
                                                            MessageBoxIcon.None,
                                                            MessageBoxDefaultButton.Button1);

                    if (result == DialogResult.Yes)
                    {
                        // Save with Save as of RS window
                        CommandBarButton btnSave = CommandBarButton.FromID("FileSave") as CommandBarButton;
                        btnSave.Execute();
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        return false;
                    }
                }

                // The handlers added in OnActivate are detached here.
                _app = null;

                // The project and the station may already be gone at this point, so their handlers
                // are only removed when they still exist.
                if (Project.ActiveProject != null)
                {
                    Project.ActiveProject.Saving -= new SavingProjectEventHandler(OnProjectSaving);
                    Project.ActiveProject.Saved -= new EventHandler(OnProjectSaved);
                }
                if (Station.ActiveStation != null)
                {
                    (Station.ActiveStation as Station).Closed -= stn_Closed;
                }
                UIEnvironment.ActiveRibbonTabChanged -= new EventHandler(UIEnvironment_ActiveRibbonTabChanged);

                ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(Project_ProjectObjectChanged);

                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;

                RibbonMenu.DestroyMachiningRibbon();

                pvCloseMachiningPP();

                // ONT
                DestroyONT();

                // Clearing the bridges through their setters makes the getters build new ones on
                // the next activation.
                PathEditBridge = null;
                SimulationBridge = null;
                CCSelection.ActiveSelection = null;
                DeactivateFBW();
            }
            catch (Exception e)
            {
                Logger.AddMessage(new LogMessage(e.ToString(), LogMessageSeverity.Error));
            }
            return true;
        }

        /// <summary>
        /// Activation needs the active project to be a station with at least one IRC5 controller.
        /// Otherwise the reason explains what is missing.
        /// </summary>
        public override bool CanActivate(out string reason)
        {
            // Test Station
            Station station = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as Station;
            if (station == null)
            {
                reason = "Requires a station!";
                return false;
            }

            // Test controller
            int ctrlCount = station.Irc5Controllers.Count;
            if (ctrlCount == 0)
            {
                reason = "Controller is not ready!";
                return false;
            }

            reason = "";
            return true;
        }

        public override bool CanDeactivate(out string reason)
        {
            reason = "";
            return true;
        }
        #endregion

        void HideToolWindow(String id)
        {
        } 

        // Create ONT for new Machining PowerPac
        void CreateONT()
        {
            // When the tree window is missing, the tree singleton is reset to null, so the
            // ONT.Instance getter passed to Add can supply a fresh control for the new window.
            // When the window already exists, it is only made visible.
            ToolWindow groupWin = ToolWindowManager.SearchToolWindow("ADDIN_MACHINING_PLUS_ID");

            if (groupWin == null)
            {
                ONT.Instance = null;
                ToolWindowManager.Add("ADDIN_MACHINING_PLUS_ID",
                                        DRAVEVIO.Robotics.Process.App.Resources.OperationNavigationTree,
                                        ONT.Instance,
                                        DockStyle.Left,
                                        "ADDIN_MACHINING_PLUS_ID");
            }
            else
            {
                groupWin.Visible = true;
            }

            // The tree is refreshed, and the ribbon and tree are enabled, in both cases.
            ONT.Instance.UpdateTree();
            UIHelper.EnableRibbonAndTree(true);
        }

        /// <summary>
        /// The window is removed only if it exists, so deactivating after it is gone does nothing.
        /// </summary>
        void DestroyONT()
        {
            ToolWindow geometryGroup = ToolWindowManager.SearchToolWindow("ADDIN_MACHINING_PLUS_ID");
            if (geometryGroup != null)
            {
                ToolWindowManager.Remove("ADDIN_MACHINING_PLUS_ID");
            }
        }

        /// <summary>
        /// This holds the PathEdit tool part that is taken out of the station between
        /// OnProjectSaving and OnProjectSaved.
        /// </summary>
        private Part _toolPart;

        /// <summary>
        /// Before the host saves, the PathEdit tool part is detached so it is not stored with the
        /// station. The face picker's colors are restored, and the add-in's data is serialized. The
        /// version is recorded only when serialization reports success.
        /// </summary>
        private void OnProjectSaving(object sender, SavingProjectEventArgs e)
        {
            _toolPart = DRAVEVIO.Robotics.MachiningPlus.MainClass.PathEditBridge.PathEdit.ToolPart;
            if (_toolPart != null)
            {
                Station.ActiveStation.GraphicComponents.Remove(_toolPart);
            }

            ToolWindow bs = ToolWindowManager.SearchToolWindow("BtnSpecifyFace");
            if (bs != null)
            {
                (bs.Control as GeometryPicker).ResumeFaceColor();
            }

            if (_stationSerializer.OnSave())
            {
                App.SaveVersion();
            }
        }

        /// <summary>
        /// After the save, the detached tool part is attached again and the field is cleared so it
        /// is not reattached twice. Face highlighting is then reapplied.
        /// </summary>
        private void OnProjectSaved(object sender, EventArgs e)
        {
            if (_toolPart != null)
            {
                MachiningApplication.RSHelper.AttachGraphicComponent(_toolPart);
                _toolPart = null;
            }

            ToolWindow bs = ToolWindowManager.SearchToolWindow("BtnSpecifyFace");
            if (bs != null)
            {
                (bs.Control as GeometryPicker).HighlightFaces();
            }
        }

        /// <summary>
        /// When a work object is modified, every geometry group and operation under the matching
        /// CAM work object is marked Modified and its tree node is refreshed. When tool data is
        /// modified, the matching tool's part model is rebuilt with its previous visibility, and
        /// the tool's operations are marked Modified.
        /// </summary>
        private void Project_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject is RsWorkObject && e.ChangeType == ProjectObjectChangeType.Modified)
            {
                foreach (CAMObject camObj in CAMSetup.Instance.GeomRoot.Children)
                {
                    if (camObj is CAMWorkobject)
                    {
                        CAMWorkobject camWobj = camObj as CAMWorkobject;
                        if (camWobj.WorkObj == e.ChangedObject)
                        {
                            foreach (GeometryGroup geomGroup in camWobj.Children)
                            {
                                geomGroup.Status = CAMStatus.Modified;
                                foreach (CAMOperation opr in geomGroup.Children)
                                {
                                    opr.Status = CAMStatus.Modified;
                                }
                            }
                            NodeCAM node = ONT.Instance.GeometryView.FindNodeByObject(camWobj);
                            if (node != null)
                            {
                                node.Update();
                            }
                        }
                    }
                }
            }
            else if (e.ChangedObject is RsToolData && e.ChangeType == ProjectObjectChangeType.Modified)
            {
                foreach (CAMObject camObj in CAMSetup.Instance.ToolRoot.Children)
                {
                    if (camObj is CAMTool)
                    {
                        CAMTool camTool = camObj as CAMTool;
                        if (camTool.ToolData == e.ChangedObject)
                        {
                            // The visibility is read before CleanPart, so the rebuilt model keeps
                            // it. A tool with no part model ends up hidden.
                            bool vis = camTool.PartModel != null ? camTool.PartModel.Visible : false;
                            camTool.CleanPart();
                            camTool.GetPartModel(true).Visible = vis;
                            foreach (CAMOperation opr in camTool.Children)
                            {
                                opr.Status = CAMStatus.Modified;
                            }
                            ONT.Instance.UpdateStatus();
                        }
                    }
                }
            }
        }

        #region Undo Context Control

        /// <summary>
        /// Undo
        /// </summary>
        public static bool UndoStepIsInUndoStep()
        {
            // These helpers wrap the project's undo context. A UndoStepStart call is meant to be
            // paired with UndoStepEnd, which also restores the cursor.
            return Project.UndoContext.IsInUndoStep;
        }

        /// <summary>
        /// Get current step name
        /// </summary>
        public static string UndoStepCurrentName()
        {
            return Project.UndoContext.CurrentUndoStepName;
        }

        /// <summary>
        /// Start
        /// </summary>
        public static void UndoStepStart(string undoStepName, bool appendIfPossible)
        {
            // The wait cursor is set even when the call only appends, so UndoStepEnd should follow
            // in every case.
            Cursor.Current = Cursors.WaitCursor;
            // An open step absorbs the new changes, so a nested start never opens a second step.
            if (Project.UndoContext.IsInUndoStep)
            {
                Project.UndoContext.AppendToUndoStep();
                return;
            }

            // With appendIfPossible set and at least one existing step, the changes are merged
            // into the latest step and undoStepName is ignored.
            if (appendIfPossible && Project.UndoContext.NumUndoSteps > 0)
            {
                Project.UndoContext.AppendToUndoStep();
                return;
            }

            Project.UndoContext.BeginUndoStep(undoStepName);
        }

        /// <summary>
        /// End
        /// </summary>
        public static void UndoStepEnd()
        {
            Project.UndoContext.EndUndoStep();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Clear
        /// </summary>
        public static void UndoStepCLear()
        {
            Project.UndoContext.Clear();
        }

        /// <summary>
        /// Rollback
        /// </summary>
        public static void UndoStepRollback()
        {
            // The current step is cancelled with the Undo type.
            Project.UndoContext.CancelUndoStep(CancelUndoStepType.Undo);
        }
        #endregion

        #region FBW
        /// <summary>
        /// This holds the instance and type loaded by reflection from the FBW folder. When _fbw is
        /// null, the assembly has not been loaded or has already been deactivated.
        /// </summary>
        private object _fbw;
        private Type _fbwType;

        private void ActivateFBW()
        {
            // The DLL is loaded only once per activation, and only if it exists in the FBW folder
            // beside this assembly's folder. Without it, the FBW part is skipped.
            if (_fbw == null)
            {
                string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"..\FBW");
                string targetPath = Path.Combine(path, "ABB.Robotics.UIFBW.dll");
                
                if (File.Exists(targetPath))
                {
                    Assembly asm = Assembly.LoadFile(targetPath);
                    _fbwType = asm.GetType("ABB.Robotics.UIFBW.MainClass");
                    _fbw = Activator.CreateInstance(_fbwType);
                    // The loaded class is driven by calling its OnActivate and OnDeactivate
                    // methods by name. Those calls happen in step with this add-in's own
                    // activation and deactivation.
                    _fbwType.InvokeMember("OnActivate", BindingFlags.InvokeMethod, null, _fbw, null);
                }
            }
        }

        private void DeactivateFBW()
        {
            if (_fbw != null)
            {
                _fbwType.InvokeMember("OnDeactivate", BindingFlags.InvokeMethod, null, _fbw, null);
                _fbw = null;
            }
        }
        #endregion

        /// <summary>
        /// Only names with the prefix checked below are resolved, and only from the FBW folder.
        /// Returning null leaves other names to the runtime's normal lookup.
        /// </summary>
        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, System.ResolveEventArgs args)
        {
            System.Reflection.AssemblyName thisAssembly = new System.Reflection.AssemblyName(args.Name);
            if (thisAssembly.Name.StartsWith("ABB.Robotics", System.StringComparison.Ordinal))
            {
                RALogger.Debug("Load Assemble {0}", thisAssembly.Name);
                string path = System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"..\FBW", thisAssembly.Name + ".dll");
                if (File.Exists(path))
                {
                    return System.Reflection.Assembly.LoadFrom(path);
                }
            }
            return null;
        }
    }
}
#endregion
