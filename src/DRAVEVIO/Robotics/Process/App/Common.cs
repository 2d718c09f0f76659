/*
 * Static helpers that work on the active station. They gather tasks across all controllers, find
 * tool-data and work-object declarations by name within a task, select external-axis units, derive
 * a frame for a track, focus the graphics view, open files, turn dotted version strings into
 * comparable doubles and create directories. The name lookups walk their lists in order and return
 * the first match, or null when nothing matches. ParseVersion and RACreateDirectory catch
 * failures, log a warning through RALogger, and return 0.0 or null instead of throwing.
 */
namespace DRAVEVIO.Robotics.Process.App
{
    public class RAConstant
    {
        /// <summary>
        /// Shared tolerance of 1e-5 for distance comparisons. It is a mutable static field, so an
        /// assignment anywhere changes it for every user.
        /// </summary>
        public static double DistanceTolerance = 1e-5;
    }

    public class RAHelper
    {

        /// <summary>
        /// Reads the station's active task directly, without enumerating controllers as GetAllTasks
        /// does.
        /// </summary>
        public static DRAVEVIO.Robotics.RobotStudio.Stations.RsTask GetCurrentTask()
        {
            return DRAVEVIO.Robotics.RobotStudio.Stations.Station.ActiveStation.ActiveTask;
        }


        /// <summary>
        /// Linear search over GetAllTasks that returns the first task whose mechanism name matches
        /// with an ordinal, case-sensitive comparison, or null when none matches.
        /// </summary>
        public static DRAVEVIO.Robotics.RobotStudio.Stations.RsTask GetTaskByMechanism(string mechanismName)
        {
            System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsTask> taskList = GetAllTasks();
            DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task = null;
            foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsTask item in taskList)
            {
                // A task without a mechanism is skipped.
                if (item.Mechanism != null && item.Mechanism.Name.Equals(mechanismName))
                {
                    task = item;
                    break;
                }
            }
            return task;
        }


        /// <summary>
        /// List.Find returns null when no task has exactly this name. With duplicate names, the
        /// first task in controller order wins.
        /// </summary>
        public static DRAVEVIO.Robotics.RobotStudio.Stations.RsTask GetTask(string name)
        {
            return GetAllTasks().Find(delegate (DRAVEVIO.Robotics.RobotStudio.Stations.RsTask item)
            {
                return item.Name == name;
            });
        }


