/*
 * Static helpers shared by the simulation code. They locate the SIMRAPID folder in the active
 * controller's system directory and find and log on to the matching virtual controller and its
 * RAPID task. They also deactivate all tasks but the active one, keep a station collision set
 * named CollisionSet, read the circle, to and via targets of move instructions, and translate
 * motion errors into ErrorType values. The station-dependent members read the active station or
 * project on each call instead of caching it. CONTROLLER and TASK share static state: TASK
 * searches the controller last stored by CONTROLLER.
 */
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
using System.IO;

namespace DRAVEVIO.Robotics.Process.Simulation
{
	public class SimulationGlobal
	{
		public static string VCEntryPoint = "mppSim";
		public static string VCModulename = "mPpTempSim";

		public static string VCFileFolder
		{
			get
			{
				// The returned path ends with a backslash, while the folder is created from the
				// same path without one, on first access.
				var path = string.Format(@"{0}\HOME\SIMRAPID\", ((RsIrc5Controller)((ProjectObject)Station.ActiveStation.ActiveTask).Parent).SystemPath);
				var dir  = string.Format(@"{0}\HOME\SIMRAPID", ((RsIrc5Controller)((ProjectObject)Station.ActiveStation.ActiveTask).Parent).SystemPath);
		        if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
				return path;
			}
		}

        public static bool VCControllerReady()
        {
            // True only when the active task's controller has a connection object in the Connected
            // state.
            var ctrl = (RsIrc5Controller)((ProjectObject)((Station)Project.ActiveProject).ActiveTask).Parent;

            if(ctrl.ControllerConnection == null 
                || ctrl.ControllerConnection.State != global::RobotStudio.API.Internal.ApiControllerConnectionState.Connected)
            {
                return false;
            }

            return true;
        }

		public static void Log(string format, params object[] args)
		{
			Logger.AddMessage("[Simulation] " + string.Format(format, args));
		}

		private static NetworkScanner _scanner = null;
		private static Controller _controller = null;
		public static Controller CONTROLLER
		{
			get
			{
				// With no connection object this returns null before scanning, even if an earlier
				// read stored a controller.
				var ctrl = (RsIrc5Controller)((Station)Project.ActiveProject).ActiveTask.Parent;
				if (ctrl.ControllerConnection == null)
					return null;

				// Normalised to a full path to compare with each scanned BaseDirectory.FullName;
				// string == compares ordinally and case-sensitively.
				var path = Path.GetFullPath(ctrl.SystemPath);
				if (_scanner == null)
					_scanner = new NetworkScanner();
				// The network is scanned again on every read of this property.
				_scanner.Scan();
				ControllerInfo[] ciArray = _scanner.GetControllers(NetworkScannerSearchCriterias.Virtual);
				if (ciArray.Length > 0)
				{
					for (int i = 0; i < ciArray.Length; i++)
					{
						if (ciArray[i] != null && ciArray[i].BaseDirectory != null && path == ciArray[i].BaseDirectory.FullName)
						{
                            // Each virtual controller whose base directory matches is connected.
                            // The first one in AutoRun is kept and logged on with the default user
                            // unless that user is already current; non-ready connections are
                            // disposed.
                            var temp = Controller.Connect(ciArray[i], ConnectionType.RobotStudio, false);
                            if (IsControllerInReadyMode(temp))
							{
								_controller = temp;
								if (_controller.CurrentUser == null || _controller.CurrentUser.Name != DRAVEVIO.Robotics.Controllers.UserInfo.DefaultUser.Name)
								{
									_controller.Logon(DRAVEVIO.Robotics.Controllers.UserInfo.DefaultUser);
								}
								break;
							}
							else if (temp != null)
							{
								temp.Dispose();
							}
						}
					}
				}
				// If no match is ready, the controller stored by an earlier read is returned.
				return _controller;
			}
		}

		private static DRAVEVIO.Robotics.Controllers.RapidDomain.Task _task = null;
		public static DRAVEVIO.Robotics.Controllers.RapidDomain.Task TASK
		{
			get
			{
				Station stn = (Station)(Project.ActiveProject);
				// Uses the controller stored by CONTROLLER, so this is null until a read of
				// CONTROLLER has found one.
				_task = pvFindTaskByName(_controller, stn.ActiveTask.Name);
				return _task;
			}
		}

		private static DRAVEVIO.Robotics.Controllers.RapidDomain.Task pvFindTaskByName(DRAVEVIO.Robotics.Controllers.Controller con, string TaskName)
        {
            if (con == null)
                return null;
            // Exact, case-sensitive name match; the first matching task wins, and null means none
            // matched.
            DRAVEVIO.Robotics.Controllers.RapidDomain.Task[] taskArray = con.Rapid.GetTasks();
            for (int i = 0; i < taskArray.Length; i++)
            {
                if (taskArray[i].Name == TaskName)
                    return taskArray[i];
            }
            return null;
        }

        /// <summary>
        /// Make sure there will be only 1 task actived.
        /// </summary>
        /// <param name="stn"></param>
        public static void _checkActiveTask(Station stn)
        {
            RsTask currTask = stn.ActiveTask;
            RsIrc5Controller currCtrl = currTask.Parent as RsIrc5Controller;

            foreach(var child in currCtrl.Children)
            {
                if(child is RsTask)
                {
                    bool currAct = Simulator.ActiveConfiguration.ControllerConfigurations[currCtrl].TaskConfigurations[child as RsTask].Active;
                    // In the simulator's active configuration, every task of this controller other
                    // than the station's active task is set inactive; tasks are matched by name.
                    if (child.Name != currTask.Name && currAct == true)
                    {
                        Simulator.ActiveConfiguration.ControllerConfigurations[currCtrl].TaskConfigurations[child as RsTask].Active = false;
                    }
                }
            }
        }

        private static bool IsControllerInReadyMode(Controller Cont)
        {
            if (Cont == null)
                return false;

            if (!Cont.Connected)
                return false;

            // Ready means connected and at run level AutoRun; null counts as not ready.
            if (Cont.RunLevel != Level.AutoRun)
                return false;

            return true;
        }

        /// <summary>
        /// Return the station collision set if exsited, otherwise create and add it
        /// </summary>
        /// <returns></returns>
        public static CollisionSet GetStationCollisionSet()
        {
            // The new set named CollisionSet serves as a name key. An existing set with that name
            // is returned as is; otherwise the new empty set is added to the station and returned.
            CollisionSet cs = new CollisionSet();
            cs.Name = "CollisionSet";
            CollisionSet temp = CollisionSetContains(cs);
            if (temp != null)
                cs = temp;
            else
                ResetCollisionSet(cs);

            return cs;
        }

        public static void ResetCollisionSet(CollisionSet cs)
        {
            cs.Name = "CollisionSet";

            Station stn = (Station)(Project.ActiveProject);
            CollisionSet temp = CollisionSetContains(cs);
            // If a set with the same name exists, the first such set is removed and cs is added in
            // its place.
            if (temp == null)
                stn.CollisionSets.Add(cs);
            else
            {
                stn.CollisionSets.Remove(temp);
                stn.CollisionSets.Add(cs);
            }
        }

        private static CollisionSet CollisionSetContains(CollisionSet cs)
        {
            foreach (var temp in ((Station)(Project.ActiveProject)).CollisionSets)
            {
                // Sets are matched by name only, and the first match is returned.
                if (temp.Name == cs.Name)
                    return temp;
            }
            return null;
        }

        /// <summary>
        /// For target, make sure that if it has a none zero via point
        /// </summary>
        /// <param name="moveIns"></param>
        /// <returns></returns>
        public static bool HasViaPoint(RsMoveInstruction moveIns)
        {
            try
            {
                // A missing parent, a missing argument, or an argument value containing an opening
                // parenthesis all count as no point; any exception also yields false.
                if (moveIns.Parent == null)
                    return false;

                var arg = moveIns.GetViaPointArgument();
                if (arg != null)
                {
                    if (arg.Value.Contains(@"("))
                        return false;
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        public static bool HasCircPoint(RsMoveInstruction moveIns)
        {
            try
            {
                if (moveIns.Parent == null)
                    return false;

                // Same rules as HasViaPoint, applied to the circle point argument.
                var arg = moveIns.GetCirPointArgument();
                if (arg != null)
                {
                    if (arg.Value.Contains(@"("))
                        return false;
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        public static bool HasToPoint(RsMoveInstruction moveIns)
        {
            try
            {
                if (moveIns.Parent == null)
                    return false;

                // Same rules as HasViaPoint, applied to the to point argument.
                var arg = moveIns.GetToPointArgument();
                if (arg != null)
                {
                    if (arg.Value.Contains(@"("))
                        return false;
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        public static RsTarget ViaPoint(RsMoveInstruction moveIns)
        {
            try
            {
                var arg = moveIns.GetViaPointArgument();
                if (arg == null)
                    return null;

                // The argument value is looked up as a robtarget in the active task; the first
                // match is returned, or null if none or on any exception. The parent and
                // parenthesis checks of the Has methods are not made here.
                var targets = Station.ActiveStation.ActiveTask.FindTargetsByRobTarget(arg.Value);
                if (targets.Length > 0)
                    return (RsTarget)targets[0];
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        public static RsTarget CircPoint(RsMoveInstruction moveIns)
        {
            try
            {
                // Same lookup as ViaPoint, for the circle argument, through the active project's
                // task.
                RsTask task = ((Station)(Project.ActiveProject)).ActiveTask;
                var arg = moveIns.GetCirPointArgument();
                if (arg == null)
                    return null;

                var targets = task.FindTargetsByRobTarget(arg.Value);
                if (targets.Length > 0)
                    return (RsTarget)targets[0];
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        public static RsTarget ToPoint(RsMoveInstruction moveIns)
        {
            try
            {
                RsTask task = ((Station)(Project.ActiveProject)).ActiveTask;
                // Same lookup as ViaPoint, for the to argument.
                var arg = moveIns.GetToPointArgument();
                if (arg == null)
                    return null;

                var targets = task.FindTargetsByRobTarget(arg.Value);
                if (targets.Length > 0)
                    return (RsTarget)targets[0];
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get ErrorType's priority 
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ErrorType GetPriorityType(ErrorType type)
        {
            // Buckets the numeric value into a priority state by ascending thresholds; for
            // example, 3 gives Collision and 100 gives WristFlip. NotReady is checked first, and
            // any other value of 16384 or more falls through and stays NotReady.
            var state = ErrorType.NotReady;
            if (type == ErrorType.NotReady)
                state = ErrorType.NotReady;
            else if ((int)type == 0)
                state = ErrorType.None;
            else if ((int)type < 2)
                state = ErrorType.InterCollision;
            else if ((int)type < 4)
                state = ErrorType.Collision;
            else if ((int)type < 64)
                state = ErrorType.InterSingularity;
            else if ((int)type < 512)
                state = ErrorType.WristFlip;
            else if ((int)type < 1024)
                state = ErrorType.Singularity;
            else if ((int)type < 4096)
                state = ErrorType.InterOutsideReach;
            else if ((int)type < 16384)
                state = ErrorType.OutsideReach;

            return state;
        }

        // Trans the motion error type to my error type
        public static ErrorType ErrorTrans(MotionErrorType type, bool isInter)
        {
            // Unlike initErrorType, None maps to None here, and isInter selects the Inter variant;
            // for example, (Singularity, true) gives InterSingularity. Unlisted values give Other
            // or InterOther.
            ErrorType result = ErrorType.None;
            switch (type)
            {
                case MotionErrorType.None:
                    result = ErrorType.None;
                    break;
                case MotionErrorType.OutsideReach:
                    if (isInter)
                        result = ErrorType.InterOutsideReach;
                    else
                        result = ErrorType.OutsideReach;
                    break;
                case MotionErrorType.OutOfRange:
                    if (isInter)
                        result = ErrorType.InterOutOfRange;
                    else
                        result = ErrorType.OutOfRange;
                    break;
                case MotionErrorType.Singularity:
                    if (isInter)
                        result = ErrorType.InterSingularity;
                    else
                        result = ErrorType.Singularity;
                    break;
                case MotionErrorType.WristFlip:
                    if (isInter)
                        result = ErrorType.InterWristFlip;
                    else
                        result = ErrorType.WristFlip;
                    break;
                case MotionErrorType.LargeJointChange:
                    if (isInter)
                        result = ErrorType.InterLargeJointChange;
                    else
                        result = ErrorType.LargeJointChange;
                    break;
                case MotionErrorType.Collision:
                    if (isInter)
                        result = ErrorType.InterCollision;
                    else
                        result = ErrorType.Collision;
                    break;
                default:
                    if (isInter)
                        result = ErrorType.InterOther;
                    else
                        result = ErrorType.Other;
                    break;
            }
            return result;
        }
    }
}
