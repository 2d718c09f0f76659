/*
 * Ties the machining add-in to the shared test framework through static entry points. Opening the
 * test explorer loads the test context, docks the explorer window and hooks recording so that each
 * new recording starts with a fresh CAMTestCase; actions are then recorded into that context. For
 * comparison, the geometry, tool and program tree views are flattened into one string, with each
 * tree written as a bracketed list of nested node texts. Nodes can also be found by the name of
 * their tagged object across the same three trees. Testing is switched on by an environment
 * variable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.AutoTest;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.ObjectModel;
using IO = System.IO;
using System.Drawing;
using Aga.Controls.Tree;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class CAMTestContext
    {
        #region public property

        /// <summary>
        /// test env var is set
        /// </summary>
        public static bool CanTest
        {
            get
            {
                // The user-level value is checked before the machine-level one; either being
                // exactly "1" enables testing, and any other value, including "true", does not.
                // Mono keeps no user or machine values; there the process's own value is read.
                return (System.Environment.GetEnvironmentVariable("ROBOTSTUDIO_MPP_Test", EnvironmentVariableTarget.User) == "1" ||
                    System.Environment.GetEnvironmentVariable("ROBOTSTUDIO_MPP_Test", EnvironmentVariableTarget.Machine) == "1" ||
                    System.Environment.GetEnvironmentVariable("ROBOTSTUDIO_MPP_Test") == "1");
            }
        }

        /// <summary>
        /// navigation tree comparison switch, always off
        /// </summary>
        public static bool NavTreeCompareEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Separator between the three tree strings; a node text containing it would make splitting
        /// a snapshot ambiguous.
        /// </summary>
        public const string kTreeSplitTag = "---TREE---";

        #endregion

        #region method

        public static void OnRecordClick()
        {
            // Replaces the current test case so that each recording starts from a CAMTestCase
            // whose named CAM objects can then be filled in.
            TestContext.Instance.TestCase = new CAMTestCase();
        }

        public static void OpenTestExplorer()
        {
            // Replaces any context held in memory with a freshly loaded one before the explorer is
            // configured and its tree refreshed.
            TestContext.Instance = TestContext.Load();
            // Assigned as a delegate, so the explorer's record command runs OnRecordClick above.
            UCTestExplorer.Instance.OnRecordClick = OnRecordClick;
            UCTestExplorer.Instance.RibbonTabId = "ADDIN_MACHINING_PLUS_ID";
            UCTestExplorer.Instance.UpdateTree();
            ToolWindow testWindow = ToolWindowManager.Add("MachiningTestExplorer",
                "Test Explorer",
                UCTestExplorer.Instance,
                DockStyle.Right,
                "ADDIN_MACHINING_PLUS_ID");
            // Only the width is forced to 290; the height keeps the window's own preferred value.
            testWindow.PreferredSize = new Size(290, testWindow.PreferredSize.Height);
        }

        public static void RecordTestAction(CAMTestAction action)
        {
            TestContext.Instance.Record(action);
        }

        /// <summary>
        /// convert all treeView to one string
        /// </summary>
        /// <returns></returns>
        public static string ConvertAllTreesToString()
        {
            // The order is fixed as geometry, tool, program. For example, trees giving "[A]",
            // "[B]" and "[]" join to "[A]---TREE---[B]---TREE---[]".
            List<string> tmpStr = new List<string>();
            tmpStr.Add(CAMTestContext.ConvertTreeToString(ONT.Instance.GeometryView));
            tmpStr.Add(CAMTestContext.ConvertTreeToString(ONT.Instance.ToolView));
            tmpStr.Add(CAMTestContext.ConvertTreeToString(ONT.Instance.ProgramView));
            return string.Join(kTreeSplitTag, tmpStr.ToArray());
        }

        /// <summary>
        /// convert one treeView to string
        /// </summary>
        /// <param name="treeView"></param>
        /// <returns></returns>
        public static string ConvertTreeToString(CAMTreeView treeView)
        {
            List<string> tmpStr = new List<string>();
            foreach (Node node in treeView.Model.Nodes)
            {
                tmpStr.Add(ConvertNodeToString(node));
            }
            // A tree with no top-level nodes yields "[]"; top-level entries are separated by
            // commas.
            return string.Format("[{0}]", string.Join(",", tmpStr.ToArray()));
        }

        /// <summary>
        /// convert node to string
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static string ConvertNodeToString(Node node)
        {
            StringBuilder tmpStr = new StringBuilder();
            NodeCAM cam = null;
            // A node that is not a NodeCAM contributes an empty string and its children are
            // skipped, though its separating comma in the parent list remains.
            cam = node as NodeCAM;
            if (cam != null)
            {
                tmpStr.Append(cam.Text);
                // A leaf emits only its text. A node with children emits, for example,
                // "Prog[Op1,Op2]", and deeper levels nest the same way.
                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    List<string> tmpListStr = new List<string>();
                    foreach (Node nodeChild in node.Nodes)
                    {
                        tmpListStr.Add(ConvertNodeToString(nodeChild));
                    }
                    tmpStr.Append("[");
                    tmpStr.Append(string.Join(",", tmpListStr.ToArray()));
                    tmpStr.Append("]");
                }
            }
            return tmpStr.ToString();
        }

        /// <summary>
        /// find cam node by name in all nodes of treeView
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static NodeCAM FindNodeByName(string name)
        {
            NodeCAM node = null;
            // Trees are searched in the order geometry, tool, program, and the first match wins,
            // so a name present in two trees resolves to the earlier one.
            node = CAMTestContext.FindNodeByName(name, ONT.Instance.GeometryView.Model.Nodes);
            if (node == null)
            {
                node = CAMTestContext.FindNodeByName(name, ONT.Instance.ToolView.Model.Nodes);
                if (node == null)
                {
                    node = CAMTestContext.FindNodeByName(name, ONT.Instance.ProgramView.Model.Nodes);
                }
            }
            return node;
        }

        /// <summary>
        /// find cam node by name in nodes, and recursively
        /// </summary>
        /// <param name="name"></param>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public static NodeCAM FindNodeByName(string name, Collection<Node> nodes)
        {
            // Depth-first and pre-order: each node is tested before its descendants, and its whole
            // subtree is searched before the next sibling.
            foreach (Node node in nodes)
            {
                NodeCAM camNode = node as NodeCAM;
                // Matches the name of the node's Tag object, not its displayed text. Nodes that
                // are not NodeCAM never match, but unlike in ConvertNodeToString their children
                // are still searched.
                if (camNode != null && camNode.Tag.Name == name)
                {
                    return camNode;
                }
                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    camNode = CAMTestContext.FindNodeByName(name, node.Nodes);
                    if (camNode != null)
                    {
                        return camNode;
                    }
                }
            }
            // Null means no node in this collection or below it has the name, and the
            // single-argument overload then moves on to the next tree.
            return null;
        }

        #endregion
    }
}
