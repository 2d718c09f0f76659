// Stand-in for namespaces of the host's controller SDK that the add-in imports and takes nothing from:
// each holds one empty type, as a namespace with no type cannot be imported from another assembly.
namespace DRAVEVIO.Robotics.Controllers.ConfigurationDomain
{
    /// <summary>The configuration database of a controller.</summary>
    public class ConfigurationDatabase
    {
    }
}

namespace DRAVEVIO.Robotics.Controllers.EventLogDomain
{
    /// <summary>The event log of a controller.</summary>
    public class EventLog
    {
    }
}

namespace DRAVEVIO.Robotics.Controllers.Messaging
{
    /// <summary>A message queue of a controller.</summary>
    public class MessageQueue
    {
    }
}

namespace DRAVEVIO.Robotics.Controllers.MotionDomain
{
    /// <summary>The motion system of a controller.</summary>
    public class MotionSystem
    {
    }
}

namespace DRAVEVIO.Robotics.Controllers.SafetyDomain
{
    /// <summary>The safety controller of a controller.</summary>
    public class SafetyController
    {
    }
}

namespace DRAVEVIO.Robotics.Controllers.UserAccounts
{
    /// <summary>A user account of a controller.</summary>
    public class UserAccount
    {
    }
}

namespace DRAVEVIO.Robotics.Controllers.UserDomain
{
    /// <summary>The user authorization system of a controller.</summary>
    public class UserAuthorizationSystem
    {
    }
}
