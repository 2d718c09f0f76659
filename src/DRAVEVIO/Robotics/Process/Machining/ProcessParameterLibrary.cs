/*
 * Holds a process parameter library read from an XML file. Load deserializes it, logging and
 * returning null when reading fails, and GetValue looks up a parameter's value by name.
 * ParameterType and ProcessParameter are the serializable records the library holds. RuleLibInfo
 * maps export rule library file names to the export method that each one selects.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Controllers.FileSystemDomain;
using DRAVEVIO.Robotics.Controllers.ConfigurationDomain;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;


namespace DRAVEVIO.Robotics.Process.Machining
{
    [Serializable]
    public class ProcessParameterLibrary
    {
        #region Property

        public List<ParameterType>    ParameterTypes { get; set;}
        public List<ProcessParameter> Parameters     { get; set;}

        #endregion

        #region Public static method

        /// <summary>
        /// A missing file returns null without logging. A deserialization exception is logged and
        /// then also reported as an invalid library, so callers must check the result for null.
        /// </summary>
        public static ProcessParameterLibrary Load(string path)
        {
            ProcessParameterLibrary lib = null;
            
            if(!File.Exists(path))
            {
                return lib;
            }
            
            try
            {
                lib = XMLSerializer<ProcessParameterLibrary>.Load(path); 
            }
            catch(Exception e)
            {
				RALogger.Error("ProcessParameterLibrary: {0}", e.ToString());
            }
            
            if(lib == null)
            {
                RALogger.Error("Invalid Process Parameter library");
            }
            
            return lib;
        }
        #endregion

        #region Public method

        /// <summary>
        /// Returns the value of the first parameter whose name matches exactly and
        /// case-sensitively, or null when none does. Parameters must not be null.
        /// </summary>
        public string GetValue(string name)
        {
            ProcessParameter parameter = Parameters.Find(item=>item.Name == name);
            
            if(parameter == null)
            {
                return null;
            }
            
            return parameter.Value;
        }
        
        #endregion
    }


    [Serializable]
    public class ParameterType
    {
        #region Property
        
        public string Name       { get; set;}
        public string Statement  { get; set;}
        
        #endregion
    }

    [Serializable]
    public class ProcessParameter
    {
        #region Property
        
        public string Type  { get; set;}
        public string Name  { get; set;}
        public string Value { get; set;}

        public ProcessParameter()
        {
        }

        /// <summary>
        /// Assigns all three values as given, without checks.
        /// </summary>
        public ProcessParameter(string type, string name, string value)
        {
            Type = type;
            Name = name;
            Value = value;
        }

        #endregion
    }

    public class RuleLibInfo
    {
        // 规则库到加工方式的映射选择
        public static Dictionary<string, string> RuleNameMethodNameMap
        {
            // Builds a new dictionary on each access, so a caller may change its copy without
            // affecting other callers. Keys are compared case-sensitively, so
            // "large_export_rules_library.yml" misses the "Large_Export_Rules_Library.yml" entry.
            get
            {
                return new Dictionary<string, string>
                {
                    {"Default_Export_Rules_Library.yml", "exportDefault"},
                    {"Export_Rules_Library_tilt_lead.yml", "exportDefault"},
                    {"Export_Rules_Library_Wear.yml", "exportDefault"},
                    {"Export_Rules_Library_with_Rel_Offs.yml", "exportDefault"},
                    { "Export_Rules_Library_with_value.yml", "exportDefault"},

                    {"Welding_Export_Rules_Library.yml", "exportForce"},
                    {"Force_Export_Rules_Library_with_value.yml", "exportForce"},
                    {"Force_Export_Rules_Library.yml", "exportForce"},
                    {"Force_WithP_Export_Rules_Library_with_value.yml", "exportForce"},
                    {"Force_WithP_Export_Rules_Library.yml", "exportForce"},

                    {"Mach_Export_Rules_Library.yml", "exportMach" },

                    {"Large_Export_Rules_Library.yml", "exportLargeNumMain" }
                };
            }
        }
    }
}
