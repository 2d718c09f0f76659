/*
 * Undo record for a Set Position edit. The constructor takes a snapshot of each target's current
 * Mat, so it must be built before the new positions are applied. Undo re-applies that snapshot
 * through PathEdit.ApplyNewPositionImpl, and Redo applies the new matrices passed in.
 */
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Math;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    // Register undo/redo of SetPosition operation
    public class SetPositionUndoChange : RAUndoChange
    {
        List<RobotTarget> _targets;
        /// <summary>
        /// New matrices, paired by index with _targets.
        /// </summary>
        List<Matrix4> _matrices;
        List<Matrix4> _curMatrices;
        PathEdit _pathEdit;
        public SetPositionUndoChange(List<RobotTarget> targets, List<Matrix4> matrices, PathEdit pathEdit)
            :base("Set Position")
        {
            _targets = targets;
            _matrices = matrices;
            _pathEdit = pathEdit;
            // current positions
            _curMatrices = new List<Matrix4>();
            // The before-state is captured here; _targets refers to the caller's list, not a copy
            // made in this class.
            foreach (var target in targets)
            {
                _curMatrices.Add(target.Mat);
            }
        }

        #region implementation

        public override void Undo()
        {
            base.Undo();
            _pathEdit.ApplyNewPositionImpl(_targets, _curMatrices);
        }

        public override void Redo()
        {
            base.Redo();
            _pathEdit.ApplyNewPositionImpl(_targets, _matrices);
        }
        #endregion
    }
}
