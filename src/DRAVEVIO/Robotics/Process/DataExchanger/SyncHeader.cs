/*
 * Builds the summary that is uploaded to the controller as config.json: the current user name, the
 * package size set later by the caller, and counts of operations, tool data and work objects.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using System.Linq;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    public class SyncHeader
    {
        public SyncHeader(ProcessData data)
        {
            UserName = System.Environment.UserName;

            // Operations are summed over all programs, so programs with 3 and 4 operations give 7.
            int operation = 0;
            data.ProgramCollection.ForEach
                (p =>
                {
                    p.Data.OperationList.ForEach
                        (
                        o=>operation++);
            });

            // Tooldata counts cutters, and FileSize stays 0 until the caller sets it.
            int tooldata = data.CutterCollection.Count();
            int wobjdata = data.WobjCollection.Count();
            Summary = new FilterInfo
            {
                Operation = operation,
                Tooldata = tooldata,
                Wobjdata =wobjdata
            };

        }

        public string UserName { get; set; }
        public long FileSize { get; set; }
        public FilterInfo Summary { get; set; }

    }

    public class FilterInfo
    {
        public int Operation { get; set; }
        public int Tooldata { get; set; }
        public int Wobjdata { get; set; }
    }
}
