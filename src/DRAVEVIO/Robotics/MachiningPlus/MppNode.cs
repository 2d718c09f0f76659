/*
 * A tree node that is a leaf when it has no children. Its checkbox can be set only on leaves other
 * than the three header nodes, and sets on any other node are ignored; the getter treats
 * indeterminate as checked.
 */
using Aga.Controls.Tree;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class MppNode : Node
    {
        public override bool IsLeaf => Nodes.Count > 0 ? false : true;

        public bool IsChecked
        {
            get { return CheckState != CheckState.Unchecked; }
            set
            {
                if (IsLeaf && Text != "Path && Targets" && Text != "ToolData" && Text != "Wobj")
                {
                    if (value == true)
                    {
                        CheckState = CheckState.Checked;
                    }
                    else
                    {
                        CheckState = CheckState.Unchecked;
                    }
                }
            }
        }

        public MppNode(string text) : base(text)
        {
        }
    }
}
