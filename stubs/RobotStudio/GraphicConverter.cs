// Stand-in for the host's graphic converters (DRAVEVIO.Robotics.RobotStudio.GraphicConverter), the
// plug-ins that export station objects to 3D model files. No model format is written: Export writes
// a plain text file of the object's geometry, each face of each part's bodies as its outline's
// points in world coordinates (metres), whatever the file's extension.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public abstract class GraphicConverter
    {
        private readonly List<string> _extensions = new List<string>();

        public bool SupportsImport { get; protected set; }

        public bool SupportsExport { get; protected set; }

        public string DisplayName { get; protected set; }

        public List<string> Extensions { get { return _extensions; } }

        public virtual bool CanExport(ProjectObject projectObject)
        {
            return false;
        }

        /// <summary>Writes the parts of the object (a part, or the parts among its graphic components) to the file.</summary>
        public virtual void Export(ProjectObject projectObject, string fileName, object options)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                foreach (Part part in PartsOf(projectObject))
                {
                    writer.WriteLine("part " + part.Name);
                    foreach (Body body in part.Bodies)
                    {
                        foreach (Face face in body.Faces)
                        {
                            writer.WriteLine("face");
                            foreach (Vector3 w in Body.GlobalPoints(face))
                            {
                                writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", w.x, w.y, w.z));
                            }
                        }
                    }
                }
            }
        }

        private static IEnumerable<Part> PartsOf(ProjectObject projectObject)
        {
            Part part = projectObject as Part;
            if (part != null)
            {
                yield return part;
            }
            IHasGraphicComponents holder = projectObject as IHasGraphicComponents;
            if (holder != null)
            {
                foreach (GraphicComponent component in holder.GraphicComponents)
                {
                    foreach (Part p in PartsOf(component)) yield return p;
                }
            }
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    /// <summary>A project object that holds graphic components, such as the station.</summary>
    public interface IHasGraphicComponents
    {
        GraphicComponentCollection GraphicComponents { get; }
    }

    public partial class Station : IHasGraphicComponents
    {
    }
}
