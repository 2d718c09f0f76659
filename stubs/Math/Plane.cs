// Stand-in for the host SDK's DRAVEVIO.Robotics.Math.Plane. 006 SPlane only holds one (no member of it
// is called), so the type is all there is.
namespace DRAVEVIO.Robotics.Math
{
    public struct Plane
    {
    }
}
