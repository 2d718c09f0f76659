// Stand-in for the host's geometry kernel (DRAVEVIO.Robotics.RobotStudio.Stations.Body, Face, Edge,
// Coedge, Wire, Vertex, ParameterRange, EdgeType): plain real geometry, not a modeller. Faces are
// planar, bounded by one loop of edges; edges are straight lines, circular arcs or full circles.
// Edges, wires and vertices are given in their body's frame (Body.Transform); the face queries
// (nearest point and normal, projection along a vector, cut by a plane) take and give world
// coordinates. Every answer is computed from the geometry given.
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum EdgeType
    {
        Line,
        Arc,
        Circular
    }

    /// <summary>The parameters at which an edge starts and ends.</summary>
    public class ParameterRange
    {
        public double Start { get; set; }
        public double End { get; set; }
    }

    public class Vertex : ProjectObject
    {
        public Vector3 Position { get; private set; }

        internal Vertex(Vector3 position)
        {
            Position = position;
        }
    }

    /// <summary>
    /// A straight edge, parameterized by the distance from its start vertex, or a circular one,
    /// parameterized by the angle (radians) about its axis from the start vertex, 0 to the sweep.
    /// </summary>
    public class Edge : ProjectObject
    {
        private readonly Vector3 _centre;
        private readonly Vector3 _axis;
        private readonly Vector3 _xDir;
        private readonly double _radius;
        private readonly double _sweep;

        public EdgeType EdgeType { get; private set; }
        public Vertex StartVertex { get; private set; }
        public Vertex EndVertex { get; private set; }

        public Body Body { get { return Parent as Body; } }

        private Edge(EdgeType type, Vertex start, Vertex end, Vector3 centre, Vector3 axis, Vector3 xDir, double radius, double sweep)
        {
            EdgeType = type;
            StartVertex = start;
            EndVertex = end;
            _centre = centre;
            _axis = axis;
            _xDir = xDir;
            _radius = radius;
            _sweep = sweep;
        }

        internal static Edge Line(Vertex start, Vertex end)
        {
            Vector3 dir = end.Position - start.Position;
            double length = dir.Length();
            dir.Normalize();
            return new Edge(EdgeType.Line, start, end, start.Position, new Vector3(), dir, 0, length);
        }

        /// <summary>An arc about axis through centre, from start swept by sweep radians (2 PI: a full circle).</summary>
        internal static Edge Arc(Vector3 centre, Vector3 axis, Vertex start, Vertex end, double sweep)
        {
            Vector3 x = start.Position - centre;
            double radius = x.Length();
            x.Normalize();
            axis.Normalize();
            EdgeType type = sweep >= 2 * System.Math.PI - 1e-9 ? EdgeType.Circular : EdgeType.Arc;
            return new Edge(type, start, end, centre, axis, x, radius, sweep);
        }

        internal Edge CopyWith(Func<Vertex, Vertex> map)
        {
            return new Edge(EdgeType, map(StartVertex), map(EndVertex), _centre, _axis, _xDir, _radius, _sweep) { Name = Name };
        }

        public double Length { get { return EdgeType == EdgeType.Line ? _sweep : _radius * _sweep; } }

        public Vector3 MidPoint { get { return GetPointAtParameter(_sweep / 2); } }

        public bool GetParameterRange(ref ParameterRange range)
        {
            range.Start = 0;
            range.End = _sweep;
            return true;
        }

        public bool IsParameterValid(double parameter)
        {
            return parameter >= -1e-9 && parameter <= _sweep + 1e-9;
        }

        public Vector3 GetPointAtParameter(double parameter)
        {
            if (EdgeType == EdgeType.Line)
            {
                return _centre + _xDir * parameter;
            }
            Vector3 y = _axis.Cross(_xDir);
            return _centre + (_xDir * System.Math.Cos(parameter) + y * System.Math.Sin(parameter)) * _radius;
        }

        /// <summary>
        /// The parameter of the point of the edge's curve nearest point: along a line, the distance
        /// from the start; about an arc, the angle in -PI..PI from the start.
        /// </summary>
        public double GetParameterAtPoint(Vector3 point)
        {
            Vector3 d = point - _centre;
            if (EdgeType == EdgeType.Line)
            {
                return d.Dot(_xDir);
            }
            return System.Math.Atan2(d.Dot(_axis.Cross(_xDir)), d.Dot(_xDir));
        }

        /// <summary>The unit tangent in the edge's direction at a parameter.</summary>
        public Vector3 GetTangent(double parameter)
        {
            if (EdgeType == EdgeType.Line)
            {
                return _xDir;
            }
            Vector3 y = _axis.Cross(_xDir);
            return y * System.Math.Cos(parameter) - _xDir * System.Math.Sin(parameter);
        }

        /// <summary>The unit tangent at the point of the edge nearest point.</summary>
        public Vector3 GetTangent(Vector3 point)
        {
            return GetTangent(GetParameterAtPoint(point));
        }

        /// <summary>
        /// Points along the edge from parameter start to end, close enough that no chord strays more
        /// than distanceTolerance from the curve, turns more than angleTolerance (radians) or is
        /// longer than maxLength (a tolerance of 0 sets no bound).
        /// </summary>
        public void Facet(double start, double end, double distanceTolerance, double angleTolerance, double maxLength, ref Vector3[] points, ref double[] parameters)
        {
            int count = 1;
            if (EdgeType != EdgeType.Line)
            {
                double step = System.Math.Abs(end - start);
                if (distanceTolerance > 0 && distanceTolerance < _radius)
                {
                    step = System.Math.Min(step, 2 * System.Math.Acos(1 - distanceTolerance / _radius));
                }
                if (angleTolerance > 0)
                {
                    step = System.Math.Min(step, angleTolerance);
                }
                if (step > 0)
                {
                    count = (int)System.Math.Ceiling(System.Math.Abs(end - start) / step - 1e-9);
                }
            }
            if (maxLength > 0)
            {
                double length = EdgeType == EdgeType.Line ? System.Math.Abs(end - start) : _radius * System.Math.Abs(end - start);
                count = System.Math.Max(count, (int)System.Math.Ceiling(length / maxLength - 1e-9));
            }
            count = System.Math.Max(count, 1);
            points = new Vector3[count + 1];
            parameters = new double[count + 1];
            for (int i = 0; i <= count; i++)
            {
                parameters[i] = start + (end - start) * i / count;
                points[i] = GetPointAtParameter(parameters[i]);
            }
        }

        /// <summary>Points along the whole edge, start to end.</summary>
        internal Vector3[] FacetPoints()
        {
            Vector3[] points = null;
            double[] parameters = null;
            Facet(0, _sweep, 1e-4, 0, 0, ref points, ref parameters);
            return points;
        }
    }

    /// <summary>An edge as one step of a wire or a face's loop, run backwards when Reversed.</summary>
    public class Coedge
    {
        public Edge Edge { get; private set; }
        public bool Reversed { get; private set; }

        internal Coedge(Edge edge, bool reversed)
        {
            Edge = edge;
            Reversed = reversed;
        }

        internal Vertex Start { get { return Reversed ? Edge.EndVertex : Edge.StartVertex; } }

        internal Vertex End { get { return Reversed ? Edge.StartVertex : Edge.EndVertex; } }

        internal Coedge Flipped() { return new Coedge(Edge, !Reversed); }

        /// <summary>Points along the coedge in its own direction.</summary>
        internal Vector3[] Points()
        {
            Vector3[] points = Edge.FacetPoints();
            if (Reversed)
            {
                Array.Reverse(points);
            }
            return points;
        }
    }

    /// <summary>A chain of edges joined end to start.</summary>
    public class Wire : ProjectObject
    {
        private readonly List<Coedge> _coedges;

        internal Wire(List<Coedge> coedges)
        {
            _coedges = coedges;
        }

        public Body Body { get { return Parent as Body; } }

        public IList<Coedge> Coedges { get { return _coedges.AsReadOnly(); } }

        public Vertex StartVertex { get { return _coedges[0].Start; } }

        public Vertex EndVertex { get { return _coedges[_coedges.Count - 1].End; } }

        public Edge[] GetEdges()
        {
            return _coedges.ConvertAll(c => c.Edge).ToArray();
        }

        /// <summary>Runs the wire the other way: last edge first, each edge backwards.</summary>
        public void ReverseDirection()
        {
            _coedges.Reverse();
            for (int i = 0; i < _coedges.Count; i++)
            {
                _coedges[i] = _coedges[i].Flipped();
            }
        }

        /// <summary>Points along the wire in its direction, in the body's frame.</summary>
        internal List<Vector3> Points()
        {
            return Geometry.LoopPoints(_coedges, false);
        }
    }

    /// <summary>A planar face bounded by one loop of edges, counterclockwise about its normal.</summary>
    public class Face : ProjectObject
    {
        private readonly List<Coedge> _loop;
        private readonly Vector3 _normal;

        internal Face(List<Coedge> loop, Vector3 normal)
        {
            _loop = loop;
            normal.Normalize();
            _normal = normal;
        }

        public Body Body { get { return Parent as Body; } }

        internal IList<Coedge> Loop { get { return _loop; } }

        internal Vector3 LocalNormal { get { return _normal; } }

        public Edge[] GetEdges()
        {
            return _loop.ConvertAll(c => c.Edge).ToArray();
        }

        private Matrix4 Global { get { return Body == null ? Matrix4.Identity : Body.Transform.GlobalMatrix; } }

        /// <summary>The mean of the loop's points, in the body's frame.</summary>
        public void GetCenterPoint(ref Vector3 center)
        {
            List<Vector3> points = Geometry.LoopPoints(_loop, true);
            Vector3 sum = new Vector3();
            foreach (Vector3 p in points)
            {
                sum += p;
            }
            center = sum / points.Count;
        }

        /// <summary>The point of the face nearest point, and the face's normal there (world coordinates).</summary>
        public bool GetNormalToSurface(Vector3 point, ref Vector3 pointOnSurface, ref Vector3 normal)
        {
            Matrix4 global = Global;
            Vector3 p = global.Inverse().MultiplyPoint(point);
            List<Vector3> polygon = Geometry.LoopPoints(_loop, true);
            Vector3 q = p - _normal * (p - polygon[0]).Dot(_normal);
            if (!Geometry.Inside(polygon, _normal, q))
            {
                q = Geometry.NearestOnPolygon(polygon, q);
            }
            pointOnSurface = global.MultiplyPoint(q);
            normal = global.MultiplyVector(_normal);
            return true;
        }

        /// <summary>
        /// Where the line through point along direction meets the face (world coordinates); false
        /// when it runs parallel to the face or passes outside it.
        /// </summary>
        public bool ProjectPoint(Vector3 point, Vector3 direction, ref Vector3 projected)
        {
            Matrix4 global = Global;
            Matrix4 inverse = global.Inverse();
            Vector3 p = inverse.MultiplyPoint(point);
            Vector3 d = inverse.MultiplyVector(direction);
            List<Vector3> polygon = Geometry.LoopPoints(_loop, true);
            double along = d.Dot(_normal);
            if (System.Math.Abs(along) < 1e-12)
            {
                return false;
            }
            Vector3 hit = p + d * ((polygon[0] - p).Dot(_normal) / along);
            if (!Geometry.Inside(polygon, _normal, hit))
            {
                return false;
            }
            projected = global.MultiplyPoint(hit);
            return true;
        }

        /// <summary>
        /// The segments where the plane through planePoint with normal planeNormal cuts the face, each
        /// [start, end] in world coordinates, ordered along the cut; none when the planes are parallel.
        /// </summary>
        public List<Vector3[]> IntersectWithPlane(Vector3 planePoint, Vector3 planeNormal)
        {
            List<Vector3[]> segments = new List<Vector3[]>();
            Matrix4 global = Global;
            Matrix4 inverse = global.Inverse();
            Vector3 o = inverse.MultiplyPoint(planePoint);
            Vector3 n = inverse.MultiplyVector(planeNormal);
            Vector3 line = _normal.Cross(n);
            if (line.Length() < 1e-9)
            {
                return segments;
            }
            List<Vector3> polygon = Geometry.LoopPoints(_loop, true);
            List<Vector3> crossings = new List<Vector3>();
            for (int i = 0; i < polygon.Count; i++)
            {
                Vector3 a = polygon[i], b = polygon[(i + 1) % polygon.Count];
                double da = (a - o).Dot(n), db = (b - o).Dot(n);
                // A point on the plane counts as above it, so that a vertex is crossed once.
                if ((da >= 0) != (db >= 0))
                {
                    crossings.Add(a + (b - a) * (da / (da - db)));
                }
            }
            crossings.Sort((a, b) => a.Dot(line).CompareTo(b.Dot(line)));
            for (int i = 0; i + 1 < crossings.Count; i += 2)
            {
                segments.Add(new[] { global.MultiplyPoint(crossings[i]), global.MultiplyPoint(crossings[i + 1]) });
            }
            return segments;
        }
    }

    public partial class Body : ProjectObject
    {
        private readonly FaceCollection _faces;
        private readonly WireCollection _wires;

        /// <summary>The body's frame, relative to its part.</summary>
        public Transform Transform { get; private set; }

        public FaceCollection Faces { get { return _faces; } }

        /// <summary>The wires of a curve body.</summary>
        public WireCollection Wires { get { return _wires; } }

        internal Body()
        {
            // A body the kernel makes has a name, empty until it is given one.
            Name = string.Empty;
            Transform = new Transform();
            _faces = new FaceCollection(this);
            _wires = new WireCollection(this);
        }

        /// <summary>Points on every edge, in the body's frame.</summary>
        internal IEnumerable<Vector3> BoundingPoints()
        {
            foreach (Face face in _faces)
            {
                foreach (Coedge c in face.Loop)
                {
                    foreach (Vector3 p in c.Edge.FacetPoints()) yield return p;
                }
            }
            foreach (Wire wire in _wires)
            {
                foreach (Vector3 p in wire.Points()) yield return p;
            }
        }

        /// <summary>A copy of the geometry, not in a part; edges shared by faces stay shared.</summary>
        public Body Copy()
        {
            Body copy = new Body { Name = Name };
            copy.Transform.Matrix = Transform.Matrix;
            Dictionary<Vertex, Vertex> vertices = new Dictionary<Vertex, Vertex>();
            Dictionary<Edge, Edge> edges = new Dictionary<Edge, Edge>();
            Func<Vertex, Vertex> mapVertex = v =>
            {
                Vertex n;
                if (!vertices.TryGetValue(v, out n)) vertices[v] = n = new Vertex(v.Position);
                return n;
            };
            Func<IList<Coedge>, List<Coedge>> mapLoop = loop =>
            {
                List<Coedge> result = new List<Coedge>();
                foreach (Coedge c in loop)
                {
                    Edge e;
                    if (!edges.TryGetValue(c.Edge, out e)) edges[c.Edge] = e = c.Edge.CopyWith(mapVertex);
                    result.Add(new Coedge(e, c.Reversed));
                }
                return result;
            };
            foreach (Face face in _faces)
            {
                copy.AddFace(new Face(mapLoop(face.Loop), face.LocalNormal) { Name = face.Name });
            }
            foreach (Wire wire in _wires)
            {
                copy.AddWire(new Wire(mapLoop(wire.Coedges)) { Name = wire.Name });
            }
            return copy;
        }

        internal void AddFace(Face face)
        {
            _faces.AddItem(face);
            foreach (Coedge c in face.Loop) c.Edge.Parent = this;
        }

        internal void AddWire(Wire wire)
        {
            _wires.AddItem(wire);
            foreach (Coedge c in wire.Coedges) c.Edge.Parent = this;
        }

        #region Creating bodies

        /// <summary>A solid box with a corner at origin's position and sides size.x, size.y, size.z along its axes.</summary>
        public static Body CreateSolidBox(Matrix4 origin, Vector3 size)
        {
            Vertex[] corners = new Vertex[8];
            for (int i = 0; i < 8; i++)
            {
                corners[i] = new Vertex(origin.MultiplyPoint(new Vector3((i & 1) * size.x, ((i >> 1) & 1) * size.y, ((i >> 2) & 1) * size.z)));
            }
            Dictionary<int, Edge> edges = new Dictionary<int, Edge>();
            Body body = new Body();
            for (int axis = 0; axis < 3; axis++)
            {
                int u = (axis + 1) % 3, v = (axis + 2) % 3;
                for (int side = 0; side < 2; side++)
                {
                    // Counterclockwise about +axis in the (u, v) square; the low side runs the other way.
                    int[] uv = side == 1 ? new[] { 0, 0, 1, 0, 1, 1, 0, 1 } : new[] { 0, 0, 0, 1, 1, 1, 1, 0 };
                    int[] loop = new int[4];
                    for (int k = 0; k < 4; k++)
                    {
                        loop[k] = (side << axis) | (uv[2 * k] << u) | (uv[2 * k + 1] << v);
                    }
                    List<Coedge> coedges = new List<Coedge>();
                    for (int k = 0; k < 4; k++)
                    {
                        int a = loop[k], b = loop[(k + 1) % 4];
                        int key = System.Math.Min(a, b) * 8 + System.Math.Max(a, b);
                        Edge e;
                        if (!edges.TryGetValue(key, out e))
                        {
                            edges[key] = e = Edge.Line(corners[System.Math.Min(a, b)], corners[System.Math.Max(a, b)]);
                        }
                        coedges.Add(new Coedge(e, a > b));
                    }
                    Vector3 normal = origin.MultiplyVector(Geometry.Unit(axis)) * (side == 1 ? 1 : -1);
                    body.AddFace(new Face(coedges, normal));
                }
            }
            return body;
        }

        /// <summary>A curve body of one straight edge.</summary>
        public static Body CreateLine(Vector3 start, Vector3 end)
        {
            return CreatePolyLine(new[] { start, end });
        }

        /// <summary>A curve body of one wire of straight edges through the points in order.</summary>
        public static Body CreatePolyLine(IEnumerable<Vector3> points)
        {
            Body body = new Body();
            body.AddWire(new Wire(Geometry.LineLoop(points, false)));
            return body;
        }

        /// <summary>A planar rectangle with a corner at origin's position, width along its X axis and height along Y.</summary>
        public static Body CreateSurfaceRectangle(Matrix4 origin, double width, double height)
        {
            return CreateSurfacePolygon(new[]
            {
                origin.MultiplyPoint(new Vector3()), origin.MultiplyPoint(new Vector3(width, 0, 0)),
                origin.MultiplyPoint(new Vector3(width, height, 0)), origin.MultiplyPoint(new Vector3(0, height, 0))
            });
        }

        /// <summary>A planar face bounded by the closed polygon through the points; its normal follows their turn.</summary>
        public static Body CreateSurfacePolygon(IEnumerable<Vector3> points)
        {
            List<Coedge> loop = Geometry.LineLoop(points, true);
            Body body = new Body();
            body.AddFace(new Face(loop, Geometry.NewellNormal(Geometry.LoopPoints(loop, true))));
            return body;
        }

        /// <summary>A disc in the frame's XY plane about its origin.</summary>
        public static Body CreateSurfaceCircle(Matrix4 frame, double radius)
        {
            Body body = new Body();
            body.AddFace(new Face(new List<Coedge> { Geometry.Circle(frame, radius) }, frame.GetAxisVector(Axis.Z)));
            return body;
        }

        #endregion
    }

    public class BodyCollection : ProjectObjectCollection<Body>
    {
        internal BodyCollection(Part owner) : base(owner) { }

        /// <summary>Puts the body in the part: its frame becomes relative to the part's.</summary>
        public void Add(Body body)
        {
            AddItem(body);
            body.Transform.Parent = ((Part)Owner).Transform;
        }

        public bool Remove(Body body)
        {
            if (!Items.Remove(body))
            {
                return false;
            }
            body.Parent = null;
            body.Transform.Parent = null;
            return true;
        }

        public void Clear()
        {
            foreach (Body body in Items.ToArray())
            {
                Remove(body);
            }
        }
    }

    public class FaceCollection : ProjectObjectCollection<Face>
    {
        internal FaceCollection(Body owner) : base(owner) { }
    }

    public class WireCollection : ProjectObjectCollection<Wire>
    {
        internal WireCollection(Body owner) : base(owner) { }
    }

    /// <summary>Plane geometry that the classes above share.</summary>
    internal static class Geometry
    {
        internal static Vector3 Unit(int axis)
        {
            Vector3 v = new Vector3();
            v[axis] = 1;
            return v;
        }

        internal static List<Coedge> LineLoop(IEnumerable<Vector3> points, bool closed)
        {
            List<Vertex> vertices = new List<Vertex>();
            foreach (Vector3 p in points)
            {
                vertices.Add(new Vertex(p));
            }
            List<Coedge> coedges = new List<Coedge>();
            int count = closed ? vertices.Count : vertices.Count - 1;
            for (int i = 0; i < count; i++)
            {
                coedges.Add(new Coedge(Edge.Line(vertices[i], vertices[(i + 1) % vertices.Count]), false));
            }
            return coedges;
        }

        internal static Coedge Circle(Matrix4 frame, double radius)
        {
            Vertex start = new Vertex(frame.MultiplyPoint(new Vector3(radius, 0, 0)));
            return new Coedge(Edge.Arc(frame.Translation, frame.GetAxisVector(Axis.Z), start, start, 2 * System.Math.PI), false);
        }

        /// <summary>Points along the coedges in order; for a closed loop the last point, equal to the first, is left out.</summary>
        internal static List<Vector3> LoopPoints(IEnumerable<Coedge> coedges, bool closed)
        {
            List<Vector3> points = new List<Vector3>();
            foreach (Coedge c in coedges)
            {
                Vector3[] part = c.Points();
                for (int i = points.Count == 0 ? 0 : 1; i < part.Length; i++)
                {
                    points.Add(part[i]);
                }
            }
            if (closed && points.Count > 1 && points[0].AlmostEquals(points[points.Count - 1]))
            {
                points.RemoveAt(points.Count - 1);
            }
            return points;
        }

        internal static Vector3 NewellNormal(List<Vector3> polygon)
        {
            Vector3 n = new Vector3();
            for (int i = 0; i < polygon.Count; i++)
            {
                n += polygon[i].Cross(polygon[(i + 1) % polygon.Count]);
            }
            n.Normalize();
            return n;
        }

        /// <summary>Whether q, in the polygon's plane, lies inside it or on its boundary.</summary>
        internal static bool Inside(List<Vector3> polygon, Vector3 normal, Vector3 q)
        {
            if (NearestOnPolygon(polygon, q).Distance(q) < 1e-9)
            {
                return true;
            }
            Vector3 u = (polygon[1] - polygon[0]);
            u.Normalize();
            Vector3 v = normal.Cross(u);
            double x = (q - polygon[0]).Dot(u), y = (q - polygon[0]).Dot(v);
            bool inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                double xi = (polygon[i] - polygon[0]).Dot(u), yi = (polygon[i] - polygon[0]).Dot(v);
                double xj = (polygon[j] - polygon[0]).Dot(u), yj = (polygon[j] - polygon[0]).Dot(v);
                if ((yi > y) != (yj > y) && x < (xj - xi) * (y - yi) / (yj - yi) + xi)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        internal static Vector3 NearestOnPolygon(List<Vector3> polygon, Vector3 q)
        {
            Vector3 best = polygon[0];
            for (int i = 0; i < polygon.Count; i++)
            {
                Vector3 a = polygon[i], b = polygon[(i + 1) % polygon.Count];
                Vector3 ab = b - a;
                double len2 = ab.Dot(ab);
                double t = len2 > 0 ? System.Math.Max(0, System.Math.Min(1, (q - a).Dot(ab) / len2)) : 0;
                Vector3 p = a + ab * t;
                if (p.Distance(q) < best.Distance(q))
                {
                    best = p;
                }
            }
            return best;
        }
    }
}
