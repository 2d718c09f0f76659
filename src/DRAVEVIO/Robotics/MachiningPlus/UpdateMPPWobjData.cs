/*
 * Copies work-object frames read by the reload into the matching work objects of the active
 * station. Controllers marked IsReadFromFolder match by work-object name across every task of
 * every station controller, and each work object with that name is updated. Other controllers must
 * match a station controller by name and then a task by name, and only the first work object with
 * that name in that task is updated. In both cases the reloaded translations are divided by 1000
 * and the rotations are copied as they are. GetWobj supplies the RsWorkObject declarations of a
 * task.
 */
using DRAVEVIO.Robotics.Process.Reload;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    class UpdateMPPWobjData
    {
        public static void UpdateWobjData2Mpp(List<MppController> result)
        {

            Station station = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as Station;
            List<RsIrc5Controller> controllers = station.Irc5Controllers.ToList();
            // This is a pool of every work object in the station, used only for controllers that
            // were read from a folder.
            List<RsWorkObject> source_wobjs = new List<RsWorkObject>();

            // 遍历Process界面的任务,获取原始工件坐标
            foreach (RsIrc5Controller controller in controllers)
            {
                foreach (RsTask task in controller.Tasks)
                {
                    List<RsWorkObject> wobjs = GetWobj(task);
                    source_wobjs.AddRange(wobjs);
                }
            }

            // 遍历reload生成的控制器，任务,获取reload坐标，并更新至原始工件坐标
            foreach (MppController controller in result)
            {
                if (controller.IsReadFromFolder)
                {
                    foreach (MppTask task in controller.Tasks)
                    {
                        foreach (MppWorkObject wobjReload in task.RapidFilesFolder.WorkObjects)
                        {
                            // The name match ignores controller and task, so a name that appears
                            // in several tasks updates all of them.
                            List<RsWorkObject> wobjSource = source_wobjs.FindAll(item => item.Name == wobjReload.Name);

                            foreach (RsWorkObject wobj in wobjSource)
                            {
                                // Each frame matrix is read, changed and then assigned back
                                // through the UserFrame and ObjectFrame setters.
                                DRAVEVIO.Robotics.Math.Matrix4 userFrame = wobj.UserFrame.Matrix;
                                DRAVEVIO.Robotics.Math.Matrix4 baseFrame = wobj.ObjectFrame.Matrix;

                                // Item1 of MatrixFromWobj drives the user frame and Item2 drives
                                // the object frame. A reloaded translation component of 500
                                // becomes 0.5.
                                userFrame.Translation = wobjReload.Value.MatrixFromWobj().Item1.Translation / 1000;
                                userFrame.Quaternion = wobjReload.Value.MatrixFromWobj().Item1.Quaternion;
                                baseFrame.Translation = wobjReload.Value.MatrixFromWobj().Item2.Translation / 1000;
                                baseFrame.Quaternion = wobjReload.Value.MatrixFromWobj().Item2.Quaternion;

                                wobj.UserFrame.Matrix = userFrame;
                                wobj.ObjectFrame.Matrix = baseFrame;
                            }
                        }
                    }
                }
                else
                {
                    // A reloaded controller not found in the station is skipped; later controllers
                    // are still processed.
                    if (!controllers.Exists(item => item.Name == controller.Name))
                    {
                        continue;
                    }

                    // The controller and task are looked up by name. If several have the same
                    // name, the first is used.
                    RsIrc5Controller controllerToSource = controllers.Find(item => item.Name == controller.Name);
                    foreach (MppTask task in controller.Tasks)
                    {
                        // Likewise, an unknown task is skipped and the rest of this controller's
                        // tasks are still processed.
                        if (!controllerToSource.Tasks.ToList().Exists(item => item.Name == task.Name))
                        {
                            continue;
                        }

                        RsTask taskToSource = controllerToSource.Tasks.ToList().Find(item => item.Name == task.Name);
                        List<RsWorkObject> wobjs = GetWobj(taskToSource);
                        foreach (MppWorkObject wobjReload in task.RapidFilesFolder.WorkObjects)
                        {
                            // Skip reloaded work objects the task has no work object with the same name for.
                            if (!wobjs.Exists(item => item.Name == wobjReload.Name))
                            {
                                continue;
                            }
                            // Within the task, only the first work object with the reloaded name
                            // is updated.
                            DRAVEVIO.Robotics.Math.Matrix4 userFrame = wobjs.First(item => item.Name == wobjReload.Name).UserFrame.Matrix;
                            DRAVEVIO.Robotics.Math.Matrix4 baseFrame = wobjs.First(item => item.Name == wobjReload.Name).ObjectFrame.Matrix;
                            wobjs.First(item => item.Name == wobjReload.Name).Name = wobjReload.Name;
                            // This uses the same scaling as the folder case: translation divided
                            // by 1000, rotation copied as is.
                            userFrame.Translation = wobjReload.Value.MatrixFromWobj().Item1.Translation / 1000;
                            userFrame.Quaternion = wobjReload.Value.MatrixFromWobj().Item1.Quaternion;
                            baseFrame.Translation = wobjReload.Value.MatrixFromWobj().Item2.Translation / 1000;
                            baseFrame.Quaternion = wobjReload.Value.MatrixFromWobj().Item2.Quaternion;

                            wobjs.First(item => item.Name == wobjReload.Name).UserFrame.Matrix = userFrame;
                            wobjs.First(item => item.Name == wobjReload.Name).ObjectFrame.Matrix = baseFrame;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the task's work-object declarations in the order FindDataDeclarationsByType
        /// gives them. Any declaration that is not an RsWorkObject is skipped.
        /// </summary>
        public static List<RsWorkObject> GetWobj(RsTask task)
        {
            List<RsWorkObject> wobjList = new List<RsWorkObject>();
            foreach (RsDataDeclaration wobjDecl in task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                if (wobjDecl is RsWorkObject wobj)
                {
                    wobjList.Add(wobj);
                }
            }
            return wobjList;
        }
    }
}
