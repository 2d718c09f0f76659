/*
 * Shows an action instruction's arguments in a property grid, lets the user edit them and creates
 * the instruction from the edited values. WriteData2TemplateArea fills a new shared
 * DynamicPropertyContainer from an instruction and its description and shows it in the grid.
 * CreateActionInstruction and ReadPropertyGridData later copy grid values back into instruction
 * arguments from that same container, so they must run after the fill.
 * CompensateForMutualExclusiveArguments takes a grid's value-changed event arguments. It reads the
 * instruction, task and container that ParseActionUC.UpdateCreateInstructionHelper stored in the
 * helper, and resets the other members of the changed argument's parameter group. Switch arguments
 * pass through the grid as the words Enabled and Disabled.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIOInternal.GUISupport;
using DRAVEVIOInternal.ElementToolControls;
using DRAVEVIO.Robotics.RobotStudio;
using System.Diagnostics;

namespace DRAVEVIO.Robotics.Process.PathEvent
{
    public static class RobotStudioRetro
    {
        
        /// <summary>
        /// Replaces the combo box items with the cached templates. If nothing has touched
        /// ParseActionUC yet, this access runs its static constructor.
        /// </summary>
        public static void FillData_TemplatesComboBox(ComboBox targetComboBox)
        {
            targetComboBox.Items.Clear();
            targetComboBox.Items.AddRange(ParseActionUC.IPTlist.ToArray());
        }

        /// <summary>
        /// 根据选中的指令及其描述文件及对应的每个具体的参数
        /// 选择判断出具体的argument是什么type的
        /// </summary>
        /// <param name="instructionDescription"></param>
        /// <param name="instructionArgument"></param>
        /// <returns></returns>
        public static string GetInstructionArgumentDataType(RsInstructionDescription instructionDescription, 
            string instructionArgument,
            out bool instructionParameterOptional,out RsInstructionParameter instructionParameter)
        {
            // Starting values for the not-found case: an empty data type, not optional, and a null
            // parameter.
            string dataType = "";
            instructionParameterOptional = false;
            instructionParameter = null;
            //遍历每个指令的可选择的参数
            foreach(RsInstructionParameterGroup InstructionParameterGroup in instructionDescription.InstructionParameterGroups)
            {
                //遍历某个指令的可选择的参数的parameters,如果argument和具体的parameter的name一样，就返回这个parameter的类型
                foreach(RsInstructionParameter instructionParamenter in InstructionParameterGroup.InstructionParameters)
                {
                    // The first parameter with a matching name, in group order, wins.
                    if(instructionParamenter.Name == instructionArgument)
                    {
                        dataType = instructionParamenter.DataType;
                        instructionParameterOptional = instructionParamenter.Optional;
                        instructionParameter = instructionParamenter;
                        return dataType;
                    }
                }
            }
            return dataType;
        }
        /// <summary>
        /// Gives a switch argument the word for its enabled state. Any other data type gets an
        /// empty string, so the caller's value stays empty.
        /// </summary>
        public static string GetSwitchDefaultValue(bool argumentEnabled, string instructionArgumentDataType)
        {
            if (instructionArgumentDataType != "switch")
                return "";

            if (argumentEnabled)
                return "Enabled";
            else
                return "Disabled";
        }
        public static void WriteData2TemplateArea(
            PropertyGrid targetPropertyGrid,
            RsActionInstruction resRsActionInstruction,
            RsInstructionDescription resRsInstructionDescription)
        {
            // If an undo step is already open, it is ended before the append and this method
            // leaves the step open. Otherwise the step is ended after the grid is filled.
            bool inAnUndoStep = Project.UndoContext.IsInUndoStep;
            if (inAnUndoStep)
            {
                Project.UndoContext.EndUndoStep();
            }
            Project.UndoContext.AppendToUndoStep(null);
            GetDataFromInstructionAndInstructionDescription(targetPropertyGrid,resRsActionInstruction, resRsInstructionDescription);
            if (!inAnUndoStep)
            {
                Project.UndoContext.EndUndoStep();
            }
        }

        /// <summary>
        /// Returns true when any argument's matching parameter has the work object point type. Each
        /// argument name must match a parameter in the description; otherwise instructionParameter
        /// is null and reading PointType throws.
        /// </summary>
        public static bool CheckIfWeShallAllowToEditTheWorkobject(RsInstruction instruction, RsInstructionDescription instructionDescription)
        {
            foreach (RsInstructionArgument instructionArgument in instruction.InstructionArguments)
            {
                bool instructionParameterOptional;
                RsInstructionParameter instructionParameter;
                GetInstructionArgumentDataType(instructionDescription,
                    instructionArgument.Name,
                    out instructionParameterOptional,
                    out instructionParameter);
                if (instructionParameter.PointType == RsPointType.WorkObject)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the shared m_DynamicPropertyContainer, so ReadPropertyGridData afterwards reads
        /// only the values of the instruction shown here.
        /// </summary>
        private static void GetDataFromInstructionAndInstructionDescription(
        PropertyGrid propertyGrid,
        RsActionInstruction rsActionInstruction,
        RsInstructionDescription instructionDescription)
        {
            m_DynamicPropertyContainer = new DynamicPropertyContainer();
            AddInstructionArgumentToDynamicPropertyContainer(rsActionInstruction,
                m_DynamicPropertyContainer, instructionDescription);
            propertyGrid.SelectedObject = m_DynamicPropertyContainer;
            propertyGrid.Refresh();
        }

        /// <summary>
        /// Adds one grid property for each argument that has at least one candidate value.
        /// Arguments with no candidates are left out of the container.
        /// </summary>
        private static void AddInstructionArgumentToDynamicPropertyContainer(RsInstruction instruction, DynamicPropertyContainer dynamicPropertyContainer,
        RsInstructionDescription instructionDescription)
        {
            bool allowedToEditTheWorkObject = CheckIfWeShallAllowToEditTheWorkobject(instruction, instructionDescription);

            // When the instruction's parent isn't a path procedure, empty module and procedure
            // names are passed on.
            RsPathProcedure pathProcedure = instruction.Parent as RsPathProcedure;

            string moduleName = pathProcedure != null ? pathProcedure.ModuleName : "";
            string procedureName = pathProcedure != null ? pathProcedure.Name : "";

            foreach (RsInstructionArgument instructionArgument in instruction.InstructionArguments)
            {
                string instructionArgumentName = instructionArgument.Name;
                bool InstructionParameterOptional;
                RsInstructionParameter instructionParameter;

                string instructionArgumentDataType = GetInstructionArgumentDataType(instructionDescription, instructionArgumentName
                    , out InstructionParameterOptional, out instructionParameter);

                string instructionArgumentValue = instructionArgument.Value;

                // Example: a switch argument with no value and Enabled true gets "Enabled", while
                // a num argument with no value stays empty.
                if (String.IsNullOrEmpty(instructionArgumentValue))
                {
                    instructionArgumentValue = GetSwitchDefaultValue(instructionArgument.Enabled, instructionArgumentDataType);
                }

                // The argument's enabled state, as read before any display changes.
                bool flag = instructionArgument.Enabled;

                bool arrayOfItems;
                // Asks the helper which values this argument may take, given its data type,
                // current value, work object permission, optional flag and access mode.
                string[] genericDataDeclarationNames = ParseActionUC.Use_GetGenericDataDeclarationNamesMethod(Station.ActiveStation.ActiveTask, 
                    moduleName, procedureName,
					instructionArgumentDataType, instructionArgumentValue, out arrayOfItems,
					allowedToEditTheWorkObject, InstructionParameterOptional, instructionParameter.AccessMode);

                if ((genericDataDeclarationNames != null) && (genericDataDeclarationNames.Length > 0))
				{
                    
                    string text = instructionArgumentName;
                    // text keeps the plain name and is passed first to AddProperty. The shown
                    // label gets a leading backslash for optional arguments, which
                    // CompensateForMutualExclusiveArguments strips from the changed item's label.
                    if (InstructionParameterOptional)
                    {
                        instructionArgumentName = "\\" + instructionArgumentName;
                    }
                    // An empty value falls back to the first candidate.
                    if (instructionArgumentValue.Length == 0) 
                        instructionArgumentValue = genericDataDeclarationNames[0]; 
                    // A disabled argument shows the Disabled candidate, or the first candidate if
                    // the list has no Disabled entry.
                    if (!flag)
                    {
                        instructionArgumentValue = genericDataDeclarationNames[GetIndexForArgumentDisabledDefaultValue(genericDataDeclarationNames)];
                    }
					// A single, non-array candidate becomes a plain string property, read-only for
					// WObj, work object, zone data or payload arguments. Otherwise the candidates
					// become a choice list.
					if(genericDataDeclarationNames.Length == 1 && arrayOfItems == false)
					{
						bool ArgumentIsReadOnlyInPG = ArgumentReadOnlyInPropertyGrid(instructionArgument.Name, instructionParameter);
						dynamicPropertyContainer.AddProperty(text, instructionArgumentName, typeof(string), instructionArgumentValue, ArgumentIsReadOnlyInPG, null);						
					}
					else
					{
						dynamicPropertyContainer.AddProperty(
							text,
							instructionArgumentName,
							genericDataDeclarationNames,
							instructionArgumentValue,
							IsDataTypeExclusiveChoice(instructionArgumentDataType),
							null);
					}
				}
            }
        }
        /// <summary>
        /// Returns false only for string, num and dnum. Every other data type, switch included,
        /// reaches the grid with the exclusive-choice flag set.
        /// </summary>
        private static bool IsDataTypeExclusiveChoice(string instructionArgumentDataType)
        {
            return instructionArgumentDataType != "string" && instructionArgumentDataType != "num" && instructionArgumentDataType != "dnum";
        }

        /// <summary>
        /// Example: {"Enabled", "Disabled"} gives 1, while a list without "Disabled", or an empty
        /// or null list, gives 0.
        /// </summary>
        private static int GetIndexForArgumentDisabledDefaultValue(string[] arr)
        {
            if (arr == null || arr.Length == 0)
            {
                return 0;
            }
            int disabledIndex = Array.IndexOf<string>(arr, "Disabled");
            if (disabledIndex == -1)
            {
                return 0;
            }
            return disabledIndex;
        }

        private static bool ArgumentReadOnlyInPropertyGrid(string instructionArgumentName, RsInstructionParameter instructionParameter)
        {
            RsPointType pointType = instructionParameter.PointType;
            bool readOnly = false;
            if (instructionArgumentName == "WObj" || pointType == RsPointType.WorkObject || pointType == RsPointType.ZoneData || pointType == RsPointType.PayLoad)
			{
				readOnly = true;
			}
            return readOnly;
        }


        /// <summary>
        /// Creates an instruction through the helper from the template selected in resComboBox,
        /// then copies the grid values into it. A null result from the helper is returned without
        /// reading the grid.
        /// </summary>
        public static RsActionInstruction CreateActionInstruction(ComboBox resComboBox, 
            CreateInstructionHelper resCreateInstructionHelper,RsTask rsTask)
        {
            InstructionProcessTemplate instructionProcessTemplate = resComboBox.SelectedItem as InstructionProcessTemplate;
            RsActionInstruction rsActionInstruction =
                resCreateInstructionHelper.CreateNewActionInstructionBasedOnTemplate(instructionProcessTemplate,rsTask);
            if (rsActionInstruction != null)
            {
                ReadPropertyGridData(rsActionInstruction);
            }
            return rsActionInstruction;
        }

        /// <summary>
        /// Looks up each argument's value by its plain name in the shared container that the last
        /// WriteData2TemplateArea call filled.
        /// </summary>
        public static void ReadPropertyGridData(RsInstruction instruction)
        {
            foreach (RsInstructionArgument instructionArgument in instruction.InstructionArguments)
            {
                string flagValue = m_DynamicPropertyContainer.GetValue(instructionArgument.Name).ToString();

                bool shallBeDisabled = ReadEnabledDisabledValue(instructionArgument, flagValue);

                // Switch words and empty values clear the argument's value, leaving only its
                // enabled flag. Any other text becomes the value.
                instructionArgument.Value = shallBeDisabled ? "" : flagValue;
            }
        }

        /// <summary>
        /// Sets Enabled from the grid text and returns whether the value should be cleared.
        /// Disabled or empty gives disabled and true; Enabled gives enabled and true; anything else
        /// gives enabled and false.
        /// </summary>
        private static bool ReadEnabledDisabledValue(RsInstructionArgument instructionArgument, string flagValue)
        {
            // Compensate in case Enabled/Disabled is not selected for argument names starting with '\'
            if (flagValue == "Disabled" || String.IsNullOrEmpty(flagValue))
            {
                instructionArgument.Enabled = false;
                return true;
            }
            else if (flagValue == "Enabled")
            {
                instructionArgument.Enabled = true;
                return true;
            }
            else
            {
                instructionArgument.Enabled = true;
                return false;
            }
        }

        /// <summary>
        /// Handles a grid value change. It recovers the plain argument name and new value, reads
        /// the task, instruction and container stored in the helper, and resets arguments that
        /// share a parameter group with the changed one.
        /// </summary>
        public static void CompensateForMutualExclusiveArguments(PropertyGrid propertyGrid,
            PropertyValueChangedEventArgs eventArgs, CreateInstructionHelper ci)
        {
            GridItem changedItem = eventArgs.ChangedItem;
            string instructionArgumentName = changedItem.Label;
            if (instructionArgumentName.StartsWith("\\", StringComparison.Ordinal))
            {
                instructionArgumentName = instructionArgumentName.Substring(1);
            }
            string flagValue = changedItem.Value.ToString(); ;

            RsTask m_Task = (RsTask)ReflectionChanger.GetInstanceField(typeof(CreateInstructionHelper), ci, "m_Task");
            RsActionInstruction m_Instruction = 
                (RsActionInstruction)ReflectionChanger.GetInstanceField(typeof(CreateInstructionHelper),ci, "m_Instruction");

            DynamicPropertyContainer m_DynamicPropertyContainer = 
                (DynamicPropertyContainer)ReflectionChanger.GetInstanceField(typeof(CreateInstructionHelper), ci, "m_DynamicPropertyContainer");

            // Looks up the description by the instruction's name in the stored task.
            RsInstructionDescription instructionDescription =
                m_Task.InstructionDescriptions[m_Instruction.Name];

            HandleMutualExclusiveArguments(m_Instruction, instructionDescription,
                m_DynamicPropertyContainer, instructionArgumentName, flagValue);

        }

        /// <summary>
        /// Only parameter groups of two or more that contain the changed argument are considered.
        /// Example: in a group of A, B and C, changing B resets A and C if the instruction has
        /// them; a value of Enabled or Disabled becomes Disabled, and anything else becomes empty.
        /// </summary>
        private static void HandleMutualExclusiveArguments(RsInstruction instruction,
            RsInstructionDescription instructionDescription,
            DynamicPropertyContainer dynamicPropertyContainer,
            string instructionArgumentName, string instructionArgumentValue)
        {
            List<string> mutualExclusiveArguments = new List<string>();
            RsInstructionArgument RsInstructionArgument1 = null;
            foreach (RsInstructionParameterGroup rsInstructionParameterGroup in instructionDescription.InstructionParameterGroups)
            {
                if (rsInstructionParameterGroup.InstructionParameters.Count <= 1)
                    continue;
                bool flag = false;
                foreach (RsInstructionParameter parameter in rsInstructionParameterGroup.InstructionParameters)
                {
                    if (instructionArgumentName == parameter.Name)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                    continue;
                foreach (RsInstructionParameter parameter in rsInstructionParameterGroup.InstructionParameters)
                {
                    if (instructionArgumentName != parameter.Name)
                    {
                        mutualExclusiveArguments.Add(parameter.Name);
                    }
                }

                foreach (string instructionArguementName in mutualExclusiveArguments)
                {
                    // Names from the description that the instruction doesn't carry are skipped.
                    if (instruction.InstructionArguments.TryGetInstructionArgument(instructionArguementName, ref RsInstructionArgument1))
                    {
                        string flagValue =
                            dynamicPropertyContainer.GetValue(RsInstructionArgument1.Name).ToString();
                        string InstructionArgumentValue = WriteSwitchValue(RsInstructionArgument1, flagValue);
                        dynamicPropertyContainer.SetValue(RsInstructionArgument1.Name, InstructionArgumentValue);
                    }
                }
            }
        }

        /// <summary>
        /// Switch words become Disabled; any other value is cleared to an empty string.
        /// </summary>
        private static string WriteSwitchValue(RsInstructionArgument instructionArgument, string flagValue)
        {
            if (flagValue == "Enabled" || flagValue == "Disabled")
            {
                return "Disabled";
            }
            else
            {
                return "";
            }
        }

       /// <summary>
       /// Container shared by the grid fill and the read-back. It starts empty and each
       /// WriteData2TemplateArea call replaces it.
       /// </summary>
       private static DynamicPropertyContainer m_DynamicPropertyContainer = new DynamicPropertyContainer();
    }

}
