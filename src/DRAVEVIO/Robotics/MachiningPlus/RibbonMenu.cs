/*
 * Builds and runs a ribbon tab for the machining add-in. A single instance is created on first
 * access; it inserts the tab first in the host's tab list, fills it with groups, gallery popups
 * and buttons, and routes their commands to handlers. Those handlers open tool windows, modal
 * forms or exporters for the current CAM tree selection. Every popup and button made by the Add*
 * helpers goes to one dispatcher, btn_ExecuteCommand, which switches on the command id; the
 * path-preview combo and toggle buttons instead write straight into CAMSetup preferences and
 * refresh the preview. BackupRibbonState and RestoreRibbonState share one integer list that
 * records enabled flags in traversal order, so a restore must walk the same controls in the same
 * order as the backup before it. DestroyMachiningRibbon removes the tab and drops the instance, so
 * the next access rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DRAVEVIO.Robotics;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System.Diagnostics;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.Process.Calibration;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Simulation;
using DRAVEVIO.Robotics.AppFx;
using DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Holds the add-in's ribbon tab and every handler behind its controls. Instances come only
    /// through Instance, because the constructor is protected and inserts a tab into the host as a
    /// side effect.
    /// </summary>
    public class RibbonMenu
    {
        //Singleton Pattern
        static RibbonMenu _ribbonMenu;

        #region Constants
        /// <summary>
        /// Used as the tab id, as the owner id of every tool window opened here, and as the id that
        /// the enable and disable methods look for in UIEnvironment.RibbonTabs.
        /// </summary>
        public const string THIS_ADDIN_ID = "ADDIN_MACHINING_PLUS_ID";

        /// <summary>
        /// Group ids. The constructor adds the groups in the order CAMObject, PathTool, Support,
        /// Help, PathPreview, and the backup and restore walks visit them in that same order.
        /// </summary>
        public const string RIBBONGROUP_CAMOBJECT_ID = "RibGroupCAMObject";
        public const string RIBBONGROUP_PATH_TOOL = "RibGroupPathTool";
        public const string RIBBONGROUP_SUPPORT = "RibGroupSupport";
        public const string RIBBONGROUP_OTHERS = "RibGroupOthers";
        public const string RIBBONGROUP_HELP = "RibGroupHelp";

        public const string RIBBONGROUP_PATH_PREVIEW = "RibGroupPathPreview";

        /// <summary>
        /// Each popup id is also the id of that popup's own click button. Pressing the main part of
        /// a popup therefore sends one of these values to btn_ExecuteCommand, which maps it to one
        /// of the popup's actions; for example, POP_GEOMETRY runs create geometry, not the CAD
        /// import listed first.
        /// </summary>
        public const string POP_GEOMETRY = "PopGeometry";
        public const string POP_TOOL = "PopTool";
        public const string POP_PROGRAM = "PopProgram";
        public const string POP_OPERATION = "PopOperation";
        public const string POP_PATH_EDITOR = "PopPathEditor";
        public const string POP_SIMULATION = "PopSimulation";
        public const string POP_EXPORT = "PopExport";
        public const string POP_CALIBRATION = "PopCalibration";
        public const string POP_HELP = "PopHelp";

        /// <summary>
        /// Button ids are matched as case labels in btn_ExecuteCommand and by SetEnableByID. Only
        /// the ids passed to an Add* helper in the constructor appear on the tab.
        /// </summary>
        public const string BTN_SPECIFY_CURVES = "BtnSpecifyCurves";
        public const string BTN_SELECT_VECTOR = "BtnSelectVector";
        public const string BTN_SPECIFY_PLANE = "BtnSpecifyPlane";
        public const string BTN_SPECIFY_UVPARAM = "BtnSpecifyUVParam";
        public const string BTN_SPECIFY_CUS = "BtnSpecifyCus";
        public const string BTN_EXTRACT_EDGE = "BtnExtractCurve";
        public const string BTN_PROCESS_MOVE = "BtnProcessMove";
        public const string BTN_NON_PROCESS_MOVE = "BtnNonProcessMove";
        public const string BTN_SPECIFY_FACE = "BtnSpecifyFace";
        public const string BTN_FEATURE_CURVE_EDITOR = "BtnFratureCurveEditor";
        public const string BTN_TOOL_AXIS = "BtnToolAxis";
        public const string BTN_SPECIFY_BND = "BtnSpecifyBoundary";
        public const string BTN_SPECIFY_AREA = "BtnSpecifyArea";
        public const string BTN_CREATE_WOBJ = "BtnCreateWobj";
        public const string BTN_CREATE_TOOL = "BtnCreateTool";
        public const string BTN_CREATE_TOOLDATA = "BtnCreateTooldata";
        public const string BTN_TOOL_LIBRARY = "BtnToolLibrary";
        public const string BTN_CREATE_PROGRAM = "BtnCreateProgram";
        public const string BTN_CREATE_GEOM = "BtnCreateGeom";
        public const string BTN_CREATE_OPR = "BtnCreateOpr";
        public const string BTN_CREATE_FC_OPR = "BtnCreateFCOpr";
        public const string BTN_CREATE_POLISHING_OPR = "BtnCreatePolishingOpr";
        public const string BTN_CREATE_DEBURRING_OPR = "BtnCreateDeburringOpr";
        public const string BTN_CHECK_HEAL_GEOM = "BtnCheckHealGeom";

        public const string BTN_CADMODEL_ID = "BtnCADModel";
        public const string BTN_PATH_EDITOR = "BtnPathEditor";
        public const string BTN_PATH_OPTIMIZE = "BtnPathOptimize";
        public const string BTN_SIMULATE = "BtnSimulate";
        public const string BTN_COLLISION_SET = "BtnCollisionSet";
        public const string BTN_EXPORT_TEM = "BtnExportTem";
        public const string BTN_EXPORT_SETTING = "BtnExportSetting";
        public const string BTN_EXPORT = "BtnExport";
        public const string BTN_EXPORTMFC = "BtnExportMFC";
        public const string BTN_EXPORT_FBW_ROBOTPATH = "BtnExportFBWRobotPath";
        public const string BTN_EXPORT_FBW_SEARCHPATH = "BtnExportFBWSearchPath";

        public const string BTN_PREFERENCES = "BtnPreferences";
        public const string BTN_APPROACH_DEPARTURE_LIBRARY = "BtnApproachDepartureLibrary";
        public const string BTN_EVENTS = "BtnEvents";
        public const string BTN_HELP_CONTENTS = "BtnHelpContents";
        public const string BTN_HELP_TUTORIALIS = "BtnHelpTutorials";
        public const string BTN_HELP_ABOUT = "BtnHelpAbout";
        public const string BTN_HELP_PRODUCT_INFORMATION = "BtnProductInformation";
        public const string BTN_HELP_CHECK_UPDATE = "BtnCheckUpdate";
        public const string BTN_HELP_TEST = "BtnHelpTest";

        public const string BTN_REGENERATE_PATH = "BtnRegenerate";
        public const string BTN_REGENERATE_GEOMETRY = "BtnRegenerateGeometry";
        public const string BTN_EDIT_GEOMETRY = "BtnEditGeometry";
        public const string BTN_EXPORT_GEOMETRY = "BtnExportGeometry";
        public const string BTN_DELETE_CAMOBJECT = "BtnDeleteCAMObject";

        public const string BTN_EDIT_TOOL = "BtnEditTool";
        public const string BTN_EDIT_PG = "BtnEditPG";
        public const string BTN_EDIT_OPR = "BtnEditOperation";
        public const string BTN_EDIT_ROBOTPATH = "BtnEditRobotPath";
        public const string BTN_SHOW_ROBOTPATH = "BtnShowRobotPath";
        public const string BTN_RELOAD_ROBOTPATH = "BtnReloadRobotPath";
        public const string BTN_COPY = "BtnCopy";
        public const string BTN_PASTE = "BtnPaste";

        /// <summary>
        /// These two ids are handled by PathPreview_ExecuteCommand, not by btn_ExecuteCommand.
        /// </summary>
        public const string BTN_PATHPREVIEW_SHOW_FRAME = "PathPreviewShowFrame";
        public const string BTN_PATHPREVIEW_SHOW_PATH = "PathPreviewShowPath";

        #endregion

        /// <summary>
        /// Holds enabled flags as 0 or 1, plus each popup's enable mode as an int, appended by
        /// BackupRibbonState in traversal order and emptied by RestoreRibbonState. Calling the
        /// backup twice without a restore in between appends a second run after the first, and the
        /// restore reads from index 0.
        /// </summary>
        List<int> _enabledRibbonStatus = new List<int>();


        /// Ribbontab for the AddIn
        private RibbonTab _ribbonTab;

        /// <summary>
        /// Construct a new RibbonMenu.
        /// </summary>
        /// <param name="id">The id of the new RibbonMenu.</param>
        /// <param name="caption">The caption of the new RibbonMenu.</param>
        protected RibbonMenu(string id, string caption)
        {
            // The tab object is created first. It is inserted into the host and then filled, and
            // ConrtructRibbonMenu adds its groups to this same object.
            _ribbonTab = new RibbonTab(id, caption);

            // Insert this ribbon to the begining
            UIEnvironment.RibbonTabs.Insert(0, _ribbonTab);
            
            // Groups are added after the tab is already at index 0 of UIEnvironment.RibbonTabs, so
            // it is the first tab. Construction also reads CAMSetup.Instance.Preferences, so
            // CAMSetup must be usable before the first Instance access.
            ConrtructRibbonMenu();

            // Stores the add-in id in CCCalibrationCollection's static AddInId; it is the same
            // value as the tab id.
            CCCalibrationCollection.AddInId = id;
        }

        /// <summary>
        /// Creates the menu on the first read, which inserts and fills the tab, using THIS_ADDIN_ID
        /// and the caption "Machining". Later reads return the same object until
        /// DestroyMachiningRibbon clears the field.
        /// </summary>
        public static RibbonMenu Instance
        {
            get 
            {
                if (_ribbonMenu == null)
                {
                    _ribbonMenu = new RibbonMenu(RibbonMenu.THIS_ADDIN_ID, "Machining");
                }
                return _ribbonMenu; 
            }
        }

        /// <summary>
        /// Show the RibbonMenu of this AddIn
        /// </summary>
        public static void ShowMachiningRibbon()
        {
            // Reading Instance here builds the tab if it does not exist yet, then makes it the
            // active tab.
            UIEnvironment.ActiveRibbonTab = RibbonMenu.Instance._ribbonTab;
        }

        /// <summary>
        /// Takes the add-in's tab out of UIEnvironment.RibbonTabs and clears the static reference;
        /// the next Instance call builds and inserts a new tab.
        /// </summary>
        public static void DestroyMachiningRibbon()
        {
            // When no instance exists nothing is removed, and the field is cleared either way. A
            // later ShowMachiningRibbon or Instance call then builds a fresh tab and inserts it at
            // the front again.
            if (_ribbonMenu != null)
            {
                UIEnvironment.RibbonTabs.Remove(_ribbonMenu._ribbonTab);
            }
            _ribbonMenu = null;
        }

        /// <summary>
        /// Construct the Menu for the Ribbin
        /// </summary>
        private void ConrtructRibbonMenu()
        {
            // Most calls pass the same image for both the small and the large size, so the two
            // forms of a control share one bitmap.
            RibbonGroup CAMObjectGrp = new RibbonGroup(RIBBONGROUP_CAMOBJECT_ID, AppResources.MachiningObjects);
            _ribbonTab.Groups.Add(CAMObjectGrp);
            // Each popup is added to its group before its entries. The entries become the popup's
            // gallery controls, which the backup, restore and SetEnableByID walks enumerate.
            CommandBarGalleryPopup popupGeometry = AddPopupToRibbonGroup(CAMObjectGrp, POP_GEOMETRY,
                AppResources.Geometry, "", ResManager.GetImage("_03_Create_Geometry_Button_32_32"), ResManager.GetImage("_03_Create_Geometry_Button_32_32"));
            this.AddButtonToPopup(popupGeometry, RibbonMenu.BTN_CADMODEL_ID, AppResources.ImportCADModel, "", ResManager.GetImage("xx_import_cad_model"), ResManager.GetImage("xx_import_cad_model"));
            this.AddButtonToPopup(popupGeometry, RibbonMenu.BTN_CREATE_WOBJ, AppResources.CreateWorkObject, "", ResManager.GetImage("_02_Create_WorkObject_Button_32_32_for_ribbon_menu"), ResManager.GetImage("_02_Create_WorkObject_Button_32_32_for_ribbon_menu"));
            this.AddButtonToPopup(popupGeometry, RibbonMenu.BTN_CREATE_GEOM, AppResources.CreateGeometry, "", ResManager.GetImage("_03_Create_Geometry_Button_32_32"), ResManager.GetImage("_03_Create_Geometry_Button_32_32"));
            this.AddButtonToPopup(popupGeometry, RibbonMenu.BTN_CHECK_HEAL_GEOM, AppResources.CheckHealModel, "", ResManager.GetImage("xx_heal_cad_model"), ResManager.GetImage("xx_heal_cad_model"));

            CommandBarGalleryPopup popupTool = AddPopupToRibbonGroup(CAMObjectGrp, POP_TOOL,
                AppResources.Tool, "", ResManager.GetImage("treenode_tooling_right_32_1"), ResManager.GetImage("treenode_tooling_right_32_1"));
            this.AddButtonToPopup(popupTool, RibbonMenu.BTN_CREATE_TOOL, AppResources.CreateTool, "", ResManager.GetImage("treenode_tooling_right_32_1"), ResManager.GetImage("treenode_tooling_right_32_1"));
            this.AddButtonToPopup(popupTool, RibbonMenu.BTN_TOOL_LIBRARY, AppResources.ToolLibrary, "", ResManager.GetImage("_04_Tool_Library_entry_button_32_32"), ResManager.GetImage("_04_Tool_Library_entry_button_32_32"));

            CommandBarGalleryPopup popupProgram = AddPopupToRibbonGroup(CAMObjectGrp, POP_PROGRAM,
              AppResources.Program, "", ResManager.GetImage("treenode_property_32"), ResManager.GetImage("treenode_property_32"));
            this.AddButtonToPopup(popupProgram, RibbonMenu.BTN_CREATE_PROGRAM, AppResources.CreateProgramGroup, "", ResManager.GetImage("treenode_property_32"), ResManager.GetImage("treenode_property_32"));

            CommandBarGalleryPopup popupOperation = AddPopupToRibbonGroup(CAMObjectGrp, POP_OPERATION,
              AppResources.Operation, "", ResManager.GetImage("xx_create_operation"), ResManager.GetImage("xx_create_operation"));
            // Only the polishing-operation id goes into this popup. btn_ExecuteCommand sends it,
            // like POP_OPERATION, to the general create-operation tool window.
            this.AddButtonToPopup(popupOperation, RibbonMenu.BTN_CREATE_POLISHING_OPR, AppResources.CreateOperation, "", ResManager.GetImage("xx_create_operation"), ResManager.GetImage("xx_create_operation"));


            // Path Tools
            RibbonGroup PathToolGrp = new RibbonGroup(RIBBONGROUP_PATH_TOOL, AppResources.PathTools);
            _ribbonTab.Groups.Add(PathToolGrp);

            // Path-tool popups: simulation, path editor and export. Each popup's click button maps
            // to its first listed entry, except export, whose click runs the export itself rather
            // than the settings form.
            CommandBarGalleryPopup popupSimulation = AddPopupToRibbonGroup(PathToolGrp, POP_SIMULATION,
                AppResources.Simulation, "", ResManager.GetImage("simulation_32"), ResManager.GetImage("simulation_32"));
            this.AddButtonToPopup(popupSimulation, RibbonMenu.BTN_SIMULATE, AppResources.Simulate, "", ResManager.GetImage("simulation_32"), ResManager.GetImage("simulation_32"));
            this.AddButtonToPopup(popupSimulation, RibbonMenu.BTN_COLLISION_SET, AppResources.SimulationSetting, "", ResManager.GetImage("convert_321"), ResManager.GetImage("convert_321"));

            CommandBarGalleryPopup popupPathEditor = AddPopupToRibbonGroup(PathToolGrp, POP_PATH_EDITOR,
             AppResources.PathEditor, "", ResManager.GetImage("robotpatheditor_321"), ResManager.GetImage("robotpatheditor_321"));
            this.AddButtonToPopup(popupPathEditor, RibbonMenu.BTN_PATH_EDITOR, AppResources.PathEditor, "", ResManager.GetImage("robotpatheditor_321"), ResManager.GetImage("robotpatheditor_321"));
            this.AddButtonToPopup(popupPathEditor, RibbonMenu.BTN_PATH_OPTIMIZE, AppResources.PathOptimize, "", ResManager.GetImage("optimizerobotpath_321"), ResManager.GetImage("optimizerobotpath_321"));

            CommandBarGalleryPopup popupExport = AddPopupToRibbonGroup(PathToolGrp, POP_EXPORT,
                AppResources.Export, "", ResManager.GetImage("exportrapid_321"), ResManager.GetImage("exportrapid_321"));
            this.AddButtonToPopup(popupExport, RibbonMenu.BTN_EXPORT_SETTING, AppResources.ExportSettings, "", ResManager.GetImage("exportsetting_32"), ResManager.GetImage("exportsetting_32"));
            this.AddButtonToPopup(popupExport, RibbonMenu.BTN_EXPORT, AppResources.ExportRAPID, "", ResManager.GetImage("exportrapid_321"), ResManager.GetImage("exportrapid_321"));
            this.AddButtonToPopup(popupExport, RibbonMenu.BTN_EXPORTMFC, AppResources.ExportToRWMFC, "", ResManager.GetImage("_66_Export_Force_control_code_32_321"), ResManager.GetImage("_66_Export_Force_control_code_32_321"));
           
            // Support
            RibbonGroup SupportGrp = new RibbonGroup(RIBBONGROUP_SUPPORT, AppResources.Support);
            _ribbonTab.Groups.Add(SupportGrp);

            CommandBarGalleryPopup popupCalibration = AddPopupToRibbonGroup(SupportGrp, POP_CALIBRATION,
                AppResources.Calibration, "", ResManager.GetImage("calibration_32"), ResManager.GetImage("calibration_32"));
            // The calibration ids are literal strings, not constants. btn_ExecuteCommand matches
            // the same literals, so any spelling change must be made in both places.
            this.AddButtonToPopup(popupCalibration, "BtnCalibrationExpolorer", AppResources.CalibrationList, "", ResManager.GetImage("calibration_32"), ResManager.GetImage("calibration_32"));
            this.AddButtonToPopup(popupCalibration, "BtnCalibrationRobotHoldTool", AppResources.CreateCalibrationRobotHoldTool, "", ResManager.GetImage("calibration_32"), ResManager.GetImage("calibration_32"));
            this.AddButtonToPopup(popupCalibration, "BtnCalibrationRobotHoldWobj", AppResources.CreateCalibrationRobotHoldWorkObject, "", ResManager.GetImage("calibration_32"), ResManager.GetImage("calibration_32"));
            this.AddButtonToPopup(popupCalibration, "BtnCalibrationExport", AppResources.Export, "", ResManager.GetImage("exportrapid_321"), ResManager.GetImage("exportrapid_321"));

            RibbonGroup HelpGrp = new RibbonGroup(RIBBONGROUP_HELP, AppResources.Help);
            _ribbonTab.Groups.Add(HelpGrp);
            // Preferences is the only plain button placed directly in a group by the Add* helpers.
            // The backup and restore walks count it as one CommandBarButton entry.
            this.AddButtonToRibbonGroup(HelpGrp, BTN_PREFERENCES, AppResources.Preferences, "", ResManager.GetImage("editstation_16"), ResManager.GetImage("editstation_32"));
          
            CommandBarGalleryPopup popupHelp = AddPopupToRibbonGroup(HelpGrp, POP_HELP,
              AppResources.Help, "", ResManager.GetImage("general_helpbook_32"), ResManager.GetImage("general_helpbook_32"));
            AddButtonToPopup(popupHelp, RibbonMenu.BTN_HELP_CONTENTS, AppResources.Contents, AppResources.HelpContents, ResManager.GetImage("general_helpbook_32"), ResManager.GetImage("general_helpbook_32"));
            AddButtonToPopup(popupHelp, RibbonMenu.BTN_HELP_TUTORIALIS, AppResources.Tutorials, "", ResManager.GetImage("general_helpbook_32"), ResManager.GetImage("general_helpbook_32"));
            AddButtonToPopup(popupHelp, RibbonMenu.BTN_HELP_PRODUCT_INFORMATION, AppResources.ProductInformation, "", ResManager.GetImage("general_helpbook_32"), ResManager.GetImage("general_helpbook_32"));            
            AddButtonToPopup(popupHelp, RibbonMenu.BTN_HELP_CHECK_UPDATE, AppResources.CheckForUpdates, "", ResManager.GetImage("general_helpbook_32"), ResManager.GetImage("general_helpbook_32"));            
            AddButtonToPopup(popupHelp, RibbonMenu.BTN_HELP_ABOUT, AppResources.About, AppResources.AboutMachining, ResManager.GetImage("general_helpbook_32"), ResManager.GetImage("general_helpbook_32"));
            // The Test entry is added only when CAMTestContext.CanTest holds at construction time.
            // The number of gallery entries in the help popup, and so the length of the backup
            // list, depends on that flag.
            if (CAMTestContext.CanTest)
                AddButtonToPopup(popupHelp, RibbonMenu.BTN_HELP_TEST, "Test", "Test", ResManager.GetImage("general_helpbook_32"), ResManager.GetImage("general_helpbook_32"));

            UIHelper.ShowFreeHand();

            RibbonGroup PathPreviewGrp = new RibbonGroup(RIBBONGROUP_PATH_PREVIEW, AppResources.PathPreview);
            _ribbonTab.Groups.Add(PathPreviewGrp);

            #region Visual Studio Code
            // The combo is identified by its own id and is not wired to either command dispatcher;
            // it reports only through SelectionChanged.
            CommandBarComboBox pathPreviewTabCombo = new CommandBarComboBox("PathPreviewTypeComboBox");
            pathPreviewTabCombo.Caption = AppResources.PathPreviewType;
            pathPreviewTabCombo.HelpText = AppResources.PathPreviewHelp;
            pathPreviewTabCombo.Width = 100;
            // Item order must follow the PathPreviewType numbering, because the handler casts the
            // selected index straight to that enum: index 0 is ContactPath and index 1 is
            // RobotPath.
            pathPreviewTabCombo.Items.Add(new CommandBarComboBoxItem(AppResources.ContactPath));
            pathPreviewTabCombo.Items.Add(new CommandBarComboBoxItem(AppResources.RobotPath));
            pathPreviewTabCombo.SelectionChanged += new EventHandler(PathPreviewCombo_SelectionChanged);
            // The initial selection comes from the stored preference cast back to int. The handler
            // is attached one line earlier, so any SelectionChanged raised by this assignment runs
            // PathPreviewCombo_SelectionChanged.
            pathPreviewTabCombo.SelectedIndex = (int)CAMSetup.Instance.Preferences.PathPreviewType;
            PathPreviewGrp.Controls.Add(pathPreviewTabCombo);
            // The combo uses the small layout in all three size states, while the two toggle
            // buttons below use the large layout.
            PathPreviewGrp.SetControlLayout(pathPreviewTabCombo, RibbonControlLayout.Small, RibbonControlLayout.Small, RibbonControlLayout.Small);

            // These toggle buttons are built by CreateCommandBarButton, so their clicks go to
            // PathPreview_ExecuteCommand. Their starting checked state is read from the saved
            // preferences.
            CommandBarButton btnFrame = CreateCommandBarButton(BTN_PATHPREVIEW_SHOW_FRAME, AppResources.Frame, ResManager.GetImage("xx_show_frame_16_16"), AppResources.FrameHelp);
            btnFrame.DefaultChecked = CAMSetup.Instance.Preferences.PathPreviewShowFrame;
            PathPreviewGrp.Controls.Add(btnFrame);
            PathPreviewGrp.SetControlLayout(btnFrame, RibbonControlLayout.Large, RibbonControlLayout.Large, RibbonControlLayout.Large);

            CommandBarButton btnPath = CreateCommandBarButton(BTN_PATHPREVIEW_SHOW_PATH, AppResources.Path, ResManager.GetImage("quicksim_verifypath_161"), AppResources.PathHelp);
            btnPath.DefaultChecked = CAMSetup.Instance.Preferences.PathPreviewShowPath;
            PathPreviewGrp.Controls.Add(btnPath);
            PathPreviewGrp.SetControlLayout(btnPath, RibbonControlLayout.Large, RibbonControlLayout.Large, RibbonControlLayout.Large);
            #endregion
        }

        /// <summary>
        /// Builds an enabled path-preview toggle button. Unlike the Add* helpers, it does not add
        /// the button to any group, and it wires the button to PathPreview_ExecuteCommand instead
        /// of the general dispatcher.
        /// </summary>
        private CommandBarButton CreateCommandBarButton(string id, string name, Image image, string help)
        {
            CommandBarButton commandBarButton = new CommandBarButton(id);
            commandBarButton.HelpText = help;
            commandBarButton.Caption = name;
            commandBarButton.Image = image;
            commandBarButton.DefaultEnabled = true;
            commandBarButton.ExecuteCommand += new ExecuteCommandEventHandler(PathPreview_ExecuteCommand);
            return commandBarButton;
        }

        /// <summary>
        /// Stores the combo's selected index as the preview type and asks ONT.Instance to redraw
        /// the preview. The sender is the combo built in the constructor.
        /// </summary>
        private void PathPreviewCombo_SelectionChanged(Object sender, EventArgs e)
        {
            CommandBarComboBox combo = sender as CommandBarComboBox;
            CAMSetup.Instance.Preferences.PathPreviewType = (DRAVEVIO.Robotics.MachiningApplication.PathPreviewType)combo.SelectedIndex;
            ONT.Instance.UpdatePathPreview();
        }

        /// <summary>
        /// Flips the sender's checked state first and then copies the new state into the matching
        /// preference, so the preference ends equal to what the button shows. For example, a
        /// checked frame button becomes unchecked and PathPreviewShowFrame is set to false before
        /// the preview refresh.
        /// </summary>
        private void PathPreview_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CommandBarButton button = sender as CommandBarButton;
            button.DefaultChecked = !button.DefaultChecked;
            switch (e.Id)
            {
                case BTN_PATHPREVIEW_SHOW_FRAME:
                    CAMSetup.Instance.Preferences.PathPreviewShowFrame = button.DefaultChecked;
                    ONT.Instance.UpdatePathPreview();
                    break;
                case BTN_PATHPREVIEW_SHOW_PATH:
                    CAMSetup.Instance.Preferences.PathPreviewShowPath = button.DefaultChecked;
                    ONT.Instance.UpdatePathPreview();
                    break;
            }
        }

        #region Temporary Function
        /// <summary>
        /// Creates a gallery popup in the group, plus a click button with the same id and caption.
        /// Pressing the popup's main part therefore raises ExecuteCommand carrying the popup id.
        /// </summary>
        private CommandBarGalleryPopup AddPopupToRibbonGroup(RibbonGroup group, string id,
                            string caption, string helpid, Image img16, Image img32)
        {
            CommandBarGalleryPopup popup = new CommandBarGalleryPopup(id, caption);
            group.Controls.Add(popup);
            popup.ClickButton = new CommandBarButton(id, caption);

            popup.ClickButton.Image = img16;
            popup.ClickButton.LargeImage = img32;
            popup.ClickButton.DefaultEnabled = true;
            popup.ClickButton.HelpId = helpid;
            popup.ClickButton.ExecuteCommand += new ExecuteCommandEventHandler(btn_ExecuteCommand);

            // AlwaysDropDownEnabled is the popup's normal mode. BackupRibbonState switches it to
            // DefaultEnabled, and RestoreRibbonState or SetEnableByID sets it back.
            popup.Enabled = CommandBarPopupEnableMode.AlwaysDropDownEnabled;
            popup.Image = img16;
            popup.LargeImage = img32;
            popup.HelpId = helpid;
            // helpid also becomes the help text; most callers pass an empty string for it.
            popup.HelpText = helpid;
            popup.GalleryTextPosition = GalleryTextPosition.Bottom;

            return popup;
        }

        /// <summary>
        /// Adds a gallery entry to the popup and wires it to the shared dispatcher. No caller in
        /// this class uses the returned button.
        /// </summary>
        private CommandBarButton AddButtonToPopup(CommandBarGalleryPopup pop, string id,
                        string caption, string helpid, Image img16, Image img32)
        {
            CommandBarButton btn = new CommandBarButton(id, caption);
            pop.GalleryControls.Add(btn);
            btn.Image = img16;
            btn.LargeImage = img32;
            btn.DefaultEnabled = true;
            btn.HelpId = helpid;
            btn.HelpText = helpid;
            btn.ExecuteCommand += new ExecuteCommandEventHandler(btn_ExecuteCommand);
            return btn;
        }

        /// <summary>
        /// Same wiring as AddButtonToPopup, but the button goes straight into the group's Controls,
        /// where the enable and disable methods find it as a plain CommandBarButton.
        /// </summary>
        private CommandBarButton AddButtonToRibbonGroup(RibbonGroup group, string id,
                        string caption, string helpid, Image img16, Image img32)
        {
            CommandBarButton btn = new CommandBarButton(id, caption);
            group.Controls.Add(btn);
            btn.Image = img16;
            btn.LargeImage = img32;
            btn.DefaultEnabled = true;
            btn.HelpId = helpid;
            btn.HelpText = helpid;
            btn.ExecuteCommand += new ExecuteCommandEventHandler(btn_ExecuteCommand);
            return btn;
        }
        #endregion

        /// <summary>
        /// Dispatcher for every button and popup click button built by the Add* helpers. The wait
        /// cursor is set before the switch and reset after it, so it covers the handler's whole
        /// run, including any modal dialog it shows. An id with no matching case does nothing.
        /// </summary>
        private void btn_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            switch (e.Id)
            {
                case RibbonMenu.BTN_CADMODEL_ID:
                    this.Click_CADModel();
                    break;
                case BTN_CREATE_WOBJ:
                    this.Click_CreateWobj();
                    break;
                case POP_GEOMETRY:
                case BTN_CREATE_GEOM:
                    this.Click_CreateGeom();
                    break;
                case BTN_CHECK_HEAL_GEOM:
                    this.Click_CheckHealGeom();
                    break;
                case POP_OPERATION:
                case BTN_CREATE_POLISHING_OPR:
                    this.Click_CreateOperation();
                    break;
                case POP_TOOL:
                case RibbonMenu.BTN_CREATE_TOOL:
                    this.Click_CreateTool();
                    break;
                case RibbonMenu.BTN_TOOL_LIBRARY:
                    this.Click_ToolLibrary();
                    break;
                case POP_PROGRAM:
                case BTN_CREATE_PROGRAM:
                    this.Click_CreateProgram();
                    break;            
                case POP_CALIBRATION:
                case "BtnCalibrationExpolorer":
                    this.Click_CalibrationExplorer();
                    break;
                case "BtnCalibrationRobotHoldTool":
                    this.Click_Calibration(false);
                    break;
                case "BtnCalibrationRobotHoldWobj":
                    this.Click_Calibration(true);
                    break;
                case "BtnCalibrationExport":
                    this.Click_CalibrationExport();
                    break;
                case RibbonMenu.BTN_PREFERENCES:
                    this.Click_Preferences();
                    break;
                case RibbonMenu.BTN_APPROACH_DEPARTURE_LIBRARY:
                    this.Click_AproachDepartureLibrary();
                    break;
                case RibbonMenu.BTN_EVENTS:
                    this.Click_ShowEvents();
                    break;
                case POP_PATH_EDITOR:
                case RibbonMenu.BTN_PATH_EDITOR:
                    this.Click_PathEditor();
                    break;
                case RibbonMenu.BTN_PATH_OPTIMIZE:
                    this.Click_PathOptimize();
                    break;
                case RibbonMenu.BTN_EXPORT_TEM:
                    ExportBridge.ShowTemplateFrm(CAMSetup.Instance.RapidGenerator);
                    break;
                // The template and settings forms both receive the generator held by
                // CAMSetup.Instance.
                case RibbonMenu.BTN_EXPORT_SETTING:
                    ExportBridge.ShowSettingFrm(CAMSetup.Instance.RapidGenerator);
                    break;
                case POP_EXPORT:
                case RibbonMenu.BTN_EXPORT:
                    this.Click_Export();
                    break;
                case RibbonMenu.BTN_EXPORTMFC:
                    this.Click_ExportMFC();
                    break;
                case POP_SIMULATION:
                case RibbonMenu.BTN_SIMULATE:
                    this.Click_Simulation();
                    break;
                case RibbonMenu.BTN_COLLISION_SET:
                    this.Click_SetCollision();
                    break;
                case POP_HELP:
                case RibbonMenu.BTN_HELP_CONTENTS:
                    this.Click_Help();
                    break;
                case RibbonMenu.BTN_HELP_TUTORIALIS:
                    this.Click_Tutorials();
                    break;
                case RibbonMenu.BTN_HELP_ABOUT:
                    this.Click_About();
                    break;
                case RibbonMenu.BTN_HELP_PRODUCT_INFORMATION:
                    // Opens the product-information address taken from the resources through
                    // RAApp.OpenURL.
                    RAApp.OpenURL(AppResources.ProductInformationURL);
                    break;
                case RibbonMenu.BTN_HELP_CHECK_UPDATE:
                    CheckForUpdates();
                    break;             
                case RibbonMenu.BTN_HELP_TEST:
                    CAMTestContext.OpenTestExplorer();
                    break;
            }
            Cursor.Current = Cursors.Default;
        }

        #region Functions
        /// <summary>
        /// Looks up the host's existing FileImportGeometry command by id and runs it, instead of
        /// importing here.
        /// </summary>
        private void Click_CADModel()
        {
            CommandBarButton imprtCmd = CommandBarButton.FromID("FileImportGeometry");
            imprtCmd.Execute();
        }

        /// <summary>
        /// The explorer is one shared instance. Its width is set before it is docked; then its
        /// collection is reassigned from CAMSetup and the tree rebuilt, so each opening shows the
        /// current collection.
        /// </summary>
        private void Click_CalibrationExplorer()
        {
            CalibrationExplorer.Instance.Width = 240;
            ToolWindowManager.Add("CalibrationExplorer", AppResources.Calibrations, CalibrationExplorer.Instance, DockStyle.Right, RibbonMenu.THIS_ADDIN_ID);
            CalibrationExplorer.Instance.CalibrationCollection = CAMSetup.Instance.CalibrationCollection;
            CalibrationExplorer.Instance.UpdateTreeView();
        }

        /// <summary>
        /// Both modes open a CreateCalibEditor on the shared calibration collection, docked on the
        /// left, and the flag is passed on to it. The flag picks the window id and caption: true
        /// comes from the robot-hold-work-object button, false from the robot-hold-tool button.
        /// </summary>
        private void Click_Calibration(bool robotHoldWobj)
        {
            if (robotHoldWobj)
                ToolWindowManager.Add("CalibrationCreateEditorIdRobotHoldWobj", AppResources.CreateCalibrationRobotHoldWorkObject,
                                        new CreateCalibEditor(CAMSetup.Instance.CalibrationCollection, robotHoldWobj), DockStyle.Left, 
                                        RibbonMenu.THIS_ADDIN_ID);
            else
                ToolWindowManager.Add("CalibrationCreateEditorIdRobotHoldTool", AppResources.CreateCalibrationRobotHoldTool,
                                        new CreateCalibEditor(CAMSetup.Instance.CalibrationCollection, robotHoldWobj),
                                        DockStyle.Left, RibbonMenu.THIS_ADDIN_ID);
        }

        /// <summary>
        /// Writes calibration files into a folder under the controller's system path, built from
        /// HOME plus the module name in the export settings. For example, system path C:\Sys and
        /// module name M give C:\Sys\HOME\M. The controller is taken as the parent of the station
        /// robot's task.
        /// </summary>
        private void Click_CalibrationExport()
        {
            RapidGenerator generator = CAMSetup.Instance.RapidGenerator;
            RsIrc5Controller c = CAMSetup.Instance.StationSettings.Robot.Task.Parent as RsIrc5Controller;
            string folder = Path.Combine(c.SystemPath, "HOME", generator._ExportSettings.exportUserDefinedAtts.ModuleName);
            CCCalibrationFormatter formatter = new CCCalibrationFormatter(CAMSetup.Instance.CalibrationCollection);

            List<string> files = null;
            string errMsg = string.Empty;
            // ToFiles fills files and errMsg. Its returned bool picks the heading: true writes the
            // success line, false writes the failure line followed by errMsg.
            bool hasError = formatter.ToFiles(folder, out files, out errMsg);

            StringBuilder sb = new StringBuilder();
            if (hasError)
                sb.AppendLine("Export successfully done!");
            else
            {
                sb.AppendLine("Export Failed: ");
                sb.AppendLine("\t" + errMsg);
            }
            // The folder and the file list are appended in both outcomes, then shown in a modal
            // result form together with the folder.
            sb.AppendLine("Export folder: ");
            sb.AppendLine("\t" + folder);
            sb.AppendLine("Export files:");
            foreach (string f in files)
                sb.AppendLine("\t" + f);

            new CalibrationExportResult(sb.ToString(), folder).ShowDialog();
        }

        /// <summary>
        /// Modal form; control returns here only after it closes.
        /// </summary>
        private void Click_Preferences()
        {
            FmPreferences setup = new FmPreferences();
            setup.ShowDialog();
        }

        private void Click_AproachDepartureLibrary()
        {
        }

        private void Click_ShowEvents()
        {
            FmShowEvents frm = new FmShowEvents();
            frm.ShowDialog();
        }

        /// <summary>
        /// The tool-window id is the button id BTN_CREATE_WOBJ, the same pattern the other create
        /// handlers follow. The editor is constructed with null.
        /// </summary>
        private void Click_CreateWobj()
        {
            UICAMWorkobject uiCAMWobj = new UICAMWorkobject(null);
            ToolWindowManager.Add(BTN_CREATE_WOBJ, AppResources.CreateWorkObject, uiCAMWobj,
                DockStyle.Right, RibbonMenu.THIS_ADDIN_ID);
        }

        /// <summary>
        /// Parent choice: when the selected tree node is a geometry group the editor gets null;
        /// otherwise it gets whatever node is selected.
        /// </summary>
        private void Click_CreateGeom()
        {
            NodeCAM parent = ONT.Instance.SelectedNode is NodeGeometryGroup ? null : ONT.Instance.SelectedNode;
            UIGeometryGroup uiGeomGrp = new UIGeometryGroup(parent);
            ToolWindowManager.Add(BTN_CREATE_GEOM, AppResources.CreateGeometry, uiGeomGrp,
                DockStyle.Right, RibbonMenu.THIS_ADDIN_ID);
        }

        private void Click_CreateTool()
        {
            UITool uiTool = new UITool(null);
            ToolWindowManager.Add(BTN_CREATE_TOOL, AppResources.CreateTool, uiTool,
                DockStyle.Right, RibbonMenu.THIS_ADDIN_ID);
        }

        private void Click_ToolLibrary()
        {
            FmToolTemplateLibrary tpLibFrm = new FmToolTemplateLibrary();
            tpLibFrm.ShowDialog();
        }

        /// <summary>
        /// Program groups are always opened with null, whatever the tree selection is.
        /// </summary>
        private void Click_CreateProgram()
        {
            UIProgramGroup uiProgGrp = new UIProgramGroup(null);
            ToolWindowManager.Add(BTN_CREATE_PROGRAM, AppResources.CreateProgramGroup, uiProgGrp,
                DockStyle.Right, RibbonMenu.THIS_ADDIN_ID);
        }

        /// <summary>
        /// As in Click_CreateGeom, a selected operation node is replaced by null and any other
        /// selection is passed as the parent. The window id is BTN_CREATE_OPR, while the ribbon
        /// entry that leads here is BTN_CREATE_POLISHING_OPR.
        /// </summary>
        private void Click_CreateOperation()
        {
            NodeCAM parent = ONT.Instance.SelectedNode is NodeOperation ? null : ONT.Instance.SelectedNode;
            UIOperation uiOpr = new UIOperation(parent);
            ToolWindowManager.Add(BTN_CREATE_OPR, AppResources.CreateOperation, uiOpr, DockStyle.Right, RibbonMenu.THIS_ADDIN_ID);
        }

        /// <summary>
        /// Docked on the left, like the calibration editors, while the create editors dock on the
        /// right.
        /// </summary>
        private void Click_CheckHealGeom()
        {
            UCCheckHealGeometry healControl = new UCCheckHealGeometry();
            ToolWindowManager.Add(RibbonMenu.BTN_CHECK_HEAL_GEOM, AppResources.CheckHealModel, healControl, DockStyle.Left, RibbonMenu.THIS_ADDIN_ID);
        }

        /// <summary>
        /// Accepts only work object, operation, geometry group, program group and tool nodes, and
        /// passes the node's Tag, not the node, to the path editor bridge. Any other selection,
        /// including none, shows a message, because an is test on null is false.
        /// </summary>
        private void Click_PathEditor()
        {
            NodeCAM camNode = ONT.Instance.SelectedNode;
            if (camNode is NodeWorkobject || camNode is NodeOperation || camNode is NodeGeometryGroup
                || camNode is NodeProgramGroup || camNode is NodeTool)
            {
                MainClass.PathEditBridge.ShowPathEditor(camNode.Tag);
            }
            else
                MessageBox.Show(AppResources.PleaseSelectValidOperationOrOperationGroup);
        }

        /// <summary>
        /// Before opening the optimizer, gives each target the index of its operation within the
        /// selected group. In a geometry group whose second child operation has targets, those
        /// targets get OperationIndex 1; a single selected operation gives all its targets 0.
        /// </summary>
        private void Click_PathOptimize()
        {
            NodeCAM camNode = ONT.Instance.SelectedNode;
            CAMObject camObj = null;
            if (camNode is NodeGeometryGroup || camNode is NodeProgramGroup || camNode is NodeOperation)
            {
                bool hasTarget = false;
                if (camNode is NodeGeometryGroup)
                {
                    DRAVEVIO.Robotics.MachiningApplication.GeometryGroup geomGrp = (camNode as NodeGeometryGroup).GetTag();
                    for (int i = 0; i < geomGrp.Children.Count; i++)
                    {
                        CAMOperation opr = geomGrp.Children[i] as CAMOperation;
                        foreach (RobotTarget rt in opr.RobotTargets)
                        {
                            rt.OperationIndex = i;
                            // hasTarget becomes true as soon as any operation has at least one
                            // target. A group with no operations, or operations without targets,
                            // ends at the message below and opens no window.
                            hasTarget = true;
                        }
                    }
                    // The static UCTargetOptimize.CAMObj is set in every branch, even when the new
                    // optimizer is used; camObj keeps the same object for UCOptimizerTab.
                    UCTargetOptimize.CAMObj = geomGrp; camObj = geomGrp;
                }
                else if (camNode is NodeProgramGroup)
                {
                    DRAVEVIO.Robotics.MachiningApplication.CAMProgramGroup progGrp = (camNode as NodeProgramGroup).GetTag();
                    for (int i = 0; i < progGrp.Children.Count; i++)
                    {
                        CAMOperation opr = progGrp.Children[i] as CAMOperation;
                        foreach (RobotTarget rt in opr.RobotTargets)
                        {
                            rt.OperationIndex = i;
                            hasTarget = true;
                        }
                    }
                    UCTargetOptimize.CAMObj = progGrp; camObj = progGrp;
                }
                else
                {
                    CAMOperation opr = (camNode as NodeOperation).GetTag();
                    foreach (RobotTarget rt in opr.RobotTargets)
                    {
                        rt.OperationIndex = 0;
                        hasTarget = true;
                    }
                    UCTargetOptimize.CAMObj = opr; camObj = opr;
                }
                if (!hasTarget)
                {
                    MessageBox.Show("No targets!");
                    return;
                }

                // NewOptimizer selects which of the two windows opens. Both get the same open,
                // close and confirm handlers, but only the older control also disables the ribbon
                // and tree right after it is docked.
                if (!CAMSetup.Instance.NewOptimizer)
                {
                    UCTargetOptimize oeControl = new UCTargetOptimize();
                    oeControl.OnOpen += new EventHandler(_beforeOpenOptimize);
                    oeControl.OnClose += new EventHandler(_afterCloseOptimize);
                    oeControl.OnConfirm += new EventHandler(_onConfirmOptimize);
                    ToolWindowManager.Add(RibbonMenu.BTN_PATH_OPTIMIZE, AppResources.PathOptimize, oeControl, DockStyle.Right, RibbonMenu.THIS_ADDIN_ID);
                    UIHelper.EnableRibbonAndTree(false);
                }
                else
                {
                    UCOptimizerTab tabControl = new UCOptimizerTab(camObj);
                    tabControl.OnOpen += new EventHandler(_beforeOpenOptimize);
                    tabControl.OnClose += new EventHandler(_afterCloseOptimize);
                    tabControl.OnConfirm += new EventHandler(_onConfirmOptimize);
                    ToolWindowManager.Add(RibbonMenu.BTN_PATH_OPTIMIZE, AppResources.PathOptimize, tabControl, DockStyle.Right, RibbonMenu.THIS_ADDIN_ID);
                }


            }
            else
                MessageBox.Show(AppResources.PleaseSelectGeometry);
        }
        /// <summary>
        /// Raised when an optimizer window opens; the ribbon and tree are disabled while it runs.
        /// </summary>
        private void _beforeOpenOptimize(object sender, EventArgs arg)
        {
            UIHelper.EnableRibbonAndTree(false);
        }

        /// <summary>
        /// Re-enables what the open handler disabled, then refreshes the tree status once the UI is
        /// usable again.
        /// </summary>
        private void _afterCloseOptimize(object sender, EventArgs arg)
        {
            UIHelper.EnableRibbonAndTree(true);

            ONT.Instance.UpdateStatus();
        }

        /// <summary>
        /// A simulation is updated only when one is active, with the optimizer's sender and
        /// arguments passed through; the tree status is refreshed in either case.
        /// </summary>
        private void _onConfirmOptimize(object sender, EventArgs arg)
        {
            if (MainClass.SimulationBridge.Active)
            {
                MainClass.SimulationBridge.UpdateSimulation(sender, arg);
            }

            ONT.Instance.UpdateStatus();
        }

        /// <summary>
        /// Exports only when a program group is selected, passing its tag and true to
        /// ExportBridge.Export; any other selection shows a message.
        /// </summary>
        private void Click_Export()
        {
            NodeCAM camNode = ONT.Instance.SelectedNode;
            if (camNode != null && camNode is NodeProgramGroup)
                ExportBridge.Export((camNode as NodeProgramGroup).GetTag(), true);
            else
                MessageBox.Show(AppResources.PleaseSelectProgramGroup);
        }

        /// <summary>
        /// Collects every child of the selected program group as a CAMOperation, then writes
        /// force-control files. No selection, a node that is not a program group, or an empty group
        /// each stop with a message before anything is written.
        /// </summary>
        private void Click_ExportMFC()
        {
            List<CAMOperation> ops = new List<CAMOperation>();
            NodeCAM nd = ONT.Instance.SelectedNode;
            string progName = string.Empty;

            if (nd == null)
            {
                MessageBox.Show(AppResources.PleaseSelectProgramGroup);
                return;
            }

            if (nd is NodeProgramGroup)
            {
                progName = (nd as NodeProgramGroup).GetTag().Name;
                foreach (CAMOperation op in (nd as NodeProgramGroup).GetTag().Children)
                    ops.Add(op);
            }
            else
            {
                MessageBox.Show(AppResources.PleaseSelectProgramGroup);
                return;
            }

            if (ops.Count <= 0)
            {
                MessageBox.Show(AppResources.ThereIsNoOperationUnderTheSelectedProgramGroup);
                return;
            }


            try
            {
                RsIrc5Controller c = CAMSetup.Instance.StationSettings.Robot.Task.Parent as RsIrc5Controller;
                // The folder is SystemPath\HOME\<program name>\RWMFC, normalized by GetFullPath.
                // For example, system path C:\Sys and program P1 give C:\Sys\HOME\P1\RWMFC. The
                // directory is created if it is missing.
                string exoprtUserFord = Path.GetFullPath(Path.GetFullPath(c.SystemPath + "\\HOME") + "\\" + progName + "\\RWMFC");

                // The folder is stored in the base export settings of ExportBridge.Generator. The
                // exporter call below reads its folder from CAMSetup.Instance.RapidGenerator's
                // settings, not from this local string.
                ExportBridge.Generator._ExportSettings.exportBaseAtts._fileFord = exoprtUserFord;
                if (!Directory.Exists(exoprtUserFord))
                    Directory.CreateDirectory(exoprtUserFord);
                // ForceControlAdapter.TransferData converts the operation array into the data
                // passed to the exporter.
                MfcFileIOFactoryV2.ExportToMFC(
                    CAMSetup.Instance.RapidGenerator._ExportSettings.exportBaseAtts._fileFord,
                    ForceControlAdapter.TransferData(ops.ToArray()));
                string Tips = "Export successfully done!\n\nExport Folder:\n         " + exoprtUserFord;
                FrmExportResult exportResultFrm = new FrmExportResult(Tips, exoprtUserFord);
                exportResultFrm.ShowDialog();
            }
            catch
            {
                // Any exception from building the path, creating the directory or exporting is
                // only logged. No message box is shown, and the result form is skipped.
                RALogger.Error("Machining PowerPac: Export failed");
            }
        }

        /// <summary>
        /// Accepts the same node types as Click_PathEditor and hands the node's Tag to the
        /// simulation bridge; other selections show a message.
        /// </summary>
        private void Click_Simulation()
        {
            RALogger.Debug("Simulation");
            NodeCAM camNode = ONT.Instance.SelectedNode;
            if (camNode is NodeWorkobject || camNode is NodeOperation || camNode is NodeGeometryGroup
                || camNode is NodeProgramGroup || camNode is NodeTool)
            {
                MainClass.SimulationBridge.ShowSimulation(camNode.Tag);
            }
            else
                MessageBox.Show(AppResources.PleaseSelectValidOperationOrOperationGroup);
        }

        /// <summary>
        /// Requires an open station, then edits the simulation tolerance in a modal form. Joints
        /// are recalculated only when OK is pressed and the new value differs from the stored one.
        /// </summary>
        private void Click_SetCollision()
        {
            if (!StationEntity.CheckStation())
            {
                MessageBox.Show(AppResources.TXT_WARNING_PLEASE_OPEN_STATION_FIRST);
                return;
            }

            FrmEditCS setCs = new FrmEditCS();
            setCs.Tolerance = CAMSetup.Instance.Preferences.SimTolerance;
            if (setCs.ShowDialog() == DialogResult.OK)
            {
                double newTol = setCs.Tolerance;
                if (CAMSetup.Instance.Preferences.SimTolerance != newTol)
                {
                    // The preference and the static ConvertCalculator.SimTolerance are both set
                    // before the loop, so each recalculation below runs after the new value is in
                    // place.
                    CAMSetup.Instance.Preferences.SimTolerance = newTol;
                    ConvertCalculator.SimTolerance = newTol;

                    // Visits every operation under the geometry root and skips those without a
                    // CAMPath. For the rest, the path nodes are cast to RobotInstructionNode and
                    // recalculated with the operation's own convert setting.
                    CAMOperation[] camOpList = CAMSetup.Instance.GeomRoot.GetAllOperations();
                    foreach (CAMOperation cOp in camOpList)
                    {
                        if (cOp.CAMPath != null)
                            ConvertCalculator.RecalculateSimJoints(cOp.CAMPath.Cast<RobotInstructionNode>().ToList(), cOp.GetPathConvertSetting());
                    }
                }
            }
        }

        private void Click_Help()
        {
            // The help file name comes from Resources, not AppResources, and is joined to
            // CAMSetup.AppDir. The file is opened through Process.Start only if it exists;
            // otherwise a message is shown.
            string helpFile = Path.Combine(CAMSetup.AppDir, Resources.TXT_HELP_CHM_FILE);
            if (File.Exists(helpFile))
            {
                System.Diagnostics.Process.Start(helpFile);
                return;
            }

            MessageBox.Show(AppResources.NoHelpFileFound);
        }

        private void Click_Tutorials()
        {
            // The tutorial path is one directory above the running assembly's folder, plus a
            // relative path from the resources. RAHelper.OpenPdf also receives the not-found
            // message.
            string appFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string tutorialsPath = Path.Combine(appFolder, @"..\", AppResources.TutorialsPdfPath);
            RAHelper.OpenPdf(tutorialsPath, AppResources.NoTutorialFileFound);
        }

        private void Click_About()
        {
            FrmAbout frm = new FrmAbout();
            frm.ShowDialog();
        }

        /// <summary>
        /// info stays null when the version check did not succeed. Otherwise it holds either the
        /// new-version prompt, formatted with the version found, or the already-latest text.
        /// </summary>
        private void CheckForUpdates()
        {
            String info = null;
            if (MainClass.App.VersionChecker.Result == VersionCheckResult.Succeed)
            {
                if (MainClass.App.VersionChecker.HasNewVersion)
                {
                    info = String.Format(AppResources.NewVersionIsReadyDoYouWantToUpdate, MainClass.App.VersionChecker.Version);
                }
                else
                {
                    info = AppResources.TheCurrentVersionIsTheLatest;
                }
            }

            PreLoadData settings = PreLoadData.Load();
            FmCheckForUpdates frm = new FmCheckForUpdates(MainClass.App, info);
            // The dialog's Checked flag is the inverse of PromptWhenNewVersionFound both ways: it
            // is loaded inverted before the dialog shows, stored inverted after it closes, and
            // then saved.
            frm.Checked = !settings.PromptWhenNewVersionFound;
            frm.ShowDialog();
            settings.PromptWhenNewVersionFound = !frm.Checked;
            settings.Save();
        }

        #endregion

        #region enable or disable controls
        /// <summary>
        /// Disables every control in the add-in's tab and records each prior state in
        /// _enabledRibbonStatus in traversal order. A plain button adds one entry. A popup adds its
        /// click button's flag, then its enable mode as an int, then one entry per gallery entry.
        /// With the tab built above, the Geometry popup adds 2 + 4 = 6 entries.
        /// </summary>
        public void BackupRibbonState()
        {
            string id = RibbonMenu.THIS_ADDIN_ID;
            foreach (RibbonTab tab in DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonTabs)
                if (tab.Id == id)
                {
                    foreach (RibbonGroup grp in tab.Groups)
                        foreach (CommandBarControl control in grp.Controls)
                        {
                            // An exception on one control is swallowed so the walk goes on to the
                            // next one. Entries appended before the exception stay in the list.
                            try
                            {
                                if (control is CommandBarButton)
                                {
                                    CommandBarButton btn = control as CommandBarButton;
                                    _enabledRibbonStatus.Add(Convert.ToInt32(btn.IsEnabled));
                                    btn.DefaultEnabled = false;
                                }
                                if (control is CommandBarGalleryPopup)
                                {
                                    CommandBarGalleryPopup pop = control as CommandBarGalleryPopup;
                                    _enabledRibbonStatus.Add(Convert.ToInt32(pop.ClickButton.IsEnabled));
                                    _enabledRibbonStatus.Add((int)pop.Enabled);
                                    pop.ClickButton.DefaultEnabled = false;

                                    // Leaves AlwaysDropDownEnabled for DefaultEnabled; only
                                    // RestoreRibbonState or SetEnableByID sets it back.
                                    pop.Enabled = CommandBarPopupEnableMode.DefaultEnabled;
                                    foreach (CommandBarButton btn in pop.GalleryControls)
                                    {
                                        _enabledRibbonStatus.Add(Convert.ToInt32(btn.IsEnabled));
                                        btn.DefaultEnabled = false;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    // Stops after the first tab carrying the add-in id.
                    break;
                }
        }

        /// <summary>
        /// Walks the controls in the same order as BackupRibbonState and advances count by the
        /// number of entries each control recorded, so the saved gallery states line up only if the
        /// tab is unchanged since the backup. Plain buttons and popup click buttons are re-enabled
        /// outright, and popups return to AlwaysDropDownEnabled; only gallery entries take their
        /// saved value. If a popup recorded [1, m, 1, 0, 1, 1], its entries read indices 2 to 5 and
        /// the second entry stays disabled.
        /// </summary>
        public void RestoreRibbonState()
        {
            string id = RibbonMenu.THIS_ADDIN_ID;
            // With no backup recorded, nothing changes, so a restore without a prior backup leaves
            // the ribbon as it is.
            if (_enabledRibbonStatus == null || _enabledRibbonStatus.Count == 0)
                return;
            int count = 0;
            foreach (RibbonTab tab in DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonTabs)
                if (tab.Id == id)
                {
                    foreach (RibbonGroup grp in tab.Groups)
                        foreach (CommandBarControl control in grp.Controls)
                        {
                            try
                            {
                                if (control is CommandBarButton)
                                {
                                    CommandBarButton btn = control as CommandBarButton;
                                    count++;
                                    btn.DefaultEnabled = true;
                                }
                                if (control is CommandBarGalleryPopup)
                                {
                                    CommandBarGalleryPopup pop = control as CommandBarGalleryPopup;
                                    pop.ClickButton.DefaultEnabled = true;
                                    count += 2;
                                    pop.Enabled = CommandBarPopupEnableMode.AlwaysDropDownEnabled;

                                    foreach (CommandBarButton btn in pop.GalleryControls)
                                    {
                                        btn.DefaultEnabled = Convert.ToBoolean(_enabledRibbonStatus[count++]);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                }
            // Clearing the list lets the next backup start again at index 0.
            _enabledRibbonStatus.Clear();
        }

        /// <summary>
        /// Sets the enabled state of the first control in the add-in's tab whose id matches, then
        /// returns at once. It checks plain buttons, popup click buttons and gallery entries in
        /// group order, and an unknown id changes nothing. Because a popup's click button carries
        /// the popup id, passing a POP_* id toggles the popup's main button.
        /// </summary>
        public void SetEnableByID(string ID, bool enable)
        {
            string id = RibbonMenu.THIS_ADDIN_ID;

            foreach (RibbonTab tab in DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonTabs)
            {
                if (tab.Id == id)
                {
                    foreach (RibbonGroup grp in tab.Groups)
                    {
                        foreach (CommandBarControl control in grp.Controls)
                        {
                            if (control is CommandBarButton)
                            {
                                CommandBarButton btn = control as CommandBarButton;
                                if (btn.Id == ID)
                                {
                                    btn.DefaultEnabled = enable;
                                    return;
                                }
                            }
                            if (control is CommandBarGalleryPopup)
                            {
                                CommandBarGalleryPopup pop = control as CommandBarGalleryPopup;
                                if (pop.ClickButton.Id == ID)
                                {
                                    pop.ClickButton.DefaultEnabled = enable;
                                    // Matching a popup or any of its entries also puts the popup
                                    // back into AlwaysDropDownEnabled, replacing a DefaultEnabled
                                    // mode left by BackupRibbonState.
                                    pop.Enabled = CommandBarPopupEnableMode.AlwaysDropDownEnabled;
                                    return;
                                }
                                foreach (CommandBarButton btn in pop.GalleryControls)
                                {
                                    if (btn.Id == ID)
                                    {
                                        btn.DefaultEnabled = enable;
                                        pop.Enabled = CommandBarPopupEnableMode.AlwaysDropDownEnabled;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// false records and disables the ribbon; true restores it. The work goes through Instance
        /// rather than this. Calls must alternate, because the backup list keeps growing until a
        /// restore clears it.
        /// </summary>
        public void EnableRibbon(bool enable)
        {
            if (!enable)
            {
                RibbonMenu.Instance.BackupRibbonState();
            }
            else
            {
                RibbonMenu.Instance.RestoreRibbonState();
            }
        }

        #endregion

    }
}