        /// <summary>
        /// Precondition: the active project must be a station, which CheckStation tests. Otherwise
        /// the cast yields null and iterating its controllers throws NullReferenceException.
        /// </summary>
        public static System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsTask> GetAllTasks()
        {
            System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsTask> taskList = new System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsTask>();
            DRAVEVIO.Robotics.RobotStudio.Stations.Station station = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as DRAVEVIO.Robotics.RobotStudio.Stations.Station;
            // Tasks are collected in controller order and then task order. That order decides
            // which task the first-match lookups return when names or mechanisms repeat.
            foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsIrc5Controller controller in station.Irc5Controllers)
            {
                foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task in controller.Tasks)
                {
                    taskList.Add(task);
                }
            }
            return taskList;
        }


        /// <summary>
        /// True only when the active project is a station, which is the same cast GetAllTasks and
        /// the name lookups depend on.
        /// </summary>
        public static bool CheckStation()
        {
            bool status = true;
            DRAVEVIO.Robotics.RobotStudio.Stations.Station station = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as DRAVEVIO.Robotics.RobotStudio.Stations.Station;
            if (station == null)
            {
                status = false;
            }
            return status;
        }


        /// <summary>
        /// Collects every tool-data declaration of the task, in the order
        /// FindDataDeclarationsByType returns them.
        /// </summary>
        public static System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData> GetAllToolData(DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task)
        {
            System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData> toolList = new System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData>();
            System.Collections.Generic.IList<DRAVEVIO.Robotics.RobotStudio.Stations.RsDataDeclaration> declarations = task.FindDataDeclarationsByType(typeof(DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData));
            foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsDataDeclaration declare in declarations)
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData tool = declare as DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData;
                toolList.Add(tool);
            }
            return toolList;
        }


        /// <summary>
        /// Returns the first tool data whose name equals toolName exactly, or null. The loop stops
        /// at the first match, so a later declaration with the same name is never returned.
        /// </summary>
        public static DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData GetToolData(DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task, string toolName)
        {
            DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData tool = null;
            System.Collections.Generic.IList<DRAVEVIO.Robotics.RobotStudio.Stations.RsDataDeclaration> declarations = task.FindDataDeclarationsByType(typeof(DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData));
            foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsDataDeclaration declare in declarations)
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData item = declare as DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData;
                if (item.Name == toolName)
                {
                    tool = item;
                    break;
                }
            }
            return tool;
        }


        /// <summary>
        /// Collects every work-object declaration of the task, in the order the task returns them.
        /// </summary>
        public static System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject> GetAllWorkObjects(DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task)
        {
            System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject> wobjList = new System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject>();
            System.Collections.Generic.IList<DRAVEVIO.Robotics.RobotStudio.Stations.RsDataDeclaration> declarations = task.FindDataDeclarationsByType(typeof(DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject));
            foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsDataDeclaration declare in declarations)
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject wobj = declare as DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject;
                wobjList.Add(wobj);
            }
            return wobjList;
        }


        /// <summary>
        /// Same first-match rule as GetToolData: an exact, case-sensitive name comparison, with
        /// null when nothing matches.
        /// </summary>
        public static DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject GetWorkObject(DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task, string wobjName)
        {
            DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject wobj = null;
            System.Collections.Generic.IList<DRAVEVIO.Robotics.RobotStudio.Stations.RsDataDeclaration> declarations = task.FindDataDeclarationsByType(typeof(DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject));
            foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsDataDeclaration declare in declarations)
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject item = declare as DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject;
                if (item.Name == wobjName)
                {
                    wobj = item;
                    break;
                }
            }
            return wobj;
        }


        /// <summary>
        /// Keeps only units whose mechanism type is ExternalAxis, so robots and other mechanism
        /// types are dropped. The order from FindMechanicalUnitsByTask is kept.
        /// </summary>
        public static System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit> GetAllExternalAxisUnits(DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task)
        {
            DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit[] units = DRAVEVIO.Robotics.RobotStudio.Stations.RsIrc5Controller.FindMechanicalUnitsByTask(task);
            System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit> extUnits = new System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit>();
            foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit item in units)
            {
                if (item.Mechanism.MechanismType == DRAVEVIO.Robotics.RobotStudio.Stations.MechanismType.ExternalAxis)
                {
                    extUnits.Add(item);
                }
            }
            return extUnits;
        }


        /// <summary>
        /// Searches only the task's external-axis units, so a robot unit with the same mechanism
        /// name is never returned.
        /// </summary>
        public static DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit GetExternalAxisUnit(DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task, string mechanismName)
        {
            DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit unit = null;
            System.Collections.Generic.List<DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit> units = GetAllExternalAxisUnits(task);
            foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit item in units)
            {
                if (item.Mechanism.Name.Equals(mechanismName))
                {
                    unit = item;
                    break;
                }
            }
            return unit;
        }


        /// <summary>
        /// Does nothing when there is no active graphics control or when it has no view. Otherwise
        /// the view frames the box along dir, and time is passed through unchanged.
        /// </summary>
        public static void FocusGraphicViewToBox(DRAVEVIO.Robotics.Math.BoundingBox box, DRAVEVIO.Robotics.Math.Vector3 dir, float time)
        {
            DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicControl activeGraphicControl = DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicControl.ActiveGraphicControl;
            if (activeGraphicControl != null)
            {
                global::RobotStudio.API.Internal.IApiGfxView view = activeGraphicControl.GetView();
                if (view != null)
                {
                    view.ExamineBox(box, dir, time);

                }
            }
        }

        /// <summary>
        /// The frame depends on the joint count. With one or two joints it is the base frame's
        /// global matrix. With three joints, its axis vectors are the Z axes of the transforms of
        /// joints 1, 2 and 3, and its origin is the base frame's translation. Any other count
        /// returns the identity.
        /// </summary>
        public static DRAVEVIO.Robotics.Math.Matrix4 GetTrackFrame(DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit track)
        {
            DRAVEVIO.Robotics.Math.Matrix4 frame = DRAVEVIO.Robotics.Math.Matrix4.Identity;
            track.GetLogicalAxis();
            var numOfAxis = track.Mechanism.GetJointValues().Length;


            if (numOfAxis == 1)
            {
                frame = track.BaseFrame.GlobalMatrix;
            }
            else if (numOfAxis == 2)
            {
                frame = track.BaseFrame.GlobalMatrix;
            }
            else if (numOfAxis == 3)
            {
                DRAVEVIO.Robotics.Math.Matrix4 jnt1 = track.Mechanism.GetJointTransform(0);
                DRAVEVIO.Robotics.Math.Matrix4 jnt2 = track.Mechanism.GetJointTransform(1);
                DRAVEVIO.Robotics.Math.Matrix4 jnt3 = track.Mechanism.GetJointTransform(2);
                frame = new DRAVEVIO.Robotics.Math.Matrix4(jnt1.GetAxisVector(DRAVEVIO.Robotics.Math.Axis.Z), jnt2.GetAxisVector(DRAVEVIO.Robotics.Math.Axis.Z), jnt3.GetAxisVector(DRAVEVIO.Robotics.Math.Axis.Z), track.BaseFrame.GlobalMatrix.Translation);
            }

            return frame;
        }

        /// <summary>
        /// True when the unit is an external axis with at least one prismatic joint. An external
        /// axis with only rotational joints, or any non-external unit, gives false.
        /// </summary>
        public static bool IsTrack(DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit m)
        {
            if (m.Mechanism.MechanismType == DRAVEVIO.Robotics.RobotStudio.Stations.MechanismType.ExternalAxis)
            {
                foreach (DRAVEVIO.Robotics.RobotStudio.Stations.JointType item in m.Mechanism.GetJointTypes())
                {
                    if (item == DRAVEVIO.Robotics.RobotStudio.Stations.JointType.Prismatic)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Joint indices are zero-based but displayed one-based. For example, mechanism "T1" with
        /// index 0 gives "T1: J1".
        /// </summary>
        public static string GetJointName(DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit unit, int index)
        {
            return string.Format("{0}: J{1}", unit.Mechanism.Name, 1 + index);
        }


        /// <summary>
        /// Opens the file through the shell with its associated program. A missing file shows
        /// fileNotFoundMessage, and any exception while starting it is shown in a message box
        /// rather than thrown.
        /// </summary>
        public static void OpenPdf(string filename, string fileNotFoundMessage)
        {
            try
            {
                if (System.IO.File.Exists(filename))
                {
                    System.Diagnostics.Process.Start(filename);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(fileNotFoundMessage);
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Packs up to four dotted parts into one double as major.mmmmbbbbrrrr so that versions
        /// compare numerically. For example, "6.8.1" is padded to 6,8,1,0 and becomes
        /// 6.000800010000. Null or empty input falls back to Resources.CURRENT_VERSION_NUMBER. A
        /// non-numeric part logs a warning and returns 0.0.
        /// </summary>
        public static double ParseVersion(string versionString)
        {
            double result = 0.0;
            try
            {
                System.Collections.Generic.List<int> numbers = new System.Collections.Generic.List<int>();
                if (versionString != string.Empty && versionString != null)
                {
                    string[] ss = versionString.Split('.');
                    for (int i = 0; i < ss.Length; i++)
                    {
                        numbers.Add(int.Parse(ss[i]));
                    }
                    // Pads to four entries. Input with more than four parts keeps every part, but
                    // only the first four are formatted below.
                    for (int i = numbers.Count; i < 4; i++)
                    {
                        numbers.Add(0);
                    }
                }
                else
                {
                    string[] ss = Resources.CURRENT_VERSION_NUMBER.Split('.');
                    for (int i = 0; i < ss.Length; i++)
                    {
                        numbers.Add(int.Parse(ss[i]));
                    }
                    for (int i = numbers.Count; i < 4; i++)
                    {
                        numbers.Add(0);
                    }
                }
                // InvariantCulture keeps "." as the decimal separator under any user locale. Each
                // part after the first is assumed to be below 10000; a larger part spills into the
                // next four-digit slot.
                result = double.Parse(string.Format("{0}.{1:0000}{2:0000}{3:0000}", numbers[0], numbers[1], numbers[2], numbers[3]), System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (System.Exception)
            {
                RALogger.Warning("Invalid version string: {0}", new object[]
                {
                    versionString
                });
            }
            return result;
        }

        /// <summary>
        /// Returns the DirectoryInfo, including for a directory that already exists. If creation
        /// fails for any reason, it logs a warning and returns null.
        /// </summary>
        public static System.IO.DirectoryInfo RACreateDirectory(string path)
        {
            System.IO.DirectoryInfo result = null;
            try
            {
                result = System.IO.Directory.CreateDirectory(path);
            }
            catch
            {
                RALogger.Warning("Create folder failed: {0}", new object[]
                {
                    path
                });
            }
            return result;
        }
    }
}
