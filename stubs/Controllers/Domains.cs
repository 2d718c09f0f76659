// Stand-in for namespaces of the host's controller SDK that the add-in imports; their types come
// with the callers that need them.
namespace DRAVEVIO.Robotics.Controllers.FileSystemDomain
{
    /// <summary>The file system of a controller.</summary>
    public class FileSystem
    {
    }
}

namespace DRAVEVIO.Robotics.Controllers.IOSystemDomain
{
    /// <summary>An IO signal of a controller.</summary>
    public class Signal
    {
    }
}

namespace DRAVEVIO.Robotics.Controllers.ConfigurationDomain
{
    /// <summary>The configuration database of a controller.</summary>
    public class ConfigurationDatabase
    {
    }
}
