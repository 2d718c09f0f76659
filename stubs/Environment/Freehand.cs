// Stand-in for the host's freehand tools (the Freehand group of the Home tab): moving and rotating an
// object by dragging it in the 3D view, in the reference frame chosen in the group's list. There is no 3D
// view to drag in: the add-in reads only which entry of the list is chosen.
namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public static class Freehand
    {
        /// <summary>The index of the chosen entry of the group's reference list (World, Local, UCS, Work Object, Tool).</summary>
        public static int ReferenceIndex { get; set; }
    }
}
