/*
 * Holds the characters that open the slider's edit box and that it accepts.
 */
namespace DRAVEVIO.Robotics.Process.UIControls
{
    class ValidChars
    {
        public ValidChars()
        { }

        public static string activateChars = "-0123456789";
        public static string validateChars = "-0123456789,. ";
    }
}
