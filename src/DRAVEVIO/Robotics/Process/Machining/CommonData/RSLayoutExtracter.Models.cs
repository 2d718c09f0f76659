using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public partial class RSLayoutExtracter
    {
        /// <summary>
        /// The 3D models of the station: one for each visible graphic component but the robots
        /// (their data comes from RobotExtractFunc), with its glb file name as the package names
        /// it, its frames (mm) and the part it is attached to.
        /// </summary>
        public static List<ThreeDModelData> _3DModleExtractFunc()
        {
            List<ThreeDModelData> models = new List<ThreeDModelData>();
            foreach (GraphicComponent item in ProjectObjects)
            {
                if (IsRobotOrNotByName(item.Name))
                {
                    continue;
                }
                ThreeDModelData model = new ThreeDModelData();
                model.ID = GuidManager.GuidGenerator(model);
                model.DisplayName = item.DisplayName;
                model.ProperName = item.Name;
                model.IsVisible = item.Visible;
                model.GlbFileName = DataExchanger.GltfConvert.GlbFileNameDefine(string.Empty, item);
                model.RSGraphicData = item;
                model.ObjectLocalFrame.RS_Edtion = item.Transform.Matrix;
                model.ObjectLocalFrame.Translation *= 1000;
                model.ModelPoseinWorld.RS_Edtion = item.Transform.GlobalMatrix;
                model.ModelPoseinWorld.Translation *= 1000;
                RobotStudio.Stations.Attachment attachment = item.FindAttachmentRecursiveUpwards();
                if (attachment != null)
                {
                    model.AttachmentData.ChildModelName = item.Name;
                    model.AttachmentData.AttachModelName = attachment.AttachmentParent == null ? string.Empty : attachment.AttachmentParent.Name;
                    model.AttachmentData.AttachOffset.RS_Edtion = attachment.Offset;
                    model.AttachmentData.AttachOffset.Translation *= 1000;
                }
                models.Add(model);
            }
            return models;
        }
    }
}
