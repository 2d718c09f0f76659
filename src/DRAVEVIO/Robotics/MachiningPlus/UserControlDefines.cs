using System;
using System.Drawing;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// NodeStatus used to indicate the node status
    /// </summary>
    public enum NodeStatus
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Something wrong
        /// </summary>
        Wrong,
        /// <summary>
        /// Operation/Geometry is out of date
        /// </summary>
        OutOfTime,
        /// <summary>
        /// Operation/Geometry is right
        /// </summary>
        Right,
        /// <summary>
        /// Max number
        /// </summary>
        Max,
    }

    /// <summary>
    /// Image index for custom tree nodes
    /// </summary>
    public enum NodeImageIndex
    {
        /// <summary>
        /// Root node
        /// </summary>
        Root = 0,

        /// <summary>
        /// Geometry item (Right feature)
        /// </summary>
        GeometryRight,

        /// <summary>
        /// Geometry item (Wrong feature)
        /// </summary>
        GeometryWrong,

        /// <summary>
        /// Geometry item (Geometry is out of date)
        /// </summary>
        GeometryOutofdate,

        /// <summary>
        /// Tooling item
        /// </summary>
        Tooling,

        /// <summary>
        /// Program item
        /// </summary>
        Program,

        /// <summary>
        /// Uncategorized group
        /// </summary>
        Uncategorized,

        /// <summary>
        /// Operation item (Right operation)
        /// </summary>
        OperationRight,

        /// <summary>
        /// Operation item (Wrong operation)
        /// </summary>
        OperationWrong,

        /// <summary>
        /// Operation item (Operation is out of date)
        /// </summary>
        OperationOutofdate,

        /// <summary>
        /// Workobject group
        /// </summary>
        Workobject,

        /// <summary>
        /// Calibrations
        /// </summary>
        Calibrations,

        /// <summary>
        /// Calibration
        /// </summary>
        Calibration,

        /// <summary>
        /// CalibPoint group
        /// </summary>
        CalibPoint,
    }

    /// <summary>
    /// Type of suffix shown on a node
    /// </summary>
    public enum NodeSuffixType
    {
        /// <summary>
        /// Show solvability
        /// </summary>
        ShowSolvability = 0,
        /// <summary>
        /// Show target number 
        /// </summary>
        ShowTargetNumber,
        /// <summary>
        /// Show ID of target
        /// </summary>
        ShowID,
    }

    /// <summary>
    /// Raised when cutarea area was tuned by multi picking
    /// </summary>
    public delegate void SelectCutAreaOKHandler(System.Collections.Generic.List<Face> faces, bool updateGeom);

    /// <summary>
    /// Event triggered by Generator Dialog
    /// </summary>
    public delegate void UpdatePlaneParameters(PlaneCreationType type, Matrix4 mtx, double interval, double angle, int repeat);
    
    /// <summary>
    /// Event triggered by Vector Frame Table
    /// </summary>
    public delegate void UpdateVectorFrame(Matrix4 mtx);

    /// <summary>
    /// Handler for ValueChanged event of UserControlEx
    /// </summary>
    public delegate void ValueChangedHandler(object sender, EventArgs e);

    /// <summary>
    /// Select vector direction in MA
    /// </summary>
    public enum VectorSelectionType
    {
        /// <summary>
        /// Vector normal to surface
        /// </summary>
        SurfaceNormal,

        /// <summary>
        /// tangent to boundary of curve
        /// </summary>
        CurveTangency,

        /// <summary>
        /// direction of bounding edge
        /// </summary>
        EdgeTangency,

        /// <summary>
        /// View from the X direction in global coordinates.
        /// </summary>
        Global_X,

        /// <summary>
        /// View from the Y direction in global coordinates.
        /// </summary>
        Global_Y,

        /// <summary>
        /// View from the Z direction in global coordinates.
        /// </summary>
        Global_Z,

        /// <summary>
        /// View from the X direction in selected Frame coordinates.
        /// </summary>
        User_Frame_X,

        /// <summary>
        /// View from the Y direction in selected Frame coordinates.
        /// </summary>
        User_Frame_Y,

        /// <summary>
        /// View from the Z direction in selected Frame coordinates.
        /// </summary>
        User_Frame_Z,

        /// <summary>
        /// View from the X direction in the selected part coordinates.
        /// </summary>
        Object_Frame_X,

        /// <summary>
        /// View from the Y direction in the selected part coordinates.
        /// </summary>
        Object_Frame_Y,

        /// <summary>
        /// View from the Z direction in the selected part coordinates.
        /// </summary>
        Object_Frame_Z,

        /// <summary>
        /// View from the X direction in the body coordinates.
        /// </summary>
        Body_X,

        /// <summary>
        /// View from the Y direction in the body coordinates.
        /// </summary>
        Body_Y,

        /// <summary>
        /// View from the Z direction in the body coordinates.
        /// </summary>
        Body_Z,
    }

    /// <summary>
    /// Called when the user confirms with OK; receives the ratio the dialog holds.
    /// </summary>
    public delegate void OnClickOK(double ratio);

    /// <summary>
    /// Called with the edges the user has confirmed.
    /// </summary>
    public delegate void ConfirmEdges(Edge[] edges);

    /// <summary>
    /// Gives start and end values and a repeat count for one parameter direction; isU selects U
    /// when true and V when false.
    /// </summary>
    public delegate void CommitUVParam(double start, double end, int repeat, bool isU);


    /// <summary>
    /// ControlPtType of ControlPoint
    /// </summary>
    public enum ControlPtType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// PtStart
        /// </summary>
        PtStart,
        /// <summary>
        /// PtCont1
        /// </summary>
        PtCont1,
        /// <summary>
        /// PtCont2
        /// </summary>
        PtCont2,
        /// <summary>
        /// PtEnd
        /// </summary>
        PtEnd,
    }

    /// <summary>
    /// Asked when a node is drawn to get which suffix type the node should show.
    /// </summary>
    public delegate NodeSuffixType NodeSuffix();

    /// <summary>
    /// Explicit numbers keep each node type's value fixed, even if entries are reordered.
    /// </summary>
    public enum CAMObjectType
    {
        /// <summary>Base type</summary>
        Base = 0,
        /// <summary>CAM geometry group node</summary>
        NodeGeometryGroup = 1,
        /// <summary>CAM operation node</summary>
        NodeOperation = 2,
        /// <summary>CAM program group node</summary>
        NodeProgramGroup = 3,
        /// <summary>CAM tool node</summary>
        NodeTool = 4,
        /// <summary>CAM uncategorized node</summary>
        NodeUncategorized = 5,
        /// <summary>CAM workobject node</summary>
        NodeWorkobject = 6,
    }

    /// <summary>
    /// Implemented by option pages that write their settings into the machining preferences.
    /// </summary>
    public interface IUCContentOption
    {
        void Save(MachiningPreferences prefs);
    }
}
