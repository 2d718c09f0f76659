/*
 * Records an edit of a CAM operation as one undoable step. An operation sits in three trees
 * (geometry, tool and program), and each tree has its own parent. The constructor stores detached
 * clones of the current and new operation and finds the new parent node in each view. Undo and
 * Redo copy one clone's parameters onto the live tag. For each tree whose parent changed, they
 * move the operation's node, then refresh its node in all three views.
 */
namespace DRAVEVIO.Robotics.MachiningPlus
{
    using DRAVEVIO.Robotics.MachiningApplication;
    using DRAVEVIO.Robotics.Process.App;

    public class EditOperationChange : RAUndoChange
    {
        private NodeOperation _node;
        private NodeOperationUndoInfo _undoInfo;
        private NodeCAM _newGeoNode;
        private NodeCAM _newToolNode;
        private NodeCAM _newProgramNode;
        private CAMOperation _oldOpr;
        private CAMOperation _newOpr;

        public EditOperationChange(NodeOperation node, CAMOperation newOpr) : base("Edit Operation")
        {
            _node = node;
            _undoInfo = new NodeOperationUndoInfo(node);
            // Each lookup may yield null, in which case Redo sets that tree node's Parent and the
            // matching tag parent to null.
            _newGeoNode = ONT.Instance.GeometryView.FindNodeByObject(newOpr.GeomParent);
            _newToolNode = ONT.Instance.ToolView.FindNodeByObject(newOpr.ToolParent);
            _newProgramNode = ONT.Instance.ProgramView.FindNodeByObject(newOpr.ProgramParent);
            _oldOpr = node.GetTag().Clone() as CAMOperation;
            // Both clones are taken out of each of their three parents' Children lists, so the
            // snapshots are not listed among live children.
            if(_oldOpr.GeomParent!=null)
            {
                _oldOpr.GeomParent.Children.Remove(_oldOpr);
            }
            if(_oldOpr.ToolParent!=null)
            {
                _oldOpr.ToolParent.Children.Remove(_oldOpr);
            }
            if(_oldOpr.ProgramParent!=null)
            {
                _oldOpr.ProgramParent.Children.Remove(_oldOpr);
            }
            _newOpr = newOpr.Clone() as CAMOperation;
            if(_newOpr.GeomParent!=null)
            {
                _newOpr.GeomParent.Children.Remove(_newOpr);
            }
            if(_newOpr.ToolParent!=null)
            {
                _newOpr.ToolParent.Children.Remove(_newOpr);
            }
            if(_newOpr.ProgramParent!=null)
            {
                _newOpr.ProgramParent.Children.Remove(_newOpr);
            }
        }

        public override void Undo()
        {
            base.Undo();
            CAMOperation tag = _node.GetTag();
            tag.CopyParam(_oldOpr);
            if (_undoInfo.GeoNode != _newGeoNode)
            {
                // ResumeStatus is called only in this geometry branch, before the geometry node is
                // moved back.
                _undoInfo.ResumeStatus();
                if (_newGeoNode != null)
                {
                    // Each changed tree follows the same pattern: the operation's node is detached
                    // from the new parent, then the matching AddTo call puts it back under the
                    // recorded old parent.
                    _newGeoNode.Nodes.Remove(_undoInfo.NodeInGeo);
                }
                _undoInfo.AddToGeo();
            }
            if (_undoInfo.ToolNode != _newToolNode)
            {
                if (_newToolNode != null)
                {
                    _newToolNode.Nodes.Remove(_undoInfo.NodeInTool);
                }
                _undoInfo.AddToTool();
            }
            if (_undoInfo.ProgramNode != _newProgramNode)
            {
                if (_newProgramNode != null)
                {
                    _newProgramNode.Nodes.Remove(_undoInfo.NodeInProgram);
                }
                _undoInfo.AddToProgram();
            }
            // These refreshes use the nodes held by the undo info, whereas Redo looks them up
            // again by tag.
            _undoInfo.NodeInGeo.Update();
            _undoInfo.NodeInTool.Update();
            _undoInfo.NodeInProgram.Update();
        }

        public override void Redo()
        {
            base.Redo();
            CAMOperation tag = _node.GetTag();
            tag.CopyParam(_newOpr);
            if (_undoInfo.GeoNode != _newGeoNode)
            {
                // Redo moves each node by assigning its Parent rather than removing and inserting
                // it. The tag parent becomes the new node's Tag as a CAMGroup, or null if that Tag
                // is not a CAMGroup.
                _undoInfo.NodeInGeo.Parent = _newGeoNode;
                tag.GeomParent = (_newGeoNode == null) ? null : (_newGeoNode.Tag as CAMGroup);
            }
            if (_undoInfo.ToolNode != _newToolNode)
            {
                _undoInfo.NodeInTool.Parent = _newToolNode;
                tag.ToolParent = (_newToolNode == null) ? null : (_newToolNode.Tag as CAMGroup);
            }
            if (_undoInfo.ProgramNode != _newProgramNode)
            {
                _undoInfo.NodeInProgram.Parent = _newProgramNode;
                tag.ProgramParent = (_newProgramNode == null) ? null : (_newProgramNode.Tag as CAMGroup);
            }
            // Update is called on each lookup result without a null check, so the tag must be
            // found in all three views after the moves above.
            ONT.Instance.GeometryView.FindNodeByObject(tag).Update();
            ONT.Instance.ToolView.FindNodeByObject(tag).Update();
            ONT.Instance.ProgramView.FindNodeByObject(tag).Update();
        }
    }
}
