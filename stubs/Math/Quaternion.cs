// Stand-in for the host SDK's DRAVEVIO.Robotics.Math.Quaternion: q1 is the scalar part, q2..q4 the
// vector part (the order of a RAPID orient).
namespace DRAVEVIO.Robotics.Math
{
    public struct Quaternion
    {
        public double q1;
        public double q2;
        public double q3;
        public double q4;

        public Quaternion(double q1, double q2, double q3, double q4)
        {
            this.q1 = q1;
            this.q2 = q2;
            this.q3 = q3;
            this.q4 = q4;
        }

        /// <summary>The rotation of the Euler angles (radians) about X, Y and Z, applied as Rz * Ry * Rx.</summary>
        public Quaternion(double rx, double ry, double rz)
        {
            Matrix4 m = Matrix4.Identity;
            m.EulerZYX = new Vector3(rx, ry, rz);
            this = m.Quaternion;
        }

        public static Quaternion Identity { get { return new Quaternion(1, 0, 0, 0); } }

        /// <summary>q1 to q4 at 0 to 3.</summary>
        public double this[int index]
        {
            get { return index == 0 ? q1 : index == 1 ? q2 : index == 2 ? q3 : index == 3 ? q4 : throw new System.IndexOutOfRangeException(); }
            set
            {
                if (index == 0) q1 = value;
                else if (index == 1) q2 = value;
                else if (index == 2) q3 = value;
                else if (index == 3) q4 = value;
                else throw new System.IndexOutOfRangeException();
            }
        }

        public override string ToString() { return string.Format("[{0}, {1}, {2}, {3}]", q1, q2, q3, q4); }
    }
}
