/*
 * Keeps the current belt sander angles for a sequence of points, one CCS triple and one TCS value
 * per point, and a snapshot of them. ChangeValue overwrites one angle component across the points
 * from degree input, and GetDelta reports current minus snapshot per point. ConfirmChange makes
 * the current values the new snapshot, so later deltas start from zero again.
 */
using DRAVEVIO.Robotics.Math;
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    /// <summary>
    /// Store the frame of belt sander in the sequential period
    /// </summary>
    public class BeltSanderChange
    {
        public double[] Limits;

        /// <summary>
        /// ChangeValue writes and GetDelta reads indexes 0 to 2 of each array, so every entry needs
        /// at least three elements; values are held in radians.
        /// </summary>
        public List<double[]> CCSAngles;
        public List<double> TCSAngles;

        /// <summary>
        /// Baseline copies taken in Init and again in ConfirmChange; GetDelta subtracts them from
        /// the live lists.
        /// </summary>
        public List<double[]> CCSAngles_Ori;
        public List<double> TCSAngles_Ori;


        public BeltSanderChange(double[] limits, List<double[]> ccsAngles, List<double> tcsAngles)
        {
            Init(limits, ccsAngles, tcsAngles);
        }

        public void Init(double[] limits, List<double[]> ccsAngles, List<double> tcsAngles)
        {
            // The three arguments are kept by reference, so ChangeValue also edits the lists the
            // caller passed in.
            Limits = limits;
            CCSAngles = ccsAngles;
            TCSAngles = tcsAngles;
            //Backwards
            CCSAngles_Ori = new List<double[]>();
            TCSAngles_Ori = new List<double>();
            foreach (var item in ccsAngles)
            {
                // Each array is cloned so later writes to CCSAngles[i] leave the baseline
                // unchanged; the doubles in the TCS list are copied by value.
                CCSAngles_Ori.Add(item.Clone() as double[]);
            }
            foreach (var item in tcsAngles)
            {
                TCSAngles_Ori.Add(item);
            }
        }

        /// <summary>
        /// Input is in degrees, one value per point from index 0, and is stored in radians; for
        /// example 90 becomes 90 / 180 * π ≈ 1.5708. An element other than the three named ones
        /// goes to TCSAngles, and a _yValue longer than the target list throws.
        /// </summary>
        public void ChangeValue(BSAngleElement seq, double[] _yValue)
        {
            if (seq == BSAngleElement.EMAngle)
            {
                for (int i = 0; i < _yValue.Length; i++)
                {
                    CCSAngles[i][0] = _yValue[i] / 180 * System.Math.PI;
                }
            }
            else if (seq == BSAngleElement.TravelAngle)
            {
                for (int i = 0; i < _yValue.Length; i++)
                {
                    CCSAngles[i][1] = _yValue[i] / 180 * System.Math.PI;
                }
            }
            else if (seq == BSAngleElement.RotZAngle)
            {
                for (int i = 0; i < _yValue.Length; i++)
                {
                    CCSAngles[i][2] = _yValue[i] / 180 * System.Math.PI;
                }
            }
            else //TCResAngle
            {
                for (int i = 0; i < _yValue.Length; i++)
                {
                    TCSAngles[i] = _yValue[i] / 180 * System.Math.PI;
                }
            }
        }

        /// <summary>
        /// Produces new lists, so the caller may keep them; the CCS loop needs CCSAngles_Ori to
        /// have at least as many entries as CCSAngles, and the TCS loop likewise.
        /// </summary>
        public void GetDelta(out List<double[]> ccsDelta, out List<double> tcsDelta)
        {
            ccsDelta = new List<double[]>();
            tcsDelta = new List<double>();
            for (int i = 0; i < CCSAngles.Count; i++)
            {
                double[] ccsD = new double[3];
                ccsD[0] = CCSAngles[i][0] - CCSAngles_Ori[i][0];
                ccsD[1] = CCSAngles[i][1] - CCSAngles_Ori[i][1];
                ccsD[2] = CCSAngles[i][2] - CCSAngles_Ori[i][2];
                ccsDelta.Add(ccsD);
            }
            for (int i = 0; i < TCSAngles.Count; i++)
            {
                double tcsD = 0;
                tcsD = TCSAngles[i] - TCSAngles_Ori[i];
                tcsDelta.Add(tcsD);
            }
        }

        public void ConfirmChange()
        {
            // New lists are built instead of editing the old ones, so delta lists or snapshots
            // handed out earlier keep their values.
            CCSAngles_Ori = new List<double[]>();
            TCSAngles_Ori = new List<double>();
            foreach (var item in CCSAngles)
            {
                CCSAngles_Ori.Add(item.Clone() as double[]);
            }
            foreach (var item in TCSAngles)
            {
                TCSAngles_Ori.Add(item);
            }
        }
    }
}
