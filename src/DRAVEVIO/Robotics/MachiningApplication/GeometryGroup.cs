using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Geometry of a work object that operations machine: each kind makes its feature curves from
    /// the station's parts (the cut area's faces, picked edges, points) and its own settings, in
    /// metres, its frames given in the work object. The curve bodies go into a container part in
    /// the station.
    /// </summary>
    public abstract class GeometryGroup : CAMGroup
    {
        private Part _container;

        protected GeometryGroup()
        {
            Area = new CutArea();
            Boundary = new Boundary();
            TargetConfig = new TargetConfigSetting { Inherit = true };
            Entity = new GeometryEntity();
            FrameInWobj = Matrix4.Identity;
        }

        /// <summary>Puts a new group under parent (a work object), named after its kind.</summary>
        protected void Place(CAMGroup parent)
        {
            Name = SyntaxChecker.GetUniqueCAMName(GetType().Name);
            Parent = parent;
        }

        [XmlIgnore]
        public GeometryEntity Entity { get; private set; }

        /// <summary>The faces picked to machine.</summary>
        public CutArea Area { get; set; }

        /// <summary>Limits the cut area to the side of a drawn outline.</summary>
        public Boundary Boundary { get; set; }

        /// <summary>The settings were given by the user, so recommendations leave them.</summary>
        public bool Customized { get; set; }

        /// <summary>The frame the group's curves or planes are drawn in, in the work object (m).</summary>
        public Matrix4 FrameInWobj { get; set; }

        [XmlIgnore]
        public Matrix4 FrameInGlobal
        {
            get { return WobjFrame * FrameInWobj; }
            set { FrameInWobj = WobjFrame.Inverse() * value; }
        }

        [XmlIgnore]
        public TargetConfigSetting TargetConfig { get; set; }

        public byte[] TargetConfigData
        {
            get { return Persistence.ToBytes(TargetConfig); }
            set { TargetConfig = Persistence.FromBytes<TargetConfigSetting>(value) ?? new TargetConfigSetting { Inherit = true }; }
        }

        [XmlIgnore]
        public CAMWorkobject CAMWorkObj { get { return Parent as CAMWorkobject; } }

        [XmlIgnore]
        public RsWorkObject WorkObj { get { return CAMWorkObj == null ? null : CAMWorkObj.WorkObj; } }

        internal Matrix4 WobjFrame { get { return WorkObj == null ? Matrix4.Identity : WorkObj.ObjectFrame.GlobalMatrix; } }

        public List<Face> GetInitialCutArea()
        {
            return Area.Faces;
        }

        /// <summary>The cut area limited by the boundary, or the whole cut area without one.</summary>
        public List<Face> GetCutArea()
        {
            return Boundary.CutArea.Faces.Count > 0 ? Boundary.CutArea.Faces : Area.Faces;
        }

        /// <summary>Limits the cut area by the boundary again.</summary>
        public void UpdateCutAreaBody()
        {
            if (!Boundary.IsValidBoundary())
            {
                Boundary.CutArea.BuildArea(new List<Face>());
                return;
            }
            Boundary.CutArea.BuildArea(Area.Faces.Where(f => Boundary.Keeps(f, WobjFrame)).ToList());
        }

        /// <summary>The part the cut area (or the first picked edge) belongs to.</summary>
        public virtual Part GetMachiningPart()
        {
            Face face = Area.Faces.FirstOrDefault();
            return face == null || face.Body == null ? null : face.Body.Parent as Part;
        }

        /// <summary>
        /// The part that holds the group's curve bodies, once generated; back in the station when
        /// undo has put the deleted group back into the model (under a work object that is in it).
        /// </summary>
        public Part GetGeomContainer()
        {
            if (_container != null && _container.Parent == null && Parent != null && Parent.Parent != null)
            {
                RSHelper.AttachGraphicComponent(_container);
            }
            return _container;
        }

        /// <summary>Puts an empty container for the group's curves into the station, in place of the old one.</summary>
        public void CreateGeomContainer()
        {
            RemoveContainer();
            _container = new Part(SyntaxChecker.GetUniquePartName(Name + "_Geometry"));
            RSHelper.AttachGraphicComponent(_container);
        }

        private void RemoveContainer()
        {
            if (_container != null)
            {
                _container.Delete();
                _container = null;
            }
        }

        public Wire[] GetWires()
        {
            return Entity.GeomCurves == null ? new Wire[0] : Entity.GeomCurves.SelectMany(c => c.WireFaces).Select(w => w.Wire).ToArray();
        }

        /// <summary>
        /// Makes the feature curves again from the station and the settings; 0, or the error code
        /// that stopped it (the group is then marked Wrong and has no curves).
        /// </summary>
        public int GenerateGeometry()
        {
            CreateGeomContainer();
            List<FeatureCurve> curves = new List<FeatureCurve>();
            int ret = WorkObj == null ? 1007 : BuildCurves(curves);
            if (ret == 0 && curves.Count == 0 && !(this is PointGeometry))
            {
                ret = NoCurveError;
            }
            for (int i = 0; i < curves.Count; i++)
            {
                curves[i].Name = string.Format("{0}_Curve{1}", Name, i + 1);
                foreach (WireFace wf in curves[i].WireFaces)
                {
                    if (wf.Wire.Body != null && wf.Wire.Body.Parent == null)
                    {
                        wf.Wire.Body.Name = curves[i].Name;
                        _container.Bodies.Add(wf.Wire.Body);
                    }
                }
            }
            Entity.GeomCurves = ret == 0 ? curves.ToArray() : new FeatureCurve[0];
            Status = ret == 0 ? CAMStatus.Right : CAMStatus.Wrong;
            return ret;
        }

        /// <summary>The error code when no curve comes out.</summary>
        protected virtual int NoCurveError { get { return 1002; } }

        /// <summary>Adds the group's feature curves, in the world; 0 or an error code.</summary>
        protected abstract int BuildCurves(List<FeatureCurve> curves);

        /// <summary>Generates the operations of the group; the first error code, or 0.</summary>
        public int RegeneratePath()
        {
            int result = 0;
            foreach (CAMOperation op in Children.OfType<CAMOperation>())
            {
                int ret = op.GenerateOperation();
                if (result == 0)
                {
                    result = ret;
                }
            }
            return result;
        }

        public void SetChildrenStatus(CAMStatus status)
        {
            foreach (CAMObject child in Children)
            {
                child.Status = status;
            }
        }

        /// <summary>Takes the target configuration from the work object again when it is inherited.</summary>
        public void UpdateInheritedAttributes()
        {
            if (TargetConfig.Inherit && CAMWorkObj != null)
            {
                TargetConfig.CopyFrom(CAMWorkObj.TargetConfig);
                TargetConfig.Inherit = true;
            }
        }

        public override bool CanAccept(CAMObject obj)
        {
            return obj is CAMOperation;
        }

        /// <summary>Copies the settings that groups share, and the kind's own when g is of the same kind.</summary>
        public virtual void CopyParam(GeometryGroup g)
        {
            Name = g.Name;
            Status = g.Status;
            Area.BuildArea(g.Area.Faces);
            Boundary.CopyParam(g.Boundary);
            Customized = g.Customized;
            FrameInWobj = g.FrameInWobj;
            TargetConfig = g.TargetConfig.Clone();
        }

        public override CAMObject Clone()
        {
            GeometryGroup copy = (GeometryGroup)System.Activator.CreateInstance(GetType());
            copy.CopyParam(this);
            // The copy runs on the same curves until it is generated into a container of its own.
            copy.Entity.GeomCurves = Entity.GeomCurves == null ? null : Entity.GeomCurves.Select(c => c.Clone()).ToArray();
            copy.Parent = Parent;
            return copy;
        }

        /// <summary>Deletes the group and its operations, and takes its curves' container out of the station (kept for undo).</summary>
        public override void Delete()
        {
            if (_container != null)
            {
                _container.Delete();
            }
            foreach (CAMOperation op in Children.OfType<CAMOperation>().ToArray())
            {
                op.Delete();
            }
            base.Delete();
        }

        #region Helpers of the kinds

        /// <summary>A curve body through world points: a wire face on face.</summary>
        internal static WireFace Piece(IList<Vector3> points, Face face)
        {
            List<Vector3> clean = new List<Vector3>();
            foreach (Vector3 p in points)
            {
                if (clean.Count == 0 || !clean[clean.Count - 1].AlmostEquals(p))
                {
                    clean.Add(p);
                }
            }
            if (clean.Count < 2)
            {
                return null;
            }
            return new WireFace(Body.CreatePolyLine(clean).Wires[0], face);
        }

        /// <summary>Runs of points on the faces, split where the face changes, as a feature curve.</summary>
        internal static FeatureCurve Curve(List<KeyValuePair<Vector3, Face>> points)
        {
            FeatureCurve curve = new FeatureCurve();
            int start = 0;
            for (int i = 1; i <= points.Count; i++)
            {
                if (i == points.Count || points[i].Value != points[start].Value)
                {
                    // The piece runs on to the first point of the next face, so the curve has no gaps.
                    int end = System.Math.Min(i, points.Count - 1);
                    WireFace wf = Piece(points.Skip(start).Take(end - start + 1).Select(p => p.Key).ToList(), points[start].Value);
                    if (wf != null)
                    {
                        curve.WireFaces.Add(wf);
                    }
                    start = i;
                }
            }
            return curve;
        }

        /// <summary>Every face's cut by the plane, joined where the pieces meet, each chain as a feature curve along direction.</summary>
        internal static List<FeatureCurve> CutByPlane(IEnumerable<Face> faces, Vector3 point, Vector3 normal, Vector3 direction)
        {
            List<KeyValuePair<Vector3[], Face>> segments = new List<KeyValuePair<Vector3[], Face>>();
            foreach (Face face in faces)
            {
                foreach (Vector3[] s in face.IntersectWithPlane(point, normal))
                {
                    if (s[0].Distance(s[1]) > 1e-9)
                    {
                        segments.Add(new KeyValuePair<Vector3[], Face>(s, face));
                    }
                }
            }
            List<List<KeyValuePair<Vector3[], Face>>> chains = new List<List<KeyValuePair<Vector3[], Face>>>();
            while (segments.Count > 0)
            {
                LinkedList<KeyValuePair<Vector3[], Face>> chain = new LinkedList<KeyValuePair<Vector3[], Face>>();
                chain.AddFirst(segments[0]);
                segments.RemoveAt(0);
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    Vector3 head = chain.First.Value.Key[0], tail = chain.Last.Value.Key[1];
                    foreach (KeyValuePair<Vector3[], Face> s in segments)
                    {
                        if (s.Key[0].Distance(tail) < 1e-6 || s.Key[1].Distance(tail) < 1e-6)
                        {
                            bool flip = s.Key[1].Distance(tail) < 1e-6;
                            chain.AddLast(new KeyValuePair<Vector3[], Face>(flip ? new[] { s.Key[1], s.Key[0] } : s.Key, s.Value));
                        }
                        else if (s.Key[0].Distance(head) < 1e-6 || s.Key[1].Distance(head) < 1e-6)
                        {
                            bool flip = s.Key[0].Distance(head) < 1e-6;
                            chain.AddFirst(new KeyValuePair<Vector3[], Face>(flip ? new[] { s.Key[1], s.Key[0] } : s.Key, s.Value));
                        }
                        else
                        {
                            continue;
                        }
                        segments.Remove(s);
                        grown = true;
                        break;
                    }
                }
                List<KeyValuePair<Vector3[], Face>> list = chain.ToList();
                // The chain runs along direction: from its end nearer the back.
                if ((list[list.Count - 1].Key[1] - list[0].Key[0]).Dot(direction) < 0)
                {
                    list.Reverse();
                    list = list.Select(s => new KeyValuePair<Vector3[], Face>(new[] { s.Key[1], s.Key[0] }, s.Value)).ToList();
                }
                chains.Add(list);
            }
            List<FeatureCurve> curves = new List<FeatureCurve>();
            foreach (List<KeyValuePair<Vector3[], Face>> chain in chains.OrderBy(c => c[0].Key[0].Dot(direction)))
            {
                FeatureCurve curve = new FeatureCurve();
                foreach (KeyValuePair<Vector3[], Face> s in chain)
                {
                    curve.WireFaces.Add(Piece(s.Key, s.Value));
                }
                curves.Add(curve);
            }
            return curves;
        }

        #endregion
    }

    /// <summary>Curves along picked edges, on the face of the cut area (or of the edge's part) that the edge bounds.</summary>
    public class EdgeGeometry : GeometryGroup
    {
        private string[] _edgeRefs;

        public EdgeGeometry()
        {
            SelectedEdges = new EdgeChain();
        }

        public EdgeGeometry(CAMGroup parent) : this()
        {
            Place(parent);
        }

        [XmlIgnore]
        public EdgeChain SelectedEdges
        {
            get
            {
                if (_edgeRefs != null)
                {
                    EdgeChain chain = new EdgeChain();
                    chain.BuildChain(_edgeRefs.Select(GeometryReference.FindEdge).Where(e => e != null));
                    _selectedEdges = chain;
                    _edgeRefs = null;
                }
                return _selectedEdges;
            }
            private set { _selectedEdges = value; }
        }

        private EdgeChain _selectedEdges;

        public string[] EdgeRefs
        {
            get { return SelectedEdges.Edges.Select(GeometryReference.Of).ToArray(); }
            set { _edgeRefs = value; }
        }

        protected override int NoCurveError { get { return 1005; } }

        public override Part GetMachiningPart()
        {
            Edge edge = SelectedEdges.Edges.FirstOrDefault();
            return edge == null || edge.Body == null ? base.GetMachiningPart() : edge.Body.Parent as Part;
        }

        public override void CopyParam(GeometryGroup g)
        {
            base.CopyParam(g);
            EdgeGeometry e = g as EdgeGeometry;
            if (e != null)
            {
                SelectedEdges.BuildChain(e.SelectedEdges.Edges);
            }
        }

        protected override int BuildCurves(List<FeatureCurve> curves)
        {
            if (SelectedEdges.Edges.Length == 0)
            {
                return 1005;
            }
            Vector3 up = WobjFrame.GetAxisVector(Axis.Z);
            foreach (List<KeyValuePair<Edge, bool>> chain in EdgeChain.Chains(SelectedEdges.Edges))
            {
                FeatureCurve curve = new FeatureCurve();
                foreach (KeyValuePair<Edge, bool> link in chain)
                {
                    Edge edge = link.Key;
                    Matrix4 world = EdgeChain.World(edge);
                    List<Vector3> points = EdgeChain.Facets(edge).Select(p => world.MultiplyPoint(p)).ToList();
                    if (link.Value)
                    {
                        points.Reverse();
                    }
                    curve.WireFaces.Add(Piece(points, FaceOf(edge, up)));
                }
                curves.Add(curve);
            }
            return 0;
        }

        /// <summary>The face the edge bounds: one of the cut area, else the one facing most along up.</summary>
        private Face FaceOf(Edge edge, Vector3 up)
        {
            Face inArea = GetCutArea().FirstOrDefault(f => f.GetEdges().Contains(edge));
            if (inArea != null || edge.Body == null)
            {
                return inArea;
            }
            Vector3 mid = EdgeChain.World(edge).MultiplyPoint(edge.MidPoint);
            return edge.Body.Faces.Where(f => f.GetEdges().Contains(edge)).OrderByDescending(f => Normal(f, mid).Dot(up)).FirstOrDefault();
        }

        internal static Vector3 Normal(Face face, Vector3 point)
        {
            Vector3 q = new Vector3(), n = new Vector3();
            face.GetNormalToSurface(point, ref q, ref n);
            return n;
        }
    }

    /// <summary>
    /// Driver curves drawn in the group's frame (or picked) projected along ProjectVector onto
    /// the cut area: each point goes to the first face the line along the vector meets.
    /// </summary>
    public class ProjectionGeometry : GeometryGroup
    {
        public ProjectionGeometry()
        {
            DriverCurves = new List<WireWrapper>();
            PointSets = new List<PointSet>();
            ProjectVector = -Vector3.ZVector;
            Type = CreateCurveType.LineArray;
            Interval = 0.03;
            LineLength = 0.3;
            Repeat = 1;
        }

        public ProjectionGeometry(CAMGroup parent) : this()
        {
            Place(parent);
        }

        public CreateCurveType Type { get; set; }

        /// <summary>The direction of projection, in the work object.</summary>
        public Vector3 ProjectVector { get; set; }

        /// <summary>Which way the vector was picked, for its window.</summary>
        public int VectorPickerSelect { get; set; }

        /// <summary>Distance between the lines of an array or a pattern, m.</summary>
        public double Interval { get; set; }

        public double LineLength { get; set; }

        public int Repeat { get; set; }

        /// <summary>Turn of the lines about the frame's Z from its X, degrees.</summary>
        public double AngleFromX { get; set; }

        public List<WireWrapper> DriverCurves { get; set; }

        /// <summary>The points of a drawn polyline, in the group's frame.</summary>
        public List<PointSet> PointSets { get; set; }

        /// <summary>The default frame of the cut area (in the work object) and its size.</summary>
        public void GetDefaultMatrix(out Matrix4 frame, out double size)
        {
            GeometryHelper.GetDefaultMatrix(GetCutArea(), WorkObj, out frame, out size);
        }

        /// <summary>The driver curves in the world, as the settings make them.</summary>
        public Wire[] GetProjectDriverCurve()
        {
            Matrix4 frame = FrameInGlobal;
            switch (Type)
            {
                case CreateCurveType.Selectcurves:
                    return DriverCurves.Where(w => w.Wire != null).Select(w => w.Wire).ToArray();
                case CreateCurveType.LineArray:
                    return ProjectAlongVector.CreateProjectLinearArray(frame, LineLength, Interval, AngleFromX, Repeat).Select(b => b.Wires[0]).ToArray();
                case CreateCurveType.BasePatternLineArray:
                    return ProjectAlongVector.CreateProjectLinearArray(frame, LineLength, Interval, AngleFromX, (int)(LineLength / Interval) + 1).Select(b => b.Wires[0]).ToArray();
                case CreateCurveType.BasePatternPolyline:
                case CreateCurveType.BasePatternSpline:
                    return new[] { ProjectAlongVector.CreateProjectCurveForPattern(frame, Interval, AngleFromX, LineLength, Type == CreateCurveType.BasePatternSpline).Wires[0] };
                default:
                    if (PointSets.Count < 2)
                    {
                        return new Wire[0];
                    }
                    return new[] { ProjectAlongVector.CreateNewProjectCurve(PointSet.TransformPointSet(PointSets.ToArray(), frame, Matrix4.Identity), Type == CreateCurveType.Spline, false).Wires[0] };
            }
        }

        public override void CopyParam(GeometryGroup g)
        {
            base.CopyParam(g);
            ProjectionGeometry p = g as ProjectionGeometry;
            if (p != null)
            {
                Type = p.Type;
                ProjectVector = p.ProjectVector;
                VectorPickerSelect = p.VectorPickerSelect;
                Interval = p.Interval;
                LineLength = p.LineLength;
                Repeat = p.Repeat;
                AngleFromX = p.AngleFromX;
                DriverCurves = new List<WireWrapper>(p.DriverCurves);
                PointSets = p.PointSets.Select(s => new PointSet(s.Point1, s.Point2)).ToList();
            }
        }

        protected override int NoCurveError { get { return 1001; } }

        protected override int BuildCurves(List<FeatureCurve> curves)
        {
            if (Interval <= 0 && Type != CreateCurveType.Selectcurves && Type != CreateCurveType.Polyline && Type != CreateCurveType.Spline)
            {
                return 1008;
            }
            if (LineLength <= 0 && (Type == CreateCurveType.LineArray || Type == CreateCurveType.BasePatternLineArray))
            {
                return 1009;
            }
            Vector3 direction = ProjectVector.TransformVector(WobjFrame, Matrix4.Identity);
            if (direction.Length() < 1e-9)
            {
                return 1011;
            }
            Wire[] drivers = GetProjectDriverCurve();
            if (drivers.Length == 0)
            {
                return 1010;
            }
            if (GetCutArea().Count == 0)
            {
                return 1002;
            }
            foreach (Wire wire in drivers)
            {
                curves.AddRange(ProjectAlongVector.Project(new WireFace(wire, null).WorldPoints(), direction, GetCutArea()));
            }
            return 0;
        }
    }

    /// <summary>The cut area cut by a set of planes: parallel planes stepped along the frame's X, or planes turned about its Z (see IntersectSurfaceByPlane).</summary>
    public class IntersectionGeometry : GeometryGroup
    {
        public IntersectionGeometry()
        {
            Type = PlaneCreationType.Parallel;
            PlaneInterval = 0.03;
            PlaneRepeat = 1;
        }

        public IntersectionGeometry(CAMGroup parent) : this()
        {
            Place(parent);
        }

        public PlaneCreationType Type { get; set; }

        /// <summary>Distance between parallel planes, m.</summary>
        public double PlaneInterval { get; set; }

        public int PlaneRepeat { get; set; }

        /// <summary>Turn between cylinder planes about the frame's Z, degrees.</summary>
        public double AngleFromX { get; set; }

        public override void CopyParam(GeometryGroup g)
        {
            base.CopyParam(g);
            IntersectionGeometry i = g as IntersectionGeometry;
            if (i != null)
            {
                Type = i.Type;
                PlaneInterval = i.PlaneInterval;
                PlaneRepeat = i.PlaneRepeat;
                AngleFromX = i.AngleFromX;
            }
        }

        protected override int NoCurveError { get { return 1013; } }

        protected override int BuildCurves(List<FeatureCurve> curves)
        {
            if (PlaneRepeat < 1)
            {
                return 1013;
            }
            if (Type != PlaneCreationType.Cylinder && PlaneInterval <= 0 && PlaneRepeat > 1)
            {
                return 1014;
            }
            if (GetCutArea().Count == 0)
            {
                return 1002;
            }
            Matrix4 frame = FrameInGlobal;
            foreach (KeyValuePair<Vector3, Vector3> plane in IntersectSurfaceByPlane.Planes(frame, Type, PlaneInterval, AngleFromX, PlaneRepeat))
            {
                Vector3 along = frame.GetAxisVector(Axis.Z).Cross(plane.Value);
                curves.AddRange(CutByPlane(GetCutArea(), plane.Key, plane.Value, along.Length() < 1e-9 ? frame.GetAxisVector(Axis.Y) : along));
            }
            return 0;
        }
    }

    /// <summary>
    /// Iso-parametric curves on the cut area's faces: on each face, u runs along its longest edge
    /// and v across it, both 0 to 1 over the face; Repeat curves between Start and End.
    /// </summary>
    public class UVCurveGeometry : GeometryGroup
    {
        public UVCurveGeometry()
        {
            End = 1;
            Repeat = 1;
            IsUCurve = true;
        }

        public UVCurveGeometry(CAMGroup parent) : this()
        {
            Place(parent);
        }

        public double Start { get; set; }

        public double End { get; set; }

        public int Repeat { get; set; }

        /// <summary>Curves run along u (at constant v), else along v.</summary>
        public bool IsUCurve { get; set; }

        public override void CopyParam(GeometryGroup g)
        {
            base.CopyParam(g);
            UVCurveGeometry uv = g as UVCurveGeometry;
            if (uv != null)
            {
                Start = uv.Start;
                End = uv.End;
                Repeat = uv.Repeat;
                IsUCurve = uv.IsUCurve;
            }
        }

        protected override int BuildCurves(List<FeatureCurve> curves)
        {
            if (Start < 0 || End > 1 || Start > End)
            {
                return 1003;
            }
            if (Repeat < 1 || (Repeat > 1 && End <= Start))
            {
                return 1004;
            }
            foreach (Face face in GetCutArea())
            {
                Matrix4 world = face.Body == null ? Matrix4.Identity : face.Body.Transform.GlobalMatrix;
                Edge longest = face.GetEdges().OrderByDescending(e => e.Length).First();
                Vector3 u = world.MultiplyVector(longest.GetTangent(0.0));
                Vector3 n = EdgeGeometry.Normal(face, world.MultiplyPoint(longest.MidPoint));
                Vector3 v = n.Cross(u);
                List<Vector3> corners = new List<Vector3>();
                foreach (Edge e in face.GetEdges())
                {
                    corners.Add(world.MultiplyPoint(e.StartVertex.Position));
                    corners.Add(world.MultiplyPoint(e.MidPoint));
                }
                Vector3 across = IsUCurve ? v : u, along = IsUCurve ? u : v;
                double min = corners.Min(p => p.Dot(across)), max = corners.Max(p => p.Dot(across));
                for (int i = 0; i < Repeat; i++)
                {
                    double t = Repeat == 1 ? Start : Start + (End - Start) * i / (Repeat - 1);
                    // The edges of the face (0 and 1) are moved in a little, so the cut runs across it.
                    t = System.Math.Max(1e-6, System.Math.Min(1 - 1e-6, t));
                    Vector3 point = across * (min + (max - min) * t);
                    curves.AddRange(CutByPlane(new[] { face }, point, across, along));
                }
            }
            return 0;
        }
    }

    /// <summary>Curves between pairs of points (in the group's frame), each point moved to the nearest point of the cut area.</summary>
    public class CustomizedGeometry : GeometryGroup
    {
        public CustomizedGeometry()
        {
            PointSets = new List<PointSet>();
        }

        public CustomizedGeometry(CAMGroup parent) : this()
        {
            Place(parent);
        }

        public List<PointSet> PointSets { get; set; }

        /// <summary>Points every millimetre from v1 to v2 (world), each moved to the nearest point of the faces.</summary>
        public static Vector3[] GetClosestPointOnSurface(Vector3 v1, Vector3 v2, Face[] faces)
        {
            return Closest(v1, v2, faces).Select(p => p.Key).ToArray();
        }

        private static List<KeyValuePair<Vector3, Face>> Closest(Vector3 v1, Vector3 v2, IEnumerable<Face> faces)
        {
            List<KeyValuePair<Vector3, Face>> points = new List<KeyValuePair<Vector3, Face>>();
            int steps = System.Math.Max(1, (int)System.Math.Ceiling(v1.Distance(v2) / 0.001));
            for (int i = 0; i <= steps; i++)
            {
                Vector3 p = v1 + (v2 - v1) * ((double)i / steps);
                Vector3 best = p;
                Face bestFace = null;
                foreach (Face face in faces)
                {
                    Vector3 q = new Vector3(), n = new Vector3();
                    face.GetNormalToSurface(p, ref q, ref n);
                    if (bestFace == null || q.Distance(p) < best.Distance(p))
                    {
                        best = q;
                        bestFace = face;
                    }
                }
                if (bestFace != null)
                {
                    points.Add(new KeyValuePair<Vector3, Face>(best, bestFace));
                }
            }
            return points;
        }

        public override void CopyParam(GeometryGroup g)
        {
            base.CopyParam(g);
            CustomizedGeometry c = g as CustomizedGeometry;
            if (c != null)
            {
                PointSets = c.PointSets.Select(s => new PointSet(s.Point1, s.Point2)).ToList();
            }
        }

        protected override int NoCurveError { get { return 1016; } }

        protected override int BuildCurves(List<FeatureCurve> curves)
        {
            if (PointSets.Count == 0)
            {
                return 1016;
            }
            if (PointSets.Any(p => p.Point1.AlmostEquals(p.Point2)))
            {
                return (int)ErrorCode.PointsCanNotBeSame;
            }
            foreach (PointSet set in PointSet.TransformPointSet(PointSets.ToArray(), FrameInGlobal, Matrix4.Identity))
            {
                curves.Add(Curve(Closest(set.Point1, set.Point2, GetCutArea())));
            }
            return 0;
        }
    }

    /// <summary>Points to go to, each a frame (mm) in the work object.</summary>
    public class PointGeometry : GeometryGroup
    {
        public PointGeometry()
        {
            PointList = new List<CAMPoint>();
        }

        public PointGeometry(CAMGroup parent) : this()
        {
            Place(parent);
        }

        public List<CAMPoint> PointList { get; set; }

        public override void CopyParam(GeometryGroup g)
        {
            base.CopyParam(g);
            PointGeometry p = g as PointGeometry;
            if (p != null)
            {
                PointList = p.PointList.Select(c => c.Clone()).ToList();
            }
        }

        protected override int BuildCurves(List<FeatureCurve> curves)
        {
            return PointList.Count == 0 ? 1017 : 0;
        }
    }

    /// <summary>
    /// A seam handed over by another application: its search points (mm, in the work object), the
    /// rule that makes its operation and the external axis values to use.
    /// </summary>
    public class DummyGeometry : PointGeometry
    {
        public DummyGeometry()
        {
            SearchPoints = new List<CAMPoint>();
            ExAxisValues = new double[6];
        }

        public string BoxId { get; set; }

        public string SeamId { get; set; }

        public string RuleName { get; set; }

        public List<CAMPoint> SearchPoints { get; set; }

        public double[] ExAxisValues { get; set; }

        /// <summary>The program the seam's robot path goes into.</summary>
        [XmlIgnore]
        public CAMProgramGroup Program { get; set; }

        protected override int BuildCurves(List<FeatureCurve> curves)
        {
            PointList = SearchPoints.Select(p => p.Clone()).ToList();
            return base.BuildCurves(curves);
        }
    }

    /// <summary>The seams of one box handed over together, with the work object and safe plane to use.</summary>
    public class DummyGeometryCollection
    {
        public DummyGeometryCollection()
        {
            Geometries = new List<DummyGeometry>();
        }

        public string BoxId { get; set; }

        public List<DummyGeometry> Geometries { get; set; }

        public bool SafePlaneEnabled { get; set; }

        public double SafePlaneHeight { get; set; }

        public double SafePlaneWithdrawDistance { get; set; }

        public string TaskName { get; set; }

        public string WorkObjName { get; set; }

        [XmlIgnore]
        public RsTask Task { get { return StationEntity.GetTask(TaskName) ?? Station.ActiveStation.ActiveTask; } }

        [XmlIgnore]
        public RsWorkObject WorkObj { get { return StationEntity.GetWorkObject(Task, WorkObjName); } }
    }
}
