// Stand-in for the host's 3D view (DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicControl,
// GraphicPicker) and its internal view interface. The renderer is not rebuilt: the control is a
// plain panel, and a pick reaches the add-in as the event that the host would raise. Nothing raises
// a pick preview or a freehand drag here; the add-in only listens for them.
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

        private readonly GraphicPicker _picker = new GraphicPicker();

        /// <summary>The view's picker: what a click in the view picks and what a drag does.</summary>
        public GraphicPicker Picker { get { return _picker; } }

        private readonly TemporaryGraphicCollection _temporaryGraphics = new TemporaryGraphicCollection();

        /// <summary>Shapes shown in this view only.</summary>
        public TemporaryGraphicCollection TemporaryGraphics { get { return _temporaryGraphics; } }

        /// <summary>The point in the middle of the view; the stand-in looks down the world's Z axis at it.</summary>
        public Vector3 Center { get; private set; }

        /// <summary>Pixels per metre of the view.</summary>
        public double Zoom { get; private set; } = 500;

        /// <summary>Turns the view to look at the point; the time (seconds) of the host's animation is not kept.</summary>
        public void ViewCenter(Vector3 center, float time)
        {
            Center = center;
            Invalidate();
        }

        /// <summary>Where a point of the world shows in the view: the stand-in's view looks down from above.</summary>
        public System.Drawing.Point ProjectPointToScreen(Vector3 point)
        {
            return new System.Drawing.Point((int)System.Math.Round(Width / 2.0 + (point.x - Center.x) * Zoom),
                (int)System.Math.Round(Height / 2.0 - (point.y - Center.y) * Zoom));
        }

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

    public class GraphicPicker
    {
        public static event GraphicPickEventHandler GraphicPick;

        /// <summary>Raised while the pointer rests on an object, before the user picks it.</summary>
        public static event GraphicPickEventHandler GraphicPickPreview;

        /// <summary>Raised when a freehand drag has moved an object.</summary>
        public static event EventHandler<AfterFreehandEventArgs> AfterFreehand;

        /// <summary>What a pick in the view selects, and what it snaps to.</summary>
        public SelectionModes SelectionMode { get; set; }
        public SnapMode SnapMode { get; set; }

        /// <summary>What a drag in the view does to the selected object.</summary>
        public FreehandMode FreehandMode { get; set; }

        /// <summary>What the host does when the user picks in the 3D view.</summary>
        public static void Pick(ProjectObject pickedObject, Vector3 position)
        {
            GraphicPick?.Invoke(null, new GraphicPickEventArgs(pickedObject, position));
        }

    }

    public class AfterFreehandEventArgs : EventArgs
    {
        public ProjectObject Object { get; private set; }
    }

    [Flags]
    public enum SelectionModes
    {
        Objects3D = 2,
        Surfaces = 4,
        Faces = 4,
        Face = 4,
        Edges = 8,
        Edge = 8,
        Wires = 16,
        Wire = 16,
        CurveSplines = 32
    }

    [Flags]
    public enum SnapMode
    {
        None = 0,
        Nothing = 0,
        Object = 1,
        Faces = 2,
        Edge = 4,
        Curves = 8
    }

    public enum FreehandMode
    {
        Move,
        Translate = Move,
        Rotate,
        Position
    }
}

namespace RobotStudio.API.Internal
{
    public interface IApiGfxView
    {
        void ExamineBox(BoundingBox box, Vector3 direction, float time);
    }
}
