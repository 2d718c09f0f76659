using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Kin5AxisCNCM;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    using Math = System.Math;

    /// <summary>005 Process.Machining, targets side: CL points to robot targets, configurations, reach, external axes, helpers.</summary>
    public class TargetTests
    {
        private TestStation _s;
        private RsToolData _spindle;
        private RsWorkObject _part;

        private static readonly Matrix4 RobotBase = new Matrix4(new Vector3(0.1, -0.05, 0), new Vector3(0, 0, TestStation.Deg(20)));

        /// <summary>
        /// The test station, its robot moved and turned, with a spindle (TCP 0.2 m out, 0.05 m aside) and a
        /// part frame turned 30° on a table in front of the robot, both active; the settings are built as
        /// the add-in builds them.
        /// </summary>
        private PathConvertSettings Open()
        {
            _s = TestStation.Open();
            // The robot stands off the world origin, turned; wobj0 is its base frame.
            _s.Robot.Transform.Matrix = RobotBase;
            _s.WorkObject.UserFrame.Matrix = RobotBase;
            _spindle = new RsToolData("tSpindle");
            _spindle.Frame.Matrix = new Matrix4(new Vector3(0.05, 0, 0.2));
            _part = new RsWorkObject("wPart");
            _part.UserFrame.Matrix = new Matrix4(new Vector3(1.0, -0.2, 0.3), new Vector3(0, 0, TestStation.Deg(30)));
            _part.ObjectFrame.Matrix = new Matrix4(new Vector3(0.05, 0.02, 0));
            _s.Task.AddDataDeclaration(_spindle);
            _s.Task.AddDataDeclaration(_part);
            _s.Task.ActiveTool = _spindle;
            _s.Task.ActiveWorkObject = _part;
            return new PathConvertSettings(new TargetConfigSetting(), new StationSetting(), _spindle);
        }

        /// <summary>A CL point in the part (millimetres), the tool pointing down into it.</summary>
        private static TargetInfo Cl(double x, double y, double z)
        {
            return new TargetInfo(new Matrix4(new Vector3(x, y, z), new Vector3(Math.PI, 0, 0)), false, e_MotionType.Linear, 100);
        }

        /// <summary>The tool centre point in the world with the robot at these joints (read from the stand-in).</summary>
        private Matrix4 Tcp(float[] joints)
        {
            double[] values = new double[6];
            for (int i = 0; i < 6; i++) values[i] = joints[i];
            Assert.True(_s.Robot.SetJointValues(values, false));
            return _s.Robot.GetFlanges()[0].GlobalMatrix * _spindle.Frame.Matrix;
        }

        /// <summary>Where a CL point lies in the world, in metres.</summary>
        private Matrix4 World(TargetInfo cl)
        {
            Matrix4 m = cl.Mat;
            TargetInfoHelper.MatMM2M(ref m);
            return _part.ObjectFrame.GlobalMatrix * m;
        }

        private static void Near(Vector3 expected, Vector3 actual, double tol = 1e-4)
        {
            Assert.True(expected.Distance(actual) < tol, "expected " + expected + " got " + actual);
        }

        [Fact]
        public void Convert_ClPointsInAPartBecomeRobotTargetsThatPutTheTcpOnThem()
        {
            PathConvertSettings settings = Open();
            List<TargetInfo> cl = new List<TargetInfo> { Cl(0, 0, 0), Cl(50, 0, 0), Cl(100, 0, 0), Cl(100, 40, 0) };
            List<RobotInstructionNode> path;
            ConfigurationResult result = new ConfigurationResult();

            Assert.Equal(0, ConvertCalculator.ConvertTargetInfo2RobotPathNode(cl, settings, out path, ref result));

            Assert.Equal(4, path.Count);
            Assert.Equal(4, result.Count);
            Assert.Equal(4, result.HasConfig);
            Assert.Equal(0, result.OutsideReach);
            for (int i = 0; i < cl.Count; i++)
            {
                RobotTarget t = path[i].Target1;
                Assert.True(t.IsSolved);
                Assert.Equal(i, t.TargetInfoIndex);
                Matrix4 tcp = Tcp(t.Joints), expected = World(cl[i]);
                Near(expected.Translation, tcp.Translation);
                // The default roll rule keeps the tool axis and sets the turn about it.
                Near(expected.GetAxisVector(Axis.Z), tcp.GetAxisVector(Axis.Z));
            }
        }

        [Fact]
        public void TargetConfiguration_SolvesATargetInTheConfigurationChosen()
        {
            PathConvertSettings settings = Open();
            Matrix4 cl = Cl(0, 0, 0).Mat;
            Kin kin = new TargetConfiguration().CreateKin(_s.Robot, _spindle, _s.WorkObject);
            foreach (int[] chosen in new[] { new[] { 0, 0, 0 }, new[] { 0, 0, 1 } })
            {
                settings._targetConfigSettings.Config.config = chosen;
                RobotTarget t = new RobotTarget(Matrix4.Identity, Matrix4.Identity, RobotTarget.INVALID_EXAXIS_VALUE, 0);
                t.UpdateFrMatInActWobj(cl, settings);

                Assert.True(t.IsSolved);
                int[] config = new int[4];
                kin.GetConfigFromJointValue(t.DoubleJoints(), ref config);
                Assert.Equal(chosen, new[] { config[0], config[1], config[2] });
                Matrix4 tcp = Tcp(t.Joints), expected = World(Cl(0, 0, 0));
                Near(expected.Translation, tcp.Translation);
                Near(expected.GetAxisVector(Axis.X), tcp.GetAxisVector(Axis.X));
                Near(expected.GetAxisVector(Axis.Z), tcp.GetAxisVector(Axis.Z));
            }
        }

        [Fact]
        public void Convert_TargetOutOfReachIsFlaggedAndCounted()
        {
            PathConvertSettings settings = Open();
            List<RobotInstructionNode> path;
            ConfigurationResult result = new ConfigurationResult();

            Assert.Equal(0, ConvertCalculator.ConvertTargetInfo2RobotPathNode(new List<TargetInfo> { Cl(0, 0, 0), Cl(5000, 0, 0) }, settings, out path, ref result));

            Assert.Equal(2, result.Count);
            Assert.Equal(1, result.HasConfig);
            Assert.Equal(1, result.OutsideReach);
            Assert.Equal(0.5, result.Reachability(false));
            Assert.True(path[0].Target1.IsSolved);
            RobotTarget far = path[1].Target1;
            Assert.Equal(MotionErrorType.OutsideReach, far.ErrorType);
            Assert.False(far.IsSolved);
            Assert.True(far.HasError);
        }

        [Fact]
        public void CheckReachability_MarksEachPointReachableOrNot()
        {
            PathConvertSettings settings = Open();
            TargetInfo near = Cl(100, 50, 0), above = Cl(0, 0, 3000);
            near.ErrorType = MotionErrorType.IRREACHABLE;

            Assert.Equal(0, ConvertCalculator.CheckReachability(new List<TargetInfo> { near, above }, settings));

            Assert.Equal(MotionErrorType.NONE, near.ErrorType);
            Assert.Equal(MotionErrorType.IRREACHABLE, above.ErrorType);
        }

        /// <summary>A one-axis track along the world X (0 to 4 m) carrying the robot, chosen in the settings with this mode.</summary>
        private TrackInterpolationSetting AddTrack(PathConvertSettings settings, LinearTrackInterpolationMode mode)
        {
            Mechanism rail = new Mechanism("Track", "Track", MechanismType.ExternalAxis, new[] { new DenavitHartenbergParameters(0, 0, 0, 0) },
                new[] { JointType.Prismatic }, new[] { 0.0 }, new[] { 4.0 }, new double[1], Matrix4.Identity);
            RsMechanicalUnit track = new RsMechanicalUnit(rail, _s.Task);
            _s.Station.Irc5Controllers[0].AddMechanicalUnit(track);
            settings._robotConfigSettings.ExAxisList = new[] { null, track };
            settings._targetConfigSettings.UpdateExAxis(settings._robotConfigSettings.ExAxisList);
            TrackInterpolationSetting joint = (TrackInterpolationSetting)settings._targetConfigSettings.ExAxisSetting[StationSetting.kTrack];
            joint.mode = mode;
            joint.formateCurrent();
            return joint;
        }

        [Fact]
        public void Convert_TrackFollowingTheTargetsCarriesTheRobotToFarPoints()
        {
            PathConvertSettings settings = Open();
            _part.UserFrame.Matrix = new Matrix4(new Vector3(2.5, 1.1, 0.3), new Vector3(0, 0, TestStation.Deg(30)));
            AddTrack(settings, LinearTrackInterpolationMode.DeltaTrack);

            List<TargetInfo> cl = new List<TargetInfo> { Cl(0, 0, 0), Cl(400, 0, 0), Cl(400, 100, 0), Cl(2500, 0, 0) };
            List<RobotInstructionNode> path;
            ConfigurationResult result = new ConfigurationResult();
            Assert.Equal(0, ConvertCalculator.ConvertTargetInfo2RobotPathNode(cl, settings, out path, ref result));

            for (int i = 0; i < 3; i++)
            {
                RobotTarget t = path[i].Target1;
                Matrix4 expected = World(cl[i]);
                // The track stands at the target's place along it (millimetres), the robot on it.
                Assert.Equal(expected.Translation.x * 1000, t.ExAxisValues[0], 6);
                Assert.True(t.IsSolved);
                _s.Robot.Transform.Matrix = new Matrix4(new Vector3(t.ExAxisValues[0] / 1000, 0, 0)) * RobotBase;
                Near(expected.Translation, Tcp(t.Joints).Translation);
            }
            // Past the end of the track it stops at its limit.
            Assert.Equal(4000, path[3].Target1.ExAxisValues[0], 6);
        }

        private static double[] TrackValues(PathConvertSettings settings, params double[] x)
        {
            List<TargetInfo> cl = new List<TargetInfo>();
            foreach (double xi in x) cl.Add(Cl(xi, 0, 0));
            List<RobotInstructionNode> path;
            ConfigurationResult result = new ConfigurationResult();
            Assert.Equal(0, ConvertCalculator.ConvertTargetInfo2RobotPathNode(cl, settings, out path, ref result));
            return path.ConvertAll(n => Math.Round(n.Target1.ExAxisValues[0], 3)).ToArray();
        }

        [Fact]
        public void Convert_TrackKeyPointsRideOverSmallStepsBackWithoutTurning()
        {
            PathConvertSettings settings = Open();
            _part.UserFrame.Matrix = new Matrix4(new Vector3(0.5, 1.1, 0.3));
            TrackInterpolationSetting joint = AddTrack(settings, LinearTrackInterpolationMode.KeyPoint);
            joint.StartDis = 100;
            joint.EndDis = 300;
            joint.ReturnValve = 50;

            // The track runs from 100 to 300 mm as the path runs along the part, there and back.
            Assert.Equal(new double[] { 100, 200, 300, 200, 100 }, TrackValues(settings, 0, 500, 1000, 500, 0));
            // A step back shorter than the return value: the track keeps going forward over it.
            Assert.Equal(new[] { 100, 177.333, 178.667, 300 }, TrackValues(settings, 0, 400, 380, 1000));
            // Short steps at the far end before the way back: the track eases off from its far end.
            Assert.Equal(new[] { 100, 300, 299.333, 298.667, 100 }, TrackValues(settings, 0, 1000, 990, 1000, 0));
        }

        [Fact]
        public void Convert_PartOnATurnTableIsTurnedToTheSetAngleAndReached()
        {
            Open();
            Mechanism turner = new Mechanism("Table", "Table", MechanismType.ExternalAxis, new[] { new DenavitHartenbergParameters(0, 0, 0, 0) },
                new[] { JointType.Rotational }, new[] { -Math.PI }, new[] { Math.PI }, new double[1], Matrix4.Identity);
            turner.Transform.Matrix = new Matrix4(new Vector3(1.3, 0, 0.2));
            _s.Station.Irc5Controllers[0].AddMechanicalUnit(new RsMechanicalUnit(turner, _s.Task));
            // The part now sits on the table, which the program does not move.
            _part.UserFrameProgrammed = false;
            _part.UserFrameMechanicalUnit = "Table";
            StationSetting station = new StationSetting();
            Assert.NotNull(station.RotaryTable);
            TargetConfigSetting config = new TargetConfigSetting();
            config.ExAngle = new[] { 9E+09, 0, 0, 0, 0, 45 };
            config.UpdateExAxis(station.ExAxisList);
            Assert.Equal(new double[] { 0, 0, 0, 0, 0, 45 }, config.ExAngle);
            PositionerInterpolationSetting table = (PositionerInterpolationSetting)config.ExAxisSetting[StationSetting.kRotaryTable];
            table.FixedValue = 90;
            table.formateCurrent();

            List<TargetInfo> cl = new List<TargetInfo> { Cl(0, 0, 0), Cl(50, 0, 0), Cl(50, 30, 0) };
            List<RobotInstructionNode> path;
            ConfigurationResult result = new ConfigurationResult();
            Assert.Equal(0, ConvertCalculator.ConvertTargetInfo2RobotPathNode(cl, new PathConvertSettings(config, station, _spindle), out path, ref result));

            Assert.Equal(3, result.HasConfig);
            Matrix4 turned = turner.Transform.GlobalMatrix * new Matrix4(new Vector3(), new Vector3(0, 0, Math.PI / 2)) * _part.ObjectFrame.Matrix;
            for (int i = 0; i < cl.Count; i++)
            {
                RobotTarget t = path[i].Target1;
                Assert.Equal(90, t.ExAxisValues[0], 9);
                // In the part the target is where the CL point is.
                Near(cl[i].Mat.Translation, t.MatInActiveWobj.Translation);
                Matrix4 m = cl[i].Mat;
                TargetInfoHelper.MatMM2M(ref m);
                Near((turned * m).Translation, Tcp(t.Joints).Translation);
            }
        }

        [Fact]
        public void Optimizer_ScoresEveryRollAngleByTheShareOfReachedTargets()
        {
            PathConvertSettings operation = Open();
            OperationData op = new OperationData();
            op.ToolPath.AddRange(new[] { Cl(0, 0, 0), Cl(50, 0, 0), Cl(100, 0, 0), Cl(5000, 0, 0) });
            ProgramGroupData group = new ProgramGroupData();
            group.OperationDataList.Add(op);
            PathConvertSettings groupSettings = new PathConvertSettings();
            groupSettings._childs.Add(operation);
            TargetConfigOptimizer optimizer = new TargetConfigOptimizer(new List<ProgramGroupData> { group },
                new List<PathConvertSettings> { groupSettings }, PathGroupType.Operation, 0);
            Assert.Equal(1, optimizer.SamplePercentage);

            TargetConfigSetting choice = new TargetConfigSetting();
            double[] score;
            int[] valid;
            optimizer.CalculateData(choice, out score, out valid);

            Assert.Equal(145, score.Length);
            Assert.All(score, v => Assert.Equal(0.75, v));
            Assert.All(valid, v => Assert.Equal(3, v));
            Assert.Empty(op.RobotPath);

            choice.Config.config = new[] { 0, 0, 1 };
            RobotTarget first = optimizer.ConvertFirstSample(choice);
            Assert.True(first.IsSolved);
            int[] config = new int[4];
            new TargetConfiguration().CreateKin(_s.Robot, _spindle, _s.WorkObject).GetConfigFromJointValue(first.DoubleJoints(), ref config);
            Assert.Equal(1, config[2]);
        }

        [Fact]
        public void AdjustedTargets_FollowTheRollRuleOfTheSetting()
        {
            PathConvertSettings settings = Open();
            TargetInfo a = new TargetInfo(), b = new TargetInfo();
            a.MatInWobj0 = new Matrix4(new Vector3(1000, 0, 500), new Vector3(Math.PI, 0.3, 0));
            // b: the same tool axis as a, turned 40° about it.
            b.MatInWobj0 = a.MatInWobj0 * new Matrix4(new Vector3(100, 0, 0), new Vector3(0, 0, TestStation.Deg(40)));
            List<TargetInfo> input = new List<TargetInfo> { a, b };
            Matrix4 aBefore = a.MatInWobj0;
            Matrix4 partInMm = _part.ObjectFrame.GlobalMatrix, baseInMm = RobotBase;
            TargetInfoHelper.MatM2MM(ref partInMm);
            TargetInfoHelper.MatM2MM(ref baseInMm);

            // Turn about the tool axis: the axis and position stay, every target gets the same turn.
            List<TargetInfo> output = TargetConfigCalculater.GetAdjustedTargetInfo(input, settings);
            Assert.True(aBefore.AlmostEquals(a.MatInWobj0));
            for (int i = 0; i < 2; i++)
            {
                Near(input[i].MatInWobj0.Translation, output[i].MatInWobj0.Translation);
                Near(input[i].MatInWobj0.GetAxisVector(Axis.Z), output[i].MatInWobj0.GetAxisVector(Axis.Z));
                // The target in the part is the same pose in the world.
                Assert.True((baseInMm * output[i].MatInWobj0).AlmostEquals(partInMm * output[i].MatInActiveWobj));
            }
            Near(output[0].MatInWobj0.GetAxisVector(Axis.X), output[1].MatInWobj0.GetAxisVector(Axis.X));

            // Fixed tool axis: every target takes the first one's turn.
            settings._targetConfigSettings.AxisSettings.Type = ToolRollInterpolationType.FIXED_TOOL_AXIS;
            settings._targetConfigSettings.AxisSettings.AngleZ = 0;
            output = TargetConfigCalculater.GetAdjustedTargetInfo(input, settings);
            Near(a.MatInWobj0.GetAxisVector(Axis.X), output[0].MatInWobj0.GetAxisVector(Axis.X));
            Near(a.MatInWobj0.GetAxisVector(Axis.X), output[1].MatInWobj0.GetAxisVector(Axis.X));
            Near(b.MatInWobj0.Translation, output[1].MatInWobj0.Translation);

            // Free turn: each target keeps its own turn, offset by AngleZ about its tool axis.
            settings._targetConfigSettings.AxisSettings.Type = ToolRollInterpolationType.Path;
            settings._targetConfigSettings.AxisSettings.AngleZ = 90;
            output = TargetConfigCalculater.GetAdjustedTargetInfo(input, settings);
            for (int i = 0; i < 2; i++)
            {
                Near(input[i].MatInWobj0.GetAxisVector(Axis.Y), output[i].MatInWobj0.GetAxisVector(Axis.X));
                Near(input[i].MatInWobj0.GetAxisVector(Axis.Z), output[i].MatInWobj0.GetAxisVector(Axis.Z));
            }
        }

        private static TargetInfo InWobj0(double x, Vector3 eulerZYX, double turn)
        {
            TargetInfo t = new TargetInfo();
            t.MatInWobj0 = new Matrix4(new Vector3(x, 0, 500), eulerZYX) * new Matrix4(new Vector3(), new Vector3(0, 0, turn));
            return t;
        }

        private static Vector3 Heading(Vector3 v)
        {
            v.z = 0;
            v.Normalize();
            return v;
        }

        [Fact]
        public void AdjustedTargets_WithoutZRotationTheTurnFollowsTheToolLean()
        {
            PathConvertSettings settings = Open();
            settings._targetConfigSettings.AxisSettings.NoZRotation = true;
            settings._targetConfigSettings.AxisSettings.AngleZ = 0;
            // Straight down, then leaning back toward -Y, then toward -X; each with a turn of its own.
            List<TargetInfo> input = new List<TargetInfo>
            {
                InWobj0(1000, new Vector3(Math.PI, 0, 0), 0.4),
                InWobj0(1050, new Vector3(Math.PI - 0.3, 0, 0), 0.7),
                InWobj0(1100, new Vector3(Math.PI, 0.3, 0), -1.2),
            };

            List<TargetInfo> output = TargetConfigCalculater.GetAdjustedTargetInfo(input, settings);

            for (int i = 0; i < 3; i++)
            {
                Near(input[i].MatInWobj0.Translation, output[i].MatInWobj0.Translation);
                Near(input[i].MatInWobj0.GetAxisVector(Axis.Z), output[i].MatInWobj0.GetAxisVector(Axis.Z));
            }
            // X points the way the tool leans from its tip; the upright first target takes the next one's way.
            Near(new Vector3(0, 1, 0), Heading(output[1].MatInWobj0.GetAxisVector(Axis.X)));
            Near(new Vector3(1, 0, 0), Heading(output[2].MatInWobj0.GetAxisVector(Axis.X)));
            Near(new Vector3(0, 1, 0), output[0].MatInWobj0.GetAxisVector(Axis.X));
        }

        [Fact]
        public void UpdateRobotPath_SolvesEditedTargetsAtTheirNewPlaces()
        {
            PathConvertSettings settings = Open();
            List<RobotInstructionNode> path;
            ConfigurationResult result = new ConfigurationResult();
            Assert.Equal(0, ConvertCalculator.ConvertTargetInfo2RobotPathNode(new List<TargetInfo> { Cl(0, 0, 0), Cl(50, 0, 0) }, settings, out path, ref result));
            List<RobotTarget> targets = path.ConvertAll(n => n.Target1);
            targets[0].ExAxisValues[0] = 30;
            // The first is lifted by 30 mm and turned, the second moved out of reach.
            TargetInfo lifted = new TargetInfo(new Matrix4(new Vector3(0, 0, 30), new Vector3(Math.PI, 0.2, 0.5)), false, e_MotionType.Linear, 100);

            Assert.Equal(0, ConvertCalculator.UpdateRobotPath(targets[0], targets, new List<Matrix4> { lifted.Mat, Cl(5000, 0, 0).Mat }, settings));

            Assert.True(targets[0].IsSolved);
            Matrix4 tcp = Tcp(targets[0].Joints), expected = World(lifted);
            Near(expected.Translation, tcp.Translation);
            Near(expected.GetAxisVector(Axis.X), tcp.GetAxisVector(Axis.X));
            Near(expected.GetAxisVector(Axis.Z), tcp.GetAxisVector(Axis.Z));
            // The edit keeps the target's external axis value.
            Assert.Equal(30, targets[0].ExAxisValues[0]);
            Assert.Equal(MotionErrorType.OutsideReach, targets[1].ErrorType);
        }

        [Fact]
        public void ProtoRoundTrip_KeepsTargetPosesJointsAndAxes()
        {
            TargetInfo info = Cl(10, 20, 30);
            info.Mat = new Matrix4(new Vector3(15, 20, 30), new Vector3(0.1, 0.2, 0.3));
            info.MatInWobj0 = new Matrix4(new Vector3(1000, 200, 300), new Vector3(0.3, -0.2, 0.1));
            TargetInfo infoBack = ProtoBuf.Serializer.DeepClone(info);
            Assert.True(info.MatSrc.AlmostEquals(infoBack.MatSrc));
            Assert.True(info.MatInWobj0.AlmostEquals(infoBack.MatInWobj0));
            Near(info.Mat.Translation, infoBack.Mat.Translation);
            // Only the offset of Mat is kept: it comes back with MatSrc's turn.
            Near(info.MatSrc.GetAxisVector(Axis.Z), infoBack.Mat.GetAxisVector(Axis.Z));
            Assert.Equal(e_MotionType.Linear, infoBack.Type);

            RobotTarget t = new RobotTarget(info.MatSrc, info.MatInWobj0, info.Mat, new[] { 1500.0, 9e9, 9e9, 9e9, 9e9, 9e9 }, 3);
            t.Joints = new[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f };
            t.Config = new short[] { -1, 0, 1, 0 };
            t.ErrorType = MotionErrorType.WristFlip;
            t.TargetName = "Target_10";
            t.SimJoints = null;
            RobotTarget back = ProtoBuf.Serializer.DeepClone(t);
            Assert.True(back.MatInWobj0.AlmostEquals(t.MatInWobj0));
            Assert.True(back.MatInActiveWobj.AlmostEquals(t.MatInActiveWobj));
            Assert.True(back.Equals(t));
            Assert.Equal(t.ExAxisValues, back.ExAxisValues);
            Assert.Equal("Target_10", back.TargetName);
            // Data saved without simulation joints takes the joints for them.
            Assert.Equal(t.Joints, back.SimJoints);
        }

        [Serializable]
        public class Fixture : ISerializable
        {
            public Matrix4 Pose;
            public Vector3 Offset;
            public Quaternion Turn;
            public string Name;
            [NonSerialized]
            public int Scratch;

            public Fixture() { }

            protected Fixture(SerializationInfo info, StreamingContext context)
            {
                SerializationHelper.SetObjectData(info, "fx", this);
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                SerializationHelper.GetObjectData(info, "fx", this);
            }
        }

        [Fact]
        public void SerializationHelper_CarriesMathFieldsThroughAFormatter()
        {
            Fixture f = new Fixture
            {
                Pose = new Matrix4(new Vector3(1, 2, 3), new Vector3(0.1, -0.2, 0.3)),
                Offset = new Vector3(4, 5, 6),
                Turn = new Quaternion(0.5, 0.5, 0.5, 0.5),
                Name = "fixture",
                Scratch = 7,
            };
            BinaryFormatter formatter = new BinaryFormatter();
            Fixture back;
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, f);
                stream.Position = 0;
                back = (Fixture)formatter.Deserialize(stream);
            }
            Assert.True(f.Pose.AlmostEquals(back.Pose));
            Assert.True(f.Offset.AlmostEquals(back.Offset));
            Assert.Equal(f.Turn.ToString(), back.Turn.ToString());
            Assert.Equal("fixture", back.Name);
            Assert.Equal(0, back.Scratch);
        }

        [Fact]
        public void Kin5AxisHelper_ReadsTheKinematicSectionOfAPostFile()
        {
            string pui = Path.Combine(Path.GetTempPath(), "TargetTests_" + Guid.NewGuid().ToString("N") + ".pui");
            File.WriteAllText(pui, string.Join("\n",
                "#### KINEMATIC VARIABLES START",
                "  \"$mom_kin_machine_type\"  \"5_axis_head_table\"",
                "  \"$mom_kin_pivot_gauge_offset\"  \"150.5\"",
                "  \"$mom_kin_4th_axis_leader\"  \"B\"",
                "  \"$mom_kin_4th_axis_type\"  \"Head\"",
                "  \"$mom_kin_4th_axis_rotation\"  \"reverse\"",
                "  \"$mom_kin_4th_axis_vector(0)\"  \"0\"",
                "  \"$mom_kin_4th_axis_vector(1)\"  \"1\"",
                "  \"$mom_kin_4th_axis_vector(2)\"  \"0\"",
                "  \"$mom_kin_4th_axis_center_offset(2)\"  \"-12.5\"",
                "  \"$mom_kin_5th_axis_leader\"  \"C\"",
                "  \"$mom_kin_5th_axis_type\"  \"Table\"",
                "  \"$mom_kin_5th_axis_rotation\"  \"standard\"",
                "  \"$mom_kin_5th_axis_vector(2)\"  \"1\"",
                "# \"$mom_kin_5th_axis_leader\"  \"A\"",
                "#### KINEMATIC VARIABLES END",
                "  \"$mom_kin_pivot_gauge_offset\"  \"999\""));
            try
            {
                Kin5AxisData data;
                Assert.True(Kin5AxisHelper.Get5AxisDataFromPui(pui, out data));
                Assert.Equal(MachineType._5_Axis_Head_Table, data.Type);
                Assert.Equal(150.5, data.pivot_distance);
                Assert.Equal(RotoaryAxisName.B, data.Axis4.axis_name);
                Assert.Equal(RotoaryAxisType.Head, data.Axis4.axis_type);
                Assert.Equal(AxisRotation.REVERS, data.Axis4.axis_rotation);
                Assert.Equal(RotoaryAxisPlane.ZX, data.Axis4.axis_plane);
                Assert.Equal(-12.5, data.Axis4.axis_center_offset.z);
                Assert.Equal(RotoaryAxisName.C, data.Axis5.axis_name);
                Assert.Equal(RotoaryAxisType.Table, data.Axis5.axis_type);
                Assert.Equal(AxisRotation.STANDARD, data.Axis5.axis_rotation);
                Assert.Equal(RotoaryAxisPlane.XY, data.Axis5.axis_plane);
            }
            finally
            {
                File.Delete(pui);
            }
            Kin5AxisData none;
            Assert.False(Kin5AxisHelper.Get5AxisDataFromPui(pui, out none));
        }

        [Fact]
        public void Kin5AxisHelper_PlanesAndAxisVectorsMapBothWays()
        {
            foreach (RotoaryAxisPlane plane in new[] { RotoaryAxisPlane.XY, RotoaryAxisPlane.YZ, RotoaryAxisPlane.ZX })
            {
                Assert.Equal(plane, Kin5AxisHelper.GetPlaneFromVector(Kin5AxisHelper.GetVectorFromPlane(plane)));
            }
            Assert.Equal(RotoaryAxisPlane.OTHER, Kin5AxisHelper.GetPlaneFromVector(new Vector3(0, 0, -1)));
            Assert.Throws<Exception>(() => Kin5AxisHelper.GetVectorFromPlane(RotoaryAxisPlane.OTHER));
        }

        [Fact]
        public void MathHelper_ArcCentreAndPosesFollowTheTurningSense()
        {
            Vector3 start = new Vector3(0, 0, 0), end = new Vector3(10, 0, 0), normal = new Vector3(0, 0, 1);
            Vector3 centre;
            Assert.True(MathHelper.GetCenterPoint(start, end, normal, 13, true, out centre));
            Near(new Vector3(5, -12, 0), centre);
            Vector3 ccwCentre;
            Assert.True(MathHelper.GetCenterPoint(start, end, normal, 13, false, out ccwCentre));
            Near(new Vector3(5, 12, 0), ccwCentre);
            Assert.False(MathHelper.GetCenterPoint(start, start, normal, 13, true, out ccwCentre));
            Assert.False(MathHelper.GetCenterPoint(start, end, normal, 5, true, out ccwCentre));
            Assert.False(MathHelper.GetCenterPoint(start, end, new Vector3(1, 0, 0), 13, true, out ccwCentre));

            // Clockwise about +Z round this centre is the short way over the top; counter-clockwise the long way under.
            Vector3 down = new Vector3(0, 0, -1);
            Matrix4 reference = Matrix4.Identity;
            double angle;
            List<Matrix4> poses = MathHelper.GetArcInfo(start, down, end, down, centre, true, ref normal, ref reference, out angle);
            Assert.Equal(2 * Math.Atan2(5, 12), angle, 9);
            Near(start, poses[0].Translation);
            Near(new Vector3(5, 1, 0), poses[1].Translation);
            Near(end, poses[2].Translation);
            Near(down, poses[1].GetAxisVector(Axis.Z));
            poses = MathHelper.GetArcInfo(start, down, end, down, centre, false, ref normal, ref reference, out angle);
            Assert.Equal(2 * Math.PI - 2 * Math.Atan2(5, 12), angle, 9);
            Near(new Vector3(5, -25, 0), poses[1].Translation);
        }
    }
}
