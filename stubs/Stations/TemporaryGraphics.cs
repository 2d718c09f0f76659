// Stand-in for the host's temporary graphics (DRAVEVIO.Robotics.RobotStudio.Stations.TemporaryGraphic and
// the station's collection of them): shapes shown in the 3D view but not saved with the station. They are
// kept as plain records of their shape, frame and colour; nothing is drawn.
using System.Collections.Generic;
using System.Drawing;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public class TemporaryGraphic
    {
        /// <summary>"Cylinder", "Cone" or "Line".</summary>
        public string Shape { get; private set; }

        /// <summary>Where the shape stands: in the world, or in the frame of what it is attached to.</summary>
        public Matrix4 Matrix { get; set; }

        /// <summary>Radius and height of a cylinder or cone; the end point, in its frame, of a line.</summary>
        public Vector3 Size { get; private set; }

        public Color Color { get; private set; }

        public ProjectObject AttachedTo { get; private set; }

        public bool Deleted { get; private set; }

        internal TemporaryGraphic(string shape, Matrix4 matrix, Vector3 size, Color color)
        {
            Shape = shape;
            Matrix = matrix;
            Size = size;
            Color = color;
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
    }

    public class TemporaryGraphicCollection : List<TemporaryGraphic>
    {
        public TemporaryGraphic DrawCylinder(Matrix4 matrix, double radius, double height, Color color)
        {
            return Draw(new TemporaryGraphic("Cylinder", matrix, new Vector3(radius, 0, height), color));
        }

        public TemporaryGraphic DrawCone(Matrix4 matrix, double radius, double height, Color color)
        {
            return Draw(new TemporaryGraphic("Cone", matrix, new Vector3(radius, 0, height), color));
        }

        public TemporaryGraphic DrawLine(Vector3 start, Vector3 end, int width, Color color)
        {
            return Draw(new TemporaryGraphic("Line", new Matrix4(start), end - start, color));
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
