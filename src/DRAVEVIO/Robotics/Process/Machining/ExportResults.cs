namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// This class is used to store export results
    /// </summary>
    public class ExportResults
    {
        /// <summary>
        /// Export folder
        /// </summary>
        public string ExportFolder { get; set; }
        /// <summary>
        /// Exported information,including inforamtion and failure reason
        /// </summary>
        public string ExportInfo { get; set; }
        /// <summary>
        /// The folder of export progarams 
        /// </summary>
        public string ExportProgFolder { get; set; }
    }
}
