using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// A work object of a task in the geometry view: its geometry groups are given in its object
    /// frame, and its safe planes are where the tool goes before and after the paths.
    /// </summary>
    public class CAMWorkobject : CAMGroup
    {
        private RsTask _task;
        private RsWorkObject _workObj;
        private string _taskName;
        private string _workObjName;
        private TemporaryGraphic _frame;

        public CAMWorkobject()
        {
            SafePlaneList = new List<SafePlane>();
            TargetConfig = new TargetConfigSetting();
        }

        /// <summary>A work object under parent, for the active task and its active work object, under a unique name.</summary>
        public CAMWorkobject(CAMGroup parent) : this()
        {
            Name = SyntaxChecker.GetUniqueCAMName("CAMWorkobject");
            Task = Station.ActiveStation.ActiveTask;
            WorkObj = Task.ActiveWorkObject ?? StationEntity.GetWorkObject(Task, "wobj0");
            Parent = parent;
        }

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
        public RsWorkObject WorkObj
        {
            get
            {
                if (_workObj == null && _workObjName != null && Task != null)
                {
                    _workObj = StationEntity.GetWorkObject(Task, _workObjName);
                }
                return _workObj;
            }
            set
            {
                _workObj = value;
                _workObjName = value == null ? null : value.Name;
            }
        }

        public string TaskName
        {
            get { return _taskName; }
            set { _taskName = value; _task = null; }
        }

        public string WorkObjName
        {
            get { return _workObjName; }
            set { _workObjName = value; _workObj = null; }
        }

        /// <summary>Height of the safe plane above the object frame, mm (older stations; now SafePlaneList).</summary>
        public double SafePlaneHeight { get; set; }

        /// <summary>Length of the MoveL off the safe plane, mm.</summary>
        public double SafePlaneWithdrawDistance { get; set; }

        public List<SafePlane> SafePlaneList { get; set; }

        /// <summary>The target configuration the geometry groups and operations below inherit.</summary>
        [XmlIgnore]
        public TargetConfigSetting TargetConfig { get; set; }

        /// <summary>The target configuration, as saved with the station.</summary>
        public byte[] TargetConfigData
        {
            get { return Persistence.ToBytes(TargetConfig); }
            set { TargetConfig = Persistence.FromBytes<TargetConfigSetting>(value) ?? new TargetConfigSetting(); }
        }

        /// <summary>Shows or hides the work object's frame and the geometry of the groups below.</summary>
        [XmlIgnore]
        public bool Visible
        {
            set
            {
                if (_frame != null)
                {
                    _frame.Delete();
                    _frame = null;
                }
                if (value && WorkObj != null && Station.ActiveStation != null)
                {
                    _frame = Station.ActiveStation.TemporaryGraphics.DrawFrame(WorkObj.ObjectFrame.GlobalMatrix, 0.1, 2);
                }
                foreach (GeometryGroup geom in Children.OfType<GeometryGroup>())
                {
                    Part container = geom.GetGeomContainer();
                    if (container != null)
                    {
                        container.Visible = value;
                    }
                }
            }
        }

        public override bool CanAccept(CAMObject obj)
        {
            return obj is GeometryGroup;
        }

        /// <summary>
        /// Deletes the operations and curves of the geometry groups below and takes the work object
        /// out of the model; the groups stay under it, as the tree's undo puts the work object back
        /// with them.
        /// </summary>
        public override void Delete()
        {
            foreach (GeometryGroup geom in Children.OfType<GeometryGroup>().ToArray())
            {
                geom.Delete();
                geom.Parent = this;
            }
            Parent = null;
        }

        public override CAMObject Clone()
        {
            CAMWorkobject copy = new CAMWorkobject();
            copy.CopyParam(this);
            copy.Name = Name;
            copy.Parent = Parent;
            return copy;
        }

        public void CopyParam(CAMWorkobject wobj)
        {
            Name = wobj.Name;
            Status = wobj.Status;
            Task = wobj.Task;
            WorkObj = wobj.WorkObj;
            SafePlaneHeight = wobj.SafePlaneHeight;
            SafePlaneWithdrawDistance = wobj.SafePlaneWithdrawDistance;
            SafePlaneList = wobj.SafePlaneList.Select(p => p.Clone()).ToList();
            TargetConfig = wobj.TargetConfig.Clone();
        }

        /// <summary>Generates every geometry group below; the first error code, or 0.</summary>
        public int GenerateGeometries()
        {
            int result = (int)CAMError.NoError;
            foreach (GeometryGroup geom in Children.OfType<GeometryGroup>())
            {
                int ret = geom.GenerateGeometry();
                if (result == (int)CAMError.NoError)
                {
                    result = ret;
                }
            }
            Status = result == (int)CAMError.NoError ? CAMStatus.Right : CAMStatus.Wrong;
            return result;
        }

        /// <summary>Generates every operation below; the first error code, or 0.</summary>
        public int RegeneratePath()
        {
            int result = (int)CAMError.NoError;
            foreach (GeometryGroup geom in Children.OfType<GeometryGroup>())
            {
                int ret = geom.RegeneratePath();
                if (result == (int)CAMError.NoError)
                {
                    result = ret;
                }
            }
            return result;
        }
    }

    /// <summary>A plane the tool withdraws to, Height (mm) along Direction from the work object's or the world's origin.</summary>
    public class SafePlane
    {
        public enum SafePlaneMountEnum
        {
            WO,
            Global
        }

        public SafePlane()
        {
            Direction = Vector3.ZVector;
        }

        public SafePlane(string name, Vector3 direction, double height, double moveLDistance)
        {
            Name = name;
            Direction = direction;
            Height = height;
            MoveLDistance = moveLDistance;
        }

        public string Name { get; set; }

        public Vector3 Direction { get; set; }

        public double Height { get; set; }

        /// <summary>Length of the MoveL between the plane and the path, mm.</summary>
        public double MoveLDistance { get; set; }

        public SafePlaneMountEnum SafePlaneAlignTo { get; set; }

        public SafePlane Clone()
        {
            return (SafePlane)MemberwiseClone();
        }

        /// <summary>A point (mm, in the work object) moved along the plane's direction onto the plane.</summary>
        internal Vector3 Lift(Vector3 point, Matrix4 workObject)
        {
            Vector3 n = Direction;
            if (SafePlaneAlignTo == SafePlaneMountEnum.Global)
            {
                n = n.TransformVector(Matrix4.Identity, workObject);
            }
            n.Normalize();
            Vector3 origin = Vector3.ZeroVector;
            if (SafePlaneAlignTo == SafePlaneMountEnum.Global)
            {
                Matrix4 inverse = workObject.Inverse();
                origin = inverse.MultiplyPoint(new Vector3()) * 1000;
            }
            return point + n * (Height - (point - origin).Dot(n));
        }
    }
}
