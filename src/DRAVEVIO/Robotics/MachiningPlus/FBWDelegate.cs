using System;
using System.Reflection;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Class contains functionality to connect and use plug-in DRAVEVIO.Robotics.FBW.Export.dll 
    /// </summary>
    public class FBWDelegate
    {
        /// <summary>
        /// Type and instance are cached statically, so the plug-in is loaded and constructed once
        /// per process and shared by both export methods.
        /// </summary>
        private static Type _rapidGeneratorType;
        private static object _rapidGeneratorObj;

        /// <summary>
        /// Path to FBW Export dll
        /// </summary>
        public static string ExportDllPath
        {
            get
            {
                // The plug-in is expected in an FBW folder beside this assembly's folder, for
                // example bin\Addin\..\FBW.
                string ipath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().Location), @"..\FBW");
                return System.IO.Path.Combine(ipath, "DRAVEVIO.Robotics.FBW.Export.dll");
            }
        }

        /// <summary>
        /// Method use to dynamically load FBW Export DLL and create instance of FBWRapidGenerator
        /// </summary>
        private static void LoadFBWRapidGenerator()
        {
            // Only the instance is tested; if CreateInstance throws, the type stays set but the
            // next call loads again.
            if (_rapidGeneratorObj == null)
            {
                // LoadFile takes an absolute path and loads the file in its own context, so the
                // plug-in is not resolved through the add-in's probing paths.
                var assemly_inst = Assembly.LoadFile(ExportDllPath);
                _rapidGeneratorType = assemly_inst.GetType("DRAVEVIO.Robotics.FBW.Export.FBWRapidGenerator");
                _rapidGeneratorObj = Activator.CreateInstance(_rapidGeneratorType);
            }
        }

        /// <summary>
        /// Communicate with FBW Export Addin to export Rapid
        /// </summary>
        /// <param name="program"></param>
        public static void ExportRapidRobotPath(CAMProgramGroup program)
        {
            RALogger.Debug("Export Rapid for robot path");
            LoadFBWRapidGenerator();

            // Argument order must match the generator method's signature: station settings first,
            // then the program.
            object[] parr = { CAMSetup.Instance.StationSettings, program };
            // Late-bound call by name; a renamed or re-signatured plug-in method fails only at run
            // time.
            _rapidGeneratorType.InvokeMember("GenerateRobotPath", BindingFlags.InvokeMethod,
                null, _rapidGeneratorObj, parr);
        }

        /// <summary>
        /// Communicate with FBW Export Addin to export Rapid for search paths
        /// </summary>
        /// <param name="program"></param>
        public static void ExportRapidSearchPath(CAMProgramGroup program)
        {
            RALogger.Debug("Export Rapid for search path");
            LoadFBWRapidGenerator();

            object[] parr = { CAMSetup.Instance.StationSettings, program };
            _rapidGeneratorType.InvokeMember("GenerateSearchPath", BindingFlags.InvokeMethod,
                null, _rapidGeneratorObj, parr);
        }

    }
}
