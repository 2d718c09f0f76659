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

        public override string ToString() { return string.Format("[{0}, {1}, {2}, {3}]", q1, q2, q3, q4); }
    }
}
