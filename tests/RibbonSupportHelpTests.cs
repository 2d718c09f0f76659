using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UCTestExplorer = DRAVEVIO.Robotics.AutoTest.UCTestExplorer;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Calibration;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using Xunit;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>The ribbon's Support (calibration), Help and Path preview jobs, each raised through its button after the activation behind the licence check.</summary>
    public class RibbonSupportHelpTests : IDisposable
    {
        private const string TabId = "ADDIN_MACHINING_PLUS_ID";
        /// <summary>
        /// A GUID in "N" form (32 hex digits) keeps each instance's folder apart from every other
        /// run.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "RibbonSupportHelpTests_" + Guid.NewGuid().ToString("N"));
        private readonly List<string> _windows = new List<string>();
        /// <summary>
        /// Null until Activate runs; the path preview case never sets it.
        /// </summary>
        private TestStation _s;
        private MainClass _addIn;

        public void Dispose()
        {
            // The user closes the windows the test opened, so that the next activation makes them anew.
            foreach (string id in _windows)
            {
                // A window that was never opened is not found and is skipped.
                ToolWindow window = ToolWindowManager.SearchToolWindow(id);
                if (window != null)
                {
                    window.Close();
                }
            }
            // Only an add-in that was activated is deactivated.
            if (_addIn != null)
            {
                AddIn.Deactivate(_addIn);
            }
            if (Directory.Exists(_dir))
            {
                Directory.Delete(_dir, true);
            }
        }

        /// <summary>The test station, with a fixed work object and one the robot holds beside wobj0, its controller's system in the test's folder, activated.</summary>
        private void Activate()
        {
            // Set only around Open, so the station's system is created under this instance's
            // folder. It is cleared in finally even if Open throws, so later activations do not
            // pick it up.
            System.Environment.SetEnvironmentVariable("DRAVEVIO_VC_HOME", _dir);
            try
            {
                _s = TestStation.Open();
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("DRAVEVIO_VC_HOME", null);
            }
            _s.Task.AddDataDeclaration(new RsWorkObject("wTable"));
            _s.Task.AddDataDeclaration(new RsWorkObject("wHeld") { RobotHold = true });
            _s.Task.ActiveTool = _s.Tool;
            _s.Task.ActiveWorkObject = _s.WorkObject;
            _addIn = AddIn.Activate();
        }

        /// <summary>The button with that id on the Machining tab, in a group or in one of its popups.</summary>
        private static CommandBarButton Button(string id)
        {
            foreach (RibbonGroup group in UIEnvironment.RibbonTabs[TabId].Groups)
            {
                foreach (CommandBarControl control in group.Controls)
                {
                    CommandBarGalleryPopup popup = control as CommandBarGalleryPopup;
                    // For a popup, its gallery controls are searched rather than the popup itself.
                    IEnumerable<CommandBarControl> buttons = popup == null ? new[] { control } : popup.GalleryControls;
                    CommandBarButton button = buttons.OfType<CommandBarButton>().FirstOrDefault(b => b.Id == id);
                    if (button != null)
                    {
                        return button;
                    }
                }
            }
            // Returns null when the button is absent, so callers then fail on Execute.
            return null;
        }

        /// <summary>The tool window that the button opened, shown in a window of the host's as the host shows it.</summary>
        private Form Window(string id, out Control control)
        {
            // Recorded before the checks, so Dispose still closes the window when a check fails.
            _windows.Add(id);
            ToolWindow window = ToolWindowManager.SearchToolWindow(id);
            Assert.True(window.Visible);
            control = window.Control;
            // Adding the control to a new form moves it there, so it lays out as it does in the
            // host. Disposing the form disposes the control with it.
            Form form = new Form();
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        /// <summary>
        /// Presses the button; the first modal window it shows is handed to answer, on the window's
        /// own message loop, then closed if answer left it open. Returns that window, or null when
        /// none showed.
        /// </summary>
        private static Form Press(string id, Action<Form> answer)
        {
            Form shown = null;
            Exception error = null;
            // A WinForms timer, so its ticks run on this thread inside the dialog's modal loop
            // while Execute blocks.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // The first modal form is the outermost one, which is the window the button itself
                // showed.
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (modal != null)
                {
                    // Stopped before answer runs, because answer may pump messages itself (WaitFor
                    // does). A running timer would then hand the same window to answer again.
                    timer.Stop();
                    shown = modal;
                    try
                    {
                        answer(modal);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    // Cancelling closes a window that answer left open, so Execute can return.
                    if (modal.Visible)
                    {
                        modal.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            timer.Start();
            try
            {
                // Execute returns only after the modal window closes. When no window shows, the
                // timer keeps ticking until it is disposed below.
                Button(id).Execute();
            }
            finally
            {
                timer.Dispose();
            }
            if (error != null)
            {
                // The failure is raised here, after Execute returns, because an exception thrown
                // inside the tick would reach the message loop instead of the caller.
                throw new AggregateException(error);
            }
            return shown;
        }

        private static T Field<T>(object owner, string name)
        {
            // Reads non-public instance fields only; a missing name fails with a null reference.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>The text of a message box as the user reads it.</summary>
        private static string MessageText(Form box)
        {
            // There is no fallback, so a form without this field fails here.
            return Field<string>(box, "msgbox_text");
        }

        /// <summary>Runs the window's messages until the condition holds, for at most the seconds given.</summary>
        private static void WaitFor(Func<bool> condition, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Asserts nothing itself; callers check the condition afterwards.
            while (!condition() && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        #region Support

        /// <summary>Creates a calibration in the editor the button opened, with the first work object checked and a third point given.</summary>
        private CreateCalibEditor Create(string buttonId, string windowId)
        {
            Button(buttonId).Execute();
            Control control;
            using (Window(windowId, out control))
            {
                CreateCalibEditor editor = (CreateCalibEditor)control;
                CheckedListBox list = (CheckedListBox)editor.Controls.Find("_wobjListBox", true).Single();
                // Item 0 is checked and selected. The calibration cases expect it to be wTable in
                // the tool-holding editor and wHeld in the other.
                list.SetItemChecked(0, true);
                list.SelectedIndex = 0;
                ((PositionControl)editor.Controls.Find("_pt3", true).Single()).Value = new Vector3(0.1, 0.2, 0.3);
                editor._btnCreate.PerformClick();
                return editor;
            }
        }

        [Fact]
        public void CreateCalibration_RobotHoldingTheTool_AddsACalibrationWithTheFixedWorkObjectToTheModel()
        {
            Activate();
            Create("BtnCalibrationRobotHoldTool", "CalibrationCreateEditorIdRobotHoldTool");

            CCCalibration calibration = CAMSetup.Instance.CalibrationCollection.Single();
            Assert.Equal("Calib_1", calibration.Name);
            Assert.Equal(new Vector3(0.1, 0.2, 0.3), calibration.CalibPoints[2].Position);
            Assert.Equal(new[] { "wTable" }, calibration.WorkObjects.Select(w => w.Name));
        }

        [Fact]
        public void CreateCalibration_RobotHoldingTheWorkObject_TakesTheHeldWorkObjectAndPointsInTheFlangeFrame()
        {
            Activate();
            // A pose away from zero, so the flange frame differs from the world frame.
            _s.Robot.SetJointValues(new[] { 0.3, 0.2, -0.1, 0, 0.5, 0 }, false);
            CreateCalibEditor editor = Create("BtnCalibrationRobotHoldWobj", "CalibrationCreateEditorIdRobotHoldWobj");

            CCCalibration calibration = CAMSetup.Instance.CalibrationCollection.Single();
            Assert.Equal(new[] { "wHeld" }, calibration.WorkObjects.Select(w => w.Name));
            // The point is stored in the flange frame, so the flange's global matrix maps it back
            // to the entered (0.1, 0.2, 0.3).
            Assert.True(_s.Robot.GetFlanges()[0].GlobalMatrix.MultiplyPoint(calibration.CalibPoints[2].Position).AlmostEquals(new Vector3(0.1, 0.2, 0.3)));
        }

        [Fact]
        public void CalibrationList_ShowsTheModelsCalibrations()
        {
            Activate();
            Create("BtnCalibrationRobotHoldTool", "CalibrationCreateEditorIdRobotHoldTool");

            Button("BtnCalibrationExpolorer").Execute();

            Control control;
            using (Window("CalibrationExplorer", out control))
            {
                Assert.Same(CalibrationExplorer.Instance, control);
                Assert.Same(CAMSetup.Instance.CalibrationCollection, CalibrationExplorer.Instance.CalibrationCollection);
                // Nodes[0] is the root, and it must have exactly one child.
                TreeNode node = CalibrationExplorer.Instance.TreeView.Nodes[0].Nodes.Cast<TreeNode>().Single();
                Assert.Same(CAMSetup.Instance.CalibrationCollection.Single(), ((TreeNodeCalibration)node).Calibration);
                Assert.Equal("Calib_1", node.Text);
            }
        }

        [Fact]
        public void ExportCalibration_WritesTheModulesIntoTheControllersHomeAndListsThem()
        {
            Activate();
            Create("BtnCalibrationRobotHoldTool", "CalibrationCreateEditorIdRobotHoldTool");
            string folder = Path.Combine(_s.Station.Irc5Controllers[0].SystemPath, "HOME", CAMSetup.Instance.RapidGenerator._ExportSettings.exportUserDefinedAtts.ModuleName);
            string text = null;

            // The text is read while the result window is still open.
            Form result = Press("BtnCalibrationExport", dialog => text = Field<RichTextBox>(dialog, "_textBox").Text);

            Assert.IsType<CalibrationExportResult>(result);
            string file = Path.Combine(folder, "Calib_1.mod");
            Assert.Equal("MODULE Calib_1", File.ReadLines(file).First().Trim());
            Assert.Contains("Export successfully done!", text);
            Assert.Contains(file, text);
        }

        #endregion

        #region Help

        [Fact]
        public void Preferences_ShowsEachPageAndKeepsTheShownPagesValueAfterOK()
        {
            Activate();
            List<Type> pages = new List<Type>();

            Press("BtnPreferences", dialog =>
            {
                ListView modules = Field<ListView>(dialog, "m_lvModules");
                // The user clicks each page in turn, then the safe plane's.
                foreach (int i in Enumerable.Range(0, modules.Items.Count).Concat(new[] { 4 }))
                {
                    modules.SelectedItems.Clear();
                    modules.Items[i].Selected = true;
                    pages.Add(((FmPreferences)dialog).ContentControl.GetType());
                }
                NumericUpDown height = (NumericUpDown)dialog.Controls.Find("_numSafePlaneHeight", true).Single();
                height.Value = 123;
                Field<Button>(dialog, "m_btnOK").PerformClick();
                // OK closes the window itself, so Press has nothing to cancel.
                Assert.False(dialog.Visible);
            });

            // Seven pages in order, plus the safe plane page selected again, give eight entries.
            Assert.Equal(new[] { typeof(UCGeneralPrefs), typeof(UCSpeedInfoBasic), typeof(UCNonprocessLibrary), typeof(UCServiceEvent),
                typeof(UCSafePlanePrefs), typeof(UCMultiColumnNaviTree), typeof(UCTargetName), typeof(UCSafePlanePrefs) }, pages);
            Assert.Equal(123, CAMSetup.Instance.Preferences.SafePlaneDefaultHeight);
        }

        [Fact]
        public void Preferences_GeneralPagesLargeJointChangeTakesEffectOnOK()
        {
            Activate();
            try
            {
                Press("BtnPreferences", dialog =>
                {
                    ListView modules = Field<ListView>(dialog, "m_lvModules");
                    modules.SelectedItems.Clear();
                    modules.Items[0].Selected = true;
                    ((CheckBox)dialog.Controls.Find("m_chkLargeJointChange", true).Single()).Checked = true;
                    Field<Button>(dialog, "m_btnOK").PerformClick();
                });

                // The conversion reads it at once, not at the next activation.
                Assert.True(RobotTarget.ConsiderLargeJointChangeAsUnreachability);
            }
            finally
            {
                // The setting is static, so it is reset to false for whatever runs next.
                RobotTarget.ConsiderLargeJointChangeAsUnreachability = false;
            }
        }

        [Fact]
        public void HelpContentsAndTutorials_SayTheirFilesAreNotFound()
        {
            Activate();
            string contents = null, tutorials = null;

            Press("BtnHelpContents", box => contents = MessageText(box));
            Press("BtnHelpTutorials", box => tutorials = MessageText(box));

            Assert.Equal(AppResources.NoHelpFileFound, contents);
            Assert.Equal(AppResources.NoTutorialFileFound, tutorials);
        }

        [Fact]
        public void ProductInformation_HandsTheAddressToTheSystemsOpenerWhichFindsNothingToOpenIt()
        {
            Activate();
            // What the button hands on is a web address, not words.
            Assert.Equal(Uri.UriSchemeHttp, new Uri(AppResources.ProductInformationURL).Scheme);
            // No opener can be found on the search path, so nothing is launched on any machine.
            string path = System.Environment.GetEnvironmentVariable("PATH");
            System.Environment.SetEnvironmentVariable("PATH", _dir);
            try
            {
                Assert.Throws<Win32Exception>(() => Button("BtnProductInformation").Execute());
            }
            finally
            {
                // PATH is restored even when the assertion fails.
                System.Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void CheckForUpdates_EndsWithTheTimeOutResultWhenTheVersionPageCannotBeRead()
        {
            Activate();
            // The check that the activation started.
            WaitFor(() => !MainClass.App.VersionChecker.IsBusy(), 30);
            // Fails if the check is still running after 30 s.
            Assert.False(MainClass.App.VersionChecker.IsBusy());
            string info = null;

            Form dialog = Press("BtnCheckUpdate", form =>
            {
                Label label = Field<Label>(form, "m_lblInfo");
                // The label leaves CheckingVersion once the check ends, which here happens by
                // timing out.
                WaitFor(() => label.Text != AppResources.CheckingVersion, 30);
                info = label.Text;
                ((FmCheckForUpdates)form).Checked = true;
            });

            Assert.IsType<FmCheckForUpdates>(dialog);
            Assert.Equal(AppResources.VersionCheckingIsTimeout, info);
            // Read afresh from storage.
            Assert.False(PreLoadData.Load().PromptWhenNewVersionFound);
        }

        [Fact]
        public void About_ShowsTheProductAndItsVersion()
        {
            Activate();
            string version = null;

            Form dialog = Press("BtnHelpAbout", form => version = Field<Label>(form, "m_lblVersion").Text);

            Assert.IsType<FrmAbout>(dialog);
            Assert.Contains(AppResources.CURRENT_VERSION_NUMBER, version);
        }

        [Fact]
        public void TestExplorer_IsOnTheTabInTestModeAndOpensTheExplorer()
        {
            string mode = System.Environment.GetEnvironmentVariable("ROBOTSTUDIO_MPP_Test");
            // Test mode is read during activation, so the variable is set only around Activate and
            // then put back. Setting it to null removes it if it was unset before.
            System.Environment.SetEnvironmentVariable("ROBOTSTUDIO_MPP_Test", "1");
            try
            {
                Activate();
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("ROBOTSTUDIO_MPP_Test", mode);
            }

            // This button exists only on a tab built in test mode.
            Button("BtnHelpTest").Execute();

            _windows.Add("MachiningTestExplorer");
            ToolWindow window = ToolWindowManager.SearchToolWindow("MachiningTestExplorer");
            Assert.True(window.Visible);
            Assert.Same(UCTestExplorer.Instance, window.Control);
            Assert.Equal(TabId, UCTestExplorer.Instance.RibbonTabId);
        }

        #endregion

        #region Path preview

        /// <summary>The live graphics of the operation node's preview, by shape.</summary>
        private static ILookup<string, TemporaryGraphic> Preview(NodeOperation node)
        {
            // Deleted graphics stay in the list, so they are filtered out. A lookup gives an empty
            // sequence for a shape with no graphics rather than throwing.
            return Field<ToolPathPreview>(node, "_preview")._tgList.Where(g => !g.Deleted).ToLookup(g => g.Shape);
        }

        [Fact]
        public void PathPreview_TypeAndTogglesRedrawTheShownOperationsPreview()
        {
            // Builds its own model without calling Activate, and disposes it at the end.
            using (RibbonModel m = RibbonModel.Build())
            {
                CAMTreeView view = ONT.Instance.CurrentView;
                NodeOperation top = (NodeOperation)view.FindNodeByObject(m.TopOperation);
                NodeOperation front = (NodeOperation)view.FindNodeByObject(m.FrontOperation);
                view.SelectedNode = top;
                Assert.True(top.PathPreviewShown);
                Assert.False(front.PathPreviewShown);
                // Copied, so the old path graphics can still be checked for deletion after the
                // redraw.
                List<TemporaryGraphic> contactPath = Preview(top)["Line"].ToList();
                Assert.NotEmpty(contactPath);
                Assert.Empty(Preview(top)["Frame"]);

                Button("PathPreviewShowFrame").Execute();
                Assert.True(CAMSetup.Instance.Preferences.PathPreviewShowFrame);
                // Toggling redraws from scratch, so every earlier graphic is deleted.
                Assert.True(contactPath.All(g => g.Deleted));
                // The preview holds one frame per path node.
                Assert.Equal(m.TopOperation.CAMPath.Count, Preview(top)["Frame"].Count());

                Button("PathPreviewShowPath").Execute();
                Assert.False(CAMSetup.Instance.Preferences.PathPreviewShowPath);
                Assert.Empty(Preview(top)["Line"]);
                Assert.NotEmpty(Preview(top)["Frame"]);

                // The robot's path: the frames stand at the tool centre points, not at the contact points.
                List<Vector3> contactFrames = Preview(top)["Frame"].Select(g => g.Matrix.Translation).ToList();
                CommandBarComboBox type = UIEnvironment.RibbonTabs[TabId].Groups["RibGroupPathPreview"].Controls.OfType<CommandBarComboBox>().Single();
                // Index 1 of the preview type box is DrawTCP.
                type.SelectedIndex = 1;
                Assert.Equal(PathPreviewType.DrawTCP, CAMSetup.Instance.Preferences.PathPreviewType);
                List<Vector3> robotFrames = Preview(top)["Frame"].Select(g => g.Matrix.Translation).ToList();
                Assert.Equal(contactFrames.Count, robotFrames.Count);
                // The frame count stays the same, but at least one frame has moved.
                Assert.False(contactFrames.Zip(robotFrames, (a, b) => a.AlmostEquals(b)).All(same => same));
                // The other operation's preview stays hidden throughout.
                Assert.False(front.PathPreviewShown);
            }
        }

        #endregion
    }
}
