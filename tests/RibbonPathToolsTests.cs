using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.Robotics.AppFx;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.PathEdit;
using DRAVEVIO.Robotics.Process.Simulation;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>
    /// The ribbon's Path Tools group, each command raised from its button on the model that the
    /// ribbon's windows build (RibbonModel): its window filled and confirmed as a user does, and
    /// the result checked in the model or on disk.
    /// </summary>
    public class RibbonPathToolsTests : IDisposable
    {
        private readonly RibbonModel _m = RibbonModel.Build();
        private readonly List<string> _unexpected = new List<string>();
        private readonly List<Exception> _errors = new List<Exception>();
        private readonly List<System.Windows.Forms.Timer> _timers = new List<System.Windows.Forms.Timer>();

        public RibbonPathToolsTests()
        {
            Application.ThreadException += OnThreadException;
            Directory.CreateDirectory(Controller.SystemPath);
        }

        public void Dispose()
        {
            Application.ThreadException -= OnThreadException;
            _timers.ForEach(timer => timer.Dispose());
            foreach (string window in new[] { Simulation.kSimulationWindowStringId, "OperationInstructions", "SetSpeed", RibbonMenu.BTN_PATH_OPTIMIZE })
            {
                ToolWindowManager.Remove(window);
            }
            _m.Dispose();
            Directory.Delete(Controller.SystemPath, true);
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            _errors.Add(e.Exception);
        }

        private RsIrc5Controller Controller
        {
            get { return (RsIrc5Controller)_m.S.Task.Parent; }
        }

        /// <summary>Selects the object's node in the operation tree's view of that index (0 geometry, 1 tool, 2 program), as a click on it does.</summary>
        private static void Select(int view, CAMObject obj)
        {
            ((TabControl)ONT.Instance.Controls["m_tab"]).SelectedIndex = view;
            Assert.True(ONT.Instance.SelectObjectInCurrentView(obj));
        }

        /// <summary>
        /// Drives the next modal window of type T that the code shows (the innermost one open), as
        /// its user does, on a timer that gives up after ten seconds: a modal window still open then
        /// is cancelled and its text kept. A window whose driving fails is cancelled.
        /// </summary>
        private void When<T>(Action<T> drive, Func<T, bool> match = null) where T : Form
        {
            int ticks = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            _timers.Add(timer);
            timer.Tick += (sender, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (modal is T && (match == null || match((T)modal)))
                {
                    timer.Dispose();
                    try
                    {
                        drive((T)modal);
                    }
                    catch (Exception ex)
                    {
                        _errors.Add(ex);
                        modal.DialogResult = DialogResult.Cancel;
                    }
                }
                else if (++ticks == 200)
                {
                    timer.Dispose();
                    _unexpected.Add(modal == null ? "no " + typeof(T).Name : MessageText(modal));
                    if (modal != null)
                    {
                        modal.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>Answers the next message box with OK; the function gives its text once answered.</summary>
        private Func<string> Message()
        {
            string text = null;
            When<Form>(box =>
            {
                text = MessageText(box);
                box.DialogResult = DialogResult.OK;
            }, box => box.GetType().Name.Contains("MessageBox"));
            return () => text;
        }

        /// <summary>A message box's text (Mono keeps it in a field), else the form's title.</summary>
        private static string MessageText(Form box)
        {
            FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field != null ? (string)field.GetValue(box) : box.Text;
        }

        /// <summary>No window came unasked or failed to be driven, and no handler threw.</summary>
        private void NothingUnexpected()
        {
            Assert.Empty(_unexpected);
            Assert.Empty(_errors);
        }

        /// <summary>Runs the message loop until done or 30 s have passed.</summary>
        private void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.Empty(_errors);
            Assert.True(done());
        }

        [Fact]
        public void Simulate_PlaysTheOperationsTargetsToTheEndAndWritesTheModuleIntoSimRapid()
        {
            Select(0, _m.TopOperation);
            RibbonModel.Press("BtnSimulate");

            NothingUnexpected();
            string module = Path.Combine(Controller.SystemPath, "HOME", "SIMRAPID", SimulationGlobal.VCModulename + ".mod");
            Assert.True(File.Exists(module));
            Assert.Contains("PROC " + SimulationGlobal.VCEntryPoint, File.ReadAllText(module));
            // The operation was never exported: its targets and moves still carry the names the export gives.
            string rapid = string.Concat(Directory.GetFiles(Path.GetDirectoryName(module), "*.mod").Select(File.ReadAllText));
            Assert.Contains("CONST robtarget ", rapid);
            Assert.DoesNotContain("CONST robtarget :=", rapid);
            Assert.DoesNotMatch(@"Move\w+ ,", rapid);
            UCProcessBar bar = RibbonModel.Window<UCProcessBar>(Simulation.kSimulationWindowStringId);
            Assert.NotNull(bar);
            Assert.True(MainClass.SimulationBridge.Active);
            Simulation sim = MainClass.SimulationBridge.Simulate;
            int targets = _m.TopOperation.RobotTargets.Count;
            Assert.Equal(targets, sim.Data.ShowPoints.Count);

            ((Button)bar.Controls.Find("_btnRun", true).Single()).PerformClick();
            PumpUntil(() => sim.State == SimulationState.Completed);

            double[] last = sim.Data.ShowPoints[targets - 1].Joints;
            double[] joints = _m.S.Robot.GetJointValues();
            for (int i = 0; i < 6; i++)
            {
                Assert.Equal(last[i], joints[i], 6);
            }
            Assert.All(_m.TopOperation.RobotTargets, t => Assert.False(t.Collision));
            ((Button)bar.Controls.Find("_btnClose", true).Single()).PerformClick();
            Assert.False(MainClass.SimulationBridge.Active);
        }

        [Fact]
        public void SimulationSettings_KeepsTheNewToleranceAndRecomputesTheSimulationJoints()
        {
            RobotTarget target = _m.FrontOperation.RobotTargets[1];
            float[] before = target.SimJoints.ToArray();
            string shown = null;
            When<FrmEditCS>(frm =>
            {
                shown = frm.Controls["m_numTolerance"].Text;
                frm.Controls["m_numTolerance"].Text = "5";
                ((Button)frm.Controls["m_btnOK"]).PerformClick();
            });
            try
            {
                RibbonModel.Press("BtnCollisionSet");

                NothingUnexpected();
                Assert.Equal("0.001", shown);
                Assert.Equal(5, CAMSetup.Instance.Preferences.SimTolerance);
                Assert.Equal(5, ConvertCalculator.SimTolerance);
                Assert.NotEqual(before, target.SimJoints);
            }
            finally
            {
                ConvertCalculator.SimTolerance = 0.001;
            }
        }

        [Fact]
        public void ExportSettings_KeepTheModuleNameAndTheCustomizedZoneMadeANewZoneInTheGenerator()
        {
            RapidGenerator generator = CAMSetup.Instance.RapidGenerator;
            Func<string> noTemplate = Message();
            When<FrmExportSettings>(frm =>
            {
                frm.Controls.Find("m_txtModuleName", true).Single().Text = "mBox";
                ComboBox zones = (ComboBox)frm.Controls.Find("m_cmbZone", true).Single();
                zones.SelectedItem = RapidGenerator.kCustomizedZoneName;
                When<FrmNewZone>(zone =>
                {
                    zone.Controls["m_txtName"].Text = "zBox";
                    zone.Controls["m_txtzone_leax"].Text = "20";
                    ((Button)zone.Controls["m_btnOK"]).PerformClick();
                });
                ((Button)frm.Controls.Find("m_btnEditZone", true).Single()).PerformClick();
                Assert.Equal("zBox", zones.Text);
                ((Button)frm.Controls.Find("m_btnOK", true).Single()).PerformClick();
            });
            RibbonModel.Press("BtnExportSetting");

            NothingUnexpected();
            // No YAML export template ships: the window says so as it opens.
            Assert.Equal(string.Format(AppResources.TXT_WARNING_NO_EXPORT_TEMPLATE, generator.TemplateDir), noTemplate());
            ExportUserDefinedAtts atts = generator._ExportSettings.exportUserDefinedAtts;
            Assert.Equal("mBox", atts.ModuleName);
            Assert.Equal("zBox", atts.Zone);
            Assert.Same(generator.ZoneList.Single(z => z.Name == "zBox"), atts.ZONE);
            Assert.Equal(20, atts.ZONE.LinearAxis);
        }

        /// <summary>Closes the next export result window as its user does, giving its text once closed.</summary>
        private Func<string> ExportResult()
        {
            string text = null;
            When<FrmExportResult>(frm =>
            {
                text = frm.Controls.Find("_textBox", true).Single().Text;
                frm.Close();
            });
            return () => text;
        }

        [Fact]
        public void ExportRapid_WritesTheProgramsModulesUnderHomeAndListsThemInTheResult()
        {
            Select(2, _m.Program);
            Func<string> result = ExportResult();
            RibbonModel.Press("BtnExport");

            NothingUnexpected();
            string module = CAMSetup.Instance.RapidGenerator._ExportSettings.exportUserDefinedAtts.ModuleName;
            string folder = Path.Combine(Controller.SystemPath, "HOME", _m.Program.Name, module);
            string[] files = Directory.GetFiles(folder, "*.mod").Select(Path.GetFileNameWithoutExtension).OrderBy(f => f).ToArray();
            Assert.Contains(module, files);
            Assert.True(files.Length > 1);
            Assert.All(files, f => Assert.Contains("\t" + f + ".mod\n", result()));
            Assert.Contains("MODULE " + module, File.ReadAllText(Path.Combine(folder, module + ".mod")));

            // A module that cannot be written: the home moves put in for the export are taken out again.
            File.Delete(Path.Combine(folder, module + ".mod"));
            Directory.CreateDirectory(Path.Combine(folder, module + ".mod"));
            _m.Program.enableHome = true;
            int[] counts = { _m.TopOperation.CAMPath.Count, _m.FrontOperation.CAMPath.Count };
            Assert.ThrowsAny<Exception>(() => RibbonModel.Press("BtnExport"));
            Assert.Equal(counts, new[] { _m.TopOperation.CAMPath.Count, _m.FrontOperation.CAMPath.Count });
        }

        [Fact]
        public void ExportToMfc_WritesTheProgramsPathsAndProjectFileIntoRwmfc()
        {
            Select(2, _m.Program);
            Func<string> result = ExportResult();
            RibbonModel.Press("BtnExportMFC");

            NothingUnexpected();
            string folder = Path.Combine(Controller.SystemPath, "HOME", _m.Program.Name, "RWMFC");
            Assert.True(File.Exists(Path.Combine(folder, "MFCProjectFile.xml")));
            Assert.Equal(2, Directory.GetFiles(folder, "*.mod").Length);
            Assert.Contains(folder, result());
        }

        [Fact]
        public void Commands_NeedingASelectedNodeRefuseWithoutOne()
        {
            ONT.Instance.CurrentView.SelectedNode = null;
            foreach (string[] command in new[]
            {
                new[] { "BtnExport", AppResources.PleaseSelectProgramGroup },
                new[] { "BtnExportMFC", AppResources.PleaseSelectProgramGroup },
                new[] { "BtnSimulate", AppResources.PleaseSelectValidOperationOrOperationGroup },
                new[] { "BtnPathEditor", AppResources.PleaseSelectValidOperationOrOperationGroup },
                new[] { "BtnPathOptimize", AppResources.PleaseSelectGeometry },
            })
            {
                Func<string> message = Message();
                RibbonModel.Press(command[0]);
                Assert.Equal(command[1], message());
            }
            Select(0, _m.Wobj);
            Func<string> notAProgram = Message();
            RibbonModel.Press("BtnExport");
            Assert.Equal(AppResources.PleaseSelectProgramGroup, notAProgram());
            NothingUnexpected();
            Assert.False(Directory.Exists(Path.Combine(Controller.SystemPath, "HOME", _m.Program.Name)));
        }

        [Fact]
        public void PathEditor_ListsTheOperationsTargetsAndASpeedSetOnTwoIsWrittenIntoTheOperation()
        {
            Select(2, _m.Program);
            RibbonModel.Press("BtnPathEditor");

            UCTargetListView list = RibbonModel.Window<UCTargetListView>("OperationInstructions");
            Assert.NotNull(list);
            Assert.True(MainClass.PathEditBridge.Active);
            ComboBox operations = RibbonModel.Field<ComboBox>(list, "_operationComboBox");
            Assert.Equal(new[] { _m.TopOperation.Name, _m.FrontOperation.Name }, operations.Items.Cast<string>());
            operations.SelectedIndex = 1;
            DataGridView grid = RibbonModel.Field<DataGridView>(list, "_dataGrid");
            List<CAMInstructionNode> path = _m.FrontOperation.CAMPath;
            PumpUntil(() => grid.Rows.Count == path.Count);

            grid.ClearSelection();
            grid.Rows[1].Selected = true;
            grid.Rows[2].Selected = true;
            RibbonModel.Click(list, "setSpeedInfoToolStripMenuItem_Click");
            UCSetSpeed setSpeed = RibbonModel.Window<UCSetSpeed>("SetSpeed");
            Speedinfo speed = CAMSetup.Instance.Preferences.SpeedList.Last();
            RibbonModel.Field<ComboBox>(setSpeed, "_comboBox").SelectedItem = speed.Name;
            RibbonModel.Click(setSpeed, "_applyButton_Click");

            Assert.Equal(new[] { false, true, true, false }, path.Take(4).Select(n => n.SpeedInfo.Name == speed.Name));
            // Before any export, a reload finds no file for the group's operation.
            string info = null;
            When<FrmReloadInfo>(form => { info = RibbonModel.Field<TextBox>(form, "TextInfo").Text; form.DialogResult = DialogResult.Cancel; });
            MainClass.PathEditBridge.ReloadPath(_m.TopEdges);
            Assert.Contains(_m.TopOperation.Name + " doesn't match any files.", info);
            // Reloading one operation, cancelled, leaves the editor with the program's operations.
            Directory.CreateDirectory(Path.Combine(Controller.SystemPath, "HOME", CAMSetup.Instance.RapidGenerator._ExportSettings.exportUserDefinedAtts.ModuleName));
            When<FrmReloadInfo>(form => form.DialogResult = DialogResult.Cancel);
            MainClass.PathEditBridge.ReloadPath(_m.FrontOperation);
            Assert.Equal(new[] { _m.TopOperation.Name, _m.FrontOperation.Name }, ((IPathEdit)MainClass.PathEditBridge).GetOperationNames());
            ToolWindowManager.SearchToolWindow("OperationInstructions").Close();
            Assert.False(MainClass.PathEditBridge.Active);
            Assert.True(CommandBarButton.FromID("BtnSimulate").IsEnabled);
        }

        [Fact]
        public void ReloadPath_AppliesTheExportedTargetsAndUndoPutsALostInstructionBackInItsPlace()
        {
            List<CAMInstructionNode> path = _m.FrontOperation.CAMPath.ToList();
            string folder = Path.Combine(Controller.SystemPath, "HOME", CAMSetup.Instance.RapidGenerator._ExportSettings.exportUserDefinedAtts.ModuleName);
            Directory.CreateDirectory(folder);
            path.ForEach(n => { n.UpdataInsiteName(); n.UpdataTargetName(); });
            File.WriteAllLines(Path.Combine(folder, "TargetDef_0_" + _m.FrontOperation.OperationID + ".mod"), path.Where(n => n != path[1])
                .SelectMany(n => n.Targets).Select(t => " CONST robtarget " + t.TargetName + ":=[[0,0,0],[1,0,0,0],[0,0,0,0],[9E9,9E9,9E9,9E9,9E9,9E9]];"));
            When<FrmReloadInfo>(frm => frm.DialogResult = DialogResult.OK);
            RobotStudio.Project.UndoContext.BeginUndoStep("Reload");
            MainClass.PathEditBridge.ReloadPath(_m.FrontOperation);
            RobotStudio.Project.UndoContext.EndUndoStep();

            NothingUnexpected();
            Assert.Equal(path.Where(n => n != path[1]), _m.FrontOperation.CAMPath);
            Assert.True(RobotStudio.Project.UndoContext.Undo());
            Assert.Equal(path, _m.FrontOperation.CAMPath);
        }

        /// <summary>
        /// Narrows the robot's sixth joint to 0.2..1.5 rad: the operations' targets, generated before,
        /// need a turn about the tool axis to be reached.
        /// </summary>
        private void NarrowJointSix()
        {
            FieldInfo min = typeof(Mechanism).GetField("_min", BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo max = typeof(Mechanism).GetField("_max", BindingFlags.Instance | BindingFlags.NonPublic);
            ((double[])min.GetValue(_m.S.Robot))[5] = 0.2;
            ((double[])max.GetValue(_m.S.Robot))[5] = 1.5;
        }

        /// <summary>The optimizer window's scan over +-90 degrees in 30-degree steps, then Apply.</summary>
        private static void OptimizeAndApply(UCTargetOptimize optimizer)
        {
            RibbonModel.Field<NumericUpDown>(optimizer, "m_numRange").Value = 90;
            RibbonModel.Field<NumericUpDown>(optimizer, "m_numStep").Value = 30;
            RibbonModel.Click(optimizer, "m_btnOptimize_Click");
            Assert.Equal(AppResources.Recommend, RibbonModel.Field<Label>(optimizer, "m_lblResult").Text);
            RibbonModel.Click(optimizer, "m_btnApply_Click");
        }

        [Fact]
        public void PathOptimize_TurnsTheTargetsAboutTheToolAxisIntoReachAndConfirmsThemOnApply()
        {
            NarrowJointSix();
            Select(0, _m.TopOperation);
            List<RobotTarget> targets = _m.TopOperation.RobotTargets;
            List<Matrix4> before = targets.Select(t => t.MatInWobj0).ToList();
            CAMSetup.Instance.NewOptimizer = false;
            RibbonModel.Press("BtnPathOptimize");

            UCTargetOptimize optimizer = RibbonModel.Window<UCTargetOptimize>("BtnPathOptimize");
            Assert.False(CommandBarButton.FromID("BtnSimulate").IsEnabled);
            OptimizeAndApply(optimizer);

            NothingUnexpected();
            for (int i = 0; i < targets.Count; i++)
            {
                Matrix4 mat = targets[i].MatInWobj0;
                Assert.True(mat.Translation.Distance(before[i].Translation) < 1e-6);
                Assert.True(mat.GetAxisVector(Axis.Z).Angle(before[i].GetAxisVector(Axis.Z)) < 1e-6);
                double turn = Globals.RadToDeg(mat.GetAxisVector(Axis.X).Angle(before[i].GetAxisVector(Axis.X)));
                Assert.Equal(System.Math.Round(turn / 30) * 30, turn, 3);
                Assert.Equal(MotionErrorType.NoError, targets[i].ErrorType);
                Assert.InRange(targets[i].Joints[5], 0.2, 1.5);
            }
            Assert.True(targets[0].MatInWobj0.GetAxisVector(Axis.X).Angle(before[0].GetAxisVector(Axis.X)) > 0.5);
            Assert.True(_m.TopOperation.GetOperationData().NeedRecalculate);
            RibbonModel.Click(optimizer, "m_btnClose_Click");
            Assert.True(CommandBarButton.FromID("BtnSimulate").IsEnabled);
        }

        [Fact]
        public void PathOptimize_NewOptimizerOpensAsATabOnTheProgramsTargetsAndLocksTheRibbonWhileOpen()
        {
            Select(2, _m.Program);
            RibbonModel.Press("BtnPathOptimize");

            UCOptimizerTab tab = RibbonModel.Window<UCOptimizerTab>("BtnPathOptimize");
            Assert.False(CommandBarButton.FromID("BtnSimulate").IsEnabled);
            Assert.Equal(new[] { 0, 1 }, new[] { _m.TopOperation.RobotTargets.Last().OperationIndex, _m.FrontOperation.RobotTargets[0].OperationIndex });
            OptimizeAndApply(RibbonModel.Field<UCTargetOptimize>(tab, "m_automatic"));

            Assert.True(_m.TopOperation.GetOperationData().NeedRecalculate && _m.FrontOperation.GetOperationData().NeedRecalculate);
            RibbonModel.Click(RibbonModel.Field<UCTargetOptimize>(tab, "m_automatic"), "m_btnClose_Click");
            Assert.True(CommandBarButton.FromID("BtnSimulate").IsEnabled);
        }
    }
}
