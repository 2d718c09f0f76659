/*
 * Flattens simulated path procedures into one ordered list of simulation targets, then fills that
 * list with interpolated poses. AddInPoints(SimPathProcedure) is called once per procedure. For
 * each move instruction it stamps every present target with the procedure number, a running global
 * index and an index within the procedure, then records the target in InPoints, ShowPoints and a
 * PathNode for that procedure. Interpolate is then driven index by index over InPoints, inserting
 * and removing entries, so any index a caller holds shifts as it runs. The counters carry over
 * between AddInPoints calls and restart only after Clear or ResetCount.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;

/*
 * This class is used to update the gui during an simulation
 */
namespace DRAVEVIO.Robotics.Process.Simulation
{
	public class SimOperationData
	{
		/// <summary>
		/// Working list in motion order: real targets appended by AddTarget plus interpolated poses
		/// that Interpolate inserts between them.
		/// </summary>
		public List<SimTarget>        InPoints    = null;
		/// <summary>
		/// Holds only the EditPoints added through AddInPoints and never interpolated poses;
		/// Simulation.Reset walks this list.
		/// </summary>
		public List<EditPoint>        ShowPoints  = null;
        /// <summary>
        /// One node per added procedure, each holding that procedure's EditPoints in instruction
        /// order.
        /// </summary>
        public List<PathNode>         PathNodes   = null;
        public int CurrentIndex;

		/// <summary>
		/// Max distance from one position to the other
		/// </summary>
		public double MaxDistPos = 0.02;
        /// <summary>
        /// Passed together with MaxDistPos to every Interpolater built in Interpolate.
        /// </summary>
        public double MaxDistOri = 0.02;

        /// <summary>
        /// Running count over all targets of all procedures, written to EditPoint.totalIndex.
        /// </summary>
        private int _pointCount = 0;
        /// <summary>
        /// Number of procedures added so far; it becomes the pathindex of every target of the next
        /// procedure.
        /// </summary>
        private int _pathcount = 0;

        public SimOperationData()
		{
            ResetCount();
			InPoints   = new List<SimTarget>();
			ShowPoints = new List<EditPoint>();
            PathNodes  = new List<PathNode>();
        }

        public void Clear()
        {
            // Empties the counters, both flat lists and each node's own Points list before
            // dropping the nodes themselves.
            ResetCount();
            InPoints.Clear();
			ShowPoints.Clear();
            foreach (var node in PathNodes)
                node.Points.Clear();
            PathNodes.Clear();
        }

        public void ResetCount()
        {
            _pointCount = 0;
            _pathcount = 0;
        }

        // Initialize the error type of each target
        public static ErrorType initErrorType(MotionErrorType type)
        {
            // Gives a target its starting state. No motion error yields NotReady rather than None,
            // so the target counts as not yet simulated. Values not listed become Other.
            var result = ErrorType.NotReady;
            switch (type)
            {
                case MotionErrorType.None:
                    result = ErrorType.NotReady;
                    break;
                case MotionErrorType.OutsideReach:
                    result = ErrorType.OutsideReach;
                    break;
                case MotionErrorType.OutOfRange:
                    result = ErrorType.OutOfRange;
                    break;
                case MotionErrorType.Singularity:
                    result = ErrorType.Singularity;
                    break;
                case MotionErrorType.WristFlip:
                    result = ErrorType.WristFlip;
                    break;
                case MotionErrorType.LargeJointChange:
                    result = ErrorType.LargeJointChange;
                    break;
                case MotionErrorType.Collision:
                    result = ErrorType.Collision;
                    break;
                default:
                    result = ErrorType.Other;
                    break;
            }
            return result;
        }

        /// <summary>
        /// The to flag matters only for Circular: the circle point (to false) becomes Circular and
        /// the to point (to true) becomes CircularTo. Unknown motion types fall back to Linear.
        /// </summary>
        private SimMoveType TransType(MotionType type, bool to)
        {
            SimMoveType mtype;
            switch (type)
            {
                case MotionType.Joint:
                    mtype = SimMoveType.Joint;
                    break;
                case MotionType.Linear:
                    mtype = SimMoveType.Linear;
                    break;
                case MotionType.Circular:
                    if (to)
                        mtype = SimMoveType.CircularTo;
                    else
                        mtype = SimMoveType.Circular;
                    break;
                default:
                    mtype = SimMoveType.Linear;
                    break;
            }
            return mtype;
        }

