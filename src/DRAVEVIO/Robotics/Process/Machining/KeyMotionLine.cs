/*
 * A segment between two key points, used to find where a target sequence crosses a given x.
 * Direction is fixed at construction from the sign of the x difference. CurTargetIndex is reset to
 * the start point's target index whenever StartPoint is assigned. SplitAtX scans the caller's
 * point list between the two target indices for the first point past x in the line's direction.
 */
using DRAVEVIO.Robotics.Math;
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class KeyMotionLine
    {
        public MotionDir Direction { get; set; }

        public int CurTargetIndex { get; set; } //已当前点为基准确定之后的点是否可达

        public KeyMotionLine(KeyMotionPoint start, KeyMotionPoint end)
        {
            StartPoint = start;
            EndPoint = end;

            // An x difference of exactly zero counts as ToSmaller. Direction is not recomputed if
            // StartPoint or EndPoint are reassigned later.
            Direction = end.Position.x - start.Position.x > 0 ? MotionDir.ToBigger : MotionDir.ToSmaller;

            CurTargetIndex = start.TargetIndex;
        }

        private KeyMotionPoint _startPoint;

        public KeyMotionPoint StartPoint
        {
            get => _startPoint;
            set
            {
                _startPoint = value;
                CurTargetIndex = _startPoint.TargetIndex;
            }
        }

        public KeyMotionPoint EndPoint { get; set; }

        public double StartX => StartPoint.Position.x;

        public double EndX => EndPoint.Position.x;

        private double _splitX;
        private int _splitTargetIndex;

        public int SplitTargetIndex => _splitTargetIndex;

        /// <summary>
        /// points is indexed by target index, so it must cover StartPoint.TargetIndex through
        /// EndPoint.TargetIndex. If the start index is greater than the end index, the loop does
        /// not run and the end index is used.
        /// </summary>
        public void SplitAtX(double x, List<Vector3> points)
        {
            _splitX = x;

            _splitTargetIndex = -1;
            if (Direction == MotionDir.ToBigger)
            {
                // The first point strictly beyond x wins, and a point exactly at x does not count.
                // For example, x = 1.5 over x values 1.0, 1.4 and 1.6 at indices 3 to 5 gives 5.
                for (int i = StartPoint.TargetIndex; i <= EndPoint.TargetIndex; i++)
                {
                    if (points[i].x > x)
                    {
                        _splitTargetIndex = i;
                        break;
                    }
                }
                 
                // If no point lies past x, the split falls back to the end point's index.
                if (_splitTargetIndex == -1)
                {
                    _splitTargetIndex = EndPoint.TargetIndex;
                }
            }
            else
            {
               for (int i = StartPoint.TargetIndex; i <= EndPoint.TargetIndex; i++)
                {
                    if (points[i].x < x)
                    {
                        _splitTargetIndex = i;
                        break;
                    }
                }

                if (_splitTargetIndex == -1)
                {
                    // If no point lies below x, ToSmaller also falls back to the end index.
                    _splitTargetIndex = EndPoint.TargetIndex;
                }
            }
        }

        public double Length()
        {
            // Euclidean length in 3D, while LengthInX uses only the x difference.
            return (StartPoint.Position - EndPoint.Position).Length();
        }

        public double LengthInX()
        {
            return System.Math.Abs(StartPoint.Position.x - EndPoint.Position.x);
        }

    }
}
