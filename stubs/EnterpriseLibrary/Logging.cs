// Stand-in for the unserved logging library Microsoft.Practices.EnterpriseLibrary.Logging: 005 imports
// its namespace and calls nothing of it, so it holds one empty type (a namespace with no type cannot be
// imported from another assembly).
namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public static class Logger
    {
    }
}
