using DRAVEVIO.Robotics.Process.Calibration;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Shows the result of an export with a button that opens the export folder: the calibration
    /// export's result dialog, under the export's own title.
    /// </summary>
    public class FrmExportResult : CalibrationExportResult
    {
        public FrmExportResult(string message, string dir)
            : base(message, dir)
        {
            Text = AppResources.EXPORT_RESULT_TITLE;
        }
    }
}
