using System;
using System.Globalization;

namespace DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface
{
    /// <summary>
    /// Force-control settings of a grinding (pressure process) path: the approach force by its
    /// components in the reference frame, and how contact is made, held and left.
    /// </summary>
    public class GrindingParameter
    {
        public double ForceX { get; set; }
        public double ForceY { get; set; }
        public double ForceZ { get; set; } = -20;
        /// <summary>
        /// A ReferenceForceFrame stored as its integer: 0 Tool, 1 Wobj, 2 Path.
        /// </summary>
        public int ForceFrame { get; set; }
        /// <summary>
        /// Force (N) at which contact counts as made.
        /// </summary>
        public double Threshold { get; set; } = 5;
        /// <summary>
        /// Force change rates, percent.
        /// </summary>
        public double ApproachChangeRate { get; set; } = 100;
        public double RetreatChangeRate { get; set; } = 100;
        public double DampingPara { get; set; } = 100;
        /// <summary>
        /// Seconds the approach may take before it stops.
        /// </summary>
        public double TimeoutValue { get; set; } = 10;
        /// <summary>
        /// Percent of the approach force at which the tool counts as lifted off.
        /// </summary>
        public double ZeroContactForce { get; set; } = 10;
        public bool UseFFW { get; set; }
        public bool Supervise { get; set; }
        /// <summary>
        /// Position supervision distance (mm), used when Supervise is set.
        /// </summary>
        public double SupervisionDistance { get; set; } = 10;

        public GrindingParameter()
        {
        }

        public GrindingParameter(GrindingParameter para)
        {
            ForceX = para.ForceX;
            ForceY = para.ForceY;
            ForceZ = para.ForceZ;
            ForceFrame = para.ForceFrame;
            Threshold = para.Threshold;
            ApproachChangeRate = para.ApproachChangeRate;
            RetreatChangeRate = para.RetreatChangeRate;
            DampingPara = para.DampingPara;
            TimeoutValue = para.TimeoutValue;
            ZeroContactForce = para.ZeroContactForce;
            UseFFW = para.UseFFW;
            Supervise = para.Supervise;
            SupervisionDistance = para.SupervisionDistance;
        }

        /// <summary>
        /// The ForceDirection name of the largest force component (X before Y before Z when equal),
        /// e.g. Z_Negative.
        /// </summary>
        public string GetForceDirection()
        {
            int axis = DominantAxis();
            double f = axis == 0 ? ForceX : axis == 1 ? ForceY : ForceZ;
            return ((ForceDirection)(axis * 2 + (f < 0 ? 1 : 0))).ToString();
        }

        /// <summary>
        /// The magnitude of the approach force, with the sign of its largest component.
        /// </summary>
        public double GetCompoundApproachForce()
        {
            int axis = DominantAxis();
            double f = axis == 0 ? ForceX : axis == 1 ? ForceY : ForceZ;
            double magn = System.Math.Sqrt(ForceX * ForceX + ForceY * ForceY + ForceZ * ForceZ);
            return f < 0 ? -magn : magn;
        }

        private int DominantAxis()
        {
            if (System.Math.Abs(ForceX) >= System.Math.Abs(ForceY) && System.Math.Abs(ForceX) >= System.Math.Abs(ForceZ))
                return 0;
            return System.Math.Abs(ForceY) >= System.Math.Abs(ForceZ) ? 1 : 2;
        }
    }

    /// <summary>
    /// Force-control settings of a deburring (speed change process) path.
    /// </summary>
    public class DeburringParameter
    {
        /// <summary>
        /// Reference force (N) above which the speed is lowered.
        /// </summary>
        public double RefForce { get; set; } = 50;
        /// <summary>
        /// Routine that runs when the process stops; empty for none.
        /// </summary>
        public string RecoveryName { get; set; } = "";
        public bool MultiRecover { get; set; }
        public bool NonStop { get; set; }
        /// <summary>
        /// Lowest speed, percent of the programmed one.
        /// </summary>
        public double SpeedRatioMin { get; set; } = 50;
        public int SpeedLevels { get; set; } = 5;
        /// <summary>
        /// Cut-off frequency (Hz) of the force filter.
        /// </summary>
        public double CutOffFreq { get; set; } = 10;

        /// <summary>
        /// All values, separated by ';', in the order FillFromString reads them.
        /// </summary>
        public override string ToString()
        {
            return string.Join(";", RefForce.ToString(CultureInfo.InvariantCulture), RecoveryName, MultiRecover, NonStop,
                SpeedRatioMin.ToString(CultureInfo.InvariantCulture), SpeedLevels, CutOffFreq.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads the values written by ToString.
        /// </summary>
        public void FillFromString(string text)
        {
            string[] v = text.Split(';');
            RefForce = double.Parse(v[0], CultureInfo.InvariantCulture);
            RecoveryName = v[1];
            MultiRecover = bool.Parse(v[2]);
            NonStop = bool.Parse(v[3]);
            SpeedRatioMin = double.Parse(v[4], CultureInfo.InvariantCulture);
            SpeedLevels = int.Parse(v[5]);
            CutOffFreq = double.Parse(v[6], CultureInfo.InvariantCulture);
        }
    }
}
