/*
 * Keeps a list of action-event templates that is read from and written to two XML files: a
 * per-user library under the Personal folder and a system library in a Machining folder beside the
 * assembly's folder. Load merges both files into one list, user templates first. Save writes back
 * only the templates whose names are not in the system file, so system entries do not get copied
 * into the user file. The static add, delete and lookup helpers each call Load, work on that
 * freshly read list, and save where they change it, so no instance is shared between calls.
 * Template names are the key for lookup, removal and replacement, and EventConverter turns stored
 * templates into PathEvent objects.
 */
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The template list is the only instance state; everything else is static paths and file
    /// helpers.
    /// </summary>
    public class ActionEventLibrary
    {
        public ActionEventLibrary()
        {
            // Starting with an empty list lets Add, Append and FindTemplate work on a new library
            // without null checks.
            this.ActionEventTemplates = new List<ActionEventTemplate>();
        }

        #region interface
        /// <summary>
        /// 通过名字查找模板
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ActionEventTemplate FindTemplate(string name)
        {
            // Linear scan that returns the first template whose name is exactly equal
            // (case-sensitive), or null when none matches. Because Load puts user templates before
            // system ones, a user template shadows a system template of the same name.
            foreach (var item in ActionEventTemplates)
            {
                if (item.EventName == name)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 追加另一个库的所有模板
        /// </summary>
        /// <param name="lib"></param>
        public void Append(ActionEventLibrary lib)
        {
            // A null library is ignored so Load can pass a side whose file was missing.
            if (lib == null)
            {
                return;
            }
            // Templates are added by reference, not copied, so both libraries share the same
            // template objects afterwards.
            this.ActionEventTemplates.AddRange(lib.ActionEventTemplates);
        }

        /// <summary>
        ///  拷贝这个类，而不仅仅是引用
        /// </summary>
        /// <returns></returns>
        public ActionEventLibrary Copy()
        {
            ActionEventLibrary eventLibrary = new ActionEventLibrary();
            foreach (var item in this.ActionEventTemplates)
            {
                // ActionEventTemplate.Copy also duplicates each argument, so edits to the copy do
                // not reach this library's templates.
                eventLibrary.ActionEventTemplates.Add(item.Copy());
            }
            return eventLibrary;
        }

        /// <summary>
        /// 从User Libary和Sys Library中读取数据模板
        /// </summary>
        /// <returns></returns>
        public static ActionEventLibrary Load()
        {
            // Returns null when neither file exists; callers treat null as an empty library.
            ActionEventLibrary UserLib = null;//用户
            ActionEventLibrary SysLib = null;//系统
            ActionEventLibrary AllLib = null;//所有数据
            // Each library is read only when its file exists; a missing file leaves that side
            // null.
            if (Directory.Exists(ActionEventLibrary.UserDatabaseDir))
            {
                if (File.Exists(ActionEventLibrary.UserDatabaseFile))
                {
                    UserLib = XMLSerializer<ActionEventLibrary>.Load(ActionEventLibrary.UserDatabaseFile);
                }
            }
            else
            {
                RAHelper.RACreateDirectory(ActionEventLibrary.UserDatabaseDir);
            }
            if (Directory.Exists(ActionEventLibrary.SysDatabaseDir))
            {
                if (File.Exists(ActionEventLibrary.SysDatabaseFile))
                {
                    SysLib = XMLSerializer<ActionEventLibrary>.Load(ActionEventLibrary.SysDatabaseFile);
                }
            }
            else
            {
                RAHelper.RACreateDirectory(ActionEventLibrary.SysDatabaseDir);
            }

            // With one file present the result holds just its templates. With both, user templates
            // come first: user {A,B} and system {B,C} gives A,B,B,C, and FindTemplate("B") returns
            // the user copy.
            if (UserLib != null || SysLib != null)
            {
                AllLib = new ActionEventLibrary();
                AllLib.Append(UserLib);
                AllLib.Append(SysLib);
            }
            return AllLib;
        }

        /// <summary>
        /// removeEvent
        /// </summary>
        /// <param name="eventName"></param>
        public void remove(String eventName)
        {
            // Removes every template with this name. Stepping i back after RemoveAt rechecks the
            // element that slid into position i, so adjacent duplicates such as A,A are both
            // removed.
            for (int i = 0; i < ActionEventTemplates.Count; i++)
            {
                if (ActionEventTemplates[i].EventName == eventName)
                {
                    ActionEventTemplates.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// 保存到本地
        /// </summary>
        public void Save()
        {
            // With no system file there is nothing to filter, and a copy of the whole library is
            // written to the user file.
            if (!File.Exists(SysDatabaseFile))
            {
                XMLSerializer<ActionEventLibrary>.Save(Copy(), UserDatabaseFile);
                return;
            }

            // The system file is reread and every template whose name appears there is dropped
            // from a copy before writing, so system templates merged in by Load are not saved as
            // user templates. A user template with a system name is dropped as well. Working on a
            // copy leaves this instance's list unchanged. Example: in-memory A,B,C with system
            // file {C} writes A,B.
            ActionEventLibrary SysLibary = XMLSerializer<ActionEventLibrary>.Load(SysDatabaseFile);
            ActionEventLibrary forsave = Copy();
            // Iterating backwards keeps the remaining indices valid while items are removed.
            for (int i = forsave.ActionEventTemplates.Count - 1; i >= 0; i--)
            {
                var item = forsave.ActionEventTemplates[i];
                if (SysLibary.FindTemplate(item.EventName) != null)
                {
                    forsave.ActionEventTemplates.Remove(item);
                }
            }
            XMLSerializer<ActionEventLibrary>.Save(forsave, UserDatabaseFile);
        }

        /// <summary>
        /// addEventTemplate
        /// </summary>
        /// <param name="ActionEventTemplate"></param>
        public void Add(ActionEventTemplate ActionEventTemplate)
        {
            // No name check is made, so duplicates can be added; the RsActionInstruction overload
            // of AddNewEventInUserLib removes same-named entries first.
            this.ActionEventTemplates.Add(ActionEventTemplate);
        }
        #endregion

        #region static method
        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool DeleteEventInUserLib(string name)
        {
            // Throws if Load returns null because neither library file exists.
            ActionEventLibrary userLibrary = ActionEventLibrary.Load();

            // Only the last matching index survives the loop, so with several templates of this
            // name one call removes only the last of them. Removing a name that is in the system
            // file changes nothing on disk, since Save never writes such names. The library is
            // saved even when nothing matched, and true is returned whenever no exception occurs.
            int target = -1;
            foreach (ActionEventTemplate item in from eventemplate in userLibrary.ActionEventTemplates
                                                 where eventemplate.EventName == name
                                                 select eventemplate)
            {
                target = userLibrary.ActionEventTemplates.IndexOf(item);
            }
            if (target != -1)
            {
                userLibrary.ActionEventTemplates.RemoveAt(target);
            }

            userLibrary.Save();
            return true;
        }

        /// <summary>
        /// 通过名字得到Event
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="pathEvent"></param>
        /// <returns></returns>
        public static bool GetEventByName(string eventName, ref PathEvent pathEvent)
        {
            // This instance is replaced by the out argument. GetAllLibItem builds its rows in
            // template order, so a row's index in allEvents is also its template's index.
            ActionEventLibrary actionEventTemplates2 = new ActionEventLibrary();
            List<string[]> allEvents = GetAllLibItem(out actionEventTemplates2);
            // pathEvent is reset to an empty PathEvent first, so the caller gets a fresh object
            // even when false is returned.
            pathEvent = new PathEvent();
            bool result = false;
            if (allEvents == null)
            {
                return false;
            }
            // The loop does not stop at the first match: if several templates share the name, the
            // last one converted wins. IndexOf on string arrays compares references, which here
            // identify the exact row.
            foreach (string[] item in allEvents)
            {
                if (item[0] == eventName)
                {
                    ActionEventTemplate eventTemplate = actionEventTemplates2.ActionEventTemplates[allEvents.IndexOf(item)];
                    pathEvent = EventConverter.CovertActionEventTemplate2PathEvent(eventTemplate);
                    result = true;
                }
            }
            return result;
        }


        /// <summary>
        /// 得到所有事件模板的数据项
        /// </summary>
        /// <param name="ActionEventLibrary"></param>
        /// <returns></returns>
        public static List<string[]> GetAllLibItem(out ActionEventLibrary ActionEventLibrary)
        {
            List<string[]> table = new List<string[]>();
            ActionEventLibrary = ActionEventLibrary.Load();
            // Null is returned both when no library file exists and when the merged library is
            // empty, so callers never receive an empty table and cannot tell these cases apart.
            if (ActionEventLibrary == null)
            {
                return null;
            }
            if (ActionEventLibrary.ActionEventTemplates.Count == 0)
            {
                return null;
            }

            foreach (ActionEventTemplate item in ActionEventLibrary.ActionEventTemplates)
            {
                // Column order is fixed: index 0 holds the name that GetEventByName matches on,
                // and the last column is bool.ToString, giving "True" or "False".
                table.Add(new string[]
                {
                    item.EventName,
                    item.Des,
                    item.InstructionName,
                    "ActionInstruction",
                    item.IsSys.ToString()
                });
            }

            return table;
        }

        /// <summary>
        /// addEvent(withDesc)
        /// </summary>
        /// <param name="resRAI"></param>
        /// <param name="eventName"></param>
        /// <param name="des"></param>
        public static void AddNewEventInUserLib(RsActionInstruction resRAI, string eventName, string des)
        {
            // The new template comes from a single-instruction, non-system PathEvent;
            // ActionEventTemplate.Create reads only that first instruction.
            ActionEventTemplate ateTemplateRes = ActionEventTemplate.Create(EventConverter.ConvertActionInstruction2PathEvent(in resRAI, eventName, des));
            ActionEventLibrary actionEventLibrary = ActionEventLibrary.Load();
            bool replace = false;//是否存在重名事件
            // Null means neither file exists; a new library is started so Save creates the user
            // file.
            if (actionEventLibrary == null)
            {
                actionEventLibrary = new ActionEventLibrary();
            }
            foreach (ActionEventTemplate item in actionEventLibrary.ActionEventTemplates)
            {
                if (eventName == item.EventName)
                {
                    replace = true;
                }
            }

            // Every existing template of this name is removed before the new one is appended, so
            // the name ends up with one entry at the end of the list: A,B,C plus a new B gives
            // A,C,B. If the name is in the system file, Save still drops it.
            if (replace)
            {
                actionEventLibrary.remove(eventName);
                actionEventLibrary.Add(ateTemplateRes);
            }
            else
            {
                actionEventLibrary.Add(ateTemplateRes);
            }
            actionEventLibrary.Save();
        }

        /// <summary>
        /// Unlike the overload above, existing names are not checked, so a second call with the
        /// same name adds a duplicate. des is written into the caller's PathEvent, and Create needs
        /// at least one instruction in it.
        /// </summary>
        public static void AddNewEventInUserLib(PathEvent pathEvent, string des)
        {
            pathEvent.DescriptionInPathEvent = des;
            ActionEventTemplate ateTemplateRes = ActionEventTemplate.Create(pathEvent);
            ActionEventLibrary actionEventLibrary = ActionEventLibrary.Load();
            if (actionEventLibrary == null)
            {
                actionEventLibrary = new ActionEventLibrary();
            }
            actionEventLibrary.Add(ateTemplateRes);
            actionEventLibrary.Save();
        }

        /// <summary>
        /// 默认用户数据库文件夹
        /// </summary>
        public static string UserDatabaseDir
        {
            get
            {
                // The folder is created on access when missing, so UserDatabaseFile can be written
                // without a separate create step.
                string text = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\RobotStudio\\Machining";
                text = Path.Combine(text, "User Library", "User Defined Event Library");
                if (!Directory.Exists(text))
                {
                    Directory.CreateDirectory(text);
                }
                return text;
            }
        }

        /// <summary>
        /// 默认用户数据库文件路径
        /// </summary>
        public static string UserDatabaseFile
        {
            get
            {
                string result  = Path.Combine(UserDatabaseDir, "user_event_library.xml");
                return result ;
            }
        }


        /// <summary>
        /// 默认系统数据库文件夹
        /// </summary>
        public static string SysDatabaseDir
        {
            get
            {
                // Like the user folder, the system folder is created on access when missing.
                string text = ActionEventLibrary.GetAppDir();
                text = Path.Combine(text, "System Library", "System PreDefined Event Library");
                if (!Directory.Exists(text))
                {
                    Directory.CreateDirectory(text);
                }
                return text;
            }
        }

        /// <summary>
        /// 默认系统数据库文件路径
        /// </summary>
        public static string SysDatabaseFile
        {
            get
            {
                string text = Path.Combine(SysDatabaseDir, "system_event_library.xml");
                return text;
            }
        }

        private static string GetAppDir()
        {
            string text = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // The ".." is kept in the returned path. An assembly in C:\App\Bin gives
            // C:\App\Bin\..\Machining, which resolves to C:\App\Machining.
            return Path.Combine(Path.GetDirectoryName(text), "..\\Machining");
        }
        #endregion

        /// <summary>
        /// XmlElement on a list writes one element per template directly under the root, with no
        /// wrapping container element.
        /// </summary>
        [XmlElement]
        public List<ActionEventTemplate> ActionEventTemplates { get; set; }


    }
}
