/*
 * Helpers for subclasses that build ribbon commands: each creates a command button or gallery
 * popup, sets its caption and images, marks it enabled by default and subscribes the given handler
 * to ExecuteCommand. The Add methods place what they make into a ribbon group or popup gallery at
 * once. AddPopupToRibbonGroup must run before AddButtonToPopup can fill that popup.
 */
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System.Drawing;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    public abstract class RibbonMenuBase
    {
        /// <summary>
        /// Unlike the Add methods, the help argument goes to HelpText, no HelpId or large image is
        /// set, and the button is not added anywhere, so the caller must place it.
        /// </summary>
        protected CommandBarButton CreateCommandBarButton(string id, string name, Image image, string help, ExecuteCommandEventHandler handler)
        {
            CommandBarButton button = new CommandBarButton(id);
            button.HelpText = help;
            button.Caption = name;
            button.Image = image;
            button.DefaultEnabled = true;
            button.ExecuteCommand += handler;

            return button;
        }

        protected CommandBarGalleryPopup AddPopupToRibbonGroup(RibbonGroup group, string id, string caption, string helpid,
                                                               Image img16, Image img32, ExecuteCommandEventHandler handler)
        {
            CommandBarGalleryPopup popUp = new CommandBarGalleryPopup(id, caption);
            group.Controls.Add(popUp);
            // The popup's click button reuses the popup's id and caption, carries the same images
            // and help id, and runs the handler.
            popUp.ClickButton = new CommandBarButton(id, caption);
            popUp.ClickButton.Image = img16;
            popUp.ClickButton.LargeImage = img32;
            popUp.ClickButton.DefaultEnabled = true;
            popUp.ClickButton.HelpId = helpid;
            popUp.ClickButton.ExecuteCommand += handler;
            popUp.Enabled = CommandBarPopupEnableMode.AvailableAutoEnabledChildrenAutoDisabled;
            popUp.Image = img16;
            popUp.LargeImage = img32;
            popUp.HelpId = helpid;
            // HelpText receives the help id string itself, as in the other Add methods.
            popUp.HelpText = helpid;
            popUp.GalleryTextPosition = GalleryTextPosition.Right;

            return popUp;
        }

        protected CommandBarButton AddButtonToPopup(CommandBarGalleryPopup pop, string id, string caption, string helpid,
                                                    Image img16, Image img32, ExecuteCommandEventHandler handler)
        {
            CommandBarButton button = new CommandBarButton(id, caption);
            pop.GalleryControls.Add(button);
            button.Image = img16;
            button.LargeImage = img32;
            button.DefaultEnabled = true;
            button.HelpId = helpid;
            button.HelpText = helpid;
            button.ExecuteCommand += handler;

            return button;
        }

        protected CommandBarButton AddButtonToRibbonGroup(RibbonGroup group, string id, string caption, string helpid, Image img16, Image img32,
                                   ExecuteCommandEventHandler handler)
        {
            CommandBarButton button = new CommandBarButton(id, caption);
            group.Controls.Add(button);
            button.Image = img16;
            button.LargeImage = img32;
            button.DefaultEnabled = true;
            button.HelpId = helpid;
            button.HelpText = helpid;
            button.ExecuteCommand += handler;

            return button;
        }
    }
}
