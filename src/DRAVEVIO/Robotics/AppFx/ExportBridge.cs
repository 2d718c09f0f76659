//-----------------------------------------------------------------------------
// Module Name           : ExportBridge
// Description           : Export Operations and Tasks.
//-----------------------------------------------------------------------------

using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.PathEdit;
using DRAVEVIO.Robotics.Process.Simulation;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.AutoTest;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.AppFx
{
    /// <summary>
    /// Static entry points that turn CAM program groups and their operations into robot program
    /// files through the shared generator, and open the export dialogs; every call uses and changes
    /// the settings held by that one generator.
    /// </summary>
    public class ExportBridge
    {

        #region Fields

        private const string kPrefixCustom = "vNC_";

        #endregion

        /// <summary>
        /// Gets the Generator of Export
        /// </summary>
        public static RapidGenerator Generator
        {
            // Each call reads the generator from the CAMSetup singleton. The export path settings
            // that Export(CAMProgramGroup, bool) writes into it therefore stay in place for later
            // calls, including GenerateRapidFiles and the dialogs.
            get { return CAMSetup.Instance.RapidGenerator; }
        }

        private static void AddToNameTypeList(List<NameType> nameList, string name, string type)
        {
            // This is shorthand used by CheckDuplicateName to add one name and its category label
            // to the list checked for clashes.
            nameList.Add(new NameType(name, type));
        }

        #region public static string CheckDuplicateName(RapidGenerator generator, bool vcMode)
        /// <summary>
        /// Check the duplicate name
        /// </summary>
        public static string CheckDuplicateName(RapidGenerator generator, bool vcMode)
        {
            // The list pairs each reserved name with a category label, so a clash can name both
            // kinds. It holds the group and path prefixes, the module and routine names from the
            // user-defined export settings, and the ten speed data names.
            List<NameType> nameList = new List<NameType>();
            AddToNameTypeList(nameList, "Group_", "Group");
            AddToNameTypeList(nameList, "Path_", "Path");
            // The fields are set without calling new, which C# allows only for a struct, so
            // NameType is a value type and each Add stores a copy.
            NameType moduleNameItem;
            moduleNameItem.Name = generator._ExportSettings.exportUserDefinedAtts.ModuleName;
            moduleNameItem.Type = "Main Module Name";
            nameList.Add(moduleNameItem);
            NameType routineNameItem;
            routineNameItem.Name = generator._ExportSettings.exportUserDefinedAtts.RoutineName;
            routineNameItem.Type = "Main Routine Name";
            nameList.Add(routineNameItem);

            // The names vCN1 through vCN10 are registered as speed data, so a module or routine
            // name equal to any of them shows up as a duplicate.
            AddToNameTypeList(nameList, "vCN1", "Speed Data");
            AddToNameTypeList(nameList, "vCN2", "Speed Data");
            AddToNameTypeList(nameList, "vCN3", "Speed Data");
            AddToNameTypeList(nameList, "vCN4", "Speed Data");
            AddToNameTypeList(nameList, "vCN5", "Speed Data");
            AddToNameTypeList(nameList, "vCN6", "Speed Data");
            AddToNameTypeList(nameList, "vCN7", "Speed Data");
            AddToNameTypeList(nameList, "vCN8", "Speed Data");
            AddToNameTypeList(nameList, "vCN9", "Speed Data");
            AddToNameTypeList(nameList, "vCN10", "Speed Data");
            // The private Export treats any result other than string.Empty as a message to show,
            // and stops the export when it gets one.
            string strResult = RASyntaxChecker.CheckDuplicateName(nameList);
            return strResult;
        }
        #endregion

        #region public static void ShowTemplateFrm(RapidGenerator generator)
        /// <summary>
        /// Show the export template frm
        /// </summary>
        /// <param name="generator">Rapid generator</param>
        public static void ShowTemplateFrm(RapidGenerator generator)
        {
            // A station must be open before the template dialog can be shown. If none is open, the
            // user gets a warning and no form is created.
            if (!StationEntity.CheckStation())
            {
                MessageBox.Show(AppResources.TXT_WARNING_PLEASE_OPEN_STATION_FIRST);
                return;
            }

            // The dialog is modal, so this method returns only after the user closes the template
            // form.
            FrmExportTemplate frmTemplate = new FrmExportTemplate(generator);
            frmTemplate.ShowDialog();
        } 
        #endregion

        #region public static void ShowSettingFrm(RapidGenerator generator)
        /// <summary>
        /// Show the exprot setting frm
        /// </summary>
        /// <param name="generator">Rapid generator</param>
        public static void ShowSettingFrm(RapidGenerator generator)
        {
            // This is the same station guard as in ShowTemplateFrm. The settings form is not built
            // unless a station is open.
            if (!StationEntity.CheckStation())
            {
                MessageBox.Show(AppResources.TXT_WARNING_PLEASE_OPEN_STATION_FIRST);
                return;
            }
            FrmExportSettings frmSetting = new FrmExportSettings(generator);
            // The form gets the station settings before it is shown, so it can display and edit
            // them together with the generator's export settings.
            frmSetting.StationSetting = CAMSetup.Instance.StationSettings;
            frmSetting.ShowDialog();
        }
        #endregion

        #region public static bool CheckFolder(string path)
        /// <summary>
        /// Check the dir
        /// </summary>
        public static bool CheckFolder(string path)
        {
            // The check also creates the folder when it is missing, so calling it always leaves
            // the directory on disk.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Only the top level of the folder is searched. A .mod file in a subfolder does not
            // make the result false.
            string[] filename = Directory.GetFiles(path, "*.mod");
            if (filename.Length > 0)
            {                
                // A false result means the folder already holds at least one module file, and the
                // caller then asks the user before generating.
                return false;
            }

            return true;
        } 
        #endregion

        /// <summary>
        /// The method returns the warning text when a station, template or settings check fails,
        /// after showing it to the user. In every other case it returns null.
        /// </summary>
        private static string Export(RapidGenerator generator, PathConvertSettings settings)
        {
            string result = string.Empty;
            if (!StationEntity.CheckStation())
            {
                result = AppResources.TXT_WARNING_PLEASE_OPEN_STATION_FIRST;
                MessageBox.Show(result);
                return result;
            }
            // A template file name must be set before the settings are checked. A null, empty or
            // blank name stops the export here.
            if (string.IsNullOrWhiteSpace(generator.TemplateFileName))
            {
                result = AppResources.TXT_WARNING_EXPORT_TEMPLATE_ERROR;
                MessageBox.Show(result);
                return result;
            }
            // A non-null result from CheckSettings is treated as an error message: it is shown and
            // returned as it is.
            string settingError = ExportSettingHelper.CheckSettings(generator);

            if (settingError != null)
            {
                MessageBox.Show(settingError);
                return settingError;
            }
                
            bool allOperationsReady = true;
            string notReadyWarning = AppResources.TXT_WARNING_EXPORT_SOME_OPERATION_NOT_READY + '\n';
            DialogResult answer;

            if (allOperationsReady == false)
            {
                answer = MessageBox.Show(notReadyWarning, "Export", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                if (answer == DialogResult.Yes)
                {
                    return null;
                }
            }

            // The target folder is the base export folder joined with the module name. This is the
            // same path that GenerateRapidFiles later shows in the result dialog.
            string exportDir = Path.Combine(generator._ExportSettings.exportBaseAtts._fileFord, generator._ExportSettings.exportUserDefinedAtts.ModuleName);
            // CheckFolder runs before the duplicate-name check, so the folder is created even when
            // the export then stops because of a name clash.
            bool folderHasNoModules = CheckFolder(exportDir);
            string checkResult = CheckDuplicateName(generator, false);
            // A name clash is shown to the user, but the method returns null rather than the
            // message.
            if (checkResult != string.Empty)
            {
                MessageBox.Show(checkResult);
                return null;
            }

            if (!folderHasNoModules)
            {
                FrmCheckFolder dir = new FrmCheckFolder();

                 // When module files already exist, generation goes ahead only if the user answers
                 // Yes in the folder-check dialog.
                 if (dir.ShowDialog() == DialogResult.Yes)
                {

                    Generate(exportDir);
                }    
            }
            else
            {
                Generate(exportDir);
            }
            

            return null;
        }

        /// <summary>
        /// Every operation is recalculated before any of them is converted. The data is then
        /// gathered into one robot group and written in a single generator call.
        /// </summary>
        private static void Export(List<CAMOperation> operations, bool showResult)
        {
            if (operations.Count > 0)
            {
                foreach (CAMOperation camoperation in operations)
                {
                    MainClass.SimulationBridge.Recalculate(camoperation);
                }

                RobotGroupData rgData = new RobotGroupData();

                for (int i = 0; i < operations.Count; i++)
                {
                    CAMOperation camoperation = operations[i];
                    OperationData pathCollection = camoperation.GetOperationData();
                    // Example: an operation with OperationID 3 gets the name "Opeartion 3",
                    // spelled exactly as in the string literal.
                    pathCollection.OperationName = "Opeartion " + camoperation.OperationID;
                    camoperation.InsiteName = camoperation.Name;
                    pathCollection.ExportName = camoperation.ExportName;

                    // UpdateNodeNames runs after ExportName is assigned, so the node names are
                    // built from the operation's current export name.
                    pathCollection.UpdateNodeNames();

                    // An operation whose program parent is not a CAMProgramGroup is filed under
                    // program 0.
                    int pgId = (camoperation.ProgramParent is CAMProgramGroup) ? (camoperation.ProgramParent as CAMProgramGroup).ProgramID : 0;
                    // A separate ProgramGroupData is built for each operation. Two operations in
                    // the same program group therefore become two entries, both named after that
                    // group's ID.
                    ProgramGroupData pgData = new ProgramGroupData();

                    pgData.ProgName = "Program " + pgId;

                    pgData.ToolData = (camoperation.ToolParent as CAMTool).ToolData;
           
                    pgData.Add(pathCollection);

                    rgData.PathCollectionList.Add(pgData); 
                }

                GenerateRapidFiles(rgData, showResult);

                return;
            }
            MessageBox.Show("No CAMOperation Found!");
        }

        public static void ExportImpl(CAMProgramGroup group, bool showResult)
        {
            List<CAMOperation> tempOpers = new List<CAMOperation>();
            // Home moves are added only when the group enables them and has children. The head is
            // skipped if the first path already starts with a home position, and the tail is
            // skipped if the last path already ends with one.
            if (group.enableHome && group.Children.Count > 0)
            {
                CAMOperation firstOp = group.Children[0] as CAMOperation;
                if (firstOp.CAMPath[0].ProcessType != ProcessType.HomePosition)
                {
                    // Index 1 marks the home move at the head of the program; index 2 marks the
                    // one at the tail.
                    CAMInstructionNode homeHead = _CreateHomePositionInstruction(group, 1);
                    firstOp.CAMPath.Insert(0, homeHead);
                }
                
                CAMOperation lastOp = group.Children[group.Children.Count - 1] as CAMOperation;
                if (lastOp.CAMPath[lastOp.CAMPath.Count - 1].ProcessType != ProcessType.HomePosition)
                {
                    CAMInstructionNode homeTail = _CreateHomePositionInstruction(group, 2);
                    lastOp.CAMPath.Add(homeTail);
                }
            }

            // Each child is cast to CAMOperation. A child of another type adds null to the list.
            for (int i = 0; i < group.Children.Count; i++)
            {
                CAMOperation op = group.Children[i] as CAMOperation;
                tempOpers.Add(op);
            }

            // The try/finally makes the home-position cleanup below run even when Export throws.
            try
            {
                if (tempOpers.Count > 0)
                {
                    Export(tempOpers, showResult);
                }
                else
                {
                    MessageBox.Show("There is no operation under the selected startPG group.");
                }
            }
            finally
            {
                // This runs after the export, also when it fails, and takes out only a node that is
                // still a HomePosition at either end. A home position that the path already had
                // before the export is also removed here, because the check cannot tell it from an
                // added one.
                if (group.enableHome && group.Children.Count > 0)
                {
                    CAMOperation firstOp = group.Children[0] as CAMOperation;
                    if (firstOp.CAMPath[0].ProcessType == ProcessType.HomePosition)
                    {
                        firstOp.CAMPath.RemoveAt(0);
                    }

                    CAMOperation lastOp = group.Children[group.Children.Count - 1] as CAMOperation;
                    if (lastOp.CAMPath[lastOp.CAMPath.Count - 1].ProcessType == ProcessType.HomePosition)
                    {
                        lastOp.CAMPath.RemoveAt(lastOp.CAMPath.Count - 1);
                    } 
                }
            }
        }

        public static void Export(CAMProgramGroup group, bool showResult)
        {
            RsIrc5Controller resController = CAMSetup.Instance.StationSettings.Robot.Task.Parent as RsIrc5Controller;
            // Example: with SystemPath "C:\Sys" and a group named "G1", programRoot becomes
            // "C:\Sys\HOME\G1". GetFullPath also resolves any relative parts.
            string programRoot = System.IO.Path.GetFullPath(System.IO.Path.GetFullPath(resController.SystemPath + "\\HOME") + "\\" + group.Name);
            Generator._ExportSettings.exportBaseAtts._fileFord = programRoot;
            // This stores the same location as a relative path with forward slashes, for example
            // "HOME/G1/<ModuleName>".
            Generator._ExportSettings.exportUserDefinedAtts.FileFord = "HOME/" + group.Name + "/" + Generator._ExportSettings.exportUserDefinedAtts.ModuleName;
            // During test playback, the target folder is emptied first, so the files of earlier
            // runs do not affect the result.
            if (TestContext.Instance.Status == TestStatus.Playing)
            {
                TestHelper.Empty(Generator._ExportSettings.exportBaseAtts._fileFord);
            }
            ExportImpl(group, showResult);
            // The export is recorded for the test framework after ExportImpl returns. If the
            // export throws, nothing is recorded.
            TestContext.Instance.Record(new ExportRapidAction(Generator));
        }

        public static CAMInstructionNode _CreateHomePositionInstruction(CAMProgramGroup group, int i)
        {
            // The home pose comes from the group's hp field. MatM2MM takes the matrix by
            // reference, so it may rewrite the local copy before the target is built from it.
            DRAVEVIO.Robotics.Math.Matrix4 homeMatrix = group.hp.Pos;
            TargetInfoHelper.MatM2MM(ref homeMatrix);
            RobotTarget tar = new RobotTarget(homeMatrix, homeMatrix, 0d, 0);
            // Six robot joint values are cast to float, and six external axis values are copied as
            // they are.
            for (int j = 0; j < 6; j++)
            {
                tar.Joints[j] = (float)group.hp.Joints[j];
            }

            for (int j = 0; j < 6; j++)
            {
                tar.ExAxisValues[j] = group.hp.ExternalJoints[j];
            }

            Array.Copy(group.hp.Config, tar.Config, 0);

            RobotInstructionNode homeTail = new RobotInstructionNode(MoveType.JointTarget, tar, 0d);

            if (homeTail.Target1 != null)
            {
                // Example: with i = 1 the first target is named ExportName followed by "HP_1T1",
                // so the head and tail home targets get different names.
                homeTail.Target1.TargetName = homeTail.ExportName + "HP_" + i.ToString() + "T1";
            }
            if (homeTail.Target2 != null)
            {
                homeTail.Target2.TargetName = homeTail.ExportName + "HP_" + i.ToString() + "T2";
            }

            // ProcessType is set on the robot node and again on the wrapping CAMInstructionNode.
            // ExportImpl checks the wrapper's value to tell home nodes apart.
            homeTail.ProcessType = ProcessType.HomePosition;
            PosInfo posInfo = new PosInfo();
            CAMInstructionNode camNode = new CAMInstructionNode(homeTail, posInfo);

            CAMInstructionNode templateNode = null;

            // The break leaves only the inner loop. The search therefore goes on through later
            // operations, and templateNode ends up as the first ordinary node of the last
            // operation that has one.
            foreach (CAMOperation op in group.Children)
            {
                foreach (CAMInstructionNode node in op.CAMPath)
                {
                    if (node.ProcessType != ProcessType.HomePosition &&
                        node.ProcessType != ProcessType.ChangeToolHomePosition)
                    {
                        templateNode = node;
                        break;
                    }
                }
            }

            camNode.MotionType = MoveType.JointTarget;
            camNode.ProcessType = ProcessType.HomePosition;
            // The home move takes its user-defined attributes and speed from the template node. If
            // no ordinary node exists, it keeps its defaults.
            for (int j = 0; templateNode != null && j < templateNode.UDEAttList.Count; j++)
            {
                camNode.UDEAttList.Add(templateNode.UDEAttList[j]);
            }
            if (templateNode != null)
            {
                camNode.SpeedInfo = templateNode.SpeedInfo;
                camNode.Speed = templateNode.Speed;
                camNode.SpeedName = templateNode.SpeedName;
            }

            return camNode;
        }

        #region private static void Generate(string exportDir)
        private static void Generate(string exportDir)
        {
        } 
        #endregion

        public static void GenerateRapidFiles(RobotGroupData rgData, bool showResult)
        {
            // The system and user event folders are set on the generator before every generation,
            // so changes to them between exports are picked up.
            Generator.EventSystemPath = EventsHelper.GetSysEventDir();
            Generator.EventUserPath = EventsHelper.GetUserEventDir();
            // The custom speed list from the preferences is passed in on every call, so the
            // generated speed data follows the current preferences.
            Generator.GenerateRapid(CAMSetup.Instance.StationSettings, rgData, CAMSetup.Instance.Preferences.CustomSpeedList);

            if (showResult)
            {
                string result = ExportHelper.ExportResult(Generator);
                // The path shown to the user is the base export folder joined with the module
                // name, the same form as the exportDir used by the private Export.
                string filePath = Path.Combine(Generator._ExportSettings.exportBaseAtts._fileFord, Generator._ExportSettings.exportUserDefinedAtts.ModuleName);
                FrmExportResult frmResult = new FrmExportResult(result, filePath);
                frmResult.ShowDialog();
            }
        }

        public static void GenerateVCRapidFiles(ProgramGroupData pgData)
        {
            Generator.EventSystemPath = EventsHelper.GetSysEventDir();
            Generator.EventUserPath = EventsHelper.GetUserEventDir();

            // For VC output, the target folder, module name and entry point come from
            // SimulationGlobal, not from the export settings.
            Generator.GenerateVCRapid(CAMSetup.Instance.StationSettings, pgData, CAMSetup.Instance.Preferences.CustomSpeedList,
                SimulationGlobal.VCFileFolder, SimulationGlobal.VCModulename, SimulationGlobal.VCEntryPoint);
        }
    }
}
