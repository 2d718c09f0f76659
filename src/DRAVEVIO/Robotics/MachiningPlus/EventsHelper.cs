/*
 * Finds and checks service-move files, which are .mod text modules kept in a user library folder
 * and a system library folder. GetEventPathByName builds a candidate path in each folder and asks
 * CheckEventFile whether that file is a well-formed event. The user library is tried first, so a
 * valid user file hides a system file of the same name. CheckEventFile reads the file in one pass
 * and also returns its name, description and procedure body.
 */
using DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class EventsHelper
    {
        /// <summary>
        /// Creates the folder and any missing parents on first use, so the returned folder exists
        /// once the call returns without throwing.
        /// </summary>
        public static string GetUserEventDir()
        {
            string appDir = RSHelper.GetRSHomeFolder();
            string eventDir = Path.Combine(Path.Combine(appDir, "User Library") ,  "User Service Move Library");
            if (!Directory.Exists(eventDir))
            {
                Directory.CreateDirectory(eventDir);
            }
            return eventDir;
        }
        /// <summary>
        /// Rooted at CAMSetup.AppDir instead of the RS home folder; like the user folder, it is
        /// created as a side effect of every lookup.
        /// </summary>
        public static string GetSysEventDir()
        {
            string eventDir= Path.Combine(Path.Combine(CAMSetup.AppDir, "System Library") , "System Service Move Library");
            if (!Directory.Exists(eventDir))
            {
                Directory.CreateDirectory(eventDir);
            }
            return eventDir;
        }
        /// <summary>
        /// 通过文件名找到Event完整名
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetEventPathByName(string fileName)
        {
            string name = string.Empty, des = string.Empty, ins = string.Empty;
            string userEventDir = GetUserEventDir();
            string sysEventDir = GetSysEventDir();
            // The .mod extension is appended here, so fileName must be passed without an
            // extension.
            string userEventPath = string.Format(@"{0}\{1}.mod", userEventDir, fileName);
            string sysEventPath = string.Format(@"{0}\{1}.mod", sysEventDir, fileName);

            if (CheckEventFile(userEventPath, out name, out des, out ins))
            {
                return userEventPath;
            }
            else if (CheckEventFile(sysEventPath, out name, out des, out ins))
            {
                return sysEventPath;
            }
            // An empty string, not null, means neither folder holds a valid event of that name,
            // including when a file exists but fails validation.
            return string.Empty;

        }

        /// <summary>
        /// 读取Event文件。
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="name"></param>
        /// <param name="des"></param>
        /// <param name="instruction"></param>
        /// <returns></returns>
        public static bool CheckEventFile(string dir, out string name, out string des, out string instruction)
        {
            // The outputs are reset first, so every false return hands back empty strings rather
            // than stale values.
            name = "";
            des = "";
            instruction = "";
            if (!File.Exists(dir))
            {
                return false;
            }
            string fileName = Path.GetFileNameWithoutExtension(dir);
            string[] events = File.ReadAllLines(dir);
            name = fileName;
            // The expected names come from the file name: for Home.mod the file needs a line
            // MODULE m_Home and a line PROC p_Home(), each alone on its line apart from
            // whitespace.
            Regex module = new Regex(string.Format(@"^\s*MODULE\s+m_{0}\s*$", fileName), RegexOptions.Compiled);
            Regex moduleEnd = new Regex(string.Format(@"^\s*ENDMODULE\s*$"), RegexOptions.Compiled);
            Regex proc = new Regex(string.Format(@"^\s*PROC\s+p_{0}\(\)\s*$", fileName), RegexOptions.Compiled);
            Regex procEnd = new Regex(string.Format(@"^\s*ENDPROC\s*$"), RegexOptions.Compiled);
            Regex inDes = new Regex(string.Format(@"^\s*!Description:"), RegexOptions.Compiled);
            if (events.Count() == 0)
            {
                return false;
            }
            bool isModuleNameRight = false,
                isModuleEnd = false,
                isProc = false,
                isProcEnd = false,
                isDesRight = false;
            // Each line is tested against the patterns in this order and only the first match
            // counts, so a description line inside the procedure becomes the description, not an
            // instruction.
            for (int i = 0; i < events.Count(); i++)
            {
                string str = events[i];
                if (module.IsMatch(str))
                {
                    isModuleNameRight = true;
                }
                else if (moduleEnd.IsMatch(str))
                {
                    isModuleEnd = true;
                }
                else if (proc.IsMatch(str))
                {
                    isProc = true;
                }
                else if (procEnd.IsMatch(str))
                {
                    isProcEnd = true;
                }
                else if (inDes.IsMatch(str))
                {
                    isDesRight = true;
                    // Only the prefix is stripped; if several description lines exist, the last
                    // one wins.
                    des = Regex.Replace(str, @"^\s*!Description:", "");
                }
                else if (isProc && !isProcEnd)
                {
                    if (instruction != "")
                    {
                        instruction += Environment.NewLine;
                    }
                    instruction += str;
                }
            }
            // All five markers must have been seen, but their order in the file is not checked.
            if (isModuleNameRight && isModuleEnd && isProc && isProcEnd && isDesRight)
            {
                return true;
            }
            return false;
        }
    }
}
