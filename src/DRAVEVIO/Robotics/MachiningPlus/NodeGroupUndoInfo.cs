/*
 * Captures where a group node sits so it can be put back later. The constructor records the parent
 * tree node and the node's index under it. For a node with no parent node but a parent group, it
 * instead records the index in that group's Children and the tree model of the view matching the
 * node's type. It also keeps undo info for operations under the group. DeleteNode hands off to the
 * node's OnDelete, while AddNode reinserts the node and its group link and reattaches those
 * operations.
 */
namespace DRAVEVIO.Robotics.MachiningPlus
{
    using DRAVEVIO.Robotics.MachiningApplication;
    using DRAVEVIO.Robotics.Process.App;
    using DRAVEVIO.Robotics.Process.UIControls;
    using Aga.Controls.Tree;
    using System;
    using System.Collections.Generic;

    public class NodeGroupUndoInfo
    {
        private NodeCAM _parentNode;
        private CAMGroup _parent;
        private TreeModel _model;
        private int _index;
        private List<NodeOperationUndoInfo> _oprUndoInfos;

        public NodeCAM Node { get; set;}

        public NodeCAM ParentNode
        {
            get
            {
                return _parentNode;
            }
        }

        public int Index
        {
            get
            {
                return _index;
            }
        }
        
        public NodeGroupUndoInfo(NodeCAM node)
        {
            this.Node = node;
            _parent = (node.Tag as CAMGroup).Parent;
            _parentNode = node.Parent as NodeCAM;
            if (_parentNode != null)
            {
                // AddNode reuses this index for the parent group's Children, so it assumes tree
                // order matches Children order. For example, a node third under its parent gets
                // index 2 and is reinserted at 2 in both lists.
                _index = _parentNode.Nodes.IndexOf(node);
            }
            else if (_parent != null)
            {
                _index = _parent.Children.IndexOf(node.Tag);
                // Other node types leave _model null, so AddNode restores the group link but no
                // tree position. With neither a parent node nor a parent group, _index stays 0 and
                // only the operations are restored.
                if (node is NodeWorkobject || node is NodeGeometryGroup)
                {
                    _model = ONT.Instance.GeometryView.Model;
                }
                else if (node is NodeTool)
                {
                    _model = ONT.Instance.ToolView.Model;
                }
                else if (node is NodeProgramGroup)
                {
                    _model = ONT.Instance.ProgramView.Model;
                }
            }
            _oprUndoInfos = new List<NodeOperationUndoInfo>();
            // A workobject holds groups, so operations are collected from each child group, and
            // the workobject's own direct children are not checked for operations.
            if (node is NodeWorkobject)
            {
                foreach (NodeCAM child in node.Nodes)
                {
                    this.KeepOperations(child);
                }
            }
            else
            {
                this.KeepOperations(node);
            }
        }

        public void DeleteNode()
        {
            this.Node.OnDelete();
        }

        public void AddNode()
        {
            CAMGroup tag = this.Node.Tag as CAMGroup;
            if (_parentNode != null)
            {
                _parentNode.Nodes.Insert(_index, this.Node);
            }
            else if(_model!=null)
            {
                _model.Nodes.Insert(_index, this.Node);
            }
            // The tag goes back into its parent group's Children at the same index, and its Parent
            // is reset, restoring the model-side link alongside the tree position.
            if (_parent != null)
            {
                _parent.Children.Insert(_index, tag);
                tag.Parent = _parent;
            }
            // The operations are reattached after the group itself is back in place.
            NodeOperationUndoInfo.AddToAllParent(_oprUndoInfos);
        }

        private void KeepOperations(NodeCAM groupNode)
        {
            // Only direct children are checked, and nested groups are not searched.
            foreach (NodeCAM child in groupNode.Nodes)
            {
                if(child is NodeOperation)
                {
                    _oprUndoInfos.Add(new NodeOperationUndoInfo(child as NodeOperation));
                }
            }
        }
    }
}
