/*
 * Exports the 3D models of a process as .glb files. GltfConvertFunc clears the shared static
 * ProjectObjects list and refills it by casting each model's RSGraphicData to ProjectObject.
 * ExportFunc then runs a glTF converter on every object it can export and returns the written
 * paths. The static list stays filled after the call and holds the last exported set.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
using System.IO;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    /// <summary>
    /// 设置导出glb模型文件的静态存储类
    /// </summary>
    public static class GltfConvert
    {
        /// <summary>
        /// 要导出的静态存储类
        /// </summary>
        public static List<ProjectObject> ProjectObjects { get; set; } = new List<ProjectObject>();

        /// <summary>
        /// Clears the list in place, so any other holder of the old list reference sees it empty.
        /// </summary>
        private static void ClearStaticCookies<T>(T orignalData) where T : List<ProjectObject>
        {
            if (orignalData.Count > 0)
                orignalData.Clear();
        }

        /// <summary>
        /// 导出对象的生成名
        /// </summary>
        internal static string GlbFileNameDefine(string folderPath, ProjectObject resData)
        {
            // For "Robot Part:1" the colon becomes "_" and the space is dropped, giving
            // RobotPart_1.glb in folderPath.
            string fileName = FileHelper.ReplaceInvalidChars(resData.DisplayName);
            fileName = fileName.Replace(" ", "");
            return Path.Combine(folderPath, fileName + ".glb");
        }

        private static List<string> ExportFunc(string folderPath)
        {
            var count = ProjectObjects.Count;
            var exporedFileNamelists = new List<string>();
            for (int i = 0; i < count; i++)
            {
                // Objects that fail CanExport are skipped without notice and get no path in the
                // result.
                var bridge = new GltfConverterBridge();
                if (bridge.CanExport(ProjectObjects[i]))
                {
                    var projObj = ProjectObjects[i];
                    string glbFilePath = GlbFileNameDefine(folderPath, projObj);
                    bridge.Export(projObj, glbFilePath, null);
                    exporedFileNamelists.Add(glbFilePath);
                }
            }
            return exporedFileNamelists;
        }
        /// <summary>
        /// 开放的gltf模型导出方法
        /// </summary>
        public static List<string> GltfConvertFunc(string folderPath, List<ThreeDModelData> model)
        {
            ClearStaticCookies(ProjectObjects);
            ProjectObjects = Transfer(model);
            var exporedFileNamelists = ExportFunc(folderPath);
            return exporedFileNamelists;
        }


        private static List<ProjectObject> Transfer(List<ThreeDModelData> res)
        {
            List<ProjectObject> output = new List<ProjectObject>();
            res.ForEach(item =>
            {
                // A model whose RSGraphicData is not a ProjectObject throws InvalidCastException;
                // a null one stays null and CanExport later skips it.
                output.Add((ProjectObject)item.RSGraphicData);
            });
            return output;
        }
    }

    /// <summary>
    /// Gltf转换器的桥接类
    /// </summary>
    public class GltfConverterBridge : GraphicConverter
    {
        /// <summary>
        /// Set up as export-only for the .glb extension.
        /// </summary>
        public GltfConverterBridge()
        {
            base.SupportsImport = false;
            base.SupportsExport = true;
            base.DisplayName = "glTF";
            base.Extensions.Add(".glb");
        }

        public override bool CanExport(ProjectObject projectObject)
        {
            // Only objects with graphic components, or parts, pass.
            if (projectObject is IHasGraphicComponents || projectObject is Part)
            {
                return true;
            }

            return false;
        }
    }
}
