using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Strongly typed access to the tree images of mppImages.resx, the same resources that
    /// ResManager reads by key.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class mppImages
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("DRAVEVIO.Robotics.MachiningPlus.Resources.mppImages", typeof(mppImages).Assembly);
                }
                return resourceMan;
            }
        }

        private static Bitmap Image(string name) => (Bitmap)ResourceManager.GetObject(name);

        internal static Bitmap treenode_operation_16 => Image("treenode_operation_16");
        internal static Bitmap treenode_robotgroup_16 => Image("treenode_robotgroup_16");
        internal static Bitmap treenode_robotpath_outtime_16 => Image("treenode_robotpath_outtime_16");
        internal static Bitmap treenode_robotpath_right_16 => Image("treenode_robotpath_right_16");
        internal static Bitmap treenode_robotpath_wrong_16 => Image("treenode_robotpath_wrong_16");
        internal static Bitmap treenode_tooling_right_16_1 => Image("treenode_tooling_right_16_1");
    }
}
