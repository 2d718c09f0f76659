namespace DRAVEVIO.Robotics.Process.Calibration
{
    /// <summary>
    /// Root node of the calibration tree; its children are the collection's calibrations. Image
    /// index 0 is the collection icon.
    /// </summary>
    public class TreeNodeCalibrationCollection : TreeNodeCalib
    {
        public CCCalibrationCollection CalibrationCollection { get; private set; }

        public TreeNodeCalibrationCollection(CCCalibrationCollection calibrationCollection) : base(App.Resources.Calibrations)
        {
            this.ImageIndex = 0;
            this.SelectedImageIndex = this.ImageIndex;
            CalibrationCollection = calibrationCollection;
        }
    }
}
