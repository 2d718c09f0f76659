namespace DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface
{
    /// <summary>
    /// Names of the RAPID modules, routines and data that the MFC export writes.
    /// </summary>
    public static class NamingConventions
    {
        /// <summary>
        /// Module named after the project and the path, e.g. Cell1_Path1.
        /// </summary>
        public static string GetExportedModuleName(string projectname, string pathname)
        {
            return projectname + "_" + pathname;
        }

        /// <summary>
        /// Module named after the path's position, counted from 1: MFCPath1, MFCPath2, ...
        /// </summary>
        public static string GetExportedModuleName(int pathindex)
        {
            return "MFCPath" + (pathindex + 1);
        }

        /// <summary>
        /// The routine that runs a module's path: r followed by the module name.
        /// </summary>
        public static string GetTaskRoutineName(string modulename)
        {
            return "r" + modulename;
        }

        /// <summary>
        /// The loaddata that FCCalib uses with a tool: the tool's name followed by _load.
        /// </summary>
        public static string GetMatchedLoadDataName(string toolname)
        {
            return toolname + "_load";
        }
    }
}
