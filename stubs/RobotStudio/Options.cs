// Stand-in for the host's options (DRAVEVIO.Robotics.RobotStudio.Options): values by category and
// name, kept in memory; an option never set has no value.
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public static class Options
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>The value of the option, or null when it is not set.</summary>
        public static object GetValue(string category, string name)
        {
            object value;
            return _values.TryGetValue(category + "/" + name, out value) ? value : null;
        }

        public static void SetValue(string category, string name, object value)
        {
            _values[category + "/" + name] = value;
        }
    }
}
