using Aga.Controls.Tree;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MacShopfloorSync
{
    /// <summary>
    ///  Filter Tree Node
    /// </summary>
    public class FilterNode : Node
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="text">The machining data name</param>
        public FilterNode(string text) : base(text)
        {
            // New nodes start checked, so the whole process is selected when the dialog opens and
            // the user only unchecks what to leave out.
            CheckState = CheckState.Checked;
        }

        /// <summary>
        /// Machining data whether to be checked
        /// </summary>
        public bool IsChecked
        {
            get
            {
                // Any state other than Unchecked, including Indeterminate, counts as checked; this
                // class itself only ever sets Checked or Unchecked.
                return (CheckState != CheckState.Unchecked);
            }

            set
            {
                if (value)
                {
                    CheckState = CheckState.Checked;
                }
                else
                {
                    CheckState = CheckState.Unchecked;
                }

                // Children must be updated before parents, because the parent pass reads the
                // children's state.
                UpdateAllChildrenNode(Nodes);
                UpdateParentNode(Parent);
            }
        }

        /// <summary>
        /// Update the specified node's all children node
        /// </summary>
        /// <param name="nodes">Specified node</param>
        private void UpdateAllChildrenNode(Collection<Node> nodes)
        {
            for (int i = 0; i < nodes?.Count; i++)
            {
                // Sets CheckState directly rather than IsChecked, so each descendant does not run
                // its own upward pass.
                nodes[i].CheckState = CheckState;
                if (nodes[i].Nodes.Count > 0)
                {
                    UpdateAllChildrenNode(nodes[i].Nodes);
                }
            }
        }

        /// <summary>
        /// Update the node's all parent node
        /// </summary>
        /// <param name="node">Specified node</param>
        private void UpdateParentNode(Node node)
        {
            if (node is null)
            {
                return;
            }

            // A parent is checked only when every child is. One unchecked child unchecks it, and
            // the pass continues to the root either way, since any ancestor may change.
            if (IsAllChildrenChecked(node))
            {
                node.CheckState =  CheckState.Checked;
                UpdateParentNode(node.Parent);
            }
            else
            {
                node.CheckState = CheckState.Unchecked;
                UpdateParentNode(node.Parent);
            }
        }

        /// <summary>
        /// Whether the specified node's all child node is checked
        /// </summary>
        /// <param name="node">Specified node</param>
        /// <returns>result</returns>
        private bool IsAllChildrenChecked(Node node)
        {
            // A node with no children counts as all checked.
            for (int i = 0; i < node.Nodes?.Count; i++)
            {
                if (!node.Nodes[i].IsChecked)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Cancel the node's checked state
        /// </summary>
        public void CancelNodeCheckState()
        {
            // Clears only this node and its direct children, and leaves the parents unchanged.
            CheckState = CheckState.Unchecked;
            if (Nodes != null && Nodes.Count > 0)
            {
                for (int i = 0; i < Nodes?.Count; i++)
                {
                    Nodes[i].CheckState = CheckState.Unchecked;
                }
            }
        }
    }
}
