// Stand-in for the obfuscator's string table (Controller.IRCompSupport.LocStrings) that 007 Kin.cs
// reads its robot model names and messages from. The table is not in the tree and is not decoded:
// each index gives a placeholder made from the index, never empty, so it matches no real name. It
// sits under Process.Motion, where Kin.cs finds it, so that it hides no Controller type elsewhere.
namespace DRAVEVIO.Robotics.Process.Motion.Controller.IRCompSupport
{
    public static class LocStrings
    {
        public static string LocalizedString(int index)
        {
            return "#LocString" + index;
        }
    }
}
