/*
 * Records an edit of a geometry group node as one undoable step. The constructor stores detached
 * clones of the node's current tag and of the new geometry, along with the old and new parent tree
 * nodes. Undo and Redo copy one clone's parameters onto the live tag, move the tree node between
 * the two parents only when they differ, and then refresh the node.
 */
namespace DRAVEVIO.Robotics.MachiningPlus
{
    using DRAVEVIO.Robotics.MachiningApplication;
    using DRAVEVIO.Robotics.Process.App;

    public class EditGeometryChange : RAUndoChange
    {
        private NodeGeometryGroup _node;
        private NodeGroupUndoInfo _undoInfo;
        private NodeCAM _newParentNode;
        private GeometryGroup _oldGeo;
        private GeometryGroup _newGeo;

        public EditGeometryChange(NodeGeometryGroup node, GeometryGroup newGeo) : base("Edit Geometry")
        {
            _node = node;
            _undoInfo = new NodeGroupUndoInfo(node);
            // This may be null, in which case Redo detaches the node and sets tag.Parent to null.
            _newParentNode = ONT.Instance.GeometryView.FindNodeByObject(newGeo.Parent);
            _oldGeo = node.GetTag().Clone() as GeometryGroup;
            // A clone that carries a Parent is taken out of that parent's Children, so the
            // snapshot is not listed among live children.
            if(_oldGeo.Parent!=null)
            {
                _oldGeo.Parent.Children.Remove(_oldGeo);
            }
            _newGeo = newGeo.Clone() as GeometryGroup;
            if(_newGeo.Parent!=null)
            {
                _newGeo.Parent.Children.Remove(_newGeo);
            }
        }

        public override void Undo()
        {
            base.Undo();
            GeometryGroup tag = _node.GetTag();
            tag.CopyParam(_oldGeo);
            if (_undoInfo.ParentNode != _newParentNode)
            {
                if (_newParentNode != null)
                {
                    _newParentNode.Nodes.Remove(_node);
                }
                // AddNode reinserts the node at its recorded index under the old parent and
                // restores the tag's old group link.
                _undoInfo.AddNode();
            }
            _node.Update();
        }

        public override void Redo()
        {
            base.Redo();
            GeometryGroup tag = _node.GetTag();
            tag.CopyParam(_newGeo);
            if (_undoInfo.ParentNode != _newParentNode)
            {
                if (_undoInfo.ParentNode != null)
                {
                    _undoInfo.ParentNode.Nodes.Remove(_node);
                }
                if (_newParentNode != null)
                {
                    _newParentNode.Nodes.Add(_node);
                }
                // The tag's parent becomes the new node's Tag as a CAMGroup, or null if that Tag
                // is not a CAMGroup.
                tag.Parent = (_newParentNode == null) ? null : (_newParentNode.Tag as CAMGroup);
            }
            _node.Update();
        }
    }
}
