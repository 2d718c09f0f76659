using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Routine;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>005 Process.Machining, export side: RAPID modules from a robot path, rule libraries, settings, name checks.</summary>
    public class MachiningExportTests : IDisposable
    {
        /// <summary>
        /// A fresh instance per test gives each test its own export folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "MachiningExportTests_" + Guid.NewGuid().ToString("N"));
        private TestStation _s;
        private RsToolData _tool;
        private RsWorkObject _wobj;

        public MachiningExportTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>The test station with a milling tool and a work object on a table, both declared in the task.</summary>
        private StationSetting OpenStation()
        {
            // The tool frame's 0.2 m in Z is exported as 200, and the table frame's (0.5, 0, 0.1)
            // as [500,0,100].
            _s = TestStation.Open();
            _tool = new RsToolData("tMill");
            _tool.Frame.Matrix = new Matrix4(new Vector3(0, 0, 0.2));
            _wobj = new RsWorkObject("wTable");
            _wobj.UserFrame.Matrix = new Matrix4(new Vector3(0.5, 0, 0.1));
            _s.Task.AddDataDeclaration(_tool);
            _s.Task.AddDataDeclaration(_wobj);
            _s.Task.ActiveTool = _s.Tool;
            _s.Task.ActiveWorkObject = _s.WorkObject;
            return new StationSetting();
        }

        private static RobotTarget Target(string name, double x, double y, double z)
        {
            // Positions are written as given, so p12 comes out as [12,5,100]. The identity
            // orientation is [1,0,0,0], and the invalid external axis value prints as 9E9.
            RobotTarget t = new RobotTarget(new Matrix4(new Vector3(x, y, z)), Matrix4.Identity, RobotTarget.INVALID_EXAXIS_VALUE, 0);
            t.TargetName = name;
            return t;
        }

        private static RobotInstructionNode Move(MoveType type, string name, double x, double speed)
        {
            // All moves lie at y 0 and z 100, so x alone tells them apart.
            return new RobotInstructionNode(type, Target(name, x, 0, 100), speed);
        }

        /// <summary>A home move to joint values, as the export adds one before and after a program group.</summary>
        private static RobotInstructionNode Home(int i)
        {
            // Its speed of 200 matches p10, so it shares vNC1. As a HomePosition node it is
            // written into the main module as a MoveAbsJ to a jointtarget.
            RobotInstructionNode home = Move(MoveType.JointTarget, "Instruction_HP_" + i + "T1", 0, 200);
            home.ProcessType = ProcessType.HomePosition;
            return home;
        }

        /// <summary>Program 1 with two operations on the table; the first has five moves, one circular.</summary>
        private RobotGroupData Group(params RobotInstructionNode[] extra)
        {
            OperationData op1 = new OperationData { OperationName = "Opeartion 1", ExportName = "Op1", WorkObject = _wobj };
            op1.RobotPath.Add(Move(MoveType.Joint, "p10", 10, 200));
            op1.RobotPath.Add(Move(MoveType.Linear, "p11", 11, 50));
            op1.RobotPath.Add(new RobotInstructionNode(MoveType.Circular, Target("p12", 12, 5, 100), Target("p13", 13, 0, 100), 50));
            op1.RobotPath.Add(Move(MoveType.Linear, "p14", 14, 50));
            op1.RobotPath.Add(Move(MoveType.Linear, "p15", 15, 50));
            OperationData op2 = new OperationData { OperationName = "Opeartion 2", ExportName = "Op2", WorkObject = _wobj };
            op2.RobotPath.Add(Move(MoveType.Linear, "p20", 20, 50));
            // Extra needs two nodes. The first goes before op1's moves and the second after op2's.
            if (extra.Length > 0)
            {
                op1.RobotPath.Insert(0, extra[0]);
                op2.RobotPath.Add(extra[1]);
            }
            // The export takes the group number from the name. "Program 1" becomes 001 in the
            // sub-module names, and a name without a number stops the export.
            ProgramGroupData program = new ProgramGroupData { ProgName = "Program 1", ToolData = _tool };
            program.Add(op1);
            program.Add(op2);
            RobotGroupData group = new RobotGroupData();
            group.PathCollectionList.Add(program);
            return group;
        }

        private RapidGenerator Generator()
        {
            RapidGenerator generator = new RapidGenerator();
            generator._ExportSettings.exportBaseAtts._fileFord = _dir;
            // "part-1" gives the module name "Main_part_1".
            generator.SetCNCFileName("part-1");
            return generator;
        }

        private string[] Lines(params string[] path)
        {
            // Trimmed, so indentation does not affect the comparisons.
            return File.ReadAllLines(Path.Combine(_dir, Path.Combine(path))).Select(l => l.Trim()).ToArray();
        }

        [Fact]
        public void GenerateRapid_WritesTheMainModuleAndItsTargetModule()
        {
            StationSetting settings = OpenStation();
            RapidGenerator generator = Generator();
            generator._ExportSettings.exportUserDefinedAtts.Split = false;

            List<string> modules = generator.GenerateRapid(settings, Group(), new List<Speedinfo>());

            Assert.Equal(new[] { "Main_part_1", "TargetDef" }, modules);
            string[] main = Lines("Main_part_1", "Main_part_1.mod");
            Assert.Equal("MODULE Main_part_1", main[0]);
            Assert.Contains("PERS wobjdata wTable := [FALSE,TRUE,\"\",[[500,0,100],[1,0,0,0]],[[0,0,0],[1,0,0,0]]];", main);
            Assert.Contains(main, l => l.StartsWith("PERS tooldata tMill := [TRUE,[[0,0,200],[1,0,0,0]]"));
            // Speeds are numbered by first use: 200 becomes vNC1 and 50 becomes vNC2.
            Assert.Contains("VAR speeddata vNC1 := [200,500,5000,50];", main);
            Assert.Contains("VAR speeddata vNC2 := [50,500,5000,50];", main);
            Assert.Contains("PERS string FilePath:=\"HOME/Main_part_1\";", main);
            int proc = Array.IndexOf(main, "PROC Main()");
            Assert.Equal(new[]
            {
                "Load\\Dynamic, FilePath\\File:=\"TargetDef.mod\";",
                "MoveJ p10,vNC1,customized_zone,tMill\\WObj:=wTable;",
                "MoveL p11,vNC2,customized_zone,tMill\\WObj:=wTable;",
                "MoveC p12,p13,vNC2,customized_zone,tMill\\WObj:=wTable;",
                "MoveL p14,vNC2,customized_zone,tMill\\WObj:=wTable;",
                "MoveL p15,vNC2,customized_zone,tMill\\WObj:=wTable;",
                "MoveL p20,vNC2,customized_zone,tMill\\WObj:=wTable;",
                "UnLoad FilePath\\File:=\"TargetDef.mod\";",
                "ENDPROC",
                "ENDMODULE",
            }, main.Skip(proc + 1));

            string[] targets = Lines("Main_part_1", "TargetDef.mod");
            Assert.Equal("MODULE TargetDef", targets[0]);
            // The seven targets are p10, p11, p12, p13, p14, p15 and p20.
            Assert.Equal(7, targets.Count(l => l.StartsWith("CONST robtarget ")));
            Assert.Contains("CONST robtarget p12:=[[12,5,100],[1,0,0,0],[0,0,0,0],[9E9,9E9,9E9,9E9,9E9,9E9]];", targets);
            Assert.Equal("ENDMODULE", targets.Last());
            Assert.Contains("Main_part_1.mod", generator.ExportResult());
        }

        [Fact]
        public void GenerateRapid_SplitsOperationsIntoSubModulesAtTheLineLimitAndLiftsHomeMovesIntoTheMain()
        {
            StationSetting settings = OpenStation();
            RapidGenerator generator = Generator();
            // Six lines a module, less the four head and end lines of the default rules: two moves each.
            generator._ExportSettings.exportUserDefinedAtts.Max = 6;

            List<string> modules = generator.GenerateRapid(settings, Group(Home(1), Home(2)), new List<Speedinfo>());

            // Named Group_<program>_<operation>_<part>. Operation 1's five moves take three parts,
            // and operation 2's one move takes one.
            string[] subs = { "Group_001_001_000", "Group_001_001_001", "Group_001_001_002", "Group_001_002_000" };
            // The main module comes first, then the sub-modules, then one TargetDef module per
            // sub-module in the same order.
            Assert.Equal(new[] { "Main_part_1" }.Concat(subs).Concat(subs.Select(n => "TargetDef" + n)), modules);
            Assert.Equal(new[] { "MODULE Group_001_001_001", "PROC Path_001_001_001()", "MoveL p11,vNC2,customized_zone,tMill\\WObj:=wTable;", "MoveC p12,p13,vNC2,customized_zone,tMill\\WObj:=wTable;", "ENDPROC", "ENDMODULE" },
                Lines("Main_part_1", "Group_001_001_001.mod"));
            Assert.Equal(new[] { "MODULE TargetDefGroup_001_001_001", "CONST robtarget p11:=[[11,0,100],[1,0,0,0],[0,0,0,0],[9E9,9E9,9E9,9E9,9E9,9E9]];", "CONST robtarget p12:=[[12,5,100],[1,0,0,0],[0,0,0,0],[9E9,9E9,9E9,9E9,9E9,9E9]];", "CONST robtarget p13:=[[13,0,100],[1,0,0,0],[0,0,0,0],[9E9,9E9,9E9,9E9,9E9,9E9]];", "ENDMODULE" },
                Lines("Main_part_1", "TargetDefGroup_001_001_001.mod"));
            // The inserted home move does not stay in the operation's first sub-module.
            Assert.DoesNotContain(Lines("Main_part_1", "Group_001_001_000.mod"), l => l.Contains("HP"));

            string[] main = Lines("Main_part_1", "Main_part_1.mod");
            Assert.Contains("CONST jointtarget Instruction_HP_1T1:=[[0,0,0,0,0,0],[9E9,9E9,9E9,9E9,9E9,9E9]];", main);
            // The FOR loop in Main walks these suffixes. "Path"+SubFiles{i} names the routine that
            // each sub-module holds.
            Assert.Contains("PERS string SubFiles{4} := [\"_001_001_000\",\"_001_001_001\",\"_001_001_002\",\"_001_002_000\"];", main);
            int proc = Array.IndexOf(main, "PROC Main()");
            // Home 1 runs before the loop and home 2 after it, at proc+9.
            Assert.Equal("MoveAbsJ Instruction_HP_1T1\\NoEOffs,vNC1,customized_zone,tMill\\WObj:=wTable;", main[proc + 1]);
            Assert.Equal("FOR i FROM 1 TO 4 DO", main[proc + 2]);
            Assert.Equal("%\"Path\"+SubFiles{i}%;", main[proc + 5]);
            Assert.Equal("MoveAbsJ Instruction_HP_2T1\\NoEOffs,vNC1,customized_zone,tMill\\WObj:=wTable;", main[proc + 9]);
        }

        [Fact]
        public void GenerateRapid_StopsWhenAProgramNameHasNoNumber()
        {
            StationSetting settings = OpenStation();
            RobotGroupData group = Group();
            group.PathCollectionList[0].ProgName = "Program one";

            // A program name without a number gives null rather than an exception.
            Assert.Null(Generator().GenerateRapid(settings, group, new List<Speedinfo>()));
        }

        [Fact]
        public void GenerateVCRapid_WritesTheSimulationModuleIntoTheControllerHomeAndKeepsTheStoredSettings()
        {
            // Set only while the station opens. The finally block clears it even if opening
            // throws, so later tests do not read it.
            System.Environment.SetEnvironmentVariable("DRAVEVIO_VC_HOME", _dir);
            StationSetting settings;
            try
            {
                settings = OpenStation();
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("DRAVEVIO_VC_HOME", null);
            }
            string home = Path.Combine(((RsIrc5Controller)_s.Task.Parent).SystemPath, "HOME", "SIMRAPID");
            Directory.CreateDirectory(home);
            RapidGenerator generator = Generator();

            List<string> modules = generator.GenerateVCRapid(settings, Group().PathCollectionList[0], new List<Speedinfo>(), home, "mPpTempSim", "mppSim");

            // Here parts are numbered without the program index. The given module name replaces
            // Main_part_1.
            Assert.Equal(new[] { "mPpTempSim", "Group_000_000", "Group_001_000", "TargetDefGroup_000_000", "TargetDefGroup_001_000" }, modules);
            string[] main = File.ReadAllLines(Path.Combine(home, "mPpTempSim.mod")).Select(l => l.Trim()).ToArray();
            Assert.Equal("MODULE mPpTempSim", main[0]);
            Assert.Contains("PROC mppSim()", main);
            // Inside the RAPID string literal, each backslash of the home path is doubled.
            Assert.Contains("Load\\Dynamic, \"" + home.Replace("\\", "\\\\") + "\"\\File:=\"Group\"+SubFiles{i}+\".mod\";", main);
            Assert.Contains("PROC Path_001_000()", File.ReadAllLines(Path.Combine(home, "Group_001_000.mod")).Select(l => l.Trim()));
            // The simulation export leaves the stored module name and the default line limit of
            // 2000 unchanged.
            Assert.Equal("Main_part_1", generator._ExportSettings.exportUserDefinedAtts.ModuleName);
            Assert.Equal(2000, generator._ExportSettings.exportUserDefinedAtts.Max);
        }

        [Fact]
        public void GenerateRapid_WritesUserDefinedElementsByTheirRuleAndDeclaresUsedProcessParameters()
        {
            StationSetting settings = OpenStation();
            // The shipped default rules, extended and saved under the same file name into
            // TemplateDir, so the generator reads this copy.
            ExportRuleLibrary library = ExportRuleLibraryBuilder.BuildInitLibrary(ExportRuleLibraryBuilder.SystemExportLibraryDir, "Default_Export_Rules_Library.xml");
            ExportInstruction line = new ExportInstruction { _Instruction = "SetDO %Signal, %value;" };
            line._udeparas.Add(new ExportPara { _paraStr = "%Signal", _behavior = "signal" });
            line._udeparas.Add(new ExportPara { _paraStr = "%value", _behavior = "value" });
            // The rule is matched through _UDEbehavior against the UDE's name. %Signal takes the
            // value of the "signal" att, and %value takes the UDE's own value "1".
            ExportRule rule = new ExportRule { _name = "Set output", _behavior = "UDE", _UDEbehavior = "SetOutput" };
            rule._UDEinstructions.Add(line);
            library._rules.Add(rule);
            XMLSerializer<ExportRuleLibrary>.Save(library, Path.Combine(_dir, "Default_Export_Rules_Library.xml"));
            ProcessParameterLibrary parameters = new ProcessParameterLibrary
            {
                ParameterTypes = new List<ParameterType> { new ParameterType { Name = "feed", Statement = "PERS num %Name := %Value;" } },
                Parameters = new List<ProcessParameter> { new ProcessParameter("feed", "fFinish", "0.2"), new ProcessParameter("feed", "fRough", "0.5") },
            };
            // Read from TemplateDir next to the rule library. Statement gets %Name and %Value
            // filled in from each parameter.
            XMLSerializer<ProcessParameterLibrary>.Save(parameters, Path.Combine(_dir, "ProcessParameters.xml"));
            RapidGenerator generator = Generator();
            generator.TemplateDir = _dir;
            generator._ExportSettings.exportUserDefinedAtts.Split = false;
            RobotGroupData group = Group();
            // Operation 2's first node, p20.
            RobotInstructionNode node = group.PathCollectionList[0][1].RobotPath[0];
            node.AddUDE(new UDE("SetOutput", "1", new List<UDEAtt> { new UDEAtt("signal", "doSpindle") }));
            node.AddUDEAtt(new UDEAtt("feed", "fFinish"));

            generator.GenerateRapid(settings, group, new List<Speedinfo>());

            string[] main = Lines("Main_part_1", "Main_part_1.mod");
            // The UDE line is written directly before the move of the node that carries it.
            Assert.Equal("SetDO doSpindle, 1;", main[Array.IndexOf(main, "MoveL p20,vNC2,customized_zone,tMill\\WObj:=wTable;") - 1]);
            Assert.Contains("PERS num fFinish := 0.2;", main);
            // Only parameters named on some node are declared.
            Assert.DoesNotContain("PERS num fRough := 0.5;", main);
        }

        [Fact]
        public void GenerateRapid_ReadsTheChosenTemplate()
        {
            StationSetting settings = OpenStation();
            ExportRuleLibrary library = ExportRuleLibraryBuilder.BuildInitLibrary(ExportRuleLibraryBuilder.SystemExportLibraryDir, "Default_Export_Rules_Library.xml");
            // %ModuleName in the file head is filled with the module name.
            library._rules.Find(r => r._behavior == "FILEHEAD")._instructions[0]._Instruction = "MODULE %ModuleName(SYSMODULE)";
            XMLSerializer<ExportRuleLibrary>.Save(library, Path.Combine(_dir, "Mill_Export_Rules_Library.xml"));
            RapidGenerator generator = Generator();
            generator.TemplateDir = _dir;
            generator.TemplateFileName = "Mill_Export_Rules_Library.xml";
            generator._ExportSettings.exportUserDefinedAtts.Split = false;

            generator.GenerateRapid(settings, Group(), new List<Speedinfo>());

            Assert.Equal("MODULE Main_part_1(SYSMODULE)", Lines("Main_part_1", "Main_part_1.mod")[0]);
        }

        [Fact]
        public void ExportRuleLibraryBuilder_TellsRuleFilesFromOtherFiles()
        {
            string xml = Path.Combine(_dir, "ProcessParameters.xml");
            XMLSerializer<ProcessParameterLibrary>.Save(new ProcessParameterLibrary(), xml);
            string yml = Path.Combine(_dir, "Mill_Export_Rules_Library.yml");
            File.WriteAllText(yml, "Rules:\n  Group:\n    Instruction: \"MODULE m\\nENDMODULE\"\n");
            string notYml = Path.Combine(_dir, "Notes.yml");
            File.WriteAllText(notYml, "- one\n- two\n");
            // Taken before the calls, so that only the messages they log are counted.
            int logged = Logger.Messages.Count;

            Assert.True(ExportRuleLibraryBuilder.CheckExportLibrary(Path.Combine(ExportRuleLibraryBuilder.SystemExportLibraryDir, "Default_Export_Rules_Library.xml")));
            // A valid XML file of another type is not a rule library.
            Assert.False(ExportRuleLibraryBuilder.CheckExportLibrary(xml));
            Assert.True(ExportRuleLibraryBuilder.CheckYAMLExportLibrary(yml));
            // A YAML list without the Rules mapping is rejected.
            Assert.False(ExportRuleLibraryBuilder.CheckYAMLExportLibrary(notYml));
            // A missing file gives null. The directory is still created, and exactly one error is
            // logged.
            Assert.Null(ExportRuleLibraryBuilder.BuildInitLibrary(Path.Combine(_dir, "new"), "Missing.xml"));
            Assert.True(Directory.Exists(Path.Combine(_dir, "new")));
            Assert.Equal(LogMessageSeverity.Error, Logger.Messages.Skip(logged).Single().Severity);
        }

        [Fact]
        public void ExportSettings_SavedInTheStationAreLoadedBack()
        {
            OpenStation();
            RapidGenerator generator = Generator();
            ExportUserDefinedAtts user = generator._ExportSettings.exportUserDefinedAtts;
            user.MaxType = (int)enumMaxType.MAXSIZE;
            user.Speed = new Speedinfo("vFast", 800, 200);
            user.FileFord = "HOME/Cell/Main_part_1";

            // The stored settings carry the names derived from "part-1". Max keeps its default of
            // 2000.
            RASerializerHelper.SaveObjectToStation("ExportSettings", typeof(ExportSettings), generator._ExportSettings);
            ExportSettings loaded = (ExportSettings)RASerializerHelper.LoadObjectFromStation("ExportSettings", typeof(ExportSettings));

            Assert.Equal("Main_part_1", loaded.exportUserDefinedAtts.ModuleName);
            Assert.Equal("SubPath_part_1", loaded.exportUserDefinedAtts.SubRoutineName);
            Assert.Equal(2000, loaded.exportUserDefinedAtts.Max);
            Assert.Equal((int)enumMaxType.MAXSIZE, loaded.exportUserDefinedAtts.MaxType);
            Assert.Equal("VAR speeddata vFast := [800,200,5000,50];", loaded.exportUserDefinedAtts.Speed.ToString());
            Assert.Equal(user.ZONE.ToString(), loaded.exportUserDefinedAtts.ZONE.ToString());
            Assert.Equal("HOME/Cell/Main_part_1", loaded.exportUserDefinedAtts.FileFord);
        }

        [Fact]
        public void RASyntaxChecker_AcceptsRapidNamesAndRejectsOthersWithTheirReason()
        {
            TestStation.Open();

            Assert.Equal(string.Empty, RASyntaxChecker.Check(InputType.ModuleRoutine, "Main_part_1"));
            Assert.Equal(string.Empty, RASyntaxChecker.Check(InputType.String, "vNC1"));
            // A name must not start with a digit.
            Assert.Equal(Resources.TXT_INVALIDINPUTERROR_FORMATERROR, RASyntaxChecker.Check(InputType.ModuleRoutine, "1Main"));
            Assert.Equal(Resources.TXT_INVALIDINPUTERROR_INVALIDCHAR, RASyntaxChecker.Check(InputType.ToolName, "t-Mill"));
            // At 33 characters the name passes RAPID's 32-character limit.
            Assert.Equal(Resources.TXT_INVALIDINPUTERROR_TOOLONG, RASyntaxChecker.Check(InputType.GroupName, new string('g', 33)));
            // Whitespace alone counts as empty.
            Assert.Equal(Resources.TXT_INVALIDINPUTERROR_EMPTYSTRING, RASyntaxChecker.Check(InputType.PathName, " "));
            Assert.Equal(string.Empty, RASyntaxChecker.Check(InputType.GeneralString, "any text"));
            Assert.Equal(string.Empty, RASyntaxChecker.CheckDuplicateName(new List<NameType> { new NameType("tMill", "Tool Data"), new NameType("wTable", "Work Object") }));
            Assert.NotEqual(string.Empty, RASyntaxChecker.CheckDuplicateName(new List<NameType> { new NameType("Path_1", "Operation"), new NameType("path", "Path") }));
        }

        /// <summary>An object read through dynamic, like the process information the script export is given.</summary>
        private static object Info(params object[] members)
        {
            // Members come as name and value pairs, so an odd count would index past the end.
            IDictionary<string, object> info = new System.Dynamic.ExpandoObject();
            for (int i = 0; i < members.Length; i += 2)
            {
                info[(string)members[i]] = members[i + 1];
            }
            return info;
        }

        [Fact]
        public void RAPIDHelper_TellsAnEmptySelectedProgram()
        {
            object processInfo = Info("ProgramCollection", Info("Data", new List<object>
            {
                Info("ProperName", "Prog1", "OperationList", Info("Data", new List<object>())),
                Info("ProperName", "Prog2", "OperationList", Info("Data", new List<object> { 1 })),
            }));
            RAPIDHelper helper = new RAPIDHelper();

            // Prog1 has no operations, while Prog2 has one.
            Assert.True(helper.IsSelectedProgEmpty(new ExportParam { SelectedProg = "Prog1" }, processInfo));
            Assert.False(helper.IsSelectedProgEmpty(new ExportParam { SelectedProg = "Prog2" }, processInfo));
        }
    }
}
