using System.Collections.Generic;
using System.Linq;
using Aga.Controls.Tree;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Drag & drop change node
    /// </summary>
    public class MoveOperationChange : RAUndoChange
    {
        private List<NodeOperation> _nodes;

        private NodeCAM _dropNode;

        private int _dropIndex;

        private List<NodeOperationUndoInfo> _undoInfos;

        private CAMTreeView _treeView;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="nodes"></param>
        /// <param name="dropNode"></param>
        /// <param name="index"></param>
        public MoveOperationChange(CAMTreeView treeView, List<NodeCAM> nodes, NodeCAM dropNode, int index)
            : base("Drag & Drop")
        {
            _treeView = treeView;
            _nodes = new List<NodeOperation>();
            _undoInfos = new List<NodeOperationUndoInfo>();
            foreach (NodeCAM node in nodes)
            {
                NodeOperation opr = node as NodeOperation;
                _nodes.Add(opr);
                // Original positions are captured before the drag result is applied.
                _undoInfos.Add(new NodeOperationUndoInfo(opr));
            }
            _dropNode = dropNode;
            _dropIndex = index;
        }

        /// <summary>
        /// Move nodes to previous location
        /// </summary>
        public override void Undo()
        {
            base.Undo();

            NodeOperation node;
            foreach (NodeOperationUndoInfo info in _undoInfos)
            {
                node = info.Node;
                // Detaching first removes the node from whichever parent it is in now, before it
                // is reinserted.
                node.Parent = null;
                node.ClearPreview();
                // The operation leaves the group it was dropped in, so that it goes back to its
                // old place among the children of its old group, also within the same group.
                (_dropNode.Tag as CAMGroup).Children.Remove(node.GetTag());
                // Only the tree the drag happened in is restored; the other two trees are not
                // touched.
                if (_treeView == ONT.Instance.GeometryView)
                {
                    info.AddToGeo();
                }
                else if (_treeView == ONT.Instance.ToolView)
                {
                    info.AddToTool();
                }
                else if (_treeView == ONT.Instance.ProgramView)
                {
                    info.AddToProgram();
                }
                info.ResumeStatus();//resume status
            }
        }

        /// <summary>
        /// Move nodes from previous location to drop location
        /// </summary>
        public override void Redo()
        {
            base.Redo();

            NodeOperation node;
            CAMGroup camGroup;
            CAMOperation op;
            foreach (NodeOperationUndoInfo info in _undoInfos)
            {
                (_dropNode.Tag as CAMGroup).Children.Remove(info.Node.GetTag());
            }
            foreach (NodeOperationUndoInfo info in _undoInfos)
            {
                node = info.Node;
                camGroup = _dropNode.Tag as CAMGroup;
                op = node.GetTag();
                node.Parent = null;
                node.ClearPreview();
                // An index of -1 appends the node to the tree and the operation to the group's
                // Children.
                if (_dropIndex == -1)
                {
                    _dropNode.Nodes.Add(node);
                    camGroup.Children.Add(op);
                }
                else
                {
                    // Inserting several nodes at the same index places each new one before the
                    // last, so a multi-node drop ends up in reverse order.
                    _dropNode.Nodes.Insert(_dropIndex, node);
                    camGroup.Children.Remove(op);
                    camGroup.Children.Insert(_dropIndex, op);
                }
                if (_treeView == ONT.Instance.GeometryView)
                {
                    op.GeomParent = camGroup;
                }
                else if (_treeView == ONT.Instance.ToolView)
                {
                    op.ToolParent = camGroup;
                }
                else if (_treeView == ONT.Instance.ProgramView)
                {
                    op.ProgramParent = camGroup;
                }
                // Marks the operation Changed when either its geometry or tool parent differs
                // from the original and the current view is not the program view.
                if ((op.GeomParent != info.GeoNode.Tag || op.ToolParent != info.ToolNode.Tag) && ONT.Instance.CurrentView != ONT.Instance.ProgramView)
                {
                    op.Status = CAMStatus.Changed;
                    node.Update();
                }
            }
        }
    }
}
