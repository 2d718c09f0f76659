namespace DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface
{
    /// <summary>
    /// Settings shared by the MFC views and the export.
    /// </summary>
    public static class TpsViewMachiningSharedSetting
    {
        /// <summary>
        /// The force frame a new path's grinding parameters start with.
        /// </summary>
        public static ReferenceForceFrame DefaultReferenceForceFrame { get; set; } = ReferenceForceFrame.Tool;

        /// <summary>
        /// True: exported modules are named after the project and the path; false: after the
        /// path's index.
        /// </summary>
        public static bool NameExportedModuleWithPathName { get; set; } = true;
    }
}
