using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.MachiningApplication;


namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Summary description for ToolView.
    /// </summary>
    public class ToolView : CAMTreeView
    {
        private System.ComponentModel.IContainer components;

        public ToolView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region CodingInPartialView

        // Defines all of the abstract methods that does not need to be overridden in Tool and Program Views
        protected override CAMGroup GetRootObject()
        {
            // The same shared setup feeds the program panel, here through its tool root.
            return CAMSetup.Instance.ToolRoot;
        }

        protected override NodeCAM CreateNode(CAMObject obj, NodeSuffixType suff)
        {
            // Same type order as the program panel but with tools in place of program groups;
            // unmatched objects get null.
            if (obj as CAMTool != null) return new NodeTool(obj as CAMTool, suff);
            if (obj as CAMOperation != null) return new NodeOperation(obj as CAMOperation, suff);
            if (obj as CAMUncategorized != null) return new NodeUncategorized(obj as CAMUncategorized, suff);

            //Execution point is never suppose to reach here.
            return null;
        }

        protected override void _setParent(CAMOperation opr, CAMGroup grp)
        {
            // Moving an operation here sets only its tool parent and leaves its program parent as
            // it was.
            opr.ToolParent = grp;
        }

        #endregion CodingInPartialView

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose frees the designer container; base cleanup runs whether or
            // not it does.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support, do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            // 
            // ToolView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
        #endregion Region Component Designer generated code
    }
}
