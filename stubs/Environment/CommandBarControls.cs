// Stand-in for the host's list of registered commands (DRAVEVIO.Robotics.RobotStudio.Environment.
// UIEnvironment.CommandBarControls): controls found by their id.
using System.Collections.ObjectModel;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public class CommandBarControlCollection : Collection<CommandBarControl>
    {
        public bool Contains(string id)
        {
            return this[id] != null;
        }

        /// <summary>The control with that id, or null.</summary>
        public CommandBarControl this[string id]
        {
            get
            {
                foreach (CommandBarControl control in this)
                {
                    if (control.Id == id) return control;
                }
                return null;
            }
        }
    }

    public static partial class UIEnvironment
    {
        private static readonly CommandBarControlCollection _commandBarControls = new CommandBarControlCollection();

        public static CommandBarControlCollection CommandBarControls { get { return _commandBarControls; } }
    }
}
