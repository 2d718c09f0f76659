using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>Geometry work on the station's parts and faces for the geometry groups and their windows.</summary>
    public static class GeometryHelper
    {
        /// <summary>A new part of that name in the station holding copies of the bodies.</summary>
        public static void AddBodiesToStation(string name, Body[] bodies, bool visible)
        {
            Part part = new Part(name) { Visible = visible };
            foreach (Body body in bodies)
            {
                AddBodyToPart(body.Copy(), part);
            }
            RSHelper.AttachGraphicComponent(part);
        }

        /// <summary>Puts a body into a part, keeping where it is in the world.</summary>
        public static void AddBodyToPart(Body body, Part part)
        {
            Matrix4 world = body.Transform.GlobalMatrix;
            part.Bodies.Add(body);
            body.Transform.GlobalMatrix = world;
        }

        /// <summary>A part, not in the station, with one body for each face: a copy of the face where it is in the world.</summary>
        public static Part CreatePartFromFaces(Face[] faces)
        {
            Part part = new Part();
            foreach (Face face in faces)
            {
                Body single = Body.CreateSurfacePolygon(FacePoints(face));
                part.Bodies.Add(single);
                single.Transform.GlobalMatrix = face.Body.Transform.GlobalMatrix;
            }
            return part;
        }

        /// <summary>The points of a face's loop in its order, in its body's frame.</summary>
        private static List<Vector3> FacePoints(Face face)
        {
            Edge[] edges = face.GetEdges();
            List<Vector3> loop = new List<Vector3>();
            for (int i = 0; i < edges.Length; i++)
            {
                Vector3[] facets = EdgeChain.Facets(edges[i]);
                // Each edge runs on from where the one before ended; the first runs towards the second.
                bool backwards = i == 0
                    ? edges.Length > 1 && !Touches(edges[1], facets[facets.Length - 1])
                    : !facets[0].AlmostEquals(loop[loop.Count - 1]) && facets[facets.Length - 1].AlmostEquals(loop[loop.Count - 1]);
                if (backwards)
                {
                    System.Array.Reverse(facets);
                }
                loop.AddRange(facets.Skip(loop.Count == 0 ? 0 : 1));
            }
            if (loop.Count > 1 && loop[0].AlmostEquals(loop[loop.Count - 1]))
            {
                loop.RemoveAt(loop.Count - 1);
            }
            return loop;
        }

        private static bool Touches(Edge edge, Vector3 point)
        {
            return edge.StartVertex.Position.AlmostEquals(point) || edge.EndVertex.Position.AlmostEquals(point);
        }

        /// <summary>The edge of the face nearest point (in the face's body frame), or null.</summary>
        public static Edge FindEdgeByPoint(Face face, Vector3 point)
        {
            return Nearest(face.GetEdges(), point);
        }

        /// <summary>The edge of the wire nearest point (in the wire's body frame), or null.</summary>
        public static Edge FindEdgeByPoint(Wire wire, Vector3 point)
        {
            return Nearest(wire.GetEdges(), point);
        }

        private static Edge Nearest(IEnumerable<Edge> edges, Vector3 point)
        {
            Edge best = null;
            double bestDistance = double.MaxValue;
            foreach (Edge edge in edges)
            {
                ParameterRange range = new ParameterRange();
                edge.GetParameterRange(ref range);
                double t = edge.GetParameterAtPoint(point);
                if (t < range.Start && edge.EdgeType != EdgeType.Line)
                {
                    t += 2 * System.Math.PI;
                }
                t = System.Math.Max(range.Start, System.Math.Min(range.End, t));
                double d = edge.GetPointAtParameter(t).Distance(point);
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = edge;
                }
            }
            return best;
        }

        /// <summary>The mean of the faces' normals, in the world, of unit length.</summary>
        public static Vector3 GetAverageNormal(List<Face> faces)
        {
            Vector3 sum = new Vector3();
            foreach (Face face in faces)
            {
                Vector3 centre = new Vector3();
                face.GetCenterPoint(ref centre);
                sum += EdgeGeometry.Normal(face, face.Body.Transform.GlobalMatrix.MultiplyPoint(centre));
            }
            sum.Normalize();
            return sum;
        }

        /// <summary>
        /// The default frame over faces, in the work object: turned as the work object, at the
        /// lowest X and Y of the faces and their highest Z there; size is the larger of their X and
        /// Y extents (m).
        /// </summary>
        public static void GetDefaultMatrix(List<Face> faces, RsWorkObject wobj, out Matrix4 frame, out double size)
        {
            Matrix4 wobjFrame = wobj == null ? Matrix4.Identity : wobj.ObjectFrame.GlobalMatrix;
            frame = Matrix4.Identity;
            size = 0;
            if (faces.Count == 0)
            {
                return;
            }
            BoundingBox box = BoundsInFrame(faces, wobjFrame);
            frame.Translation = new Vector3(box.min.x, box.min.y, box.max.z);
            size = System.Math.Max(box.max.x - box.min.x, box.max.y - box.min.y);
        }

        /// <summary>The box around the faces' edges, in frame.</summary>
        internal static BoundingBox BoundsInFrame(IEnumerable<Face> faces, Matrix4 frame)
        {
            Matrix4 inverse = frame.Inverse();
            List<Vector3> points = new List<Vector3>();
            foreach (Face face in faces)
            {
                Matrix4 m = inverse * face.Body.Transform.GlobalMatrix;
                foreach (Edge e in face.GetEdges())
                {
                    points.Add(m.MultiplyPoint(e.StartVertex.Position));
                    points.Add(m.MultiplyPoint(e.EndVertex.Position));
                    points.Add(m.MultiplyPoint(e.MidPoint));
                }
            }
            Vector3 min = new Vector3(points.Min(p => p.x), points.Min(p => p.y), points.Min(p => p.z));
            Vector3 max = new Vector3(points.Max(p => p.x), points.Max(p => p.y), points.Max(p => p.z));
            return new BoundingBox(min, max);
        }

        /// <summary>A frame at position with its Z along direction.</summary>
        public static Matrix4 GetFrameMatrix(Vector3 position, Vector3 direction)
        {
            Vector3 z = direction;
            z.Normalize();
            Vector3 helper = System.Math.Abs(z.x) < 0.9 ? Vector3.XVector : Vector3.YVector;
            Vector3 y = z.Cross(helper);
            y.Normalize();
            Vector3 x = y.Cross(z);
            return new Matrix4(x, y, z, position);
        }
    }

    /// <summary>Driver curves for projection geometry and their projection along a vector onto faces.</summary>
    public static class ProjectAlongVector
    {
        /// <summary>repeat lines of length along the frame's X turned by angle (degrees) about its Z, interval apart along its Y.</summary>
        public static Body[] CreateProjectLinearArray(Matrix4 frame, double length, double interval, double angle, int repeat)
        {
            Matrix4 turned = frame;
            turned.Rotate(frame.Translation, frame.GetAxisVector(Axis.Z), Globals.DegToRad(angle));
            Vector3 x = turned.GetAxisVector(Axis.X), y = turned.GetAxisVector(Axis.Y);
            List<Body> lines = new List<Body>();
            for (int i = 0; i < repeat; i++)
            {
                Vector3 start = frame.Translation + y * (interval * i);
                lines.Add(Body.CreateLine(start, start + x * length));
            }
            return lines.ToArray();
        }

        /// <summary>A curve through the first points of the sets, closed when closed is set; a spline is drawn as the polyline through its points.</summary>
        public static Body CreateNewProjectCurve(PointSet[] points, bool spline, bool closed)
        {
            List<Vector3> list = points.Select(p => p.Point1).ToList();
            if (closed && list.Count > 2)
            {
                list.Add(list[0]);
            }
            return Body.CreatePolyLine(list);
        }

        /// <summary>A zigzag covering a square of size width from the frame's origin: lines along X (turned by angle, degrees), interval apart.</summary>
        public static Body CreateProjectCurveForPattern(Matrix4 frame, double interval, double angle, double width, bool spline)
        {
            Body[] lines = CreateProjectLinearArray(frame, width, interval, angle, (int)(width / interval) + 1);
            List<Vector3> points = new List<Vector3>();
            for (int i = 0; i < lines.Length; i++)
            {
                Edge edge = lines[i].Wires[0].GetEdges()[0];
                Vector3 a = edge.StartVertex.Position, b = edge.EndVertex.Position;
                points.Add(i % 2 == 0 ? a : b);
                points.Add(i % 2 == 0 ? b : a);
            }
            return Body.CreatePolyLine(points);
        }

        /// <summary>Projecting into the faces: against their average normal (world).</summary>
        public static Vector3 RecommendProjectionVector(List<Face> faces)
        {
            return -GeometryHelper.GetAverageNormal(faces);
        }

        /// <summary>
        /// Points along a driver curve (world) projected along direction onto the faces, each to the
        /// first face the line meets; runs of hits are feature curves, their ends found between a hit
        /// and a miss.
        /// </summary>
        internal static List<FeatureCurve> Project(List<Vector3> driver, Vector3 direction, List<Face> faces)
        {
            List<Vector3> samples = new List<Vector3>();
            for (int i = 0; i + 1 < driver.Count; i++)
            {
                int steps = System.Math.Max(1, (int)System.Math.Ceiling(driver[i].Distance(driver[i + 1]) / 0.001));
                for (int k = 0; k < steps; k++)
                {
                    samples.Add(driver[i] + (driver[i + 1] - driver[i]) * ((double)k / steps));
                }
            }
            if (driver.Count > 0)
            {
                samples.Add(driver[driver.Count - 1]);
            }
            List<FeatureCurve> curves = new List<FeatureCurve>();
            List<KeyValuePair<Vector3, Face>> run = new List<KeyValuePair<Vector3, Face>>();
            KeyValuePair<Vector3, Face>? previous = null;
            Vector3 previousSample = new Vector3();
            for (int i = 0; i < samples.Count; i++)
            {
                Vector3 sample = samples[i];
                KeyValuePair<Vector3, Face>? hit = Hit(sample, direction, faces);
                if (hit.HasValue && !previous.HasValue && i > 0)
                {
                    run.Add(Edge(previousSample, sample, direction, faces));
                }
                if (hit.HasValue)
                {
                    run.Add(hit.Value);
                }
                else if (previous.HasValue)
                {
                    run.Add(Edge(sample, previousSample, direction, faces));
                    curves.Add(GeometryGroup.Curve(run));
                    run = new List<KeyValuePair<Vector3, Face>>();
                }
                previous = hit;
                previousSample = sample;
            }
            if (run.Count > 1)
            {
                curves.Add(GeometryGroup.Curve(run));
            }
            return curves.Where(c => c.WireFaces.Count > 0).ToList();
        }

        /// <summary>The last hit between a miss and a hit of the driver, by halving.</summary>
        private static KeyValuePair<Vector3, Face> Edge(Vector3 miss, Vector3 hit, Vector3 direction, List<Face> faces)
        {
            KeyValuePair<Vector3, Face> found = Hit(hit, direction, faces).Value;
            for (int i = 0; i < 30; i++)
            {
                Vector3 mid = (miss + hit) / 2;
                KeyValuePair<Vector3, Face>? h = Hit(mid, direction, faces);
                if (h.HasValue)
                {
                    hit = mid;
                    found = h.Value;
                }
                else
                {
                    miss = mid;
                }
            }
            return found;
        }

        /// <summary>Where the line through point along direction first meets the faces, or none.</summary>
        private static KeyValuePair<Vector3, Face>? Hit(Vector3 point, Vector3 direction, List<Face> faces)
        {
            KeyValuePair<Vector3, Face>? best = null;
            double bestT = double.MaxValue;
            foreach (Face face in faces)
            {
                Vector3 q = new Vector3();
                if (face.ProjectPoint(point, direction, ref q))
                {
                    double t = (q - point).Dot(direction);
                    if (t < bestT)
                    {
                        bestT = t;
                        best = new KeyValuePair<Vector3, Face>(q, face);
                    }
                }
            }
            return best;
        }
    }

    /// <summary>The planes of intersection geometry.</summary>
    public static class IntersectSurfaceByPlane
    {
        /// <summary>
        /// Each plane as a point and a normal (world): parallel planes square to the frame's X,
        /// interval (m) apart along it; cylinder planes through the frame's Z, each turned angle
        /// (degrees) further about it from the frame's XZ plane.
        /// </summary>
        internal static List<KeyValuePair<Vector3, Vector3>> Planes(Matrix4 frame, PlaneCreationType type, double interval, double angle, int repeat)
        {
            List<KeyValuePair<Vector3, Vector3>> planes = new List<KeyValuePair<Vector3, Vector3>>();
            Vector3 x = frame.GetAxisVector(Axis.X);
            for (int i = 0; i < repeat; i++)
            {
                if (type == PlaneCreationType.Cylinder)
                {
                    Matrix4 turned = frame;
                    turned.Rotate(frame.Translation, frame.GetAxisVector(Axis.Z), Globals.DegToRad(angle * i));
                    planes.Add(new KeyValuePair<Vector3, Vector3>(frame.Translation, turned.GetAxisVector(Axis.Y)));
                }
                else
                {
                    planes.Add(new KeyValuePair<Vector3, Vector3>(frame.Translation + x * (interval * i), x));
                }
            }
            return planes;
        }

        /// <summary>A part, not in the station, with a square of side size for each plane, for preview.</summary>
        public static Part CreateCuttingPlanes(Matrix4 frame, PlaneCreationType type, double interval, double angle, int repeat, double size)
        {
            Part part = new Part();
            foreach (KeyValuePair<Vector3, Vector3> plane in Planes(frame, type, interval, angle, repeat))
            {
                Matrix4 m = GeometryHelper.GetFrameMatrix(plane.Key, plane.Value);
                m.TranslateLocal(-size / 2, -size / 2, 0);
                part.Bodies.Add(Body.CreateSurfaceRectangle(m, size, size));
            }
            return part;
        }

        /// <summary>
        /// Parallel planes across the faces' longer extent (in the world's X and Y): ten planes, the
        /// first half an interval in from the faces' start, in a frame whose X is that extent.
        /// </summary>
        public static void RecommendPlanesForArea(List<Face> faces, ref Matrix4 frame, ref double interval, ref int num)
        {
            if (faces.Count == 0)
            {
                return;
            }
            BoundingBox box = GeometryHelper.BoundsInFrame(faces, Matrix4.Identity);
            bool alongX = box.max.x - box.min.x >= box.max.y - box.min.y;
            double extent = alongX ? box.max.x - box.min.x : box.max.y - box.min.y;
            num = 10;
            interval = extent / num;
            Vector3 x = alongX ? Vector3.XVector : Vector3.YVector;
            Vector3 y = Vector3.ZVector.Cross(x);
            frame = new Matrix4(x, y, Vector3.ZVector, box.min + x * (interval / 2));
        }
    }

    /// <summary>Edges of a set of faces.</summary>
    public static class FromEdge
    {
        /// <summary>The edges that bound the set: those of only one of its faces.</summary>
        public static Edge[] GetBoundary(Face[] faces)
        {
            List<Edge> all = faces.SelectMany(f => f.GetEdges()).ToList();
            return all.Where(e => all.Count(o => o == e) == 1).ToArray();
        }
    }

    public static class MathFunctions
    {
        /// <summary>The circle through three points: its radius, centre and normal; false when they are in a line.</summary>
        public static bool ThreePointCircle(Vector3 p1, Vector3 p2, Vector3 p3, ref double radius, ref Vector3 center, ref Vector3 normal)
        {
            Vector3 a = p2 - p1, b = p3 - p1;
            Vector3 n = a.Cross(b);
            double n2 = n.Dot(n);
            if (n2 < 1e-18)
            {
                return false;
            }
            Vector3 c = (b * a.Dot(a)).Cross(n) + n.Cross(a * b.Dot(b));
            c = c / (2 * n2);
            center = p1 + c;
            radius = c.Length();
            n.Normalize();
            normal = n;
            return true;
        }
    }

    /// <summary>
    /// An outline drawn in a plane over the cut area (PlaneMatrix, in the work object; points in
    /// the plane's frame, m): the faces whose centre falls inside it are kept, or those outside
    /// when DesiredSide is not set.
    /// </summary>
    public class Boundary
    {
        public Boundary()
        {
            CutArea = new CutArea();
            PointSets = new List<PointSet>();
            PlaneMatrix = Matrix4.Identity;
            DesiredSide = true;
        }

        /// <summary>The cut area limited by the outline.</summary>
        public CutArea CutArea { get; set; }

        public bool DesiredSide { get; set; }

        public Matrix4 PlaneMatrix { get; set; }

        public List<PointSet> PointSets { get; set; }

        public bool IsValidBoundary()
        {
            return PointSets.Count >= 3;
        }

        public void CopyParam(Boundary boundary)
        {
            CutArea.BuildArea(boundary.CutArea.Faces);
            DesiredSide = boundary.DesiredSide;
            PlaneMatrix = boundary.PlaneMatrix;
            PointSets = boundary.PointSets.Select(p => new PointSet(p.Point1, p.Point2)).ToList();
        }

        /// <summary>The closed outline in the world, for the work object's frame.</summary>
        public Wire GetBoundaryDriveCurve(Matrix4 wobj)
        {
            return ProjectAlongVector.CreateNewProjectCurve(PointSet.TransformPointSet(PointSets.ToArray(), wobj * PlaneMatrix, Matrix4.Identity), false, true).Wires[0];
        }

        /// <summary>
        /// The solid that the outline sweeps along the plane's normal through the whole of the faces,
        /// for the work object's frame; null for an outline of fewer than three points.
        /// </summary>
        public Body GetBoundaryExtrudeBody(Matrix4 wobj, Face[] faces)
        {
            if (!IsValidBoundary())
            {
                return null;
            }
            Matrix4 plane = wobj * PlaneMatrix;
            Vector3 normal = plane.GetAxisVector(Axis.Z);
            double low = 0, high = 0;
            foreach (Face face in faces)
            {
                foreach (Edge edge in face.GetEdges())
                {
                    foreach (Vertex v in new[] { edge.StartVertex, edge.EndVertex })
                    {
                        double h = (face.Body.Transform.GlobalMatrix.MultiplyPoint(v.Position) - plane.Translation).Dot(normal);
                        low = System.Math.Min(low, h);
                        high = System.Math.Max(high, h);
                    }
                }
            }
            // A millimetre beyond the faces either way, so that faces in the outline's plane lie inside.
            low -= 0.001;
            high += 0.001;
            Body outline = Body.CreateSurfacePolygon(PointSets.Select(p => plane.MultiplyPoint(new Vector3(p.Point1.x, p.Point1.y, low))));
            return Body.Extrude(outline, normal * (high - low));
        }

        /// <summary>Whether the face stays in the cut area: its centre, seen along the plane's normal, inside the outline as DesiredSide asks.</summary>
        internal bool Keeps(Face face, Matrix4 wobj)
        {
            Vector3 centre = new Vector3();
            face.GetCenterPoint(ref centre);
            Vector3 p = (wobj * PlaneMatrix).Inverse().MultiplyPoint(face.Body.Transform.GlobalMatrix.MultiplyPoint(centre));
            bool inside = false;
            for (int i = 0, j = PointSets.Count - 1; i < PointSets.Count; j = i++)
            {
                Vector3 a = PointSets[i].Point1, b = PointSets[j].Point1;
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
                {
                    inside = !inside;
                }
            }
            return inside == DesiredSide;
        }
    }
}
