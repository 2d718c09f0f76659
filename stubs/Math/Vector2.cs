// Stand-in for the host SDK's DRAVEVIO.Robotics.Math.Vector2 (a surface's u, v parameters), as 006
// SVector2 reads it.
namespace DRAVEVIO.Robotics.Math
{
    public struct Vector2
    {
        public double u;
        public double v;
    }
}
