/*
 * Two IComparer implementations sort DataGridViewRow objects whose Tag holds an int index into a
 * robot path. SequenceComparer orders rows by that index, and SpeedInfoComparer orders them by the
 * TCP speed of the RobotInstructionNode at that index.
 */
using DRAVEVIO.Robotics.Process.Machining;
using System.Collections;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public class SequenceComparer : IComparer
    {
        public SequenceComparer()
        {
        }
        public int Compare(object x, object y)
        {
            // x, y are DataGridViewRow
            DataGridViewRow l = (x as DataGridViewRow);
            DataGridViewRow r = (y as DataGridViewRow);

            // Each Tag must be a boxed int, or the unboxing cast throws. Tags 3 and 7 compare as
            // negative, so the row with 3 sorts first.
            int leftIndex = (int)l.Tag;
            int rightIndex = (int)r.Tag;

            return leftIndex.CompareTo(rightIndex);
        }
    }

    public class SpeedInfoComparer : IComparer
    {
        private System.Collections.Generic.List<RobotInstructionNode> _robotPath;
        public SpeedInfoComparer(System.Collections.Generic.List<RobotInstructionNode> robotPath)
        {
            _robotPath = robotPath;
        }
        public int Compare(object x, object y)
        {
            DataGridViewRow l = (DataGridViewRow)x;
            DataGridViewRow r = (DataGridViewRow)y;

            // Both tags must be valid indices into the list passed to the constructor; the rows
            // are then ordered by ascending SpeedInfo.TCP.
            RobotInstructionNode lt = _robotPath[(int)l.Tag];
            RobotInstructionNode rt = _robotPath[(int)r.Tag];

            return lt.SpeedInfo.TCP.CompareTo(rt.SpeedInfo.TCP);
        }
    }
}
