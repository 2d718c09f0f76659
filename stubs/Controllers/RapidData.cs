// Stand-in for the controller SDK's RAPID data types (DRAVEVIO.Robotics.Controllers.RapidDomain):
// robtarget and the records it is made of, each holding its components as RAPID num (single
// precision); ToString writes the RAPID literal, e.g.
// [[600,0,800],[1,0,0,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]]. Tooldata, wobjdata,
// speeddata, zonedata and loaddata, which 015 only makes and nothing reads, are empty.
using System.Globalization;

namespace DRAVEVIO.Robotics.Controllers.RapidDomain
{
    internal static class RapidText
    {
        public static string Num(float value) { return value.ToString(CultureInfo.InvariantCulture); }
    }

    /// <summary>RAPID pos: a position in mm.</summary>
    public struct Pos
    {
        public float X;
        public float Y;
        public float Z;

        public override string ToString() { return "[" + RapidText.Num(X) + "," + RapidText.Num(Y) + "," + RapidText.Num(Z) + "]"; }
    }

    /// <summary>RAPID orient: a quaternion, Q1 the scalar part.</summary>
    public struct Orient
    {
        public float Q1;
        public float Q2;
        public float Q3;
        public float Q4;

        public override string ToString()
        {
            return "[" + RapidText.Num(Q1) + "," + RapidText.Num(Q2) + "," + RapidText.Num(Q3) + "," + RapidText.Num(Q4) + "]";
        }
    }

    /// <summary>RAPID confdata: the quadrants of axes 1, 4 and 6 and the configuration number.</summary>
    public struct ConfData
    {
        public int Cf1;
        public int Cf4;
        public int Cf6;
        public int Cfx;

        public override string ToString() { return "[" + Cf1 + "," + Cf4 + "," + Cf6 + "," + Cfx + "]"; }
    }

    /// <summary>RAPID extjoint: six external axes, 9E+09 for an axis that is not used.</summary>
    public struct ExtJoint
    {
        public float Eax_a;
        public float Eax_b;
        public float Eax_c;
        public float Eax_d;
        public float Eax_e;
        public float Eax_f;

        public override string ToString()
        {
            return "[" + RapidText.Num(Eax_a) + "," + RapidText.Num(Eax_b) + "," + RapidText.Num(Eax_c) + ","
                + RapidText.Num(Eax_d) + "," + RapidText.Num(Eax_e) + "," + RapidText.Num(Eax_f) + "]";
        }
    }

    public struct RobTarget
    {
        public Pos Trans;
        public Orient Rot;
        public ConfData Robconf;
        public ExtJoint Extax;

        public override string ToString() { return "[" + Trans + "," + Rot + "," + Robconf + "," + Extax + "]"; }
    }

    /// <summary>RAPID loaddata.</summary>
    public struct LoadData
    {
    }

    /// <summary>RAPID tooldata.</summary>
    public struct ToolData
    {
    }

    /// <summary>RAPID wobjdata.</summary>
    public struct WobjData
    {
    }

    /// <summary>RAPID speeddata.</summary>
    public struct SpeedData
    {
    }

    /// <summary>RAPID zonedata.</summary>
    public struct ZoneData
    {
    }
}
