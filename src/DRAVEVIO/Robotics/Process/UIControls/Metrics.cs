namespace DRAVEVIO.Robotics.Process.UIControls
{
    /// <summary>
    /// Shared layout sizes in pixels; they are mutable statics, so a change affects every user.
    /// </summary>
    public class Metrics                        
    {
        public static int SliderHeight = 18;     // slider height
        public static int SliderMinWidth = 50;   // minimum slider width
        public static int SliderGripperWidth = 35; // width of gripper
        public static int SliderButtonWidth = 22; // width of button
        public static int SliderButtonHeight = 18; // height of button
    }
}
