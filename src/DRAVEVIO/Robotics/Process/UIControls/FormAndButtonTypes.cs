using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    /// <summary>
    /// The type for the data form which process the data.
    /// </summary>
    public enum eFormType
    {
        /// <summary>
        /// No form type.
        /// </summary>
        None = 0,
        /// <summary>
        /// Create form type.
        /// </summary>
        CreateData = 1,
        /// <summary>
        /// Edit form type.
        /// </summary>
        EditData = 2,
        /// <summary>
        /// Show form type.
        /// </summary>
        ShowInfo = 3,
    }
    /// <summary>
    /// Types for display buttons of common user control.
    /// </summary>
    public enum eUCShowButtonType
    {
        /// <summary>
        /// ShowAll buttons , include ok , apply ,cancel.
        /// </summary>
        ShowAll,
        /// <summary>
        /// Hide all buttons, include ok , apply ,cancel.
        /// </summary>
        HideAll,
        /// <summary>
        /// ShowApply buttons, remove ok and cancel buttons.
        /// </summary>
        ShowApply,
        /// <summary>
        /// HideApply buttons, remove apply buttons only.
        /// </summary>
        ShowApplyCancelOnly,
    }
}
