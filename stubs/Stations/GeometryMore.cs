// Stand-in for more of the host's geometry kernel (DRAVEVIO.Robotics.RobotStudio.Stations.Body and
// Shell), on the same plain geometry as Geometry.cs: curves are kept as straight segments (a spline is
// sampled), faces are planar with one loop (a hole given for a face is not cut), a sphere is an
// octahedron, and the boolean operations on a body of open faces (Intersect, and Cut2 of Emulation.cs)
// keep or drop whole faces by where their centre lies. Nothing is drawn.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    /// <summary>The faces and wires of a body, as one shell.</summary>
    public class Shell : ProjectObject
    {
        private readonly Body _body;

        internal Shell(Body body) { _body = body; }

        public WireCollection Wires { get { return _body.Wires; } }
    }

    public partial class Body
    {
        private Shell[] _shells;

        public Color Color { get; set; }

        public double Opacity { get; set; } = 1.0;

        /// <summary>The body's one shell.</summary>
        public IList<Shell> Shells { get { return _shells ?? (_shells = new[] { new Shell(this) { Parent = this } }); } }

        /// <summary>The number of defects: edges of no length and faces of fewer than three corners.</summary>
        public int Check()
        {
            int defects = 0;
            foreach (Face face in _faces)
            {
                defects += face.Loop.Count(c => c.Edge.Length < 1e-9);
                defects += Geometry.LoopPoints(face.Loop, true).Count < 3 ? 1 : 0;
            }
            foreach (Wire wire in _wires)
            {
                defects += wire.Coedges.Count(c => c.Edge.Length < 1e-9);
            }
            return defects;
        }

        /// <summary>A copy without the defects that Check counts: points repeated in a row are merged and faces of fewer than three corners dropped.</summary>
        public static Body Heal(Body body)
        {
            if (body.Check() == 0)
            {
                return body.Copy();
            }
            Body healed = new Body { Name = body.Name };
            healed.Transform.Matrix = body.Transform.Matrix;
            foreach (Face face in body.Faces)
            {
                List<Vector3> points = Distinct(Geometry.LoopPoints(face.Loop, true), true);
                if (points.Count >= 3)
                {
                    healed.AddFace(new Face(Geometry.LineLoop(points, true), face.LocalNormal) { Name = face.Name });
                }
            }
            foreach (Wire wire in body.Wires)
            {
                List<Vector3> points = Distinct(wire.Points(), false);
                if (points.Count >= 2)
                {
                    healed.AddWire(new Wire(Geometry.LineLoop(points, false)) { Name = wire.Name });
                }
            }
            return healed;
        }

        private static List<Vector3> Distinct(List<Vector3> points, bool closed)
        {
            List<Vector3> result = new List<Vector3>();
            foreach (Vector3 p in points)
            {
                if (result.Count == 0 || !result[result.Count - 1].AlmostEquals(p)) result.Add(p);
            }
            if (closed && result.Count > 1 && result[0].AlmostEquals(result[result.Count - 1])) result.RemoveAt(result.Count - 1);
            return result;
        }

        /// <summary>The world points of the wire, in its direction.</summary>
        private static List<Vector3> GlobalPoints(Wire wire)
        {
            Matrix4 m = wire.Body == null ? Matrix4.Identity : wire.Body.Transform.GlobalMatrix;
            return wire.Points().Select(p => m.MultiplyPoint(p)).ToList();
        }

        /// <summary>The world points of the face's outline.</summary>
        internal static List<Vector3> GlobalPoints(Face face)
        {
            Matrix4 m = face.Body == null ? Matrix4.Identity : face.Body.Transform.GlobalMatrix;
            return Geometry.LoopPoints(face.Loop, true).Select(p => m.MultiplyPoint(p)).ToList();
        }

        /// <summary>A closed rectangular wire in the XY plane of the frame.</summary>
        public static Body CreateRectangle(Matrix4 origin, double width, double height)
        {
            Vector3[] corners = { new Vector3(), new Vector3(width, 0, 0), new Vector3(width, height, 0), new Vector3(0, height, 0), new Vector3() };
            return CreatePolyLine(corners.Select(p => origin.MultiplyPoint(p)));
        }

        /// <summary>A curve through the points (a Catmull-Rom spline), sampled into ten segments between each two points.</summary>
        public static Body CreateSpline(Vector3[] points, int degree)
        {
            List<Vector3> samples = new List<Vector3>();
            for (int i = 0; i + 1 < points.Length; i++)
            {
                Vector3 p0 = points[System.Math.Max(0, i - 1)], p1 = points[i], p2 = points[i + 1], p3 = points[System.Math.Min(points.Length - 1, i + 2)];
                for (int k = 0; k < 10; k++)
                {
                    double t = k / 10.0, t2 = t * t, t3 = t2 * t;
                    samples.Add((p1 * 2 + (p2 - p0) * t + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * t2 + (p1 * 3 - p0 - p2 * 3 + p3) * t3) * 0.5);
                }
            }
            samples.Add(points[points.Length - 1]);
            return CreatePolyLine(samples);
        }

        /// <summary>The wires joined end to end, in their order, into one wire.</summary>
        public static Body[] JoinCurves(Wire[] wires)
        {
            List<Vector3> points = new List<Vector3>();
            foreach (Wire wire in wires)
            {
                foreach (Vector3 p in GlobalPoints(wire))
                {
                    if (points.Count == 0 || !points[points.Count - 1].AlmostEquals(p)) points.Add(p);
                }
            }
            return new[] { CreatePolyLine(points) };
        }

        /// <summary>A planar face bounded by the closed wire.</summary>
        public static Body CreateSurfaceFromCurve(Wire wire)
        {
            return CreateSurfacePolygon(Distinct(GlobalPoints(wire), true));
        }

        /// <summary>A planar face bounded by the outer points; the stand-in's faces have one loop, so the holes are not cut.</summary>
        public static Body CreateSurfacePolygonWithHoles(Vector3[] outer, Vector3[][] holes)
        {
            return CreateSurfacePolygon(outer);
        }

        /// <summary>A sphere as a solid octahedron with its corners on the sphere.</summary>
        public static Body CreateSolidSphere(Vector3 center, double radius)
        {
            List<List<Vector3>> faces = new List<List<Vector3>>();
            for (int sx = -1; sx <= 1; sx += 2)
                for (int sy = -1; sy <= 1; sy += 2)
                    for (int sz = -1; sz <= 1; sz += 2)
                    {
                        List<Vector3> face = new List<Vector3> { center + new Vector3(sx * radius, 0, 0), center + new Vector3(0, sy * radius, 0), center + new Vector3(0, 0, sz * radius) };
                        if (sx * sy * sz < 0) face.Reverse();
                        faces.Add(face);
                    }
            return FromPolygons(faces);
        }

        /// <summary>
        /// The wire cut in two at its point nearest to point, both in the wire's body frame; a cut
        /// at an end gives the whole wire.
        /// </summary>
        public static Body[] SplitCurve(Wire wire, Vector3 point)
        {
            List<Vector3> points = wire.Points();
            int best = 0;
            Vector3 cut = points[0];
            for (int i = 0; i + 1 < points.Count; i++)
            {
                Vector3 q = Geometry.NearestOnPolygon(new List<Vector3> { points[i], points[i + 1] }, point);
                if (q.Distance(point) < cut.Distance(point))
                {
                    cut = q;
                    best = i;
                }
            }
            List<Vector3> first = points.Take(best + 1).ToList(), second = points.Skip(best + 1).ToList();
            first.Add(cut);
            second.Insert(0, cut);
            first = Distinct(first, false);
            second = Distinct(second, false);
            if (first.Count < 2 || second.Count < 2)
            {
                return new[] { CreatePolyLine(points) };
            }
            return new[] { CreatePolyLine(first), CreatePolyLine(second) };
        }

        /// <summary>The solid swept by the profile's first face (or closed wire) moved along direction.</summary>
        public static Body Extrude(Body profile, Vector3 direction)
        {
            List<Vector3> bottom = profile.Faces.Count > 0 ? GlobalPoints(profile.Faces[0]) : Distinct(GlobalPoints(profile.Wires[0]), true);
            if (Geometry.NewellNormal(bottom).Dot(direction) > 0) bottom.Reverse();
            List<Vector3> top = bottom.Select(p => p + direction).Reverse().ToList();
            List<List<Vector3>> faces = new List<List<Vector3>> { bottom, top };
            for (int i = 0; i < bottom.Count; i++)
            {
                Vector3 a = bottom[i], b = bottom[(i + 1) % bottom.Count];
                faces.Add(new List<Vector3> { b, a, a + direction, b + direction });
            }
            return FromPolygons(faces);
        }

        /// <summary>The faces of this body whose centre lies inside the closed body tool, as one body.</summary>
        public Body[] Intersect(Body tool)
        {
            return KeepFaces(tool, true);
        }

        /// <summary>The faces of this body whose centre lies inside (or outside) the closed body tool, as one body.</summary>
        internal Body[] KeepFaces(Body tool, bool inside)
        {
            List<List<Vector3>> kept = new List<List<Vector3>>();
            foreach (Face face in _faces)
            {
                Vector3 centre = new Vector3();
                face.GetCenterPoint(ref centre);
                if (tool.Contains(Transform.GlobalMatrix.MultiplyPoint(centre)) == inside)
                {
                    kept.Add(GlobalPoints(face));
                }
            }
            return kept.Count == 0 ? new Body[0] : new[] { FromPolygons(kept) };
        }

        /// <summary>Whether the world point lies inside the closed body: a ray from it crosses the faces an odd number of times.</summary>
        internal bool Contains(Vector3 point)
        {
            Vector3 ray = new Vector3(0.5773, 0.5774, 0.5775);
            int crossings = 0;
            foreach (Face face in _faces)
            {
                List<Vector3> polygon = GlobalPoints(face);
                Vector3 normal = Geometry.NewellNormal(polygon);
                double along = ray.Dot(normal);
                if (System.Math.Abs(along) < 1e-12) continue;
                double t = (polygon[0] - point).Dot(normal) / along;
                if (t > 0 && Geometry.Inside(polygon, normal, point + ray * t)) crossings++;
            }
            return crossings % 2 == 1;
        }

        /// <summary>A body of planar faces, one for each polygon.</summary>
        private static Body FromPolygons(IEnumerable<List<Vector3>> polygons)
        {
            Body body = new Body();
            foreach (List<Vector3> polygon in polygons)
            {
                body.AddFace(new Face(Geometry.LineLoop(polygon, true), Geometry.NewellNormal(polygon)));
            }
            return body;
        }
    }
}
