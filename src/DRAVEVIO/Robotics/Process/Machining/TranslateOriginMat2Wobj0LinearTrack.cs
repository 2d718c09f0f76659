/*
 * Sets the external linear-track axis value of each robot target in one of three modes taken from
 * a LinearTrackInterpolater: a fixed track offset, a value that follows the target's position in
 * the track frame, or key-point offsets precomputed for a whole target list. The constructor
 * captures the work object and track base frames and the track joint limits. Translate then writes
 * the result into the target's ExAxisValues. In key-point mode, Prepare must first run on the same
 * ordered target list, because Translate reads _offsetList by target index. Prepare splits the
 * path into runs that move one way in x and spreads the change from the first to the last offset
 * across them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.App;
namespace DRAVEVIO.Robotics.Process.Machining
{
    public class TranslateOriginMat2Wobj0LinearTrack : ITranslateOriginMat2Wobj0
    {
        private LinearTrackInterpolater _interpolater;
        private AngleContinuityInOperation _angleHelper;
        /// <summary>
        /// Setting this does not refresh _jointIndex, _externalAxisIndex or the joint limits, which
        /// are read only in the constructor.
        /// </summary>
        public LinearTrackInterpolater Interpolator
        {
            get { return _interpolater; }
            set { _interpolater = value; }
        }
        /// <summary>
        /// This field is written only by SetRobotBaseFrame.
        /// </summary>
        private Matrix4 _robBaseFrame = Matrix4.Identity;
        private Matrix4 _wobj0Frame = Matrix4.Identity;
        private Matrix4 _exAxisFrame = Matrix4.Identity;
        /// <summary>
        /// Prepare fills one entry per target of its list, in target order.
        /// </summary>
        private List<double> _offsetList;
        /// <summary>
        /// _jointIndex selects both the joint limit and the component of the track-frame position;
        /// _externalAxisIndex selects the slot written in target.ExAxisValues.
        /// </summary>
        private int _jointIndex;
        private int _externalAxisIndex;
        private double _jointMinLimit;
        private double _jointMaxLimit;
        public List<double> OffsetList
        {
            get { return _offsetList; }
            set { _offsetList = value; }
        }
        /// <summary>
        /// Leaves the interpolator unset. Interpolator must be assigned before Prepare or Translate
        /// is called.
        /// </summary>
        public TranslateOriginMat2Wobj0LinearTrack()
        {
        }
        public TranslateOriginMat2Wobj0LinearTrack(RsWorkObject wobj0, RsMechanicalUnit rsExAxis, ExAxisInterpolater interpolater)
        {
            // Without an external axis the frames stay identity and no interpolator, indices or
            // limits are captured.
            if (rsExAxis != null)
            {
                _wobj0Frame = wobj0.ObjectFrame.GlobalMatrix;
                // A NaN matrix is kept as it is and not converted by MatM2MM.
                if (!_wobj0Frame.IsNaN)
                {
                    TargetInfoHelper.MatM2MM(ref _wobj0Frame);
                }
                _exAxisFrame = rsExAxis.BaseFrame.GlobalMatrix;
                if (!_exAxisFrame.IsNaN)
                {
                    TargetInfoHelper.MatM2MM(ref _exAxisFrame);
                }

                // The interpolater must be a LinearTrackInterpolater, because its indices are read
                // straight after this cast.
                _interpolater = interpolater as LinearTrackInterpolater;
                _jointIndex = _interpolater.JointIndex;
                _externalAxisIndex = _interpolater.ExternalAxisIndex;
                this._angleHelper = new AngleContinuityInOperation((double)0);

                double[] lowerLimits;
                double[] upperLimits;

                rsExAxis.Mechanism.GetJointLimits(out lowerLimits, out upperLimits);
                // The mechanism limits are multiplied by 1000 before Translate compares them with
                // the computed joint value.
                _jointMinLimit = lowerLimits[_jointIndex] * 1000;
                _jointMaxLimit = upperLimits[_jointIndex] * 1000;
                
            }
        }
    
        public void GetBoundInXOfLines(List<KeyMotionLine> lines, out double minX, out double maxX)
        {
            minX = lines[0].StartPoint.Position.x;
            maxX = lines[0].EndPoint.Position.x;
            foreach (var line in lines)
            {
                var startX = System.Math.Min(line.StartPoint.Position.x, line.EndPoint.Position.x);
                var endX = System.Math.Max(line.StartPoint.Position.x, line.EndPoint.Position.x);
                if (startX < minX)
                    minX = startX;
                if (endX > maxX)
                    maxX = endX;
            }
        }
#region Key point
        public void Prepare(List<TargetInfo> targets)
        {
            // The Fix and DeltaTrack modes compute each value in Translate, so only KeyPoint needs
            // this pass.
            if (_interpolater.Mode != LinearTrackInterpolationMode.KeyPoint)
                return;

            _offsetList = new List<double>();
            double returnValve = _interpolater.ReturnValve;
            // No targets leaves the list empty, and a single target gets FirstTargetOffset.
            // SimplifyPath needs at least two points.
            if (targets.Count < 2)
            {
                if (targets.Count == 1)
                {
                    _offsetList.Add(_interpolater.FirstTargetOffset);
                }
                return;
            }
            List<Vector3> vectors;
            var simpligiedPathList = SimplifyPath(_exAxisFrame, _wobj0Frame, targets, 0, out vectors);
            
            double ox, xx;
            // ox and xx bound the whole path in x. The base offset grows linearly across that
            // span: with FirstTargetOffset 0, LastTargetOffset 100, ox 0 and xx 1000, a target at
            // x = 250 gets 25.
            GetBoundInXOfLines(simpligiedPathList, out ox, out xx);
            double xxo = xx - ox;
            double offsetErr = _interpolater.LastTargetOffset - _interpolater.FirstTargetOffset;
            var lastOffset = 0.0;
            if (simpligiedPathList.Count == 0)
                return;
            // A single run in one direction gives every target its base value, one entry per
            // target.
            if (simpligiedPathList.Count == 1)
            {
                for (int i = 0; i < vectors.Count; i++)
                {
                    _offsetList.Add(_interpolater.FirstTargetOffset + offsetErr * (vectors[i].x - ox) / xxo);
                }
                return;
            }
            // Lines whose x span exceeds ReturnValve are main lines. Shorter ones are buffered in
            // smallerLines until the next main line decides how to spread offsets over them.
            KeyMotionLine LastMainLine = null;
            List<KeyMotionLine> smallerLines = new List<KeyMotionLine>();
            for (int i = 0; i < simpligiedPathList.Count; i++)
            {
                var line = simpligiedPathList[i];
                // A span exactly equal to ReturnValve counts as small.
                if (line.LengthInX() <= returnValve)
                {
                    smallerLines.Add(line);
                    continue;
                }
                if (LastMainLine == null)
                {
                    // Small lines before the first main line hold the base value at that main
                    // line's start. Each range stops before EndPoint.TargetIndex, so a point
                    // shared by two lines is written once.
                    if (smallerLines.Count > 0)
                    {
                        lastOffset = _interpolater.FirstTargetOffset + offsetErr * (line.StartX - ox) / xxo;
                        foreach (var l in smallerLines)
                        {
                            for (int j = l.StartPoint.TargetIndex; j < l.EndPoint.TargetIndex; j++)
                            {
                                _offsetList.Add(lastOffset);
                            }
                        }
                    }
                    smallerLines.Clear();
                    LastMainLine = line;
                    continue;
                }
                // When two main lines are adjacent, the previous line's targets from
                // CurTargetIndex onward get base values. The current line is written later, by the
                // next main line or by the tail.
                if (smallerLines.Count == 0)
                {
                    for (int j = LastMainLine.CurTargetIndex; j < LastMainLine.EndPoint.TargetIndex; j++)
                    {
                        _offsetList.Add(_interpolater.FirstTargetOffset + offsetErr * (vectors[j].x - ox) / xxo);
                    }
                    LastMainLine = line;
                    continue;
                }
                double smallerLinesLength, originXOfLastLine, originXOfThisLine;
                // These are the smallest and largest x reached by the buffered small lines.
                // smallerLinesLength sums their x spans, which exceeds that range when they double
                // back.
                GetBoundInXOfLines(smallerLines, out originXOfLastLine, out originXOfThisLine);
                smallerLinesLength = 0;
                foreach (var l in smallerLines )
                {
                    smallerLinesLength += l.LengthInX();
                }

                // Main lines in the same direction both cross the x range of the small lines. The
                // offset change deltaO for that range is spread over the whole x travel rather
                // than following x, so the value keeps moving one way.
                if (LastMainLine.Direction == line.Direction)
                {
                    var deltaO = offsetErr * (originXOfThisLine - originXOfLastLine) / xxo;
                    
                    // X is the edge of the small-line range met first: the minimum for a positive
                    // line, the maximum for a negative one.
                    var X = LastMainLine.Direction == MotionDir.Positive ? originXOfLastLine : originXOfThisLine;
                    LastMainLine.SplitAtX(X, vectors);
                    // The previous line's targets before X keep base values. Moving CurTargetIndex
                    // to the split stops them from being written again.
                    for (int j = LastMainLine.CurTargetIndex; j < LastMainLine.SplitTargetIndex; j++)
                    {
                        _offsetList.Add(_interpolater.FirstTargetOffset + 
                            offsetErr * (vectors[j].x - ox) / xxo);
                    }
                    LastMainLine.CurTargetIndex = LastMainLine.SplitTargetIndex;
                    var deltaL = 0.0;
                    var lastMainLineOffset = _interpolater.FirstTargetOffset + offsetErr * (X -ox)  / xxo;
                    // deltaO is zero when offsetErr is zero or the small lines have no x extent,
                    // and then the whole range holds one value.
                    if (deltaO == 0)
                    {
                        for (int j = LastMainLine.SplitTargetIndex; j < LastMainLine.EndPoint.TargetIndex; j++)
                        {
                            _offsetList.Add(lastMainLineOffset);
                        }
                        foreach (var l in smallerLines)
                        {
                            for (int j = l.StartPoint.TargetIndex; j < l.EndPoint.TargetIndex; j++)
                            {
                                _offsetList.Add(lastMainLineOffset);
                            }
                        }
                        line.SplitAtX(originXOfThisLine, vectors);
                        for (int j = line.StartPoint.TargetIndex; j < line.SplitTargetIndex; j++)
                        {
                            _offsetList.Add(lastMainLineOffset);
                        }
                    }
                    else if (LastMainLine.Direction == MotionDir.Positive)
                    {
                        var lastDeltaL = System.Math.Abs(LastMainLine.EndX - X) + smallerLinesLength +
                                         System.Math.Abs(originXOfThisLine - line.StartX);
                        for (int j = LastMainLine.SplitTargetIndex; j < LastMainLine.EndPoint.TargetIndex; j++)
                        {
                            _offsetList.Add(lastMainLineOffset + deltaO *
                                                               (deltaL + System.Math.Abs(vectors[j].x - X)) / lastDeltaL );
                        }
                        // deltaL holds the x travel already covered, so the next segment continues
                        // the ramp where this one stopped.
                        deltaL += System.Math.Abs(LastMainLine.EndX - X);
                        foreach (var l in smallerLines)
                        {
                            for (int j = l.StartPoint.TargetIndex; j < l.EndPoint.TargetIndex; j++)
                            {
                                _offsetList.Add(lastMainLineOffset + deltaO * 
                                       (deltaL + System.Math.Abs(vectors[j].x - l.StartX)) / lastDeltaL);
                            }
                            deltaL += l.LengthInX();
                        }
                        // The current line's targets up to the far edge finish the ramp. Those
                        // after it get base values later, starting from CurTargetIndex.
                        line.SplitAtX(originXOfThisLine, vectors);
                        for (int j = line.StartPoint.TargetIndex; j < line.SplitTargetIndex; j++)
                        {
                            _offsetList.Add(lastMainLineOffset + deltaO * 
                                        (deltaL + System.Math.Abs( vectors[j].x - line.StartX)) / lastDeltaL);
                        }
                    }
                    else if (LastMainLine.Direction == MotionDir.Negative)
                    {
                        // This mirrors the positive case, with the ramp subtracted.
                        var lastDeltaL = System.Math.Abs(LastMainLine.EndX - X) + smallerLinesLength +
                                        System.Math.Abs(originXOfLastLine - line.StartX);
                        for (int j = LastMainLine.SplitTargetIndex; j < LastMainLine.EndPoint.TargetIndex; j++)
                        {
                            _offsetList.Add(lastMainLineOffset - deltaO *
                                (deltaL + System.Math.Abs(vectors[j].x - X)) / lastDeltaL );
                        }
                        deltaL += System.Math.Abs(LastMainLine.EndX - X);
                        foreach (var l in smallerLines)
                        {
                            for (int j = l.StartPoint.TargetIndex; j < l.EndPoint.TargetIndex; j++)
                            {
                                _offsetList.Add(lastMainLineOffset - 
                                    deltaO * (deltaL + System.Math.Abs(vectors[j].x - l.StartX)) / lastDeltaL );
                            }
                            deltaL += l.LengthInX();
                        }
                        line.SplitAtX(originXOfLastLine, vectors);
                        for (int j = line.StartPoint.TargetIndex; j < line.SplitTargetIndex; j++)
                        {
                            _offsetList.Add(lastMainLineOffset - deltaO * 
                                  (deltaL + System.Math.Abs(vectors[j].x - line.StartX)) / lastDeltaL );
                        }
                    }

                    // Stops the ramped targets of the current line from being written again when
                    // it becomes the previous main line.
                    line.CurTargetIndex = line.SplitTargetIndex;
                }
                else
                {
                    // Opposite directions mean the path turns back. The previous line is written
                    // with base values up to its end, and _offset is the base value at the turn.
                    // Small lines and the current line then ramp by deltaO down (previous
                    // positive) or up (previous negative), in proportion to travel, until the
                    // current line reaches neworigin.
                    var neworigin = LastMainLine.Direction == MotionDir.Positive ? originXOfLastLine : originXOfThisLine;
                    for (int j = LastMainLine.CurTargetIndex; j < LastMainLine.EndPoint.TargetIndex; j++)
                    {
                        _offsetList.Add(_interpolater.FirstTargetOffset +
                                        offsetErr * (vectors[j].x - ox) / xxo);
                    }
                    var deltaL = 0.0;
                    var _offset =  _interpolater.FirstTargetOffset + offsetErr * (LastMainLine.EndX - ox) / xxo;

                    line.SplitAtX(neworigin, vectors);
                    var lastDeltaL = smallerLinesLength +
                                      System.Math.Abs(line.StartX - neworigin);
                    var deltaO = offsetErr * System.Math.Abs(LastMainLine.EndX - neworigin) / xxo;
                    // With no travel to spread over, the offset is held constant, which also
                    // avoids dividing by zero.
                    if ( lastDeltaL == 0)
                    {
                        foreach (var l in smallerLines)
                        {
                            for (int j = l.StartPoint.TargetIndex; j < l.EndPoint.TargetIndex; j++)
                            {
                                _offsetList.Add(_offset);
                            }
                        }
                        for (int j = line.StartPoint.TargetIndex; j < line.SplitTargetIndex; j++)
                        {
                            _offsetList.Add(_offset );
                        }
                    }
                    else if (LastMainLine.Direction == MotionDir.Positive)
                    {
                        foreach (var l in smallerLines)
                        {
                            for (int j = l.StartPoint.TargetIndex; j < l.EndPoint.TargetIndex; j++)
                            {
                                _offsetList.Add(_offset - deltaO
                                  * (deltaL + System.Math.Abs(vectors[j].x - l.StartX)) / lastDeltaL );
                            }
                            deltaL += l.LengthInX();
                        }
                        for (int j = line.StartPoint.TargetIndex; j < line.SplitTargetIndex; j++)
                        {
                            _offsetList.Add(_offset - deltaO *
                                    (deltaL + System.Math.Abs(vectors[j].x - line.StartX)) / lastDeltaL );
                        }

                    }
                    else
                    {
                        foreach (var l in smallerLines)
                        {
                            for (int j = l.StartPoint.TargetIndex; j < l.EndPoint.TargetIndex; j++)
                            {
                                _offsetList.Add(_offset + deltaO * 
                                      (deltaL + System.Math.Abs(vectors[j].x - l.StartX)) / lastDeltaL );
                            }
                            deltaL += l.LengthInX();
                        }
                        for (int j = line.StartPoint.TargetIndex; j < line.SplitTargetIndex; j++)
                        {
                            _offsetList.Add(_offset + deltaO * 
                                        (deltaL + System.Math.Abs(vectors[j].x - line.StartX)) / lastDeltaL );
                        }
                    }
                    line.CurTargetIndex = line.SplitTargetIndex;
                }
                smallerLines.Clear();
                LastMainLine = line;
            }
            // Tail: the last main line's remaining targets get base values, and lastOffset becomes
            // the base value at its end for the final target.
            lastOffset = 0.0;
            if (LastMainLine != null)
            {
                for (int i = LastMainLine.CurTargetIndex; i < LastMainLine.EndPoint.TargetIndex; i++)
                {
                    _offsetList.Add(_interpolater.FirstTargetOffset + offsetErr * (vectors[i].x - ox) / xxo);
                }

                lastOffset = _interpolater.FirstTargetOffset + offsetErr * (LastMainLine.EndX - ox) / xxo;
            }

            // Small lines left at the end override that value. They ramp from the base value at
            // their start by leftOffset, in proportion to x travel.
            if( smallerLines.Count > 0)
            {
                // smallerLines left
                lastOffset = _interpolater.FirstTargetOffset + offsetErr * (smallerLines[0].StartX - ox) / xxo;
                var leftOffset = offsetErr * (smallerLines.Last().EndX - smallerLines[0].StartX) / xxo; 
                var leftLines = 0.0;
                var totalLength = 0.0;
                foreach (var l in smallerLines)
                {
                    totalLength += l.LengthInX();
                }
                foreach(var l in smallerLines)
                {
                    for (int i = l.StartPoint.TargetIndex; i < l.EndPoint.TargetIndex; i++)
                    {
                        _offsetList.Add(lastOffset + leftOffset*(leftLines + System.Math.Abs(vectors[i].x - l.StartX)) / totalLength);
                    }
                    leftLines += l.LengthInX();
                }
                // The final target gets its own entry here, because every range above stopped
                // before its end point.
                _offsetList.Add(lastOffset + leftOffset);
                smallerLines.Clear();
                return;
            }
            else
                _offsetList.Add(lastOffset);
        }
#endregion
        #region Translate
        public void Translate(TargetInfo target, int targetIndex)
        {
            // Targets flagged to ignore the strategy keep whatever ExAxisValues already holds.
            if (target.IgnoreLinearTrackStrategy)
                return;
            if (_interpolater.Mode == LinearTrackInterpolationMode.Fix)
            {
                // In Fix mode every target gets the same TrackOffset.
                target.ExAxisValues[_externalAxisIndex] = _interpolater.TrackOffset;
                return;
            }
            if (_interpolater.Mode == LinearTrackInterpolationMode.DeltaTrack)
            {
                // The target's position is expressed in the track frame; its _jointIndex component
                // plus TrackOffset gives the joint value.
                var pose = target.MatInWobj0.Translation.TransformPoint(_wobj0Frame, _exAxisFrame);
                var jointValue = pose[_jointIndex] + _interpolater.TrackOffset;
                // Out-of-range values are clamped with a warning. With limits 0 and 3000, a value
                // of 3200 becomes 3000.
                if (jointValue < _jointMinLimit || jointValue > _jointMaxLimit)
                {
                    RALogger.Warning("The external axis joint value of the target exceeds the limit.");
                    jointValue = (jointValue < _jointMinLimit) ? _jointMinLimit : _jointMaxLimit;
                }
                target.ExAxisValues[_externalAxisIndex] = jointValue;
                return;
            }
            if (_interpolater.Mode == LinearTrackInterpolationMode.KeyPoint)
            {
                // targetIndex must be the target's position in the list given to Prepare.
                target.ExAxisValues[_externalAxisIndex] = _offsetList[targetIndex];
                return;
            }
        }
        #endregion
        public void SetRobotBaseFrame(Matrix4 MatRobotBaseFrame)
        {
            // Stores the inverse of the given frame, converted by MatM2MM.
            _robBaseFrame = MatRobotBaseFrame.Inverse();
            TargetInfoHelper.MatM2MM(ref _robBaseFrame);
        }
        /// <summary>
        /// True when both x steps have the same strict sign or are both zero. For example, x values
        /// 0, 5, 10 give true; 0, 5, 3 give false; and 0, 0, 4 give false.
        /// </summary>
        private static bool IsPointsInSameDirection(Vector3 p0, Vector3 p1, Vector3 p2)
        {
            if ((p1.x - p0.x > 0 && p2.x - p1.x > 0 )
                || (p1.x - p0.x < 0&& p2.x - p1.x < 0 )
                || (p1.x - p0.x == 0 && p2.x - p1.x == 0))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Requires at least two targets. The points output holds the transformed positions,
        /// indexed like targets, and Prepare indexes it by KeyMotionPoint target indices.
        /// </summary>
        public static List<KeyMotionLine> SimplifyPath(Matrix4 trackFrame, Matrix4 wobj0Frame, List<TargetInfo> targets,double z, out List<Vector3> points)
        {
            // merge KeyMotionLines in same direction
            var allpoints = new List<Vector3>();
            foreach (var target in targets)
            {
                var pose = target.MatInWobj0.Translation;
                pose = pose.TransformPoint(wobj0Frame, trackFrame);
                // z is overwritten; Prepare reads only x.
                pose.z = z - trackFrame.Translation.z;
                allpoints.Add(pose);
            }
            points = allpoints;
            var lines = new List<KeyMotionLine>();
            var startPoint = new KeyMotionPoint(allpoints[0], 0);
            var lastPos = allpoints[1];
            // When the direction changes at point i, the run is closed at point i-1 and the next
            // run starts from that same point, so consecutive lines share endpoints.
            for (int i = 2; i < allpoints.Count; i++)
            {
                var vector = allpoints[i];
                if (!IsPointsInSameDirection(startPoint.Position, lastPos, vector))
                {
                    var line = new KeyMotionLine(startPoint, new KeyMotionPoint(lastPos, i - 1));
                    lines.Add(line);
                    startPoint = line.EndPoint;
                }
                lastPos = vector;
            }
            // The last run always ends at the final target, so the result holds at least one line.
            var line0 = new KeyMotionLine(startPoint, new KeyMotionPoint(lastPos, allpoints.Count-1));
            lines.Add(line0);
            return lines;
        }
    }
}
