/*
 * Shows the test cases of the shared TestContext in a tree grouped into passed, failed and not-run
 * categories, and lets the user run, record, delete, save and load them. UpdateTree rebuilds the
 * whole model from TestContext.Instance each time, so every action that changes the cases or their
 * status calls it afterwards. UpdateSummary replaces the panel under the tree once a report
 * exists. Right-clicks fill one shared popup, either for the whole selection or through the
 * clicked node's own OnPopup. Save and load copy case folders between a chosen directory and
 * TestContext.TestCasesDir; when a case gets a new name, both its Name and its Folder are
 * rewritten in that folder's TestContext.xml.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Process.App;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using DRAVEVIO.Robotics.Process.UIControls;
using System.IO;

namespace DRAVEVIO.Robotics.AutoTest
{
    /// <summary>
    /// Display test cases in tree view
    /// </summary>
    public class UCTestExplorer : UserControl, IToolWindowCtrl, UCTestCaseDelegate
    {
        #region define
        public const string ID = "MachiningTestExplorer";
        public const string CAPTION = "Test Explorer";

        /// <summary>
        /// Control currently hosted in summaryPanel. It is only replaced through SummaryControl, so
        /// the panel holds at most this one control.
        /// </summary>
        private UserControl _summaryControl;
        private TreeModel _model;

        /// <summary>
        /// Tree nodes seen as selected at the last SelectionChanged. They are compared against the
        /// tree's live selection so that OnSelect and OnUnselect fire once for each change in a
        /// node's state.
        /// </summary>
        private List<TreeNodeAdv> _selectedNodes = new List<TreeNodeAdv>();
        /// <summary>
        /// One popup shared by every right-click. Its buttons are cleared and rebuilt before each
        /// show.
        /// </summary>
        protected CommandBarPopup _popup = null;

        /// <summary>
        /// Optional hook run just before the recording window opens. The constructor leaves it
        /// null.
        /// </summary>
        public Action OnRecordClick
        {
            get; set;
        }

        /// <summary>
        /// Must be set before recording starts. While it is null or empty, linkRecord_LinkClicked
        /// logs an error and does nothing.
        /// </summary>
        public string RibbonTabId
        {
            get; set;
        }

        /// <summary>
        /// Backing field for the lazily built instance returned by Instance.
        /// </summary>
        private static UCTestExplorer _instance;

        private TreeViewAdv _treeView;
        private TreeColumn icon;
        private TreeColumn name;
        private TreeColumn time;
        private Panel summaryPanel;
        private Panel panel2;
        private NodeIcon nodeIcon1;
        private NodeTextBox Text;
        private NodeTextBox timeTextBox;
        private ExpandingIcon expandingIcon1;
        private LinkLabel linkRunAll;
        private LinkLabel linkRecord;
        private LinkLabel linkLoad;
        private Label label3;
        private LinkLabel linkSaveAs;
        private Label label2;
        private Label label1;
        private FolderBrowserDialog folderBrowserDialog1;
        private FolderBrowserDialog folderBrowserDialog2;
        private IContainer components = null;
        #endregion

        /// <summary>
        /// Private, so instances come only through Instance.
        /// </summary>
        private UCTestExplorer()
        {
            // Creates _treeView and linkRunAll, which UpdateTree reads, so it must run before the
            // model is attached and the tree is filled.
            InitializeComponent();

            //initialize tree model
            _model = new TreeModel();

            _treeView.Model = _model;

            UpdateTree();

            // The popup starts empty. Its buttons are added on each right-click by CreatePopup or
            // by a node's OnPopup.
            _popup = new CommandBarPopup(this.Name, this.Name);
            _popup.Enabled = CommandBarPopupEnableMode.Always;
            _popup.HelpText = "Help Text";

            OnRecordClick = null;
        }

        /// <summary>
        /// Creates the explorer on first read. The setter lets callers replace or clear it, after
        /// which the next read builds a new one.
        /// </summary>
        public static UCTestExplorer Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new UCTestExplorer();

                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        #region File Operations

        /// <summary>
        /// Swaps into the shared context each case whose name matches a case in TCopy. It appends
        /// the copy, points the copy's actions back at it, and returns the shared context itself.
        /// For example, with shared cases A,B and TCopy holding B', B is removed and B' appended,
        /// leaving A,B'.
        /// </summary>
        public TestContext GetInstance(TestContext TCopy)
        {
            TestContext T1 = TestContext.Instance;
            for (int i = 0; i < T1.TestCases.Count; i++)
            {
                for (int j = 0; j < TCopy.TestCases.Count; j++)
                {
                    if (T1.TestCases[i].Name == TCopy.TestCases[j].Name)
                    {
                        T1.TestCases.Remove(T1.TestCases[i]);
                        T1.TestCases.Add(TCopy.TestCases[j]);
                        foreach (RAction raction in TCopy.TestCases[j].Actions)
                        {
                            raction.TestCase = TCopy.TestCases[j];
                        }
                    }
                }
            }
            return T1;
        }

        /// <summary>
        /// Load test cases from file and add them to the test content
        /// </summary>
        /// <param name="file"></param>
        public void BeforeUpdateTree(string file)
        {
            // Appends every case read from the XML file to the shared context without checking for
            // names already present. It then sets each action's TestCase to the case object now
            // held by the shared context. Callers follow with UpdateTree to show the new cases.
            TestContext instance = DRAVEVIO.Robotics.Process.App.XMLSerializer<TestContext>.Load(file, SerializedFormat.Xml);
            foreach (TestCase tc in instance.TestCases)
            {
                TestContext.Instance.TestCases.Add(tc);
                foreach (RAction action in tc.Actions)
                {
                    action.TestCase = tc;
                }
            }
        }

        #endregion

        #region update tree

        /// <summary>
        /// Rebuilds the tree from scratch by sorting each shared case under one of three category
        /// nodes by its Status. A status outside those three is only logged, and that case does not
        /// appear in the tree.
        /// </summary>
        public void UpdateTree()
        {
            _model.Nodes.Clear();
            NodeTestCategory nodePass = new NodeTestCategory("Passed Tests");
            NodeTestCategory nodeFailed = new NodeTestCategory("Failed Tests");
            NodeTestCategory nodeNotRun = new NodeTestCategory("Not Run Tests");
            NodeTestCase nodeTC;
            foreach (TestCase tc in TestContext.Instance.TestCases)
            {
                nodeTC = new NodeTestCase(tc);

                switch (tc.Status)
                {
                    case TestCaseStatus.Passed:
                        nodePass.Nodes.Add(nodeTC);
                        break;
                    case TestCaseStatus.Failed:
                        nodeFailed.Nodes.Add(nodeTC);
                        break;
                    case TestCaseStatus.NotRun:
                        nodeNotRun.Nodes.Add(nodeTC);
                        break;
                    default:
                        RALogger.Warning("UCTestExplorer UpdateTree Unexpected case");
                        break;
                }
            }
            // Counts are written into the titles after sorting, so two passed cases give "Passed
            // Tests (2)".
            nodePass.Text = string.Format("Passed Tests ({0})", nodePass.Nodes.Count);
            nodeFailed.Text = string.Format("Failed Tests ({0})", nodeFailed.Nodes.Count);
            nodeNotRun.Text = string.Format("Not Run Tests ({0})", nodeNotRun.Nodes.Count);

            _model.Nodes.Add(nodePass);
            _model.Nodes.Add(nodeFailed);
            _model.Nodes.Add(nodeNotRun);
            _treeView.ExpandAll();

            // Run All is only clickable while there is at least one case.
            if (TestContext.Instance.TestCases.Count == 0)
            {
                linkRunAll.Enabled = false;
            }
            else
            {
                linkRunAll.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a fresh UCLastRunSummary only when a report with at least one case exists;
        /// otherwise any previous summary stays in place. The new control is assigned through
        /// Instance rather than this, and these are the same object unless Instance was reassigned.
        /// </summary>
        public void UpdateSummary()
        {
            if (TestContext.Instance.Report != null && TestContext.Instance.Report.TestCases.Count > 0)
            {
                UCLastRunSummary summary = new UCLastRunSummary();
                summary.UpdateInfo();
                Instance.SummaryControl = summary;
            }
        }
        #endregion

        #region IToolWindowCtrl

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {

        }

        /// <summary>
        /// Hiding the window takes it out of UIEnvironment.Windows. The control itself stays
        /// reachable through Instance.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            UIEnvironment.Windows.Remove(tw);
        }
        #endregion

        #region Run

        private void linkRunAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // After every case runs, the tree and summary are refreshed so cases move into their
            // new status categories.
            TestContext.Instance.RunAll();

            UpdateTree();
            UpdateSummary();
        }

        /// <summary>
        /// A new test will be recorded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkRecord_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Recording starts only while the context is idle; any other status makes the click do
            // nothing.
            if (TestContext.Instance.Status == TestStatus.Idle)
            {
                if (string.IsNullOrEmpty(this.RibbonTabId))
                {
                    RALogger.Error("Please assign RibbonTabId for UCTestExplorer");
                    return;
                }
                // Registers this explorer so UCTestCase can call OnClose when recording ends.
                // OnClose re-enables the two links disabled below and refreshes the tree.
                UCTestCase.Instance.Delegate = this;
                if (OnRecordClick != null)
                {
                    OnRecordClick();
                }
                ToolWindowManager.Add("MachiningRecordTestCase", "TestCase Recording", UCTestCase.Instance,
                    DockStyle.Right, this.RibbonTabId);
                linkRunAll.Enabled = false;
                linkRecord.Enabled = false;
            }
        }

        /// <summary>
        /// Called back by UCTestCase when recording closes. The rebuild shows any case added while
        /// recording.
        /// </summary>
        void UCTestCaseDelegate.OnClose()
        {
            linkRunAll.Enabled = true;
            linkRecord.Enabled = true;
            UpdateTree();
        }

        #endregion

        #region CommandPopup
        
        /// <summary>
        /// Adds a button to the shared popup, using the same image at both sizes, and wires cb to
        /// it. The button is returned so callers can change DefaultEnabled afterwards, as
        /// CreatePopup does.
        /// </summary>
        protected CommandBarButton AddPopupButton(string buttonId, string buttonCaption, Image buttonImg, ExecuteCommandEventHandler cb)
        {
            CommandBarButton cButton = new CommandBarButton(buttonId, buttonCaption);

            cButton.Image = buttonImg;
            cButton.LargeImage = buttonImg;
            cButton.DefaultEnabled = true;
            cButton.ExecuteCommand += cb;
            _popup.Controls.Add(cButton);

            return cButton;
        }

        /// <summary>
        /// Deletes only after the user confirms with OK. It calls OnDelete on each selected node's
        /// NodeTest, walking from the last selection back to the first, then rebuilds the tree
        /// once.
        /// </summary>
        private void Delete_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            DialogResult result = System.Windows.Forms.MessageBox.Show(Resources.AreYouSureThatYouWantToDeleteSelectedTests
                    , Resources.AutoTest, MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                for (int i = _treeView.SelectedNodes.Count - 1; i >= 0; i--)
                {
                    NodeTest node = _treeView.SelectedNodes[i].Tag as NodeTest;
                    node.OnDelete();
                }

                Instance.UpdateTree();
            }
            return;
        }

        /// <summary>
        /// Collects the cases behind the selection. A selected category adds all of its child
        /// cases, and a selected case adds itself, so selecting a category together with one of its
        /// cases lists that case twice. Other node types are ignored, and an empty selection gives
        /// an empty list.
        /// </summary>
        private List<TestCase> GetSelectedTestCases()
        {
            List<TestCase> tcs = new List<TestCase>();
            if (_treeView.SelectedNodes.Count > 0)
            {
                NodeTestCategory category;
                foreach (TreeNodeAdv node in _treeView.SelectedNodes)
                {
                    if (node.Tag is NodeTestCategory)
                    {
                        category = node.Tag as NodeTestCategory;
                        foreach (NodeTestCase casenode in category.Nodes)
                        {
                            tcs.Add(casenode.TestCase);
                        }
                    }
                    else if (node.Tag is NodeTestCase)
                    {
                        tcs.Add((node.Tag as NodeTestCase).TestCase);
                    }
                }
            }
            return tcs; 
        }

        /// <summary>
        /// The tree and summary are refreshed only when the selection produced at least one case.
        /// </summary>
        private void btnRun_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            RALogger.Info("Run selected test cases");
            List<TestCase> tcs = GetSelectedTestCases();
            TestContext.Instance.Run(tcs);
            if (tcs.Count > 0)
            {
                UpdateTree();
                UpdateSummary();
            }
            return;
        }

        /// <summary>
        /// Only used for multi-node selections. The Run button is disabled when the selection
        /// yields no cases, and Delete is offered only when the first selected node is not a
        /// category.
        /// </summary>
        private void CreatePopup()
        {
            if (_treeView.SelectedNodes.Count > 1)
            {
                List<TestCase> tcs = GetSelectedTestCases();
                var btnRun = AddPopupButton("AutoTestBtnRunAll", Resources.RunSelectedTests, Resources.node_run, btnRun_ExecuteCommand);
                if (tcs.Count > 0)
                    btnRun.DefaultEnabled = true;
                else
                    btnRun.DefaultEnabled = false;

                NodeTest node = _treeView.SelectedNodes[0].Tag as NodeTest;
                if (!(node is NodeTestCategory))
                {
                    AddPopupButton("AutoTestBtnDelete", DRAVEVIO.Robotics.Process.App.Resources.Delete, Resources.node_delete, Delete_ExecuteCommand);
                }
            }
        }

        /// <summary>
        /// A right-click with several nodes selected shows the popup built by CreatePopup.
        /// Otherwise the node under the pointer fills the popup through its own OnPopup. A
        /// right-click on empty space with at most one node selected shows nothing.
        /// </summary>
        private void _treeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                Cursor.Current = Cursors.WaitCursor;

                // Show takes screen coordinates, so the click position is converted from tree
                // coordinates.
                Point point = this._treeView.PointToScreen(e.Location);

                if (_treeView.SelectedNodes.Count > 1)
                {
                    // Clears buttons left over from the previous right-click, since the popup
                    // object is reused.
                    this._popup.Controls.Clear();

                    CreatePopup();
                    _popup.Show(point.X, point.Y);
                }
                else
                {

                    TreeNodeAdv node = _treeView.GetNodeAt(e.Location);
                    if (node != null)
                    {
                        NodeTest tnode = node.Tag as NodeTest;
                        this._popup.Controls.Clear();
                        tnode.OnPopup(_popup);
                        _popup.Show(point.X, point.Y);
                    }
                }

                Cursor.Current = Cursors.Default;
            }
        }

        #endregion

        /// <summary>
        /// Compares the last known selection with the tree's current one. Nodes that left get
        /// OnUnselect and are dropped in a second pass, because a List cannot change while a
        /// foreach enumerates it. Nodes that newly joined then get OnSelect and are recorded. For
        /// example, going from {A,B} to {B,C} calls A.OnUnselect and C.OnSelect, and B gets
        /// neither.
        /// </summary>
        private void _treeView_SelectionChanged(object sender, EventArgs e)
        {
            List<TreeNodeAdv> removes = new List<TreeNodeAdv>();
            foreach (TreeNodeAdv node in _selectedNodes)
            {
                if (!_treeView.SelectedNodes.Contains(node))
                {
                    removes.Add(node);
                    (node.Tag as NodeTest).OnUnselect();
                }
            }
            foreach (TreeNodeAdv node in removes)
            {
                _selectedNodes.Remove(node);
            }
            foreach (TreeNodeAdv node in _treeView.SelectedNodes)
            {
                if (!_selectedNodes.Contains(node))
                {
                    _selectedNodes.Add(node);
                    (node.Tag as NodeTest).OnSelect();
                }
            }
        }


        /// <summary>
        /// Setting a different control empties summaryPanel, then places the new control at the
        /// panel's origin at the panel's current size. Assigning the control already shown changes
        /// nothing, and null just empties the panel. Layout is suspended while the controls are
        /// swapped.
        /// </summary>
        public UserControl SummaryControl
        {
            get
            {
                return _summaryControl;
            }
            set
            {
                SuspendLayout();
                summaryPanel.SuspendLayout();
                if (_summaryControl != value)
                {
                    summaryPanel.Controls.Clear();
                    _summaryControl = value;
                    if (_summaryControl != null)
                    {
                        _summaryControl.Location = new Point(0, 0);
                        _summaryControl.Name = "_contentControl";
                        _summaryControl.Size = summaryPanel.Size;
                        summaryPanel.Controls.Add(_summaryControl);
                    }
                }
                summaryPanel.ResumeLayout(false);
                ResumeLayout(false);
            }
        }

        /// <summary>
        /// Recursively copies the files and subfolders of src into dest, which must already exist;
        /// each subfolder is created under dest before recursing into it. A file whose path is too
        /// long is skipped and copying continues. File.Copy here does not overwrite, so a file that
        /// already exists at the destination throws.
        /// </summary>
        public static void Copy(string src, string dest)
        {
            string[] files = Directory.GetFiles(src);

            foreach (string file in files)
            {
                try
                {
                    File.Copy(file, Path.Combine(dest, Path.GetFileName(file)));
                }
                catch (PathTooLongException)
                {

                }
            }

            files = Directory.GetDirectories(src);

            foreach (string file in files)
            {
                string name = file;
                string destDir = Path.Combine(dest, new DirectoryInfo(name).Name);
                Directory.CreateDirectory(destDir);
                Copy(name, destDir);
            }
        }

        /// <summary>
        /// Save As needs at least one selected case before the folder dialog opens. Each saved node
        /// gets a new folder name: the text before its first underscore, an underscore, and a
        /// timestamp down to hundredths of a second. For example, Drill_1 becomes Drill_ followed
        /// by the timestamp digits.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (GetSelectedTestCases().Count == 0)
            {
                MessageBox.Show("Please choose testcase which you want to save from treeview first!");
                return;
            }
            RALogger.Info("Save selected testcase");
            DialogResult result = folderBrowserDialog2.ShowDialog();
            if (result == DialogResult.OK)
            {                
                bool saved = false;
                // Iterates _selectedNodes rather than the tree's selection. Category titles
                // contain no underscore, so only case nodes whose text has one are saved.
                for (int j = 0; j < _selectedNodes.Count; j++)
                {
                    NodeTest node = _selectedNodes[j].Tag as NodeTest;
                    string text = node.Text;
                    string path = folderBrowserDialog2.SelectedPath;
                    int count = 0;
                    foreach (char c in text)
                    {
                        if(c.Equals('_'))
                        {
                            string s = text.Remove(count) + "_" + DateTime.Now.ToString("yyyyMMddHHmmssff");
                            // Cases of one prefix saved within the same hundredth take their
                            // node's index too, so each gets a folder of its own.
                            if (Directory.Exists(path + "\\" + s))
                                s += "_" + j;
                            Directory.CreateDirectory(path + "\\" + s);
                            // Copies the case's whole folder from TestCasesDir, including its
                            // TestContext.xml. That file is then reloaded and saved at the
                            // destination with the matching case's Name and Folder set to the new
                            // folder name.
                            Copy(TestContext.TestCasesDir + "\\" + text, path + "\\" + s);
                            TestContext savedContext = DRAVEVIO.Robotics.Process.App.XMLSerializer<TestContext>.Load(TestContext.TestCasesDir + "\\" + text + "\\TestContext.xml", SerializedFormat.Xml);
                            foreach (TestCase testCase in savedContext.TestCases)
                            {
                                if (testCase.Name == text)
                                {
                                    testCase.Folder = s;
                                    testCase.Name = s;
                                    DRAVEVIO.Robotics.Process.App.XMLSerializer<TestContext>.Save(savedContext, path + "\\" + s + "\\TestContext.xml");
                                }
                            }
                            // Records that at least one node was written. The break stops scanning
                            // the text after its first underscore.
                            saved = true;
                            break;
                        }
                        else
                        {
                            count++;
                        }
                    }
                }
                MessageBox.Show(saved ? "Save TestCases successfully!" : "No testcase was saved!");
            }

        }

        /// <summary>
        /// If the chosen folder holds TestContext.xml, it is imported as one case folder; otherwise
        /// each direct subfolder is imported as one. A folder whose name is free in TestCasesDir is
        /// copied unchanged. Otherwise the loop tries _1, _2 and so on until no folder of that name
        /// is found, and the copied TestContext.xml is replaced by one whose matching case has its
        /// Name and Folder set to the suffixed name.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            RALogger.Info("Load selected testcase");
            DialogResult result = folderBrowserDialog1.ShowDialog();
            string selectedPath = folderBrowserDialog1.SelectedPath;
            if (result == DialogResult.OK)
            {
                if(!File.Exists(selectedPath + "\\TestContext.xml"))
                {
                    // Each subfolder has its own try, so a failing folder shows a message and the
                    // rest still load. The success message appears afterwards in every case.
                    foreach (string caseDir in Directory.GetDirectories(selectedPath))
                    {
                        DirectoryInfo folder = new DirectoryInfo(caseDir);
                        try
                        {
                            // An existing case folder is never overwritten; the else branch picks
                            // a suffixed name instead.
                            if (!Directory.Exists(TestContext.TestCasesDir + "\\" + folder.Name))
                            {
                                String caseName = folder.Name;
                                String contextFile = caseDir + "\\TestContext.xml";
                                Directory.CreateDirectory(TestContext.TestCasesDir + "\\" + caseName);
                                Copy(caseDir, TestContext.TestCasesDir + "\\" + caseName);
                                // Reads the source folder's context file, which has the same
                                // content as the copy just made in TestCasesDir.
                                Instance.BeforeUpdateTree(contextFile);
                            }
                            else
                            {
                                for (int n = 1; ; n++)
                                {
                                    if (!Directory.Exists(TestContext.TestCasesDir + "//" + folder.Name + "_" + n.ToString()))
                                    {
                                        String caseName = folder.Name + "_" + n.ToString();
                                        String contextFile = caseDir + "\\TestContext.xml";
                                        // The context is read from the source before copying, so
                                        // the renamed version can replace the copied file.
                                        TestContext context = DRAVEVIO.Robotics.Process.App.XMLSerializer<TestContext>.Load(contextFile, SerializedFormat.Xml);
                                        Directory.CreateDirectory(TestContext.TestCasesDir + "\\" + caseName);
                                        Copy(caseDir, TestContext.TestCasesDir + "\\" + caseName);
                                        // The copy is deleted and written again with the renamed
                                        // case, and that rewritten file is what gets added to the
                                        // shared context.
                                        File.Delete(TestContext.TestCasesDir + "\\" + caseName + "\\TestContext.xml");
                                        foreach (TestCase testCase in context.TestCases)
                                        {
                                            if (testCase.Name == folder.Name)
                                            {
                                                testCase.Folder = caseName;
                                                testCase.Name = caseName;
                                            }
                                        }                                                                             
                                        DRAVEVIO.Robotics.Process.App.XMLSerializer<TestContext>.Save(context, TestContext.TestCasesDir + "\\" + caseName + "\\TestContext.xml");
                                        Instance.BeforeUpdateTree(TestContext.TestCasesDir + "\\" + caseName + "\\TestContext.xml");
                                        break;
                                    }
                                }
                            }

                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Not find TestContext.xml!");
                        }
                    }  
                    // One rebuild after all subfolders are imported.
                    Instance.UpdateTree();
                    MessageBox.Show("Load TestCases successfully!");
                }
                else
                {
                    // Imports the selected folder itself under the same rules. Here one try covers
                    // the whole import, so a failure skips both the tree refresh and the success
                    // message.
                    DirectoryInfo folder = new DirectoryInfo(folderBrowserDialog1.SelectedPath);
                    try
                    {
                        if (!Directory.Exists(TestContext.TestCasesDir + "\\" + folder.Name))
                        {
                            String caseName = folder.Name;
                            String contextFile = selectedPath + "\\TestContext.xml";
                            Directory.CreateDirectory(TestContext.TestCasesDir + "\\" + caseName);
                            Copy(selectedPath, TestContext.TestCasesDir + "\\" + caseName);
                            Instance.BeforeUpdateTree(contextFile);
                        }
                        else
                        {
                            for (int n = 1; ; n++)
                            {
                                if (!Directory.Exists(TestContext.TestCasesDir + "//" + folder.Name + "_" + n.ToString()))
                                {
                                    String caseName = folder.Name + "_" + n.ToString();
                                    String contextFile = selectedPath + "\\TestContext.xml";
                                    TestContext context = DRAVEVIO.Robotics.Process.App.XMLSerializer<TestContext>.Load(contextFile, SerializedFormat.Xml);
                                    Directory.CreateDirectory(TestContext.TestCasesDir + "\\" + caseName);
                                    Copy(selectedPath, TestContext.TestCasesDir + "\\" + caseName);
                                    File.Delete(TestContext.TestCasesDir + "\\" + caseName + "\\TestContext.xml");
                                    foreach (TestCase testCase in context.TestCases)
                                    {
                                        if (testCase.Name == folder.Name)
                                        {
                                            testCase.Folder = caseName;
                                            testCase.Name = caseName;
                                        }
                                    }
                                    DRAVEVIO.Robotics.Process.App.XMLSerializer<TestContext>.Save(context, TestContext.TestCasesDir + "\\" + caseName + "\\TestContext.xml");
                                    Instance.BeforeUpdateTree(TestContext.TestCasesDir + "\\" + caseName + "\\TestContext.xml");
                                    break;
                                }
                            }
                        }
                        Instance.UpdateTree();
                        MessageBox.Show("Load TestCases successfully!");
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Not find TestContext.xml!");
                    }
                }
            }         
        }

        /// <summary>
        /// Disposes the component container when disposing; child controls are released by
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a top strip of links separated by "|" labels, a bottom summary panel, and a
        /// multi-select tree filling the space between them. The tree's node controls bind to each
        /// node's Icon, Text and Elapsed properties. SaveAs is wired to linkLabel1_LinkClicked and
        /// Load to linkLabel2_LinkClicked.
        /// </summary>
        private void InitializeComponent()
        {
            this._treeView = new Aga.Controls.Tree.TreeViewAdv();
            this.icon = new Aga.Controls.Tree.TreeColumn();
            this.name = new Aga.Controls.Tree.TreeColumn();
            this.time = new Aga.Controls.Tree.TreeColumn();
            this.nodeIcon1 = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.Text = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.timeTextBox = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.expandingIcon1 = new Aga.Controls.Tree.NodeControls.ExpandingIcon();
            this.summaryPanel = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.linkLoad = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.linkSaveAs = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.linkRecord = new System.Windows.Forms.LinkLabel();
            this.linkRunAll = new System.Windows.Forms.LinkLabel();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.folderBrowserDialog2 = new System.Windows.Forms.FolderBrowserDialog();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _treeView
            // 
            this._treeView.BackColor = System.Drawing.SystemColors.Window;
            this._treeView.Columns.Add(this.icon);
            this._treeView.Columns.Add(this.name);
            this._treeView.Columns.Add(this.time);
            this._treeView.DefaultToolTipProvider = null;
            this._treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeView.DragDropMarkColor = System.Drawing.Color.Black;
            this._treeView.LineColor = System.Drawing.SystemColors.ControlDark;
            this._treeView.Location = new System.Drawing.Point(0, 36);
            this._treeView.Model = null;
            this._treeView.Name = "_treeView";
            this._treeView.NodeControls.Add(this.nodeIcon1);
            this._treeView.NodeControls.Add(this.Text);
            this._treeView.NodeControls.Add(this.timeTextBox);
            this._treeView.NodeControls.Add(this.expandingIcon1);
            this._treeView.SelectedNode = null;
            this._treeView.SelectionMode = Aga.Controls.Tree.TreeSelectionMode.Multi;
            this._treeView.Size = new System.Drawing.Size(291, 303);
            this._treeView.TabIndex = 4;
            this._treeView.SelectionChanged += new System.EventHandler(this._treeView_SelectionChanged);
            this._treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._treeView_MouseDown);
            // 
            // icon
            // 
            this.icon.Header = "";
            this.icon.SortOrder = System.Windows.Forms.SortOrder.None;
            this.icon.TooltipText = null;
            // 
            // name
            // 
            this.name.Header = "";
            this.name.SortOrder = System.Windows.Forms.SortOrder.None;
            this.name.TooltipText = null;
            // 
            // time
            // 
            this.time.Header = "";
            this.time.SortOrder = System.Windows.Forms.SortOrder.None;
            this.time.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.time.TooltipText = null;
            // 
            // nodeIcon1
            // 
            this.nodeIcon1.DataPropertyName = "Icon";
            this.nodeIcon1.LeftMargin = 1;
            this.nodeIcon1.ParentColumn = null;
            this.nodeIcon1.ScaleMode = Aga.Controls.Tree.ImageScaleMode.AlwaysScale;
            // 
            // Text
            // 
            this.Text.DataPropertyName = "Text";
            this.Text.IncrementalSearchEnabled = true;
            this.Text.LeftMargin = 3;
            this.Text.ParentColumn = null;
            // 
            // timeTextBox
            // 
            this.timeTextBox.DataPropertyName = "Elapsed";
            this.timeTextBox.IncrementalSearchEnabled = true;
            this.timeTextBox.LeftMargin = 3;
            this.timeTextBox.ParentColumn = null;
            // 
            // expandingIcon1
            // 
            this.expandingIcon1.LeftMargin = 0;
            this.expandingIcon1.ParentColumn = null;
            // 
            // summaryPanel
            // 
            this.summaryPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.summaryPanel.Location = new System.Drawing.Point(0, 339);
            this.summaryPanel.Name = "summaryPanel";
            this.summaryPanel.Size = new System.Drawing.Size(291, 113);
            this.summaryPanel.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.linkLoad);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.linkSaveAs);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.linkRecord);
            this.panel2.Controls.Add(this.linkRunAll);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(291, 36);
            this.panel2.TabIndex = 6;
            // 
            // linkLoad
            // 
            this.linkLoad.AutoSize = true;
            this.linkLoad.Location = new System.Drawing.Point(154, 12);
            this.linkLoad.Name = "linkLoad";
            this.linkLoad.Size = new System.Drawing.Size(31, 13);
            this.linkLoad.TabIndex = 10;
            this.linkLoad.TabStop = true;
            this.linkLoad.Text = "Load";
            this.linkLoad.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(148, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(9, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "|";
            // 
            // linkSaveAs
            // 
            this.linkSaveAs.AutoSize = true;
            this.linkSaveAs.Location = new System.Drawing.Point(106, 12);
            this.linkSaveAs.Name = "linkSaveAs";
            this.linkSaveAs.Size = new System.Drawing.Size(44, 13);
            this.linkSaveAs.TabIndex = 8;
            this.linkSaveAs.TabStop = true;
            this.linkSaveAs.Text = "SaveAs";
            this.linkSaveAs.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(98, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(9, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "|";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(48, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(9, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "|";
            // 
            // linkRecord
            // 
            this.linkRecord.AutoSize = true;
            this.linkRecord.LinkArea = new System.Windows.Forms.LinkArea(0, 60);
            this.linkRecord.Location = new System.Drawing.Point(56, 11);
            this.linkRecord.Name = "linkRecord";
            this.linkRecord.Size = new System.Drawing.Size(41, 17);
            this.linkRecord.TabIndex = 5;
            this.linkRecord.TabStop = true;
            this.linkRecord.Text = "Record";
            this.linkRecord.UseCompatibleTextRendering = true;
            this.linkRecord.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkRecord_LinkClicked);
            // 
            // linkRunAll
            // 
            this.linkRunAll.AutoSize = true;
            this.linkRunAll.Location = new System.Drawing.Point(7, 11);
            this.linkRunAll.Name = "linkRunAll";
            this.linkRunAll.Size = new System.Drawing.Size(41, 13);
            this.linkRunAll.TabIndex = 4;
            this.linkRunAll.TabStop = true;
            this.linkRunAll.Text = "Run All";
            this.linkRunAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkRunAll_LinkClicked);
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.folderBrowserDialog1.SelectedPath = "C:\\Program Files (x86)\\DRAVEVIO Industrial IT\\Robotics IT\\Machining PowerPac 6.04\\Machining" +
    "\\Test\\TestCases";
            // 
            // folderBrowserDialog2
            // 
            this.folderBrowserDialog2.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.folderBrowserDialog2.SelectedPath = "C:\\Program Files (x86)\\DRAVEVIO Industrial IT\\Robotics IT\\Machining PowerPac 6.04\\Machining" +
    "\\Test\\TestCases";
            // 
            // UCTestExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._treeView);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.summaryPanel);
            this.Name = "UCTestExplorer";
            this.Size = new System.Drawing.Size(291, 452);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }


    }
}