        /// <summary>
        /// Add points for a move instruction in some path procedure
        /// </summary>
        /// <param name="ins"></param>
        /// <param name="node"></param>
        private void AddInPoints(SimMoveInstruction ins, PathNode node, ref int index)
        {
            // Target1 holds the circle point and Target2 the to point, as SimPathProcedure fills
            // them; a move without a circle point adds only Target2. Example: with index 4 and
            // _pointCount 10, a circular move gets pointindex 4 and 5 and totalIndex 10 and 11.
            if (ins.Target1 != null)
            {
                EditPoint target = ins.Target1;
                target.pathindex = _pathcount;
                target.totalIndex = _pointCount++;
                target.pointindex = index++;
                target.mError = initErrorType(target.Intype);
                // This must be set before AddTarget, which copies point.motionType into the new
                // SimTarget.
                target.motionType = TransType(ins.MotionType, false);
                // AddTarget also sets OpPoint, linking the EditPoint to its entry in InPoints.
                AddTarget(target);
                ShowPoints.Add(target);
                node.Points.Add(target);
            }

            if (ins.Target2 != null)
            {
                EditPoint target = ins.Target2;
                target.pathindex = _pathcount;
                target.totalIndex = _pointCount++;
                target.pointindex = index++;
                target.mError = initErrorType(target.Intype);
                target.motionType = TransType(ins.MotionType, true);
                AddTarget(target);
                ShowPoints.Add(target);
                node.Points.Add(target);
            }
        }

        /// <summary>
        /// Add points for the path list in SimCurrentPath
        /// </summary>
        public void AddInPoints(SimPathProcedure path)
        {
            // The local index restarts at 0, so pointindex counts within this procedure, while
            // _pointCount keeps running across procedures.
            PathNode node = new PathNode();
            node.Title = path.Name;
            int index = 0;
            foreach (SimMoveInstruction ins in path.Instructions)
                AddInPoints(ins, node, ref index);

            // This is incremented only after every target has taken the old value, so the first
            // procedure's targets get pathindex 0.
            _pathcount++;
            PathNodes.Add(node);
        }

        /// <summary>
        /// Interpolate at the index point, if can't, return the next index
        /// </summary>
        /// <param name="index"> It should be a valid index</param>
        public int Interpolate(int index)
        {
            // Index 0 has no predecessor to interpolate from, so it is skipped by returning 1.
            if (index == 0)
                return 1;
            // InterpolateFlag marks entries already handled. Interpolated entries are created with
            // it set, so calling Interpolate on them only advances.
            if (InPoints[index].InterpolateFlag == true)  // if interpolated, return the next target
                return index = index + 1;              // index was changed
            else
                InPoints[index].InterpolateFlag = true; // for the fly point

            // The segment starts at the pose of the previous entry's EditPoint.
            var mat1 = InPoints[index - 1].EditPoint.MatInWobj0;
            if (InPoints[index].motionType == SimMoveType.Circular)
            {
                // An arc needs a following CircularTo entry as its end. Without one, the entry is
                // left unchanged and the next index is returned.
                if (index == InPoints.Count - 1 || InPoints[index + 1].motionType != SimMoveType.CircularTo)
                {
                    index++;
                    return index;
                }

                var mat2 = InPoints[index].EditPoint.MatInWobj0;
                var mat3 = InPoints[index + 1].EditPoint.MatInWobj0;
                // The arc runs through the previous pose, the circle point and the end point; the
                // loop below inserts only elements 1 to Count-2 of the result.
                var interpolates = new Interpolater(mat1, mat2, mat3, MaxDistPos, MaxDistOri);

                // distinguish the original list and the button to target list by the circular point
                var originalCirc = InPoints[index].EditPoint;
                var buttonCirc = InPoints[index + 1].EditPoint;
                var circTarget = InPoints[index];
                // remove the original circular point
                if (interpolates.Count >= 3)
                {
                    // With at least three poses, the circle entry is removed and index steps back
                    // to the start entry, so the inserted poses land between the start and end
                    // entries. Example: index 5 with five poses removes entry 5, sets index to 4,
                    // inserts at 5, 6 and 7, and pushes the end entry to 8.
                    InPoints.Remove(InPoints[index]);
                    index--;
                }

                // The interpolated pose closest in position to the original circle point takes
                // over that point's role.
                int originalCircIndex = GetCircularPointIndexInInterpolation(interpolates, originalCirc.MatInWobj0);

                for (int i = 1; i < interpolates.Count - 1; ++i)
                {
                    var ipoint = interpolates[i];
                    var ev = originalCirc;

                    // Every inserted pose links to the circle EditPoint and takes the circle
                    // entry's motion type, Circular.
                    var trg = InsertTarget(ipoint, circTarget, ev, index + i);
                    // The closest pose becomes the EditPoint's OpPoint and is marked not
                    // interpolated, so DeleteInterpolatedPoints keeps it.
                    if (i == originalCircIndex)
                    {
                        ev.OpPoint = trg;
                        trg.IsInterpolated = false;
                    }
                }
                // Continuing the example, index goes from 4 to 7 and the final increment returns
                // 8, the CircularTo entry.
                index += interpolates.Count - 2;
            }
            else if (InPoints[index].motionType == SimMoveType.Linear)
            {
                var mat2 = InPoints[index].EditPoint.MatInWobj0;
                // Linear segment from the previous EditPoint to this one. Poses are inserted in
                // front of the current entry at index+i-1. Example: index 3 with four poses
                // inserts at 3 and 4, pushes the end entry to 5 and returns 6.
                var interpolates = new Interpolater(mat1, mat2, MaxDistPos, MaxDistOri);
                for (int i = 1; i < interpolates.Count - 1; ++i)
                {
                    var ipoint = interpolates[i];

                    // Inserted poses carry this entry's EditPoint, so DeleteInterpolatedPoints for
                    // that point finds them.
                    InsertTarget(ipoint, InPoints[index], InPoints[index].EditPoint, index + i - 1);
                }
                index += interpolates.Count - 2;
            }
            // This is the index the caller should handle next.
            index++;
            return index;
        }

