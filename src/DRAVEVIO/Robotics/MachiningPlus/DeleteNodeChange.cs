/*
 * Records deleted tree nodes so the delete can be reversed and replayed. The constructor looks at
 * the first node only to decide whether the whole list is treated as operations or as groups, and
 * snapshots each node into a NodeOperationUndoInfo or NodeGroupUndoInfo while it still sits in the
 * trees. Undo reinserts from those snapshots in ascending saved index, and Redo deletes again
 * walking the list backwards; both call the base method first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aga.Controls.Tree;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Delete node undo/redo
    /// </summary>
    public class DeleteNodeChange : RAUndoChange
    {
        private List<NodeCAM> _nodes;

        private List<NodeOperationUndoInfo> _oprUndoInfos;

        private List<NodeGroupUndoInfo> _groupUndoInfos;

        /// <summary>
        /// True when the first node is a NodeOperation; it selects which snapshot list is filled
        /// and which branch Undo and Redo take.
        /// </summary>
        private bool _isOperation;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="nodes"></param>
        public DeleteNodeChange(string name, List<NodeCAM> nodes)
            : base(name)
        {
            // A new list, so later changes to the caller's list do not change what Redo deletes.
            _nodes = new List<NodeCAM>();
            _nodes.AddRange(nodes);

            // With an empty list, neither snapshot list is created and _isOperation stays false.
            if (nodes.Count > 0)
            {
                if (nodes[0] is NodeOperation)
                {
                    _isOperation = true;
                    _oprUndoInfos = new List<NodeOperationUndoInfo>();
                    foreach (NodeCAM node in nodes)
                    {
                        _oprUndoInfos.Add(new NodeOperationUndoInfo(node as NodeOperation));
                    }
                }
                else
                {
                    _isOperation = false;
                    _groupUndoInfos = new List<NodeGroupUndoInfo>();
                    foreach (NodeCAM node in nodes)
                    {
                        _groupUndoInfos.Add(new NodeGroupUndoInfo(node));
                    }
                }
            }
        }

        /// <summary>
        /// Constructor with NodeCAM instead of list
        /// </summary>
        /// <param name="name"></param>
        /// <param name="node"></param>
        public DeleteNodeChange(string name, NodeCAM node)
            : this(name, new List<NodeCAM> { node })
        {
        }

        /// <summary>
        /// Add parent group node
        /// </summary>
        public override void Undo()
        {
            base.Undo();
            if (_isOperation)
            {
                NodeOperationUndoInfo.AddToAllParent(_oprUndoInfos);
            }
            else
            {
                // Ascending index makes each insert count the siblings already restored: nodes
                // taken from positions 2 and 5 go back at 2 first, so 5 again sits after it as
                // when recorded.
                List<NodeGroupUndoInfo> undoInfos = _groupUndoInfos.OrderBy(info => info.Index).ToList<NodeGroupUndoInfo>();
                foreach (NodeGroupUndoInfo info in undoInfos)
                {
                    info.AddNode();

                    if (info.Node is NodeTool)
                    {
                        NodeTool tool = info.Node as NodeTool;
                        try
                        {
                            // Reloads the tool's part model once the node is back; a failure is
                            // only logged at debug level and the loop continues.
                            tool.GetTag().GetPartModel(true);
                        }
                        catch (Exception e)
                        {
                            RALogger.Debug(e.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delete parent group node and its children
        /// </summary>
        public override void Redo()
        {
            base.Redo();

            if (_isOperation)
            {
                // Deletes from the last node to the first, operations through their CAM object.
                for (int i = _nodes.Count - 1; i >= 0; i--)
                {
                    NodeCAM node = _nodes[i];
                    CAMOperation op = (node as NodeOperation).GetTag();
                    NodeOperation.DeleteByCAMObject(op);
                }
            }
            else
            {
                for (int i = _nodes.Count - 1; i >= 0; i--)
                {
                    NodeCAM node = _nodes[i];
                    node.OnDelete();
                }
            }
        }
    }
}
