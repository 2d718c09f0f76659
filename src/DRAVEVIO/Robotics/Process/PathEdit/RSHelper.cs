/*
 * Links path-editor RobotTarget objects to station RsTarget objects and to the host UI.
 * CreateRsTarget builds a new RsTarget and tags it with a CreatedBy attribute. It then calls
 * ResetRsTarget, which copies the name, work object, frame and six external axis values from the
 * RobotTarget. RemoveRsTargetsCreatedByPathEditor later looks for that tag and deletes only those
 * targets from the active task. GetRsTargetName supplies the name for both creation and reset. The
 * other methods find the main graphic view, or write windows, control trees, object fields and a
 * control's KeyDown handlers to the Logger.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public class RSHelper
    {
        /// <summary>
        /// Attribute key and value written onto every target made by CreateRsTarget and matched by
        /// RemoveRsTargetsCreatedByPathEditor; if either string changes, targets tagged with the
        /// old values are no longer found for removal.
        /// </summary>
        private const string kCreatedBy = "CreatedBy";
        private const string kPathEditor = "PathEditor";

        /// <summary>
        /// Returns the control of the first window in UIEnvironment.Windows that is both a
        /// DocumentWindow and hosts a GraphicControl, or null when no window matches.
        /// </summary>
        public static GraphicControl GetMainGraphicControl()
        {
            foreach (Window window in UIEnvironment.Windows)
            {
                if (window.Control is GraphicControl && window is DocumentWindow)
                {
                    return (window.Control as GraphicControl);
                }
            }
            return null;
        }

        public static void ResetRsTarget(RsTarget rsTarget, RobotTarget robotTarget, RsWorkObject workObj)
        {
            string name = GetRsTargetName(robotTarget);
            // Names longer than 32 characters are cut to their first 32, so a 40-character name
            // keeps characters 0 to 31.
            if (name.Length > 32)
            {
                name = name.Substring(0, 32);
            }
            rsTarget.RobTarget.Name = name;
            // The target name is read back from RobTarget.Name after assignment, so both names
            // hold whatever value the RobTarget stored.
            rsTarget.Name = rsTarget.RobTarget.Name;
            rsTarget.WorkObject = workObj;
            Matrix4 mat = robotTarget.MatInActiveWobj;
            // MatInActiveWobj is converted in place by TargetInfoHelper.MatMM2M, and the frame
            // receives the converted matrix, not the raw one.
            TargetInfoHelper.MatMM2M(ref mat);
            rsTarget.RobTarget.Frame.Matrix = mat;
            // ExAxisValues must hold at least six entries; indices 0 to 5 map in order onto Eax_a
            // to Eax_f.
            ExternalAxisValues extAxisValues = new ExternalAxisValues();
            extAxisValues.Eax_a = robotTarget.ExAxisValues[0];
            extAxisValues.Eax_b = robotTarget.ExAxisValues[1];
            extAxisValues.Eax_c = robotTarget.ExAxisValues[2];
            extAxisValues.Eax_d = robotTarget.ExAxisValues[3];
            extAxisValues.Eax_e = robotTarget.ExAxisValues[4];
            extAxisValues.Eax_f = robotTarget.ExAxisValues[5];
            rsTarget.RobTarget.SetExternalAxes(extAxisValues, false);
        }
        
        /// <summary>
        /// A circular move has two targets, told apart by reference equality with
        /// Instruction.Target2. For instruction "P10", Target2 gets "P10_t2" and the other target
        /// gets "P10_t1"; every other move type uses the plain instruction name. The result then
        /// goes through PathEdit.GetValidName.
        /// </summary>
        public static string GetRsTargetName(RobotTarget target)
        {
            string name = string.Empty;
            if (target.Instruction.MotionType == MoveType.Circular)
            {
                if (target == target.Instruction.Target2)
                {
                    name = target.Instruction.Name + "_t2";
                }
                else
                {
                    name = target.Instruction.Name + "_t1";
                }
            }
            else
            {
                name = target.Instruction.Name;
            }
            return PathEdit.GetValidName(name, "_", 1);
        }

        public static void RemoveRsTargetsCreatedByPathEditor()
        {
            // Matches are gathered first and removed in a second loop, so Targets is not modified
            // while it is being enumerated.
            System.Collections.Generic.List<RsTarget> targets = new System.Collections.Generic.List<RsTarget>();
            foreach (RsTarget target in Station.ActiveStation.ActiveTask.Targets)
            {
                string attr = string.Empty;
                // Targets without the attribute, or with a different value for it, are left in
                // place.
                if (target.Attributes.TryGetValue(kCreatedBy, out attr))
                {
                    if (attr == kPathEditor)
                    {
                        targets.Add(target);
                    }
                }
            }
            foreach (RsTarget target in targets)
            {
                Station.ActiveStation.ActiveTask.Targets.Remove(target);
            }
        }

        /// <summary>
        /// The name set here is assigned again by ResetRsTarget, which also applies the
        /// 32-character cut.
        /// </summary>
        public static RsTarget CreateRsTarget(RobotTarget robotTarget, RsWorkObject workObj)
        {
            RsRobTarget robTarget = new RsRobTarget();
            robTarget.Name = GetRsTargetName(robotTarget);
            RsTarget rsTarget = new RsTarget(workObj, robTarget);
            rsTarget.ShowName = true;
            rsTarget.Attributes.Add(kCreatedBy, kPathEditor);
            ResetRsTarget(rsTarget, robotTarget, workObj);
            return rsTarget;
        }
        
        /// <summary>
        /// Logs the caption of each ToolWindow in turn until it reaches one whose caption exactly
        /// matches a fixed string. It then writes that window's control tree and stops.
        /// </summary>
        public static void TraverseToolWindows()
        {
            foreach (DRAVEVIO.Robotics.RobotStudio.Environment.Window window in DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows)
            {
                if (window is ToolWindow)
                {
                    Logger.AddMessage("[tool window]: " + window.Caption);
                    if (window.Caption == "Joint jog: RTT_BOBIN_11_7")
                    {
                        TraverseControl((window as ToolWindow).Control, "  ");
                        return;
                    }
                }
            }
        }
       
        /// <summary>
        /// Walks the control tree depth-first, and each level adds four spaces to the log prefix.
        /// </summary>
        public static void TraverseControl(Control ctrl, string prefix)
        {
            Logger.AddMessage(string.Format("{0} text:{1}, type:{2}", prefix, ctrl.Text, ctrl.GetType().FullName));
            if (ctrl.HasChildren)
            {
                foreach (Control control in ctrl.Controls)
                {
                    TraverseControl(control, "    " + prefix);
                }
            }
        }
       
        public static void PrintObject(Object obj)
        {
            // Lists public and non-public instance fields of obj's runtime type; GetFields does
            // not return private fields declared on base classes.
            FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            Logger.AddMessage("obj: " + obj.ToString());
            foreach (FieldInfo info in fields)
            {
                Object value = info.GetValue(obj);
                Logger.AddMessage(string.Format("    {0} : {1} ({2})", info.Name, value, value == null ? "null" : value.GetType().FullName));
            }
        }
        
        /// <summary>
        /// Reads the private static key EventKeyDown from Control and looks it up in the
        /// Component's non-public Events list. The result is the combined KeyDown delegate, or null
        /// when no handler is attached.
        /// </summary>
        public static Delegate GetKeyDown(Control control)
        {
            Object key = typeof(Control).GetField("EventKeyDown", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return ((EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control, null))[key];
        }
    }
}
