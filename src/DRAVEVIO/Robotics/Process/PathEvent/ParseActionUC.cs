/*
 * Reads, once on first use of the class, the data and helper objects that RobotStudio's
 * insert-action-instruction tool builds, by fetching its private fields through ReflectionChanger.
 * The static constructor adds a temporary path procedure and makes it active. It then constructs
 * the tool and copies out its process templates, matching action instructions, their instruction
 * descriptions and argument lists, its property grid and its instruction helper. Finally it
 * disposes the tool, removes the temporary path and restores the path that was active before. The
 * published lists are parallel: entry i of each comes from the i-th template item of the tool's
 * combo box.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIOInternal.ElementToolControls;
using DRAVEVIOInternal.GUISupport;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEvent
{
    public static class ParseActionUC
    {
        #region readFromABBUC
        /// <summary>
        /// Tool instance whose private fields are read. It is disposed and set to null at the end
        /// of the static constructor, so it exists only while the other fields are being filled.
        /// </summary>
        private static readonly InsertActionInstructionTool UCInstance;
        /// <summary>
        /// Process templates in the tool's combo box order. Entry i lines up with entry i of
        /// rsActionInstructions, rsInstructionDescriptions and rsInstructionArgumentsList.
        /// </summary>
        public static readonly List<InstructionProcessTemplate> IPTlist;
        #endregion
        #region reflectUC
        /// <summary>
        /// Runtime type of the tool, used as the lookup type for every private field read from it.
        /// </summary>
        private static readonly Type UCInstance_Type;
        #endregion

        #region behalf of RobotStudio
        /// <summary>
        /// One action instruction per template, created in the active station's active task from
        /// the template's description name and template name.
        /// </summary>
        public static readonly List<RsActionInstruction> rsActionInstructions;
        public static readonly List<RsInstructionDescription> rsInstructionDescriptions;
        /// <summary>
        /// Argument lists per template, taken from a second set of action instructions that
        /// parseFunc builds, not from rsActionInstructions.
        /// </summary>
        public static readonly List<List<RsInstructionArgument>> rsInstructionArgumentsList;
        /// <summary>
        /// The tool's property grid, kept after the tool itself is disposed.
        /// </summary>
        public static readonly PropertyGrid propertyGrid;
        /// <summary>
        /// The tool's instruction helper. UpdateCreateInstructionHelper writes its private fields,
        /// and RobotStudioRetro.CompensateForMutualExclusiveArguments reads them back.
        /// </summary>
        public static CreateInstructionHelper createInstructionHelper;
        /// <summary>
        /// Temporary path made active during construction; oldRsPathProcedure holds the path that
        /// was active before it and is restored when the temporary one is deleted.
        /// </summary>
        private static RsPathProcedure rsPathProcedure;
        private static RsPathProcedure oldRsPathProcedure;
        #endregion
        /// <summary>
        /// The order matters. The temporary path is added and made active before the tool is
        /// constructed. Every read from UCInstance must happen before the tool is disposed.
        /// rsInstructionDescriptions needs rsActionInstructions to be filled first.
        /// </summary>
        static ParseActionUC()
        {
            if (rsActionInstructions == null)
            {
                rsPathProcedure = createPathAndSetActive4Temp();
            }
            if (rsActionInstructions == null)
            {
                UCInstance = new InsertActionInstructionTool();
            }
            if (UCInstance_Type == null)
            {
                UCInstance_Type = UCInstance.GetType();
            }
            if (rsActionInstructions == null)
            {
                rsActionInstructions = getRsActionInstructionListByTemplateList();
            }
            if (rsInstructionDescriptions == null)
            {
                rsInstructionDescriptions = getRsInstructionDescriptionListByActionList();
            }
            if (rsInstructionArgumentsList == null || rsInstructionArgumentsList.Count == 0)
            {
                rsInstructionArgumentsList = parseFunc();
            }
            if (propertyGrid == null)
            {
                propertyGrid = getProperytGrid();
            }

            if (createInstructionHelper == null)
            {
                createInstructionHelper = getCreateInstructionHelper();
            }

            if (IPTlist == null)
            {
                IPTlist = getTemplateList();
            }

            if (UCInstance != null)
            {
                UCInstance.Dispose();
                UCInstance = null;
            }
            
            if(rsPathProcedure != null)
            {
                deletePath();
            }

        }

        private static List<InstructionProcessTemplate> getTemplateList()
        {
            // Reads the tool's private combo box. Because of the as cast, an item that isn't a
            // template would be added as a null entry.
            ComboBox templates_comboBox = ReflectionChanger.GetInstanceField(UCInstance_Type, UCInstance, "comboBoxProcessTemplate") as ComboBox;
            List<InstructionProcessTemplate> iPTList = new List<InstructionProcessTemplate>();
            foreach (var item in templates_comboBox.Items)
            {
                InstructionProcessTemplate ipt = item as InstructionProcessTemplate;
                iPTList.Add(ipt);
            }
            return iPTList;
        }

        private static List<RsActionInstruction> getRsActionInstructionListByTemplateList()
        {
            // Local list with the same name as the IPTlist field, read fresh from the combo box.
            List<InstructionProcessTemplate> IPTlist = getTemplateList();
            List<RsActionInstruction> temp_rsActionInstructions = new List<RsActionInstruction>();
            foreach (var ipt in IPTlist)
            {
                string instructionDescriptionName = ipt.InstructionDescription.Name;
                string instructionTemplateName = ipt.InstructionTemplate.Name;
                // Station.ActiveStation must have an active task here, because each instruction is
                // created in it.
                RsActionInstruction action = new RsActionInstruction(Station.ActiveStation.ActiveTask, instructionDescriptionName, instructionTemplateName);
                temp_rsActionInstructions.Add(action);
            }
            return temp_rsActionInstructions;
        }

        private static List<RsInstructionDescription> getRsInstructionDescriptionListByActionList()
        {
            List<RsInstructionDescription> resRsInstructionDescriptions = new List<RsInstructionDescription>();
            foreach (var rsAction in rsActionInstructions)
            {
                // Looks up each description by instruction name in the active task, so the result
                // has the same count and order as rsActionInstructions.
                resRsInstructionDescriptions.Add(Station.ActiveStation.ActiveTask.InstructionDescriptions[rsAction.Name]);
            }
            return resRsInstructionDescriptions;
        }
        

        private static List<List<RsInstructionArgument>> getRsInstructionArgumentsListofAllInstrction(List<RsActionInstruction> resRsActionInstructions)
        {
            List<List<RsInstructionArgument>> resRsInstructionArgument_List = new List<List<RsInstructionArgument>>();
            foreach (RsActionInstruction rsActionInstruction in resRsActionInstructions)
            {
                List<RsInstructionArgument> resGivenInstructionArguments =
                    getRsInstructionArgumentsListofEachInstruction(rsActionInstruction);
                resRsInstructionArgument_List.Add(resGivenInstructionArguments);
            }
            return resRsInstructionArgument_List;
        }

        /// <summary>
        /// Copies the instruction's argument collection into a plain list, keeping its order.
        /// </summary>
        private static List<RsInstructionArgument> getRsInstructionArgumentsListofEachInstruction(RsActionInstruction resRsActionInstruction)
        {
            List<RsInstructionArgument> resRsInstructionArgument_List = new List<RsInstructionArgument>();
            foreach (RsInstructionArgument resGivenInstructionArgument in resRsActionInstruction.InstructionArguments)
            {
                resRsInstructionArgument_List.Add(resGivenInstructionArgument);
            }
            return resRsInstructionArgument_List;
        }

        private static List<List<RsInstructionArgument>> parseFunc()
        {
            // Builds a separate set of action instructions from the templates and returns their
            // argument lists, one list per template in combo box order.
            List<RsActionInstruction> rsActionInstructions = getRsActionInstructionListByTemplateList();
            List<List<RsInstructionArgument>> rsInstructionArgument_List =
                getRsInstructionArgumentsListofAllInstrction(rsActionInstructions);
            return rsInstructionArgument_List;
        }

        private static PropertyGrid getProperytGrid()
        {
            // Yields null if the tool has no field of that name, since GetInstanceField returns
            // null for unknown names.
            PropertyGrid _propertyGrid =
                ReflectionChanger.GetInstanceField(UCInstance_Type, UCInstance, "m_propertyGrid") as PropertyGrid;
            return _propertyGrid;
        }

        private static CreateInstructionHelper getCreateInstructionHelper()
        {
            CreateInstructionHelper _createInstructionHelper =
                ReflectionChanger.GetInstanceField(UCInstance_Type, UCInstance, "m_InstructionHelper") as CreateInstructionHelper;
            // Overwrites the helper's m_enabled and m_disabled fields with the English words that
            // RobotStudioRetro compares switch values against. ChangeInstanceField uses exact
            // binding, so these fields must accept a string as is.
            ReflectionChanger.ChangeInstanceField(typeof(CreateInstructionHelper), _createInstructionHelper, "m_enabled", "Enabled");
            ReflectionChanger.ChangeInstanceField(typeof(CreateInstructionHelper), _createInstructionHelper, "m_disabled", "Disabled");
            return _createInstructionHelper;
        }

        /// <summary>
        /// Calls the helper's non-public GetGenericDataDeclarationNames by reflection and returns
        /// the candidate values for an argument of the given data type, with three localized labels
        /// replaced by English text.
        /// </summary>
        public static string[] Use_GetGenericDataDeclarationNamesMethod(RsTask task, string moduleName, string procedureName, string dataType, string defaultValue,
            out bool arrayOfItems, bool readOnlyWorkobject, bool instructionParameterOptional, ParameterAccessMode accessMode)
        {
            Type type = typeof(InstructionHelper);
            bool arrayOfItemsTemp = true;
            // Eleven arguments, in the order the reflected method takes them. GetInstanceMethod
            // returns null when the method's parameter count differs from this array's length.
            object[] parameters = new object[] { task, moduleName, procedureName
                ,dataType,defaultValue,arrayOfItemsTemp,readOnlyWorkobject,instructionParameterOptional, accessMode,false, true};
            var resStringArray = ReflectionChanger.GetInstanceMethod(type, createInstructionHelper, "GetGenericDataDeclarationNames", parameters)
                as string[];
            // Reflection writes by-reference argument values back into the array after the call,
            // so slot 5 holds the method's value for arrayOfItems.
            arrayOfItems = (bool)parameters[5];
            // Replaces the localized labels in place, so the switch words match the "Enabled" and
            // "Disabled" comparisons in RobotStudioRetro.
            for (int i = 0; i < resStringArray.Length; i++)
            {
                if (resStringArray[i] == "启用")
                    resStringArray[i] = "Enabled";
                if (resStringArray[i] == "禁用")
                    resStringArray[i] = "Disabled";
                if (resStringArray[i] == "无机械单元")
                    resStringArray[i] = "No mechanical unit";
            }

            return resStringArray;
        }

        /// <summary>
        /// Adds a path procedure to the active task, sets its module name and display flags,
        /// remembers the previously active path procedure and makes the new one active. The return
        /// value is whatever the task reports as active afterwards.
        /// </summary>
        private static RsPathProcedure createPathAndSetActive4Temp()
        {
            Station activeStation = Project.ActiveProject as Station;
            RsPathProcedure resRsPathProcedure = new RsPathProcedure("tempPath_PlzIgnoreIt");
            activeStation.ActiveTask.PathProcedures.Add(resRsPathProcedure);//add
            resRsPathProcedure.ModuleName = "module1";
            resRsPathProcedure.ShowName = true;
            resRsPathProcedure.Synchronize = true;
            resRsPathProcedure.Visible = true;
            // If nothing was active, oldRsPathProcedure stays null and deletePath later sets the
            // active path back to null.
            if (activeStation.ActiveTask.ActivePathProcedure != null)
            {
                oldRsPathProcedure = (activeStation.ActiveTask.ActivePathProcedure as RsPathProcedure);
            }
            activeStation.ActiveTask.ActivePathProcedure = resRsPathProcedure;//set active
            return activeStation.ActiveTask.ActivePathProcedure;
        }
        /// <summary>
        /// Removes the temporary path and reactivates the remembered one. It relies on
        /// rsPathProcedure and oldRsPathProcedure, which createPathAndSetActive4Temp sets.
        /// </summary>
        private static void deletePath()
        {
            Station activeStation = Project.ActiveProject as Station;
            activeStation.ActiveTask.PathProcedures.Remove(rsPathProcedure);
            activeStation.ActiveTask.ActivePathProcedure = oldRsPathProcedure;
        }

        /// <summary>
        /// Stores the instruction, task and property container in the helper's private fields.
        /// CompensateForMutualExclusiveArguments reads these three fields back, so this must run
        /// before a grid change is handled.
        /// </summary>
        public static void UpdateCreateInstructionHelper(RsActionInstruction m_Instruction,RsTask m_Task,DynamicPropertyContainer m_DynamicPropertyContainer)
        {
            ReflectionChanger.ChangeInstanceField(typeof(CreateInstructionHelper), createInstructionHelper, "m_Instruction", m_Instruction);
            ReflectionChanger.ChangeInstanceField(typeof(CreateInstructionHelper), createInstructionHelper, "m_Task", m_Task);
            ReflectionChanger.ChangeInstanceField(typeof(CreateInstructionHelper), createInstructionHelper, "m_DynamicPropertyContainer", m_DynamicPropertyContainer);
        }
    }
}
