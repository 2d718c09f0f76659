/*
 * Builds, shows and hides a translucent solid in the active station that outlines a robot's reach.
 * Create records the robot and tool and clears the shared point lists. createpart then asks
 * GetRobotWorkspaceContour for a closed profile of radial distance against height, traced by
 * moving joints two and three along their limits. It stands that profile in the vertical plane at
 * axis one's start angle and sweeps it about the base through axis one's range into a Part. Show
 * and Hide add and remove that Part from the station, and the setters push colour and opacity onto
 * it; one shared instance is exposed through Instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Drawing;

using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.WorkEnvelope
{
    public class RobotWorkspace
    {
        private double _wristExtention = 0;
        private WS_Limit _wsLimit = new WS_Limit();
        private WS_Robot _wsRobot = null;
        private WS_Tool _wsTool = null;
        private Part _partWorkspace = null;
        private eRobotType _robotType;

        /// <summary>
        /// GetRobotWorkspaceContour appends to these lists and only Init empties them, so every
        /// rebuild must clear them first or new points land after old ones.
        /// </summary>
        private readonly List<double> _bwdPosX = new List<double>();
        private readonly List<double> _bwdPosZ = new List<double>();
        private readonly List<double> _posX = new List<double>();
        private readonly List<double> _posZ = new List<double>();

        private double _opacity = 0.25;
        private Color _color = Color.Green;

        /// <summary>
        /// The constructor is private, so every caller works on this one object and its built part.
        /// </summary>
        public static RobotWorkspace Instance = new RobotWorkspace();
        private RobotWorkspace()
        {
        }
        public WS_Limit WSLimit
        {
            get
            {
                return _wsLimit;
            }
            set
            {
                // Clearing the point lists lets the next contour start empty under the new limits;
                // the existing part is not rebuilt until Create runs again.
                Init();
                _wsLimit = value;
            }
        }
        public double WristExtention
        {
            get
            {
                if (_wsRobot == null)
                    return 0;
                // Takes the tool frame translation, adds the last arm's length to its z, and
                // returns the vector length. For example, a translation of (0, 0, 0.1) and an arm
                // of 0.085 give 0.185.
                Vector3 wristPos = _wsTool.RsToolData.Frame.Translation;
                wristPos.z += _wsRobot.Arms[5].Length;
                _wristExtention = (wristPos).Length();
                return _wristExtention;
            }
        }
        /// <summary>
        /// Created only needs the part object; shown also needs a station component with the same
        /// name.
        /// </summary>
        public bool IsShown
        {
            get
            {
                return (_partWorkspace != null && IsPartInStation(_partWorkspace.Name));
            }
        }
        public bool IsCreated
        {
            get
            {
                return (_partWorkspace != null);
            }
        }
        public double Opacity
        {
            set
            {
                _opacity = value;
                // The value is always stored, but it reaches the part only when it lies within
                // 0..1.
                if (value >= 0 && value <= 1 && _partWorkspace != null)
                    _partWorkspace.Opacity = _opacity;
            }
            get
            {
                return _opacity;
            }
        }
        public Color Color
        {
            set
            {
                _color = value;
                if (_partWorkspace != null)
                {
                    _partWorkspace.Color = _color;
                    _partWorkspace.Opacity = _opacity;
                }
            }
        }
        /// <summary>
        /// Compares the active task's mechanism by name, and its active tool with !=, against those
        /// captured by the last Create. It reads _wsRobot and _wsTool, so Create must have run
        /// first.
        /// </summary>
        public bool EnvironmentChanged
        {
            get
            {
                Station station = Station.ActiveStation;
                if (_wsRobot.Name != station.ActiveTask.Mechanism.Name)
                    return true;
                if (_wsTool.RsToolData != station.ActiveTask.ActiveTool)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// An empty name counts as absent; otherwise the station's components are scanned linearly
        /// by name.
        /// </summary>
        private bool IsPartInStation(string partname)
        {
            if (partname == "")
                return false;
            foreach (Object obj in Station.ActiveStation.GraphicComponents)
                if ((obj as GraphicComponent).Name == partname)
                    return true;
            return false;
        }
        /// <summary>
        /// Captures the active task's mechanism and tool, then removes and deletes any earlier
        /// part. It builds a new part with a 0.1 sweep radius and the stored colour and opacity.
        /// The new part is not added to the station; Show does that.
        /// </summary>
        public void Create()
        {
            Init();

            Station station = Station.ActiveStation;
            _wsRobot = new WS_Robot(station.ActiveTask.Mechanism);
            _wsTool = new WS_Tool(station.ActiveTask.ActiveTool);

            if (_partWorkspace != null)
            {
                station.GraphicComponents.Remove(_partWorkspace, false);
                _partWorkspace.Delete();
                _partWorkspace = null;
            }

            _partWorkspace = createpart(true, 0.1);
            _partWorkspace.Color = _color;
            _partWorkspace.Opacity = _opacity;
        }
        public void Create(WS_Robot wr, WS_Tool wt)
        {
            Init();
            _wsRobot = wr;
            _wsTool = wt;
            if (_partWorkspace != null)
            {
                Station.ActiveStation.GraphicComponents.Remove(_partWorkspace, false);
                _partWorkspace.Delete();
                _partWorkspace = null;
            }

            _partWorkspace = createpart(true, 0.1);
            _partWorkspace.Color = _color;
            _partWorkspace.Opacity = _opacity;
        }
        public void Show()
        {
            Station station = Station.ActiveStation;
            // Adds the part only when no component with its name is present, so repeated calls do
            // not add it twice.
            if (_partWorkspace != null && !IsPartInStation(_partWorkspace.Name))
                station.GraphicComponents.Add(_partWorkspace);
        }
        public void Hide()
        {
            if(_partWorkspace != null)
                Station.ActiveStation.GraphicComponents.Remove(_partWorkspace,false);
        }

        private void Init()
        {
            _posX.Clear();
            _posZ.Clear();
            _bwdPosX.Clear();
            _bwdPosZ.Clear();
        }
        /// <summary>
        /// Traces the reach boundary in the arm's vertical plane, with x the distance from the base
        /// axis and z the height. Each point comes from planar kinematics of joints two (q2) and
        /// three (q3) taken along the edges of their limit box. One RangeInfo is returned per point
        /// in _posX/_posZ. For any other robot type no points are added and the collection is
        /// empty.
        /// </summary>
        private RangeInfoCollection GetRobotWorkspaceContour(bool forward)
        {
            double[] range;
            double[] ranges;
            double offsetRad = 0;
            double R = 0;
            double offsetarm = 0;
            double offsetz = 0;
            Vector3 wristPos = new Vector3(0, 0, 0);
            if (_wsTool != null)
                wristPos = _wsTool.RsToolData.Frame.Translation;
            RangeInfoCollection workspace = new RangeInfoCollection();
            workspace.Name = _wsRobot.Name;
            range = new double[6];
            ranges = new double[6];

            if (_wsRobot == null)
                return workspace;

            // For eHLW_paint, R, offsetRad and offsetarm all stay zero, so only the Arms[1] link
            // and its offsets shape the profile.
            if (_robotType == eRobotType.eArtic || _robotType == eRobotType.eHLW_paint)
            {
                if (_robotType == eRobotType.eArtic)
                {
                    // R is Arms[2]'s length plus the wrist-to-tool distance when the wrist is
                    // horizontal, and Arms[2]'s length alone when it points down. If both flags
                    // are set, WristDown wins because it is tested last.
                    wristPos.z += _wsRobot.Arms[5].Length;
                    offsetz = wristPos.Length();
                    if (_wsLimit.WristHorizontal)
                        R = (_wsRobot.Arms[2].Length + offsetz);
                    if (_wsLimit.WristDown)
                        R = (_wsRobot.Arms[2].Length);
                    // offsetRad shifts joint three's start angle by the angle that the Arms[2]
                    // z-offset makes against R. offsetarm raises every point by the height of
                    // Arms[0].
                    offsetRad = System.Math.Atan(_wsRobot.Arms[2].Offset_z / R);
                    offsetarm = _wsRobot.Arms[0].Length + _wsRobot.Arms[0].Offset_z;
                }
                // Each point is x = L1 sin q2 + R cos(q2+q3) + Oz sin(q2+q3) + Ox and z = L1 cos
                // q2 - R sin(q2+q3) + Oz cos(q2+q3) + offsetarm, written here via sin(pi/2-a) =
                // cos a. The edges run in turn: q2 from 0 to its upper limit, then q3 up to its
                // upper limit, q2 down to its lower limit, q3 back to its start, and q2 back to 0.
                range[1] = 0;
                range[2] = -System.Math.PI / 2 + offsetRad;
                // Each edge is split into 100 steps of one hundredth of its span. A loop samples
                // its start point and stops one step short of its end, which the next edge
                // supplies; with an upper limit of 1.0, q2 takes 0, 0.01, ... 0.99.
                ranges[1] = (_wsRobot.Joints[1].Upper - range[1]) / 100;
                for (int i = 0; i < 100; i++)
                {
                    _posX.Add(_wsRobot.Arms[1].Length * System.Math.Sin(range[1]) + R * System.Math.Sin(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Sin(range[1] + range[2]) + _wsRobot.Arms[1].Offset_x);
                    _posZ.Add(_wsRobot.Arms[1].Length * System.Math.Cos(range[1]) - R * System.Math.Cos(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Cos(range[1] + range[2]) + offsetarm);
                    range[1] = range[1] + ranges[1];
                }
                range[1] = _wsRobot.Joints[1].Upper;
                range[2] = -System.Math.PI / 2 + offsetRad;
                ranges[2] = (_wsRobot.Joints[2].Upper - range[2]) / 100;

                for (int i = 100; i < 200; i++)
                {
                    _posX.Add(_wsRobot.Arms[1].Length * System.Math.Sin(range[1]) + R * System.Math.Sin(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Sin(range[1] + range[2]) + _wsRobot.Arms[1].Offset_x);
                    _posZ.Add(_wsRobot.Arms[1].Length * System.Math.Cos(range[1]) - R * System.Math.Cos(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Cos(range[1] + range[2]) + offsetarm);
                    range[2] = range[2] + ranges[2];
                }

                range[1] = _wsRobot.Joints[1].Upper;
                range[2] = _wsRobot.Joints[2].Upper;
                ranges[1] = (_wsRobot.Joints[1].Lower - range[1]) / 100;

                for (int i = 200; i < 300; i++)
                {
                    _posX.Add(_wsRobot.Arms[1].Length * System.Math.Sin(range[1]) + R * System.Math.Sin(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Sin(range[1] + range[2]) + _wsRobot.Arms[1].Offset_x);
                    _posZ.Add(_wsRobot.Arms[1].Length * System.Math.Cos(range[1]) - R * System.Math.Cos(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Cos(range[1] + range[2]) + offsetarm);
                    range[1] = range[1] + ranges[1];
                }
                range[1] = _wsRobot.Joints[1].Lower;
                range[2] = _wsRobot.Joints[2].Upper;
                ranges[2] = (-System.Math.PI / 2 + offsetRad - range[2]) / 100;

                for (int i = 300; i < 400; i++)
                {
                    _posX.Add(_wsRobot.Arms[1].Length * System.Math.Sin(range[1]) + R * System.Math.Sin(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Sin(range[1] + range[2]) + _wsRobot.Arms[1].Offset_x);
                    _posZ.Add(_wsRobot.Arms[1].Length * System.Math.Cos(range[1]) - R * System.Math.Cos(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Cos(range[1] + range[2]) + offsetarm);
                    range[2] = range[2] + ranges[2];
                }
                range[1] = _wsRobot.Joints[1].Lower;
                range[2] = -System.Math.PI / 2 + offsetRad;
                ranges[1] = (0 - range[1]) / 100;
                // This edge runs 101 times, so its last sample lands on q2 = 0 (up to rounding).
                // That repeats the first point and closes the profile at 501 points.
                for (int i = 400; i < 501; i++)
                {
                    _posX.Add(_wsRobot.Arms[1].Length * System.Math.Sin(range[1]) + R * System.Math.Sin(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Sin(range[1] + range[2]) + _wsRobot.Arms[1].Offset_x);
                    _posZ.Add(_wsRobot.Arms[1].Length * System.Math.Cos(range[1]) - R * System.Math.Cos(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Cos(range[1] + range[2]) + offsetarm);
                    range[1] = range[1] + ranges[1];
                }

                //默认反方向区域的工作空间绘制

                range[1] = _wsRobot.Joints[1].Lower;
                range[2] = -System.Math.PI / 2 + offsetRad;
                ranges[2] = (_wsRobot.Joints[2].Lower - range[2]) / 100;
                for (int i = 0; i < 100; i++)
                {
                    _bwdPosX.Add(_wsRobot.Arms[1].Length * System.Math.Sin(range[1]) + R * System.Math.Sin(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Sin(range[1] + range[2]) + _wsRobot.Arms[1].Offset_x);
                    _bwdPosZ.Add(_wsRobot.Arms[1].Length * System.Math.Cos(range[1]) - R * System.Math.Cos(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Cos(range[1] + range[2]) + offsetarm);
                    range[2] = range[2] + ranges[2];
                }
                range[1] = _wsRobot.Joints[1].Lower;
                range[2] = _wsRobot.Joints[2].Lower;
                ranges[1] = (_wsRobot.Joints[1].Upper - range[1]) / 100;
                for (int i = 100; i < 200; i++)
                {
                    _bwdPosX.Add(_wsRobot.Arms[1].Length * System.Math.Sin(range[1]) + R * System.Math.Sin(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Sin(range[1] + range[2]) + _wsRobot.Arms[1].Offset_x);
                    _bwdPosZ.Add(_wsRobot.Arms[1].Length * System.Math.Cos(range[1]) - R * System.Math.Cos(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Cos(range[1] + range[2]) + offsetarm);
                    range[1] = range[1] + ranges[1];
                }

                range[1] = _wsRobot.Joints[1].Upper;
                range[2] = _wsRobot.Joints[2].Lower;
                ranges[2] = (-System.Math.PI / 2 + offsetRad - range[2]) / 100;
                for (int i = 200; i < 301; i++)
                {
                    _bwdPosX.Add(_wsRobot.Arms[1].Length * System.Math.Sin(range[1]) + R * System.Math.Sin(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Sin(range[1] + range[2]) + _wsRobot.Arms[1].Offset_x);
                    _bwdPosZ.Add(_wsRobot.Arms[1].Length * System.Math.Cos(range[1]) - R * System.Math.Cos(System.Math.PI / 2 - range[1] - range[2]) + _wsRobot.Arms[2].Offset_z * System.Math.Cos(range[1] + range[2]) + offsetarm);
                    range[2] = range[2] + ranges[2];
                }
            }
            // ParaValues[0] becomes the radial distance and ParaValues[1] the height, as
            // createpart reads them.
            for (int k = 0; k < _posX.Count; k++)
            {
                workspace.Add(new RangeInfo(_posX[k], _posZ[k]));
            }
            return workspace;

        }

        /// <summary>
        /// Places the contour in the vertical plane at axis one's start angle and cuts it along the
        /// base axis. Each piece is swept about the base along an arc or full circle of the given
        /// radius, and the swept solids are joined. The resulting part is then positioned at the
        /// robot.
        /// </summary>
        private Part createpart(bool forward, double radius)
        {
            RangeInfoCollection rangeInfos = this.GetRobotWorkspaceContour(forward);
            if (rangeInfos == null)
                return null;
            // Axis one's range comes from joint zero's limits unless WS_Limit overrides it, and is
            // ordered so that startRad <= endRad. Limits of 3.14 and -3.14 become start -3.14 and
            // end 3.14.
            double startRad = _wsRobot.Joints[0].Upper;
            double endRad = _wsRobot.Joints[0].Lower;

            if (_wsLimit.Axis1Limited)
            {
                startRad = _wsLimit.Axis1Start;
                endRad = _wsLimit.Axis1End;
            }
            if (startRad > endRad)
            {
                double angle = startRad;
                startRad = endRad;
                endRad = angle;
            }
            List<Vector3> points = new List<Vector3>();
            for (int i = 0; i < rangeInfos.Count; i++)
            {
                double x = rangeInfos[i].ParaValues[0] * System.Math.Cos(startRad);
                double y = rangeInfos[i].ParaValues[0] * System.Math.Sin(startRad);
                // Points on the base axis (radial distance at or below 1e-5) are dropped so the
                // profile does not touch the rotation axis.
                if (System.Math.Abs(rangeInfos[i].ParaValues[0]) > 0.00001)
                    points.Add(new Vector3(x, y, rangeInfos[i].ParaValues[1]));
            }

            Body surfacebody = null;
            Vector3[] points2 = points.ToArray();
            // Without an axis 1-2 offset the points become a polygon surface directly; with one,
            // the surface is built from the polyline's wire.
            if (_wsRobot.Axis12_Exist_offset == false)
                surfacebody = Body.CreateSurfacePolygon(points2);
            else
                surfacebody = Body.CreateSurfaceFromCurve(Body.CreatePolyLine(points2).Wires[0]);
            // The cutter is a vertical strip in the profile's plane, 0.004 wide (plus or minus
            // 0.002 along the start direction), with z from -10 to 10. The cut may yield several
            // pieces, and each one is swept.
            const double deltaRad = 0.002;
            Body cutBody = Body.CreateSurfacePolygon(new List<Vector3>() { 
                new Vector3(deltaRad*System.Math.Cos(startRad),deltaRad*System.Math.Sin(startRad),-10),
                new Vector3(deltaRad*System.Math.Cos(startRad + System.Math.PI),deltaRad*System.Math.Sin(startRad + System.Math.PI),-10),
                new Vector3(deltaRad*System.Math.Cos(startRad + System.Math.PI),deltaRad*System.Math.Sin(startRad + System.Math.PI),10),
                new Vector3(deltaRad*System.Math.Cos(startRad),deltaRad*System.Math.Sin(startRad),10)
                }.ToArray());
            Body[] cuttedBody = surfacebody.Cut(cutBody);

            Body cylinder = null;
            // A span of 2 pi or more sweeps along a full circle. Anything less uses an arc through
            // the start, mid and end angles; from -pi/2 to pi/2 at radius 0.1, the arc passes
            // through (0.1, 0, 0).
            if (System.Math.Abs(startRad - endRad) >= 2 * System.Math.PI)
            {
                cylinder = Body.CreateCircle(Matrix4.Identity, radius);
                cylinder.Name = "Circle";
            }
            else
            {
                Vector3 p1 = new Vector3(System.Math.Cos(startRad) * radius, System.Math.Sin(startRad) * radius, 0);
                Vector3 p2 = new Vector3(System.Math.Cos(endRad) * radius, System.Math.Sin(endRad) * radius, 0);
                double centerRad = (startRad + endRad) / 2;
                Vector3 p3 = new Vector3(System.Math.Cos(centerRad) * radius, System.Math.Sin(centerRad) * radius, 0);
                cylinder = Body.CreateArc(p1, p2, p3);
                cylinder.Name = "Arc";
            }
            SweepOptions options = new SweepOptions();
            options.MakeSolid = true;

            List<Body> faceSwepts = new List<Body>();
            foreach (Body body in cuttedBody)
            {
                // Extrude gets the first face of each piece, the +z vector and the path's first
                // wire, with MakeSolid set.
                foreach (Body bd in Body.Extrude(body.Faces[0], new Vector3(0, 0, 1), cylinder.Wires[0], options))
                    faceSwepts.Add(bd);
            }

            List<Body> facebodies = new List<Body>();
            // The first swept solid seeds the list. Each remaining solid, last to first, is joined
            // with the head of the list, and that head is replaced by the join results appended at
            // the end. All bodies left in the list go into the part, and with no swept solids the
            // part is empty.
            if (faceSwepts.Count > 0)
            {
                facebodies.Add(faceSwepts[0]);
                faceSwepts.RemoveAt(0);
            }
            for (int i = faceSwepts.Count - 1; i >= 0; i--)
            {
                Body[] joinBodies = facebodies[0].Join(faceSwepts[i]);
                facebodies.RemoveAt(0);
                foreach (Body body in joinBodies)
                    facebodies.Add(body);
                faceSwepts.RemoveAt(i);
            }

            Part part = new Part();
            part.Name = "WorkSpace_" + _wsRobot.Name;
            foreach (Body b in facebodies)
                part.Bodies.Add(b);
            part.Transform.GlobalMatrix = _wsRobot.Location;

            // WristDown lowers the part by WristExtention through a translation composed with the
            // robot location. WristHorizontal resets it to the robot location and is checked last,
            // so it wins when both flags are set.
            Matrix4 robotlocation = _wsRobot.Location;
            //提取腕部坐标系的平移矩阵到世界基础坐标系下
            if (_wsLimit.WristDown == true)
            {
                Matrix4 wristLocation = Matrix4.Identity;
                wristLocation.Translation = new Vector3(0, 0, -WristExtention);
                part.Transform.GlobalMatrix = robotlocation.Multiply(wristLocation);
            }
            if (_wsLimit.WristHorizontal == true)
            {
                part.Transform.GlobalMatrix = robotlocation;
            }

            return part;
        }
    }
}
