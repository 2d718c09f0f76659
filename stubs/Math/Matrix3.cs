// Stand-in for the host SDK's DRAVEVIO.Robotics.Math.Matrix3 (a rotation by its three axis columns),
// as 006 SMatrix3 reads and writes it.
namespace DRAVEVIO.Robotics.Math
{
    public struct Matrix3
    {
        public Vector3 x;
        public Vector3 y;
        public Vector3 z;
    }
}
