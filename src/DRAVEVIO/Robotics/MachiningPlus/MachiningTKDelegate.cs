/*
 * Finds a toolkit DLL named after ToolkitName in the executing assembly's folder. If the file
 * exists, it loads it and creates an instance of its ToolkitName.Entry type. LoadDll returns true
 * once that instance is created and false when the file is missing.
 */
using System.IO;
using System.Reflection;
using System;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class MachiningTKDelegate
    {
        public string ToolkitName { get; set; }
        public MachiningTKDelegate(string tkName)
        {
            ToolkitName = tkName;
        }
        public string DllPath
        {
            get
            {
                string executionPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // For toolkit "X" this becomes "<assembly folder>\.\X.dll"; the ".\" segment keeps
                // the path inside the same folder.
                return Path.Combine(executionPath, ".\\" + ToolkitName + ".dll");
            }
        }
        public bool Exist
        {
            get
            {
                return System.IO.File.Exists(DllPath);
            }
        }
        public bool LoadDll()
        {
            if (this.Exist)
            {
                Assembly ass = Assembly.LoadFile(DllPath);
                if (ass != null)
                {
                    // Creating the instance runs the Entry constructor; the object itself is not
                    // kept.
                    Activator.CreateInstance(ass.GetType(ToolkitName + ".Entry"));
                    return true;
                }
            }
            return false;
        }
    }
}
