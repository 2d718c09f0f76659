using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.Calibration;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>
    /// The machining model (021) driven as 020 drives it, on the test station with a 0.3 x 0.2 x
    /// 0.1 m box part on a work object in front of the robot and a milling tool on its flange.
    /// </summary>
    public class CamModelTests
    {
        private TestStation _s;
        private RsWorkObject _wBox;
        private Part _box;

        private CAMSetup Open()
        {
            _s = TestStation.Open();
            RsToolData mill = new RsToolData("tMill");
            // The TCP is 0.2 m along the flange Z axis, which is the same offset the reach check
            // multiplies in.
            mill.Frame.Matrix = new Matrix4(new Vector3(0, 0, 0.2));
            _s.Task.AddDataDeclaration(mill);
            // The box corner is at (0.9, -0.15, 0.2) m in the world.
            _wBox = AddBox("wBox", new Vector3(0.9, -0.15, 0.2), out _box);
            _s.Task.ActiveTool = mill;
            _s.Task.ActiveWorkObject = _s.WorkObject;
            // What MainClass does when the add-in starts on a station.
            new StationSerializer().OnLoad();
            return CAMSetup.Instance;
        }

        /// <summary>A work object at origin (world) with a box part whose corner is on it.</summary>
        private RsWorkObject AddBox(string name, Vector3 origin, out Part part)
        {
            RsWorkObject wobj = new RsWorkObject(name);
            wobj.UserFrame.Matrix = new Matrix4(origin);
            _s.Task.AddDataDeclaration(wobj);
            part = new Part(name + "_Box");
            part.Bodies.Add(Body.CreateSolidBox(Matrix4.Identity, new Vector3(0.3, 0.2, 0.1)));
            // The part sits on the object frame, so box coordinates are work object coordinates.
            part.Transform.Matrix = wobj.ObjectFrame.GlobalMatrix;
            _s.Station.GraphicComponents.Add(part);
            return wobj;
        }

        /// <summary>The box's edges of the top face along X at Y = 0 and along Y at X = 0.3 (in its own frame).</summary>
        private static Edge[] TopEdges(Part part)
        {
            // The box is 0.1 m high, so the top face is the only one whose edges all lie above z =
            // 0.09.
            Face top = part.Bodies[0].Faces.Single(f => f.GetEdges().All(e => e.StartVertex.Position.z > 0.09 && e.EndVertex.Position.z > 0.09));
            // The midpoints pick the edge along X at y = 0 and the edge along Y at x = 0.3. The
            // two edges meet at the corner (0.3, 0, 0.1).
            return top.GetEdges().Where(e => Near(e.MidPoint, new Vector3(0.15, 0, 0.1)) || Near(e.MidPoint, new Vector3(0.3, 0.1, 0.1))).ToArray();
        }

        private static bool Near(Vector3 a, Vector3 b, double tol = 1e-6)
        {
            return a.Distance(b) < tol;
        }

        /// <summary>Work object, tool from a template, program, and an edge geometry on the box, as the windows make them.</summary>
        private CAMOperation EdgeOperation(CAMSetup setup, RsWorkObject wobjData, Part part)
        {
            CAMWorkobject wobj = OperationHelper.CreateWobj("CAMWorkobject");
            wobj.WorkObj = wobjData;
            // RsToolDataName ties the template to the tMill declared in Open.
            setup.ToolLib.ToolTemplateCol["Mill10"] = new ToolTemplate
            {
                Name = "Mill10", Type = CAMToolTypes.SwallowCutter, TD = 10, TL = 20, HD = 20, HL = 50, SideMachining = false, RsToolDataName = "tMill"
            };
            CAMTool tool = OperationHelper.FindOrCrateTool("Mill10");
            CAMProgramGroup program = OperationHelper.CreateProgram("Program");
            EdgeGeometry geom = new EdgeGeometry(wobj);
            geom.SelectedEdges.BuildChain(TopEdges(part));
            // A return of 0 means success. Other values are error codes, such as 1011 further
            // down.
            Assert.Equal(0, geom.GenerateGeometry());
            CAMOperation op = new FixedContactPointOperation(geom, tool, program);
            op.AcceptAdd();
            return op;
        }

        private static Vector3 Position(CAMInstructionNode node)
        {
            // This translation is in millimetres in the active work object.
            return node.Target1.MatInActiveWobj.Translation;
        }

        [Fact]
        public void EdgeOperation_TargetsFollowTheTopEdgesWithTheToolAlongTheFaceNormal()
        {
            CAMSetup setup = Open();
            CAMOperation op = EdgeOperation(setup, _wBox, _box);

            Assert.Equal(0, op.GenerateOperation());

            Assert.Equal(CAMStatus.Right, op.Status);
            Assert.Equal(1, op.OperationID);
            Assert.Equal("Mill10", op.ToolParent.Name);
            Assert.IsType<SwallowCutter>(op.ToolParent);
            List<CAMInstructionNode> process = op.CAMPath.Where(CAMOperation.IsProcessMotion).ToList();
            Assert.True(process.Count > 40);
            foreach (CAMInstructionNode node in process)
            {
                Vector3 p = Position(node);
                // The edges are 0.3 and 0.2 m long and the top is 0.1 m up, which in millimetres
                // gives 300, 200 and 100.
                bool onFront = System.Math.Abs(p.y) < 1e-6 && p.x > -1e-6 && p.x < 300 + 1e-6;
                bool onSide = System.Math.Abs(p.x - 300) < 1e-6 && p.y > -1e-6 && p.y < 200 + 1e-6;
                Assert.True(System.Math.Abs(p.z - 100) < 1e-6 && (onFront || onSide), "off the edges: " + p);
                // The tool Z axis points down, against the top face normal.
                Assert.True(Near(node.Target1.MatInActiveWobj.GetAxisVector(Axis.Z), -Vector3.ZVector));
                Assert.True(node.Target1.IsSolved);
            }
            // The chain runs from the corner at the origin to the far corner of the side edge.
            Assert.True(Near(Position(process.First()), new Vector3(0, 0, 100)) || Near(Position(process.First()), new Vector3(300, 200, 100)));
            CAMInstructionNode approach = op.CAMPath.First(), depart = op.CAMPath.Last();
            Assert.Equal(ProcessType.ApproachStart, approach.ProcessType);
            // Named from task, program and operation when the preferences list no parts.
            Assert.Equal("Instruction_T_ROB1_Program_Operation_1", approach.Name);
            Assert.Equal(ProcessType.DepartEnd, depart.ProcessType);
            // Approach and depart sit 50 mm above the first and last process targets.
            Assert.True(Near(Position(approach), Position(process.First()) + new Vector3(0, 0, 50)));
            Assert.True(Near(Position(depart), Position(process.Last()) + new Vector3(0, 0, 50)));
            // The robot at a target's joints puts the tool's TCP on the target.
            RobotTarget t = process[10].Target1;
            Assert.True(_s.Robot.SetJointValues(t.DoubleJoints(), false));
            Matrix4 tcp = _s.Robot.GetFlanges()[0].GlobalMatrix * new Matrix4(new Vector3(0, 0, 0.2));
            // Dividing by 1000 turns the millimetre position back into metres before the object
            // frame maps it to the world. The tolerance of 1e-4 m is 0.1 mm.
            Assert.True(Near(tcp.Translation, _wBox.ObjectFrame.GlobalMatrix.MultiplyPoint(Position(process[10]) / 1000), 1e-4));
        }

        [Fact]
        public void EdgeOperation_OutOfReachIsWrongAndChecksRefuseBadSettings()
        {
            CAMSetup setup = Open();
            Part far;
            // A box at x = 3.5 m is out of the robot's reach.
            RsWorkObject wFar = AddBox("wFar", new Vector3(3.5, 0, 0.2), out far);
            CAMOperation op = EdgeOperation(setup, wFar, far);

            // Unreachable targets still return 0. They show up only as a Wrong status and unsolved
            // targets.
            Assert.Equal(0, op.GenerateOperation());
            Assert.Equal(CAMStatus.Wrong, op.Status);
            Assert.Contains(op.RobotTargets, t => !t.IsSolved);

            // Each bad setting is put right before the next is tried, so each code reports a
            // single fault. InterDistance 0 gives 1112, BufferDistance 60 gives 1123, a tool not
            // held by the robot gives 1106, and no tool gives 1102.
            op.InterDistance = 0;
            Assert.Equal(1112, op.GenerateOperation());
            op.InterDistance = 0.01;
            op.BufferDistance = 60;
            Assert.Equal(1123, op.GenerateOperation());
            op.BufferDistance = 0;
            ((CAMTool)op.ToolParent).ToolData.RobotHold = false;
            Assert.Equal(1106, op.GenerateOperation());
            Assert.Equal(1102, new FixedContactPointOperation(op.GeomParent, null, op.ProgramParent).GenerateOperation());
        }

        [Fact]
        public void ProjectionGeometry_LinesProjectOntoTheTopFaceAndStopAtItsEdge()
        {
            Open();
            CAMWorkobject wobj = OperationHelper.CreateWobj("CAMWorkobject");
            wobj.WorkObj = _wBox;
            ProjectionGeometry geom = new ProjectionGeometry(wobj);
            geom.Area.BuildArea(_box.Bodies[0].Faces.ToList());
            geom.Type = CreateCurveType.LineArray;
            // The frame sits 0.3 m above the work object, which is over the top face at 0.1 m.
            // Lines start at x = 0.05 and are 0.4 m long, so they would reach 0.45 but are cut at
            // the face's edge at 0.3.
            geom.FrameInWobj = new Matrix4(new Vector3(0.05, 0.05, 0.3));
            geom.LineLength = 0.4;
            geom.Interval = 0.05;
            // With an interval of 0.05 and a repeat of 2, the lines lie at y = 0.05 and y = 0.10.
            geom.Repeat = 2;
            geom.ProjectVector = -Vector3.ZVector;

            Assert.Equal(0, geom.GenerateGeometry());

            Assert.Equal(2, geom.Entity.Count);
            Matrix4 toWobj = _wBox.ObjectFrame.GlobalMatrix.Inverse();
            for (int i = 0; i < 2; i++)
            {
                List<Vector3> points = geom.Entity.GeomCurves[i].WireFaces.SelectMany(w => w.Wire.GetEdges()).SelectMany(e => new[] { e.StartVertex.Position, e.EndVertex.Position }).Select(toWobj.MultiplyPoint).ToList();
                Assert.All(points, p => Assert.True(System.Math.Abs(p.z - 0.1) < 1e-9 && System.Math.Abs(p.y - 0.05 * (i + 1)) < 1e-9));
                Assert.Equal(0.05, points.Min(p => p.x), 9);
                Assert.Equal(0.3, points.Max(p => p.x), 6);
            }
            // A zero projection vector is refused with 1011.
            geom.ProjectVector = new Vector3();
            Assert.Equal(1011, geom.GenerateGeometry());
        }

        [Fact]
        public void IntersectionGeometry_PlanesCutTheTopAndFrontFacesIntoJoinedCurves()
        {
            Open();
            CAMWorkobject wobj = OperationHelper.CreateWobj("CAMWorkobject");
            wobj.WorkObj = _wBox;
            IntersectionGeometry geom = new IntersectionGeometry(wobj);
            Face top = _box.Bodies[0].Faces.Single(f => Near(Normal(f), Vector3.ZVector));
            Face front = _box.Bodies[0].Faces.Single(f => Near(Normal(f), -Vector3.YVector));
            geom.Area.BuildArea(new List<Face> { top, front });
            geom.Type = PlaneCreationType.Parallel;
            // With a spacing of 0.1 and a repeat of 2, the planes lie at x = 0.1 and x = 0.2. Each
            // one cuts the front face from z = 0 up, then the top face out to y = 0.2.
            geom.FrameInWobj = new Matrix4(new Vector3(0.1, 0, 0));
            geom.PlaneInterval = 0.1;
            geom.PlaneRepeat = 2;

            Assert.Equal(0, geom.GenerateGeometry());

            Assert.Equal(2, geom.Entity.Count);
            Matrix4 toWobj = _wBox.ObjectFrame.GlobalMatrix.Inverse();
            for (int i = 0; i < 2; i++)
            {
                FeatureCurve curve = geom.Entity.GeomCurves[i];
                Assert.Equal(new[] { front, top }, curve.WireFaces.Select(w => w.Face));
                Edge[] edges = curve.WireFaces.SelectMany(w => w.Wire.GetEdges()).ToArray();
                Vector3 start = toWobj.MultiplyPoint(edges.First().StartVertex.Position), end = toWobj.MultiplyPoint(edges.Last().EndVertex.Position);
                Assert.True(Near(start, new Vector3(0.1 * (i + 1), 0, 0)) && Near(end, new Vector3(0.1 * (i + 1), 0.2, 0.1)), start + " " + end);
            }
        }

        private static Vector3 Normal(Face f)
        {
            Vector3 q = new Vector3(), n = new Vector3();
            f.GetNormalToSurface(new Vector3(), ref q, ref n);
            return n;
        }

        [Fact]
        public void StationSerializer_ModelSavedInTheStationComesBackInAFreshSetup()
        {
            CAMSetup setup = Open();
            CAMOperation op = EdgeOperation(setup, _wBox, _box);
            Assert.Equal(0, op.GenerateOperation());
            setup.Preferences.SafePlaneDefaultHeight = 123;
            setup.RapidGenerator._ExportSettings.exportUserDefinedAtts.ModuleName = "mBox";
            setup.CalibrationCollection.Add(new CCCalibration("Calib_1"));
            List<Vector3> targets = op.RobotTargets.Select(t => t.MatInActiveWobj.Translation).ToList();

            StationSerializer serializer = new StationSerializer();
            // Saving and then loading builds a new CAMSetup. Station objects such as the work
            // object and the edges resolve back to the same instances.
            Assert.True(serializer.OnSave());
            serializer.OnLoad();

            CAMSetup loaded = CAMSetup.Instance;
            Assert.NotSame(setup, loaded);
            Assert.Equal(123, loaded.Preferences.SafePlaneDefaultHeight);
            Assert.Equal("mBox", loaded.RapidGenerator._ExportSettings.exportUserDefinedAtts.ModuleName);
            Assert.Equal("Calib_1", Assert.Single(loaded.CalibrationCollection).Name);
            CAMWorkobject wobj = Assert.IsType<CAMWorkobject>(Assert.Single(loaded.GeomRoot.Children));
            Assert.Same(_wBox, wobj.WorkObj);
            EdgeGeometry geom = Assert.IsType<EdgeGeometry>(Assert.Single(wobj.Children));
            Assert.Equal(TopEdges(_box).OrderBy(e => e.MidPoint.x), geom.SelectedEdges.Edges.OrderBy(e => e.MidPoint.x));
            SwallowCutter tool = Assert.IsType<SwallowCutter>(Assert.Single(loaded.ToolRoot.Children));
            Assert.Equal(10, tool.TipDiameter);
            Assert.Equal("tMill", tool.ToolData.Name);
            CAMProgramGroup program = Assert.Single(loaded.ProgramRoot.Children.OfType<CAMProgramGroup>());
            CAMOperation back = Assert.IsType<FixedContactPointOperation>(Assert.Single(program.Children));
            // After loading, the operation is again a child of both its geometry and its tool.
            Assert.Same(back, Assert.Single(geom.Children));
            Assert.Same(back, Assert.Single(tool.Children));
            Assert.Equal(op.Name, back.Name);
            Assert.Equal(CAMStatus.Right, back.Status);
            Assert.Equal(targets, back.RobotTargets.Select(t => t.MatInActiveWobj.Translation));
            Assert.Equal(op.CAMPath.Select(n => n.ProcessType), back.CAMPath.Select(n => n.ProcessType));
            back.CAMPath[1].AddUDEAtt(new UDEAtt("feed", "fFinish"));
            Assert.Equal("fFinish", back.CAMPath[1].UDEAttList.Single()._value);
        }

        [Fact]
        public void Libraries_ToolTemplatesAndNonProcessTemplatesAreSavedAndReadBack()
        {
            CAMSetup setup = Open();
            string toolFile = Path.Combine(RSHelper.GetRSHomeFolder(), "User Library", "User Tool Library", "ToolTemplateLibrary.xml");
            string nptFile = NPTLibrary.GetUserDatabasePath();
            // The user's own library files are moved aside and put back.
            foreach (string f in new[] { toolFile, nptFile }) if (File.Exists(f)) File.Move(f, f + ".aside");
            try
            {
                ToolTemplateLibrary tools = setup.ToolLib.Copy();
                tools.ToolTemplateCol.Add(new ToolTemplate { Name = "Ball6", Type = CAMToolTypes.BallCutter, TD = 6, HD = 6, HL = 40 });
                // Ball6 is taken, so the suffix _1 is added.
                Assert.Equal("Ball6_1", tools.GetValidName("Ball6", "_", 1));
                tools.Save();
                NPTLibrary npt = setup.TempLib.Copy();
                NonProcessTemplate template = new NonProcessTemplate { Name = "Dive", Note = "down at 45" };
                template.posList.Add(new Matrix4(new Vector3(0, -30, -30)));
                npt.ApproachCol.Add(template);
                npt.ExportLibrary(nptFile);

                // Loading reads the libraries back from their files.
                new StationSerializer().OnLoad();
                ToolTemplate ball = CAMSetup.Instance.ToolLib.FindTemplate("Ball6");
                Assert.Equal(CAMToolTypes.BallCutter, ball.Type);
                Assert.Equal(40, ball.HL);
                NonProcessTemplate dive = CAMSetup.Instance.TempLib.ApproachCol.FindTemplate("Dive");
                Assert.Equal("down at 45", dive.Note);
                Assert.True(Near(dive.posList[0].Translation, new Vector3(0, -30, -30)));
            }
            finally
            {
                foreach (string f in new[] { toolFile, nptFile })
                {
                    File.Delete(f);
                    if (File.Exists(f + ".aside")) File.Move(f + ".aside", f);
                }
            }
        }

        [Fact]
        public void SyntaxChecker_RefusesATakenNameAndMakesAUniqueOne()
        {
            CAMSetup setup = Open();
            CAMProgramGroup program = OperationHelper.CreateProgram("Program");

            // The uniqueness check ignores case.
            Assert.False(SyntaxChecker.IsUniqueCAMName("program"));
            Assert.True(SyntaxChecker.IsUniqueCAMName("Program2"));
            Assert.Equal("Program_1", SyntaxChecker.GetUniqueCAMName("Program"));
            // The second program takes the unique name and gets ID 2.
            Assert.Equal("Program_1", OperationHelper.CreateProgram("Program").Name);
            Assert.Equal(2, setup.FindProgramByID(2).ProgramID);
            // The name wBox_Box is already used by the box part.
            Assert.Equal("wBox_Box_1", SyntaxChecker.GetUniquePartName("wBox_Box"));
        }

        [Fact]
        public void RapidExport_OfAProgramGroupThroughTheSetupsGenerator()
        {
            CAMSetup setup = Open();
            CAMOperation op = EdgeOperation(setup, _wBox, _box);
            Assert.Equal(0, op.GenerateOperation());
            string dir = Path.Combine(Path.GetTempPath(), "CamModelTests_" + System.Guid.NewGuid().ToString("N"));
            RapidGenerator generator = setup.RapidGenerator;
            generator._ExportSettings.exportBaseAtts._fileFord = dir;
            // With Split off, the main module and TargetDef.mod are written into a single folder
            // named after the first module.
            generator._ExportSettings.exportUserDefinedAtts.Split = false;
            generator.SetCNCFileName("box");
            Assert.Null(ExportSettingHelper.CheckSettings(generator));

            // As ExportBridge builds its data from a program group.
            CAMProgramGroup program = (CAMProgramGroup)op.ProgramParent;
            RobotGroupData group = new RobotGroupData();
            OperationData data = op.GetOperationData();
            // Instruction and target names are set before export, because the RAPID refers to
            // targets by name.
            data.RobotPath.ForEach(n => { n.UpdataInsiteName(); n.UpdataTargetName(); });
            ProgramGroupData pg = new ProgramGroupData { ProgName = "Program " + program.ProgramID, ToolData = ((CAMTool)op.ToolParent).ToolData };
            pg.Add(data);
            group.PathCollectionList.Add(pg);
            List<string> modules = generator.GenerateRapid(setup.StationSettings, group, setup.Preferences.CustomSpeedList);

            string[] main = File.ReadAllLines(Path.Combine(dir, modules[0], modules[0] + ".mod")).Select(l => l.Trim()).ToArray();
            string[] targets = File.ReadAllLines(Path.Combine(dir, modules[0], "TargetDef.mod"));
            // The folder is deleted before the asserts, so a failing assert doesn't leave it
            // behind.
            Directory.Delete(dir, true);
            // Each path node becomes one move, and the first of them is a MoveJ.
            Assert.Equal(op.CAMPath.Count, main.Count(l => l.StartsWith("MoveL ") || l.StartsWith("MoveJ ")));
            Assert.StartsWith("MoveJ ", main.First(l => l.StartsWith("Move")));
            Assert.Contains(main, l => l.Contains("tMill\\WObj:=wBox"));
            string first = op.CAMPath[1].Target1.TargetName;
            // The first process target is the corner at the work object origin, 100 mm up on the
            // top face.
            Assert.Contains(targets, l => l.Contains("robtarget " + first + ":=[[0,0,100],"));
        }
    }
}
