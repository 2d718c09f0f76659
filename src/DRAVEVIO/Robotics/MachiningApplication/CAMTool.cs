using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// A cutter in the tool view, mounted as a tool data of a task. Its shape is a holder
    /// (HolderDiameter, HolderLength) above a tip (TipDiameter, Tiplength), in mm, with the TCP at
    /// the centre of the tip and the tool axis Z pointing out of the tool. The cutter touches the
    /// part at ContactHValue: with side machining the height of the contact above the tip, with
    /// face machining the diameter of the contact circle on the tip's face. Each kind of cutter
    /// gives the radius of its profile at a height.
    /// </summary>
    public abstract class CAMTool : CAMGroup
    {
        private RsTask _task;
        private RsToolData _toolData;
        private string _taskName;
        private string _toolDataName;

        protected CAMTool()
        {
            HolderDiameter = 20;
            HolderLength = 50;
            TipDiameter = 10;
            Tiplength = 20;
            SideMachining = true;
            CCWDirection = true;
        }

        /// <summary>A cutter under parent, on the active tool of the active task, under a unique name.</summary>
        protected CAMTool(CAMGroup parent) : this()
        {
            Name = SyntaxChecker.GetUniqueCAMName("Tool");
            Task = Station.ActiveStation.ActiveTask;
            ToolData = Task.ActiveTool ?? StationEntity.GetToolData(Task, "tool0");
            Parent = parent;
        }

        public double HolderDiameter { get; set; }

        public double HolderLength { get; set; }

        public double TipDiameter { get; set; }

        public virtual double Tiplength { get; set; }

        public double ContactHValue { get; set; }

        public bool SideMachining { get; set; }

        /// <summary>The spindle turns counterclockwise; the cutter then touches the part on its left.</summary>
        public bool CCWDirection { get; set; }

        [XmlIgnore]
        public RsTask Task
        {
            get { return _task ?? (_task = _taskName == null ? null : StationEntity.GetTask(_taskName)); }
            set
            {
                _task = value;
                _taskName = value == null ? null : value.Name;
            }
        }

        [XmlIgnore]
        public RsToolData ToolData
        {
            get
            {
                if (_toolData == null && _toolDataName != null && Task != null)
                {
                    _toolData = StationEntity.GetToolData(Task, _toolDataName);
                }
                return _toolData;
            }
            set
            {
                _toolData = value;
                _toolDataName = value == null ? null : value.Name;
            }
        }

        public string TaskName
        {
            get { return _taskName; }
            set { _taskName = value; _task = null; }
        }

        public string ToolDataName
        {
            get { return _toolDataName; }
            set { _toolDataName = value; _toolData = null; }
        }

        /// <summary>The tool's model in the station, while shown.</summary>
        [XmlIgnore]
        public Part PartModel { get; set; }

        /// <summary>Radius of the cutter's profile at height h (mm) above the tip, mm.</summary>
        protected abstract double ProfileRadius(double h);

        /// <summary>Radius (m) of the circle where the cutter touches at contact height h (m).</summary>
        public double GetContactCircleRadius(double h)
        {
            return ProfileRadius(h * 1000) / 1000;
        }

        /// <summary>The angle (degrees) between the cutter's profile at contact height h (mm) and its axis.</summary>
        public double GetIncludeAngle(double h)
        {
            const double dh = 0.01;
            double low = System.Math.Max(0, h - dh), high = System.Math.Min(System.Math.Max(Tiplength, dh), h + dh);
            if (high <= low)
            {
                return 0;
            }
            return Globals.RadToDeg(System.Math.Atan((ProfileRadius(high) - ProfileRadius(low)) / (high - low)));
        }

        /// <summary>The heights (mm) the cutter can touch at: up to its tip length.</summary>
        public double GetToolContactHeightRange()
        {
            return Tiplength;
        }

        /// <summary>
        /// The frame of the tool (its TCP) relative to the contact frame, translation in mm, for a
        /// contact at height h (m): side machining tilts the tool by the include angle and puts its
        /// axis the contact radius aside and the contact height above the tip; face machining puts
        /// the contact on the tip's face, half the contact diameter aside. The side is the left of
        /// the travel for a counterclockwise cutter, the right otherwise; inverse gives the
        /// contact frame relative to the tool.
        /// </summary>
        public static Matrix4 GetContactConvertMarix(CAMTool tool, double h, bool ccw, bool inverse)
        {
            double side = ccw ? 1 : -1;
            Matrix4 m = Matrix4.Identity;
            if (tool.SideMachining)
            {
                m.Rotate(Vector3.XVector, side * Globals.DegToRad(tool.GetIncludeAngle(h * 1000)));
                m = m * new Matrix4(new Vector3(0, side * tool.ProfileRadius(h * 1000), h * 1000));
            }
            else
            {
                m = new Matrix4(new Vector3(0, side * tool.ContactHValue / 2, 0));
            }
            return inverse ? m.Inverse() : m;
        }

        /// <summary>0 when the shape is valid, else the error code of the first fault.</summary>
        public virtual int Check()
        {
            if (HolderLength < 0) return 1301;
            if (HolderDiameter < 0) return 1302;
            if (Tiplength < 0) return 1303;
            if (TipDiameter < 0) return 1304;
            if (ContactHValue < 0) return 1305;
            if (SideMachining && ContactHValue > Tiplength) return 1307;
            if (!SideMachining && ContactHValue > TipDiameter) return 1308;
            return 0;
        }

        public override bool CanAccept(CAMObject obj)
        {
            return obj is CAMOperation;
        }

        public void CopyParam(CAMTool tool)
        {
            Name = tool.Name;
            Status = tool.Status;
            Task = tool.Task;
            ToolData = tool.ToolData;
            HolderDiameter = tool.HolderDiameter;
            HolderLength = tool.HolderLength;
            TipDiameter = tool.TipDiameter;
            Tiplength = tool.Tiplength;
            ContactHValue = tool.ContactHValue;
            SideMachining = tool.SideMachining;
            CCWDirection = tool.CCWDirection;
        }

        public override CAMObject Clone()
        {
            CAMTool copy = (CAMTool)System.Activator.CreateInstance(GetType());
            copy.CopyParam(this);
            copy.PartModel = PartModel;
            copy.Parent = Parent;
            return copy;
        }

        /// <summary>Deletes the tool, its model and its operations.</summary>
        public override void Delete()
        {
            CleanPart();
            foreach (CAMOperation op in Children.OfType<CAMOperation>().ToArray())
            {
                op.Delete();
            }
            base.Delete();
        }

        /// <summary>Takes the tool's model out of the station.</summary>
        public void CleanPart()
        {
            if (PartModel != null)
            {
                PartModel.Delete();
                PartModel = null;
            }
        }

        /// <summary>The tool's model shown at its TCP in the station; made again unless useCache and one is shown.</summary>
        public Part GetPartModel(bool useCache)
        {
            if (!useCache || PartModel == null)
            {
                CleanPart();
                PartModel = CreatePart();
                RSHelper.AttachGraphicComponent(PartModel);
            }
            return PartModel;
        }

        /// <summary>
        /// A model of the cutter, not in the station, placed at the TCP: the holder and the tip as
        /// 16-sided prisms following the profile, from the tip (Z = 0) back along -Z.
        /// </summary>
        public Part CreatePart()
        {
            Part part = new Part(Name);
            List<double> heights = new List<double>();
            const int steps = 8;
            for (int i = 0; i <= steps; i++)
            {
                heights.Add(Tiplength * i / steps);
            }
            List<double> radii = heights.Select(ProfileRadius).ToList();
            heights.Add(Tiplength);
            radii.Add(HolderDiameter / 2);
            heights.Add(Tiplength + HolderLength);
            radii.Add(HolderDiameter / 2);
            const int sides = 16;
            for (int k = 0; k + 1 < heights.Count; k++)
            {
                for (int s = 0; s < sides; s++)
                {
                    double a0 = 2 * System.Math.PI * s / sides, a1 = 2 * System.Math.PI * (s + 1) / sides;
                    Vector3[] quad =
                    {
                        Ring(radii[k], a0, heights[k]), Ring(radii[k], a1, heights[k]),
                        Ring(radii[k + 1], a1, heights[k + 1]), Ring(radii[k + 1], a0, heights[k + 1])
                    };
                    if (quad[0].Distance(quad[1]) > 1e-9 || quad[2].Distance(quad[3]) > 1e-9)
                    {
                        part.Bodies.Add(Body.CreateSurfacePolygon(quad.Where((p, i) => i == 0 || !p.AlmostEquals(quad[i - 1])).Distinct()));
                    }
                }
            }
            part.Transform.Matrix = TcpInWorld();
            return part;
        }

        /// <summary>A point of the profile ring at height h (mm), in metres in the tool frame.</summary>
        private static Vector3 Ring(double radius, double angle, double h)
        {
            return new Vector3(radius * System.Math.Cos(angle), radius * System.Math.Sin(angle), -h) / 1000;
        }

        /// <summary>Where the TCP is in the world: on the robot's flange when the robot holds the tool.</summary>
        internal Matrix4 TcpInWorld()
        {
            if (ToolData == null)
            {
                return Matrix4.Identity;
            }
            if (ToolData.RobotHold && Task != null && Task.Mechanism != null)
            {
                return Task.Mechanism.GetFlanges()[0].GlobalMatrix * ToolData.Frame.Matrix;
            }
            return ToolData.Frame.GlobalMatrix;
        }
    }

    /// <summary>A disc: the tip keeps its diameter over its length.</summary>
    public class TCutter : CAMTool
    {
        public TCutter() { }

        public TCutter(CAMGroup parent) : base(parent) { }

        protected override double ProfileRadius(double h)
        {
            return h <= Tiplength ? TipDiameter / 2 : HolderDiameter / 2;
        }

        public override int Check()
        {
            int ret = base.Check();
            return ret == 0 && TipDiameter < HolderDiameter ? 1318 : ret;
        }
    }

    /// <summary>A cone from the tip's diameter to the holder's over the tip length.</summary>
    public class ChamferCutter : CAMTool
    {
        public ChamferCutter() { }

        public ChamferCutter(CAMGroup parent) : base(parent) { }

        protected override double ProfileRadius(double h)
        {
            if (Tiplength <= 0 || h >= Tiplength)
            {
                return HolderDiameter / 2;
            }
            return (TipDiameter + (HolderDiameter - TipDiameter) * System.Math.Max(0, h) / Tiplength) / 2;
        }

        public override int Check()
        {
            int ret = base.Check();
            return ret == 0 && TipDiameter > HolderDiameter ? 1306 : ret;
        }
    }

    /// <summary>A flame: the tip widens from its diameter to the holder's along a quarter sine.</summary>
    public class FlameCutter : CAMTool
    {
        public FlameCutter() { }

        public FlameCutter(CAMGroup parent) : base(parent) { }

        protected override double ProfileRadius(double h)
        {
            if (Tiplength <= 0 || h >= Tiplength)
            {
                return HolderDiameter / 2;
            }
            return (TipDiameter + (HolderDiameter - TipDiameter) * System.Math.Sin(System.Math.Max(0, h) / Tiplength * System.Math.PI / 2)) / 2;
        }

        public override int Check()
        {
            int ret = base.Check();
            return ret == 0 && TipDiameter > HolderDiameter ? 1306 : ret;
        }
    }

    /// <summary>An end mill: a cylinder of the tip's diameter.</summary>
    public class SwallowCutter : CAMTool
    {
        public SwallowCutter() { }

        public SwallowCutter(CAMGroup parent) : base(parent) { }

        protected override double ProfileRadius(double h)
        {
            return h <= Tiplength ? TipDiameter / 2 : HolderDiameter / 2;
        }

        public override int Check()
        {
            int ret = base.Check();
            return ret == 0 && TipDiameter > HolderDiameter ? 1306 : ret;
        }
    }

    /// <summary>
    /// A spherical tip of diameter TipDiameter whose cap spans the holder's width: its length is
    /// the height of that cap, the radius for a holder as wide as the sphere.
    /// </summary>
    public class BallCutter : CAMTool
    {
        public BallCutter() { }

        public BallCutter(CAMGroup parent) : base(parent)
        {
            SideMachining = true;
        }

        [XmlIgnore]
        public override double Tiplength
        {
            get
            {
                double d = TipDiameter, w = System.Math.Min(HolderDiameter, TipDiameter);
                return (d - System.Math.Sqrt(d * d - w * w)) / 2;
            }
            set { }
        }

        protected override double ProfileRadius(double h)
        {
            double r = TipDiameter / 2;
            if (h >= Tiplength)
            {
                return HolderDiameter / 2;
            }
            double below = r - System.Math.Max(0, h);
            return System.Math.Sqrt(System.Math.Max(0, r * r - below * below));
        }

        public override int Check()
        {
            int ret = base.Check();
            return ret == 0 && ContactHValue > TipDiameter / 2 ? 1319 : ret;
        }
    }

    /// <summary>A tool without a cutter shape: the TCP alone touches the part.</summary>
    public class None : CAMTool
    {
        public None() { }

        public None(CAMGroup parent) : base(parent)
        {
            SideMachining = false;
        }

        protected override double ProfileRadius(double h)
        {
            return 0;
        }
    }
}
