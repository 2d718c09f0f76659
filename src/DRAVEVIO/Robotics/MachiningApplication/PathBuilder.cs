using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Makes the CL points of an operation, in mm in its work object: the process points along
    /// each feature curve with their tool frame, and the approach, depart, transfer and safe
    /// moves around them. A point's contact frame (CCS) has its Z along the tool axis, into the
    /// part, and its X along the travel; the robot frame (RCS) is the tool's frame there.
    /// </summary>
    internal class PathBuilder
    {
        private struct Sample
        {
            public Vector3 Point;
            public Vector3 Normal;
        }

        private readonly CAMOperation _op;
        private readonly GeometryGroup _geom;
        private readonly CAMTool _tool;
        private readonly Matrix4 _wobj;
        private int _processCount;

        internal PathBuilder(CAMOperation op, GeometryGroup geom, CAMTool tool)
        {
            _op = op;
            _geom = geom;
            _tool = tool;
            _wobj = op.WorkobjectMtx;
        }

        internal PosInfoCollection Build()
        {
            List<List<PosInfo>> passes = new List<List<PosInfo>>();
            List<List<Sample>> curves = Curves();
            for (int c = 0; c < curves.Count; c++)
            {
                List<Sample> samples = curves[c];
                if (_op.GeometryReverse)
                {
                    samples.Reverse();
                }
                if (_op.Pattern == PathPattern.Perpendicular && c % 2 == 1)
                {
                    samples.Reverse();
                }
                samples = Trim(samples);
                if (samples.Count > 0)
                {
                    passes.Add(Process(samples));
                }
            }
            if (_op.GeometryReverse)
            {
                passes.Reverse();
            }
            PosInfoCollection result = new PosInfoCollection();
            PosInfo previousEnd = null;
            foreach (List<PosInfo> pass in passes)
            {
                List<PosInfo> approach = ApproachMoves(pass[0]);
                PosInfo start = approach.Count > 0 ? approach[0] : pass[0];
                if (previousEnd != null)
                {
                    foreach (PosInfo p in TransferMoves(previousEnd, start))
                    {
                        result.Add(p);
                    }
                }
                else
                {
                    foreach (PosInfo p in SafeMoves(start, _op.StartSafePathType))
                    {
                        result.Add(p);
                    }
                }
                List<PosInfo> depart = DepartMoves(pass[pass.Count - 1], start);
                foreach (PosInfo p in approach.Concat(pass).Concat(depart))
                {
                    result.Add(p);
                }
                previousEnd = depart.Count > 0 ? depart[depart.Count - 1] : pass[pass.Count - 1];
            }
            if (previousEnd != null)
            {
                foreach (PosInfo p in SafeMoves(previousEnd, _op.EndSafePathType).AsEnumerable().Reverse())
                {
                    result.Add(p);
                }
            }
            for (int i = 0; i < result.Count; i++)
            {
                PosInfo p = result[i];
                bool free = p.Type == ProcessType.Transition || (p.Type == ProcessType.ApproachStart && i == 0);
                p.MotionType = free && _op.UseMoveJForNonProcess ? e_MotionType.Joint : e_MotionType.Linear;
                p.Name = string.Format("{0}_{1}", _op.Name, i + 1);
            }
            return result;
        }

        #region Process points

        /// <summary>Each feature curve as points (mm, in the work object) with the surface normal there.</summary>
        private List<List<Sample>> Curves()
        {
            Matrix4 inverse = _wobj.Inverse();
            List<List<Sample>> curves = new List<List<Sample>>();
            PointGeometry points = _geom as PointGeometry;
            if (points != null)
            {
                foreach (CAMPoint point in points.PointList)
                {
                    curves.Add(new List<Sample> { new Sample { Point = point.Mat.Translation, Normal = -point.Mat.GetAxisVector(Axis.Z) } });
                }
                return curves;
            }
            foreach (FeatureCurve curve in _geom.Entity.GeomCurves)
            {
                List<KeyValuePair<Vector3, Face>> world = curve.WorldPoints();
                List<Sample> samples = new List<Sample>();
                foreach (KeyValuePair<Vector3, Face> p in world)
                {
                    Vector3 normal = Vector3.ZVector;
                    if (p.Value != null)
                    {
                        normal = inverse.MultiplyVector(EdgeGeometry.Normal(p.Value, p.Key));
                    }
                    samples.Add(new Sample { Point = inverse.MultiplyPoint(p.Key) * 1000, Normal = normal });
                }
                curves.Add(Resample(samples));
            }
            return curves;
        }

        /// <summary>
        /// The curve's points no more than InterDistance apart, keeping every point where it turns
        /// by more than InterAngle and dropping the others that lie within InterTorlerance of the
        /// chord.
        /// </summary>
        private List<Sample> Resample(List<Sample> samples)
        {
            if (samples.Count < 2)
            {
                return samples;
            }
            List<int> kept = new List<int> { 0 };
            for (int i = 1; i + 1 < samples.Count; i++)
            {
                int last = kept[kept.Count - 1];
                Vector3 a = samples[i].Point - samples[last].Point, b = samples[i + 1].Point - samples[i].Point;
                bool turns = a.Length() > 1e-9 && b.Length() > 1e-9 && a.Angle(b) > _op.InterAngle;
                if (turns || !NearChord(samples, last, i + 1))
                {
                    kept.Add(i);
                }
            }
            kept.Add(samples.Count - 1);
            List<Sample> corners = kept.Select(i => samples[i]).ToList();
            List<Sample> result = new List<Sample> { corners[0] };
            for (int i = 1; i < corners.Count; i++)
            {
                Sample a = corners[i - 1], b = corners[i];
                int steps = System.Math.Max(1, (int)System.Math.Ceiling(a.Point.Distance(b.Point) / (_op.InterDistance * 1000) - 1e-9));
                for (int k = 1; k <= steps; k++)
                {
                    double f = (double)k / steps;
                    Vector3 n = a.Normal * (1 - f) + b.Normal * f;
                    n.Normalize();
                    result.Add(new Sample { Point = a.Point + (b.Point - a.Point) * f, Normal = k == steps ? b.Normal : n });
                }
            }
            return result;
        }

        /// <summary>Whether the samples from one index to another all lie within InterTorlerance of the chord between them.</summary>
        private bool NearChord(List<Sample> samples, int from, int to)
        {
            Vector3 a = samples[from].Point, ab = samples[to].Point - a;
            double len2 = ab.Dot(ab);
            for (int i = from + 1; i < to; i++)
            {
                Vector3 p = samples[i].Point;
                double t = len2 > 0 ? System.Math.Max(0, System.Math.Min(1, (p - a).Dot(ab) / len2)) : 0;
                if ((a + ab * t).Distance(p) > _op.InterTorlerance * 1000)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Lengthens or shortens the pass at its start and end as the operation sets.</summary>
        private List<Sample> Trim(List<Sample> samples)
        {
            if (samples.Count < 2)
            {
                return samples;
            }
            samples = Trim(samples, _op.PathStartSetting);
            samples.Reverse();
            samples = Trim(samples, _op.PathEndSetting);
            samples.Reverse();
            return samples;
        }

        private static List<Sample> Trim(List<Sample> samples, PathEndSetting setting)
        {
            if (setting.Offset <= 0 || setting.Setting == PathExtendShrink.None || samples.Count < 2)
            {
                return samples;
            }
            List<Sample> list = new List<Sample>(samples);
            if (setting.Setting == PathExtendShrink.Extend)
            {
                Vector3 back = list[0].Point - list[1].Point;
                back.Normalize();
                list.Insert(0, new Sample { Point = list[0].Point + back * setting.Offset, Normal = list[0].Normal });
                return list;
            }
            double left = setting.Offset;
            while (list.Count > 1 && list[0].Point.Distance(list[1].Point) <= left)
            {
                left -= list[0].Point.Distance(list[1].Point);
                list.RemoveAt(0);
            }
            if (list.Count > 1)
            {
                Vector3 d = list[1].Point - list[0].Point;
                d.Normalize();
                list[0] = new Sample { Point = list[0].Point + d * left, Normal = list[0].Normal };
            }
            return list;
        }

        /// <summary>The process points of a pass: each sample's contact frame and the tool's frame there.</summary>
        private List<PosInfo> Process(List<Sample> samples)
        {
            List<PosInfo> pass = new List<PosInfo>();
            for (int i = 0; i < samples.Count; i++)
            {
                Vector3 travel = i + 1 < samples.Count ? samples[i + 1].Point - samples[i].Point : (i > 0 ? samples[i].Point - samples[i - 1].Point : Vector3.XVector);
                Matrix4 ccs = ContactFrame(samples[i].Point, samples[i].Normal, travel);
                double h = ContactHeight();
                Matrix4 rcs = ccs * CAMTool.GetContactConvertMarix(_tool, h / 1000, _op.CCWDirection, false);
                ProcessType type = i == 0 ? ProcessType.ProcStart : i == samples.Count - 1 ? ProcessType.ProcEnd : ProcessType.ProcVia;
                pass.Add(new PosInfo(e_MotionType.Linear, type, rcs, ccs, rcs, _op.CCWDirection) { HValue = h });
            }
            return pass;
        }

        /// <summary>The contact height of the next process point: fixed, or climbing over the contact area cycle.</summary>
        private double ContactHeight()
        {
            double h = _tool.ContactHValue;
            int n = _op.ContactAreaCycleTargetNumber;
            if (_op is FlexibleContactPointOperation && _op.UseContactArea && _tool.SideMachining && n > 1)
            {
                h += _op.ContactAreaHeight * (_processCount % n) / (n - 1);
            }
            _processCount++;
            return h;
        }

        /// <summary>The contact frame at point: Z the tool axis as the operation sets it, X along the travel.</summary>
        private Matrix4 ContactFrame(Vector3 point, Vector3 normal, Vector3 travel)
        {
            normal.Normalize();
            Vector3 z = -normal;
            Vector3 fixedAxis = _op.ToolAxisVector;
            fixedAxis.Normalize();
            if (_op.ToolAxis == ToolAxisType.WO)
            {
                z = fixedAxis;
            }
            else if (_op.ToolAxis == ToolAxisType.Parallel)
            {
                Vector3 inFace = fixedAxis - normal * fixedAxis.Dot(normal);
                if (inFace.Length() > 1e-9)
                {
                    inFace.Normalize();
                    z = inFace;
                }
            }
            Vector3 x = Perpendicular(travel, z);
            if (_op.ToolAxis == ToolAxisType.WorkingAngle || _op.ToolAxis == ToolAxisType.Parallel)
            {
                Matrix4 tilt = new Matrix4(x, z.Cross(x), z, new Vector3());
                tilt.Rotate(x, Globals.DegToRad(_op.WorkAngle));
                tilt.Rotate(tilt.GetAxisVector(Axis.Y), Globals.DegToRad(_op.TravelAngle));
                z = tilt.GetAxisVector(Axis.Z);
                x = Perpendicular(travel, z);
            }
            return new Matrix4(x, z.Cross(x), z, point);
        }

        /// <summary>direction made square to axis and of unit length (any square direction when it runs along axis).</summary>
        private static Vector3 Perpendicular(Vector3 direction, Vector3 axis)
        {
            Vector3 x = direction - axis * direction.Dot(axis);
            if (x.Length() < 1e-9)
            {
                x = axis.Cross(System.Math.Abs(axis.x) < 0.9 ? Vector3.XVector : Vector3.YVector);
            }
            x.Normalize();
            return x;
        }

        #endregion

        #region Non-process moves

        /// <summary>A non-process point: the frames of from moved by offset (mm, in the work object).</summary>
        private static PosInfo Moved(PosInfo from, Vector3 offset, ProcessType type)
        {
            Matrix4 rcs = from.RCSMat, ccs = from.CCSMat;
            rcs.Translate(offset);
            ccs.Translate(offset);
            return new PosInfo(e_MotionType.Linear, type, rcs, ccs, rcs, from.IsCCW) { HValue = from.HValue };
        }

        /// <summary>A non-process point at the robot frame rcs, with from's contact frame moved along.</summary>
        private static PosInfo At(PosInfo from, Matrix4 rcs, ProcessType type)
        {
            Matrix4 ccs = rcs * (from.RCSMat.Inverse() * from.CCSMat);
            return new PosInfo(e_MotionType.Linear, type, rcs, ccs, rcs, from.IsCCW) { HValue = from.HValue };
        }

        /// <summary>The retract direction (away from the part): the tool axis tilted by ry about the contact frame's Y, turned by rz about its Z.</summary>
        private static Vector3 Retract(PosInfo p, double ry, double rz)
        {
            Matrix4 m = p.CCSMat;
            m.Translation = new Vector3();
            Vector3 z = m.GetAxisVector(Axis.Z);
            m.Rotate(m.GetAxisVector(Axis.Y), Globals.DegToRad(ry));
            m.Rotate(z, Globals.DegToRad(rz));
            return -m.GetAxisVector(Axis.Z);
        }

        /// <summary>The moves from the approach start down to the first process point, start first.</summary>
        private List<PosInfo> ApproachMoves(PosInfo first)
        {
            ApproachType type = _op.Approach;
            List<PosInfo> moves = new List<PosInfo>();
            switch (type)
            {
                case ApproachType.NONE:
                case ApproachType.NA:
                    break;
                case ApproachType.Arc:
                    moves.AddRange(ArcMoves(first, _op.ApproachRadius, _op.ApproachArcAngle, false));
                    break;
                case ApproachType.Select_Template:
                    moves.AddRange(TemplateMoves(first, CAMSetup.Instance.TempLib.ApproachCol.FindTemplate(_op.ApproachTemplate)));
                    break;
                default:
                    Vector3 r = Retract(first, _op.ApproachAngle, _op.ApproachAngle2);
                    moves.Add(Moved(first, r * _op.ApproachLength, ProcessType.ApproachStart));
                    if (_op.BufferDistance > 0)
                    {
                        moves.Add(Moved(first, r * _op.BufferDistance, ProcessType.ApproachVia));
                    }
                    break;
            }
            return Typed(moves, ProcessType.ApproachStart, ProcessType.ApproachVia);
        }

        /// <summary>The moves from the last process point away, end last; start is where the pass's approach began.</summary>
        private List<PosInfo> DepartMoves(PosInfo last, PosInfo start)
        {
            DepartingType type = _op.Departing;
            double length = _op.DepartingLength, angle = _op.DepartingAngle, angle2 = _op.DepartingAngle2, radius = _op.DepartingRadius, arc = _op.DepartingArcAngle;
            NonProcessTemplate template = CAMSetup.Instance.TempLib.DepartCol.FindTemplate(_op.DepartingTemplate);
            if (type == DepartingType.Same_as_Approach)
            {
                switch (_op.Approach)
                {
                    case ApproachType.NONE:
                    case ApproachType.NA:
                        type = DepartingType.NONE;
                        break;
                    case ApproachType.Arc:
                        type = DepartingType.Arc;
                        break;
                    case ApproachType.Select_Template:
                        type = DepartingType.Select_Template;
                        template = CAMSetup.Instance.TempLib.ApproachCol.FindTemplate(_op.ApproachTemplate);
                        break;
                    default:
                        type = DepartingType.Linear;
                        break;
                }
                length = _op.ApproachLength;
                angle = _op.ApproachAngle;
                angle2 = _op.ApproachAngle2;
                radius = _op.ApproachRadius;
                arc = _op.ApproachArcAngle;
            }
            List<PosInfo> moves = new List<PosInfo>();
            switch (type)
            {
                case DepartingType.NONE:
                    break;
                case DepartingType.Arc:
                    moves.AddRange(ArcMoves(last, radius, arc, true));
                    break;
                case DepartingType.Select_Template:
                    moves.AddRange(TemplateMoves(last, template));
                    break;
                case DepartingType.Back:
                    Vector3 back = -last.CCSMat.GetAxisVector(Axis.X);
                    moves.Add(Moved(last, back * length, ProcessType.DepartEnd));
                    break;
                default:
                    Vector3 r = Retract(last, angle, angle2);
                    if (_op.BufferDistance > 0)
                    {
                        moves.Add(Moved(last, r * _op.BufferDistance, ProcessType.DepartVia));
                    }
                    moves.Add(Moved(last, r * length, ProcessType.DepartEnd));
                    if (type == DepartingType.ReturnToStart)
                    {
                        moves.Add(At(start, start.RCSMat, ProcessType.DepartEnd));
                    }
                    break;
            }
            moves.Reverse();
            moves = Typed(moves, ProcessType.DepartEnd, ProcessType.DepartVia);
            moves.Reverse();
            return moves;
        }

        /// <summary>The first of the moves gets the start type, the others the via type.</summary>
        private static List<PosInfo> Typed(List<PosInfo> moves, ProcessType start, ProcessType via)
        {
            for (int i = 0; i < moves.Count; i++)
            {
                moves[i].Type = i == 0 ? start : via;
            }
            return moves;
        }

        /// <summary>
        /// Points of an arc of radius (mm) and angle (degrees) in the plane of the travel and the
        /// tool axis, tangent to the path at p: the approach ends on the path, the depart leaves it.
        /// </summary>
        private static IEnumerable<PosInfo> ArcMoves(PosInfo p, double radius, double angle, bool depart)
        {
            Vector3 x = p.CCSMat.GetAxisVector(Axis.X), r = -p.CCSMat.GetAxisVector(Axis.Z);
            const int steps = 3;
            List<PosInfo> moves = new List<PosInfo>();
            for (int k = steps; k >= 1; k--)
            {
                double theta = Globals.DegToRad(angle) * k / steps;
                Vector3 offset = r * (radius * (1 - System.Math.Cos(theta))) + x * ((depart ? 1 : -1) * radius * System.Math.Sin(theta));
                moves.Add(Moved(p, offset, depart ? ProcessType.DepartEnd : ProcessType.ApproachStart));
            }
            if (depart)
            {
                moves.Reverse();
            }
            return moves;
        }

        /// <summary>The template's points relative to p's robot frame, in the template's order; none without a template.</summary>
        private static IEnumerable<PosInfo> TemplateMoves(PosInfo p, NonProcessTemplate template)
        {
            if (template == null)
            {
                return Enumerable.Empty<PosInfo>();
            }
            return template.posList.Select(m => At(p, p.RCSMat * m, ProcessType.ApproachVia)).ToList();
        }

        /// <summary>The moves between the end of one pass and the start of the next.</summary>
        private List<PosInfo> TransferMoves(PosInfo end, PosInfo start)
        {
            List<PosInfo> moves = new List<PosInfo>();
            double top = System.Math.Max(end.RCSMat.Translation.z, start.RCSMat.Translation.z);
            switch (_op.Transfer)
            {
                case TransferType.SafeZ:
                    moves.Add(Lifted(end, _op.SafeZ));
                    moves.Add(Lifted(start, _op.SafeZ));
                    break;
                case TransferType.LiftAndSafeHeight:
                    moves.Add(Lifted(end, top + _op.SafeZ));
                    moves.Add(Lifted(start, top + _op.SafeZ));
                    break;
                case TransferType.Scurve:
                    PosInfo middle = Moved(end, (start.RCSMat.Translation - end.RCSMat.Translation) / 2, ProcessType.Transition);
                    moves.Add(Lifted(middle, top + _op.SafeZ));
                    break;
            }
            return moves;
        }

        /// <summary>A transition at p moved along the work object's Z to height z (mm).</summary>
        private static PosInfo Lifted(PosInfo p, double z)
        {
            return Moved(p, new Vector3(0, 0, z - p.RCSMat.Translation.z), ProcessType.Transition);
        }

        /// <summary>The safe moves before p (at the start of the path) or after it (at the end): onto the work object's first safe plane.</summary>
        private List<PosInfo> SafeMoves(PosInfo p, SafePathType type)
        {
            List<PosInfo> moves = new List<PosInfo>();
            CAMWorkobject wobj = _op.CAMWorkobj;
            if (type != SafePathType.SafePlane || wobj == null || wobj.SafePlaneList.Count == 0)
            {
                return moves;
            }
            SafePlane plane = wobj.SafePlaneList[0];
            Vector3 onPlane = plane.Lift(p.RCSMat.Translation, _wobj);
            moves.Add(Moved(p, onPlane - p.RCSMat.Translation, ProcessType.Transition));
            return moves;
        }

        #endregion
    }
}
