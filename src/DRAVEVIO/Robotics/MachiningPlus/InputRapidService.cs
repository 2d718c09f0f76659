/*
 * Builds the checkbox tree used to pick RAPID data for reloading. It adds one root per controller,
 * a child per task, and under each task three fixed header nodes (Path && Targets, ToolData, Wobj)
 * with one leaf per procedure, tool data or work object. As it adds each leaf it records the
 * leaf's route, controller?task?header?item, in the model's UnReloadedNodes, so every item starts
 * out unselected. The controller list is also kept as the model's Source, which OutputRapidService
 * later trims using those routes.
 */
using System.Collections.Generic;
using DRAVEVIO.Robotics.Process.Reload;
using Aga.Controls.Tree;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class InputRapidService
    {
        /// <summary>
        /// Holds the text of the controller node being filled. AddController sets it before
        /// AddTask, and the Add* helpers read it to build routes, so it must be set first.
        /// </summary>
        private string _controllerName;

        /// <summary>
        /// Returns null without touching the model when the list is empty; otherwise it fills the
        /// same model in place and returns it.
        /// </summary>
        public MppTreeModel AddOrUpdateMppTreeModel(MppTreeModel mppTreeModel, List<MppController> mppControllers,
            params string[] paths)
        {
            if (mppControllers.Count == 0) return null;

            AddController(mppTreeModel, mppControllers, paths);

            return mppTreeModel;
        }

        private void AddController(MppTreeModel mppTreeModel, List<MppController> mppControllers, params string[] paths)
        {
            foreach (var mppController in mppControllers)
            {
                Node controllerNode = null;

                var readFromFolderFlag = mppController.IsReadFromFolder;
                // The controller object itself is renamed, so the name in Source matches the root
                // node text and the routes OutputRapidService later splits.
                if (readFromFolderFlag)
                    mppController.Name = "RapidFiles";

                controllerNode = AddRoot(mppTreeModel, mppController.Name);

                _controllerName = controllerNode.Text;

                AddTask(mppTreeModel, mppController.Tasks, controllerNode, readFromFolderFlag, paths);
            }

            AddOrUpdateSource(mppTreeModel, mppControllers);
        }

        private Node AddRoot(MppTreeModel mppTreeModel, string name)
        {
            Node node = new MppNode(name);
            mppTreeModel.Nodes.Add(node);
            return node;
        }

        private void AddTask(MppTreeModel mppTreeModel, List<MppTask> mppTasks, Node controllerNode,
            bool readFromFolderFlag, params string[] paths)
        {
            if (mppTasks.Count == 0) return;

            foreach (var mppTask in mppTasks)
            {
                Node taskNode = null;
                // When read from a folder, every task is renamed to the first path, so paths must
                // then hold at least one entry or the index throws.
                if (readFromFolderFlag)
                    mppTask.Name = paths[0];
                taskNode = AddChild(controllerNode, mppTask.Name);
                AddPathTargets(mppTreeModel, mppTask, taskNode);
                AddToolData(mppTreeModel, mppTask, taskNode);
                AddWobj(mppTreeModel, mppTask, taskNode);
            }
        }

        private Node AddChild(Node parent, string name)
        {
            Node node = new MppNode(name);
            parent.Nodes.Add(node);
            return node;
        }

        private void AddOrUpdateSource(MppTreeModel mppTreeModel, List<MppController> mppControllers)
        {
            if (mppTreeModel.Source == null)
            {
                // On the first call Source becomes the very list passed in, so later AddRange
                // calls also grow that caller's list.
                mppTreeModel.Source = mppControllers;
            }
            else
            {
                mppTreeModel.Source.AddRange(mppControllers);
            }
        }

        private void AddPathTargets(MppTreeModel mppTreeModel, MppTask mppTask, Node taskNode)
        {
            // The header node is created even when the task has no procedures, leaving an empty
            // header that MppNode will not let be checked.
            var pathTargetsNode = AddChild(taskNode, "Path && Targets");
            string nodeRoute = _controllerName + "?" + taskNode.Text + "?" + pathTargetsNode.Text;
            var pathProcedures = mppTask.RapidFilesFolder.PathProcedures;
            if (pathProcedures.Count == 0) return;

            foreach (var pathProcedure in pathProcedures)
            {
                var pathTargetsSubNode = AddChild(pathTargetsNode, pathProcedure.Name);
                var targetNum = 0;
                if (pathProcedure.Instructions.Count > 0)
                {
                    foreach (var instructionBase in pathProcedure.Instructions)
                    {
                        targetNum += GetTargetNum(instructionBase);
                    }
                }

                // Tag stores a target count where each MoveL counts 1 and every other instruction
                // counts 2, so 3 MoveL plus 1 other instruction gives 5.
                pathTargetsSubNode.Tag = targetNum;
                string route = nodeRoute + "?" + pathProcedure.Name;
                // Every new leaf starts unchecked, so its route is listed as not to be reloaded
                // until the user checks it.
                mppTreeModel.UnReloadedNodes.Add(route);
            }
        }

        private int GetTargetNum(DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppInstructionBase instructionBase)
        {
            if (instructionBase is DRAVEVIO.Robotics.Process.Reload.Instructions.Common.MppMoveL)
                return 1;
            else
                return 2;
        }

        private void AddToolData(MppTreeModel mppTreeModel, MppTask mppTask, Node taskNode)
        {
            var toolDataNode = AddChild(taskNode, "ToolData");
            string nodeRoute = _controllerName + "?" + taskNode.Text + "?" + toolDataNode.Text;
            var toolDatas = mppTask.RapidFilesFolder.ToolDatas;
            if (toolDatas.Count == 0) return;

            foreach (var toolData in toolDatas)
            {
                AddChild(toolDataNode, toolData.Name);
                string route = nodeRoute + "?" + toolData.Name;
                mppTreeModel.UnReloadedNodes.Add(route);
            }
        }

        private void AddWobj(MppTreeModel mppTreeModel, MppTask mppTask, Node taskNode)
        {
            var wobjNode = AddChild(taskNode, "Wobj");
            string nodeRoute = _controllerName + "?" + taskNode.Text + "?" + wobjNode.Text;
            var workObjects = mppTask.RapidFilesFolder.WorkObjects;
            if (workObjects.Count == 0) return;

            foreach (var workObject in workObjects)
            {
                AddChild(wobjNode, workObject.Name);
                string route = nodeRoute + "?" + workObject.Name;
                mppTreeModel.UnReloadedNodes.Add(route);
            }
        }
    }
}
