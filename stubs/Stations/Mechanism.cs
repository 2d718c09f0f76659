// Stand-in for the host's mechanism (DRAVEVIO.Robotics.RobotStudio.Stations.Mechanism): joint
// values, home position and limits, and forward transforms computed from Denavit-Hartenberg
// parameters in the modified (proximal) convention: each joint carries the A and Alpha of the link
// before it, then its own Theta and D. A mechanism is a graphic component: its bounding box spans its
// base, joint frames and flange.
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum MechanismType
    {
        Robot,
        /// <summary>A robot arm: 007's Kin and 012's collision detector take the same robot as either.</summary>
        SerialArmRobot = Robot,
        ExternalAxis,
        /// <summary>A track or positioner that moves the robot or the work: 018 takes external axes as either.</summary>
        ExternalPositioner = ExternalAxis
    }

    public enum JointType
    {
        Rotational,
        Prismatic,
        Free,
        Revolute = Rotational
    }

    public class DenavitHartenbergParameters
    {
        public double A { get; set; }
        public double Alpha { get; set; }
        public double D { get; set; }
        public double Theta { get; set; }

        public DenavitHartenbergParameters(double a, double alpha, double d, double theta)
        {
            A = a;
            Alpha = alpha;
            D = d;
            Theta = theta;
        }
    }

    public class Flange
    {
        private readonly Mechanism _mechanism;
        private readonly Matrix4 _local;

        internal Flange(Mechanism mechanism, Matrix4 local)
        {
            _mechanism = mechanism;
            _local = local;
        }

        /// <summary>The flange frame in the mechanism's base frame with every joint at zero.</summary>
        public Matrix4 Offset { get { return _mechanism.ChainTransform(new double[_mechanism.NumberOfJoints], _mechanism.NumberOfJoints - 1) * _local; } }

        /// <summary>The flange frame in the mechanism's base frame at the present joint values.</summary>
        internal Matrix4 LocalMatrix { get { return _mechanism.ChainTransform(_mechanism.GetJointValues(), _mechanism.NumberOfJoints - 1) * _local; } }

        /// <summary>The flange frame in the world at the present joint values.</summary>
        public Matrix4 GlobalMatrix { get { return _mechanism.Transform.GlobalMatrix * LocalMatrix; } }
    }

    public partial class Mechanism : GraphicComponent
    {
        private readonly DenavitHartenbergParameters[] _dh;
        private readonly JointType[] _types;
        private readonly double[] _min;
        private readonly double[] _max;
        private readonly double[] _home;
        private double[] _values;
        private readonly Flange[] _flanges;

        public MechanismType MechanismType { get; private set; }

        /// <summary>The task that moves the mechanism.</summary>
        public RsTask Task { get; internal set; }
        public string ModelName { get; set; }

        internal int NumberOfJoints { get { return _dh.Length; } }

        /// <param name="flange">the flange frame relative to the frame of the last joint</param>
        public Mechanism(string name, string modelName, MechanismType type, DenavitHartenbergParameters[] dh, JointType[] types,
            double[] minLimits, double[] maxLimits, double[] home, Matrix4 flange) : base(name)
        {
            ModelName = modelName;
            MechanismType = type;
            _dh = dh;
            _types = types;
            _min = minLimits;
            _max = maxLimits;
            _home = home;
            _values = (double[])home.Clone();
            _flanges = new[] { new Flange(this, flange) };
        }

        public event EventHandler JointValuesChanged;

        public DenavitHartenbergParameters[] GetDenavitHartenbergParameters() { return _dh; }

        public JointType[] GetJointTypes() { return (JointType[])_types.Clone(); }

        public Flange[] GetFlanges() { return _flanges; }

        public double[] GetJointValues() { return (double[])_values.Clone(); }

        public double[] GetHomePosition() { return (double[])_home.Clone(); }

        public bool SetJointValues(double[] values, bool notify)
        {
            return SetJointValues(values, notify, false);
        }

        /// <summary>Refuses values outside the limits unless ignoreLimits is set.</summary>
        public bool SetJointValues(double[] values, bool notify, bool ignoreLimits)
        {
            if (values == null || values.Length < _values.Length)
            {
                return false;
            }
            for (int i = 0; i < _values.Length && !ignoreLimits; i++)
            {
                if (values[i] < _min[i] || values[i] > _max[i])
                {
                    return false;
                }
            }
            Array.Copy(values, _values, _values.Length);
            if (notify)
            {
                JointValuesChanged?.Invoke(this, EventArgs.Empty);
            }
            return true;
        }

        public void GetJointLimits(out double[] min, out double[] max)
        {
            min = (double[])_min.Clone();
            max = (double[])_max.Clone();
        }

        /// <summary>The limits of the model, before any change made in the station.</summary>
        public void GetStaticJointLimits(out double[] min, out double[] max)
        {
            GetJointLimits(out min, out max);
        }

        /// <summary>The frame of joint index (its axis is Z) in the mechanism's base frame at the present values.</summary>
        public Matrix4 GetJointTransform(int index)
        {
            return ChainTransform(_values, index);
        }

        /// <summary>The base, each joint's frame and the flange at the present values: the links' reach, for the bounding box.</summary>
        internal override void CollectPoints(List<Vector3> points)
        {
            points.Add(new Vector3());
            for (int i = 0; i < NumberOfJoints; i++)
            {
                points.Add(ChainTransform(_values, i).Translation);
            }
            foreach (Flange flange in _flanges)
            {
                points.Add(flange.LocalMatrix.Translation);
            }
        }

        internal Matrix4 ChainTransform(double[] values, int last)
        {
            Matrix4 m = Matrix4.Identity;
            for (int i = 0; i <= last; i++)
            {
                DenavitHartenbergParameters p = _dh[i];
                double theta = p.Theta, d = p.D;
                if (_types[i] == JointType.Prismatic) d += values[i]; else theta += values[i];
                double ca = System.Math.Cos(p.Alpha), sa = System.Math.Sin(p.Alpha);
                double ct = System.Math.Cos(theta), st = System.Math.Sin(theta);
                Matrix4 link = new Matrix4(new Vector3(ct, st * ca, st * sa), new Vector3(-st, ct * ca, ct * sa),
                    new Vector3(0, -sa, ca), new Vector3(p.A, -sa * d, ca * d));
                m = m * link;
            }
            return m;
        }
    }
}
