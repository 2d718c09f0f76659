using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Calibration;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.PathEdit;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>
    /// The add-in as the host loads it, and its activation behind the licence check: the licence
    /// stand-in refuses, so OnActivate stops at its first step. Activate performs the steps of
    /// OnActivate that follow the licence check, in their order, through the members OnActivate
    /// calls (private ones by reflection); Deactivate performs OnDeactivate's steps the same way.
    /// Neither shows a dialog: a step that would ask the user throws instead.
    /// </summary>
    internal static class AddIn
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private const BindingFlags PrivateStatic = BindingFlags.NonPublic | BindingFlags.Static;

        /// <summary>The host's main window parts the add-in needs: its Home tab and the active 3D view.</summary>
        public static void StartHost()
        {
            if (GraphicControl.ActiveGraphicControl == null)
            {
                HostEnvironment.Start(new GraphicControl());
            }
        }

        /// <summary>The host's part before activation: OnLoad, then CanActivate must allow it.</summary>
        public static MainClass Load()
        {
            StartHost();
            MainClass addIn = new MainClass();
            addIn.OnLoad();
            string reason;
            if (!addIn.CanActivate(out reason))
            {
                throw new InvalidOperationException(reason);
            }
            return addIn;
        }

        public static MainClass Activate()
        {
            MainClass addIn = Load();
            Activate(addIn);
            return addIn;
        }

        /// <summary>OnActivate after its licence check.</summary>
        public static void Activate(MainClass addIn)
        {
            if (Station.ActiveStation == null)
            {
                throw new InvalidOperationException("No station");
            }
            MainClass.UndoContext = new RAUndoContext();
            typeof(MainClass).GetField("_app", PrivateStatic).SetValue(null, null);
            PreLoadData preLoadData = PreLoadData.Load();
            typeof(MainClass).GetField("_preLoadData", Private).SetValue(addIn, preLoadData);
            StationSerializer serializer = (StationSerializer)typeof(MainClass).GetField("_stationSerializer", Private).GetValue(addIn);
            if ((ObjAttributes.Exists(Station.ActiveStation.ActiveTask, "KeyNewMachiningStationBoolean") && preLoadData.PromptWhenOldVersion)
                || (serializer.RecordExists && RAHelper.ParseVersion(MainClass.App.RecordVersion) == 0 && preLoadData.PromptWhenTestVersion))
            {
                throw new InvalidOperationException("Activation would ask the user about the station's version");
            }

            MainClass.App.VersionChecker.OnResult = Handler<Action<MachiningVersionChecker>>(addIn, "OnVersionCheckResult");
            MainClass.App.VersionChecker.Start(true);

            Project.ActiveProject.Saving += Handler<SavingProjectEventHandler>(addIn, "OnProjectSaving");
            Project.ActiveProject.Saved += Handler<EventHandler>(addIn, "OnProjectSaved");
            ProjectObject.ProjectObjectChanged += Handler<ProjectObjectChangedEventHandler>(addIn, "Project_ProjectObjectChanged");
            AppDomain.CurrentDomain.AssemblyResolve += Handler<ResolveEventHandler>(null, "CurrentDomain_AssemblyResolve");
            Station.ActiveStation.Closed += Handler<EventHandler>(null, "stn_Closed");
            Station.ActiveStation.IsDirty = true;
            UIEnvironment.ActiveRibbonTabChanged += Handler<EventHandler>(addIn, "UIEnvironment_ActiveRibbonTabChanged");

            CAMSetup.AppDir = Path.Combine(Path.GetDirectoryName(typeof(MainClass).Assembly.Location), @"..\Machining");
            serializer.OnLoad();

            UpdaterManager updateManager = new UpdaterManager(MainClass.App);
            updateManager.Add(new Updater_6_01_to_6_02());
            updateManager.Add(new Updater_6_02_to_6_02_01());
            updateManager.Add(new Updater_6_03_to_6_03_01());
            updateManager.Update();

            CommandBarButton exchange = new CommandBarButton("MachiningExchange", "MachiningExchange");
            exchange.DefaultEnabled = true;
            exchange.ExecuteCommand += Handler<ExecuteCommandEventHandler>(addIn, "exchangeButton_ExecuteCommand");
            if (!UIEnvironment.CommandBarControls.Contains("MachiningExchange"))
            {
                UIEnvironment.CommandBarControls.Add(exchange);
            }

            RibbonMenu.ShowMachiningRibbon();
            Call(addIn, "CreateONT");

            PathEdit.RIBBON_TAB_ID_POWER_PAC = "ADDIN_MACHINING_PLUS_ID";
            PathEdit.POST_TREE_STRING_ID = "ADDIN_MACHINING_PLUS_ID";

            ConvertCalculator.SimTolerance = CAMSetup.Instance.Preferences.SimTolerance;
            RobotTarget.ConsiderLargeJointChangeAsUnreachability = CAMSetup.Instance.Preferences.ConsiderLargeJointChangeAsUnreachability;
            if ((CAMSetup.Instance.Preferences.InstructionNameComponents == null) || (CAMSetup.Instance.Preferences.InstructionNameComponents.Count == 0))
            {
                CAMSetup.Instance.Preferences.InstructionNameComponents = new List<NameComponent>() { NameComponent.TaskName, NameComponent.ProgramName, NameComponent.OperationName };
            }

            Call(addIn, "ActivateFBW");

            ToolWindow groupWin = ToolWindowManager.SearchToolWindow("ADDIN_MACHINING_PLUS_ID");
            if (groupWin != null)
            {
                foreach (RibbonTab tab in UIEnvironment.RibbonTabs)
                {
                    groupWin.SetTabVisibility(tab.Id, tab.Id == "ADDIN_MACHINING_PLUS_ID");
                }
            }
        }

        /// <summary>OnDeactivate, with its question about unsaved changes in the station answered No.</summary>
        public static void Deactivate(MainClass addIn)
        {
            MainClass.App.VersionChecker.Stop();
            typeof(MainClass).GetField("_app", PrivateStatic).SetValue(null, null);
            ProjectObject.ProjectObjectChanged -= Handler<ProjectObjectChangedEventHandler>(addIn, "Project_ProjectObjectChanged");
            AppDomain.CurrentDomain.AssemblyResolve -= Handler<ResolveEventHandler>(null, "CurrentDomain_AssemblyResolve");
            RibbonMenu.DestroyMachiningRibbon();
            typeof(MainClass).GetMethod("pvCloseMachiningPP", PrivateStatic).Invoke(null, null);
            Call(addIn, "DestroyONT");
            MainClass.PathEditBridge = null;
            MainClass.SimulationBridge = null;
            CCSelection.ActiveSelection = null;
            Call(addIn, "DeactivateFBW");
        }

        /// <summary>A handler bound to the add-in's method of that name (static when addIn is null).</summary>
        private static T Handler<T>(MainClass addIn, string method) where T : class
        {
            MethodInfo info = typeof(MainClass).GetMethod(method, addIn == null ? PrivateStatic : Private);
            return (addIn == null ? Delegate.CreateDelegate(typeof(T), info) : Delegate.CreateDelegate(typeof(T), addIn, info)) as T;
        }

        private static void Call(MainClass addIn, string method)
        {
            typeof(MainClass).GetMethod(method, Private).Invoke(addIn, null);
        }
    }
}
