using System.IO;
using DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>Writes an MFC cell into a folder as the controller's MFC application reads it.</summary>
    public static class MfcFileIOFactoryV2
    {
        /// <summary>The project file's name in the export folder.</summary>
        public const string PROJECT_FILE_NAME = "MFCProjectFile.xml";

        /// <summary>
        /// One RAPID module a path (the grinding moves for a pressure process, the deburring moves
        /// for a speed change process), then the project file, which names each path's module.
        /// </summary>
        public static void ExportToMFC(string folder, MachiningCellV2 cell)
        {
            for (int i = 0; i < cell.Count; i++)
            {
                PathGeneration generation = new PathGeneration(cell.ProjectFileName, cell[i], i);
                if (cell.ProcessType == MachiningProcessType.SpeedChangeProcess)
                {
                    generation.ExportDeburringTaughtPath(folder);
                }
                else
                {
                    generation.ExportGrindingTaughtPath(folder);
                }
            }
            new MFCFileGenerator().WriteProjectFileV2(Path.Combine(folder, PROJECT_FILE_NAME), cell);
        }
    }
}
