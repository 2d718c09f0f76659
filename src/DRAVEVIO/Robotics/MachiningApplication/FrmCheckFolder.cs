using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Asked before an export writes into a folder that already holds RAPID modules: Yes
    /// continues the export into it, No stops it.
    /// </summary>
    public class FrmCheckFolder : FmMessageBox
    {
        public FrmCheckFolder()
            : base(AppResources.EXPORT_CHECKFORDER_WORNING, AppResources.EXPORT_CHECKFORDER_TITLE)
        {
            this.YesButton.Text = AppResources.EXPORT_CHECKFORDER_CONTINUE;
            this.NoButton.Text = AppResources.Cancel;
            this.ResizeButtons();
        }
    }
}
