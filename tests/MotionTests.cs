using System;
using System.Reflection;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    using Math = System.Math;

    /// <summary>007 Process.Motion: inverse kinematics from a mechanism, and external-axis interpolation.</summary>
    public class MotionTests
    {
        private static Kin PrepareKin(TestStation s)
        {
            Kin kin = new Kin();
            kin.DefineRobotDH(s.Robot);
            kin.SetTool(s.Tool, s.Robot);
            kin.SetWorkObject(s.WorkObject, s.Robot);
            kin.PrepareIKCalculation();
            return kin;
        }

        [Fact]
        public void Kin_SolvesThePoseOfKnownJointsBackToThoseJoints()
        {
            TestStation s = TestStation.Open();
            Kin kin = PrepareKin(s);
            double[] joints = { TestStation.Deg(10), TestStation.Deg(20), TestStation.Deg(-15), TestStation.Deg(30), TestStation.Deg(40), TestStation.Deg(50) };
            Assert.True(s.Robot.SetJointValues(joints, false));
            Matrix4 pose = s.Robot.GetFlanges()[0].GlobalMatrix;

            int[] config = new int[4];
            Assert.Equal(0, kin.GetConfigFromJointValue(joints, ref config));
            double[] solution;
            string msg;
            Assert.Equal(MotionErrorType.None, kin.GetIKSolutionInConfig(pose, config, out solution, out msg));
            for (int i = 0; i < 6; i++)
            {
                Assert.Equal(joints[i], solution[i], 6);
            }

            double[][] all;
            int count = kin.GetAllIKSolutions(pose, out all, out msg, false);
            Assert.True(count > 1);
            Assert.True(kin.ReachabilityToWristCenterPos(pose, out msg));

            // With every joint free over +-400 degrees, a pose near the base has eight base solutions,
            // each with up to six turns of joints 4 and 6.
            double[] min = (double[])typeof(Mechanism).GetField("_min", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(s.Robot);
            double[] max = (double[])typeof(Mechanism).GetField("_max", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(s.Robot);
            for (int i = 0; i < 6; i++)
            {
                min[i] = TestStation.Deg(-400);
                max[i] = TestStation.Deg(400);
            }
            Assert.True(s.Robot.SetJointValues(new[] { TestStation.Deg(10), 0, TestStation.Deg(60), TestStation.Deg(30), TestStation.Deg(10), TestStation.Deg(20) }, false));
            int turns = PrepareKin(s).GetAllIKSolutions(s.Robot.GetFlanges()[0].GlobalMatrix, out all, out msg, true);
            Assert.True(turns > 32, msg);

            // The wrist-center check weighs joint 3 too: with its limits narrowed to -20..-10 degrees the pose is still reached.
            min[2] = TestStation.Deg(-20);
            max[2] = TestStation.Deg(-10);
            Assert.True(PrepareKin(s).ReachabilityToWristCenterPos(pose, out msg));
        }

        [Fact]
        public void Kin_PoseOutOfReachGivesItsError()
        {
            TestStation s = TestStation.Open();
            Kin kin = PrepareKin(s);
            Matrix4 far = Matrix4.Identity;
            far.Translation = new Vector3(5, 0, 1);
            double[] solution;
            string msg;
            Assert.Equal(MotionErrorType.OutsideReach, kin.GetIKSolutionInConfig(far, new int[4], out solution, out msg));
            Assert.False(kin.ReachabilityToWristCenterPos(far, out msg));
        }

        [Fact]
        public void Kin_RefusesARobotThatIsNoArmAndEqualHoldFlags()
        {
            TestStation s = TestStation.Open();
            Mechanism track = new Mechanism("Track", "Track", MechanismType.ExternalAxis, s.Robot.GetDenavitHartenbergParameters(),
                new JointType[6], new double[6], new double[6], new double[6], Matrix4.Identity);
            Assert.Throws<ArgumentException>(() => new Kin().DefineRobotDH(track));

            Kin kin = new Kin();
            kin.DefineRobotDH(s.Robot);
            s.WorkObject.RobotHold = true;
            kin.SetTool(s.Tool, s.Robot);
            kin.SetWorkObject(s.WorkObject, s.Robot);
            Assert.Throws<ArgumentException>(() => kin.PrepareIKCalculation());
        }

        [Fact]
        public void Kin_CircleThroughPointsTooCloseOrInLineIsUncertain()
        {
            Matrix4 a = Matrix4.Identity, b = Matrix4.Identity, c = Matrix4.Identity;
            b.Translation = new Vector3(0.1, 0.1, 0);
            c.Translation = new Vector3(0.2, 0, 0);
            Assert.Equal(MotionErrorType.None, Kin.CheckMoveCircle(a, b, c));
            Assert.Equal(MotionErrorType.CircleUncertain, Kin.CheckMoveCircle(a, b, a));
            b.Translation = new Vector3(0.1, 0.001, 0);
            Assert.Equal(MotionErrorType.CircleUncertain, Kin.CheckMoveCircle(a, b, c));
        }

        [Fact]
        public void RotaryTable_InterpolatesATargetBetweenTwoTableAnglesAndBack()
        {
            Matrix4 table = Matrix4.Identity;
            table.Translation = new Vector3(1, 0, 0);
            RotaryTableInterpolater interpolater = new RotaryTableInterpolater(table, 0, -180, 180, EnumStrategyType.FIXED);
            Matrix4 target = Matrix4.Identity;
            target.Translation = new Vector3(0.2, 0, 0.1);

            Matrix4 atZero, atNinety;
            double angle;
            Assert.True(interpolater.Interpolate(0, target, out atZero, out angle));
            Assert.Equal(0, angle);
            Assert.True(new Vector3(1.2, 0, 0.1).AlmostEquals(atZero.Translation));
            Assert.True(interpolater.Interpolate(90, target, out atNinety, out angle));
            Assert.Equal(90, angle);
            Assert.True(new Vector3(1, 0.2, 0.1).AlmostEquals(atNinety.Translation));
            Assert.True(new Vector3(0, 1, 0).AlmostEquals(atNinety.GetAxisVector(Axis.X)));

            Matrix4 back;
            Assert.True(interpolater.ReverseInterpolate(atNinety, out back, 90));
            Assert.True(target.Translation.AlmostEquals(back.Translation));
            Assert.True(new Vector3(1, 0, 0).AlmostEquals(back.GetAxisVector(Axis.X)));

            // The type passed in is used: the orientation strategy takes the angle from the target's Z axis.
            target.Rotate(new Vector3(1, 0, 0), Math.PI / 2);
            Assert.True(interpolater.Interpolate(EnumStrategyType.ORIENTATION, 0, target, out back, out angle));
            Assert.Equal(90, angle, 6);
        }

        [Fact]
        public void RotaryTable_PositionStrategyTurnsTheTargetTowardTableX()
        {
            RotaryTableInterpolater interpolater = new RotaryTableInterpolater(new Vector3(), new Vector3(0, 0, 1), new Vector3(1, 0, 0), 0, -180, 180, EnumStrategyType.POSITION_NO_ORIENTATION);
            Matrix4 target = Matrix4.Identity;
            target.Translation = new Vector3(0, 0.3, 0.1);
            Matrix4 moved;
            double angle;
            Assert.True(interpolater.Interpolate(0, target, out moved, out angle));
            Assert.Equal(270, angle, 6);
            Assert.True(new Vector3(0.3, 0, 0.1).AlmostEquals(moved.Translation));
        }
    }
}
