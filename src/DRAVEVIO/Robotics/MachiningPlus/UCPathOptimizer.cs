using System.Drawing;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// The manual path optimizer's shared state: whether its window is open, the object whose
    /// targets it turns, and the colours in which its grid (UCErrorPanel) and joint chart
    /// (UCJointPanel) show errors and the six joints.
    /// </summary>
    public static class UCPathOptimizer
    {
        /// <summary>Whether the manual optimizer's window is open; no command of this add-in opens it.</summary>
        public static bool Active { get; private set; }

        public static CAMObject CAMObj { get; set; }

        public static Color StaticErrorColor { get { return Color.Red; } }
        public static Color DynamicErrorColor { get { return Color.Orange; } }
        public static Color CollisionColor { get { return Color.Purple; } }
        public static Color Joint1Color { get { return Color.Blue; } }
        public static Color Joint2Color { get { return Color.Green; } }
        public static Color Joint3Color { get { return Color.Brown; } }
        public static Color Joint4Color { get { return Color.Magenta; } }
        public static Color Joint5Color { get { return Color.DarkCyan; } }
        public static Color Joint6Color { get { return Color.Olive; } }
    }
}
