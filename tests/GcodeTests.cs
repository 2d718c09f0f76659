using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>005 Process.Machining: G-code parsing through a rule library into cutter locations and targets.</summary>
    public class GcodeTests : IDisposable
    {
        private readonly string _dir;

        public GcodeTests()
        {
            _dir = Path.Combine(Path.GetTempPath(), "gcode-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>Receives the targets of ParseSingleFile.</summary>
        private class PathRecorder : PathGroupInterface
        {
            public string FileName;
            public readonly List<TargetInfo> Targets = new List<TargetInfo>();
            public bool Finished;

            public void SetFileName(string fileName) { FileName = fileName; }

            public void AddTargetInfo(TargetInfo target) { Targets.Add(target); }

            public void ChangeProgramGroupAndOperation(List<CLPathAttribute> pathAttrs) { }

            public void CheckTheLastProgramGroup() { Finished = true; }
        }

        private static GcodeRule Rule(string word, e_CNCBehavior behavior, e_CNCType type, params e_CNCBehavior[] atts)
        {
            GcodeRule rule = new GcodeRule(word);
            rule._keyWord = word.Substring(0, 1);
            rule._keynumber = decimal.Parse(word.Substring(1));
            rule._behavior = behavior;
            rule._type = type;
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._priority = 1;
            foreach (e_CNCBehavior att in atts)
                rule._atts.Add(new GcodeAtt(att.ToString(), att, string.Empty));
            return rule;
        }

        /// <summary>
        /// Saves a small rule library into the test folder and loads it into a new parser, as the
        /// importer does with a template file.
        /// </summary>
        private GCodeParser CreateParser()
        {
            e_CNCBehavior[] words = { e_CNCBehavior.X, e_CNCBehavior.Y, e_CNCBehavior.Z, e_CNCBehavior.I, e_CNCBehavior.J, e_CNCBehavior.K, e_CNCBehavior.F };
            GcodeRuleLibrary library = new GcodeRuleLibrary();
            library._name = Path.Combine(_dir, "TestRules");
            library._version = 0.1;
            library._rules.Add(Rule("G1", e_CNCBehavior.LINEAR, e_CNCType.MOTION, words));
            library._rules.Add(Rule("G0", e_CNCBehavior.RAPID, e_CNCType.MOTION, words));
            library._rules.Add(Rule("G2", e_CNCBehavior.CW_ARC, e_CNCType.MOTION, words));
            library._rules.Add(Rule("G3", e_CNCBehavior.CCW_ARC, e_CNCType.MOTION, words));
            library._rules.Add(Rule("G17", e_CNCBehavior.PLANE_XY, e_CNCType.STATE));
            library._rules.Add(Rule("G55", e_CNCBehavior.SubCoord2, e_CNCType.STATE));
            library._rules.Add(Rule("G70", e_CNCBehavior.UNIT_INCH, e_CNCType.STATE));
            library._rules.Add(Rule("G90", e_CNCBehavior.ABSOLUTE, e_CNCType.STATE));
            library._rules.Add(Rule("G91", e_CNCBehavior.INCREMENTAL, e_CNCType.STATE));
            Assert.True(library.Save());

            GCodeParser parser = new GCodeParser();
            parser.UpdateCNCRuleLibrary(_dir, "TestRules.XML", true);
            return parser;
        }

        private string WriteProgram(params string[] lines)
        {
            string file = Path.Combine(_dir, "program.nc");
            File.WriteAllLines(file, lines);
            return file;
        }

        private static void AssertPoint(double x, double y, double z, Vector3 p)
        {
            Assert.Equal(x, p.x, 3);
            Assert.Equal(y, p.y, 3);
            Assert.Equal(z, p.z, 3);
        }

        [Fact]
        public void ParseSingleFile_ProgramFromSavedRuleLibraryGivesTargetsWithArcAroundItsCentre()
        {
            GCodeParser parser = CreateParser();
            string file = WriteProgram(
                "% start",
                "N10 G90 G17",
                "N20 G0 X0 Y0 Z50",
                "N30 G1 Z0 F500",
                "N40 X20 Y-10",
                "N50 G2 X30 Y0 I10 J0",
                "N60 G1 X40");
            PathRecorder path = new PathRecorder();

            Assert.True(parser.ParseSingleFile(file, path));

            Assert.Equal(file, path.FileName);
            Assert.True(path.Finished);
            Assert.Equal(new[] { e_MotionType.Joint, e_MotionType.Linear, e_MotionType.Linear, e_MotionType.CircularVia, e_MotionType.Circular, e_MotionType.Linear },
                path.Targets.Select(t => t.Type).ToArray());
            AssertPoint(0, 0, 50, path.Targets[0].Mat.Translation);
            AssertPoint(0, 0, 0, path.Targets[1].Mat.Translation);
            AssertPoint(20, -10, 0, path.Targets[2].Mat.Translation);
            AssertPoint(30, 0, 0, path.Targets[4].Mat.Translation);
            AssertPoint(40, 0, 0, path.Targets[5].Mat.Translation);
            // The clockwise quarter arc around (30,-10) passes its via point at 135 degrees.
            Vector3 centre = new Vector3(30, -10, 0);
            Vector3 via = path.Targets[3].Mat.Translation;
            Assert.Equal(10, (via - centre).Length(), 3);
            AssertPoint(30 - 10 * System.Math.Sqrt(0.5), -10 + 10 * System.Math.Sqrt(0.5), 0, via);
            // The rapid before the first feed takes that feed.
            Assert.All(path.Targets, t => Assert.Equal(500f, t.Federate));
        }

        [Fact]
        public void ParseSingleFile_FullCircleWithoutCentreIsSkippedAfterItsStartPoint()
        {
            GCodeParser parser = CreateParser();
            string file = WriteProgram(
                "N10 G90 G17",
                "N20 G0 X0 Y0 Z50",
                "N30 G1 Z0 F500",
                "N40 X20 Y-10",
                "N50 G2 X20 Y-10",
                "N60 G1 X40");
            PathRecorder path = new PathRecorder();

            Assert.True(parser.ParseSingleFile(file, path));

            Assert.Equal(new[] { e_MotionType.Joint, e_MotionType.Linear, e_MotionType.Linear, e_MotionType.Linear },
                path.Targets.Select(t => t.Type).ToArray());
            AssertPoint(20, -10, 0, path.Targets[2].Mat.Translation);
            AssertPoint(40, -10, 0, path.Targets[3].Mat.Translation);
        }

        [Fact]
        public void Parse_ModalStateAppliesSubCoordinateIncrementalAndInchWords()
        {
            GCodeParser parser = CreateParser();
            Assert.True(parser.SetSubCoordSys(1, new double[] { 100, 0, 0 }));
            string file = WriteProgram(
                "G90 G0 X10 Y10 Z10",
                "G55",
                "G1 X0 Y0 Z0 F100",
                "G91 X5 Y-5",
                "G70 Z1");

            List<CLBaseInfo> cl = parser.Parse(file);

            Assert.Equal(4, cl.Count);
            AssertPoint(10, 10, 10, cl[0].Position);
            Assert.Equal(CL_MoveType.Joint, cl[0].Type);
            AssertPoint(100, 0, 0, cl[1].Position);
            Assert.Equal(CL_MoveType.Linear, cl[1].Type);
            // The change of coordinate system rides on the first move made in it.
            Assert.Empty(cl[0].pathAttrs);
            CLPathAttribute change = Assert.Single(cl[1].pathAttrs);
            Assert.Equal(e_CNCBehavior.SubCoord2, change.Behavior);
            Assert.Equal("G55", change.Value);
            Assert.True(change.NeedChangeProgramGroup);
            AssertPoint(105, -5, 0, cl[2].Position);
            AssertPoint(105, -5, 25.4, cl[3].Position);
            Assert.Equal(new List<int> { 0, 1 }, parser.ListUsedSubCoordIndex);

            // A comment after a line's words leaves its move, and its own words are not read.
            cl = parser.Parse(WriteProgram("G90 G1 X1 Y2 Z3 F100 (finish Z50) ; X9"));
            AssertPoint(1, 2, 3, Assert.Single(cl).Position);

            // A decimal point is read as one where the culture writes a decimal comma.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                cl = parser.Parse(WriteProgram("G90 G1 X1.5 Y2 Z3 F100"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            AssertPoint(1.5, 2, 3, Assert.Single(cl).Position);
        }

        [Fact]
        public void Parse_WordsNoRuleTakesAreReportedAsWarnings()
        {
            GCodeParser parser = CreateParser();
            List<KeyValuePair<int, List<string>>> warnings = new List<KeyValuePair<int, List<string>>>();
            parser.CurrentAddWarningTextHandler = (line, words) => warnings.Add(new KeyValuePair<int, List<string>>(line, words));
            string file = WriteProgram(
                "X5 Y5",
                "G1 X10 Q5");

            List<CLBaseInfo> cl = parser.Parse(file);

            // Bare coordinates before any motion word start no move; their letters are shown
            // without values. A word that no rule takes is shown with its value.
            Assert.Equal(2, warnings.Count);
            Assert.Equal(1, warnings[0].Key);
            Assert.Equal(new List<string> { "X Y " }, warnings[0].Value);
            Assert.Equal(2, warnings[1].Key);
            Assert.Equal(new List<string> { "Q5" }, warnings[1].Value);
            AssertPoint(10, 0, 0, Assert.Single(cl).Position);
        }

        [Fact]
        public void PreProcess_LetsTheFileGoAfterItsScan()
        {
            GCodeParser parser = CreateParser();
            string file = WriteProgram("G55", "G1 X10 Y10 Z0 F100");

            parser.PreProcess(file);

            // The file is closed again, so the program can be written at once.
            File.WriteAllText(file, "G1 X20");
        }

        [Fact]
        public void UpdateCNCRuleLibrary_FileThatIsNoRuleLibraryThrowsNamingIt()
        {
            File.WriteAllText(Path.Combine(_dir, "broken.xml"), "<GcodeRuleLibrary><_rules>");
            GCodeParser parser = new GCodeParser();

            Exception ex = Assert.ThrowsAny<Exception>(() => parser.UpdateCNCRuleLibrary(_dir, "broken.xml", false));

            Assert.Contains(Path.Combine(_dir, "broken.xml") + " is not a valid CNC code template!", ex.Message);

            // A library that cannot be written says so.
            GcodeRuleLibrary library = new GcodeRuleLibrary();
            library._name = Path.Combine(_dir, "missing", "TestRules");
            Assert.False(library.Save());
        }
    }
}
