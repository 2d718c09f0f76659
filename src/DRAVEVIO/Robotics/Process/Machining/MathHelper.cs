/*
 * Geometry helpers that turn arc data into robot target frames. GetCenterPoint finds an arc centre
 * from the end points, radius and direction. GetArcInfo uses that centre to produce the swept
 * angle plus frames at the arc's start, middle and end. GetMatrix builds each of those frames from
 * a tool direction and a hint axis.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class MathHelper
    {
        /// <summary>Two lengths closer than this count as equal.</summary>
        public const double M_MATH_EPSLON = 1e-6;

        /// <summary>
        /// The first axis slot receives possibleXVec projected onto the plane perpendicular to
        /// zVec, since (z × p) × z keeps only the part of p not along z; the second slot gets z ×
        /// p. For example, z (0,0,1) and p (1,0,1) give z × p = (0,1,0) and a first axis of
        /// (1,0,0). zVec itself is used as given, not normalized.
        /// </summary>
        public static Matrix4 GetMatrix(Vector3 zVec, Vector3 possibleXVec, Vector3 position, ref Matrix4 refMat)
        {
            Vector3 xVal = zVec.Cross(possibleXVec);
            Vector3 yVal;
            // A hint parallel to zVec makes the cross product vanish, so refMat's Y axis is tried
            // next, and then its Z axis.
            if (xVal.AlmostEquals(Vector3.ZeroVector))
            {
                Vector3 possibleYVec = refMat.GetAxisVector(Axis.Y);
                xVal = zVec.Cross(possibleYVec);
                if (xVal.AlmostEquals(Vector3.ZeroVector))
                {
                    Vector3 possibleZVec = refMat.GetAxisVector(Axis.Z);
                    xVal = zVec.Cross(possibleZVec);
                }
            }
            xVal.Normalize();
            yVal = xVal.Cross(zVec);
            yVal.Normalize();
            return new Matrix4(yVal, xVal, zVec, position);
        }

        /// <summary>
        /// Returns false with a zero centre when start and end coincide, when the radius is within
        /// 1e-4 of half the chord, or when the chord is parallel to refNormal. Otherwise the centre
        /// lies off the chord's midpoint at distance sqrt(|r² − h²|). For example, start (0,0,0),
        /// end (6,0,0), r 5 and normal (0,0,1) give h 3, distance 4 and offset direction (0,-1,0),
        /// so CW yields (3,-4,0) and CCW yields (3,4,0).
        /// </summary>
        public static bool GetCenterPoint(Vector3 stPt, Vector3 endPt, Vector3 refNormal, double radius, bool isCW, out Vector3 cenPt)
        {
            cenPt = Vector3.ZeroVector;
            Vector3 chordVec = endPt - stPt;
            if (chordVec.AlmostEquals(Vector3.ZeroVector))
            {
                return false;
            }
            double half_chordLen = chordVec.Length() / 2.0;
            if (System.Math.Abs(radius - half_chordLen) < 1e-4)
            {
                return false;
            }
            chordVec.Normalize();
            Vector3 toCenterVec = chordVec.Cross(refNormal);
            if (toCenterVec.AlmostEquals(Vector3.ZeroVector))
            {
                return false;
            }
            toCenterVec.Normalize();
            Vector3 testVec = toCenterVec.Cross(chordVec);
            testVec.Normalize();


            double toCenterDis = System.Math.Sqrt(System.Math.Abs(radius * radius - half_chordLen * half_chordLen));

            Vector3 midpt = (stPt + endPt) * 0.5;

            if (isCW)
            {
                cenPt = midpt + toCenterDis * toCenterVec;
            }
            else
            {
                cenPt = midpt - toCenterDis * toCenterVec;
            }
            return true;
        }

        public static List<Matrix4> GetArcInfo(Vector3 stPt, Vector3 stDir, Vector3 endPt, Vector3 endDir,
            Vector3 cenPt, bool isCW, ref Vector3 refNormal, ref Matrix4 refMat, out double angle)
        {

            Vector3 r1 = stPt - cenPt;
            Vector3 r2 = endPt - cenPt;
            double radiLen = r1.Length();
            r1.Normalize();
            r2.Normalize();
            double d_ang = r1.Angle(r2);//Angle
            Vector3 nrm = r1.Cross(r2);//Normal
            if (nrm.AlmostEquals(refNormal) || nrm.AlmostEquals(new Vector3(0, 0, 0)))
            {
                nrm = refNormal;
            }
            else
            {
                nrm.Normalize();
            }
            // If the radius cross product opposes refNormal it is flipped, and the angle between
            // the radii is kept for CW but replaced by 2π minus it for CCW; in the same direction
            // the reverse holds. For example, a quarter turn along refNormal with isCW gives 3π/2.
            if (nrm.Dot(refNormal) < 0)
            {
                nrm = -nrm;
                if (!isCW)
                {
                    d_ang = 2 * System.Math.PI - d_ang;
                }
            }
            else
            {
                if (isCW)
                {
                    d_ang = 2 * System.Math.PI - d_ang;
                }
            }
            angle = d_ang;
            List<Matrix4> matrixList = new List<Matrix4>();


            // A frame at the centre with r1 as its first axis is turned by half the swept angle
            // about nrm (negative for CW) and moved out by the radius, which reaches the arc
            // midpoint; its second axis there gives r3.
            Vector3 xAxis = nrm.Cross(r1);
            xAxis.Normalize();
            Matrix4 mat = new Matrix4(r1, xAxis, nrm, cenPt);
            double d_halfAng = isCW ? (-d_ang / 2.0) : (d_ang / 2.0);
            mat.Rotate(cenPt, nrm, d_halfAng);
            Vector3 r3 = mat.GetAxisVector(Axis.Y);
            mat.TranslateLocal(radiLen, 0, 0);
            Vector3 midpt = mat.Translation;


            Vector3 xAxis_mid = nrm.Cross(r2);
            xAxis_mid.Normalize();

            if (isCW)
            {
                xAxis = -xAxis;
                r3 = -r3;
                xAxis_mid = -xAxis_mid;
            }

            // Each pose uses the previous one as its fallback reference, and the poses are
            // returned in start, mid, end order.
            Matrix4 stMatrix = GetMatrix(stDir, xAxis, stPt, ref refMat);//StartPose
            Vector3 midDir = (stDir + endDir) / 2.0;
            midDir.Normalize();
            Matrix4 midMatrix = GetMatrix(midDir, r3, midpt, ref stMatrix);//MidPose
            Matrix4 endMatrix = GetMatrix(endDir, xAxis_mid, endPt, ref midMatrix);//EndPose
            matrixList.Add(stMatrix);
            matrixList.Add(midMatrix);
            matrixList.Add(endMatrix);
            return matrixList;
        }

    }
}
