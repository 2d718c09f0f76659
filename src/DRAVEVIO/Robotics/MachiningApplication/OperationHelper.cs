using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>Making work objects, programs, tools and operations, and finding operation templates.</summary>
    public static class OperationHelper
    {
        /// <summary>A work object under the geometry root with the default safe plane of the preferences.</summary>
        public static CAMWorkobject CreateWobj(string name)
        {
            CAMSetup setup = CAMSetup.Instance;
            CAMWorkobject wobj = new CAMWorkobject(setup.GeomRoot);
            wobj.Name = SyntaxChecker.GetUniqueCAMName(name);
            wobj.SafePlaneHeight = setup.Preferences.SafePlaneDefaultHeight;
            wobj.SafePlaneWithdrawDistance = setup.Preferences.SafePlaneDefaultLengthOfMoveL;
            return wobj;
        }

        /// <summary>A program under the program root, with the next program ID.</summary>
        public static CAMProgramGroup CreateProgram(string name)
        {
            CAMSetup setup = CAMSetup.Instance;
            return new CAMProgramGroup(setup.ProgramRoot, SyntaxChecker.GetUniqueCAMName(name));
        }

        /// <summary>The tool of that name, else a new one from the tool library's template of that name; null when there is neither.</summary>
        public static CAMTool FindOrCrateTool(string name)
        {
            CAMSetup setup = CAMSetup.Instance;
            CAMTool tool = setup.ToolRoot.Children.OfType<CAMTool>().FirstOrDefault(t => t.Name == name);
            if (tool != null)
            {
                return tool;
            }
            ToolTemplate template = setup.ToolLib.FindTemplate(name);
            return template == null ? null : template.CreateTool(setup.ToolRoot);
        }

        /// <summary>The track the robot stands on, if the station settings have one.</summary>
        public static RsMechanicalUnit GetTrack()
        {
            return CAMSetup.Instance.StationSettings.Track;
        }

        /// <summary>
        /// For a cutter that machines with its side and a tilted or parallel tool axis: the work
        /// angle that lays the cutter's profile onto the part at its contact height, to the side the
        /// operation's contact is on.
        /// </summary>
        public static void SetWorkAngleAsDefault(CAMOperation op)
        {
            CAMTool tool = op.ToolParent as CAMTool;
            if (tool != null && tool.SideMachining && (op.ToolAxis == ToolAxisType.WorkingAngle || op.ToolAxis == ToolAxisType.Parallel))
            {
                double angle = tool.GetIncludeAngle(tool.ContactHValue);
                op.WorkAngle = op.CCWDirection ? angle : -angle;
            }
        }

        private static string SysOprTemDir()
        {
            return Path.Combine(CAMSetup.AppDir ?? string.Empty, "System Library", "System Operation Template Library");
        }

        /// <summary>The user's operation template folder, made when missing.</summary>
        public static string GetUserOprTemDir()
        {
            string dir = Path.Combine(RSHelper.GetRSHomeFolder(), "User Library", "User Operation Template Library");
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The operation templates: the system's, then the user's.</summary>
        public static IEnumerable<string> GetOprTems()
        {
            List<string> files = new List<string>();
            foreach (string dir in new[] { SysOprTemDir(), GetUserOprTemDir() })
            {
                if (Directory.Exists(dir))
                {
                    files.AddRange(Directory.GetFiles(dir, "*.xml").OrderBy(f => f));
                }
            }
            return files;
        }

        /// <summary>The template file of that name: the user's when there is one, else the system's.</summary>
        public static string GetTemplatePath(string fileName)
        {
            string user = Path.Combine(GetUserOprTemDir(), fileName);
            return File.Exists(user) ? user : Path.Combine(SysOprTemDir(), fileName);
        }

        /// <summary>
        /// The robot-path operations of handed-over seams: for each geometry, its curves are
        /// generated and an operation is made in its program with the tool and template of its
        /// rule, then generated. Progress goes from start to end (fractions of the whole job).
        /// </summary>
        public static void CreateOperations(DummyGeometryCollection collection, BackgroundWorker worker, double start, double end)
        {
            ProcessRuleMap rules = ProcessRuleMap.Load();
            int count = collection.Geometries.Count, done = 0;
            foreach (DummyGeometry geom in collection.Geometries)
            {
                geom.Name = SyntaxChecker.GetUniqueCAMName(string.Format("BG{0}_S{1}_RobGeo", geom.BoxId, geom.SeamId));
                geom.GenerateGeometry();
                ProcessRule rule = rules == null ? null : rules.Rules.Find(r => r.Identify == geom.RuleName);
                CAMTool tool = rule == null ? null : FindOrCrateTool(rule.ToolName);
                if (tool == null)
                {
                    RALogger.Error("Cannot find the operation generation rule for {0}", geom.RuleName);
                }
                else
                {
                    CAMOperation op = LoadTemplate(rule) ?? new FixedContactPointOperation();
                    op.Name = SyntaxChecker.GetUniqueCAMName(string.Format("BG{0}_S{1}_RobOpr", geom.BoxId, geom.SeamId));
                    op.GeomParent = geom;
                    op.ToolParent = tool;
                    op.ProgramParent = geom.Program;
                    op.AcceptAdd();
                    int state = op.GenerateOperation();
                    if (state != 0)
                    {
                        RALogger.Error("Generate {0} failed: {1}", op.Name, state);
                    }
                }
                done++;
                if (worker != null && worker.WorkerReportsProgress)
                {
                    worker.ReportProgress((int)(100 * (start + (end - start) * done / count)));
                }
            }
        }

        private static CAMOperation LoadTemplate(ProcessRule rule)
        {
            return Persistence.LoadXml<CAMObject>(Path.Combine(ProcessRuleMap.GetFBWOperationTemplateDir(), rule.OperationTemplatePath ?? string.Empty)) as CAMOperation;
        }
    }

    /// <summary>Which tool and operation template make the operation of a handed-over seam, by its rule name.</summary>
    public class ProcessRule
    {
        public string Identify { get; set; }

        public string ToolName { get; set; }

        /// <summary>The template file, relative to the operation template folder of the rules.</summary>
        public string OperationTemplatePath { get; set; }
    }

    /// <summary>The rules for handed-over seams, read from the rule folder beside the add-in.</summary>
    public class ProcessRuleMap
    {
        public ProcessRuleMap()
        {
            Rules = new List<ProcessRule>();
        }

        public List<ProcessRule> Rules { get; set; }

        public static string GetFBWOperationTemplateDir()
        {
            return Path.Combine(CAMSetup.AppDir ?? string.Empty, "System Library", "FBW Operation Template Library");
        }

        /// <summary>The rules of ProcessRuleMap.xml in the rule folder, or null when there is no readable file.</summary>
        public static ProcessRuleMap Load()
        {
            return Persistence.LoadXml<ProcessRuleMap>(Path.Combine(GetFBWOperationTemplateDir(), "ProcessRuleMap.xml"));
        }
    }

    /// <summary>Turning targets for the path optimizer.</summary>
    public static class TargetOptimizer
    {
        /// <summary>Turns the frame by angle (radians) about its own axis, in place.</summary>
        public static void RotateMatrixLocal(ref Matrix4 matrix, Axis axis, double angle)
        {
            matrix.Rotate(matrix.Translation, matrix.GetAxisVector(axis), angle);
        }
    }

    /// <summary>Checks of the RAPID export settings.</summary>
    public static class ExportSettingHelper
    {
        /// <summary>The lines a module needs besides its instructions: its head and end lines.</summary>
        private const int kModuleFrameLines = 4;

        /// <summary>A line limit must leave room for at least one instruction in a module.</summary>
        public static bool m_boxMaxLine_Check(string text)
        {
            int value;
            return int.TryParse(text, out value) && value > kModuleFrameLines;
        }

        /// <summary>A size limit (KB) must be a whole positive number.</summary>
        public static bool m_boxMaxSize_Check(string text)
        {
            int value;
            return int.TryParse(text, out value) && value > 0;
        }

        /// <summary>Null when the generator's settings can be exported, else what is wrong with them.</summary>
        public static string CheckSettings(RapidGenerator generator)
        {
            ExportUserDefinedAtts atts = generator._ExportSettings.exportUserDefinedAtts;
            string limit = atts.Max.ToString();
            if (atts.MaxType == (int)enumMaxType.MAXLINE ? !m_boxMaxLine_Check(limit) : !m_boxMaxSize_Check(limit))
            {
                return atts.MaxType == (int)enumMaxType.MAXLINE ? Resources.TXT_WARNING_MAX_LINE_ERROR : Resources.TXT_WARNING_MAX_SIZE_ERROR;
            }
            string error = RASyntaxChecker.Check(InputType.ModuleRoutine, atts.ModuleName);
            if (error != string.Empty)
            {
                return Resources.TXT_WARNING_MODULE_ERROR + "( " + atts.ModuleName + " ), " + error + ".";
            }
            error = RASyntaxChecker.Check(InputType.ModuleRoutine, atts.RoutineName);
            if (error != string.Empty)
            {
                return Resources.TXT_WARNING_ROUTINE_ERROR + "( " + atts.RoutineName + " ), " + error + ".";
            }
            return null;
        }
    }
}
