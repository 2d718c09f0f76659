/*
 * Shows the geometry tab of the CAM object tree: a CAMTreeView whose root is the shared setup's
 * geometry group. When the base view builds nodes it calls CreateNode, which picks a node class
 * from the object's runtime type. When an operation is reparented in this view, only its geometry
 * parent link changes.
 */
namespace DRAVEVIO.Robotics.MachiningPlus
{

    public class GeometryView : CAMTreeView
    {
        private System.ComponentModel.IContainer components;
        public GeometryView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// The root comes from the CAMSetup singleton on each call, so the tree shows whatever
        /// GeomRoot holds at the time the base class rebuilds it.
        /// </summary>
        protected override MachiningApplication.CAMGroup GetRootObject() {
            return MachiningApplication.CAMSetup.Instance.GeomRoot;
        }

        /// <summary>
        /// The type checks run in order and the first match wins; any other CAMObject type gets
        /// null. The suffix type is passed through unchanged.
        /// </summary>
        protected override NodeCAM CreateNode(MachiningApplication.CAMObject obj, NodeSuffixType suff) {
            if (obj is MachiningApplication.GeometryGroup) {
                return new NodeGeometryGroup(obj as MachiningApplication.GeometryGroup, suff);
            }
            else if (obj is MachiningApplication.CAMOperation) {
                return new NodeOperation(obj as MachiningApplication.CAMOperation, suff);
			}
            else if (obj is MachiningApplication.CAMUncategorized) { 
                return new NodeUncategorized(obj as MachiningApplication.CAMUncategorized, suff);
            }
            else if (obj is MachiningApplication.CAMWorkobject) {
                return new NodeWorkobject(obj as MachiningApplication.CAMWorkobject, suff); 			    
			}
			else
				return null;
        }

        public override void UpdateTreeView()
        {
            base.UpdateTreeView();
        }

        /// <summary>
        /// Only GeomParent is set, so the operation's parents in the other views stay as they were.
        /// </summary>
        protected override void _setParent(DRAVEVIO.Robotics.MachiningApplication.CAMOperation opr, MachiningApplication.CAMGroup grp){
            opr.GeomParent = grp;
        }     
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so the null check matters only if that
            // call never ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
