/*
 * Writes reloaded tool frames into the active station's tool data. Tool data from every task of
 * every station controller are gathered first. Data read from a live controller is matched to
 * station controllers by name, then tasks by name, then tool data by name, and only those matches
 * change. Folder data updates every station tool data with a matching name in any task. An active
 * station must be open, since the project is cast to Station and used without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Matrix4 = DRAVEVIO.Robotics.Math.Matrix4;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    internal class UpdateMPPToolData
    {
        public static void UpdateToolData2Mpp(List<MppController> result)
        {
            // Get current station!
            DRAVEVIO.Robotics.RobotStudio.Stations.Station station = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as DRAVEVIO.Robotics.RobotStudio.Stations.Station;

            // Get current station controller!
            List<RsIrc5Controller> rsIrc5Controllers = station.Irc5Controllers.ToList();

            // Filled once for all station tasks and used only for data read from a folder.
            List<RsToolData> rsToolDatas = new List<RsToolData>();

            foreach (var controller in rsIrc5Controllers)
            {
                foreach (var task in controller.Tasks)
                {
                    List<RsToolData> toolsDataInProcess = GetTool((RsTask)task);
                    rsToolDatas.AddRange(toolsDataInProcess);
                }
            }

            foreach (var controller in result)
            {
                // A controller or task name missing from the station is skipped; later controllers
                // or tasks are still processed.
                if (!controller.IsReadFromFolder)
                {
                    // Check the controller name is in current station or not.
                    if (!station.Irc5Controllers.ToList().Exists(item => item.Name == controller.Name))
                        continue;

                    // Get the station controller same as mpp controller.
                    var rsIrc5Controller = station.Irc5Controllers.ToList().Find(item => item.Name == controller.Name);

                    foreach (var task in controller.Tasks)
                    {
                        // Check the task name is in current station or not.
                        if (!rsIrc5Controller.Tasks.ToList().Exists(item => item.Name == task.Name))
                            continue;
                        // Get the station task same as mpp task.
                        var rsTask = rsIrc5Controller.Tasks.ToList().Find(item => item.Name == task.Name);

                        // Get all tool data in this task.
                        var toolsData = GetTool(rsTask);

                        // Only tool data the station task already declares are updated; none are
                        // created.
                        foreach (var toolReload in task.RapidFilesFolder.ToolDatas)
                        {
                            // Tool data the station task does not contain are skipped.
                            if (!toolsData.Exists(item => item.Name == toolReload.Name))
                                continue;
                            toolsData.First(item => item.Name == toolReload.Name).Name = toolReload.Name;

                            // The frame's matrix is copied, its translation and rotation are
                            // replaced from the tool data value, and it is written back to the
                            // frame. The translation is divided by 1000, so 150 becomes 0.15.
                            var matrix = toolsData.First(item => item.Name == toolReload.Name).Frame.Matrix;
                            matrix.Translation = Matrix4Helper.MatrixFromToolData(toolReload.Value).Translation / 1000;
                            matrix.Quaternion = Matrix4Helper.MatrixFromToolData(toolReload.Value).Quaternion;
                            toolsData.First(item => item.Name == toolReload.Name).Frame.Matrix = matrix;
                        }
                    }
                }
                else
                {
                    foreach (var mppTask in controller.Tasks)
                    {
                        foreach (var toolReload in mppTask.RapidFilesFolder.ToolDatas)
                        {
                            // Every station tool data with this name is updated across all
                            // controllers and tasks, so two tasks declaring the same name both
                            // change.
                            foreach (var toolData in rsToolDatas.FindAll(item => item.Name == toolReload.Name))
                            {
                                var matrix = toolData.Frame.Matrix;
                                matrix.Translation = Matrix4Helper.MatrixFromToolData(toolReload.Value).Translation / 1000;
                                matrix.Quaternion = Matrix4Helper.MatrixFromToolData(toolReload.Value).Quaternion;
                                toolData.Frame.Matrix = matrix;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new list on each call, so callers can extend or copy from it without changing
        /// the task.
        /// </summary>
        public static List<RsToolData> GetTool(RsTask task)
        {
            
            var toolDatas = new List<RsToolData>();
            // Declarations found for the tool data type are kept only if they are RsToolData
            // instances.
            foreach (RsDataDeclaration item in task.FindDataDeclarationsByType(typeof(RsToolData)))
            {
                if (item as RsToolData is RsToolData toolData)
                {
                    toolDatas.Add(toolData);
                }
            }
            return toolDatas;
        }
    }
}
