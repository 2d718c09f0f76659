// Stand-in for the host's freehand tools (the Freehand group of the Home tab): moving and rotating an
// object by dragging it in the 3D view, in the reference frame chosen in the group's list. There is no 3D
// view: Drag places the target where a drag would leave it and raises its change notice.
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public static class Freehand
    {
        /// <summary>The entries of the group's reference list, in their order.</summary>
        public static readonly string[] References = { "World", "Local", "UCS", "Work Object", "Tool" };

        /// <summary>The index of the chosen entry of References.</summary>
        public static int ReferenceIndex { get; set; }

        /// <summary>What the host does when the user drags the target to the given place in the world.</summary>
        public static void Drag(RsTarget target, Matrix4 globalMatrix)
        {
            target.RobTarget.Frame.GlobalMatrix = globalMatrix;
            target.OnChanged(ProjectObjectChangeType.Freehand);
            DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicPicker.OnAfterFreehand(target);
        }
    }
}
