// Stand-in for the host SDK's DRAVEVIO.Robotics.Math.Vector4: a homogeneous column of a Matrix4
// (w is 0 for a direction, 1 for a point).
using System;

namespace DRAVEVIO.Robotics.Math
{
    public struct Vector4
    {
        public double x;
        public double y;
        public double z;
        public double w;

        public Vector4(double x, double y, double z, double w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public Vector4(Vector3 v, double w) : this(v.x, v.y, v.z, w) { }

        public double this[int index]
        {
            get { return index == 0 ? x : index == 1 ? y : index == 2 ? z : index == 3 ? w : throw new IndexOutOfRangeException(); }
            set
            {
                if (index == 0) x = value;
                else if (index == 1) y = value;
                else if (index == 2) z = value;
                else if (index == 3) w = value;
                else throw new IndexOutOfRangeException();
            }
        }

        /// <summary>Scales x, y and z to unit length; w stays.</summary>
        public void Normalize()
        {
            double l = System.Math.Sqrt(x * x + y * y + z * z);
            if (l > 0) { x /= l; y /= l; z /= l; }
        }

        public static Vector4 operator -(Vector4 a) { return new Vector4(-a.x, -a.y, -a.z, -a.w); }

        /// <summary>The first three components.</summary>
        public Vector3 Vector3 { get { return new Vector3(x, y, z); } }
    }
}
