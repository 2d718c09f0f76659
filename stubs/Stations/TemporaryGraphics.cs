// Stand-in for the host's temporary graphics (DRAVEVIO.Robotics.RobotStudio.Stations.TemporaryGraphic and
// the station's collection of them): shapes shown in the 3D view but not saved with the station. They are
// kept as plain records of their shape and frame; nothing is drawn.
using System.Collections.Generic;
using System.Drawing;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public class TemporaryGraphic
    {
        /// <summary>"Cylinder", "Cone", "Line", "Arrow", "Arc", "Circle", "Frame", "Sphere", "Marker", "Part", "PointCloud" or "Trace".</summary>
        public string Shape { get; private set; }

        /// <summary>Where the shape stands: in the world, or in the frame of what it is attached to.</summary>
        public Matrix4 Matrix { get; set; }

        public ProjectObject AttachedTo { get; private set; }

        public bool Deleted { get; private set; }

        internal TemporaryGraphic(string shape, Matrix4 matrix)
        {
            Shape = shape;
            Matrix = matrix;
        }

        /// <summary>Makes the shape follow the object.</summary>
        public void Attach(ProjectObject parent)
        {
            AttachedTo = parent;
        }

        public void Delete()
        {
            Deleted = true;
        }

        /// <summary>The part a "Part" shape shows.</summary>
        public Part Part { get; internal set; }

        public bool Visible { get; set; } = true;

        /// <summary>Whether a click in the view can pick the shape.</summary>
        public bool Pickable { get; set; }

        /// <summary>Continues a trace to the point; the stand-in keeps no trace's points, as nothing reads them.</summary>
        public void ContinueTrace(Vector3 point, Color color, bool newSegment)
        {
        }
    }

    public class TemporaryGraphicCollection : List<TemporaryGraphic>
    {
        public TemporaryGraphic DrawCylinder(Matrix4 matrix, double radius, double height, Color color)
        {
            return Draw(new TemporaryGraphic("Cylinder", matrix));
        }

        public TemporaryGraphic DrawCone(Matrix4 matrix, double radius, double height, Color color)
        {
            return Draw(new TemporaryGraphic("Cone", matrix));
        }

        public TemporaryGraphic DrawLine(Vector3 start, Vector3 end, double width, Color color)
        {
            return Draw(new TemporaryGraphic("Line", new Matrix4(start)));
        }

        /// <summary>An arrow from start to end with a tip of that length.</summary>
        public TemporaryGraphic DrawArrow(Vector3 end, Vector3 start, double tipLength, double width, Color color)
        {
            return Draw(new TemporaryGraphic("Arrow", new Matrix4(start)));
        }

        /// <summary>An arc about the Z axis of the frame, from startAngle to endAngle (radians).</summary>
        public TemporaryGraphic DrawArc(Matrix4 frame, double radius, double startAngle, double endAngle, double width, Color color)
        {
            return Draw(new TemporaryGraphic("Arc", frame));
        }

        public TemporaryGraphic DrawCircle(Matrix4 frame, double radius, double width, Color color)
        {
            return Draw(new TemporaryGraphic("Circle", frame));
        }

        /// <summary>The axes of the frame, each of that length.</summary>
        public TemporaryGraphic DrawFrame(Matrix4 frame, double size, double width)
        {
            return Draw(new TemporaryGraphic("Frame", frame));
        }

        public TemporaryGraphic DrawSphere(Vector3 center, double radius, Color color)
        {
            return Draw(new TemporaryGraphic("Sphere", new Matrix4(center)));
        }

        public TemporaryGraphic DrawMarker(Vector3 position, double size, double width, bool fixedSize, Color color)
        {
            return Draw(new TemporaryGraphic("Marker", new Matrix4(position)));
        }

        /// <summary>A copy of the part, placed at the frame, shown with that opacity.</summary>
        public TemporaryGraphic DrawPart(Matrix4 frame, Part part, double opacity)
        {
            TemporaryGraphic graphic = Draw(new TemporaryGraphic("Part", frame));
            graphic.Part = part.Copy();
            return graphic;
        }

        public TemporaryGraphic DrawPart(Matrix4 frame, Part part)
        {
            return DrawPart(frame, part, 1.0);
        }

        public TemporaryGraphic DrawPointCloud(Matrix4 frame, Vector3[] points, Color color, double size)
        {
            return Draw(new TemporaryGraphic("PointCloud", frame));
        }

        /// <summary>A trace that starts at the point; ContinueTrace goes on with it.</summary>
        public TemporaryGraphic DrawTrace(Vector3 start, double width, double maxLength)
        {
            return Draw(new TemporaryGraphic("Trace", Matrix4.Identity));
        }

        private TemporaryGraphic Draw(TemporaryGraphic graphic)
        {
            Add(graphic);
            return graphic;
        }
    }

    public partial class Station
    {
        private readonly TemporaryGraphicCollection _temporaryGraphics = new TemporaryGraphicCollection();

        public TemporaryGraphicCollection TemporaryGraphics { get { return _temporaryGraphics; } }
    }
}
