using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Summary description for ProgramView.
    /// </summary>
    public class ProgramView : CAMTreeView
    {
        private System.ComponentModel.IContainer components;

        public ProgramView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        #region CodingInPartialView

        // Defines all of the abstract methods that does not need to be overridden in Tool and Program Views
        protected override CAMGroup GetRootObject()
        {
            return CAMSetup.Instance.ProgramRoot;
        }

        protected override NodeCAM CreateNode( CAMObject obj, NodeSuffixType suff)
        {
            // Checked in this order, so the first matching type picks the node kind; an object of
            // any other type gets null rather than a node.
            if (obj as CAMProgramGroup != null) return new NodeProgramGroup( obj as CAMProgramGroup, suff);
            if (obj as CAMOperation != null) return new NodeOperation(obj as CAMOperation, suff);
            if (obj as CAMUncategorized != null) return new NodeUncategorized(obj as CAMUncategorized, suff);
            //Execution point is never suppose to reach here.
            return null;

        }

        protected override void _setParent(CAMOperation opr, CAMGroup grp)
        {
            // Moving an operation in this panel changes only its program parent; its tool parent
            // stays as it was.
            opr.ProgramParent = grp;
        }

        #endregion CodingInPartialView

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>		
        protected override void Dispose(bool disposing)
        {
            // The container is freed only on an explicit Dispose, not during finalization; base
            // cleanup runs in both cases.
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
            // ProgramView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
        #endregion Region Component Designer generated code
    }
}
