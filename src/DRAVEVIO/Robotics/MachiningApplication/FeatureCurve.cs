using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>A piece of a feature curve: a wire of the geometry container and the face of the part it runs on.</summary>
    public class WireFace
    {
        public WireFace(Wire wire, Face face)
        {
            Wire = wire;
            Face = face;
        }

        public Wire Wire { get; private set; }

        public Face Face { get; private set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name ?? (Wire == null ? string.Empty : Wire.Name);
        }

        /// <summary>Points along the wire in its direction, in the world.</summary>
        internal List<Vector3> WorldPoints()
        {
            Matrix4 m = Wire.Body == null ? Matrix4.Identity : Wire.Body.Transform.GlobalMatrix;
            List<Vector3> points = new List<Vector3>();
            foreach (Coedge c in Wire.Coedges)
            {
                Vector3[] facets = EdgeChain.Facets(c.Edge);
                if (c.Reversed)
                {
                    System.Array.Reverse(facets);
                }
                foreach (Vector3 p in facets)
                {
                    Vector3 w = m.MultiplyPoint(p);
                    if (points.Count == 0 || !points[points.Count - 1].AlmostEquals(w))
                    {
                        points.Add(w);
                    }
                }
            }
            return points;
        }
    }

    public class WireFaceCollection : List<WireFace>
    {
    }

    /// <summary>A curve the tool follows: wire faces joined end to start.</summary>
    public class FeatureCurve
    {
        public FeatureCurve()
        {
            WireFaces = new WireFaceCollection();
        }

        public FeatureCurve(WireFaceCollection wireFaces)
        {
            WireFaces = wireFaces;
        }

        public string Name { get; set; }

        public WireFaceCollection WireFaces { get; set; }

        public FeatureCurve Clone()
        {
            FeatureCurve copy = new FeatureCurve { Name = Name };
            copy.WireFaces.AddRange(WireFaces);
            return copy;
        }

        /// <summary>Points along the curve in the world, each with the face it lies on.</summary>
        internal List<KeyValuePair<Vector3, Face>> WorldPoints()
        {
            List<KeyValuePair<Vector3, Face>> points = new List<KeyValuePair<Vector3, Face>>();
            foreach (WireFace wf in WireFaces)
            {
                foreach (Vector3 p in wf.WorldPoints())
                {
                    if (points.Count == 0 || !points[points.Count - 1].Key.AlmostEquals(p))
                    {
                        points.Add(new KeyValuePair<Vector3, Face>(p, wf.Face));
                    }
                }
            }
            return points;
        }

        /// <summary>
        /// Starts a closed curve at the point a share percent (0 to 1, as the editor's track bar
        /// gives it) of its length from its start: the wire there is split in two and the pieces
        /// before it go to the end. The replaced wire faces are added to deleted and the new ones
        /// to added; false for an open curve or a point at the start already.
        /// </summary>
        public bool ModifyStartPoint(double percent, ref List<WireFace> deleted, ref List<WireFace> added)
        {
            List<KeyValuePair<Vector3, Face>> points = WorldPoints();
            if (points.Count < 3 || !points[0].Key.AlmostEquals(points[points.Count - 1].Key))
            {
                return false;
            }
            double length = 0;
            for (int i = 1; i < points.Count; i++)
            {
                length += points[i].Key.Distance(points[i - 1].Key);
            }
            double at = length * percent;
            if (at <= 1e-9 || at >= length - 1e-9)
            {
                return false;
            }
            double run = 0;
            for (int k = 0; k < WireFaces.Count; k++)
            {
                List<Vector3> wp = WireFaces[k].WorldPoints();
                for (int i = 1; i < wp.Count; i++)
                {
                    double step = wp[i].Distance(wp[i - 1]);
                    if (run + step >= at)
                    {
                        Vector3 split = wp[i - 1] + (wp[i] - wp[i - 1]) * ((at - run) / step);
                        WireFace old = WireFaces[k];
                        List<Vector3> first = wp.Take(i).ToList();
                        first.Add(split);
                        List<Vector3> second = new List<Vector3> { split };
                        second.AddRange(wp.Skip(i));
                        WireFace a = NewWireFace(first, old), b = NewWireFace(second, old);
                        List<WireFace> order = new List<WireFace> { b };
                        order.AddRange(WireFaces.Skip(k + 1));
                        order.AddRange(WireFaces.Take(k));
                        order.Add(a);
                        deleted.Add(old);
                        added.Add(a);
                        added.Add(b);
                        WireFaces = new WireFaceCollection();
                        WireFaces.AddRange(order.Where(w => w.Wire.GetEdges().Length > 0));
                        return true;
                    }
                    run += step;
                }
            }
            return false;
        }

        private static WireFace NewWireFace(List<Vector3> points, WireFace like)
        {
            Body body = Body.CreatePolyLine(points.Where((p, i) => i == 0 || !p.AlmostEquals(points[i - 1])));
            Part container = like.Wire.Body == null ? null : like.Wire.Body.Parent as Part;
            if (container != null)
            {
                container.Bodies.Add(body);
                body.Transform.GlobalMatrix = Matrix4.Identity;
            }
            return new WireFace(body.Wires[0], like.Face) { Name = like.Name };
        }
    }

    /// <summary>What a geometry group generated: its feature curves and the curve bodies they run along.</summary>
    public class GeometryEntity
    {
        public FeatureCurve[] GeomCurves { get; set; }

        public Body[] Bodies
        {
            get
            {
                if (GeomCurves == null)
                {
                    return new Body[0];
                }
                return GeomCurves.SelectMany(c => c.WireFaces).Select(w => w.Wire.Body).Where(b => b != null).Distinct().ToArray();
            }
        }

        public int Count { get { return GeomCurves == null ? 0 : GeomCurves.Length; } }

        public bool Empty { get { return GeomCurves == null || GeomCurves.All(c => c.WireFaces.Count == 0); } }
    }

    /// <summary>The edges an edge geometry follows, chained into curves.</summary>
    public class EdgeChain
    {
        public EdgeChain()
        {
            Edges = new Edge[0];
        }

        public Edge[] Edges { get; private set; }

        /// <summary>Keeps the edges, each once, in the order they join: see Chains.</summary>
        public void BuildChain(IEnumerable<Edge> edges)
        {
            Edges = Chains(edges.Distinct()).SelectMany(c => c.Select(e => e.Key)).ToArray();
        }

        /// <summary>
        /// The edges joined where they meet (in the world), each chain from one of its free ends,
        /// every edge with whether it runs backwards along its chain.
        /// </summary>
        internal static List<List<KeyValuePair<Edge, bool>>> Chains(IEnumerable<Edge> edges)
        {
            List<Edge> left = edges.ToList();
            List<List<KeyValuePair<Edge, bool>>> chains = new List<List<KeyValuePair<Edge, bool>>>();
            while (left.Count > 0)
            {
                // Start from a free end of a chain (an end no other edge meets), so an open chain runs end to end.
                Edge first = left[0];
                bool firstReversed = false;
                foreach (Edge e in left)
                {
                    bool startFree = !left.Any(o => o != e && (Meets(Start(o, false), Start(e, false)) || Meets(End(o, false), Start(e, false))));
                    bool endFree = !left.Any(o => o != e && (Meets(Start(o, false), End(e, false)) || Meets(End(o, false), End(e, false))));
                    if (startFree || endFree)
                    {
                        first = e;
                        firstReversed = !startFree;
                        break;
                    }
                }
                left.Remove(first);
                List<KeyValuePair<Edge, bool>> chain = new List<KeyValuePair<Edge, bool>> { new KeyValuePair<Edge, bool>(first, firstReversed) };
                Vector3 tail = End(first, firstReversed);
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    foreach (Edge e in left)
                    {
                        bool reversed = Meets(End(e, false), tail);
                        if (reversed || Meets(Start(e, false), tail))
                        {
                            chain.Add(new KeyValuePair<Edge, bool>(e, reversed));
                            tail = End(e, reversed);
                            left.Remove(e);
                            grown = true;
                            break;
                        }
                    }
                }
                chains.Add(chain);
            }
            return chains;
        }

        private static bool Meets(Vector3 a, Vector3 b)
        {
            return a.Distance(b) < 1e-6;
        }

        internal static Vector3 Start(Edge e, bool reversed)
        {
            return World(e).MultiplyPoint((reversed ? e.EndVertex : e.StartVertex).Position);
        }

        internal static Vector3 End(Edge e, bool reversed)
        {
            return Start(e, !reversed);
        }

        internal static Matrix4 World(Edge e)
        {
            return e.Body == null ? Matrix4.Identity : e.Body.Transform.GlobalMatrix;
        }

        /// <summary>Points along the edge from its start to its end, in its body's frame.</summary>
        internal static Vector3[] Facets(Edge e)
        {
            Vector3[] facets = null;
            double[] parameters = null;
            ParameterRange range = new ParameterRange();
            e.GetParameterRange(ref range);
            e.Facet(range.Start, range.End, 1e-4, 0, 0, ref facets, ref parameters);
            return facets;
        }
    }

    /// <summary>Two points: the ends of a segment, or a point and a direction.</summary>
    public class PointSet
    {
        public PointSet()
        {
        }

        public PointSet(Vector3 point1, Vector3 point2)
        {
            Point1 = point1;
            Point2 = point2;
        }

        public Vector3 Point1;

        public Vector3 Point2;

        /// <summary>The point sets, given in frame from, expressed in frame to.</summary>
        public static PointSet[] TransformPointSet(PointSet[] pointSets, Matrix4 from, Matrix4 to)
        {
            return pointSets.Select(p => new PointSet(p.Point1.TransformPoint(from, to), p.Point2.TransformPoint(from, to))).ToArray();
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Point1, Point2);
        }
    }

    /// <summary>A point of a point geometry: a frame (mm, in the work object).</summary>
    public class CAMPoint
    {
        public CAMPoint()
        {
            Mat = Matrix4.Identity;
        }

        public string Name { get; set; }

        public Matrix4 Mat { get; set; }

        /// <summary>An auxiliary point added for a circular move, not measured.</summary>
        public bool Virtual { get; set; }

        public CAMPoint Clone()
        {
            return (CAMPoint)MemberwiseClone();
        }
    }

    /// <summary>Faces of the station's parts that a geometry group machines.</summary>
    public class CutArea
    {
        private List<Face> _faces = new List<Face>();
        private List<string> _faceRefs;

        [XmlIgnore]
        public List<Face> Faces
        {
            get
            {
                if (_faceRefs != null)
                {
                    _faces = _faceRefs.Select(GeometryReference.FindFace).Where(f => f != null).ToList();
                    _faceRefs = null;
                }
                return _faces;
            }
        }

        /// <summary>The faces, as saved with the station.</summary>
        public string[] FaceRefs
        {
            get { return Faces.Select(GeometryReference.Of).ToArray(); }
            set { _faceRefs = value.ToList(); }
        }

        public void BuildArea(List<Face> faces)
        {
            _faceRefs = null;
            _faces = new List<Face>(faces);
        }

        /// <summary>Shows the faces' parts highlighted; the 3D view is not rebuilt, so nothing else changes.</summary>
        [XmlIgnore]
        public bool Highlight { get; set; }
    }

    /// <summary>A face of the station offered for picking.</summary>
    public class FaceWrapper
    {
        public FaceWrapper(Face face)
        {
            Face = face;
        }

        public Face Face { get; private set; }

        public string DisplayName { get { return GeometryReference.Of(Face); } }

        public bool Highlight { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary>A wire offered as a driver curve.</summary>
    public class WireWrapper
    {
        public WireWrapper()
        {
        }

        public WireWrapper(Wire wire)
        {
            Wire = wire;
        }

        [XmlIgnore]
        public Wire Wire { get; private set; }

        /// <summary>The wire's points in the world, as saved with the station.</summary>
        public Vector3[] Points
        {
            get { return new WireFace(Wire, null).WorldPoints().ToArray(); }
            set { Wire = Body.CreatePolyLine(value).Wires[0]; }
        }
    }

    /// <summary>A picked point, ticked to be used.</summary>
    public class PointWapper
    {
        public Vector3 vector3 { get; set; }

        public bool Checked { get; set; }
    }

    /// <summary>How far a model stands off from where its geometry was made.</summary>
    public class ModelOffset
    {
        public ModelOffset(GraphicComponent model, Matrix4 offset)
        {
            Model = model;
            Offset = offset;
        }

        public GraphicComponent Model { get; private set; }

        public Matrix4 Offset { get; private set; }
    }

    /// <summary>A copy of a geometry group moved by a model's offset, for a model placed off its design.</summary>
    public class GeomCorrection
    {
        /// <summary>The part that holds corrected geometry.</summary>
        public static string ContainerName { get { return "GeometryCorrection"; } }

        private readonly GeometryGroup _group;
        private readonly ModelOffset _offset;
        private readonly string _name;

        public GeomCorrection(GeometryGroup group, ModelOffset offset, string name)
        {
            _group = group;
            _offset = offset;
            _name = name;
        }

        public GeometryGroup CloneGroup { get; private set; }

        /// <summary>Makes CloneGroup: the group copied under the new name, its geometry generated and moved by the offset.</summary>
        public void Refresh()
        {
            if (CloneGroup != null)
            {
                CloneGroup.Delete();
            }
            CloneGroup = (GeometryGroup)_group.Clone();
            CloneGroup.Name = SyntaxChecker.GetUniqueCAMName(_name);
            CloneGroup.Customized = true;
            CloneGroup.GenerateGeometry();
            Part container = CloneGroup.GetGeomContainer();
            if (container != null)
            {
                Matrix4 model = _offset.Model == null ? Matrix4.Identity : _offset.Model.Transform.GlobalMatrix;
                container.Transform.Matrix = model * _offset.Offset * model.Inverse() * container.Transform.Matrix;
            }
        }
    }

    /// <summary>
    /// Faces and edges of the station's parts as text, to save them: the part's name, the body's
    /// index in it and the face's (or edge's) index in the body.
    /// </summary>
    internal static class GeometryReference
    {
        internal static string Of(Face face)
        {
            Body body = face.Body;
            Part part = body == null ? null : body.Parent as Part;
            if (part == null)
            {
                return null;
            }
            return string.Format("{0}|{1}|F{2}", part.Name, IndexOf(part.Bodies, body), IndexOf(body.Faces, face));
        }

        internal static string Of(Edge edge)
        {
            Body body = edge.Body;
            Part part = body == null ? null : body.Parent as Part;
            if (part == null)
            {
                return null;
            }
            return string.Format("{0}|{1}|E{2}", part.Name, IndexOf(part.Bodies, body), Edges(body).IndexOf(edge));
        }

        internal static Face FindFace(string reference)
        {
            Body body;
            int index;
            if (!Find(reference, 'F', out body, out index) || index >= body.Faces.Count)
            {
                return null;
            }
            return body.Faces[index];
        }

        internal static Edge FindEdge(string reference)
        {
            Body body;
            int index;
            if (!Find(reference, 'E', out body, out index))
            {
                return null;
            }
            List<Edge> edges = Edges(body);
            return index < edges.Count ? edges[index] : null;
        }

        /// <summary>A body's edges, each once: those of its faces, then those of its wires.</summary>
        private static List<Edge> Edges(Body body)
        {
            return body.Faces.SelectMany(f => f.GetEdges()).Concat(body.Wires.SelectMany(w => w.GetEdges())).Distinct().ToList();
        }

        private static int IndexOf<T>(IEnumerable<T> items, T item)
        {
            return items.ToList().IndexOf(item);
        }

        private static bool Find(string reference, char kind, out Body body, out int index)
        {
            body = null;
            index = -1;
            string[] parts = reference == null ? new string[0] : reference.Split('|');
            if (parts.Length != 3 || parts[2].Length < 2 || parts[2][0] != kind || Station.ActiveStation == null)
            {
                return false;
            }
            Part part = Station.ActiveStation.GraphicComponents[parts[0]] as Part;
            int bodyIndex;
            if (part == null || !int.TryParse(parts[1], out bodyIndex) || bodyIndex >= part.Bodies.Count || !int.TryParse(parts[2].Substring(1), out index))
            {
                return false;
            }
            body = part.Bodies[bodyIndex];
            return true;
        }
    }
}
