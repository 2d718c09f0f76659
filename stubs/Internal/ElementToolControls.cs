// Stand-in for the host's internal element tool controls (DRAVEVIOInternal.ElementToolControls): the
// "Insert Action Instruction" tool with its list of instruction templates, its property grid and the
// helper that makes instructions from a template and lists the values an argument may take. The add-in
// reads the tool's and the helper's private fields by reflection, under the names kept here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIOInternal.GUISupport;

namespace DRAVEVIOInternal.ElementToolControls
{
    /// <summary>One template of one instruction, as the tool's template list shows it.</summary>
    public class InstructionProcessTemplate
    {
        public RsInstructionDescription InstructionDescription { get; private set; }
        public RsInstructionTemplate InstructionTemplate { get; private set; }

        public InstructionProcessTemplate(RsInstructionDescription description, RsInstructionTemplate template)
        {
            InstructionDescription = description;
            InstructionTemplate = template;
        }

        public override string ToString()
        {
            return InstructionDescription.Name + " " + InstructionTemplate.Name;
        }
    }

    public class InstructionHelper
    {
        /// <summary>The texts a switch argument is shown with, on and off.</summary>
        protected virtual string[] SwitchNames { get { return new[] { "Enabled", "Disabled" }; } }

        /// <summary>
        /// The values an argument of that RAPID data type may take in the task: a switch is on or off; a
        /// tool or work object is one of the task's declarations of that type (arrayOfItems is set); any
        /// other takes its default value as it stands.
        /// </summary>
        private string[] GetGenericDataDeclarationNames(RsTask task, string moduleName, string procedureName, string dataType, string defaultValue,
            ref bool arrayOfItems, bool readOnlyWorkobject, bool instructionParameterOptional, ParameterAccessMode accessMode, bool includeLocalData, bool includeGlobalData)
        {
            Type declarationType = dataType == "tooldata" ? typeof(RsToolData) : dataType == "wobjdata" ? typeof(RsWorkObject) : null;
            if (dataType == "switch")
            {
                arrayOfItems = true;
                return SwitchNames;
            }
            if (declarationType != null)
            {
                arrayOfItems = true;
                return task.FindDataDeclarationsByType(declarationType).Select(d => d.Name).ToArray();
            }
            arrayOfItems = false;
            return new[] { defaultValue ?? string.Empty };
        }
    }

    public class CreateInstructionHelper : InstructionHelper
    {
        // Kept in fields of these names: the add-in reads and sets them by reflection.
        private string m_enabled = "Enabled";
        private string m_disabled = "Disabled";
        private RsActionInstruction m_Instruction;
        private RsTask m_Task;
        private DynamicPropertyContainer m_DynamicPropertyContainer;

        protected override string[] SwitchNames { get { return new[] { m_enabled, m_disabled }; } }

        /// <summary>A new instruction of the template's instruction, with the template's arguments; null without a template.</summary>
        public RsActionInstruction CreateNewActionInstructionBasedOnTemplate(InstructionProcessTemplate template, RsTask task)
        {
            if (template == null)
            {
                return null;
            }
            m_Task = task;
            m_Instruction = new RsActionInstruction(task, template.InstructionDescription.Name, template.InstructionTemplate.Name);
            return m_Instruction;
        }
    }

    /// <summary>The host's "Insert Action Instruction" tool for the active task.</summary>
    public class InsertActionInstructionTool : UserControl
    {
        // Kept in fields of these names: the add-in reads them by reflection.
        private readonly ComboBox comboBoxProcessTemplate = new ComboBox();
        private readonly PropertyGrid m_propertyGrid = new PropertyGrid();
        private readonly CreateInstructionHelper m_InstructionHelper = new CreateInstructionHelper();

        public InsertActionInstructionTool()
        {
            foreach (RsInstructionDescription description in Station.ActiveStation.ActiveTask.InstructionDescriptions)
            {
                foreach (RsInstructionTemplate template in description.InstructionTemplates)
                {
                    comboBoxProcessTemplate.Items.Add(new InstructionProcessTemplate(description, template));
                }
            }
        }
    }
}
