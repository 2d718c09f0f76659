/*
 * Prepares a selected tree node for path optimization and reports whether an optimizer window is
 * open. ShowOptimizer stamps each robot target with the index of its operation and hands the same
 * CAM object to both the automatic and the manual optimizer control. The preference checked in
 * Active decides which of those two controls' state is reported. BeforeOpenOptimize and
 * AfterCloseOptimize are event handlers that lock and then unlock the ribbon and tree around the
 * optimizer, and OnConfirmOptimize refreshes an active simulation and the status display once
 * changes are accepted.
 */
using System;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.RobotStudio;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.MachiningPlus;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;


namespace DRAVEVIO.Robotics.AppFx
{
	/// <summary>
	/// Interface for PathOptimizerBridge
	/// </summary>
	public class PathOptimizerBridge
	{
        private CAMObject _camObject;
        public bool Active
        {
            get 
            {
                // The preferred optimizer decides which control's static flag is reported. A null
                // preference counts as the manual optimizer, and any other value gives false.
                if (CAMSetup.Instance.Preferences.PathOptmizerDefaultPathOptimzer == AppResources.AutomaticOptimizer)
                {
                    return UCTargetOptimize.Active;
                }
                else 
                {
                    if (CAMSetup.Instance.Preferences.PathOptmizerDefaultPathOptimzer == null || CAMSetup.Instance.Preferences.PathOptmizerDefaultPathOptimzer == AppResources.ManualOptimizer)
                    {
                        return UCPathOptimizer.Active;
                    }
                }
                return false;
            }
        }
		/// <summary>
		/// Returns true only when the node is a geometry group, program group or operation and at
		/// least one target was found; otherwise it shows a message box and returns false. CAMObj
		/// on both controls is set before the target check, so it changes even when false is
		/// returned.
		/// </summary>
		public bool ShowOptimizer(NodeCAM node)
        {
            if (node is NodeGeometryGroup || node is NodeProgramGroup || node is NodeOperation)
            {
                bool bHasTargets = false;
                if (node is NodeGeometryGroup)
                {
                    GeometryGroup group = (node as NodeGeometryGroup).GetTag();
                    // Example: children [A with 2 targets, B with none, C with 1 target] give A's
                    // targets index 0 and C's target index 2; no target gets index 1.
                    for (int i = 0; i < group.Children.Count; i++)
                    {
                        // The index i counts all children, so it stays the child position even if
                        // the list holds other kinds; a non-operation child gives null and is
                        // skipped.
                        CAMOperation operation = group.Children[i] as CAMOperation;
                        if (operation == null) continue;
                        foreach (RobotTarget target in operation.RobotTargets)
                        {
                            target.OperationIndex = i;
                            bHasTargets = true;
                        }
                    }
                    UCTargetOptimize.CAMObj = group;
                    UCPathOptimizer.CAMObj = group;
                }
                else if (node is NodeProgramGroup)
                {
                    CAMProgramGroup group = (node as NodeProgramGroup).GetTag();
                    for (int i = 0; i < group.Children.Count; i++)
                    {
                        CAMOperation operation = group.Children[i] as CAMOperation;
                        if (operation == null) continue;
                        foreach (RobotTarget target in operation.RobotTargets)
                        {
                            target.OperationIndex = i;
                            bHasTargets = true;
                        }
                    }
                    UCTargetOptimize.CAMObj = group;
                    UCPathOptimizer.CAMObj = group;
                }
                else
                {
                    // A lone operation has no siblings, so each of its targets gets index 0.
                    CAMOperation operation = (node as NodeOperation).GetTag();
                    foreach (RobotTarget target in operation.RobotTargets)
                    {
                        target.OperationIndex = 0;
                        bHasTargets = true;
                    }
                    UCTargetOptimize.CAMObj = operation;
                    UCPathOptimizer.CAMObj = operation;
                }
                if (!bHasTargets)
                {
                    MessageBox.Show("No targets!");
                    return false;
                }
            }
            else
            {
                MessageBox.Show(AppResources.PleaseSelectGeometry);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Paired with AfterCloseOptimize, which turns the ribbon and tree back on and also
        /// refreshes the status.
        /// </summary>
        public void BeforeOpenOptimize(object sender, EventArgs arg)
        {
            DRAVEVIO.Robotics.MachiningPlus.UIHelper.EnableRibbonAndTree(false);
        }

        public void AfterCloseOptimize(object sender, EventArgs arg)
        {
            DRAVEVIO.Robotics.MachiningPlus.UIHelper.EnableRibbonAndTree(true);
            DRAVEVIO.Robotics.MachiningPlus.ONT.Instance.UpdateStatus();
        }

        public void OnConfirmOptimize(object sender, EventArgs arg)
        {
            // The simulation is refreshed only when it is active, so confirming with no simulation
            // open skips that step; the status still updates.
            if (MainClass.SimulationBridge.Active)
            {
                MainClass.SimulationBridge.UpdateSimulation(sender, arg);
            }
            DRAVEVIO.Robotics.MachiningPlus.ONT.Instance.UpdateStatus();
        }
    }
}
