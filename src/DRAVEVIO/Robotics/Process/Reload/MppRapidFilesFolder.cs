/*
 * Reads every *.mod file in one folder as a single RAPID text and runs each parsing step over it.
 * Parse strips comments, then finds all concrete IParsingStep classes in this assembly, creates
 * them and calls them in ascending Order. The definition steps (10 to 50) therefore fill the
 * shared dictionary before the instruction steps (100 and up) read it. Steps add their results to
 * this object's lists and to the procedures in PathProcedures; afterwards the dictionary is
 * emptied and the results are sorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common.Params;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Trigger;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common;
using DRAVEVIO.Robotics.Process.Reload.ParsingSteps;
using System.IO;
using DRAVEVIO.Robotics.Process.Reload;
using System.Diagnostics;

namespace DRAVEVIO.Robotics.Process.Reload
{
    public class MppRapidFilesFolder
    {
        private readonly string _folder;

        public MppRapidFilesFolder(string folder)
        {
            _folder = folder;
            PathProcedures = new List<MppPathProcedure>();
            WorkObjects = new List<MppWorkObject>();
            ToolDatas = new List<MppToolData>();
        }


        public List<MppPathProcedure> PathProcedures { get; set; }

        /// <summary>
        /// List of all WorkObjects in the rapid file folder
        /// </summary>
        public List<MppWorkObject> WorkObjects { get; set; }

        /// <summary>
        /// List of all ToolDatas in the rapid file folder
        /// </summary>
        public List<MppToolData> ToolDatas { get; set; }


        public void Parse()
        {
            StringBuilder sbAllRapidText = new StringBuilder();
            // Only the top directory is searched, and file contents are joined in the order
            // GetFiles returns them.
            var presentsoftFiles = Directory.GetFiles(_folder, "*.mod").ToList();
            
            List<string> fileList = new List<string>();
            foreach (string presentsoftFile in presentsoftFiles)
            {
                fileList.AddRange(File.ReadLines(presentsoftFile).ToList());
            }

            foreach (var rapidLine in fileList)
            {
                var line = rapidLine;

                // Text from the first "!" to the end of the line is dropped, since "!" starts a
                // RAPID comment.
                if (line.Contains("!"))
                {
                    line = line.Remove(line.IndexOf("!"));
                }

                if (line != null)
                {
                    sbAllRapidText.AppendLine(line);
                }
            }

            // Each step needs a public parameterless constructor for Activator.CreateInstance, and
            // steps with equal Order run in the order reflection lists them.
            var rapids = sbAllRapidText.ToString();

            // get all types, which inherits interface IParsingStep and execute rules, required for every step.
            new List<IParsingStep>(FindClassesOfType(typeof(IParsingStep))
                .Select(t => Activator.CreateInstance(t) as IParsingStep)).OrderBy(s => s.Order).ToList()
                .ForEach(s => s.Execute(this, rapids, Utils.DataBag));

            // DataBag is static and steps never overwrite a key, so clearing it stops this
            // folder's names from shadowing definitions in the next Parse call.
            Utils.DataBag.Clear();

            //Results Integration
            ResultsIntegration(PathProcedures);

            
        }

        private void ResultsIntegration(List<MppPathProcedure> paths)
        {
            if (paths != null)
            {
                for (int i = 0; i < paths.Count; i++)
                {
                    paths[i].Instructions = paths[i].Instructions.OrderBy(it => it.InstructionId).ToList();
                }

                // The sorted copy is taken before Clear, and the list is refilled rather than
                // replaced, so PathProcedures keeps the same list instance.
                var orderedPaths = paths.OrderBy(it => it.OperationId).ToList();
                paths.Clear();
                paths.AddRange(orderedPaths);
            }
        }

        /// <summary>
        /// Returns non-abstract classes in the executing assembly that are assignable to the given
        /// type or, for an open generic definition, that implement a generic interface of it.
        /// </summary>
        private static List<Type> FindClassesOfType(Type assignTypeFrom)
        {
            var targetTypeList = new List<Type>();
            var typesArray = Assembly.GetExecutingAssembly().GetTypes();
            if (typesArray is null)
                return targetTypeList;
            foreach (var type in typesArray)
            {
                if (type is null)
                    continue;
                if (!assignTypeFrom.IsAssignableFrom(type) &&
                    (!assignTypeFrom.IsGenericTypeDefinition || !DoesTypeImplementOpenGeneric(type, assignTypeFrom)))
                    continue;
                if (type.IsInterface || !type.IsClass || type.IsAbstract)
                    continue;
                targetTypeList.Add(type);
            }

            return targetTypeList;
        }

        /// <summary>
        /// Checks only the first generic interface the type implements, and any reflection
        /// exception yields false.
        /// </summary>
        private static bool DoesTypeImplementOpenGeneric(Type type, Type openGeneric)
        {
            try
            {
                var genericTypeDefinition = openGeneric.GetGenericTypeDefinition();
                foreach (var implementedInterface in type.FindInterfaces((objType, objCriteria) => true, null))
                {
                    if (implementedInterface.IsGenericType)
                        return genericTypeDefinition.IsAssignableFrom(implementedInterface.GetGenericTypeDefinition());
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
