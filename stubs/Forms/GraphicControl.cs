// Stand-in for the host's 3D view (DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicControl,
// GraphicPicker) and its internal view interface. The renderer is not rebuilt: the control is a
// plain panel, and a pick reaches the add-in as the GraphicPick event that the host would raise.
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public class GraphicControl : Panel
    {
        /// <summary>The view that has the focus; none in the stand-in unless the host sets one.</summary>
        public static GraphicControl ActiveGraphicControl { get; set; }

        public bool ShowButtons { get; set; }
        public bool ShowCoordinateSystem { get; set; }
        public bool ShowUCSGrid { get; set; }
        public bool ShowFloor { get; set; }
        public bool PickingEnabled { get; set; }
        public ProjectObject RootObject { get; set; }

        /// <summary>The renderer's view; there is no renderer in the stand-in.</summary>
        public global::RobotStudio.API.Internal.IApiGfxView GetView()
        {
            return null;
        }
        /// <summary>Redraws the 3D views; the stand-in's only view is the active one.</summary>
        public static void UpdateAll()
        {
            if (ActiveGraphicControl != null)
            {
                ActiveGraphicControl.Invalidate();
            }
        }
    }

    public class GraphicPickEventArgs : EventArgs
    {
        public ProjectObject PickedObject { get; private set; }
        public Vector3 PickedPosition { get; private set; }

        public GraphicPickEventArgs(ProjectObject pickedObject, Vector3 pickedPosition)
        {
            PickedObject = pickedObject;
            PickedPosition = pickedPosition;
        }
    }

    public delegate void GraphicPickEventHandler(object sender, GraphicPickEventArgs e);

    public static class GraphicPicker
    {
        public static event GraphicPickEventHandler GraphicPick;

        /// <summary>What the host does when the user picks in the 3D view.</summary>
        public static void Pick(ProjectObject pickedObject, Vector3 position)
        {
            GraphicPick?.Invoke(null, new GraphicPickEventArgs(pickedObject, position));
        }
    }
}

namespace RobotStudio.API.Internal
{
    public interface IApiGfxView
    {
        void ExamineBox(BoundingBox box, Vector3 direction, float time);
    }
}
