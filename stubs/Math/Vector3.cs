// Stand-in for the host SDK's DRAVEVIO.Robotics.Math.Vector3 (the host is not in the tree).
// Real arithmetic; only the members that the add-in calls.
using System;

namespace DRAVEVIO.Robotics.Math
{
    public enum Axis { X, Y, Z, Undefined, AxisZ = Z }

    public struct Vector3
    {
        public double x;
        public double y;
        public double z;

        public Vector3(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>The first three components of a homogeneous column.</summary>
        public Vector3(Vector4 v) : this(v.x, v.y, v.z) { }

        public static Vector3 XVector { get { return new Vector3(1, 0, 0); } }
        public static Vector3 YVector { get { return new Vector3(0, 1, 0); } }
        public static Vector3 ZVector { get { return new Vector3(0, 0, 1); } }
        public static Vector3 ZeroVector { get { return new Vector3(); } }

        public double this[int index]
        {
            get { return index == 0 ? x : index == 1 ? y : index == 2 ? z : throw new IndexOutOfRangeException(); }
            set
            {
                if (index == 0) x = value;
                else if (index == 1) y = value;
                else if (index == 2) z = value;
                else throw new IndexOutOfRangeException();
            }
        }

        public double Length() { return System.Math.Sqrt(x * x + y * y + z * z); }

        /// <summary>Scales this vector to unit length; a zero vector stays zero.</summary>
        public void Normalize()
        {
            double l = Length();
            if (l > 0) { x /= l; y /= l; z /= l; }
        }

        public double Dot(Vector3 v) { return x * v.x + y * v.y + z * v.z; }

        public Vector3 Cross(Vector3 v) { return new Vector3(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x); }

        /// <summary>Equal component by component within 1e-6.</summary>
        public bool AlmostEquals(Vector3 v)
        {
            return System.Math.Abs(x - v.x) < 1e-6 && System.Math.Abs(y - v.y) < 1e-6 && System.Math.Abs(z - v.z) < 1e-6;
        }

        /// <summary>This direction, given in frame from, expressed in frame to.</summary>
        public Vector3 TransformVector(Matrix4 from, Matrix4 to)
        {
            return to.Inverse().MultiplyVector(from.MultiplyVector(this));
        }

        /// <summary>This point, given in frame from, expressed in frame to.</summary>
        public Vector3 TransformPoint(Matrix4 from, Matrix4 to)
        {
            return to.Inverse().MultiplyPoint(from.MultiplyPoint(this));
        }

        public Vector3 Multiply(double s) { return new Vector3(x * s, y * s, z * s); }

        public double Distance(Vector3 v) { return (this - v).Length(); }

        public double SquareLength() { return x * x + y * y + z * z; }

        /// <summary>The vector of length one in this direction.</summary>
        public Vector3 Normal()
        {
            Vector3 n = this;
            n.Normalize();
            return n;
        }

        public Vector3 Subtract(Vector3 v) { return this - v; }

        /// <summary>The point, given in the frame m, in the world.</summary>
        public Vector3 TransformPoint(Matrix4 m) { return m.MultiplyPoint(this); }

        /// <summary>The direction, given in the frame m, in the world.</summary>
        public Vector3 TransformVector(Matrix4 m) { return m.MultiplyVector(this); }

        /// <summary>Angle between the two vectors in radians, 0..PI.</summary>
        public double Angle(Vector3 v)
        {
            return System.Math.Atan2(Cross(v).Length(), Dot(v));
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, double s) { return a.Multiply(s); }
        public static Vector3 operator *(double s, Vector3 a) { return a.Multiply(s); }
        public static Vector3 operator /(Vector3 a, double s) { return new Vector3(a.x / s, a.y / s, a.z / s); }

        public override string ToString() { return string.Format("[{0}, {1}, {2}]", x, y, z); }
    }

    public static class Globals
    {
        public static double DegToRad(double deg) { return deg * System.Math.PI / 180.0; }
        public static double RadToDeg(double rad) { return rad * 180.0 / System.Math.PI; }
        public static bool AlmostEquals(this double a, double b) { return System.Math.Abs(a - b) < 1e-9; }
    }
}
