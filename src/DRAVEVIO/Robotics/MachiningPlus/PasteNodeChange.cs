/*
 * Holds two classes for undo and redo in the CAM trees. NodeOperationUndoInfo records, for one
 * operation, its status and its node, parent group node and child index in the geometry, tool and
 * program views, then later writes the node back into the tree and the operation back into that
 * group's Children at the same index. PasteNodeChange is the reverse of a delete: Undo deletes the
 * pasted nodes, and Redo reinserts them from snapshots taken at construction. Those snapshots must
 * be taken while the operations are still in the trees, since the constructor finds them there.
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
    /// NodeOperation undo information, used to store and resume status
    /// </summary>
    public class NodeOperationUndoInfo
    {
        /// <summary>
        /// Status of the CAM operation at construction time; ResumeStatus writes it back.
        /// </summary>
        private CAMStatus _status;
        /// <summary>
        /// For each of the three views: the operation's node, its parent group node and its index
        /// under that parent; the parent stays null and the index 0 when the node is not found or
        /// its parent is not a NodeCAM.
        /// </summary>
        private NodeOperation _nodeInGeo;
        private NodeCAM _geoNode;
        private int _indexInGeo;
        private NodeOperation _nodeInTool;
        private NodeCAM _toolNode;
        private int _indexInTool;
        private NodeOperation _nodeInProgram;
        private NodeCAM _programNode;
        private int _indexInProgram;

        /// <summary>
        /// NodeOperation
        /// </summary>
        public NodeOperation Node
        {
            get;
            set;
        }
        /// <summary>
        /// NodeOperation in Surface Data
        /// </summary>
        public NodeOperation NodeInGeo
        {
            get
            {
                return _nodeInGeo;
            }
        }
        /// <summary>
        /// NodeOperation in Tool Data
        /// </summary>
        public NodeOperation NodeInTool
        {
            get
            {
                return _nodeInTool;
            }
        }
        /// <summary>
        /// NodeOperation in Program Data
        /// </summary>
        public NodeOperation NodeInProgram
        {
            get
            {
                return _nodeInProgram;
            }
        }
        /// <summary>
        /// Node of Surface Data
        /// </summary>
        public NodeCAM GeoNode
        {
            get
            {
                return _geoNode;
            }
        }
        /// <summary>
        /// Node of Tool Data
        /// </summary>
        public NodeCAM ToolNode
        {
            get
            {
                return _toolNode;
            }
        }
        /// <summary>
        /// Node of Program Data
        /// </summary>
        public NodeCAM ProgramNode
        {
            get
            {
                return _programNode;
            }
        }
        /// <summary>
        /// Index of NodeOperation in Surface Data
        /// </summary>
        public int IndexInGeo
        {
            get
            {
                return _indexInGeo;
            }
        }
        /// <summary>
        /// Index of NodeOperation in Tool Data
        /// </summary>
        public int IndexInTool
        {
            get
            {
                return _indexInTool;
            }
        }
        /// <summary>
        /// Index of NodeOperation in Program Data
        /// </summary>
        public int IndexInProgram
        {
            get
            {
                return _indexInProgram;
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node"></param>
        public NodeOperationUndoInfo(NodeOperation node)
        {
            // Node is the operation passed in, while the three per-view nodes are whatever each
            // view finds for the same CAM object.
            Node = node;

            CAMOperation op = node.GetTag();
            // Status is read from the CAM object, not from a tree node.
            _status = op.Status;

            //find corresponding nodes in all data trees
            _nodeInGeo = ONT.Instance.GeometryView.FindNodeByObject(op) as NodeOperation;
            if (_nodeInGeo != null)
            {
                _geoNode = _nodeInGeo.Parent as NodeCAM;
                if (_geoNode != null)
                {
                    // Zero-based position among the parent's child nodes, e.g. 2 for the third
                    // child.
                    _indexInGeo = _geoNode.Nodes.IndexOf(_nodeInGeo);
                }
            }

            _nodeInTool = ONT.Instance.ToolView.FindNodeByObject(op) as NodeOperation;
            if (_nodeInTool != null)
            {
                _toolNode = _nodeInTool.Parent as NodeCAM;
                if (_toolNode != null)
                {
                    _indexInTool = _toolNode.Nodes.IndexOf(_nodeInTool);
                }
            }

            _nodeInProgram = ONT.Instance.ProgramView.FindNodeByObject(op) as NodeOperation;
            if (_nodeInProgram != null)
            {
                _programNode = _nodeInProgram.Parent as NodeCAM;
                if (_programNode != null)
                {
                    _indexInProgram = _programNode.Nodes.IndexOf(_nodeInProgram);
                }
            }
        }

        /// <summary>
        /// A static method helps user to add undo informations into its parents
        /// </summary>
        /// <param name="oprUndoInfos"></param>
        public static void AddToAllParent(List<NodeOperationUndoInfo> oprUndoInfos)
        {
            // Each view is sorted by its own saved index so that ascending inserts rebuild the
            // original order; status is restored only in this first loop because ResumeStatus
            // covers all three nodes at once.
            List<NodeOperationUndoInfo> oprUndoInfosInGeo = oprUndoInfos.OrderBy(info => info.IndexInGeo).ToList<NodeOperationUndoInfo>();
            foreach (NodeOperationUndoInfo info in oprUndoInfosInGeo)
            {
                info.ResumeStatus();
                info.AddToGeo();
            }
            List<NodeOperationUndoInfo> oprUndoInfosInTool = oprUndoInfos.OrderBy(info => info.IndexInTool).ToList<NodeOperationUndoInfo>();
            foreach (NodeOperationUndoInfo info in oprUndoInfosInTool)
            {
                info.AddToTool();
            }
            List<NodeOperationUndoInfo> oprUndoInfosInProgram = oprUndoInfos.OrderBy(info => info.IndexInProgram).ToList<NodeOperationUndoInfo>();
            foreach (NodeOperationUndoInfo info in oprUndoInfosInProgram)
            {
                info.AddToProgram();
            }
        }

        /// <summary>
        /// Add corresponding nodes into its parents, and resume status
        /// </summary>
        public void AddToAllParents()
        {
            // Restores status first, then reinserts into each view in turn.
            ResumeStatus();
            AddToGeo();
            AddToTool();
            AddToProgram();
        }

        /// <summary>
        /// Resume status
        /// </summary>
        public void ResumeStatus()
        {
            // Sets the saved status on all three tree nodes and on the CAM object, reached through
            // the geometry node's tag.
            _nodeInGeo.SetStatus(_status);
            _nodeInTool.SetStatus(_status);
            _nodeInProgram.SetStatus(_status);
            _nodeInGeo.GetTag().Status = _status;
        }
        /// <summary>
        /// Add NodeOperation into Surface Data
        /// </summary>
        public void AddToGeo()
        {
            // The Contains checks keep a repeated call from adding the node or operation twice;
            // the tree node and the group's Children use the same saved index, and GeomParent is
            // set only when the operation was missing from Children.
            CAMOperation op = _nodeInGeo.GetTag();
            if (_geoNode != null)
            {
                if (!_geoNode.Nodes.Contains(_nodeInGeo))
                {
                    _geoNode.Nodes.Insert(_indexInGeo, _nodeInGeo);
                }
                CAMGroup geoTag = _geoNode.Tag as CAMGroup;
                if (!geoTag.Children.Contains(op))
                {
                    geoTag.Children.Insert(_indexInGeo, op);
                    op.GeomParent = geoTag;
                }
            }
            else
            {
                // With no recorded geometry parent, the operation is left with none.
                op.GeomParent = null;
            }
        }
        /// <summary>
        /// Add NodeOperation into Tool Data
        /// </summary>
        public void AddToTool()
        {
            // Same steps as AddToGeo, using the tool view's node, parent and index and setting
            // ToolParent.
            CAMOperation op = _nodeInTool.GetTag();
            if (_toolNode != null)
            {
                if (!_toolNode.Nodes.Contains(_nodeInTool))
                {
                    _toolNode.Nodes.Insert(_indexInTool, _nodeInTool);
                }
                CAMGroup toolTag = _toolNode.Tag as CAMGroup;
                if (!toolTag.Children.Contains(op))
                {
                    toolTag.Children.Insert(_indexInTool, op);
                    op.ToolParent = toolTag;
                }
            }
            else
            {
                op.ToolParent = null;
            }
        }
        /// <summary>
        /// Add NodeOperation into Program Data
        /// </summary>
        public void AddToProgram()
        {
            // Same steps as AddToGeo, using the program view's node, parent and index and setting
            // ProgramParent.
            CAMOperation op = _nodeInProgram.GetTag();
            if (_programNode != null)
            {
                if (!_programNode.Nodes.Contains(_nodeInProgram))
                {
                    _programNode.Nodes.Insert(_indexInProgram, _nodeInProgram);
                }
                CAMGroup programTag = _programNode.Tag as CAMGroup;
                if (!programTag.Children.Contains(op))
                {
                    programTag.Children.Insert(_indexInProgram, op);
                    op.ProgramParent = programTag;
                }
            }
            else
            {
                op.ProgramParent = null;
            }
        }

        /// <summary>
        /// Update nodes when a parameter changed
        /// It is needed after undo or redo
        /// </summary>
        public void UpdateNode()
        {
            // Refreshes the display of each of the three per-view nodes.
            _nodeInGeo.Update();
            _nodeInTool.Update();
            _nodeInProgram.Update();
        }
    }

    /// <summary>
    /// Paste operation/group to tree view
    /// </summary>
    public class PasteNodeChange : RAUndoChange
    {
        private List<NodeCAM> _nodes;

        private List<NodeOperationUndoInfo> _oprUndoInfos;

        private List<NodeGroupUndoInfo> _groupUndoInfos;

        /// <summary>
        /// True when the first pasted node is a NodeOperation; the whole list is handled the same
        /// way.
        /// </summary>
        private bool _isOperation;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="nodes"></param>
        public PasteNodeChange(string name, List<NodeCAM> nodes)
            : base(name)
        {
            // A new list, so later changes to the caller's list do not change what Undo deletes.
            _nodes = new List<NodeCAM>();
            _nodes.AddRange(nodes);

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
        /// Delete corresponding nodes
        /// </summary>
        public override void Undo()
        {
            base.Undo();

            if (_isOperation)
            {
                // Removes the pasted nodes from last to first, operations through their CAM object
                // and groups through OnDelete.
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

        /// <summary>
        /// Paste CAMObjects into tree view
        /// </summary>
        public override void Redo()
        {
            base.Redo();

            if (_isOperation)
            {
                // Puts every operation back into all three views from the saved snapshots.
                NodeOperationUndoInfo.AddToAllParent(_oprUndoInfos);
            }
            else
            {
                // Ascending saved index, so each insert lands where the node was when the snapshot
                // was taken.
                List<NodeGroupUndoInfo> undoInfos = _groupUndoInfos.OrderBy(info => info.Index).ToList<NodeGroupUndoInfo>();
                foreach (NodeGroupUndoInfo info in undoInfos)
                {
                    info.AddNode();
                }
            }
        }
    }
}
