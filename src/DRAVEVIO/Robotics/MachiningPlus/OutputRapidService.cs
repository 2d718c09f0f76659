/*
 * Removes from the controller data every procedure, tool data or work object whose route is still
 * listed as not to be reloaded, editing the given lists in place and returning the same list. Each
 * route is split back into controller, task, header and item names, then matched by name down that
 * path.
 */
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Process.Reload;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class OutputRapidService
    {
        public List<MppController> CreateMppControllers(List<MppController> mppControllers, List<string> unReloadedNodes)
        {
            // With no routes the list is returned untouched, even when it is null.
            if (unReloadedNodes.Count == 0) return mppControllers;
            GetPath(mppControllers, unReloadedNodes);
            return mppControllers;
        }

        private void GetPath(List<MppController> mppControllers, List<string> unReloadedNodes)
        {
            foreach (var node in unReloadedNodes)
            {
                // Splitting on '?' assumes no name contains '?', since an extra separator shifts
                // the four parts.
                var splitNodeName = node.Split('?');
                string controllerName = splitNodeName[0];
                string taskName = splitNodeName[1];
                string titleName = splitNodeName[2];
                string nodeName = splitNodeName[3];
                Search(mppControllers, controllerName, taskName, titleName, nodeName);
            }
        }

        private void Search(List<MppController> mppControllers, string controllerName, string taskName, string titleName, string nodeName)
        {
            foreach (var controller in mppControllers)
            {
                // Only the first controller with a matching name that has tasks is searched, and
                // within it only the first task of that name.
                if (controller.Name.Equals(controllerName))
                {
                    if (controller.Tasks.Count <= 0) continue;
                    foreach (var task in controller.Tasks)
                    {
                        if (task.Name.Equals(taskName))
                        {
                            Update(task, titleName, nodeName);
                            break;
                        }
                    }
                    break;
                }
            }
        }

        private void Update(MppTask task, string titleName, string nodeName)
        {
            // Header names must match the texts InputRapidService gives; any other header removes
            // nothing.
            if (titleName == "Path && Targets")
            {
                foreach (var pathProcedure in task.RapidFilesFolder.PathProcedures)
                {
                    if (pathProcedure.Name.Equals(nodeName))
                    {
                        // Only the first item of that name is removed, and the loop stops at once
                        // because the list it is enumerating was just changed.
                        task.RapidFilesFolder.PathProcedures.Remove(pathProcedure);
                        break;
                    }
                }
            }
            else if (titleName == "ToolData")
            {
                foreach (var toolData in task.RapidFilesFolder.ToolDatas)
                {
                    if (toolData.Name.Equals(nodeName))
                    {
                        task.RapidFilesFolder.ToolDatas.Remove(toolData);
                        break;
                    }
                }
            }
            else if (titleName == "Wobj")
            {
                foreach (var workObject in task.RapidFilesFolder.WorkObjects)
                {
                    if (workObject.Name.Equals(nodeName))
                    {
                        task.RapidFilesFolder.WorkObjects.Remove(workObject);
                        break;
                    }
                }
            }
        }
    }
}
