using Aga.Controls.Tree;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Create group undo/redo
    /// </summary>
    public class CreateGroupChange : RAUndoChange
    {
        private NodeCAM _node;
        private NodeGroupUndoInfo _undoInfo;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="node"></param>
        public CreateGroupChange(string name, NodeCAM node)
            : base(name)
        {
            _node = node;
            // Parent and index are captured now, while the new node is still attached to the tree.
            _undoInfo = new NodeGroupUndoInfo(node);
        }

        /// <summary>
        /// Undo with this class
        /// </summary>
        public override void Undo()
        {
            base.Undo();
            _undoInfo.DeleteNode();
        }

        /// <summary>
        /// Redo with this class
        /// </summary>
        public override void Redo()
        {
            base.Redo();
            // Reinserts the same node object at the captured index.
            _undoInfo.AddNode();
        }
    }
}
