using System;
using System.Collections.Generic;
using System.Linq;
using Aga.Controls.Tree;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Undo delete
    /// </summary>
    public class NodeGroupUndoInfo
    {
        private NodeCAM _parentNode;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node"></param>
        public NodeGroupUndoInfo(NodeCAM node)
        {
            Node = node;
            _parentNode = node.Parent as NodeCAM;
            // The node must already have a NodeCAM parent; a root node makes _parentNode null and
            // throws here.
            Index = _parentNode.Nodes.IndexOf(node);
        }

        /// <summary>
        /// The NodeCAM to be undo or redo
        /// </summary>
        public NodeCAM Node
        {
            get;
            set;
        }

        /// <summary>
        /// Its index in parent node
        /// </summary>
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// Delete the node
        /// </summary>
        public void DeleteNode()
        {
            Node.OnDelete();
        }

        /// <summary>
        /// Add node to parent node
        /// </summary>
        public void AddNode()
        {
            // The tree node and the data child share one index, so the group's Children order must
            // match the tree order.
            _parentNode.Nodes.Insert(Index, Node);
            CAMGroup data = _parentNode.Tag as CAMGroup;
            data.Children.Insert(Index, Node.GetTag());
            Node.GetTag().Group = data;
            NodeElement nodeElement = Node as NodeElement;
            if (nodeElement != null)
            {
                nodeElement.UpdateElement();
            }
        }
    }
}
