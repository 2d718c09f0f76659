// Stand-in for the host's options (DRAVEVIO.Robotics.RobotStudio.Options): values by category and
// name. Nothing in the stand-in host sets an option, so every option reads as not set.
namespace DRAVEVIO.Robotics.RobotStudio
{
    public static class Options
    {
        /// <summary>The value of the option, or null when it is not set.</summary>
        public static object GetValue(string category, string name)
        {
            return null;
        }
    }
}
