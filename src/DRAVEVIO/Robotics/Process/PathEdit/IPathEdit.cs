using System.Collections.Generic;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;


namespace DRAVEVIO.Robotics.Process.PathEdit
{

	/// <summary>
	/// Defines the interface for the path edit.
	/// </summary>
	public interface IPathEdit
	{
		/// <summary>
		/// Returns the name list for the operations.
		/// </summary>
		/// <returns>The string list of the operation names.</returns>
		List<string> GetOperationNames();


		/// <summary>
		/// Gets the robot path of the given operation.
		/// </summary>
		/// <param name="operationId">The operation id.</param>
		/// <param name="robotPath">The list of the robot targets of the operation.</param>
		void GetOperationInfo(int operationId, out string name, out IEnumerable<RobotInstructionNode> robotPath, out RsTask task, out RsWorkObject workObject, out RsToolData toolData, out int supportFlag, ref bool locked);

		/// <summary>
		/// Gets the tool part of the current operation.
		/// </summary>
		/// <param name="operationId">The operation id.</param>
		/// <param name="toolPart">The tool body</param>
		void GetToolInfo(int operationId, out Part toolPart, out bool sideMachining, out double hLimit);

		/// <summary>
		/// Notifies the pathedit that the selection of target changed.
		/// </summary>
		/// <param name="targets">The list of selected targets.</param>
		void TargetSelectionChanged(List<RobotTarget> targets);

		/// <summary>
		/// Notifies the host for the target changes.
		/// </summary>
		/// <param name="operationId">The operation id.</param>
		/// <param name="targets">The target list.</param>
		/// <param name="matrices">The new target transform list.</param>
		void TargetsUpdated(int operationId, List<RobotTarget> targets, List<Matrix4> matrices);

		/// <summary>
		/// Notifies the host for the ccs changes.
		/// </summary>
		/// <param name="operationId">The operation id.</param>
		/// <param name="nodes">The target node list.</param>
		/// <param name="matrices">The new target transform list.</param>
		void CCSUpdated(int operationId, List<RobotInstructionNode> nodes, List<Matrix4> matrices);

		/// <summary>
		/// Notifies the host for the target change by h value changed.
		/// </summary>
		/// <param name="operationId">The operation id.</param>
		/// <param name="nodes">The target node list.</param>
		/// <param name="hValues">The new h value.</param>
		/// <param name="matrices">The new target transform list.</param>
		void TargetsConvertHValue(int operationId, List<RobotInstructionNode> nodes, double[] hValues, bool toolAxisFixed, out List<Matrix4> matrices);

		/// <summary>
		/// Notifies the host for the target change by contact angle changed.
		/// </summary>
		/// <param name="operationId">The operation id.</param>
		/// <param name="nodes">The target node list.</param>
		/// <param name="angles">The new contact angle.</param>
		/// <param name="matrices">The new target transform list.</param>
		void TargetsConvertContactAngle(int operationId, List<RobotInstructionNode> nodes, double[] angles, out List<Matrix4> matrices);

		/// <summary>
		/// Notifies the host for the target changes by h value changed.
		/// </summary>
		/// <param name="operationId">The operation id.</param>
		/// <param name="nodes">The target node list.</param>
		/// <param name="hValues">The new h value.</param>
		void TargetsHValuesUpdated(int operationId, List<RobotInstructionNode> nodes, double[] hValues, bool toolAxisFixed);

		/// <summary>
		/// Notifies the host for the target changes by rotation changed.
		/// </summary>
		/// <param name="operationId">The operation id.</param>
		/// <param name="nodes">The target node list.</param>
		/// <param name="angles">The angles.</param>
		void TargetsRotationUpdated(int operationId, List<RobotInstructionNode> nodes, double[] angles);

		/// <summary>
		/// Move the tool by the given transform matrix.
		/// </summary>
		/// <param name="toolPart">The tool body.</param>
		/// <param name="matInWobj0">The transform matrix.</param>
		void MoveToolPart(Part toolPart, Matrix4 matInWobj0, int oprIndex);

		/// <summary>
		/// Notifies the host for the targets in the node deleted.
		/// </summary>
		/// <param name="operationId">The operation id.</param>
		/// <param name="nodes">The target node list.</param>
		void TargetsDeleted(int operationId, List<RobotInstructionNode> nodes);

		/// <summary>
		/// Notifies the host for the targets in the node added.
		/// </summary>
		/// <param name="operationId">The operation id.</param>
		/// <param name="index">The index the node added.</param>
		/// <param name="node">The node added.</param>
		void TargetsAdded(int operationId, int index, RobotInstructionNode node);

		/// <summary>
		/// Reads the belt-sander angle data for the given nodes. ccsAngles holds one array per
		/// node, indexed by BSAngleElement, and tcsAngles holds one value per node. The bool result
		/// and isFixed are set by the host; callers should check the result before using the out
		/// values.
		/// </summary>
		bool GetBeltSanderNodesPara(int operationId, List<RobotInstructionNode> nodes, out double[] limits, out List<double[]> ccsAngles, out List<double> tcsAngles, out bool isFixed);

		/// <summary>
		/// Commits absolute angles in the same per-node layout that GetBeltSanderNodesPara returns.
		/// Keep each list aligned with nodes by index.
		/// </summary>
		void UpdateBeltSanderAngle(int operationId, List<RobotInstructionNode> nodes, List<double[]> ccsAngles, List<double> tcsAngles);

		/// <summary>
		/// Takes per-node deltas, not absolute angles, in the same layout as
		/// GetBeltSanderNodesPara: one ccs array per node, indexed by BSAngleElement, and one tcs
		/// value per node. The host returns the resulting transforms in matrices. Unlike
		/// UpdateBeltSanderAngle, this call gives back matrices, so the editor can preview the
		/// result before committing.
		/// </summary>
		void TargetsConvertAngle(int operationId, List<RobotInstructionNode> nodes, List<double[]> ccsDelta, List<double> tcsDelta, out List<Matrix4> matrices);
	}
}
