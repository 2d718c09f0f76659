/*
 * Produces the controller data the reload tree is built from, either by connecting to controllers
 * or by parsing one folder of RAPID files. For controllers, each task's unencoded modules are
 * written into a local folder under the user's application data. That folder is then parsed into
 * an MppRapidFilesFolder for the task. The folder is reused for every task and cleared of .mod
 * files first.
 */
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Process.Reload;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Module = DRAVEVIO.Robotics.Controllers.RapidDomain.Module;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class RapidReader
    {
        // Call this way to read info from controllers.
        public List<MppController> GetInfoFromControllers()
        {
            List<Controller> controllers = new List<Controller>();
            List<MppController> result = new List<MppController>();

            string rapidFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\MppFiles\ReadFromController";
            // Create folder to save modules. If folder exists already, just skip. If not exists, create it.
            Directory.CreateDirectory(rapidFilesPath);

            // Step 1: Find all controller in Network.
            var scanner = new NetworkScanner();
            scanner.Scan();
            var networkControllerInfo = scanner.Controllers;

            // Step 2: Find all controller in current station.
            RsIrc5ControllerCollection rsIrc5Controllers = DRAVEVIO.Robotics.RobotStudio.Stations.Station.ActiveStation.Irc5Controllers;
            List<string> rsIrc5ControllerNameList = new List<string>();
            foreach (var controllerItem in rsIrc5Controllers)
            {
                rsIrc5ControllerNameList.Add(controllerItem.Name);
            }

            // Step 3: Select controller to read info.
            foreach (ControllerInfo controllerInfo in networkControllerInfo)
            {
                // Get virtual controller.
                if (controllerInfo.IsVirtual)
                {
                    // Get current station virtual controller by filter controller ip = 127.0.0.1.
                    if ((controllerInfo.IPAddress.ToString() == "127.0.0.1") && rsIrc5ControllerNameList.Contains(controllerInfo.Name))
                    {
                        // Virtual controllers are kept only when they are local and named like a
                        // station controller, while every physical controller found is connected
                        // regardless of the station.
                        Controller virtualController = Controller.Connect(controllerInfo, ConnectionType.RobotStudio, false);
                        controllers.Add(virtualController);

                    }
                }
                else
                {
                    // Get physical controller.
                    Controller physicalController = Controller.Connect(controllerInfo, ConnectionType.RobotStudio, false);
                    controllers.Add(physicalController);

                }
            }

            // Step 4: Get module and parse content.
            foreach (var controller in controllers)
            {
                MppController mppController = new MppController();
                // The copy step below expects the save to ctrl:HOME\TempData to land in the folder
                // built from the controller's SystemPath.
                List<DRAVEVIO.Robotics.Controllers.RapidDomain.Task> tasks = controller.Rapid.GetTasks().ToList();
                // Remember file path: HOME\TempData in the system folder of the controller being read.
                string securityPath = Path.GetFullPath(controller.SystemPath + @"\HOME\TempData");
                if (!Directory.Exists(securityPath))
                {
                    Directory.CreateDirectory(securityPath);
                }
                foreach (var task in tasks)
                {
                    MppTask mppTask = new MppTask();
                    List<Module> modules = task.GetModules().ToList();

                    // Save module to folder. This is just for workround.
                    if (Directory.Exists(rapidFilesPath))
                    {
                        // The three-letter *.mod pattern also matches .modx files, so modules
                        // copied for the previous task are removed.
                        string[] existFiles = Directory.GetFiles(rapidFilesPath, "*.mod");
                        foreach (string delteFile in existFiles)
                        {
                            File.Delete(delteFile);
                        }
                    }
                    List<string> fullPath = new List<string>();
                    foreach (var module in modules)
                    {
                        if (!module.IsEncoded)
                        {
                            // RobotWare 7 saves to the controller's HOME\TempData, then copies
                            // each file into the local folder under the module name with .sysx for
                            // system modules and .modx otherwise. RobotWare 6 saves straight to
                            // the local folder, and any other major version saves nothing.
                            if (controller.RobotWareVersion.Major == 7)
                            {
                                module.SaveToFile("ctrl:HOME\\TempData");
                                string extenstion = module.IsSystem ? ".sysx" : ".modx";
                                string moudleSecurityPath = securityPath + @"\" + module.Name + extenstion;
                                fullPath.Add(moudleSecurityPath);
                                string moudlePath = rapidFilesPath + @"\" + module.Name + extenstion;
                                File.Copy(moudleSecurityPath, moudlePath, true);
                                // The temporary copies collected in fullPath are deleted once the
                                // module at the last index has been handled.
                                if (modules.IndexOf(module) == modules.Count - 1)
                                {
                                    for (int i = 0; i < fullPath.Count; i++)
                                    {
                                        File.Delete(fullPath[i]);
                                    }
                                }
                            }
                            else if (controller.RobotWareVersion.Major == 6)
                            {
                                // Version 6 writes modules straight into the local folder, so
                                // there is no temporary copy to delete.
                                module.SaveToFile(rapidFilesPath);
                            }

                        }

                    }

                    // Parse info from module.
                    MppRapidFilesFolder mppRapidFilesFolder = new MppRapidFilesFolder(rapidFilesPath);
                    mppRapidFilesFolder.Parse();

                    // Set mppTask.

                    mppTask.Name = task.Name;
                    // The task keeps the controller's task name, which routes and the station
                    // tool-data update match on.
                    mppTask.RapidFilesFolder = mppRapidFilesFolder;

                    mppController.Tasks.Add(mppTask);

                }

                // The controller is named by its system name, which UpdateMPPToolData compares
                // with station controller names.
                mppController.Name = controller.SystemName;
                result.Add(mppController);
            }

            return result;
        }

        // Call this way to read info from rapid files.
        public List<MppController> GetInfoFromFiles(string filesPath)
        {
            // Folder input yields exactly one controller with one task, both named N/A and flagged
            // IsReadFromFolder, so InputRapidService renames them to RapidFiles and the first path
            // passed to it.
            List<MppController> result = new List<MppController>();
            MppController mppController = new MppController();
            mppController.Tasks = new List<MppTask>();
            MppTask mppTask = new MppTask();
            MppRapidFilesFolder mppRapidFilesFolder = new MppRapidFilesFolder(filesPath);
            mppRapidFilesFolder.Parse();
            mppTask.Name = "N/A";
            mppTask.RapidFilesFolder = mppRapidFilesFolder;
            mppController.Tasks.Add(mppTask);
            mppController.Name = "N/A";
            mppController.IsReadFromFolder = true;
            result.Add(mppController);
            return result;
        }
    }
}
