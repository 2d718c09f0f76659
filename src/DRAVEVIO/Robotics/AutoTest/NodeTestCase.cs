/*
 * Leaf node for one test case in the explorer tree. Its icon and elapsed text come from the test
 * case's status, and its popup offers run and delete. Selecting it shows a summary for that case.
 * Run and delete go through TestContext.Instance and then ask UCTestExplorer to refresh, so the
 * view follows the shared context.
 */
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System;
using System.Drawing;

namespace DRAVEVIO.Robotics.AutoTest
{
    public class NodeTestCase : NodeTest
    {
        private Image _icon;
        private TestCase testCase;

        public NodeTestCase(TestCase testCase) : base(testCase.Name)
        {
            this.TestCase = testCase;
            // The icon reflects the status when the node is built; the run handler below does not
            // change it on this node.
            if (testCase.Status == TestCaseStatus.Failed)
                this.Icon = Resources.test_failed;
            else if (testCase.Status == TestCaseStatus.Passed)
                this.Icon = Resources.test_passed;
            else
                this.Icon = Resources.test_notrun;
        }
        public TestCase TestCase
        {
            get { return testCase; }
            set { testCase = value; }
        }
        public override bool IsLeaf
        {
            get
            {
                return true;
            }
        }
        public Image Icon
        {
            get
            {
                return this._icon;
            }
            set
            {
                this._icon = value;
            }
        }
        public string Elapsed
        {
            get
            {
                // Blank for a case that has not run; otherwise milliseconds, e.g. Elapsed 250
                // shows "250ms".
                if (TestCase.Status != TestCaseStatus.NotRun)
                {
                    return String.Format("{0}ms", TestCase.Elapsed);
                }
                return String.Empty;
            }
        }
        public string TestCaseName
        {
            get
            {
                return TestCase.Name;
            }
        }
        public override void OnPopup(CommandBarPopup popup)
        {
            popup.Controls.Add(CreatePopupButton(kAutoTestBtnRunAll, Resources.RunSelectedTests, Resources.node_run, this.btnRun_ExecuteCommand));
            popup.Controls.Add(CreatePopupButton(kAutoTestBtnDelete, DRAVEVIO.Robotics.Process.App.Resources.Delete, Resources.node_delete, this.btnDelete_ExecuteCommand));
        }
        private void btnDelete_ExecuteCommand(Object sender, ExecuteCommandEventArgs e)
        {
            // Deleting needs OK in the confirmation box; Cancel leaves the node, the files and the
            // context untouched.
            System.Windows.Forms.DialogResult res = System.Windows.Forms.MessageBox.Show(Resources.AreYouSureThatYouWantToDeleteSelectedTests, Resources.AutoTest, System.Windows.Forms.MessageBoxButtons.OKCancel);
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                this.OnDelete();
                UCTestExplorer.Instance.UpdateTree();
            }
        }

        private void btnRun_ExecuteCommand(Object sender, ExecuteCommandEventArgs e)
        {
            DRAVEVIO.Robotics.Process.App.RALogger.Info("Run Selected Test: {0}", this.TestCase.Name);
            // Running a single case replaces the context's Report with one for that case only; the
            // tree and summary are then refreshed.
            TestContext.Instance.Run(this.TestCase);
            UCTestExplorer.Instance.UpdateTree();
            UCTestExplorer.Instance.UpdateSummary();
        }
        public override void OnDelete()
        {            
            // Detaches the node from the tree first, then deletes the case's folder on disk and
            // drops the case from the context's list.
            base.OnDelete();
            TestContext.Instance.RemoveTestCase(this.TestCase);
        }
        public override void OnSelect()
        {
            base.OnSelect();
            // The summary is swapped only when a report with cases exists, that is after some run;
            // otherwise the current summary stays.
            if (TestContext.Instance.Report != null && TestContext.Instance.Report.TestCases.Count > 0)
            {
                UCTestCaseSummary summaryCtl = new UCTestCaseSummary();
                summaryCtl.UpdateInfo(this.TestCase);
                UCTestExplorer.Instance.SummaryControl = summaryCtl;
            }
        }
    }
}
