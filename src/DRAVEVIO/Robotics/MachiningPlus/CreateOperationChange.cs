using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Create operation undo/redo
    /// </summary>
    public class CreateOperationChange : RAUndoChange
    {
        private NodeOperation _oprNode;
        private NodeOperationUndoInfo _undoInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node"></param>
        public CreateOperationChange(NodeOperation node)
            : base("Create Operation")
        {
            _oprNode = node;
            // Positions in all three trees are captured at creation so that Redo can reinsert at
            // the same places.
            _undoInfo = new NodeOperationUndoInfo(node);
        }

        /// <summary>
        /// Undo with this class
        /// </summary>
        public override void Undo()
        {
            base.Undo();
            // Undo removes the operation from every tree by its CAMObject, not only this node.
            NodeOperation.DeleteByCAMObject(_oprNode.GetTag());
        }

        /// <summary>
        /// Redo with this class
        /// </summary>
        public override void Redo()
        {
            base.Redo();
            _undoInfo.AddToAllParents();
        }
    }
}
