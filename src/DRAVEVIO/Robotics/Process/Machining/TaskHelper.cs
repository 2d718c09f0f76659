/*
 * Builds a two-entry task-name string by scanning the network for controllers, connecting to the
 * first one that qualifies and reading its RAPID tasks. GetTasks relies on GetCtrl, which keeps
 * every real controller but keeps a virtual controller only when it runs locally and belongs to
 * the active station.
 */
namespace DRAVEVIO.Robotics.Process.Machining
{
    using DRAVEVIO.Robotics.Controllers;
    using DRAVEVIO.Robotics.Controllers.Discovery;

    using DRAVEVIO.Robotics.Controllers.RapidDomain;

    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

    using System.CodeDom;
    using System.Collections.Generic;
    using System.Linq;

    public class TaskHelper
    {
        public static string GetTasks()
        {
            // This two-placeholder template is returned unchanged when no controller is found.
            string tasks = "[\"backgroundTask\"],[\"motionTask\"]";

            Controller ctrl = GetCtrl();
            if (ctrl == null)
            {
                return tasks;
            }

            // Each placeholder is replaced at most once, because later Replace calls no longer
            // find it, so the first motion task and the first non-motion task win; with tasks A
            // (non-motion) and B (motion) the result is ["A"],["B"].
            foreach (Task task in ctrl.Rapid.GetTasks())
            {
                if (task.Motion)
                {
                    tasks = tasks.Replace("motionTask", task.Name);
                }
                else
                {
                    tasks = tasks.Replace("backgroundTask", task.Name);
                }
            }

            return tasks;
        }

        private static Controller GetCtrl() {
            NetworkScanner scanner = new NetworkScanner();
            scanner.Scan();
            ControllerInfoCollection controllerInfo = scanner.Controllers;

            // These are the controller names of the active station, used below to filter the
            // virtual controllers found by the scan.
            var irc5Ctrls = Station.ActiveStation.Irc5Controllers;
            List<string> virtualCtrl = new List<string>();

            foreach (var item in irc5Ctrls)
            {
                virtualCtrl.Add(item.Name);
            }

            List<Controller> ctrlList = new List<Controller>();

            // Every controller that passes the filter is connected, and the first one in scan
            // order is returned, or null when none passes.
            foreach (ControllerInfo item in controllerInfo)
            {
                //ignore simulation controller out of station
                if(item.IsVirtual)
                {
                    if(item.IPAddress.ToString() != "127.0.0.1")
                    {
                        continue;
                    }
                    else if(!virtualCtrl.Contains(item.Name))
                    {
                        continue;
                    }
                    ctrlList.Add(Controller.Connect(item, ConnectionType.RobotStudio));
                }
                else
                {
                    ctrlList.Add(Controller.Connect(item, ConnectionType.RobotStudio));
                }
            }

            return ctrlList.FirstOrDefault();
        }
    }
}
