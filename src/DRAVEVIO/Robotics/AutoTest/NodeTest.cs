/*
 * Base tree node for the test explorer. Subclasses override the popup, select and delete hooks,
 * and build context-menu buttons through the shared helper.
 */
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System;
using System.Drawing;

namespace DRAVEVIO.Robotics.AutoTest
{
    public class NodeTest : Aga.Controls.Tree.Node
    {
        public const String kAutoTestBtnDelete = "AutoTestBtnDelete";
        public const String kAutoTestBtnRun = "AutoTestBtnRun";
        public const String kAutoTestBtnRunAll = "AutoTestBtnRunAll";

        public NodeTest(string text) : base(text)
        {

        }
        public virtual void OnDelete()
        {
            // Clearing the parent detaches the node from the tree; NodeTestCase calls this before
            // removing its test case.
            this.Parent = null;
        }
        public virtual void OnPopup(CommandBarPopup popup)
        {
        }
        public virtual void OnSelect()
        {
        }
        public virtual void OnUnselect()
        {
        }
        protected CommandBarButton CreatePopupButton(String buttonId, String buttonCaption, Image buttonImg, ExecuteCommandEventHandler cb)
        {
            // Uses the same image for the small and large sizes and enables the button by default;
            // the given handler runs when the command executes.
            CommandBarButton btn = new CommandBarButton(buttonId, buttonCaption);
            btn.Image = buttonImg;
            btn.LargeImage = buttonImg;
            btn.DefaultEnabled = true;
            btn.ExecuteCommand += cb;
            return btn;
        }
    }
}
