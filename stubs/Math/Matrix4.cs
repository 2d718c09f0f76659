// Stand-in for the host SDK's DRAVEVIO.Robotics.Math.Matrix4: a rigid transform held as four
// columns, the axes x, y, z and the translation t. Real arithmetic; only the members the add-in calls.
namespace DRAVEVIO.Robotics.Math
{
    public struct Matrix4
    {
        public Vector3 x;
        public Vector3 y;
        public Vector3 z;
        public Vector3 t;

        public Matrix4(Vector3 x, Vector3 y, Vector3 z, Vector3 t)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.t = t;
        }

        public static Matrix4 Identity
        {
            get { return new Matrix4(new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1), new Vector3()); }
        }

        public Vector3 Translation
        {
            get { return t; }
            set { t = value; }
        }

        public Vector3 GetAxisVector(Axis axis)
        {
            return axis == Axis.X ? x : axis == Axis.Y ? y : z;
        }

        /// <summary>Element of the rotation part, row r and column c.</summary>
        private double R(int r, int c) { return (c == 0 ? x : c == 1 ? y : z)[r]; }

        public Quaternion Quaternion
        {
            get
            {
                double trace = R(0, 0) + R(1, 1) + R(2, 2);
                double w, a, b, c;
                if (trace > 0)
                {
                    double s = System.Math.Sqrt(trace + 1.0) * 2;
                    w = 0.25 * s; a = (R(2, 1) - R(1, 2)) / s; b = (R(0, 2) - R(2, 0)) / s; c = (R(1, 0) - R(0, 1)) / s;
                }
                else if (R(0, 0) > R(1, 1) && R(0, 0) > R(2, 2))
                {
                    double s = System.Math.Sqrt(1.0 + R(0, 0) - R(1, 1) - R(2, 2)) * 2;
                    w = (R(2, 1) - R(1, 2)) / s; a = 0.25 * s; b = (R(0, 1) + R(1, 0)) / s; c = (R(0, 2) + R(2, 0)) / s;
                }
                else if (R(1, 1) > R(2, 2))
                {
                    double s = System.Math.Sqrt(1.0 + R(1, 1) - R(0, 0) - R(2, 2)) * 2;
                    w = (R(0, 2) - R(2, 0)) / s; a = (R(0, 1) + R(1, 0)) / s; b = 0.25 * s; c = (R(1, 2) + R(2, 1)) / s;
                }
                else
                {
                    double s = System.Math.Sqrt(1.0 + R(2, 2) - R(0, 0) - R(1, 1)) * 2;
                    w = (R(1, 0) - R(0, 1)) / s; a = (R(0, 2) + R(2, 0)) / s; b = (R(1, 2) + R(2, 1)) / s; c = 0.25 * s;
                }
                if (w < 0) { w = -w; a = -a; b = -b; c = -c; }
                return new Quaternion(w, a, b, c);
            }
            set
            {
                double n = System.Math.Sqrt(value.q1 * value.q1 + value.q2 * value.q2 + value.q3 * value.q3 + value.q4 * value.q4);
                double w = value.q1 / n, a = value.q2 / n, b = value.q3 / n, c = value.q4 / n;
                x = new Vector3(1 - 2 * (b * b + c * c), 2 * (a * b + w * c), 2 * (a * c - w * b));
                y = new Vector3(2 * (a * b - w * c), 1 - 2 * (a * a + c * c), 2 * (b * c + w * a));
                z = new Vector3(2 * (a * c + w * b), 2 * (b * c - w * a), 1 - 2 * (a * a + b * b));
            }
        }

        /// <summary>Rotations about X, Y and Z (radians) that, applied as Rz * Ry * Rx, give the rotation part.</summary>
        public Vector3 EulerZYX
        {
            get
            {
                double ry = System.Math.Asin(-System.Math.Max(-1, System.Math.Min(1, R(2, 0))));
                double rx, rz;
                if (System.Math.Abs(R(2, 0)) < 1 - 1e-12)
                {
                    rx = System.Math.Atan2(R(2, 1), R(2, 2));
                    rz = System.Math.Atan2(R(1, 0), R(0, 0));
                }
                else
                {
                    rx = 0;
                    rz = System.Math.Atan2(-R(0, 1), R(1, 1));
                }
                return new Vector3(rx, ry, rz);
            }
            set
            {
                double cx = System.Math.Cos(value.x), sx = System.Math.Sin(value.x);
                double cy = System.Math.Cos(value.y), sy = System.Math.Sin(value.y);
                double cz = System.Math.Cos(value.z), sz = System.Math.Sin(value.z);
                x = new Vector3(cz * cy, sz * cy, -sy);
                y = new Vector3(cz * sy * sx - sz * cx, sz * sy * sx + cz * cx, cy * sx);
                z = new Vector3(cz * sy * cx + sz * sx, sz * sy * cx - cz * sx, cy * cx);
            }
        }

        public Vector3 MultiplyVector(Vector3 v) { return x * v.x + y * v.y + z * v.z; }

        public Vector3 MultiplyPoint(Vector3 p) { return MultiplyVector(p) + t; }

        public Matrix4 Multiply(Matrix4 m)
        {
            return new Matrix4(MultiplyVector(m.x), MultiplyVector(m.y), MultiplyVector(m.z), MultiplyPoint(m.t));
        }

        public static Matrix4 operator *(Matrix4 a, Matrix4 b) { return a.Multiply(b); }

        /// <summary>Inverse of a rigid transform: the transposed rotation and the translation taken back through it.</summary>
        public Matrix4 Inverse()
        {
            Vector3 ix = new Vector3(x.x, y.x, z.x), iy = new Vector3(x.y, y.y, z.y), iz = new Vector3(x.z, y.z, z.z);
            Matrix4 r = new Matrix4(ix, iy, iz, new Vector3());
            r.t = -r.MultiplyVector(t);
            return r;
        }

        /// <summary>Rotates this frame by angle (radians) about an axis through the origin of the world.</summary>
        public void Rotate(Vector3 axis, double angle)
        {
            Rotate(new Vector3(), axis, angle);
        }

        /// <summary>Rotates this frame by angle (radians) about the axis through point.</summary>
        public void Rotate(Vector3 point, Vector3 axis, double angle)
        {
            Matrix4 r = AxisAngle(axis, angle);
            x = r.MultiplyVector(x);
            y = r.MultiplyVector(y);
            z = r.MultiplyVector(z);
            t = r.MultiplyVector(t - point) + point;
        }

        private static Matrix4 AxisAngle(Vector3 axis, double angle)
        {
            axis.Normalize();
            double h = angle / 2, s = System.Math.Sin(h);
            Matrix4 r = Identity;
            r.Quaternion = new Quaternion(System.Math.Cos(h), axis.x * s, axis.y * s, axis.z * s);
            return r;
        }

        public override string ToString() { return string.Format("{0} {1}", t, Quaternion); }
    }

    public struct BoundingBox
    {
        public Vector3 min;
        public Vector3 max;

        public BoundingBox(Vector3 min, Vector3 max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
