// Stand-in for the host SDK's DRAVEVIO.Robotics.Math.Matrix4: a rigid transform held as four
// homogeneous columns, the axes x, y, z (w = 0) and the translation t (w = 1). Real arithmetic; only
// the members the add-in calls.
namespace DRAVEVIO.Robotics.Math
{
    public struct Matrix4
    {
        public Vector4 x;
        public Vector4 y;
        public Vector4 z;
        public Vector4 t;

        public Matrix4(Vector4 x, Vector4 y, Vector4 z, Vector4 t)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.t = t;
        }

        public Matrix4(Vector3 x, Vector3 y, Vector3 z, Vector3 t)
            : this(new Vector4(x, 0), new Vector4(y, 0), new Vector4(z, 0), new Vector4(t, 1))
        {
        }

        /// <summary>A translation with no rotation.</summary>
        public Matrix4(Vector3 translation) : this(Vector3.XVector, Vector3.YVector, Vector3.ZVector, translation)
        {
        }

        public Matrix4(Vector3 translation, Quaternion rotation) : this(translation)
        {
            Quaternion = rotation;
        }

        /// <param name="eulerZYX">rotations about X, Y and Z in radians, see EulerZYX</param>
        public Matrix4(Vector3 translation, Vector3 eulerZYX) : this(translation)
        {
            EulerZYX = eulerZYX;
        }

        public static Matrix4 Identity
        {
            get { return new Matrix4(new Vector3()); }
        }

        public Vector3 Translation
        {
            get { return t.Vector3; }
            set { t = new Vector4(value, 1); }
        }

        public Vector3 GetAxisVector(Axis axis)
        {
            return (axis == Axis.X ? x : axis == Axis.Y ? y : z).Vector3;
        }

        /// <summary>True when any element is not a number (an unset frame).</summary>
        public bool IsNaN
        {
            get
            {
                for (int c = 0; c < 4; c++)
                {
                    Vector4 col = Column(c);
                    if (double.IsNaN(col.x) || double.IsNaN(col.y) || double.IsNaN(col.z) || double.IsNaN(col.w)) return true;
                }
                return false;
            }
        }

        public bool IsIdentity()
        {
            return AlmostEquals(Identity);
        }

        /// <summary>Equal element by element within 1e-6.</summary>
        public bool AlmostEquals(Matrix4 m)
        {
            for (int c = 0; c < 4; c++)
            {
                for (int r = 0; r < 4; r++)
                {
                    double a = Column(c)[r], b = m.Column(c)[r];
                    if (System.Math.Abs(a - b) > 1e-6) return false;
                }
            }
            return true;
        }

        /// <summary>Scales every element but the homogeneous row; callers normalize the axes again.</summary>
        public void Scale(double factor)
        {
            x = new Vector4(x.Vector3 * factor, x.w);
            y = new Vector4(y.Vector3 * factor, y.w);
            z = new Vector4(z.Vector3 * factor, z.w);
            t = new Vector4(t.Vector3 * factor, t.w);
        }

        /// <summary>Moves the frame by offset, given in the parent frame.</summary>
        public void Translate(Vector3 offset)
        {
            Translation = Translation + offset;
        }

        /// <summary>Moves the frame along its own axes.</summary>
        public void TranslateLocal(double dx, double dy, double dz)
        {
            Translation = Translation + MultiplyVector(new Vector3(dx, dy, dz));
        }

        private Vector4 Column(int c) { return c == 0 ? x : c == 1 ? y : c == 2 ? z : t; }

        /// <summary>Element of the rotation part, row r and column c.</summary>
        private double R(int r, int c) { return Column(c)[r]; }

        private void SetRotation(Vector3 ax, Vector3 ay, Vector3 az)
        {
            x = new Vector4(ax, 0);
            y = new Vector4(ay, 0);
            z = new Vector4(az, 0);
        }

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
                SetRotation(new Vector3(1 - 2 * (b * b + c * c), 2 * (a * b + w * c), 2 * (a * c - w * b)),
                    new Vector3(2 * (a * b - w * c), 1 - 2 * (a * a + c * c), 2 * (b * c + w * a)),
                    new Vector3(2 * (a * c + w * b), 2 * (b * c - w * a), 1 - 2 * (a * a + b * b)));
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
                SetRotation(new Vector3(cz * cy, sz * cy, -sy),
                    new Vector3(cz * sy * sx - sz * cx, sz * sy * sx + cz * cx, cy * sx),
                    new Vector3(cz * sy * cx + sz * sx, sz * sy * cx - cz * sx, cy * cx));
            }
        }

        public Vector3 MultiplyVector(Vector3 v) { return x.Vector3 * v.x + y.Vector3 * v.y + z.Vector3 * v.z; }

        public Vector3 MultiplyPoint(Vector3 p) { return MultiplyVector(p) + t.Vector3; }

        public Matrix4 Multiply(Matrix4 m)
        {
            return new Matrix4(MultiplyVector(m.x.Vector3), MultiplyVector(m.y.Vector3), MultiplyVector(m.z.Vector3), MultiplyPoint(m.t.Vector3));
        }

        public static Matrix4 operator *(Matrix4 a, Matrix4 b) { return a.Multiply(b); }

        /// <summary>Inverse of a rigid transform: the transposed rotation and the translation taken back through it.</summary>
        public Matrix4 Inverse()
        {
            Vector3 ix = new Vector3(x.x, y.x, z.x), iy = new Vector3(x.y, y.y, z.y), iz = new Vector3(x.z, y.z, z.z);
            Matrix4 r = new Matrix4(ix, iy, iz, new Vector3());
            r.Translation = -r.MultiplyVector(t.Vector3);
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
            SetRotation(r.MultiplyVector(x.Vector3), r.MultiplyVector(y.Vector3), r.MultiplyVector(z.Vector3));
            Translation = r.MultiplyVector(Translation - point) + point;
        }

        private static Matrix4 AxisAngle(Vector3 axis, double angle)
        {
            axis.Normalize();
            double h = angle / 2, s = System.Math.Sin(h);
            Matrix4 r = Identity;
            r.Quaternion = new Quaternion(System.Math.Cos(h), axis.x * s, axis.y * s, axis.z * s);
            return r;
        }

        /// <summary>The frame b seen from the frame a: a⁻¹·b.</summary>
        public static Matrix4 RelativeMatrix(Matrix4 a, Matrix4 b) { return a.Inverse() * b; }

        /// <summary>Moves the frame by the offset given in the world.</summary>
        public void Translate(double dx, double dy, double dz) { Translate(new Vector3(dx, dy, dz)); }

        /// <summary>Rotations about X, Y and Z (radians) that, applied as Rx * Ry * Rz, give the rotation part.</summary>
        public Vector3 EulerXYZ
        {
            get
            {
                double ry = System.Math.Asin(System.Math.Max(-1, System.Math.Min(1, R(0, 2))));
                if (System.Math.Abs(R(0, 2)) < 1 - 1e-12)
                    return new Vector3(System.Math.Atan2(-R(1, 2), R(2, 2)), ry, System.Math.Atan2(-R(0, 1), R(0, 0)));
                return new Vector3(System.Math.Atan2(R(2, 1), R(1, 1)), ry, 0);
            }
        }

        /// <summary>Moves the frame by offset, given along its own axes.</summary>
        public void TranslateLocal(Vector3 offset)
        {
            TranslateLocal(offset.x, offset.y, offset.z);
        }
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

        /// <summary>The length of the box's diagonal.</summary>
        public double Diameter() { return (max - min).Length(); }
    }
}
