/*
 * Static helpers for the ribbon, the tree and the graphics view. ShowFreeHand moves the Home tab's
 * Freehand group onto the add-in tab the first time and sets its combo box to index 1 on every
 * call. EnableRibbonAndTree toggles the whole ribbon and tree, then, while path editing or
 * simulation is active, turns a fixed set of help, preview and mode buttons back on and keeps the
 * tree disabled.
 */
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;


namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// UI helper class
    /// </summary>
    public class UIHelper
    {
        /// <summary>
        /// Search a ribbon group by its id
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public static bool SearchRibbonGroupIn(RibbonTab tab, string groupId)
        {
            // Linear scan of the tab's groups, returning true at the first Id match and false when
            // none match.
            foreach (RibbonGroup group in tab.Groups)
            {
                if (group.Id == groupId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Add freehand ribbongroup
        /// </summary>
        public static void ShowFreeHand()
        {
            RibbonTab tabMachiningPlus = UIEnvironment.RibbonTabs["ADDIN_MACHINING_PLUS_ID"];
            // Only the first call moves the group; later calls find it on the add-in tab and only
            // reset the combo box.
            if (!SearchRibbonGroupIn(tabMachiningPlus, "Freehand"))
            {
                // The group object is taken from the Home tab and added to the add-in tab.
                RibbonGroup freeHandGroup = UIEnvironment.RibbonTabs["Home"].Groups["Freehand"];
                CommandBarComboBox combo = freeHandGroup.Controls[0] as CommandBarComboBox;// hack
                combo.SelectedIndex = 1;//the second one in the combo box is FreehandMode.Rotate, set it by default
                tabMachiningPlus.Groups.Add(freeHandGroup);
            }
            else
            {
                
                RibbonGroup freeHandGroup = UIEnvironment.RibbonTabs["ADDIN_MACHINING_PLUS_ID"].Groups["Freehand"];
                CommandBarComboBox combo = freeHandGroup.Controls[0] as CommandBarComboBox;// hack
                combo.SelectedIndex = 1;//the second one in the combo box is FreehandMode.Rotate, set it by default
            }
        }
        /// <summary>
        /// Set mode for freehand
        /// </summary>
        /// <param name="mode"></param>
        public static void SetFreeHandMode(FreehandMode mode)
        {
            // Applies the mode to the picker of whichever graphic control is active now.
            GraphicControl.ActiveGraphicControl.Picker.FreehandMode = mode;
        }
        /// <summary>
        /// Refresh graphic view and update view
        /// </summary>
        public static void RefreshGraphicView()
        {
            // Redraws the active graphic control.
            GraphicControl.ActiveGraphicControl.Refresh();
        }
        /// <summary>
        /// According to Add-in status in RS, to make ribbon and tree buttons disable or enable.
        /// </summary>
        /// <param name="enable"></param>
        public static void EnableRibbonAndTree(bool enable)
        {
            // With no active station, nothing is changed.
            if (Station.ActiveStation == null)
                return;
           
            // The whole ribbon and tree are toggled first; the branches below then turn the listed
            // exceptions back on.
            RibbonMenu.Instance.EnableRibbon(enable);
            ONT.Instance.EnableONT(enable);
 
            if (!enable)
            {
                // When disabling, the help and path preview buttons stay usable.
                RibbonMenu.Instance.SetEnableByID("PopHelp", true);
                RibbonMenu.Instance.SetEnableByID("BtnHelpContents", true);
                RibbonMenu.Instance.SetEnableByID("BtnHelpAbout", true);
                RibbonMenu.Instance.SetEnableByID("PathPreviewShowFrame", true);
                RibbonMenu.Instance.SetEnableByID("PathPreviewShowPath", true);
                //when rs is into pathedit or simulation, Ribbon toolbar only enable some buttons
                if (MainClass.PathEditBridge.Active)
                {
                    // In path editing without simulation, the simulation buttons stay enabled; the
                    // tree is disabled and the method returns.
                    if (!MainClass.SimulationBridge.Active)
                    {
                        RibbonMenu.Instance.SetEnableByID("PopSimulation", true);
                        RibbonMenu.Instance.SetEnableByID("BtnSimulate", true);
                    }
                    ONT.Instance.Enabled = false;
                    return;
                }
                if (MainClass.SimulationBridge.Active)
                {
                    // In simulation without path editing, the path editor and optimize buttons
                    // stay enabled; the tree is disabled and the method returns.
                    if (!MainClass.PathEditBridge.Active)
                    {
                        RibbonMenu.Instance.SetEnableByID("BtnPathEditor", true);
                        RibbonMenu.Instance.SetEnableByID("BtnPathOptimize", true);
                        RibbonMenu.Instance.SetEnableByID("PopPathEditor", true);
                    }
                    ONT.Instance.Enabled = false;
                    return;
                }
            }
            else
            {//enable == true
                if (MainClass.PathEditBridge.Active)
                {
                    // When enabling during path editing, the ribbon state is backed up before the
                    // same exception buttons are set, and the tree is kept disabled.
                    RibbonMenu.Instance.BackupRibbonState();
                    RibbonMenu.Instance.SetEnableByID("PopHelp", true);
                    RibbonMenu.Instance.SetEnableByID("BtnHelpContents", true);
                    RibbonMenu.Instance.SetEnableByID("BtnHelpAbout", true);
                    RibbonMenu.Instance.SetEnableByID("PathPreviewShowFrame", true);
                    RibbonMenu.Instance.SetEnableByID("PathPreviewShowPath", true);
                    if (!MainClass.SimulationBridge.Active)
                    {
                        RibbonMenu.Instance.SetEnableByID("PopSimulation", true);
                        RibbonMenu.Instance.SetEnableByID("BtnSimulate", true);
                    }
                    ONT.Instance.Enabled = false;
                    return;
                }
                if (MainClass.SimulationBridge.Active)
                {
                    // Same as the path-editing branch, but with the path editor buttons as the
                    // mode-dependent exception.
                    RibbonMenu.Instance.BackupRibbonState();
                    RibbonMenu.Instance.SetEnableByID("PopHelp", true);
                    RibbonMenu.Instance.SetEnableByID("BtnHelpContents", true);
                    RibbonMenu.Instance.SetEnableByID("BtnHelpAbout", true);
                    RibbonMenu.Instance.SetEnableByID("PathPreviewShowFrame", true);
                    RibbonMenu.Instance.SetEnableByID("PathPreviewShowPath", true);
                    if (!MainClass.PathEditBridge.Active)
                    {
                        RibbonMenu.Instance.SetEnableByID("BtnPathEditor", true);
                        RibbonMenu.Instance.SetEnableByID("BtnPathOptimize", true);
                        RibbonMenu.Instance.SetEnableByID("PopPathEditor", true);
                    }
                    ONT.Instance.Enabled = false;
                    return;
                }
                // Only when neither mode is active does enabling reach the tree.
                ONT.Instance.Enabled = true;
            }
        }
    }
}
