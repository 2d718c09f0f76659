// Stand-in for the host's output log (DRAVEVIO.Robotics.RobotStudio.Logger): messages go to the
// console and to the list that the stand-in main window shows.
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public enum LogMessageSeverity
    {
        Information,
        Warning,
        Error
    }

    public class LogMessage
    {
        public string Text { get; private set; }
        public string Category { get; private set; }
        public LogMessageSeverity Severity { get; private set; }

        public LogMessage(string text, LogMessageSeverity severity) : this(text, "Default", severity) { }

        public LogMessage(string text, string category, LogMessageSeverity severity)
        {
            Text = text;
            Category = category;
            Severity = severity;
        }

        public override string ToString() { return string.Format("[{0}] {1}: {2}", Severity, Category, Text); }
    }

    public static class Logger
    {
        private static readonly List<LogMessage> _messages = new List<LogMessage>();

        /// <summary>Every message added since the host started, oldest first.</summary>
        public static IList<LogMessage> Messages { get { return _messages; } }

        public static event EventHandler<LogMessage> MessageAdded;

        public static void AddMessage(LogMessage message)
        {
            lock (_messages)
            {
                _messages.Add(message);
            }
            Console.WriteLine(message);
            MessageAdded?.Invoke(null, message);
        }

        public static void AddMessage(string text)
        {
            AddMessage(new LogMessage(text, LogMessageSeverity.Information));
        }

        public static void AddMessage(string text, LogMessageSeverity severity)
        {
            AddMessage(new LogMessage(text, severity));
        }
    }
}
