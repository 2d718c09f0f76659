using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// The values of the preferences pages, saved with the station's machining model. A new
    /// instance holds the defaults.
    /// </summary>
    public class MachiningPreferences
    {
        /// <summary>The columns the navigation tree can show.</summary>
        public static readonly IEnumerable<string> kAvailableItems = new[] { "Object", "ID", "Reachability", "Target Number" };

        /// <summary>The speed data every controller has, v5 to v7000.</summary>
        private static readonly string[] kSystemSpeeds =
        {
            "v5", "v10", "v20", "v30", "v40", "v50", "v60", "v80", "v100", "v150", "v200", "v300", "v400", "v500",
            "v600", "v800", "v1000", "v1500", "v2000", "v2500", "v3000", "v4000", "v5000", "v6000", "v7000"
        };

        private string _motionSpeed = "v100";
        private string _nonProcessMotionSpeed = "v500";

        public MachiningPreferences()
        {
            AutoGenerateGeom = true;
            AutoZoomToPath = false;
            ConsiderLargeJointChangeAsUnreachability = false;
            CustomSpeedList = new List<Speedinfo>();
            InstructionNameComponents = new List<NameComponent>();
            NaviTreeSelectedColumns = new List<string>();
            PathPreviewShowFrame = false;
            PathPreviewShowPath = true;
            PathPreviewType = PathPreviewType.DrawContact;
            SafePathInterpolationDistance = 50;
            SafePlaneDefaultHeight = 100;
            SafePlaneDefaultLengthOfMoveL = 50;
            SimTolerance = 0.001;
            ZoomRadius = 0.25;
        }

        /// <summary>Geometry is generated again whenever its settings change in its window.</summary>
        public bool AutoGenerateGeom { get; set; }

        /// <summary>Selecting an operation zooms the view onto its path.</summary>
        public bool AutoZoomToPath { get; set; }

        public bool ConsiderLargeJointChangeAsUnreachability { get; set; }

        /// <summary>The user's own speed data.</summary>
        public List<Speedinfo> CustomSpeedList { get; set; }

        /// <summary>The system speed data followed by the user's own.</summary>
        [XmlIgnore]
        public List<Speedinfo> SpeedList
        {
            get
            {
                List<Speedinfo> list = kSystemSpeeds.Select(Speedinfo.CreateSystemSpeedInfo).ToList();
                list.AddRange(CustomSpeedList);
                return list;
            }
        }

        /// <summary>The speed of process moves.</summary>
        [XmlIgnore]
        public Speedinfo MotionSpeed
        {
            get { return FindSpeed(_motionSpeed); }
            set { _motionSpeed = value.Name; }
        }

        /// <summary>The speed of approach, depart and transfer moves.</summary>
        [XmlIgnore]
        public Speedinfo NonProcessMotionSpeed
        {
            get { return FindSpeed(_nonProcessMotionSpeed); }
            set { _nonProcessMotionSpeed = value.Name; }
        }

        public string MotionSpeedName
        {
            get { return _motionSpeed; }
            set { _motionSpeed = value; }
        }

        public string NonProcessMotionSpeedName
        {
            get { return _nonProcessMotionSpeed; }
            set { _nonProcessMotionSpeed = value; }
        }

        /// <summary>The speed of that name; a name no longer in the list falls back to the first system speed.</summary>
        private Speedinfo FindSpeed(string name)
        {
            List<Speedinfo> list = SpeedList;
            return list.Find(s => s.Name == name) ?? list[0];
        }

        /// <summary>How generated instruction names are made, part by part; empty until the add-in fills in its default.</summary>
        public List<NameComponent> InstructionNameComponents { get; set; }

        public List<string> NaviTreeSelectedColumns { get; set; }

        /// <summary>The tree's columns: the chosen ones, or all when none is chosen.</summary>
        public IEnumerable<string> GetSelectedColumns()
        {
            return NaviTreeSelectedColumns.Count > 0 ? NaviTreeSelectedColumns : kAvailableItems;
        }

        public string PathOptimizerDefaultAxisRange { get; set; }

        public string PathOptmizerDefaultPathOptimzer { get; set; }

        public bool PathPreviewShowFrame { get; set; }

        public bool PathPreviewShowPath { get; set; }

        public PathPreviewType PathPreviewType { get; set; }

        /// <summary>Step between the targets of a safe path, mm.</summary>
        public double SafePathInterpolationDistance { get; set; }

        /// <summary>Height of a new work object's safe plane, mm.</summary>
        public double SafePlaneDefaultHeight { get; set; }

        /// <summary>Length of the MoveL off a new work object's safe plane, mm.</summary>
        public double SafePlaneDefaultLengthOfMoveL { get; set; }

        /// <summary>Simulation tolerance, mm (005's TargetConfiguration divides it by 1000).</summary>
        public double SimTolerance { get; set; }

        /// <summary>Half the smallest view the zoom onto a path gives, m.</summary>
        public double ZoomRadius { get; set; }
    }
}
