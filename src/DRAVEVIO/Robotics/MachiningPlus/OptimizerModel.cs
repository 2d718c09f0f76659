/*
 * Searches, for a path of robot targets, a rotation about each target's own Z axis that keeps the
 * whole path reachable. Optimizer rotates copies of the targets through an angle range. At each
 * angle it asks the path-configuration tool for a motion error, measured against the previous
 * target at its chosen angle, and fills a grid with one row per target and one cell per angle; on
 * the first run it also marks the cells from which a route continues to the next target.
 * GetRecommend reads that grid to suggest offsets, UpdateWithOffsets re-solves only rows whose
 * predecessor's offset changed, and ConfirmDatas writes the chosen rotations, joints and error
 * states back into the caller's targets. Optimizer must run before the offset, grid and joint
 * methods, since they divide by its step and index its grid.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.Process.Simulation;
using DRAVEVIO.Robotics.AppFx;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
using System.Drawing;
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
namespace DRAVEVIO.Robotics.MachiningPlus {
    using Math = System.Math;
    /// <summary>
    /// Offsets in _zOffSets and its sibling lists are angle indices, so an offset k means a
    /// rotation of k times step degrees. _errors[i][y] holds target i at index y plus the lowest
    /// index, so with step 5 and a range of -30 to 30 each row has 13 cells and offset 0 sits at
    /// cell 6.
    /// </summary>
    class OptimizerModel {
        /// <summary>
        /// Receives the percent done after each recalculated row, as row index times 100 over the
        /// target count, so the last of 10 rows reports 90 and 100 is never sent.
        /// </summary>
        public Action<int> ReportProgress;
        /// <summary>
        /// Optimizer rotates and restores these copies; _confirmedTargets is the caller's own list
        /// and is changed only by ConfirmDatas.
        /// </summary>
        private List<RobotTarget> _tempTargets;
        private List<RobotTarget> _confirmedTargets;

        /// <summary>
        /// Offsets last written into the confirmed targets; ConfirmDatas rotates each target by the
        /// difference between these and the current ones.
        /// </summary>
        private List<int> _zConfirmedOffSets;
        private List<int> _zOffSets;
        /// <summary>
        /// Offsets from the previous UpdateWithOffsets; an incremental Optimizer recalculates row i
        /// only when entry i-1 here differs from the current one.
        /// </summary>
        private List<int> _lastZOffSets;

        /// <summary>
        /// Set after the first run, so later runs skip the collision test and carry IsCollision
        /// over from the old grid.
        /// </summary>
        private bool _isCollisionChecked = false;
        /// <summary>
        /// After the first run, connectivity flags are copied forward instead of being rebuilt by
        /// initCourse.
        /// </summary>
        private bool _hasOptimized = false;
        private List<List<CellItem>> _errors;
        /// <summary>
        /// Null until the first Optimizer run.
        /// </summary>
        public List<List<CellItem>> CurErrors { get { return _errors; } }
        private bool _canceled = false;
        private RobotCollisionDetector _collisionDetector;
        private bool _checkCollision = true;
        private int _step;
        /// <summary>
        /// Angle bounds in degrees, rounded toward zero to a multiple of _step by integer division:
        /// a min of -32 with step 5 gives -30.
        /// </summary>
        private int _zAngleMin;
        private int _zAngleMax;

        private List<CAMOperation> _operations;

        public int TargetCount {
            get { if (_tempTargets == null) { return 0; } return _tempTargets.Count; }
        }

        /// <summary>
        /// Every offset starts at 0, meaning unrotated. Building the collision detector here may
        /// add a collision set to the active station.
        /// </summary>
        public OptimizerModel(List<RobotTarget> targets, List<CAMOperation> ops) {
            _tempTargets = cloneTargets(targets);
            _confirmedTargets = targets;
            int len = targets.Count;

            _zConfirmedOffSets = new List<int>();
            _zOffSets = new List<int>();
            _lastZOffSets = new List<int>();

            for (int i = 0; i < len; i++) {
                _zConfirmedOffSets.Add(0);
                _zOffSets.Add(0);
                _lastZOffSets.Add(0);
            }

            _operations = ops;
            _collisionDetector = CreateCollistionDetector();
            _errors = null;
        }

        /// <summary>
        /// Runs a breadth-first sweep from every cell of the first row. Each wave holds the
        /// distinct traversable cells of the next row that a cell of the current wave can step to,
        /// at the same index or one up or down. A cell with such a step, or a reached last-row
        /// cell, is marked connected. The sweep ends on an empty wave, at the latest after the last
        /// row.
        /// </summary>
        private void initCourse() {
            List<CellItem> curRoads = _errors[0];
            List<CellItem> nextRoads;

            while (curRoads.Count > 0) {
                nextRoads = new List<CellItem>();
                foreach (CellItem item in curRoads) {
                    List<CellItem> roads = hasNextRoad(item);
                    if (roads != null) {
                        item.IsConnected = true;
                        foreach (CellItem tt in roads) {
                            if (!nextRoads.Contains(tt)) {
                                nextRoads.Add(tt);
                            }
                        }
                    }
                    item.HasChecked = true;
                }
                curRoads = nextRoads;
            }

            // A second pass walks the rows from last to first and clears IsConnected on any marked
            // cell for which hasNextRoad now returns null.
            for (int i = _zOffSets.Count - 1; i >= 0; i--) {
                foreach (CellItem item in _errors[i]) {
                    if (item.IsConnected) {
                        List<CellItem> roads = hasNextRoad(item);
                        if (roads == null) {
                            item.IsConnected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each target, reads the joints of the cell at its current offset and scales each one
        /// to its place within that joint's limits: limits of -180 to 180 and a value of 90 give
        /// 0.75. A joint with no reported limit keeps 0 and 0, and the double division then yields
        /// NaN or infinity instead of throwing.
        /// </summary>
        public List<JointPrecent> GetJointPrecents() {
            Mechanism mechanism = Station.ActiveStation.ActiveTask.Mechanism;

            double j1Max = 0;
            double j1Min = 0;
            double j2Max = 0;
            double j2Min = 0;
            double j3Max = 0;
            double j3Min = 0;
            double j4Max = 0;
            double j4Min = 0;
            double j5Max = 0;
            double j5Min = 0;
            double j6Max = 0;
            double j6Min = 0;

            double[] min, max;
            mechanism.GetJointLimits(out min, out max);
            if (min.Length > 0) {
                j1Max = max[0];
                j1Min = min[0];
            }
            if (min.Length > 1) {
                j2Max = max[1];
                j2Min = min[1];
            }
            if (min.Length > 2) {
                j3Max = max[2];
                j3Min = min[2];
            }
            if (min.Length > 3) {
                j4Max = max[3];
                j4Min = min[3];
            }
            if (min.Length > 4) {
                j5Max = max[4];
                j5Min = min[4];
            }
            if (min.Length > 5) {
                j6Max = max[5];
                j6Min = min[5];
            }
            List<JointPrecent> list = new List<JointPrecent>();
            // Turns an offset into a zero-based cell index, as elsewhere: offset -2 with lowest
            // index -6 reads cell 4.
            int minAngleIndex = _zAngleMin / _step;
            for (int i = 0; i < TargetCount; i++) {
                CellItem item = _errors[i][_zOffSets[i] - minAngleIndex];

                JointPrecent precent = new JointPrecent();
                precent.J1Pre = (item.Joints[0] - j1Min) / (j1Max - j1Min);
                precent.J1Value = item.Joints[0];
                precent.J2Pre = (item.Joints[1] - j2Min) / (j2Max - j2Min);
                precent.J2Value = item.Joints[1];
                precent.J3Pre = (item.Joints[2] - j3Min) / (j3Max - j3Min);
                precent.J3Value = item.Joints[2];
                precent.J4Pre = (item.Joints[3] - j4Min) / (j4Max - j4Min);
                precent.J4Value = item.Joints[3];
                precent.J5Pre = (item.Joints[4] - j5Min) / (j5Max - j5Min);
                precent.J5Value = item.Joints[4];
                precent.J6Pre = (item.Joints[5] - j6Min) / (j6Max - j6Min);
                precent.J6Value = item.Joints[5];

                list.Add(precent);
            }
            return list;
        }

        /// <summary>
        /// Returns null for positions outside the grid, so hasNextRoad can probe past the edges.
        /// The row length comes from the stored bounds, so with -30 to 30 and step 5, y runs from 0
        /// to 12.
        /// </summary>
        private CellItem getItem(int x, int y) {
            if (x < 0) { return null; }
            if (x >= _zOffSets.Count) { return null; }
            if (y < 0) { return null; }
            if (y >= _zAngleMax / _step - _zAngleMin / _step + 1) { return null; }
            return _errors[x][y];
        }

        /// <summary>
        /// Has three kinds of result. It gives null when the cell is not traversable or has no
        /// traversable neighbour. It gives an empty list in the last row, where no neighbour exists
        /// at all. Otherwise it gives the traversable next-row cells at y+1, y and y-1. initCourse
        /// treats the empty list as success, which is how last-row cells count as connected.
        /// </summary>
        private List<CellItem> hasNextRoad(CellItem item) {
            if (!item.CanCourse()) { return null; }
            List<CellItem> roads = new List<CellItem>();
            CellItem item1 = getItem(item.XInMatrix + 1, item.YInMatrix + 1);
            CellItem item2 = getItem(item.XInMatrix + 1, item.YInMatrix);
            CellItem item3 = getItem(item.XInMatrix + 1, item.YInMatrix - 1);
            if (item1 == null && item2 == null && item3 == null) { return roads; }
            if (item1 != null && item1.CanCourse()) { roads.Add(item1); }
            if (item2 != null && item2.CanCourse()) { roads.Add(item2); }
            if (item3 != null && item3.CanCourse()) { roads.Add(item3); }
            if (roads.Count == 0) { return null; }
            return roads;
        }

        /// <summary>
        /// Reuses the station's collision set with this name, or creates and registers one. It then
        /// builds the detector for the active mechanism plus the configured external axes.
        /// </summary>
        private RobotCollisionDetector CreateCollistionDetector() {
            Mechanism mec = Station.ActiveStation.ActiveTask.Mechanism;
            RsMechanicalUnit[] exaxis = CAMSetup.Instance.StationSettings.ExAxisList;

            CollisionSet toolCollisionSet = null;
            string CollisionSetName = "CollisionSet";
            foreach (CollisionSet cs in Station.ActiveStation.CollisionSets) {
                if (cs.Name == CollisionSetName) {
                    toolCollisionSet = cs;
                    break;
                }
            }

            if (toolCollisionSet == null) {
                toolCollisionSet = new CollisionSet();
                toolCollisionSet.Name = CollisionSetName;
                Station.ActiveStation.CollisionSets.Add(toolCollisionSet);
            }
            return new RobotCollisionDetector(mec, exaxis, toolCollisionSet);
        }

        /// <summary>
        /// Each target's OperationIndex must be a valid index into the operation list given to the
        /// constructor.
        /// </summary>
        private PathConvertSettings getConvertSetting(RobotTarget target) {
            return _operations[target.OperationIndex].GetPathConvertSetting();
        }

        /// <summary>
        /// Each caller target is rotated only by the change since the last confirm: a confirmed
        /// offset of 2, a current offset of 5 and step 5 turn it by 15 degrees. Its
        /// active-workobject matrix, error type, collision flag and joints then come from the grid
        /// cell at the current offset. Afterwards, the current offsets become the confirmed ones.
        /// </summary>
        public void ConfirmDatas() {
            for (int i = 0; i < _confirmedTargets.Count; i++) {
                int minAngleIndex = _zAngleMin / _step;

                RobotTarget target = _confirmedTargets[i];

                int rotateZ = (-_zConfirmedOffSets[i] + _zOffSets[i]) * _step;
                TargetOptimizer.RotateMatrixLocal(ref target.MatInWobj0, Axis.Z, rotateZ * Math.PI / 180.0);
                target.UpdateMatInActiveWobj(target.MatInWobj0, getConvertSetting(target));

                CellItem item = _errors[i][_zOffSets[i] - minAngleIndex];
                target.ErrorType = item.ErrorType;
                target.Collision = item.IsCollision;

                target.Joints[0] = item.Joints[0];
                target.Joints[1] = item.Joints[1];
                target.Joints[2] = item.Joints[2];
                target.Joints[3] = item.Joints[3];
                target.Joints[4] = item.Joints[4];
                target.Joints[5] = item.Joints[5];
            }
            _zConfirmedOffSets = CloneOffsets(_zOffSets);
        }

        /// <summary>
        /// Runs an incremental Optimizer with the given offsets, so only rows whose predecessor
        /// moved are recalculated, then records those offsets as the last ones. If the run is
        /// cancelled, both the current and the last offsets return to their values before the call,
        /// and the grid is left unchanged.
        /// </summary>
        public void UpdateWithOffsets(List<int> offsets, int step, int min, int max) {
            List<int> lastOffset = _zOffSets;
            List<int> lastLastOffset = _lastZOffSets;
            bool ret = true;
            _zOffSets = CloneOffsets(offsets);
            ret = Optimizer(step, min, max,false);
            _lastZOffSets = CloneOffsets(offsets);

            if (!ret) {
                _zOffSets = CloneOffsets(lastOffset);
                _lastZOffSets = CloneOffsets(lastLastOffset);
            }
        }
        /// <summary>
        /// Reverts the current offsets to those given to the previous UpdateWithOffsets, without
        /// touching the grid.
        /// </summary>
        public void SetToLast() {

            _zOffSets = CloneOffsets(_lastZOffSets);
        }

        /// <summary>
        /// Takes effect at the start of Optimizer's next row; the Application.DoEvents calls let a
        /// UI event reach this during a run.
        /// </summary>
        public void CancelOptimizer() {
            _canceled = true;
        }

        /// <summary>
        /// Returns false if cancelled, leaving _errors as it was; otherwise it replaces the grid
        /// and returns true. When forceUpdate is false, row 0 and every row whose previous target
        /// kept its offset are reused from the old grid, so that grid must have the same target
        /// count and angle range.
        /// </summary>
        public bool Optimizer(int step, int min, int max, bool forceUpdate) {
            _step = step;
            _zAngleMin = min / step * step;
            _zAngleMax = max / step * step;
            _canceled = false;

            // The first run has no grid to reuse, so it computes every row.
            if (!_hasOptimized) { forceUpdate = true; }

            int lastOpIndex = -1;
            List<List<CellItem>> curErrors = new List<List<CellItem>>();
            TargetConfiguration robotPathTool = null;

            for (int i = 0; i < _tempTargets.Count; i++) {
                if (_canceled) {
                    curErrors = _errors;
                    return false;
                }
                bool needOp = true;
                if (!forceUpdate) {
                    if (i > 0) {
                        if (_lastZOffSets[i - 1] == _zOffSets[i - 1]) {
                            needOp = false;
                        }
                    }
                    else { needOp = false; }

                }
                if (!needOp) {
                    curErrors.Add(_errors[i]);
                    continue;
                }

                RobotTarget cur = _tempTargets[i];
                // A new configuration tool is prepared whenever the operation changes, since
                // conversion settings are per operation; consecutive targets of one operation
                // share one tool.
                if (lastOpIndex != cur.OperationIndex) {
                    lastOpIndex = cur.OperationIndex;
                    robotPathTool = new TargetConfiguration();
                    robotPathTool.PrepareCalculation(getConvertSetting(cur));
                }

                RobotTarget pre = null;
                Matrix4 oldMat = Matrix4.Identity;
                // The previous target is turned to its current offset and solved first, so the
                // current target is evaluated against that chosen angle. Its matrix is restored
                // after the row.
                if (i > 0) {
                    RobotTarget pre2;
                    pre2 = null;
                    pre = _tempTargets[i - 1];
                    if (i > 1) { pre2 = _tempTargets[i - 2]; }
                    oldMat = pre.MatInWobj0;
                    TargetOptimizer.RotateMatrixLocal(ref pre.MatInWobj0, Axis.Z, _zOffSets[i - 1] * step * Math.PI / 180.0);
                    robotPathTool.CalculateSolution(pre, pre2);
                }

                Matrix4 oldMat1 = cur.MatInWobj0;
                List<CellItem> jErrors = new List<CellItem>();
                int minAngleIndex = min / step;
                int maxAngleIndex = max / step;

                double lastStep = 0;
                // Rotations accumulate: each pass turns the target by the difference from the
                // angle already applied. With step 5 and min -30, the first pass turns -30 degrees
                // and each later pass turns 5 more; the original matrix is put back after the
                // loop.
                for (int j = minAngleIndex; j <= maxAngleIndex; j++) {
                    // Pumps pending window messages, so the UI, including a cancel request, is
                    // served during long rows.
                    Application.DoEvents();

                    int jj = j * step;
                    TargetOptimizer.RotateMatrixLocal(ref cur.MatInWobj0, Axis.Z, (-lastStep + jj) * Math.PI / 180.0);
                    lastStep = jj;

                    // cur.Joints is read right after this call, as the solve for this angle leaves
                    // it.
                    CellItem oneError = checkError(robotPathTool, cur, pre);
                    // The first target has no predecessor, so a dynamic error is not held against
                    // it.
                    if (i == 0 && oneError.IsdynamicError) { oneError.ErrorType = MotionErrorType.NoError; }
                    oneError.XInMatrix = i;
                    oneError.YInMatrix = j - minAngleIndex;
                    oneError.Joints[0] = cur.Joints[0];
                    oneError.Joints[1] = cur.Joints[1];
                    oneError.Joints[2] = cur.Joints[2];
                    oneError.Joints[3] = cur.Joints[3];
                    oneError.Joints[4] = cur.Joints[4];
                    oneError.Joints[5] = cur.Joints[5];

                    // Connectivity and collision flags come from the cell at the same position in
                    // the old grid, since initCourse and the collision test run only once.
                    if (_hasOptimized) {
                        oneError.IsConnected = _errors[oneError.XInMatrix][oneError.YInMatrix].IsConnected;
                        oneError.HasChecked = _errors[oneError.XInMatrix][oneError.YInMatrix].HasChecked;
                        oneError.IsCollision = _errors[oneError.XInMatrix][oneError.YInMatrix].IsCollision;
                    }

                    jErrors.Add(oneError);
                }
                cur.MatInWobj0 = oldMat1;
                if (pre != null) { pre.MatInWobj0 = oldMat; }

                if (ReportProgress != null) {
                    ReportProgress(i * 100 / _tempTargets.Count);
                }
                curErrors.Add(jErrors);
            }
            if (_checkCollision) { _isCollisionChecked = true; }
            _errors = curErrors;
            // Only the first completed run builds connectivity; later runs keep the flags that
            // were carried over.
            if (!_hasOptimized) {
                initCourse();
                _hasOptimized = true;
            }
            return true;
        }

        /// <summary>
        /// Returns a separate list, so callers cannot change the model's offsets through it.
        /// </summary>
        public List<int> GetCurOffsets() {
            return CloneOffsets(_zOffSets);
        }

        /// <summary>
        /// Needs a grid; _errors is null before the first Optimizer run.
        /// </summary>
        public bool HasConnected() {
            foreach (List<CellItem> items in _errors) {
                foreach (CellItem item in items) {
                    if (item.IsConnected) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Suggests waypoints as points of a one-based target number and an offset index. If one
        /// angle index is connected across every row, it gives three points at the first, middle
        /// and last target that share that index. Otherwise, five sample rows each get the middle
        /// of the connected run nearest the zero offset, or 0 when the row has none. With no
        /// connected cell anywhere, the list is empty.
        /// </summary>
        public List<Point> GetRecommend() {
            List<Point> points = new List<Point>();
            if (!HasConnected()) { return points; }

            bool ok;
            int lineIndex = getConnectedLine(out ok);
            if (!ok) {
                // Small counts yield out-of-range or repeated samples. With 3 targets the numbers
                // are 1, 0, 1, 2 and 3; number 0 maps to row -1, which findMidConnectedInCells
                // rejects, giving the point (0, 0).
                int[] indices = new int[] { 1, TargetCount / 4, TargetCount * 2 / 4, TargetCount * 3 / 4, TargetCount };

                foreach (int i in indices) {
                    bool found;
                    int angle = findMidConnectedInCells(i - 1, out found);
                    if (!found) { angle = 0; }
                    points.Add(new Point(i, angle));
                }

            }
            else {
                points.Add(new Point(1, lineIndex));
                points.Add(new Point(TargetCount / 2, lineIndex));
                points.Add(new Point(TargetCount, lineIndex));
            }

            return points;
        }

        /// <summary>
        /// Returns, as an offset index, the midpoint of the connected run around the zero-offset
        /// cell. Failing that, it returns the nearer of the midpoints of the first runs below and
        /// above that cell, with ties going above. With 13 cells, center 6 and runs at 1-2 and
        /// 9-12, the mid below (1) is 5 away and the mid above (10) is 4 away, so 4 is returned. ok
        /// is false for an invalid row or a row with no connected cell.
        /// </summary>
        private int findMidConnectedInCells(int x, out bool ok) {
            ok = true;
            if (x < 0 || x >= TargetCount) { ok = false; return -1; }
            List<CellItem> cells = _errors[x];
            // The zero-offset cell, since cell y holds index y plus the lowest index: a lowest
            // index of -6 puts it at 6.
            int center = -(_zAngleMin / _step);

            if (cells[center].IsConnected) {
                // getFirst gives -1 when no gap lies above, which makes -2, meaning the run
                // reaches the last cell.
                int runEnd = getFirst(cells, center, 1, false) - 1;
                if (runEnd == -2) { runEnd = cells.Count - 1; }
                int runStart = getFirst(cells, center, -1, false) + 1;
                if (runStart == -1) { runStart = 0; }
                return (runEnd + runStart) / 2 - center;
            }

            int start1 = getFirst(cells, center, -1, true);
            // end1 is the lower end of that run. When the run reaches cell 0, getFirst gives -1
            // and end1 becomes 0.
            int end1 = getFirst(cells, start1, -1, false) + 1;
            int start2 = getFirst(cells, center, 1, true);
            int end2 = getFirst(cells, start2, 1, false) - 1;
            // A run above that reaches the row end ends at the last cell; no run above gives -1.
            if (end2 < -1) { end2 = start2 > -1 ? cells.Count - 1 : -1; }

            var midAbove = (end2 + start2) / 2;
            var midBelow = (start1 + end1) / 2;

            if (start1 > -1 && end2 > -1) {
                if ((Math.Abs(midAbove - center)) > (Math.Abs(midBelow - center))) { return midBelow - center; }
                return midAbove - center;
            }
            else if (start1 == -1 && end2 > -1) {
                return midAbove - center;
            }
            else if (start1 > -1 && end2 == -1) {
                return midBelow - center;
            }
            ok = false;
            return 0;
        }

        /// <summary>
        /// Steps from start by direction (+1 or -1) to the first cell whose IsConnected equals
        /// connected. The start cell itself is excluded, and -1 means none was found before the
        /// edge.
        /// </summary>
        private int getFirst(List<CellItem> items, int start, int direction, bool connected) {
            if (start < 0 || start >= items.Count) { return -1; }
            int index = start + direction;
            while (index >= 0 && index < items.Count) {
                if (items[index].IsConnected == connected) { break; }
                index += direction;
            }
            if (index < 0 || index >= items.Count) { return -1; }
            return index;
        }

        /// <summary>
        /// Tries rows outward from the zero offset, alternating +count and -count, and returns the
        /// offset of the first row that is connected in every target. With indices -6 to 6, it
        /// gives up at count 7 with ok false; rows beyond the grid simply fail checkLine.
        /// </summary>
        private int getConnectedLine(out bool ok) {
            int count = 0;
            ok = true;
            while (true) {
                int length;
                bool yes = checkLine(-(_zAngleMin / _step) + count, 0, out length);
                if (yes) {
                    return count;
                }
                yes = checkLine(-(_zAngleMin / _step) - count, 0, out length);
                if (yes) {
                    return -count;
                }
                // Stops only once both sides are past their bounds, so an asymmetric range keeps
                // probing the longer side.
                if (count > _zAngleMax / _step && (-count) < (_zAngleMin / _step)) {
                    ok = false;
                    return -1;
                }
                count++;
            }
        }

        /// <summary>
        /// length is the number of consecutive connected cells from column start. The row passes
        /// only if that run reaches the last column, so 3 connected columns out of 10 give false
        /// with a length of 3.
        /// </summary>
        private bool checkLine(int yIndex, int start, out int length) {
            length = -1;
            int count = start;
            while (count >= 0 && count < _errors.Count) {
                List<CellItem> items = _errors[count];
                if (yIndex >= 0 && yIndex < items.Count) {
                    CellItem item = items[yIndex];
                    if (!item.IsConnected) {
                        length = count - start;
                        return false;
                    }
                }
                else {
                    length = count - start;
                    return false;
                }
                count++;
            }

            length = count - start;
            return true;
        }

        /// <summary>
        /// Runs the collision test only on the first run, only for an error-free solution, only
        /// when a detector exists and only when the first joint is above the shown threshold; later
        /// runs take IsCollision from the old grid instead.
        /// </summary>
        private CellItem checkError(TargetConfiguration robotPathTool, RobotTarget cur, RobotTarget pre) {
            MotionErrorType errorType = robotPathTool.CalculateSolution(cur, pre);
            CellItem ret = new CellItem();
            ret.ErrorType = errorType;
            if (_checkCollision && !_isCollisionChecked &&
                errorType == MotionErrorType.NoError &&
                _collisionDetector != null && cur.Joints[0] > -900000000) {
                if (_collisionDetector.JumpWithCheck(cur.DoubleJoints(), cur.ExAxisValues)) {
                    ret.IsCollision = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Copies both list levels, so the result shares no list with the input; null gives null.
        /// </summary>
        private List<List<MotionErrorType>> cloneErrors(List<List<MotionErrorType>> list) {
            if (list == null) { return null; }
            List<List<MotionErrorType>> ret = new List<List<MotionErrorType>>();
            foreach (List<MotionErrorType> one in list) {
                List<MotionErrorType> oneRst = new List<MotionErrorType>();
                foreach (MotionErrorType item in one) {
                    oneRst.Add(item);
                }
                ret.Add(oneRst);
            }
            return ret;
        }

        /// <summary>
        /// Null gives null; otherwise the result is a new list holding the same values.
        /// </summary>
        public static List<int> CloneOffsets(List<int> list) {
            if (list == null) { return null; }
            List<int> rst = new List<int>();
            foreach (int item in list) {
                rst.Add(item);
            }
            return rst;
        }

        private RobotTarget cloneTarget(RobotTarget t) {
            RobotTarget ret = t.Clone();
            ret.TargetInfoIndex = t.TargetInfoIndex;
            return ret;
        }
        /// <summary>
        /// Optimizer rotates these copies rather than the caller's targets; TargetInfoIndex is set
        /// again on each copy. Null gives null.
        /// </summary>
        private List<RobotTarget> cloneTargets(List<RobotTarget> targets) {
            if (targets == null) { return null; }

            List<RobotTarget> ret = new List<RobotTarget>();
            foreach (RobotTarget item in targets) {
                ret.Add(cloneTarget(item));
            }

            return ret;
        }
    }

    /// <summary>
    /// Holds one target's six joint values, each paired with its fraction of that joint's limit
    /// range, as filled by GetJointPrecents.
    /// </summary>
    public class JointPrecent {
        public double J1Pre;
        public double J1Value;

        public double J2Pre;
        public double J2Value;

        public double J3Pre;
        public double J3Value;

        public double J4Pre;
        public double J4Value;

        public double J5Pre;
        public double J5Value;

        public double J6Pre;
        public double J6Value;

        /// <summary>
        /// Joint numbers run from 1 to 6; any other number falls back to joint 1.
        /// </summary>
        public double GetJPre(int Jindex) {
            if (Jindex == 1) { return J1Pre; }
            if (Jindex == 2) { return J2Pre; }
            if (Jindex == 3) { return J3Pre; }
            if (Jindex == 4) { return J4Pre; }
            if (Jindex == 5) { return J5Pre; }
            if (Jindex == 6) { return J6Pre; }
            return J1Pre;
        }

        /// <summary>
        /// Uses the same numbering as GetJPre, with the same fallback to joint 1.
        /// </summary>
        public double GetJValue(int Jindex) {
            if (Jindex == 1) { return J1Value; }
            if (Jindex == 2) { return J2Value; }
            if (Jindex == 3) { return J3Value; }
            if (Jindex == 4) { return J4Value; }
            if (Jindex == 5) { return J5Value; }
            if (Jindex == 6) { return J6Value; }
            return J1Value;
        }
    }
}
