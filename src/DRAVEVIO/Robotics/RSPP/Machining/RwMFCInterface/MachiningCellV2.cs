using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface
{
    /// <summary>
    /// Speed, zone and force given to a newly taught target.
    /// </summary>
    public class DefaultTargetParameter
    {
        public string SpeedName { get; set; } = "v100";
        public string ZoneName { get; set; } = "z1";
        public double ForceMagn { get; set; } = 20;
    }

    /// <summary>
    /// How the controller learns a taught path: speed, the pressing force and its direction,
    /// and the accuracy and distance limits between learned points.
    /// </summary>
    public class LearningParameter
    {
        public double Speed { get; set; } = 10;
        public double LearningForceMagn { get; set; } = 20;
        /// <summary>
        /// A ForceDirection stored as its integer.
        /// </summary>
        public int LearningForceDirection { get; set; } = (int)ForceDirection.Z_Negative;
        public double PathAccuracy { get; set; } = 0.5;
        public double MinDistance { get; set; } = 1;
        public double MaxDistance { get; set; } = 10;
    }

    /// <summary>
    /// An MFC project: the file names and settings written to MFCProjectFile.xml and the paths in
    /// export order.
    /// </summary>
    public class MachiningCellV2
    {
        private List<MachiningPath> _list = new List<MachiningPath>();

        public string ProjectFileName { get; set; } = "";
        public string RapidProgramFileName { get; set; } = "";
        public string PictureName { get; set; } = "";
        public string Description { get; set; } = "";
        public MachiningProcessType ProcessType { get; set; } = MachiningProcessType.PressureProcess;
        public DefaultTargetParameter DefaultTargetPara { get; set; } = new DefaultTargetParameter();
        public LearningParameter LearningPara { get; set; } = new LearningParameter();

        public MachiningPath this[int i]
        {
            get { return _list[i]; }
        }

        public int Count { get { return _list.Count; } }

        public void Add(MachiningPath path)
        {
            _list.Add(path);
        }
    }
}
