/*
 * Formats messages with string.Format and posts them to the platform logger at information,
 * warning or error severity. Debug accepts the same arguments, but its body is empty, so debug
 * messages are written nowhere.
 */
namespace DRAVEVIO.Robotics.Process.App
{
    public class RALogger
    {
        // Methods
        private static void Log(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity severity, string format, params object[] args)
        {
            // Precondition: format must be a valid composite format for args, because
            // string.Format throws FormatException otherwise. Text that may contain braces belongs
            // in args, not in format.
            DRAVEVIO.Robotics.RobotStudio.Logger.AddMessage(new DRAVEVIO.Robotics.RobotStudio.LogMessage(string.Format(format, args), severity));
        }

        public static void Debug(string format, params object[] args) { }

        public static void Info(string format, params object[] args)
        {
            Log(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information, format, args);
        }

        public static void Warning(string format, params object[] args)
        {
            Log(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Warning, format, args);
        }

        public static void Error(string format, params object[] args)
        {
            Log(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, format, args);
        }
    }
}
