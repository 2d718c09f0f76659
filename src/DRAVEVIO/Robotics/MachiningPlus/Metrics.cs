/*
 * Holds slider sizes (height, minimum width, gripper width, button width and height) as public
 * static fields that any code can change.
 */
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class Metrics
    {
        public static int SliderHeight = 18;
        public static int SliderMinWidth = 50;
        public static int SliderGripperWidth = 35;
        public static int SliderButtonWidth = 22;
        public static int SliderButtonHeight = 18;
    }
}