        /// <summary>
        /// Dist can only be positional...
        /// </summary>
        private int GetCircularPointIndexInInterpolation(Interpolater list, Matrix4 circ)
        {
            // Only translation distance counts; orientation is ignored.
            var dists = new List<double>();
            foreach (var mat in list)
                dists.Add((mat.Translation - circ.Translation).Length());

            // If no distance is below 100, minDist stays 100, IndexOf finds no match and the
            // result is -1.
            double minDist = 100;
            foreach (var i in dists)
                if (i < minDist) minDist = i;

            // On ties the first closest pose wins, since IndexOf returns the first match.
            return dists.IndexOf(minDist);
        }

        /// <summary>
        /// When insert or update a target, delete all the previous interpolated points
        /// </summary>
        public void DeleteInterpolatedPoints(EditPoint point)
        {
            // Walks backwards so removals do not shift the entries still to be visited.
            for (int index = InPoints.Count - 1; index >= 0; --index)
            {
                SimTarget target = InPoints[index];

                // Only interpolated entries linked to this EditPoint are removed; the point's own
                // entry and the pose chosen for a circle point have IsInterpolated false and
                // remain.
                var ok = target.EditPoint == point && target.IsInterpolated == true;
                if (ok)
                    InPoints.Remove(target);
            }
        }

        /// <summary>
        /// Add target for left point, Intype and Index has been initialized, so we use them directly
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private SimTarget AddTarget(EditPoint point)
        {
            // Builds a non-interpolated entry from the EditPoint's pose, error, joints and
            // external axes, then appends it.
            SimTarget target = new SimTarget(point.motionType, point);
            target.CurrMatrix = point.MatInWobj0;
            target.ErrorType = point.Intype;
            target.Joints = point.Joints;
            target.ExAngles = point.ExAngles;
            target.ExFlags = point.ExFlags;
            target.IsInterpolated = false;
            point.OpPoint = target;

            InPoints.Add(target);
            return target;
        }

        /// <summary>
        /// Same as AddTarget, but inserts at a given position and clears InterpolateFlag so that
        /// Interpolate handles the entry.
        /// </summary>
        private SimTarget InsertTarget(EditPoint point, int index)
        {
            SimTarget target = new SimTarget(point.motionType, point);
            target.CurrMatrix = point.MatInWobj0;
            target.ErrorType = point.Intype;
            target.Joints = point.Joints;
            target.ExAngles = point.ExAngles;
            target.ExFlags = point.ExFlags;
            target.InterpolateFlag = false;
            target.IsInterpolated = false;
            point.OpPoint = target;

            InPoints.Insert(index, target);
            return target;
        }

        private SimTarget InsertTarget(Matrix4 mat, SimTarget topoint, EditPoint edit, int index)
        {
            // The pose comes from the interpolation, the motion type from topoint, and the
            // EditPoint link and external angles from edit; joints are not copied. Both flags are
            // set, so Interpolate skips the entry and DeleteInterpolatedPoints can remove it.
            SimTarget target = new SimTarget(topoint.motionType, edit);
            target.CurrMatrix = mat;
            target.InterpolateFlag = true;
            target.IsInterpolated = true;
            target.ExAngles = edit.ExAngles;

            InPoints.Insert(index, target);
            return target;
        }
    }
}
