/*
 * Derives an x-ordered envelope of target positions in the track frame and spreads key points
 * evenly along it. GetEnvelopLine divides target translations by 1000, maps them from the
 * workobject frame into the track frame, sorts them by x then y, and keeps only points more than
 * 0.01 apart in x. SplitPolylineEqually interpolates points at equal x steps along that polyline.
 * Both key points and envelope are mapped out of the track frame before returning.
 * SplitLineEqually divides a straight segment instead.
 */
using DRAVEVIO.Robotics.Math;
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class LinearTrackHelper
    {
        /// <summary>
        /// 生成针对导轨的包络线
        /// </summary>
        /// <param name="wobjFrame">工件坐标原点</param>
        /// <param name="trackFrame">导轨基坐标</param>
        /// <param name="targets">目标点集合</param>
        /// <param name="planeZ">工具角度所在平面的参考Z值，这里采用的是Wobj坐标系下的Z值</param>
        /// <param name="keyPoints">获取的均等分布的关键点</param>
        public static List<Vector3> GetEnvelopLine(Matrix4 wobjFrame, Matrix4 trackFrame, List<TargetInfo> targets, double planeZ, out List<Vector3> keyPoints)
        {

            List<Vector3> envelopLine = new List<Vector3>();
            List<Vector3> points = new List<Vector3>();

            foreach (TargetInfo t in targets)
            {
                Vector3 p = t.Mat.Translation / 1000.0;
                // The two transforms take the point from workobject coordinates into the track
                // frame, so the sorting and spacing below run along the track's x.
                p = p.TransformPoint(wobjFrame, Matrix4.Identity).TransformPoint(Matrix4.Identity, trackFrame);
                points.Add(p);
            }

            // Sorts ascending by x, with ties broken by y. At equal x, the smallest y comes first
            // and is the one kept below.
            points.Sort((Vector3 v1, Vector3 v2) =>
            {
                /*从小到大*/
                int result = v1.x.CompareTo(v2.x);
                if (result == 0)
                {
                    /*对x相同的进行Y排序,按值平铺*/
                    result = v1.y.CompareTo(v2.y);
                }

                return result;
            });

            // targets must not be empty, or points[0] throws.
            envelopLine.Add(points[0]);
            Vector3 lastPoint = points[0];
            for (int i = 1; i < points.Count; i++)
            {
                Vector3 curPoint = points[i];           
                // Compares against the last kept point, not the previous one. For example, x = 0,
                // 0.006, 0.012 keeps 0 and 0.012.
                if (System.Math.Abs(curPoint.x - lastPoint.x) > 0.01)
                {
                    envelopLine.Add(curPoint);
                    lastPoint = curPoint;
                }
            }

            //计算平均能到达的目标点
            keyPoints = SplitPolylineEqually(envelopLine, 5);
            for (int i = 0; i < keyPoints.Count; i++)
            {
                // TransformPoint(trackFrame, Identity) maps points from the track frame to the
                // frame given by Matrix4.Identity.
                keyPoints[i] = keyPoints[i].TransformPoint(trackFrame, Matrix4.Identity);
            }

            for (int i = 0; i < envelopLine.Count; i++)
            {
                envelopLine[i] = envelopLine[i].TransformPoint(trackFrame, Matrix4.Identity);
            }

            //直接返回未调整的包络线
            return envelopLine;
        }

        /// <summary>
        /// deltaAvg is the signed x step. With ends at x 0 and 8 and 5 parts it is 2, so interior
        /// targets sit at x 2, 4 and 6. Each interior point is found by scanning segments for one
        /// whose ends strictly straddle the target x, then interpolating along it. If both ends
        /// share an x, deltaAvg is 0 and a sorted polyline gets no interior points.
        /// </summary>
        public static List<Vector3> SplitPolylineEqually(List<Vector3> envelopLine, int partNumber)
        {
            List<Vector3> splitPoints = new List<Vector3>();

            Vector3 first = envelopLine[0];
            Vector3 end = envelopLine[envelopLine.Count - 1];
            double deltaAvg = (end.x - first.x) / (partNumber - 1);

            splitPoints.Add(first);

            double curX = deltaAvg;

            if (deltaAvg > 0)
            {
                for (int i = 1; i < partNumber - 1; i++)
                {
                    for (int j = 1; j < envelopLine.Count; j++)
                    {
                        Vector3 start = envelopLine[j - 1];
                        Vector3 end1 = envelopLine[j];
                        if ((start.x - first.x) < curX && (end1.x - first.x) > curX)
                        {
                            Vector3 delta = end1 - start;
                            // The factor is the fraction of the segment's x span up to the target
                            // x. For example, a segment from x 1 to 3 with target x 2 gives 0.5,
                            // which is the midpoint.
                            splitPoints.Add(start + delta * ((first.x + curX - start.x) / delta.x));
                            curX += deltaAvg;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Mirror of the loop above, for an end x smaller than the first x.
                for (int i = 1; i < partNumber - 1; i++)
                {
                    for (int j = 1; j < envelopLine.Count; j++)
                    {
                        Vector3 start = envelopLine[j - 1];
                        Vector3 end1 = envelopLine[j];
                        if ((start.x - first.x) > curX && (end1.x - first.x) < curX)
                        {
                            Vector3 delta = end1 - start;
                            splitPoints.Add(start + delta * ((first.x + curX - start.x) / delta.x));
                            curX += deltaAvg;
                            break;
                        }
                    }
                }
            }

            splitPoints.Add(end);
            return splitPoints;
        }

        /// <summary>
        /// Returns partNumber + 1 points including both ends. For example, 4 parts on a segment of
        /// length 8 add points 2, 4 and 6 along it.
        /// </summary>
        public static List<Vector3> SplitLineEqually(Vector3 first, Vector3 end, int partNumber)
        {
            List<Vector3> splitPoints = new List<Vector3>();

            Vector3 delta = end - first;

            double length = delta.Length();
            double deltaAvg = length / partNumber;

            splitPoints.Add(first);

            for (int i = 1; i < partNumber; i++)
            {
                // The factor reduces to i / partNumber.
                splitPoints.Add(first + delta * ((i * deltaAvg / length)));
            }

            splitPoints.Add(end);
            return splitPoints;
        }
    }
}
