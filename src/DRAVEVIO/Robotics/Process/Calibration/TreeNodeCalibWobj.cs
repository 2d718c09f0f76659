using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.Calibration
{
    /// <summary>
    /// A work object that a calibration corrects. Image index 3 is the work object icon.
    /// </summary>
    public class TreeNodeCalibWobj : TreeNodeCalib
    {
        public RsWorkObject WorkObject { get; private set; }

        public TreeNodeCalibWobj(RsWorkObject wobj) : base(wobj.Name)
        {
            this.ImageIndex = 3;
            this.SelectedImageIndex = this.ImageIndex;
            WorkObject = wobj;
        }
    }
}
