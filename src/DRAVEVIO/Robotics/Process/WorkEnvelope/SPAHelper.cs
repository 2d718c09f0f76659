/*
 * Gathers static helpers that a station-editing add-in calls from many places. They resolve
 * install and application directories, look up components, controllers, tasks and tool data in the
 * active station, and walk nested components recursively. They also load library files under
 * unique names, prune IO signals, dynamic properties, connections and bindings that nothing uses,
 * and connect to virtual controllers by system id to read RAPID data or signals. The rest aligns
 * parts to work object or tool frames, tests robot reach, shows file dialogs and converts units.
 * No state is cached: each station helper re-reads the active project through GetStation, and each
 * controller helper scans the network and opens its own connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using DRAVEVIO.Robotics.Math;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIOInternal.GUISupport;
using DRAVEVIO.Robotics.Process.App;


namespace DRAVEVIO.Robotics.Process.WorkEnvelope
{
    /// <summary>
    /// The SPA specific help functions over all of SPA source code files
    /// </summary>
    public class SPAHelper
    {
        /// <summary>
        /// AppRootDirectory walks up parent directories until the path ends with this text.
        /// EndsWith is a suffix test, so a folder whose name only ends in this text also stops the
        /// walk.
        /// </summary>
        public const string APP_NAME = "SPA_PP";

        /// <summary>
        /// A fixed absolute path, not derived from where the assembly or the process runs, so it is
        /// correct only for a matching installation.
        /// </summary>
        public static string SPAFolder
        {
            get
            {
                return @"C:\Program Files\DRAVEVIO Industrial IT\Robotics IT\AsiMov\";
            }
        }
        
        /// <summary>
        /// SPAFolder already ends in a backslash, so plain concatenation yields a valid file path.
        /// </summary>
        public static string SPAComponentXMLFile
        {
            get
            {
                return SPAFolder + "XML_SPAComponent.xml";
            }
        }
        
        /// <summary>
        /// Reflects the process working directory at the moment of the call, which is not
        /// necessarily the folder of the executable.
        /// </summary>
        public static string CurrentDirectory
        {
            get
            {
                return System.IO.Directory.GetCurrentDirectory();
            }
        }
        
        /// <summary>
        /// Get a path from current directory until ended "SPA_PP"
        /// </summary>
        public static string AppRootDirectory
        {
            // Starts from the working directory and climbs one parent per iteration. For example
            // "D:\w\SPA_PP\out\x" becomes "D:\w\SPA_PP\out", then "D:\w\SPA_PP", where the loop
            // stops.
            get
            {
                string strRootPath = String.Empty;
                
                strRootPath = System.IO.Directory.GetCurrentDirectory(); // E:\Dev\SPA\SPA_PP\bin\Release
                while ( !strRootPath.EndsWith(APP_NAME) )
                {
                    DirectoryInfo parentDir = Directory.GetParent(strRootPath);
                    // GetParent returns null once the drive root is reached, so a working
                    // directory outside any APP_NAME folder yields an empty string instead of
                    // looping forever.
                    if ( parentDir == null )
                    {
                        return String.Empty;
                    }
                    strRootPath = parentDir.FullName; // E:\Dev\SPA\ 
                }
                
                return strRootPath; // E:\Dev\SPA\SPA_PP
            }
        }
        
        public const double ALMOST_ZERO = 0.00001;
        public const string ROBOT_TYPE_IRB120 = "IRB120";
        public const string ROBOT_TYPE_IRB140 = "IRB140";
        
        /// <summary>
        /// Get the Data directory beside the application root directory
        /// </summary>
        public static string AppDataDirectory
        {
            get
            {
                string strDataRootPath = string.Empty;
                // Reads AppRootDirectory once and reuses the value, because every read repeats the
                // directory walk.
                string rootPath = AppRootDirectory;
                // Without a root folder the result stays empty, so callers must test for an empty
                // string before appending file names.
                if ( rootPath != string.Empty )
                {
                    // The Data folder is a sibling of the root, not a child. A root of
                    // "D:\w\SPA_PP" gives "D:\w\Data\" with a trailing separator.
                    strDataRootPath = Directory.GetParent(rootPath).FullName + "\\" + "Data\\";         
                }
                return strDataRootPath; // E:\Dev\SPA\Data\
            }
        }
        
        public static string RSLibPathSc
        {
            get
            {
                // Returns exactly the same string as PPLibFolder: the configured library directory
                // with "\Components\" appended.
                return @DRAVEVIOInternal.GUISupport.AppConfiguration.DRAVEVIOLibraryDirectory + @"\Components\";        
            }
        }
        
        public static string PPLibFolder
        {
            get
            {
                // Ends in a backslash so file names can be appended directly.
                return @DRAVEVIOInternal.GUISupport.AppConfiguration.DRAVEVIOLibraryDirectory + @"\Components\";                
            }
        }
        
        // PPLibFolder + "Components"
        public static string PPLibFolderSc
        {
            get
            {
                // Because PPLibFolder already ends in "Components\", the result nests two
                // Components levels, for example "<lib>\Components\Components\".
                return PPLibFolder + @"Components\";
            }
        }
        
        /// <summary>
        /// Get current station
        /// </summary>
        /// <returns></returns>
        public static Station GetStation()
        {
            // The as-cast yields null both when no project is open and when the active project is
            // not a Station. Some helpers below check for that null and some do not.
            return Project.ActiveProject as Station;
        }

        #region Station Action

        /// <summary>
        /// Get Mechanisms from current station by MechanismType
        /// </summary>
        /// <param name="mechType"></param>
        /// <returns></returns>
        public static List<Mechanism> GetMechanisms(MechanismType mechType)
        {
            // Only the station's top-level components are examined, so mechanisms nested in
            // groups, smart components or other mechanisms are not returned.
            List<Mechanism> mechList = new List<Mechanism>();
            // There is no null check on GetStation here; without an open station this member
            // access throws rather than returning an empty list.
            foreach ( GraphicComponent GC in GetStation().GraphicComponents )
            {
                if ( GC is Mechanism )
                {
                    Mechanism mechanism = GC as Mechanism;
                    // MechanismType is compared exactly. Each matching mechanism is added once, in
                    // collection order.
                    if ( mechanism.MechanismType == mechType )
                    {
                        mechList.Add(mechanism);
                    }
                }
            }
            return mechList;
        }

        /// <summary>
        /// Get Parts from current station
        /// </summary>
        /// <returns></returns>
        public static List<Part> GetParts()
        {
            // Top-level parts only. GetAllPartsFromStation is the variant that also descends into
            // mechanisms, groups and smart components.
            List<Part> partList = new List<Part>();
            foreach ( GraphicComponent GC in GetStation().GraphicComponents )
            {
                if ( GC is Part )
                {
                    Part part = GC as Part;
                    partList.Add(part);
                }
            }
            return partList;
        }

        /// <summary>
        /// Get RsIrc5Controller from current station by controllerName
        /// </summary>
        /// <param name="strControllerName"></param>
        /// <returns></returns>
        public static RsIrc5Controller GetIrc5Controller(string controllerName)
        {
            // Returns null both when no station is open and when nothing matches, so callers
            // cannot tell these cases apart.
            Station station = SPAHelper.GetStation();
            if ( station == null ) 
                return null;
            
            for (int i = 0; i < station.Irc5Controllers.Count; i++)
            {
                // Matching uses DisplayName with case-sensitive equality, and the first controller
                // in index order wins if several share a display name.
                if ( station.Irc5Controllers[i].DisplayName == controllerName )
                {
                    return station.Irc5Controllers[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Get RsTask by controllerName and rsTaskName
        /// </summary>
        /// <param name="controllerName"></param>
        /// <param name="rsTaskName"></param>
        /// <returns></returns>
        public static RsTask GetRSTaskFromControllerTaskName(string controllerName, string rsTaskName)
        {
            // A missing controller or a task name with no exact, case-sensitive match both give
            // null.
            RsIrc5Controller vc = GetIrc5Controller(controllerName);

            if ( vc != null )
            {
                foreach ( RsTask task in vc.Tasks )
                {
                    if ( task.Name == rsTaskName )
                    {
                        return task;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get RsToolDatas by RsIrc5Controller and RsTask
        /// </summary>
        /// <param name="controllerName"></param>
        /// <param name="rsTaskName"></param>
        /// <returns></returns>
        public static List<RsToolData> GetRsToolDatasFromControllerTaskName(string controllerName, string rsTaskName)
        {
            List<RsToolData> retToolList = new List<RsToolData>();

            RsIrc5Controller vc = GetIrc5Controller(controllerName);

            // Stays null when the controller or task is not found, and GetRsToolDatasFromRsTask
            // then returns an empty list instead of failing.
            RsTask rsTask = null;
            if ( vc != null )
            {
                foreach ( RsTask task in vc.Tasks )
                {
                    if ( task.Name == rsTaskName )
                    {
                        rsTask = task;
                        break;
                    }
                }
            }

            return GetRsToolDatasFromRsTask(rsTask);
        }

        /// <summary>
        /// Get RsToolDatas by RsTask
        /// </summary>
        /// <param name="rsTask"></param>
        /// <returns></returns>
        public static List<RsToolData> GetRsToolDatasFromRsTask(RsTask rsTask)
        {
            List<RsToolData> retToolList = new List<RsToolData>();

            if ( rsTask != null )
            {
                // The type filter is applied by the task's own search; the is-check below then
                // keeps only entries that really are RsToolData before they are cast.
                IEnumerable<RsDataDeclaration> dataDeclareList = rsTask.FindDataDeclarationsByType(typeof(RsToolData));
                foreach ( RsDataDeclaration rd in dataDeclareList )
                {
                    if ( rd is RsToolData )
                    {
                        retToolList.Add(rd as RsToolData);
                    }
                }
            }

            return retToolList;
        }

        /// <summary>
        /// Formal method to get projectObj from station by name
        /// </summary>
        /// <param name="objName"></param>
        /// <returns></returns>
        public static ProjectObject GetProjectObjectFromStation(string objName)
        {
            // Searches every project object the station reports, not only graphic components.
            // There is no station null check, so this throws when no station is open.
            IList<ProjectObject> projectObjs = SPAHelper.GetStation().GetAllObjects();
            foreach ( ProjectObject proJObj in projectObjs )
            {
                // Name equality is exact and the first match is returned; objects sharing a name
                // further on are never reached.
                if ( proJObj.Name == objName )
                {
                    return proJObj;
                }
            }

            return null;
        }
        
        /// <summary>
        /// New method to get GC from station by name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static GraphicComponent GetGCFromStationByName(string name)
        {
            // Top-level components only. A component inside a group or smart component is not
            // found by name here.
            Station station = SPAHelper.GetStation();
            if ( station != null )
            {
                foreach ( GraphicComponent gc in station.GraphicComponents )
                {
                    if ( gc.Name == name )
                        return gc;
                }
            }
            return null;
        }
        
        public static List<GraphicComponentGroup> GetGCGroupsFromStation()
        {
            Station station = SPAHelper.GetStation();
            List<GraphicComponentGroup> retObj = new List<GraphicComponentGroup>();
            
            if ( station != null )
            {
                // Collects direct group children of the station. Groups nested inside other groups
                // are not included.
                foreach ( GraphicComponent gc in station.GraphicComponents )
                {
                    if ( gc is GraphicComponentGroup )
                        retObj.Add(gc as GraphicComponentGroup);
                }
            }
            return retObj;
        }

        public static List<Part> GetPartsFromStation()
        {
            // Same result as GetParts, but returns an empty list when no station is open instead
            // of throwing.
            Station station = SPAHelper.GetStation();
            List<Part> retObj = new List<Part>();
            
            if ( station != null )
            {
                foreach ( GraphicComponent gc in station.GraphicComponents )
                {
                    if ( gc is Part )
                        retObj.Add(gc as Part);
                }
            }
            return retObj;
        }

        /// <summary>
        /// Get All parts from the station which includes linked parts in mechanisms, sub GCs in GCG and SC
        /// </summary>
        /// <returns></returns>
        public static List<Part> GetAllPartsFromStation()
        { 
            // Flattens the whole component tree. Each top-level component is expanded through
            // FindPartsInGC and the results are appended in station order.
            Station station = SPAHelper.GetStation();
            List<Part> retObj = new List<Part>();

            if ( station != null )
            {
                foreach ( GraphicComponent gc in station.GraphicComponents  )
                {
                    retObj.AddRange(FindPartsInGC(gc).ToArray());
                }
            }

            return retObj;
        }

        /// <summary>
        /// Gives FindPartsForGC a fresh list to fill, so callers get a result without managing the
        /// accumulator themselves.
        /// </summary>
        public static List<Part> FindPartsInGC(GraphicComponent originalGC)
        {
            List<Part> retObj = new List<Part>();
            
            FindPartsForGC(originalGC, ref retObj);

            return retObj;
        }

        /// <summary>
        /// Depth-first collection into the shared list. A null component matches none of the type
        /// tests and adds nothing.
        /// </summary>
        public static void FindPartsForGC(GraphicComponent originalGC, ref List<Part> partList)
        { 
            // A part is a leaf for this walk. It is added and the method returns without looking
            // at anything beneath it.
            if ( originalGC is Part )
            {
                Part part = originalGC as Part;
                partList.Add(part);
                return;
            }
            
            // Mechanism, group and smart component are tested in separate ifs rather than
            // else-ifs, so each container kind's children are visited whenever its type test
            // passes.
            if ( originalGC is Mechanism )
            {
                Mechanism mech = originalGC as Mechanism;
                foreach ( GraphicComponent gc in mech.GraphicComponents )
                {
                    FindPartsForGC(gc, ref partList);
                }
            }

            if ( originalGC is GraphicComponentGroup )
            {
                GraphicComponentGroup gcg = originalGC as GraphicComponentGroup;
                foreach ( GraphicComponent gc in gcg.GraphicComponents )
                {
                    FindPartsForGC(gc, ref partList);
                }
            }
            
            if ( originalGC is SmartComponent )
            {
                SmartComponent sc = originalGC as SmartComponent;
                // Try to make sure all partses in the station are collected
                foreach ( GraphicComponent gc in sc.GraphicComponents )
                {
                    FindPartsForGC(gc, ref partList);
                }
            }
        }

        /// <summary>
        /// Set the detectable for All Parts from the station which includes linked parts in mechanisms, sub GCs in GCG and SC
        /// </summary>
        /// <param name="detectable"></param>
        public static void SetAllPartsDetectable(bool detectable)
        {
            // Only the parts' own flags change; the containers that hold them keep their current
            // Detectable value. SetAllGCsDetectable also updates the containers.
            List<Part> partList = SPAHelper.GetAllPartsFromStation();
            foreach ( Part part in partList )
            {
                part.Detectable = detectable;
            }
        }
        
        public static void SetAllGCsDetectable(bool detectable)
        {
            // Returns silently when no station is open. Otherwise each top-level component is
            // handed to the recursive setter.
            Station station = SPAHelper.GetStation();
            if ( station != null )
            {
                foreach ( GraphicComponent gc in station.GraphicComponents )
                {
                    SPAHelper.SetComponentsDetectableInGC(gc, detectable);
                }
            }
        }
        
        public static void SetComponentsDetectableInGC(GraphicComponent originalGC, bool detectable)
        { 
            // Parts are handled first and the method returns, matching the leaf rule used by
            // FindPartsForGC.
            if ( originalGC is Part )
            {
                Part part = originalGC as Part;
                part.Detectable = detectable;
                return;
            }
            
            // The container's own flag is set before its children are visited, so a mechanism,
            // group or smart component is updated together with everything inside it.
            originalGC.Detectable = detectable;
            
            if ( originalGC is Mechanism )
            {
                Mechanism mech = originalGC as Mechanism;
                foreach ( GraphicComponent gc in mech.GraphicComponents )
                {
                    SPAHelper.SetComponentsDetectableInGC(gc, detectable);
                }
            }

            if ( originalGC is GraphicComponentGroup )
            {
                GraphicComponentGroup gcg = originalGC as GraphicComponentGroup;
                foreach ( GraphicComponent gc in gcg.GraphicComponents )
                {
                    SPAHelper.SetComponentsDetectableInGC(gc, detectable);
                }
            }
            
            if ( originalGC is SmartComponent )
            {
                SmartComponent sc = originalGC as SmartComponent;
                // Try to make sure all partses in the station are collected
                foreach ( GraphicComponent gc in sc.GraphicComponents )
                {
                    SPAHelper.SetComponentsDetectableInGC(gc, detectable);
                }
            }
        }

        /// <summary>
        /// Only direct smart component children of the station; smart components nested in groups
        /// are not listed.
        /// </summary>
        public static List<SmartComponent> GetSCsFromStation()
        {
            
            Station station = SPAHelper.GetStation();
            List<SmartComponent> retSCs = new List<SmartComponent>();

            if ( station != null )
            {
                foreach ( GraphicComponent gc in station.GraphicComponents )
                {
                    if ( gc is SmartComponent )
                        retSCs.Add(gc as SmartComponent);
                }
            }

            return retSCs;
        }

        public static SmartComponent GetSCFromName(string scName)
        {
            // A null or empty name returns null before the station is queried at all.
            if ( string.IsNullOrEmpty(scName) )
                return null;

            List<SmartComponent> sCs = SPAHelper.GetSCsFromStation();

            SmartComponent retSC = null;

            foreach ( SmartComponent sc in sCs )
            {
                // The first smart component whose Name matches exactly is returned. Because
                // GetSCsFromStation is null-safe, no open station also yields null.
                if ( sc.Name == scName )
                {
                    retSC = sc;
                    break;
                }
            }
            return retSC;
        }

        public static List<Mechanism> GetMechsFromStation()
        {
            // Null-safe counterpart of collecting every top-level mechanism regardless of type.
            Station station = SPAHelper.GetStation();
            List<Mechanism> retObj = new List<Mechanism>();

            if ( station != null )
            {
                foreach ( GraphicComponent gc in station.GraphicComponents )
                {
                    if ( gc is Mechanism )
                        retObj.Add(gc as Mechanism);
                }
            }

            return retObj;
        }

        /// <summary>
        /// Same filtering as GetMechanisms, but returns an empty list when no station is open
        /// instead of throwing.
        /// </summary>
        public static List<Mechanism> GetMechsFromStation(MechanismType mechType)
        {
            Station station = SPAHelper.GetStation();
            List<Mechanism> retObj = new List<Mechanism>();

            if ( station != null )
            {
                foreach ( GraphicComponent gc in station.GraphicComponents )
                {
                    if ( gc is Mechanism )
                    {
                        Mechanism mech = gc as Mechanism;
                        if ( mech.MechanismType == mechType )
                            retObj.Add(mech);
                    }
                }
            }

            return retObj;
        }
        
        public static List<Mechanism> GetMechsFromSC(SmartComponent parentSC, MechanismType mechType)
        {
            // The station is looked up only as a guard; the search itself covers parentSC's direct
            // children, not the whole station or deeper levels.
            Station station = SPAHelper.GetStation();
            List<Mechanism> retObj = new List<Mechanism>();

            if ( station != null )
            {
                foreach ( GraphicComponent gc in parentSC.GraphicComponents )
                {
                    if ( gc is Mechanism )
                    {
                        Mechanism mech = gc as Mechanism;
                        if ( mech.MechanismType == mechType )
                            retObj.Add(mech);
                    }
                }
            }

            return retObj;
        }

        /// <summary>
        /// Check whether the file specified by filePath exist and return the related FileInfo element via parameter "destFile" if found.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="destFile"></param>
        /// <returns></returns>
        public static bool FileExist(string filePath, out FileInfo destFile)
        {
            // Assigning the out value first means destFile is null on every path that returns
            // false.
            destFile = null;
            
            if ( !string.IsNullOrEmpty(filePath) )
            {
                // The directory and file name are split so the directory can be listed and its
                // entries compared by name.
                string directory = Path.GetDirectoryName(filePath);
                string fileName = Path.GetFileName(filePath);

                DirectoryInfo dInfo = new DirectoryInfo(directory);
                // A missing directory reports false immediately, without listing anything.
                if ( !dInfo.Exists )
                    return false;

                foreach ( FileInfo fInfo in dInfo.GetFiles() )
                {
                    // Only file name will also work
                    if ( fInfo.Name == fileName )
                    {
                        destFile = fInfo;
                        return true;
                    }
                }
            }

            return false;
        }

        public static void AddGCIntoStn(GraphicComponent gc)
        {
            // Any exception is logged and swallowed, so the caller gets no indication that the add
            // failed.
            try
            {
                Station stn = GetStation();
                if ( stn != null && gc != null )
                {
                    // A component that already belongs to a project is skipped, which keeps
                    // repeated calls from adding it twice.
                    if ( gc.ContainingProject == null )
                        stn.GraphicComponents.Add(gc);
                }
            }
            catch ( Exception ex )
            {
                OutputLogDebug(ex);
            }
        }
        
        public static void RemoveGCFromStn(GraphicComponent gc)
        { 
            // Removal goes through the component's actual parent, so it works for components
            // inside groups as well as top-level ones.
            if ( gc == null ) return;
            
            try 
            {
                // A component not inside any project is left alone without a message.
                if ( gc.ContainingProject != null )
                {
                    if ( gc.Parent is IHasGraphicComponents )
                    {
                        IHasGraphicComponents gcC = gc.Parent as IHasGraphicComponents;
                        gcC.GraphicComponents.Remove(gc);
                    }
                    else if ( gc.Parent != null )
                    {
                        // The error names the parent so the log shows which container could not
                        // accept the removal.
                        OutputLogDebug("Remove GC: parent is not IHasGraphicComponents: " + gc.Parent.Name, LogMessageSeverity.Error);
                    }
                    else
                    {
                        OutputLogDebug("Remove GC: parent is null", LogMessageSeverity.Error);
                    }
                }
                
            }
            catch ( Exception ex )
            {
                OutputLogDebug(ex);
            }
        }
        
        /// <summary>
        /// Load library (rslib or rspag) from the specified path.
        /// It also adds the loaded GraphicComponent into current station if desired.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="addToStation"></param>
        /// <returns></returns>
        public static GraphicComponent LoadLibraryFile(string path, bool addToStation)
        { 
            // The existence test uses FileExist, so the path must match the file name on disk
            // exactly, including letter case.
            FileInfo fInfo = null;
            if ( !SPAHelper.FileExist(path, out fInfo) )
            {
                OutputLogDebug("Cannot find library file " + path, LogMessageSeverity.Error);
                return null;
            }
            
            GraphicComponent insGC = null;
            
            try
            {
                // The extension is lower-cased and searched for "rslib". Any other extension,
                // including a missing one, is loaded as a single part.
                if ( Path.GetExtension(path).ToLower().Contains("rslib") )
                {
                    // For a lib file, unzip it first
                    GraphicComponentLibrary tmpGCLib = GraphicComponentLibrary.Load(path, true);
                    // The library's root is copied rather than returned, so the component handed
                    // back is an instance separate from the loaded library object.
                    if ( tmpGCLib != null )
                        insGC = tmpGCLib.RootComponent.CopyInstance();
                }
                else
                {
                    // For a graphic object, load it directly
                    insGC = (GraphicComponent)Part.Load(path);
                }
            }
            catch ( Exception ex )
            {
                // A load failure is logged and insGC stays null, which skips the naming and adding
                // steps below.
                OutputLogDebug(ex);
            }
            
            if ( insGC != null )
            {
                string componentName = insGC.Name;

                // A loaded component with no name takes the file name without its extension, for
                // example "gripper" from "tools\gripper.rslib".
                if ( string.IsNullOrEmpty(componentName) )
                    componentName = Path.GetFileNameWithoutExtension(path);
                
                // Need to make a name unique before adding
                insGC.Name = SPAHelper.CreateValidName_GraphicComponent(componentName);

                // With addToStation false the component is named but not placed; the caller must
                // add it, for example through AddGCIntoStn.
                if (addToStation)
                {
                    AddGCIntoStn(insGC);
                }
            }

            return insGC;
        }

        public static string CreateValidName_GraphicComponent(string name)
        {
            // Without this fallback an empty name would never pass NameIsValid_GraphicComponent
            // and no suffixed candidate could be built from it.
            if ( string.IsNullOrEmpty(name) )
                name = "gc";

            // Counts up from 1 until a free name is found, e.g. with "gc" and "gc_1" taken it
            // returns "gc_2". With no open station no name is taken, so the name itself is returned.
            if ( NameIsValid_GraphicComponent(name) )
                return name;

            int index = 1;
            while ( true )
            {
                // Each candidate is the base name, an underscore and a counter, tested in
                // increasing order so the lowest free suffix is taken.
                string newName = name + '_' + index.ToString();
                if ( NameIsValid_GraphicComponent(newName) )
                {
                    return newName;
                }
                index++;
            }
        }

        public static bool NameIsValid_GraphicComponent(string name)
        {
            Station stn;
            // Reads the active project directly rather than through GetStation; the effect is the
            // same.
            stn = Project.ActiveProject as Station;
            if ( stn == null )
            {
                // With no station there is nothing to collide with, so every non-empty name counts
                // as valid.
                return !string.IsNullOrEmpty(name);
            }

            if ( string.IsNullOrEmpty(name) )
            {
                return false;
            }

            // Uniqueness is checked only against the station's top-level components; names used by
            // nested components do not make a candidate invalid.
            if ( stn.GraphicComponents.Contains(name) )
            {
                return false;
            }

            return true;
        }
        #endregion    //== Station Action
        #region SmartComponent Action

        /// <summary>
        /// Does nothing for a null component, an empty name, or a signal the component does not
        /// have.
        /// </summary>
        public static void RemoveSpecifiedIOSignal(SmartComponent sc, string ioName)
        { 
            // Need to delete the signals associated with connections. Smart component properties added by connections have 
            // a source object as the Mechanism, an Smart component otherwise. What the Mechanism adds are unknown to us. 
            // We try to delete any signals having one source object as the SC. 
            if (sc == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(ioName))
            {
                return;
            }
            // Try to remove it if any
            if (sc.IOSignals.Contains(ioName))
            {
                sc.IOSignals.Remove(ioName);
            }
        }

        public static void RemoveSpecifiedSignalsBasedOnIOConnection(SmartComponent sc, IOConnection ioc)
        { 
            // Need to delete the signals associated with connections. Smart component properties added by connections have 
            // a source object as the Mechanism, an Smart component otherwise. What the Mechanism adds are unknown to us. 
            // We try to delete any signals having one source object as the SC. 
            if (sc == null || ioc == null || ioc.Parent != null)
            {
                return;
            }
            
            SmartComponent sourceSC = ioc.SourceObject as SmartComponent;
            
            // Ends are compared by UniqueId. Source and target are checked independently, so a
            // connection from the component to itself removes both of its signals.
            if ( sourceSC != null && sourceSC.UniqueId == sc.UniqueId )
            {
                // Try to remove it if any
                string strSourceSig = ioc.SourceSignal;
                if (sc.IOSignals.Contains(strSourceSig))
                {
                    sc.IOSignals.Remove(strSourceSig);
                }
            }
            
            SmartComponent targetSC = ioc.TargetObject as SmartComponent;
            if ( targetSC != null && targetSC.UniqueId == sc.UniqueId )
            {
                // Try to remove it if any
                string strTargetSig = ioc.TargetSignal;
                if (sc.IOSignals.Contains(strTargetSig))
                {
                    sc.IOSignals.Remove(strTargetSig);
                }
            }
        }

        /// <summary>
        /// Clear the unused IOSignals of a SmartComponent
        /// </summary>
        /// <param name="sc"></param>
        public static void ClearUnusedIOSignals(SmartComponent sc)
        {
            // Need to delete the signals associated with connections. Smart component properties added by connections have 
            // a source object as the Mechanism, an Smart component otherwise. What the Mechanism adds are unknown to us. 
            // We try to delete any signals having one source object as the SC. 
            if ( sc == null )
            {
                return;
            }
            
            // Iterating from the last index down keeps removals from shifting the elements still
            // to be visited. Going forward, removing index 1 of 3 would move the old index 2 into
            // slot 1 and skip it.
            for ( int j = sc.IOSignals.Count - 1; j >= 0; j-- )
            {
                IOSignal sig = sc.IOSignals[j];
                IOConnection[] connectionArray = sig.GetConnections();

                // A signal counts as unused when GetConnections returns null or an empty array,
                // and it is removed by name.
                if ( connectionArray == null || connectionArray.Length == 0)
                {
                    sc.IOSignals.Remove(sig.Name);
                }
            }
        }

        /// <summary>
        /// Clear unused IOSignals of a station
        /// </summary>
        /// <param name="stn"></param>
        public static void ClearUnusedIOSignals(Station stn)
        {
            // Need to delete the signals associated with connections. Smart component properties added by connections have 
            // a source object as the Mechanism, an Smart component otherwise. What the Mechanism adds are unknown to us. 
            // We try to delete any signals having one source object as the SC. 
            if ( stn == null )
            {
                return;
            }

            // Same reverse-order pruning as the smart component overload, applied to the station's
            // own signals.
            for ( int i = stn.IOSignals.Count - 1; i >= 0; i-- )
            {
                IOSignal sig = stn.IOSignals[i];
                IOConnection[] connectionArray = sig.GetConnections();
                
                if ( connectionArray == null || connectionArray.Length == 0)
                {
                    stn.IOSignals.Remove(sig.Name);
                }
            }
        }

        public static void ClearUnusedIOConnections(Station stn)
        { 
            if ( stn == null )
            {
                return;
            }

            // Reverse order again, because entries are removed from the collection being indexed.
            for ( int i = stn.Connections.Count - 1; i >= 0; i-- )
            {
                IOConnection ioc = stn.Connections[i];
                // A connection is dropped if either end is no longer in the station, as judged by
                // ObjectIsValidInStation, or if either signal name is empty.
                if (   !ObjectIsValidInStation(ioc.SourceObject) 
                    || !ObjectIsValidInStation(ioc.TargetObject) 
                    || string.IsNullOrEmpty(ioc.SourceSignal) 
                    || string.IsNullOrEmpty(ioc.TargetSignal)
                    )
                {
                    stn.Connections.Remove(ioc);
                }
            }
        }

        public static bool IOConnectionExistedInStation(IOConnection ioc)
        { 
            Station stn = GetStation();
            // With no station the method answers true, so callers treat a missing station as if
            // the connection already existed.
            if ( stn == null )
            {
                return true;
            }
            
            foreach ( IOConnection ioCon in stn.Connections )
            {
                // All four parts must match: source object, source signal, target object and
                // target signal. The same objects with a different signal name count as a
                // different connection.
                if ( ioCon.SourceObject.Equals(ioc.SourceObject) && ioCon.SourceSignal.Equals(ioc.SourceSignal)
                    && ioCon.TargetObject.Equals(ioc.TargetObject) && ioCon.TargetSignal.Equals(ioc.TargetSignal)
                    )
                {
                    return true;
                }
            }
            return false;
        }
        public static void ClearUnusedDPConnections(Station stn)
        { 
            if ( stn == null )
            {
                return;
            }

            // Mirrors ClearUnusedIOConnections for property bindings, iterating from the end
            // because bindings are removed in place.
            for ( int i = stn.Bindings.Count - 1; i >= 0; i-- )
            {
                PropertyBinding  pb = stn.Bindings[i];
                if (   !ObjectIsValidInStation(pb.SourceObject) 
                    || !ObjectIsValidInStation(pb.TargetObject) 
                    || string.IsNullOrEmpty(pb.SourceProperty) 
                    || string.IsNullOrEmpty(pb.TargetProperty)
                    )
                {
                    stn.Bindings.Remove(pb);
                }
            }
        }

        /// <summary>
        /// A helper function to check whether an ProjectObject exists in the current station by looking up its Parent
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool ObjectIsValidInStation(ProjectObject obj)
        { 
            // A null object, for instance a dangling connection end, counts as not present.
            if ( obj == null )
            {
                return false;
            }
            
            // The station itself has no parent but is always treated as present.
            if ( obj is Station )
                return true;

            // Presence means having a parent. The method does not check that the parent chain
            // leads to the current station.
            if ( obj.Parent == null )
            { 
                return false;
            }
            
            return true;
        }

        public static void RemoveSpecifiedDynamicProperties(SmartComponent sc, string dbName)
        {
            // Need to delete the properties associated with connections. Smart component signals added by connections have 
            // a source object as the Mechanism, an Smart component otherwise. What the Mechanism adds are unknown to us. 
            // We try to delete any properties having one source object as the SC. 
            if (sc == null)
            {
                // Does nothing for a null component, an empty name, or a property the component
                // does not have.
                return;
            }

            if (string.IsNullOrEmpty(dbName))
            {
                return;
            }

            // Try to remove it if any
            if (sc.Properties.Contains(dbName))
            {
                sc.Properties.Remove(dbName);
            }
        }
        
        /// <summary>
        /// Remove the DynamicProperty specified by PropertyBinding in a SC
        /// sc
        /// pb
        /// </summary>
        /// <param name="sc"></param>
        /// <param name="pb"></param>
        public static void RemoveSpecifiedDynamicPropertyBasedOnPropertyBinding(SmartComponent sc, PropertyBinding pb)
        {
            // Need to delete the properties associated with connections. Smart component signals added by connections have 
            // a source object as the Mechanism, an Smart component otherwise. What the Mechanism adds are unknown to us. 
            // We try to delete any properties having one source object as the SC. 
            if ( sc == null || pb == null || pb.Parent != null )
            {
                return;
            }

            SmartComponent sourceSC = pb.SourceObject as SmartComponent;
            // Ends are compared by UniqueId, and both ends are checked, so a binding between two
            // properties of the same component removes both properties.
            if ( sourceSC != null && sourceSC.UniqueId == sc.UniqueId )
            {
                // Try to remove it if any
                string strSourceProp = pb.SourceProperty;
                if (sc.Properties.Contains(strSourceProp))
                {
                    sc.Properties.Remove(strSourceProp);
                }
            }
            
            SmartComponent targetSC = pb.TargetObject as SmartComponent;
            if ( targetSC != null && targetSC.UniqueId == sc.UniqueId )
            {
                // Try to remove it if any
                string strTargetProp = pb.TargetProperty;
                if (sc.Properties.Contains(strTargetProp))
                {
                    sc.Properties.Remove(strTargetProp);
                }
            }
        }

        /// <summary>
        /// Remove the unused DynamicProperties in SC
        /// </summary>
        /// <param name="sc"></param>
        public static void ClearUnusedDynamicalProperties(SmartComponent sc)
        {

            if ( sc == null )
            {
                return;
            }

            // Reverse iteration, because unbound properties are removed from the collection being
            // indexed.
            for ( int i = sc.Properties.Count - 1; i >= 0; i-- )
            {
                DynamicProperty dp = sc.Properties[i];
                PropertyBinding[] pBinding = dp.GetBindings();
                // A property with a null or empty binding array is treated as unused and removed
                // by name.
                if (pBinding == null || pBinding.Length == 0)
                {
                    sc.Properties.Remove(dp.Name);
                }
            }
        }

        /// <summary>
        /// Get IOConnection from IOConnectionCollection based on the specified four container names
        /// </summary>
        /// <param name="iocCol"></param>
        /// <param name="sourceObjID"></param>
        /// <param name="sourceSig"></param>
        /// <param name="targetObjID"></param>
        /// <param name="targetSig"></param>
        /// <returns></returns>
        public static IOConnection GetIOConnectionBasedOnNames(IOConnectionCollection iocCol,
                                                    string sourceObjID, string sourceSig,
                                                    string targetObjID, string targetSig)
        {
            // A null collection yields null, the same as finding no match.
            if ( iocCol == null )
            {
                return null;
            }
            
            foreach ( IOConnection ioc in iocCol )
            {
                // The object arguments are compared against UniqueId, not Name. Entries with a
                // missing end or signal are skipped before any comparison, and the first full
                // match in collection order is returned.
                if ( ioc.SourceObject != null && ioc.TargetObject != null
                    && ioc.SourceSignal != null && ioc.TargetSignal != null
                    && ioc.SourceObject.UniqueId == sourceObjID && ioc.SourceSignal == sourceSig
                    && ioc.TargetObject.UniqueId == targetObjID && ioc.TargetSignal == targetSig
                    )
                {
                    return ioc;
                } 
            }
            
            return null;
        }

        /// <summary>
        /// GetPropertyBindingBasedOnNames
        /// </summary>
        /// <param name="pbCol"></param>
        /// <param name="sourceObjID"></param>
        /// <param name="sourceProperty"></param>
        /// <param name="targetObjID"></param>
        /// <param name="targetProperty"></param>
        /// <returns></returns>
        public static PropertyBinding GetPropertyBindingBasedOnNames(PropertyBindingCollection pbCol,
                                                    string sourceObjID, string sourceProperty,
                                                    string targetObjID, string targetProperty)
        {
            // A null collection yields null, the same as finding no match.
            if ( pbCol == null )
            {
                return null;
            }
            
            foreach ( PropertyBinding pb in pbCol )
            {
                // Same matching as GetIOConnectionBasedOnNames: UniqueId for both objects, exact
                // text for both property names, first match wins, incomplete bindings skipped.
                if ( pb.SourceObject != null && pb.TargetObject != null
                    && pb.SourceProperty != null && pb.TargetProperty != null
                    && pb.SourceObject.UniqueId == sourceObjID && pb.SourceProperty == sourceProperty
                    && pb.TargetObject.UniqueId == targetObjID && pb.TargetProperty == targetProperty
                    )
                {
                    return pb;
                } 
            }
            
            return null;
        }
       
        #endregion //=== SmartComponent Action
        #region VC RAPID data

		/// <summary>
		/// 
		/// The following usage should be obey:
		/// 1. Scan all VCs and Controllers to get the mapping
		/// 2. Connect to each required controller and get the value
		/// 3. Close all controller connection
		/// 
		/// </summary>
		/// <param name="irc5Col"></param>
		/// <returns></returns>
        public static List<VCControllerTaskRapidData> GetVCControllerTaskRapidDataCollectionFromController(RsIrc5Controller irc5Col, string rapidDataType)
        {
            // An empty list, not null, is returned for a null controller, an empty type name, or
            // when no virtual controller matches.
            List<VCControllerTaskRapidData> retMappingCol = new List<VCControllerTaskRapidData>();
            if ( irc5Col == null )
            {
                return retMappingCol;
            }

            if ( string.IsNullOrEmpty(rapidDataType) )
            {
                return retMappingCol;
            }

			Controller controller = null;
			
            try
            {
                // Get NetworkScanner instance 
                if ( controller == null )
                {
                    // Only virtual controllers are scanned, so a real controller with the same
                    // system id is never found.
                    NetworkScanner scanner = new NetworkScanner();
                    ControllerInfo[] controllerInfo = scanner.GetControllers(NetworkScannerSearchCriterias.Virtual);
                    
                    // Braces are trimmed and the text lower-cased to match the scanner's system id
                    // text. For example "{1A2B}" becomes "1a2b".
                    string virFMSystemId = irc5Col.SystemId;
                    virFMSystemId = virFMSystemId.Trim(new char[] { '{' });
                    virFMSystemId = virFMSystemId.Trim(new char[] { '}' });
                    virFMSystemId = virFMSystemId.ToLower();
                    
                    if ( controllerInfo.Length > 0 )
                    {
                        for ( Int32 i = 0; i < controllerInfo.Length; i++ )
                        {
                            if ( controllerInfo[i].SystemId.ToString().ToLower() == virFMSystemId )
                            {
                                // The first scanned controller with a matching id is connected and
                                // the search stops there.
                                controller = Controller.Connect(controllerInfo[i], ConnectionType.RobotStudio, false);
                                break;
                            }
                        }
                    }
                    
                    // The connection is not closed here. Every returned entry holds this
                    // controller, and the caller is expected to close it once the values have been
                    // read.
                    if ( controller != null )
                    {
                        DRAVEVIO.Robotics.Controllers.RapidDomain.Task[] allTasks = controller.Rapid.GetTasks();
                        foreach ( DRAVEVIO.Robotics.Controllers.RapidDomain.Task task in allTasks )
                        {
                            // Only motion tasks are searched, so data declared in non-motion tasks
                            // is not returned.
                            if ( task.Motion == true )
                            {
                                RapidSymbolSearchProperties rssp = RapidSymbolSearchProperties.CreateDefaultForData(true);
                                IEnumerable<RapidSymbol> retSymbols = task.SearchRapidSymbol(rssp, rapidDataType, string.Empty);
                                foreach ( RapidSymbol rs in retSymbols )
                                {
                                    try
                                    {
                                        // Each symbol is read on its own, and a failure on one
                                        // symbol is swallowed so the others are still collected.
                                        RapidData rd = task.GetRapidData(rs);
                                        if ( rd != null )
                                        {
                                            retMappingCol.Add(new VCControllerTaskRapidData(controller, task, rd));
                                        }
                                    }
                                    catch 
                                    { }
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }

            return retMappingCol;
        }

		/// <summary>
		/// Returns a live connection owned by the caller, or null when no virtual controller's
		/// system id matches or an error occurs.
		/// </summary>
		public static Controller GetControllerFromIrc5Controller(RsIrc5Controller rsIrc5Controller)
		{
			// Check the RsIrc5Controller is null or not
			if ( rsIrc5Controller == null )
			{
				return null;
			}

			Controller controller = null;
			try
            {
                // Check the VirtualContoller is null or not
                if ( controller == null )
                {
                    NetworkScanner scanner = new NetworkScanner();
                    ControllerInfo[] controllerInfo = scanner.GetControllers(NetworkScannerSearchCriterias.Virtual);
                    
                    // The id is normalized the same way as in the RAPID data method: braces
                    // trimmed, then lower-cased.
                    string virFMSystemId = rsIrc5Controller.SystemId;
                    virFMSystemId = virFMSystemId.Trim(new char[] { '{' });
                    virFMSystemId = virFMSystemId.Trim(new char[] { '}' });
                    virFMSystemId = virFMSystemId.ToLower();
                    
                    if ( controllerInfo.Length > 0 )
                    {
                        for ( Int32 i = 0; i < controllerInfo.Length; i++ )
                        {
                            if ( controllerInfo[i].SystemId.ToString().ToLower() == virFMSystemId )
                            {
                                controller = Controller.Connect(controllerInfo[i], ConnectionType.RobotStudio, false);
                                break;
                            }

                        } 
                    }
                }
            }
            catch ( Exception ex )
            {
                OutputLog(ex);
                return null;
            }
			
			return controller;
		}
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="rsIrc5Controller"></param>
        /// <param name="rsTask"></param>
        /// <param name="rapidDataType"></param>
        /// <returns></returns>
        public static List<RapidData> GetRapidDataCollectionFromVC(RsIrc5Controller rsIrc5Controller, RsTask rsTask, string rapidDataType)
        {
            // Early exits return an empty list, but a failure inside the try returns null, so
            // callers must handle both results.
            List<RapidData> retVCRapidDataCol = new List<RapidData>();
            if ( rsIrc5Controller == null )
            {
                return retVCRapidDataCol;
            }

            if ( string.IsNullOrEmpty(rapidDataType) )
            {
                return retVCRapidDataCol;
            }
            
			// The connection comes from GetControllerFromIrc5Controller and is not closed here.
			Controller controller = GetControllerFromIrc5Controller(rsIrc5Controller);
            try                    
            {
                // Check the controller is null or not
                if ( controller != null )
                {
                    foreach ( DRAVEVIO.Robotics.Controllers.RapidDomain.Task task in controller.Rapid.GetTasks() )
                    {
                        // The task must match rsTask by name and also be a motion task. A null
                        // rsTask throws here, which is caught below and turns into a null result.
                        if ( task.Name == rsTask.Name && task.Motion == true )
                        {
                            RapidSymbolSearchProperties rssp = RapidSymbolSearchProperties.CreateDefaultForData(true);
                            IEnumerable<RapidSymbol> retSymbols = task.SearchRapidSymbol(rssp, rapidDataType, string.Empty);
                            foreach ( RapidSymbol rs in retSymbols )
                            {
                                try
                                {
                                    RapidData rd = task.GetRapidData(rs);
                                    if ( rd != null )
                                    {
                                        retVCRapidDataCol.Add(rd);
                                    }
                                }
                                catch ( Exception ex )
                                {
                                    // A symbol that cannot be read is logged and skipped, and the
                                    // remaining symbols are still collected.
                                    OutputLogDebug(ex);
                                }
                            }
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                OutputLog(ex);
                return null;
            }
            return retVCRapidDataCol; 
        }

        /// <summary>
        /// Returns null for a null controller, an empty signal name, no matching virtual
        /// controller, or any exception.
        /// </summary>
        public static Signal GetSignalFromVC(RsIrc5Controller irc5Controller, string sigName)
        {
            if ( irc5Controller == null || string.IsNullOrEmpty(sigName) )
            {
                return null;
            }

            Signal ret = null;
            Controller controller = null;
            try                    
            {
                // Check the VirtualContoller is null or not
                if ( controller == null )
                {
                    NetworkScanner scanner = new NetworkScanner();
                    ControllerInfo[] controllerInfo = scanner.GetControllers(NetworkScannerSearchCriterias.Virtual);
                    
                    string virFMSystemId = irc5Controller.SystemId;
                    virFMSystemId = virFMSystemId.Trim(new char[] { '{' });
                    virFMSystemId = virFMSystemId.Trim(new char[] { '}' });
                    virFMSystemId = virFMSystemId.ToLower();
                    
                    if ( controllerInfo.Length > 0 )
                    {
                        for ( Int32 i = 0; i < controllerInfo.Length; i++ )
                        {
                            // The controller is found with the same brace-trimmed, lower-cased
                            // system id comparison used by the other controller helpers.
                            if ( controllerInfo[i].SystemId.ToString().ToLower() == virFMSystemId )
                            {
                                controller = Controller.Connect(controllerInfo[i], ConnectionType.RobotStudio, false);
                                break;
                            }

                        } 
                    }
                    if ( controller != null )
                    {
                        // The controller is kept open, since SC need to use the signal connection
                        return controller.IOSystem.GetSignal(sigName);
                    }
                }
            }
            catch
            { }
            
            // Reached only when no signal was returned from inside the try, so the value here is
            // always null.
            return ret; 
        }
        #endregion   //===  VC RAPID data

        #region Output Log
        /// <summary>
        /// Logs ToString of the exception, which includes type and stack trace, whereas
        /// OutputLogDebug(Exception) logs only the message.
        /// </summary>
        public static void OutputLog(Exception ex)
        {
            OutputLog(ex.ToString(), LogMessageSeverity.Error);
        }

        public static void OutputLog(string head, string msg, LogMessageSeverity Severity)
        {
            // The head and the message are joined with a single space into one log entry.
            Logger.AddMessage(new LogMessage(head + " " + msg, Severity));
        }

        /// <summary>
        /// Output log into the console window in normal mode
        /// </summary>
        /// <param name="text"></param>
        /// <param name="Severity"></param>
        public static void OutputLog(string text, LogMessageSeverity Severity)
        {
            try
            {
                // If adding the message throws, one retry is made with the error text appended. A
                // second failure is not caught and reaches the caller.
                Logger.AddMessage(new LogMessage(text, Severity));                
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
                Logger.AddMessage(new LogMessage(text + errMsg, Severity));
            }
        }

        /// <summary>
        /// Output log into the console window in debug mode
        /// </summary>
        /// <param name="ex"></param>
        public static void OutputLogDebug(Exception ex)
        {
            // Only the exception message is logged, always at Error severity.
            Logger.AddMessage(new LogMessage(ex.Message, LogMessageSeverity.Error));            
        }

        /// <summary>
        /// Output log into the console window in debug mode
        /// </summary>
        /// <param name="msg"></param>
        public static void OutputLogDebug(string msg)
        {
            // No severity is passed, so the entry uses whatever default the LogMessage constructor
            // applies.
            Logger.AddMessage(new LogMessage(msg));
        }

        /// <summary>
        /// Output log into the console window in debug mode
        /// </summary>
        /// <param name="text"></param>
        /// <param name="Severity"></param>
        public static void OutputLogDebug(string text, string Severity)
        {
            // The severity is passed through as text rather than as a LogMessageSeverity value.
            Logger.AddMessage(new LogMessage(text, Severity));
        }

        /// <summary>
        /// Output log into the console window in debug mode
        /// </summary>
        /// <param name="text"></param>
        /// <param name="Severity"></param>
        public static void OutputLogDebug(string text, LogMessageSeverity Severity)
        {
            Logger.AddMessage(new LogMessage(text, Severity));
        }
        #endregion  //=== Output Log
		#region WaitCursor

		public static void StartWaitCursor()
		{
			// Set before lengthy work and pair with StopWaitCursor afterwards; Cursor.Current
			// applies to the UI thread's current cursor.
			Cursor.Current = Cursors.WaitCursor;
		}

		public static void StopWaitCursor()
		{
			// Resets to the default cursor rather than restoring whatever cursor was showing
			// before StartWaitCursor.
			Cursor.Current = Cursors.Default;
		}

		#endregion //=== WaitCursor
        
        #region File Path Check
        /// <summary>
        /// Check whether a directory exists or not, and can the directory be created automatically if not
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="autoCreate"></param>
        /// <returns></returns>
        public static bool  CheckDirectoryExisting(string filePath, bool autoCreate)
        { 
            // Checks the directory that contains filePath, not filePath itself. "D:\out\a.xml"
            // checks "D:\out".
            string directory = Path.GetDirectoryName(filePath);
            if ( !System.IO.Directory.Exists(directory) )
            {
                // Creation is attempted only when requested, through RAHelper.RACreateDirectory.
                if ( autoCreate )
                    RAHelper.RACreateDirectory(directory);
            }

            // Existence is re-checked after any creation attempt, so the result shows whether the
            // directory exists now, even if creation failed.
            return System.IO.Directory.Exists(directory);
        }
        #endregion //=== File Path Check
        #region Convertion
        
        public static string Convert2Metric(double mm)
        { 
            // Divides millimetres by 1000, so 1500 becomes "1.5". ToString uses the current
            // culture, so the decimal separator can differ between systems.
            return (mm/1000).ToString();
        }
        #endregion //=== Convertion
       
        #region Align
         
        /// <summary>
        /// Align the given Part to the given user frame of the selected Workobject.
        /// </summary>
        /// <param name="part"></param>
        /// <param name="rsWobj"></param>
        public static void AlignPartWithWobj(Part part, RsWorkObject rsWobj)
        {
            // Each precondition shows a warning box and returns without moving the part, and the
            // checks run in this order, which decides which message the user sees.
            if (part == null)
            {
                System.Windows.Forms.MessageBox.Show("There is no part selected for align!", "SPA", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            if (rsWobj == null)
            {
                System.Windows.Forms.MessageBox.Show("There is no workobject selected for align!", "SPA", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            // Alignment is refused when this work object is attached to this part.
            if (WobjIsAttachedWithPart(rsWobj, part))
            {
                System.Windows.Forms.MessageBox.Show("The selected workobject is attached with the selected part, the part can not be aligned!", "SPA", 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            // Alignment is also refused when the part carries any attached work object at all.
            if (ProjectObjectHasWobjAttachment(part))
            {
                System.Windows.Forms.MessageBox.Show("The selected part has workobject attached. Please detach it first!", "SPA",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            
            // The part's global pose becomes the user frame's global matrix times the object
            // frame's local matrix, placing the part on the work object's object frame. Swapping
            // the operands would give a different pose.
            part.Transform.GlobalMatrix = rsWobj.UserFrame.GlobalMatrix.Multiply(rsWobj.ObjectFrame.Matrix);
        }

        /// <summary>
        /// Align the Part to the robot selected tooldata's tcp frame
        /// </summary>
        /// <param name="part"></param>
        /// <param name="rsToolData"></param>
        public static void AlignPartWithTcp(Part part, RsToolData rsToolData)
        {
            if (part == null)
            {
                System.Windows.Forms.MessageBox.Show("There is no part selected for align!", "SPA", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            if (rsToolData == null)
            {
                System.Windows.Forms.MessageBox.Show("There is no tooldata selected for align!", "SPA", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            if (ProjectObjectHasWobjAttachment(part))
            {
                System.Windows.Forms.MessageBox.Show("The selected part has workobject attached. Please detach it first!", "SPA",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            // The part's global pose is copied from the tool frame, so the part origin and axes
            // coincide with the TCP. Unlike AlignPartWithWobj, there is no check tying a specific
            // tool to the part.
            part.Transform.GlobalMatrix = rsToolData.Frame.GlobalMatrix;
        }
        
        /// <summary>
        /// WobjIsAttachedWithPart
        /// </summary>
        /// <param name="selectedWobj"></param>
        /// <param name="selectedPart"></param>
        /// <returns></returns>
        public static bool WobjIsAttachedWithPart(RsWorkObject selectedWobj, Part selectedPart)
        {
            if (selectedWobj == null)
            {
                return false;
            }
            if (selectedPart == null)
            {
                return false;
            }

            // With no station there are no attachments to search, so false is returned.
            Station stn = SPAHelper.GetStation();
            if (stn == null)
            {
                return false;
            }
            for (int i = 0; i < stn.Attachments.Count; i++)
            {
                Attachment attachment = stn.Attachments[i];
                // Only attachments whose parent is a part and whose child is a work object are
                // considered.
                if (attachment.AttachmentParent is Part && attachment.AttachmentChild is RsWorkObject)
                {
                    Part part = attachment.AttachmentParent as Part;
                    RsWorkObject wobj = attachment.AttachmentChild as RsWorkObject;

                    // True only when both the part and the work object of the attachment equal the
                    // ones passed in.
                    if (selectedPart.Equals(part) && selectedWobj.Equals(wobj))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// ProjectObjectIsAttached
        /// </summary>
        /// <param name="proObj"></param>
        /// <returns></returns>
        public static bool ProjectObjectIsAttached(ProjectObject proObj)
        {
            if ( proObj == null )
                return false;

            Station stn = SPAHelper.GetStation();
            if ( stn == null )
                return false;

            for ( int i = 0; i < stn.Attachments.Count; i++ )
            {
                Attachment attachment = stn.Attachments[i];

                // True when the object is the child of any attachment in the station, whatever the
                // parent is.
                if ( attachment.AttachmentChild.Equals(proObj) )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ProjectObjectHasAttachment
        /// </summary>
        /// <param name="proObj"></param>
        /// <returns></returns>
        public static bool ProjectObjectHasAttachment(ProjectObject proObj)
        {
            if ( proObj == null )
                return false;

            Station stn = SPAHelper.GetStation();
            if ( stn == null )
                return false;

            for ( int i = 0; i < stn.Attachments.Count; i++ )
            {
                Attachment attachment = stn.Attachments[i];

                // True when the object is the parent of an attachment that has a child, whatever
                // kind of object that child is.
                if ( attachment.AttachmentParent.Equals(proObj) && attachment.AttachmentChild != null )
                    return true;
            }

            return false;
        }

        /// <summary>
        /// ProjectObjectHasWobjAttachment
        /// </summary>
        /// <param name="proObj"></param>
        /// <returns></returns>
        public static bool ProjectObjectHasWobjAttachment(ProjectObject proObj)
        {
            if (proObj == null)
                return false;

            Station stn = SPAHelper.GetStation();
            if (stn == null)
                return false;

            for (int i = 0; i < stn.Attachments.Count; i++)
            {
                Attachment attachment = stn.Attachments[i];

                // Narrower than ProjectObjectHasAttachment: the attached child must be an
                // RsWorkObject.
                if (attachment.AttachmentParent.Equals(proObj) && attachment.AttachmentChild is RsWorkObject)
                    return true;
            }

            return false;
        }
        #endregion //=== Align

        #region Check Robot Reach

        /// <summary>
        /// Returns if a robot can reach the target with a given tool frame. the target is defined in the global frame and
        /// the robot is supposed to have any stand
        /// </summary>
        /// <param name="mech"></param>
        /// <param name="toolFrame"></param>
        /// <param name="globalTargetPose"></param>
        /// <returns></returns>
        public static bool CheckRobotReach(Mechanism mech, Matrix4 toolFrame, Matrix4 globalTargetPose)
        {
            bool retVal = false;

            try
            {
                // The target is given in world coordinates but reach is tested in the robot's own
                // frame, so the robot's global transform is inverted first.
                Matrix4 originalRobotTransform = mech.Transform.GlobalMatrix;
                originalRobotTransform.InvertRigid();
                // The inverted robot transform times the global target gives the target relative
                // to the robot. For example, a robot at x 1.0 and a target at x 1.5 give a
                // relative x of 0.5.
                Matrix4 relativeRobTarPose = originalRobotTransform.Multiply(globalTargetPose);
                retVal = mech.CanReach(relativeRobTarPose, toolFrame);
            }
            catch ( Exception ex )
            {
                // Any error, including a null mechanism, is logged and reported as unreachable
                // (false).
                OutputLogDebug(ex);
            }

            return retVal;
        }
        #endregion    //=== Check Robot Reach
        
        #region Export/Import XML Save Path Load

        /// <summary>
        /// Returns the chosen path, or null when the user cancels. The dialog is owned by the main
        /// window, so it stays in front of it.
        /// </summary>
        public static string SelectSaveDialogTXT(string defaultName)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = defaultName;
            sfd.DefaultExt = "txt";
            sfd.Filter = "Text Files(*.txt)|*.txt";
            sfd.FilterIndex = 0;
            // The FileOk handler rejects an empty file name and keeps the dialog open.
            sfd.FileOk += new global::System.ComponentModel.CancelEventHandler(sfd_FileOk);
            DialogResult dr = sfd.ShowDialog(UIEnvironment.MainWindow);
            if (dr == DialogResult.OK)
            {
                return sfd.FileName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same flow as SelectSaveDialogTXT, filtered to XML files.
        /// </summary>
        public static string SelectSaveDialogXML(string defaultName)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = defaultName;
            sfd.DefaultExt = "xml";
            sfd.Filter = "XML Files(*.xml)|*.xml";
            sfd.FilterIndex = 0;
            sfd.FileOk += new global::System.ComponentModel.CancelEventHandler(sfd_FileOk);
            DialogResult dr = sfd.ShowDialog(UIEnvironment.MainWindow);
            if (dr == DialogResult.OK)
            {
                return sfd.FileName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Open-file counterpart of SelectSaveDialogXML, returning the chosen path or null on
        /// cancel.
        /// </summary>
        public static string SelectOpenDialogXML(string defaultName)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.FileName = defaultName;
            ofd.DefaultExt = "xml";
            ofd.Filter = "XML Files(*.xml)|*.xml";
            ofd.FilterIndex = 0;
            ofd.FileOk += new global::System.ComponentModel.CancelEventHandler(ofd_FileOk);
            DialogResult dr = ofd.ShowDialog(UIEnvironment.MainWindow);
            if (dr == DialogResult.OK)
            {
                return ofd.FileName;
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Setting Cancel to true keeps the dialog open so the user can enter a name instead of
        /// closing with an empty path.
        /// </summary>
        private static void sfd_FileOk(object sender, CancelEventArgs e)
        {
            if ( string.IsNullOrEmpty((sender as SaveFileDialog).FileName) )
            {
                System.Windows.Forms.MessageBox.Show("Please specify a file name!");
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }

		/// <summary>
		/// Same validation as sfd_FileOk, with the sender cast to OpenFileDialog instead.
		/// </summary>
		private static void ofd_FileOk(object sender, CancelEventArgs e)
		{
			if (string.IsNullOrEmpty((sender as OpenFileDialog).FileName))
			{
				System.Windows.Forms.MessageBox.Show("Please specify a file name!");
				e.Cancel = true;
			}
			else
			{
				e.Cancel = false;
			}
		}
        #endregion    //=== Export/Import XML Save Path Load
        #region Data Types  
        
        public static string[] GetDataNamesByDataType(Controllers.RapidDomain.Task tk, string DataTypeName)
        { 
            DRAVEVIO.Robotics.Controllers.RapidDomain.RapidSymbolSearchProperties rssp = DRAVEVIO.Robotics.Controllers.RapidDomain.RapidSymbolSearchProperties.CreateDefault();
            // Variables, persistents and constants are all searched, not just one storage kind.
            rssp.Types = DRAVEVIO.Robotics.Controllers.RapidDomain.SymbolTypes.Variable | DRAVEVIO.Robotics.Controllers.RapidDomain.SymbolTypes.Persistent | DRAVEVIO.Robotics.Controllers.RapidDomain.SymbolTypes.Constant;
            // Turning InUse off includes declarations that nothing references.
            rssp.InUse = false;
            rssp.Recursive = true;
            // Recursive block search covers the whole task rather than a single module.
            rssp.SearchMethod = DRAVEVIO.Robotics.Controllers.RapidDomain.SymbolSearchMethod.Block;

            List<string> retToolDList = new List<string>();
            try
            {
                IEnumerable<RapidSymbol> rss = tk.SearchRapidSymbol(rssp, DataTypeName, string.Empty);
                foreach ( DRAVEVIO.Robotics.Controllers.RapidDomain.RapidSymbol rsym in rss )
                {
                    retToolDList.Add(rsym.Name);
                }
                return retToolDList.ToArray();
            }
            catch
            {
                return retToolDList.ToArray();
            }
        }
        #endregion //=== Data Types
        /// <summary>
        /// Builds a new array and leaves the input unchanged. Only NaN becomes 0; infinities and
        /// all other values are copied as they are.
        /// </summary>
        public static double[] CleanJointValues(double[] jointValues)
        {
            double[] normJointValues = new double[jointValues.Length];
            for ( int i = 0; i < jointValues.Length; i++ )
            {
                if ( double.IsNaN(jointValues[i]) )
                {
                    normJointValues[i] = 0;
                }
                else
                {
                    normJointValues[i] = jointValues[i];
                }
            }
            return normJointValues;
        }
        
        #region Convert Radius And Degree
        public static double ConvertRad2Deg(double rad)
        {
            // Multiplies by 180 over pi, so pi/2 gives 90.
            return rad * 180 / System.Math.PI;
        }

        public static double ConvertDeg2Rad(double deg)
        {
            // Multiplies by pi over 180, so 180 gives pi.
            return deg * System.Math.PI / 180;
        }
        #endregion    //=== Convert Radius And Degree
    }
}
