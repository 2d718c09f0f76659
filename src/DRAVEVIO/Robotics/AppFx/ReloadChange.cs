/*
 * Records edits to the robot targets and instruction nodes of one or more CAM operations so that
 * they can be undone and redone. For each operation, AddChange stores the target values from
 * before and after the edit, the instruction nodes the edit removed, and their indices in CAMPath.
 * Undo writes the old values back and reinserts the nodes. Redo writes the new values and removes
 * the nodes again. Both then pass the targets through ConvertCalculator.UpdateRobotPath and flag
 * the operation's data, so that SimulationBridge.Recalculate recomputes it.
 */
using System.Collections.Generic;


using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.AppFx
{
    class ReloadChange : IChange
    {

        /// <summary>
        /// One recorded edit. prelist holds the target values restored on Undo and changelist the
        /// values applied on Redo. inslist holds the removed nodes, and insindex holds their
        /// CAMPath positions, matched item by item with inslist.
        /// </summary>
        private struct changeItem
        {
            public CAMOperation opr;
            public List<modifyStruct> prelist;
            public List<modifyStruct> changelist;
            public List<CAMInstructionNode> inslist;
            public List<int> insindex;
        }

        /// <summary>
        /// Undo and Redo both replay the items in the order they were added.
        /// </summary>
        private List<changeItem> _changelist = new List<changeItem>();

        public ReloadChange()
        {

        }

        /// <summary>
        /// The lists are kept as references, not copied, so later changes the caller makes to them
        /// also change what Undo and Redo replay.
        /// </summary>
        public void AddChange(CAMOperation operation, List<modifyStruct> prelist, List<modifyStruct> changelist, List<CAMInstructionNode> instructions)
        {
            changeItem item = new changeItem();
            item.opr = operation;
            item.prelist = prelist;
            item.changelist = changelist;
            item.inslist = instructions;
            // Called while the removed nodes are still in CAMPath, so their places are kept.
            item.insindex = instructions.ConvertAll(node => operation.CAMPath.IndexOf(node));
            _changelist.Add(item);
        }


        #region IChange 成员

        public void Undo()
        {
            foreach (changeItem ci in _changelist)
            {
                CAMOperation opr = ci.opr;

                List<RobotTarget> targets = new List<RobotTarget>();
                List<Matrix4> mats = new List<Matrix4>();
                /// Undo change
                foreach (modifyStruct ms in ci.prelist)
                {
                    // For each entry, the position, orientation, four configuration values and six
                    // external-axis values are written back. config needs at least four elements
                    // and exAxis at least six, and the target's own arrays need the same lengths;
                    // otherwise the indexing throws.
                    RobotTarget target = ms.target;
                    target.MatInActiveWobj.Translation = ms.pos;
                    target.MatInActiveWobj.Quaternion = ms.qua;
                    target.Config[0] = ms.config[0];
                    target.Config[1] = ms.config[1];
                    target.Config[2] = ms.config[2];
                    target.Config[3] = ms.config[3];
                    target.ExAxisValues[0] = ms.exAxis[0];
                    target.ExAxisValues[1] = ms.exAxis[1];
                    target.ExAxisValues[2] = ms.exAxis[2];
                    target.ExAxisValues[3] = ms.exAxis[3];
                    target.ExAxisValues[4] = ms.exAxis[4];
                    target.ExAxisValues[5] = ms.exAxis[5];

                    // targets and mats stay index-aligned, one pair per entry, in the form
                    // UpdateRobotPath receives them.
                    targets.Add(target);
                    Matrix4 mat = ms.target.MatInActiveWobj;
                    mats.Add(mat);
                }
                /// Undo insert
                for (int k = 0; k < ci.inslist.Count; k++)
                {
                    // Removed nodes are listed in path order, so each goes back at its former
                    // position.
                    opr.CAMPath.Insert(ci.insindex[k], ci.inslist[k]);
                }

                // Needs a non-empty CAMPath; otherwise the index throws.
                ConvertCalculator.UpdateRobotPath(opr.CAMPath[0].Target1, targets, mats, opr.GetPathConvertSetting());

                // Setting NeedRecalculate makes the next Recalculate call recompute this
                // operation's robot path.
                OperationData data = opr.GetOperationData();
                data.NeedRecalculate = true;
            }
        }

        public void Redo()
        {
            foreach (changeItem ci in _changelist)
            {
                CAMOperation opr = ci.opr;

                List<RobotTarget> targets = new List<RobotTarget>();
                List<Matrix4> mats = new List<Matrix4>();

                // Same per-entry write as in Undo, but taken from changelist, with the same
                // array-length requirements.
                foreach (modifyStruct ms in ci.changelist)
                {
                    RobotTarget target = ms.target;
                    target.MatInActiveWobj.Translation = ms.pos;
                    target.MatInActiveWobj.Quaternion = ms.qua;
                    target.Config[0] = ms.config[0];
                    target.Config[1] = ms.config[1];
                    target.Config[2] = ms.config[2];
                    target.Config[3] = ms.config[3];
                    target.ExAxisValues[0] = ms.exAxis[0];
                    target.ExAxisValues[1] = ms.exAxis[1];
                    target.ExAxisValues[2] = ms.exAxis[2];
                    target.ExAxisValues[3] = ms.exAxis[3];
                    target.ExAxisValues[4] = ms.exAxis[4];
                    target.ExAxisValues[5] = ms.exAxis[5];
                    targets.Add(target);
                    Matrix4 mat = ms.target.MatInActiveWobj;
                    mats.Add(mat);
                }

                // Nodes are removed by value here; only Undo uses the stored indices.
                foreach (CAMInstructionNode node in ci.inslist)
                {
                    opr.CAMPath.Remove(node);
                }

                // Unlike Undo, this guards against an empty path after removal and skips the
                // update, since there is no first target to pass.
                if (opr.CAMPath.Count > 0)
                    ConvertCalculator.UpdateRobotPath(opr.CAMPath[0].Target1, targets, mats, opr.GetPathConvertSetting());

                OperationData data = opr.GetOperationData();
                data.NeedRecalculate = true;
            }
        }

        #endregion
    }
}
