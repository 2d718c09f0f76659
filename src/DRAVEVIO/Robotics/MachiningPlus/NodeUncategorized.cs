using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// A Class that extends NodeCAM to contain a CAMUncategorized object
    /// </summary>
    public class NodeUncategorized : NodeCAM
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="obj">The CAMUncategorized corresponds to this NodeCAM</param>
        /// <param name="suff">Defines what text will be obtained for this node</param>
        public NodeUncategorized(CAMUncategorized obj, NodeSuffixType suff)
            : base(obj, NodeImageIndex.Uncategorized, suff)
        {
        }

        /// <summary>
        /// Used as the tag for copy and paste type checks.
        /// </summary>
        public override CAMObjectType GetType()
        {
            return CAMObjectType.NodeUncategorized;
        }

        /// <summary>
        /// Create a context menu for a CAMUncategorized node, can be extended
        /// </summary>
        protected override void CreatePopup()
        {
            if (CanBePasted())
                AddPopupButton("BtnPaste", Process.App.Resources.PASTE, ResManager.GetImage("_09_Context_Menu_Delete_32_32"), new ExecuteCommandEventHandler(btnPaste_Node));
        }

        public virtual bool CanBePasted()
        {
            // An empty clipboard means nothing can be pasted. Only the first copied object's type
            // is checked for the whole set.
            if (ONT.Instance.CopiedObjs.Count == 0)
                return false;

            bool ret = false;
            // Assumes the wrapped object is a CAMUncategorized; any other type gives a null
            // reference here.
            int v = (this._object as CAMUncategorized).TreeViewType;
            // Tools may be pasted only when TreeViewType is 1 and geometry groups only when it is
            // 0. Operations may always be pasted, and every other type never.
            switch (ONT.Instance.CopiedObjs[0].GetType())
            {
                case CAMObjectType.NodeTool:             //Tool
                    if (v == 1)
                    {
                        ret = true;
                    }
                    break;
                case CAMObjectType.NodeGeometryGroup:    //Geom
                    if (v == 0)
                    {
                        ret = true;
                    }
                    break;
                case CAMObjectType.NodeOperation:
                    ret = true;
                    break;
            }

            return ret;
        }
    }
}
