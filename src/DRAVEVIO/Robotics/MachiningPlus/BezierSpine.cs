/*
 * Holds a chain of cubic Bezier segments, each ending where the next starts, and draws and edits
 * it with GDI+. InitSpine builds the chain, and SelectControlPoint and SplitCurve let an editor
 * pick and subdivide points. GetYPos and GetYList read the curve back as Y values by finding the
 * segment whose X range holds a given X and delegating to that BSubCurve. Scall and Move transform
 * every segment in place. Lookups by X assume the segments sit left to right, which holds when
 * InitSpine receives points in increasing X.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    using Math = System.Math;
    class BezierSpine
    {
        
        /// <summary>
        /// Segments in chain order. Index order matters for nearCurve in SelectControlPoint and for
        /// where SplitCurve inserts the halves.
        /// </summary>
        private List<BSubCurve> _listSubCurve = new List<BSubCurve>();
        private Pen _curvePen;
       
        private Pen _linePen;
        private Brush _pointBrush;
        private Pen _pointPen;

        public bool ShowAllNode = true;
        public bool ShowAllControlPoint = false;
        public BezierSpine()
        {
            // The curve is drawn 3 wide; the dashed blue pen draws the lines from nodes to their
            // control points.
            _curvePen = new Pen(Color.YellowGreen);
            _linePen = new Pen(Color.Blue);
            _pointBrush = new SolidBrush(Color.MediumAquamarine);
            _pointPen = new Pen (Color.FromArgb(64,64,64));
            _curvePen.Width = 3;
            _linePen.DashStyle = DashStyle.Dash;
            
        }

        public Color CurveColor
        {
            set
            {
                _curvePen.Color = value;
            }
        }

        /// <summary>
        /// Samples Y from the first segment's start X to the last segment's end X in increments of
        /// step, one value per sample. X values covered by no segment add 0. With X from 0 to 10
        /// and step 2.5, samples 0, 2.5, 5, 7.5 and 10 give five values. Because xCur is summed
        /// repeatedly, rounding can shift or drop the last sample when step is not exact in float.
        /// </summary>
        public List<float> GetYList(float step)
        {
            List<float> list = new List<float>();
            // A zero or negative step would never advance xCur, so an empty list is returned
            // instead.
            if (step <= 0)
            {
                return list;
            }

            if(_listSubCurve.Count > 0)
            {
                for (float xCur = _listSubCurve[0].StartPt.X;
                    xCur <= _listSubCurve[_listSubCurve.Count - 1].EndPt.X;
                    xCur += step)
                {
                    bool ret = false;
                    float yCo = GetYPos(xCur, out ret);
                    list.Add(yCo);
                }
            }     
            return list;
        }

        public void Scall(float scallX, float scallY)
        {
            foreach (BSubCurve curve in _listSubCurve)
            {
                curve.Scall(scallX, scallY);
            }
        }

        public void Move(float moveX, float moveY)
        {
            foreach (BSubCurve curve in _listSubCurve)
            {
                curve.Move(moveX, moveY);
            }
        }

        /// <summary>
        /// Checks segments in list order and uses the first whose X range holds x, so a shared node
        /// is read from the earlier segment. When no segment covers x, ret stays false and 0 is
        /// returned.
        /// </summary>
        public float GetYPos(float x, out bool ret)
        {
            ret = false;
            foreach (BSubCurve curve in _listSubCurve)
            {
                if ( x >= curve.StartPt.X && x <= curve.EndPt.X)
                {
                    ret = true;
                    return curve.GetBezierPointByXCoordinate(x).Y;
                }
            }
            return 0.0f;
        }
        /// <summary>
        /// Creates new BSubCurve objects rather than sharing them, because BSubCurve is a class and
        /// Scall or Move on shared instances would change both spines.
        /// </summary>
        public void CopyPointsFromSpine(BezierSpine spine)
        {
            _listSubCurve.Clear();
            foreach (BSubCurve curve in spine._listSubCurve)
            {
                _listSubCurve.Add(new BSubCurve(curve.StartPt, 
                                                curve.ControlPt1, 
                                                curve.ControlPt2, 
                                                curve.EndPt));
            }
        }

        /// <summary>
        /// Builds one segment per neighbouring pair, so n points give n-1 segments and fewer than
        /// two give none. Each control point keeps the Y of its own node and sits one sixth of the
        /// X span inward, which makes the tangents flat at every node. Points (0,0) and (60,30)
        /// give control points (10,0) and (50,30).
        /// </summary>
        public void InitSpine(List<PointF> points)
        {
            int segmentCt = points.Count - 1;
            _listSubCurve.Clear();

            for(int i = 0; i < segmentCt; i++)
            { 
                PointF stPt = points[i];
                PointF endPt = points[i + 1];
                PointF cntlPt1 = new PointF(points[i].X + (points[i + 1].X - points[i].X) / 6, points[i].Y);
                PointF cntlPt2 = new PointF(points[i + 1].X - (points[i + 1].X - points[i].X) / 6, points[i + 1].Y);

                _listSubCurve.Add(new BSubCurve(stPt, cntlPt1, cntlPt2, endPt));
            }

        }


        /// <summary>
        /// Uses the same flat-tangent layout for a single horizontal segment from left to right at
        /// height y; it always returns true.
        /// </summary>
        public bool InitSpine(float left,float right ,float y)
        {
            float sectLen = (right - left) / 6;
            float setY = y;
            PointF[] points = new PointF[4];
            points[0] = new PointF( left, setY);
            points[1] = new PointF( left + sectLen, setY);
            points[2] = new PointF( right - sectLen, setY);
            points[3] = new PointF( right, setY);


            _listSubCurve.Clear();
            _listSubCurve.Add( new BSubCurve( points[0], points[1], points[2], points[3] ) );
            return true;
        }

        /// <summary>
        /// Shared nodes are drawn by both neighbouring segments. Node markers have radius 6 (4
        /// times 1.5, truncated to int) with fill and outline. Control points have radius 4, fill
        /// only, and are joined to their own node by the dashed pen.
        /// </summary>
        public void Draw(Graphics gc)
        {

            int pointRadius = 4;

            foreach (BSubCurve curve in _listSubCurve)
            {
                gc.DrawBezier(_curvePen, curve.StartPt, curve.ControlPt1, curve.ControlPt2, curve.EndPt);

                if (ShowAllNode)
                {
                    DrawPoint(gc, _pointBrush, curve.StartPt, (int)(pointRadius*1.5));
                    DrawPointBoundary(gc, _pointPen, curve.StartPt, (int)(pointRadius * 1.5));
                    DrawPoint(gc, _pointBrush, curve.EndPt, (int)(pointRadius * 1.5));
                    DrawPointBoundary(gc, _pointPen, curve.EndPt, (int)(pointRadius * 1.5));
                }
                if (ShowAllControlPoint)
                {
                    DrawPoint(gc, _pointBrush, curve.ControlPt1, pointRadius);
                    DrawPoint(gc, _pointBrush, curve.ControlPt2, pointRadius);
                    gc.DrawLine(_linePen, curve.StartPt, curve.ControlPt1);
                    gc.DrawLine(_linePen, curve.ControlPt2, curve.EndPt);
                }
            }
        }

        private void DrawPoint(Graphics gc,Brush brush , PointF pt, int radius)
        {
            gc.FillEllipse(brush, pt.X - radius, pt.Y - radius, 2 * radius, 2 * radius);
        }

        private void DrawPointBoundary(Graphics gc, Pen pen, PointF pt, int radius)
        {
            gc.DrawEllipse(pen, pt.X - radius, pt.Y - radius, 2 * radius, 2 * radius);
        }

        /// <summary>
        /// 选择控制点，在所选点附近
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public BSubCurve SelectControlPoint(PointF pt, int tolerance,out ControlPtType type, out BSubCurve nearCurve)
        {
            type = ControlPtType.None;
            BSubCurve outCurve = null;
            nearCurve = null;

            int curveIndex = -1;
            foreach (BSubCurve curve in _listSubCurve)
            {
                curveIndex++;
                //首位点的比对  
                if (isTwoPointsSame(pt, curve.StartPt, tolerance))
                {   
                    type = ControlPtType.PtStart;
                    outCurve = curve;
                    if (curveIndex > 0)
                    {
                        nearCurve = _listSubCurve[ curveIndex - 1];
                    }
                    break;
                }   
                //控制点1的比对
                if (isTwoPointsSame(pt, curve.ControlPt1, tolerance))
                {
                    type = ControlPtType.PtCont1;
                    outCurve = curve;
                    if (curveIndex > 0)
                    {
                        nearCurve = _listSubCurve[ curveIndex - 1];
                    }
                    break;
                }   
                //控制点2的比对
                if (isTwoPointsSame(pt, curve.ControlPt2, tolerance))
                {
                    type = ControlPtType.PtCont2;
                    outCurve = curve;
                    if (curveIndex < _listSubCurve.Count - 1)
                    {
                        nearCurve = _listSubCurve[curveIndex +1];
                    }
                    break;
                }
                //尾部点
                if (isTwoPointsSame(pt, curve.EndPt, tolerance))
                {
                    type = ControlPtType.PtEnd;
                    outCurve = curve;
                    if (curveIndex < _listSubCurve.Count - 1)
                    {
                        nearCurve = _listSubCurve[ curveIndex + 1];
                    }
                    break;
                }
            }
            return outCurve;
        }

        /// <summary>
        /// The test area is a square of half-width tol around pt1, not a circle;
        /// RectangleF.Contains includes its left and top edges but not its right and bottom ones.
        /// </summary>
        private bool isTwoPointsSame(PointF pt1, PointF pt2, int tol)
        {
            RectangleF rt = new RectangleF(pt1.X - tol, pt1.Y - tol, 2 * tol, 2 * tol);
            return rt.Contains(pt2);
        }

        /// <summary>
        /// 是否在main曲线上
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool IsOnCurve(PointF pt)
        {
            int curveIndex = 0;
            for(; curveIndex < _listSubCurve.Count; curveIndex ++)
            {
                BSubCurve curve = _listSubCurve[curveIndex];
                if (curve.IsPointInCurve(pt))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Splits the first segment whose X range holds x and puts the two halves at its index,
        /// keeping the chain in order. It returns false when no segment covers x, or when x is
        /// within 6 units of that segment's start or end; later segments are not tried then. A
        /// segment from X 0 to 60 split at 30 becomes 0–30 and 30–60.
        /// </summary>
        public bool SplitCurve(float x)
        {
            bool ret = false;
            List<BSubCurve> resultCurve = new List<BSubCurve>();
            int curveIndex = 0;

            for (curveIndex = 0; curveIndex < _listSubCurve.Count; curveIndex++)
            {
                BSubCurve curve = _listSubCurve[curveIndex];
                if (x >= curve.StartPt.X&& x <= curve.EndPt.X)
                {
                    float newX = x;
                    //距离每个端点至少6个像素
                    if (Math.Abs(curve.StartPt.X - x) <= 6 || Math.Abs(curve.EndPt.X - x) <=6)
                    {
                        return false;
                    }
                    resultCurve = curve.Split(newX);
                    break;
                }
            }

            if (resultCurve.Count > 0)
            {
                // curveIndex still points at the split segment because the loop broke there; when
                // nothing was split, resultCurve is empty and this block is skipped.
                _listSubCurve.RemoveAt(curveIndex);
                _listSubCurve.InsertRange(curveIndex, resultCurve);
                ret = true;
            }
            return ret;
           
        }


    }
}
