/*
 * Reads the active station into process data. LayoutExtractFunc assembles a MachLayout with a
 * fixed name, a fresh ID, model data, controller data and robot data. Each extractor reads the
 * station anew on every call, and every new data object gets its ID from GuidManager. Robot
 * entries are deduplicated by model name, display name and joint values, and graphic components by
 * name.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.Linq;
namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public partial class RSLayoutExtracter
    {
        /// <summary>
        /// Goes through the setter, but the getter below rebuilds the list on every read anyway.
        /// </summary>
        static RSLayoutExtracter()
        {
            ProjectObjects = new List<ProjectObject>();
        }
        /// <summary>
        /// Extracted WorkCells from RobotStudio
        /// </summary>
        private static List<ProjectObject> projectObjects;
        public static List<ProjectObject> ProjectObjects
        {
            get
            {
                // Every read replaces the stored list with a fresh scan, so a value given to the
                // setter is lost on the next get. Hidden components are skipped, and only the
                // first visible one per name is kept. For example, visible A, hidden A and visible
                // A give one entry.
                projectObjects = new List<ProjectObject>();
                foreach (var item in Station.ActiveStation.GraphicComponents)
                {
                    if (!item.Visible || IsGraphicComponetDuplicate(projectObjects, item))
                    {
                        continue;
                    }
                    projectObjects.Add(item);
                }
                return projectObjects;
            }

            set
            {
                projectObjects = value;
            }
        }
        /// <summary>
        /// Gets the generic functional parameters of RobotDatas in the current station 
        /// </summary>
        public static List<RobotData> RobotExtractFunc()
        {
            List<RobotData> resData = new List<RobotData>();
            foreach (var item in Station.ActiveStation.Irc5Controllers)
            {
                foreach (RsTask task in ((RsIrc5Controller)item).Tasks)
                {
                    RobotData robotData = new RobotData
                    {
                        InitialJoints = task.Mechanism.GetJointValues(),
                        DisplayName = task.Mechanism.DisplayName,
                        ProperName = task.Mechanism.ModelName
                    };
                    robotData.ID = GuidManager.GuidGenerator(robotData);
                    resData.Add(robotData);
                }
            }
            // For each entry, later entries equal in model name, display name and joint values are
            // removed. j runs from the end so a removal never shifts an index still to be checked.
            // For example, tasks A, B and a copy of A give A, B.
            for (int i = 0; i < resData.Count; i++)
            {
                for (int j = resData.Count - 1; j > i; j--)
                {
                    // Joints are compared through their string form, so two values count as equal
                    // exactly when they print the same.
                    if (resData[i].ProperName == resData[j].ProperName && String.Compare(resData[i].InitialJoints.ToString(), resData[j].InitialJoints.ToString()) == 0 && resData[i].DisplayName == resData[j].DisplayName)
                    {
                        resData.RemoveAt(j);
                    }
                }
            }
            return resData;
        }
        /// <summary>
        /// Controllers Datas
        /// </summary>
        public static List<ControllerData> CtrllerExtractFunc()
        {
            // One entry per controller, with its tasks stored as an array and counted; unlike
            // robots, controllers are not deduplicated.
            List<ControllerData> ctrllerData = new List<ControllerData>();
            foreach (RsIrc5Controller item in Station.ActiveStation.Irc5Controllers)
            {
                ControllerData data = new ControllerData();
                data.ID = GuidManager.GuidGenerator(data);
                data.DisplayName = item.DisplayName;
                data.ProperName = item.Name;
                data.RsTaskDatas = item.Tasks.ToArray();
                data.TaskCount = item.Tasks.ToArray().Length;
                data.Visible = item.Visible;

                ctrllerData.Add(data);
            }
            return ctrllerData;
        }
        /// <summary>
        /// Station  Object
        /// </summary>
        public static MachLayout LayoutExtractFunc()
        {
            MachLayout layout = new MachLayout();
            layout.DisplayName = "MachLayout";
            layout.ID = GuidManager.GuidGenerator(layout);
            layout.ProperName = "MachLayout";
            // The three parts are filled independently. Robots are read from the same controllers
            // whose tasks are stored in CtrllerData.
            layout.ModelData = _3DModleExtractFunc();
            layout.CtrllerData = CtrllerExtractFunc();
            layout.RobotData = RobotExtractFunc();
            return layout;
        }
        /// <summary>
        /// A linear scan by Name that keeps going after a hit. Because the ProjectObjects getter
        /// calls it per component, a full scan grows with the square of the component count.
        /// </summary>
        public static bool IsGraphicComponetDuplicate(List<ProjectObject> targeList, GraphicComponent rsGraphicComponent)
        {
            bool isDuplicate = false;
            foreach (ProjectObject item in targeList)
            {
                if (item.Name == rsGraphicComponent.Name)
                {
                    isDuplicate = true;
                }
            }
            return isDuplicate;
        }
        /// <summary>
        /// Empties the given list in place. The constraint admits only List&lt;object&gt; or a type
        /// derived from it.
        /// </summary>
        private static void ClearStaticCookies<T>(T orignalData) where T : List<Object>
        {
            if (orignalData.Count != 0)
            {
                orignalData.Clear();
            }
        }
        /// <summary>
        /// True only when the name contains "IRB" and none of "IRBP", "Rail", "IRBT" or "Gripper".
        /// The checks are case-sensitive, so a name with "IRB" and "Rail" returns false, and a name
        /// with "irb" returns false.
        /// </summary>
        private static bool IsRobotOrNotByName(string Name)
        {
            if (Name.Contains("IRB"))
            {
                if (Name.Contains("IRBP"))
                {
                    return false;
                }
                else if (Name.Contains("Rail"))
                {
                    return false;
                }
                else if (Name.Contains("IRBT"))
                {
                    return false;
                }
                else if (Name.Contains("Gripper"))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
    }
}
