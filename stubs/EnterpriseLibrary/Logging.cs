// Stand-in for the unserved logging library Microsoft.Practices.EnterpriseLibrary.Logging: its
// Logger writes each entry to the trace listeners.
namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public static class Logger
    {
        public static void Write(object message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}
