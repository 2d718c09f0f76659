/*
 * Branch node that groups test cases in the explorer tree. Its popup runs every child case as one
 * batch through TestContext. Selecting it shows the summary of the last run rather than one case.
 */
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DRAVEVIO.Robotics.AutoTest
{
    public class NodeTestCategory : NodeTest
    {
        private Image _icon;
        private String _elapsed;

        public NodeTestCategory(string text) : base(text)
        {
            // Elapsed starts null and is only stored here; callers set it.
            this.Elapsed = null;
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
        public String Elapsed
        {
            get
            {
                return this._elapsed;
            }
            set
            {
                this._elapsed = value;
            }
        }
        public override void OnPopup(CommandBarPopup popup)
        {
            CommandBarButton btn = CreatePopupButton(kAutoTestBtnRunAll, Resources.RunSelectedTests, Resources.node_run, this.btnRun_ExecuteCommand);
            // The run entry is greyed out when the category has no children.
            if (this.Nodes.Count > 0)
                btn.DefaultEnabled = true;
            else
                btn.DefaultEnabled = false;
            popup.Controls.Add(btn);            
        }
        private void btnRun_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            List<TestCase> tests = new List<TestCase>();
            // Each child node is expected to be a NodeTestCase. Their cases are collected in tree
            // order and run together, so the new report covers just this category.
            foreach (NodeTestCase node in this.Nodes)
            {
                tests.Add(node.TestCase);
            }
            // An empty category only logs; the Report and the tree stay as they were.
            if (tests.Count == 0)
            {
                DRAVEVIO.Robotics.Process.App.RALogger.Info("There's no testcase under {0}", this.Text);
            }
            else
            {
                DRAVEVIO.Robotics.Process.App.RALogger.Info("Run test cases in category {0}", this.Text);
                TestContext.Instance.Run(tests);
                UCTestExplorer.Instance.UpdateTree();
                UCTestExplorer.Instance.UpdateSummary();
            }
        }
        public override void OnSelect()
        {
            // Needs a report with at least one case; before any run, selecting the category leaves
            // the summary unchanged.
            if (TestContext.Instance.Report != null && TestContext.Instance.Report.TestCases.Count > 0)
            {
                UCLastRunSummary summaryCtl = new UCLastRunSummary();
                summaryCtl.UpdateInfo();
                UCTestExplorer.Instance.SummaryControl = summaryCtl;
            }
        }
    }
}
