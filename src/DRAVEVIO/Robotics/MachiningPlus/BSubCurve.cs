/*
 * Represents one cubic Bezier segment by its four points and answers questions about it by X
 * coordinate. getParamValueFromXCoordinate finds the curve parameter t for an X value by bisection
 * over t; the curve is then evaluated at that t to get the point or Y, or to split the segment.
 * That search is the shared step behind IsPointInCurve, GetBezierPointByXCoordinate and Split. It
 * returns -1 when X lies outside the X values of the segment's ends, which callers detect with t >
 * -0.1. Scall and Move change all four points in place, so later queries see the transformed
 * curve.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    using Math = System.Math;
    class BSubCurve
    {
        /// <summary>
        /// Serves both as the smallest width of the t interval the search narrows to and as the X
        /// distance at which a midpoint counts as a hit.
        /// </summary>
        static  float Tolerance = (float)0.001;

        public PointF StartPt;
        public PointF ControlPt1;
        public PointF ControlPt2;
        public PointF EndPt;
        public BSubCurve(PointF stPt, PointF cntlPt1, PointF cntlPt2, PointF endPt)
        {
            this.StartPt = stPt;
            this.ControlPt1 = cntlPt1;
            this.ControlPt2 = cntlPt2;
            this.EndPt = endPt;
        }

        /// <summary>
        /// Scales about the origin, not about the curve itself: StartPt (10,20) with factors 2 and
        /// 0.5 becomes (20,10).
        /// </summary>
        public  void Scall(float scallX, float scallY)
        {
            this.StartPt = new PointF(this.StartPt.X * scallX, this.StartPt.Y * scallY);
            this.ControlPt1 = new PointF(this.ControlPt1.X * scallX, this.ControlPt1.Y * scallY);
            this.ControlPt2 = new PointF(this.ControlPt2.X * scallX, this.ControlPt2.Y * scallY);
            this.EndPt = new PointF(this.EndPt.X * scallX, this.EndPt.Y * scallY);
        }

        public void Move(float moveX, float moveY)
        {
            this.StartPt = new PointF(this.StartPt.X + moveX, this.StartPt.Y + moveY);
            this.ControlPt1 = new PointF(this.ControlPt1.X + moveX, this.ControlPt1.Y + moveY); 
            this.ControlPt2 = new PointF(this.ControlPt2.X + moveX, this.ControlPt2.Y + moveY); 
            this.EndPt = new PointF(this.EndPt.X + moveX, this.EndPt.Y + moveY); 
        }


        /// <summary>
        /// A point counts as on the segment when its X falls within the segment's X range and the
        /// curve's Y at that X is less than 6 units away. Only vertical distance is measured.
        /// </summary>
        public bool IsPointInCurve(PointF pt)
        {
            bool ret = false;

            float t = getParamValueFromXCoordinate(0, 1, pt.X);
            // A -1 from the search means X is out of range, so the distance is forced to MaxValue
            // to fail the test.
            float d = t > -0.1 ? Math.Abs(getBezierPoint(t).Y - pt.Y) : float.MaxValue;
            if (d < 6.0)
            {
                ret = true;
            }
            return ret;
        }



        /// <summary>
        /// 求参数t曲线上点坐标
        /// </summary>
        /// <param name="t">参数。0-1之间</param>
        /// <returns></returns>
        private PointF getBezierPoint(float t)
        {
            // The coefficients turn the Bernstein form into a polynomial in t: a = 3(P1-P0), b =
            // 3(P2-2P1+P0), c = P3-3P2+3P1-P0. With X values 0, 10, 20, 30, a=30 and b=c=0, so x =
            // 30t and t=0.5 gives 15.
            float ax = 3 * (ControlPt1.X - StartPt.X);
            float bx = 3 * (ControlPt2.X - ControlPt1.X) - ax;
            float cx = EndPt.X - StartPt.X - ax - bx;

            float ay = 3 * (ControlPt1.Y - StartPt.Y);
            float by = 3 * (ControlPt2.Y - ControlPt1.Y) - ay;
            float cy = EndPt.Y - StartPt.Y - ay - by;

            float t3 = t * t * t;
            float t2 = t * t;

            float x = cx * t3 + bx * t2 + ax * t + StartPt.X;
            float y = cy * t3 + by * t2 + ay * t + StartPt.Y;

           
            return new PointF(x, y);
        }

        /// <summary>
        /// 根据参数求坐标X
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private float getXCoordinateFromParam(float t)
        {
            // Same X polynomial as getBezierPoint, so the search can evaluate X without computing
            // Y.
            float ax = 3 * (ControlPt1.X - StartPt.X);
            float bx = 3 * (ControlPt2.X - ControlPt1.X) - ax;
            float cx = EndPt.X - StartPt.X - ax - bx;

            float t3 = t * t * t;
            float t2 = t * t;

            float x = cx * t3 + bx * t2 + ax * t + StartPt.X;
            return x;
        }

        /// <summary>
        /// 根据X求出曲线上的点
        /// </summary>
        /// <param name="xCoord"></param>
        /// <returns></returns>
        public PointF GetBezierPointByXCoordinate(float xCoord)
        {
            float tLeft = 0;
            float tRight = 1;
            float t = getParamValueFromXCoordinate(tLeft, tRight, xCoord);
            // A failed search yields -1, and the empty PointF (0,0) is returned instead, which
            // callers cannot tell apart from a real point at the origin.
            if (t > -0.1)
            {
                return getBezierPoint(t);
            }
            return new PointF();
        }

        /// <summary>
        /// Bisects [tLeft, tRight] on the assumption that X moves in one direction over it; the
        /// direction flag handles X decreasing with t. Example with X values 0, 10, 20, 30 and
        /// xCoord 7.5: mid 0.5 gives 15, so tRight becomes 0.5; mid 0.25 gives 7.5, which is
        /// returned.
        /// </summary>
        private float getParamValueFromXCoordinate(float tLeft, float tRight, float xCoord)
        {
            float ret = -1;
            float xLeft = getXCoordinateFromParam(tLeft);
            float xRight = getXCoordinateFromParam(tRight);

            // An X outside the values at the two ends returns -1 at once without searching.
            if (xCoord < Math.Min(xLeft, xRight) || xCoord > Math.Max(xLeft, xRight))
            {
                return ret;
            }

            while (true)
            {
                // When the interval is narrower than Tolerance, its left end is taken as the
                // answer.
                if (Math.Abs(tLeft - tRight) < Tolerance)
                {
                    ret = tLeft;
                    break;
                }
                if (tLeft > tRight)
                {
                    break;
                }
                if (Math.Abs(xRight - xLeft) <= 1.0)
                {
                    // Once the X span is one unit or less, halving stops and X is interpolated
                    // linearly: tLeft 0.5, tRight 0.51, xLeft 15, xRight 15.3 and xCoord 15.15
                    // give 0.505.
                    return (tLeft + (xCoord - xLeft) / (xRight - xLeft) * (tRight - tLeft));
                }

                float mid = (tLeft + tRight) / 2;
                float xMid = getXCoordinateFromParam(mid);
                if (Math.Abs(xMid - xCoord) < Tolerance)
                {
                    return mid;
                }

                // isLeft means the target lies toward tRight, so tLeft moves up; when X falls as t
                // rises the comparison is inverted.
                bool isLeft = xMid < xCoord;
                if (xLeft > xRight)
                {
                    isLeft = !isLeft;
                }
                if (isLeft)
                {
                    tLeft = mid;
                    xLeft = xMid;
                }
                else
                {
                    tRight = mid;
                    xRight = xMid;
                }
                if (tRight < tLeft)
                {
                    return -1;
                }
            }
            return ret;
        }

        /// <summary>
        /// 将一段曲线分成两段
        /// </summary>
        /// <param name="xCoord"></param>
        /// <returns></returns>
        public List<BSubCurve> Split(float xCoord)
        {
            //求出与X对应的t值
            float t = getParamValueFromXCoordinate(0, 1, xCoord);

            
            // De Casteljau subdivision at t: three first-level lerps, then two on those. The left
            // half keeps StartPt and the points on its side, and the right half mirrors it, so
            // together they trace the same curve, meeting at the curve point.
            PointF leftmid = lerp(StartPt, ControlPt1, t);
            PointF _mid = lerp(ControlPt1, ControlPt2, t);
            PointF rightmid = lerp(ControlPt2, EndPt, t);
            PointF _leftmid = lerp(leftmid, _mid, t);
            PointF _rightmid = lerp(_mid, rightmid, t);

            //曲线上的点
            PointF curvePt = getBezierPoint(t);

            BSubCurve leftCurve = new BSubCurve(StartPt, leftmid, _leftmid, curvePt);
            BSubCurve rightCurve = new BSubCurve(curvePt, _rightmid, rightmid, EndPt);
            return new List<BSubCurve>() { leftCurve, rightCurve };


        }

        /// <summary>
        /// 求两点间的点
        /// </summary>
        /// <param name="a">起点坐标</param>
        /// <param name="b">终点坐标</param>
        /// <param name="t">分割比例,取值0-1之间</param>
        /// <returns></returns>
        private PointF lerp(PointF a, PointF b, float t)
        {
            // Linear interpolation: t=0 gives a, t=1 gives b, and t=0.25 between (0,0) and (8,4)
            // gives (2,1).
            return new PointF()
            {
                X = a.X + (b.X - a.X) * t,
                Y = a.Y + (b.Y - a.Y) * t
            };
        }


    }
}
