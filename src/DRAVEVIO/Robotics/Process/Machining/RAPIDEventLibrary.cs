/*
 * Holds RAPID event templates in memory and manages the two RAPID module files they come from: a
 * user library under the user's documents folder and a system library beside the running assembly.
 * Load parses both files into templates, with user events ahead of system ones. The static add and
 * delete methods edit the user file as plain text, inserting a PROC block before ENDMODULE or
 * cutting a PROC-to-ENDPROC block out. The readers turn each PROC into a five-field string array:
 * name, description, instructions, the fixed source "RAPID", and "True" for the system file or
 * "False" otherwise. The directory properties create their folders when read.
 */
using DRAVEVIO.Robotics.Process.App;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.Machining
{
    // Event Library Host for both User and System Action Events
    public class RAPIDEventLibrary
    {
        [XmlElement]
        public List<RAPIDEventTemplate> RAPIDEventTemplates
        {
            get;
            set;
        }
        public RAPIDEventLibrary()
        {
            RAPIDEventTemplates = new List<RAPIDEventTemplate>();
        }

        /// <summary>
        /// The copy has its own list, and each template in it comes from that template's Copy.
        /// </summary>
        public RAPIDEventLibrary Copy()
        {
            var copyLib = new RAPIDEventLibrary();
            foreach (var template in RAPIDEventTemplates)
            {
                copyLib.RAPIDEventTemplates.Add(template.Copy());
            }

            return copyLib;
        }

        /// <summary>
        /// Null is ignored. Incoming templates are added as they are, not through Copy. Duplicate
        /// names are kept, and FindTemplate then returns the earlier one.
        /// </summary>
        public void Append(RAPIDEventLibrary lib)
        {
            if (lib == null)
                return;

            RAPIDEventTemplates.AddRange(lib.RAPIDEventTemplates);
        }

        /// <summary>
        /// Linear scan with an exact, case-sensitive comparison. The first template with the name
        /// is returned, and null means no match.
        /// </summary>
        public RAPIDEventTemplate FindTemplate(string name)
        {
            foreach (var temp in RAPIDEventTemplates)
            {
                if (temp.EventName == name)
                    return temp;
            }

            return null;
        }

        /// <summary>
        /// Each file is parsed only if it exists. A missing, empty or PROC-less file adds nothing,
        /// so the result is never null but may be empty.
        /// </summary>
        public static RAPIDEventLibrary Load()
        {
            RAPIDEventLibrary usrLib = null;
            RAPIDEventLibrary sysLib = null;
            var lib = new RAPIDEventLibrary();

            /// User Action Library
            var userDatabaseDir = UserDatabaseDir;
            if (Directory.Exists(userDatabaseDir))
            {
                var dataFile = UserDatabaseFile;
                if (File.Exists(dataFile))
                {
                    usrLib = GetAllLibItem(dataFile);
                }
            }
            else
            {
                RAHelper.RACreateDirectory(userDatabaseDir);
            }

            /// System Action Library
            var sysDatabaseDir = SysDatabaseDir;
            if (Directory.Exists(sysDatabaseDir))
            {
                var dataFile = SysDatabaseFile;
                if (File.Exists(dataFile))
                {
                    sysLib = GetAllLibItem(dataFile);
                }
            }
            else
            {
                RAHelper.RACreateDirectory(sysDatabaseDir);
            }

            // Either library may be missing or hold no events. User events go first, so lookups
            // prefer them.
            if (usrLib != null || sysLib != null)
            {
                lib.Append(usrLib);
                lib.Append(sysLib);
            }

            return lib;
        }

        /// <summary>
        /// Writes a module holding only the "MODULE m_" header and ENDMODULE, replacing any file
        /// already at that path. The readers' module-begin pattern expects this exact header form.
        /// </summary>
        public static void CreateBlankLibModFile(bool IsUserMod)
        {
            if (IsUserMod)
            {
                var fileName = "user_event_library";
                var streamWriter = new StreamWriter($"{UserDatabaseDir}\\{fileName}.mod");
                streamWriter.WriteLine("MODULE m_" + fileName);
                streamWriter.WriteLine("ENDMODULE");
                streamWriter.Close();
            }
            else
            {
                var fileName = "system_event_library";
                var streamWriter = new StreamWriter($"{SysDatabaseDir}\\{fileName}.mod");
                streamWriter.WriteLine("MODULE m_" + fileName);
                streamWriter.WriteLine("ENDMODULE");
                streamWriter.Close();
            }
        }

        /// <summary>
        /// Add a new event in user library please check the event name is valid. 
        /// The API will override the event which is already exist in user lib.
        /// Please use CheckNameIsDuplicateInSysAndUserLib to check whether the event already exists in system lib.
        /// </summary>
        public static bool AddNewEventInUserLib(string name, string des, string ins)
        {
            var fileName = "user_event_library";
            var dir = UserDatabaseDir;
            var path = $"{dir}\\{fileName}.mod";

            if (!File.Exists(path))
            {
                CreateBlankLibModFile(true);
            }

            // An existing user event with the same name is removed first, so the append below acts
            // as a replace, also when the system library holds the name too. A name found only in
            // the system library leaves the user file as it is, as there is nothing to remove.
            if (CheckNameIsDuplicateInSysAndUserLib(name, out _))
            {
                DeleteOneEventInUserLib(name);
            }

            var structureLine = string.Empty;
            var buffer = new System.Text.StringBuilder();
            // Copies the file line by line into the buffer, each line ending in CRLF.
            using (var readFile = new StreamReader(path))
            {
                while ((structureLine = readFile.ReadLine()) != null)
                {
                    buffer.Append(structureLine);
                    buffer.Append("\r\n");
                    // The new event is added only when a line reads exactly ENDMODULE. Otherwise
                    // the file is rewritten unchanged and true is still returned.
                    if (structureLine == "ENDMODULE")
                    {
                        // Every ENDMODULE already in the buffer becomes a line break. Then the
                        // PROC line, the description comment, the instructions and ENDPROC are
                        // appended, followed by a fresh ENDMODULE.
                        buffer.Replace("ENDMODULE", "\r\n");
                        buffer.Append($"PROC p_" + name + "()");
                        buffer.Append("\r\n");
                        buffer.Append($"!Description:" + des);
                        buffer.Append("\r\n");
                        buffer.Append(ins);
                        buffer.Append("\r\n");
                        buffer.Append("ENDPROC");
                        buffer.Append("\r\n");
                        buffer.Append("ENDMODULE");
                    }
                }
            }

            // Collapses the runs of line breaks left by the replacement. Replace works on
            // non-overlapping pairs, so three CRLFs become two after one pass and one after the
            // second. Blank lines in the existing text and in the new instructions are removed as
            // well.
            buffer = buffer.Replace("\r\n\r\n", "\r\n").Replace("\r\n\r\n", "\r\n");
            File.WriteAllText(path, buffer.ToString());
            return true;
        }

        /// <summary>
        /// Reports whether either library holds a PROC line containing "PROC p_" plus the name
        /// plus "()". If both libraries match, the system library is checked last and IsSys ends
        /// true. Missing files are created empty first.
        /// </summary>
        public static bool CheckNameIsDuplicateInSysAndUserLib(string neweventName, out bool IsSys)
        {
            var usrFileName = "user_event_library";
            var sysFileName = "system_event_library";
            var usrdir = UserDatabaseDir;
            var sysdir = SysDatabaseDir;
            var usrpath = $"{usrdir}\\{usrFileName}.mod";
            var syspath = $"{sysdir}\\{sysFileName}.mod";

            // Both files are read to the end without stopping at a match. Because the test is a
            // substring one, indentation or other text around the PROC header on the line still
            // counts.
            bool status = false;
            IsSys = false;
            if (!File.Exists(usrpath))
            {
                CreateBlankLibModFile(true);
            }

            if (!File.Exists(syspath))
            {
                CreateBlankLibModFile(false);
            }

            string structureLine = string.Empty;
            using (StreamReader readFile = new StreamReader(usrpath))
            {
                while ((structureLine = readFile.ReadLine()) != null)
                {
                    if (structureLine.Contains($"PROC p_" + neweventName + "()"))
                    {
                        status = true;
                        IsSys = false;
                    }
                }
            }

            using (StreamReader readFile = new StreamReader(syspath))
            {
                while ((structureLine = readFile.ReadLine()) != null)
                {
                    if (structureLine.Contains($"PROC p_" + neweventName + "()"))
                    {
                        status = true;
                        IsSys = true;
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Removes the first PROC block for the name from the user file, from its PROC line through
        /// the next line containing ENDPROC in any case. Returns false without writing when the
        /// file is missing, the name is not found, or no ENDPROC follows it.
        /// </summary>
        public static bool DeleteOneEventInUserLib(string name)
        {
            var fileName = "user_event_library";
            var dir = UserDatabaseDir;
            var path = $"{dir}\\{fileName}.mod";

            if (!File.Exists(path))
            {
                return false;
            }

            var readLines = File.ReadAllLines(path).ToList();
            int firstIndex = -1;
            int latestIndex = -1;
            bool startDel = false;
            for (int i = 0; i < readLines.Count; i++)
            {
                var line = readLines[i];
                // A line matches when, after leading whitespace plus "PROC p_" and every "()" are
                // removed, it equals the name exactly.
                if (Regex.Replace(line, @"^\s*PROC p_", "").Replace("()", "") == name)
                {
                    firstIndex = i;
                    startDel = true;
                }
                else
                {
                    if (line.ToUpper().Contains("ENDPROC"))
                    {
                        if (startDel)
                        {
                            latestIndex = i;
                            startDel = false;
                            break;
                        }
                    }
                }
            }

            if (firstIndex < 0 || latestIndex < 0)
            {
                return false;
            }

            // The range is inclusive: PROC at index 3 and ENDPROC at index 7 give RemoveRange(3,
            // 5), so five lines go.
            readLines.RemoveRange(firstIndex, latestIndex - firstIndex + 1);
            string[] readLinesArray = readLines.ToArray();
            File.WriteAllLines(path, readLinesArray);
            return true;
        }

        /// <summary>
        /// Both libraries are read on every call, but only the one chosen by isSys is searched. The
        /// scan does not stop at a match, so with duplicate names the last one in the file wins.
        /// With no match, or an empty or missing library, both outputs stay empty strings.
        /// </summary>
        public static void GetEventByName(string eventName, bool isSys, out string des, out string ins)
        {
            var readUserListLines = GetAllLibItemInUserLib();
            var readSysListLines = GetAllLibItemInSysLib();

            des = "";
            ins = "";
            if (!isSys)
            {
                if (readUserListLines == null || readUserListLines.Count == 0)
                    return;
                foreach (var line in readUserListLines)
                {
                    if (line[0] == eventName)
                    {
                        des = line[1];
                        ins = line[2];
                    }
                }
            }
            else
            {
                if (readSysListLines == null || readSysListLines.Count == 0)
                    return;
                foreach (var item in readSysListLines)
                {
                    if (item[0] == eventName)
                    {
                        des = item[1];
                        ins = item[2];
                    }
                }
            }
        }

        /// <summary>
        /// Parses the user file into one five-field array per event, with "False" in the last
        /// field. A missing file is created blank and null is returned. Null is also returned for
        /// an empty file or one with no line containing PROC in any case.
        /// </summary>
        private static List<string[]> GetAllLibItemInUserLib()
        {
            var readList = new List<string[]>();
            var fileName = "user_event_library";
            var dir = UserDatabaseDir;
            var path = $"{dir}\\{fileName}.mod";

            if (!File.Exists(path))
            {
                CreateBlankLibModFile(true);
                return null;
            }

            var readLines = File.ReadAllLines(path);
            if (readLines.Count() == 0)
                return null;

            if (string.IsNullOrEmpty(readLines.FirstOrDefault(res => res.ToUpper().Contains("PROC"))))
            {
                return null;
            }

            Regex regEventStart = new Regex(@"^\s*PROC p_", RegexOptions.Compiled);
            Regex regEventEnd = new Regex(@"^\s*ENDPROC\s*$", RegexOptions.Compiled);
            Regex regDiscription = new Regex(@"^\s*!Description:", RegexOptions.Compiled);
            Regex regModuleBegin = new Regex(@"^\s*MODULE\s+m_" + fileName + @"\s*$", RegexOptions.Compiled);
            Regex regModuleEnd = new Regex(@"^\s*ENDMODULE\s*$", RegexOptions.Compiled);


            bool findEventStart = false;
            bool findEventEnd = false;
            string eventName = string.Empty;
            string eventDisp = string.Empty;
            string eventInstr = string.Empty;
            // Working array for the event being read. It is cleared after each event, so a slot
            // not set before ENDPROC, such as the description of a PROC without one, stays null in
            // the stored copy.
            string[] eventIns = new string[5];
            for (var i = 0; i < readLines.Count(); ++i)
            {
                var line = readLines[i];
                // Only truly empty lines are skipped. Lines of spaces still become instruction
                // text.
                if (line == string.Empty || line == "" || line == "\r\n")
                    continue;

                // The tests run in a fixed order: PROC header, a lone ENDPROC, module lines, then
                // description or instruction.
                if (regEventStart.IsMatch(line))
                {
                    findEventStart = true;
                    findEventEnd = false;
                    // "PROC p_Clamp()" gives the name "Clamp".
                    eventName = Regex.Replace(line, @"^\s*PROC p_", "").Replace("()", "");
                    StringConstructor(ref eventIns, 0, eventName);
                }
                else if (regEventEnd.IsMatch(line))
                {
                    StringConstructor(ref eventIns, 2, eventInstr);
                    StringConstructor(ref eventIns, 3, "RAPID");
                    StringConstructor(ref eventIns, 4, Convert.ToString(false));

                    // A clone is stored because the working array is cleared right after.
                    var readEventList = (string[])eventIns.Clone();
                    readList.Add(readEventList);
                    Array.Clear(eventIns, 0, eventIns.Length);

                    eventInstr = String.Empty;
                    findEventEnd = true;
                    findEventStart = false;
                }
                else if (regModuleBegin.IsMatch(line) || regModuleEnd.IsMatch(line))
                {
                    continue;
                }
                else
                {
                    // A description line counts only inside a PROC. Outside one it is read and
                    // dropped.
                    if (regDiscription.IsMatch(line))
                    {
                        eventDisp = Regex.Replace(line, @"^\s*!Description:", "");
                        if (findEventStart)
                        {
                            StringConstructor(ref eventIns, 1, eventDisp);
                        }
                    }
                    else
                    {
                        // Instruction lines inside a PROC are joined with Environment.NewLine.
                        // Lines "MoveJ p1;" and "WaitTime 1;" give "MoveJ p1;" + NewLine +
                        // "WaitTime 1;".
                        if (findEventStart)
                        {
                            if (!findEventEnd)
                            {
                                if (eventInstr != string.Empty)
                                {
                                    eventInstr += System.Environment.NewLine;
                                }
                                eventInstr += line;
                            }
                        }
                    }
                }
            }

            return readList;
        }

        /// <summary>
        /// Same parser run over the system file. Its events carry "True" in the last field, and a
        /// missing file is created blank with null returned.
        /// </summary>
        private static List<string[]> GetAllLibItemInSysLib()
        {
            var readList = new List<string[]>();
            var fileName = "system_event_library";
            var dir = SysDatabaseDir;
            var path = $"{dir}\\{fileName}.mod";

            if (!File.Exists(path))
            {
                CreateBlankLibModFile(false);
                return null;
            }

            var readLines = File.ReadAllLines(path);
            if (readLines.Count() == 0)
                return null;

            if (string.IsNullOrEmpty(readLines.FirstOrDefault(res => res.ToUpper().Contains("PROC"))))
            {
                return null;
            }

            Regex regEventStart = new Regex(@"^\s*PROC p_", RegexOptions.Compiled);
            Regex regEventEnd = new Regex(@"^\s*ENDPROC\s*$", RegexOptions.Compiled);
            Regex regDiscription = new Regex(@"^\s*!Description:", RegexOptions.Compiled);
            Regex regModuleBegin = new Regex(@"^\s*MODULE\s+m_" + fileName + @"\s*$", RegexOptions.Compiled);
            Regex regModuleEnd = new Regex(@"^\s*ENDMODULE\s*$", RegexOptions.Compiled);

            
            bool findEventStart = false;
            bool findEventEnd = false;
            string eventName = string.Empty;
            string eventDisp = string.Empty;
            string eventInstr = string.Empty;
            string[] eventIns = new string[5];
            for (var i = 0; i < readLines.Count(); ++i)
            {
                var line = readLines[i];
                if (line == string.Empty || line == "" || line == "\r\n")
                    continue;
                
                if (regEventStart.IsMatch(line))
                {
                    findEventStart = true;
                    findEventEnd = false;
                    eventName = Regex.Replace(line, @"^\s*PROC p_", "").Replace("()", "");
                    StringConstructor(ref eventIns, 0, eventName);
                }
                else if (regEventEnd.IsMatch(line))
                {
                    StringConstructor(ref eventIns, 2, eventInstr);
                    StringConstructor(ref eventIns, 3, "RAPID");
                    StringConstructor(ref eventIns, 4, Convert.ToString(true));

                    var readEventList = (string[])eventIns.Clone();
                    readList.Add(readEventList);
                    Array.Clear(eventIns, 0, eventIns.Length);

                    eventInstr = String.Empty;
                    findEventEnd = true;
                    findEventStart = false;
                }
                else if (regModuleBegin.IsMatch(line) || regModuleEnd.IsMatch(line))
                {
                    continue;
                }
                else
                {
                    if (regDiscription.IsMatch(line))
                    {
                        eventDisp = Regex.Replace(line, @"^\s*!Description:", "");
                        if (findEventStart)
                        {
                            StringConstructor(ref eventIns, 1, eventDisp);
                        }
                    }
                    else
                    {
                        if (findEventStart)
                        {
                            if (!findEventEnd)
                            {
                                if (eventInstr != string.Empty)
                                {
                                    eventInstr += System.Environment.NewLine;
                                }
                                eventInstr += line;
                            }
                        }
                    }
                }
            }
            return readList;
        }


        /// <summary>
        /// Read the Event list from the file
        /// </summary>
        /// <returns> returns the list of events containing internal name , Display name , event instruction , event Source type,</returns>
        public static List<string[]> GetAllLibItem()
        {
            // User events come first, then system events. A reader returning null, for a missing,
            // empty or PROC-less file, adds nothing.
            var readList = new List<string[]>();

            if (GetAllLibItemInUserLib() != null)
            {
                readList.AddRange(GetAllLibItemInUserLib());
            }

            if (GetAllLibItemInSysLib() != null)
            {
                readList.AddRange(GetAllLibItemInSysLib());
            }

            return readList;
        }

        /// <summary>
        /// The module name is chosen by whether the path contains "SYSTEM" in any case, and with it
        /// the fifth field: events of the system file carry "True", those of the user file "False".
        /// </summary>
        private static RAPIDEventLibrary GetAllLibItem(string filepath)
        {
            // Unlike the two fixed-file readers, this one does not create a missing file. It
            // returns null for a missing, empty or PROC-less file, which Load treats as no events.
            var readList = new List<string[]>();
            var moduleName = "";
            if (filepath.ToUpper().Contains("SYSTEM"))
            {
                moduleName = "system_event_library";
            }
            else
            {
                moduleName = "user_event_library";
            }

            if (!File.Exists(filepath))
            {
                return null;
            }

            var readLines = File.ReadAllLines(filepath);
            if (readLines.Count() == 0)
                return null;

            if (string.IsNullOrEmpty(readLines.FirstOrDefault(res => res.ToUpper().Contains("PROC"))))
            {
                return null;
            }

            Regex regEventStart = new Regex(@"^\s*PROC p_", RegexOptions.Compiled);
            Regex regEventEnd = new Regex(@"^\s*ENDPROC\s*$", RegexOptions.Compiled);
            Regex regDiscription = new Regex(@"^\s*!Description:", RegexOptions.Compiled);
            Regex regModuleBegin = new Regex(@"^\s*MODULE\s+m_" + moduleName + @"\s*$", RegexOptions.Compiled);
            Regex regModuleEnd = new Regex(@"^\s*ENDMODULE\s*$", RegexOptions.Compiled);


            bool findEventStart = false;
            bool findEventEnd = false;
            string eventName = string.Empty;
            string eventDisp = string.Empty;
            string eventInstr = string.Empty;
            string[] eventIns = new string[5];
            for (var i = 0; i < readLines.Count(); ++i)
            {
                var line = readLines[i];
                if (line == string.Empty || line == "" || line == "\r\n")
                    continue;

                if (regEventStart.IsMatch(line))
                {
                    findEventStart = true;
                    findEventEnd = false;
                    eventName = Regex.Replace(line, @"^\s*PROC p_", "").Replace("()", "");
                    StringConstructor(ref eventIns, 0, eventName);
                }
                else if (regEventEnd.IsMatch(line))
                {
                    StringConstructor(ref eventIns, 2, eventInstr);
                    StringConstructor(ref eventIns, 3, "RAPID");
                    StringConstructor(ref eventIns, 4, Convert.ToString(moduleName == "system_event_library"));

                    var readEventList = (string[])eventIns.Clone();
                    readList.Add(readEventList);
                    Array.Clear(eventIns, 0, eventIns.Length);

                    eventInstr = String.Empty;
                    findEventEnd = true;
                    findEventStart = false;
                }
                else if (regModuleBegin.IsMatch(line) || regModuleEnd.IsMatch(line))
                {
                    continue;
                }
                else
                {
                    if (regDiscription.IsMatch(line))
                    {
                        eventDisp = Regex.Replace(line, @"^\s*!Description:", "");
                        if (findEventStart)
                        {
                            StringConstructor(ref eventIns, 1, eventDisp);
                        }
                    }
                    else
                    {
                        if (findEventStart)
                        {
                            if (!findEventEnd)
                            {
                                if (eventInstr != string.Empty)
                                {
                                    eventInstr += System.Environment.NewLine;
                                }
                                eventInstr += line;
                            }
                        }
                    }
                }
            }

            //Add list to library
            var readLibList = new RAPIDEventLibrary();
            // Each parsed five-field array becomes a template through RAPIDEventTemplate.Create,
            // in file order.
            foreach (var item in readList)
            {
                var eventTemplate = RAPIDEventTemplate.Create(item);
                readLibList.RAPIDEventTemplates.Add(eventTemplate);
            }
            return readLibList;
        }

        /// <summary>
        /// construct string from custom strings for writing in library file
        /// </summary>
        /// <param name="targetData"> embty sting array </param>
        /// <param name="index"> position in string file </param>
        /// <param name="input"> the written input </param>
        private static void StringConstructor(ref string[] targetData, int index, string input)
        {
            // Sets one slot of the five-slot event array, so the index must be 0 to 4.
            targetData[index] = input;
        }
        
        public static string UserDatabaseDir
        {
            get
            {
                // A fixed subpath of the Personal (Documents) folder, created on each read if
                // missing, so callers always get an existing directory.
                var ublibdir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + $@"\RobotStudio\Machining", "User Library", "User Defined Event Library");
                if (!Directory.Exists(ublibdir))
                {
                    Directory.CreateDirectory(ublibdir);
                }
                return ublibdir;
            }
        }

        public static string UserDatabaseFile
        {
            get
            {
                return Path.Combine(ActionEventLibrary.UserDatabaseDir, "user_event_library.mod");
            }
        }

        public static string SysDatabaseDir
        {
            get
            {
                // Built from the executing assembly's directory through a relative "..\Machining"
                // folder and two fixed subfolders, and created if missing.
                string sysdir = Path.Combine(RAPIDEventLibrary.GetAppDir(), "System Library", "System PreDefined Event Library");
                if (!Directory.Exists(sysdir))
                {
                    Directory.CreateDirectory(sysdir);
                }
                return sysdir;
            }
        }

        public static string SysDatabaseFile
        {
            get
            {
                return Path.Combine(ActionEventLibrary.SysDatabaseDir, "system_event_library.mod");
            }
        }

        private static string GetAppDir()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"..\Machining");
        }
    }
}
