/*
 * Edits one path event held in a robot instruction's pre-event or post-event list: its name, its
 * description and the arguments of its instruction template. On construction the template combo
 * box is filled and the current event is shown; selecting the matching template fills the property
 * grid, the event's argument values are written into it, and the template choice is then locked.
 * Description or grid edits set a modified flag. Apply rebuilds the event from the template and
 * grid, swaps it into the owning list under the name in the text box, and raises DataUpdate.
 * Closing offers to apply pending changes, then raises DataUpdate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DRAVEVIOInternal.ElementToolControls;
using DRAVEVIOInternal.GUISupport;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.RAPID;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.PathEvent
{
    using PathEvent = DRAVEVIO.Robotics.Process.Machining.PathEvent;

    public partial class UCEditorAction : System.Windows.Forms.Form
    {
        /// <summary>
        /// The event being edited; after each Apply it is replaced by the new entry stored in the
        /// owning list, so later comparisons run against the applied state.
        /// </summary>
        private PathEvent pathEvent;
        /// <summary>
        /// Owner of the Pre_Events and Post_Events lists, used both to store the applied event and
        /// to detect name clashes.
        /// </summary>
        private RobotInstructionNode robotInstruction;
        /// <summary>
        /// Selects which of the owner's lists applyChangeIntoPathEvent writes into: true for
        /// Pre_Events, false for Post_Events.
        /// </summary>
        private bool isPre;
        /// <summary>
        /// Set by description edits and grid edits, cleared at the end of initialization and after
        /// an automatic rename; edits to the name box do not set it.
        /// </summary>
        private bool eventIsModified;
        /// <summary>
        /// Name the event had when the dialog opened or at the last Apply; the duplicate check
        /// treats it as the event's own name, and the auto-rename compares against it.
        /// </summary>
        private string oldName = string.Empty;

        /// <summary>
        /// InitializeComponent must run before any control is touched, and initControls must fill
        /// the combo box before initData looks for the matching template in it.
        /// </summary>
        public UCEditorAction(PathEvent res, RobotInstructionNode rin, bool isPreFlag)
        {
            InitializeComponent();
            this.pathEvent = res;
            this.robotInstruction = rin;
            this.isPre = isPreFlag;
            this.oldName = res.Name;//记录初始名称

            label_Lib_Description.Text = Resources.Description;
            label_Lib_EventName.Text = Resources.EventName;
            button_Template_Apply.Text = Resources.Apply;
            label_Template_Arguments.Text = Resources.InstructionArgus;
            label_Template_Template.Text = Resources.InstructionTemplate;

            button_Lib_OK.Text = Resources.OK;
            this.Text = Resources.EventEditor;
            this.initControls();
            this.initData();
        }
        /// <summary>
        /// Loads the available instruction templates into the combo box;
        /// writeSelectedItemInPropertyGrid later searches these items.
        /// </summary>
        private void initControls()
        {
            RobotStudioRetro.FillData_TemplatesComboBox(comboBox_Template_Template);
        }

        private void initData()
        {
            // Setting the description text raises its TextChanged handler, which sets
            // eventIsModified; the reset below undoes that so loading alone does not count as an
            // edit.
            this.writeSelectedItemInTextBox(pathEvent);

            //Template
            this.writeSelectedItemInPropertyGrid(pathEvent, comboBox_Template_Template, propertyGrid_Template_Arguments);
            this.eventIsModified = false;
        }


        /// <summary>
        /// Finds the action instruction whose name matches the selected template's text and passes
        /// it, with the description at the same index, to fill the grid.
        /// ParseActionUC.rsActionInstructions and rsInstructionDescriptions are read as parallel
        /// lists. If no instruction matches, both stay null and are still passed on; any exception
        /// is only logged.
        /// </summary>
        private void comboBoxProcessTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            InstructionProcessTemplate processTemplate =
                comboBox_Template_Template.SelectedItem as InstructionProcessTemplate;
            if (processTemplate != null)
            {

                RsActionInstruction rsActionInstruction = null;
                RsInstructionDescription rsInstructonDescription = null;
                foreach (var rsActInstruction in ParseActionUC.rsActionInstructions)
                {
                    if (this.campareNameEqual(processTemplate.ToString(), rsActInstruction))
                    {
                        rsActionInstruction = rsActInstruction;
                        rsInstructonDescription = ParseActionUC.rsInstructionDescriptions[ParseActionUC.rsActionInstructions.IndexOf(rsActInstruction)];
                        break;
                    }
                }

                try
                {
                    RobotStudioRetro.WriteData2TemplateArea(propertyGrid_Template_Arguments, rsActionInstruction, rsInstructonDescription);
                }
                catch (Exception exception)
                {
                    Logger.AddMessage(String.Format("EventLib-CommboBox error:{0}", exception));
                }
            }
        }

        /// <summary>
        /// Returns true when the text equals the instruction name, or when the text splits at its
        /// first space into the instruction name and its template name. Example: "SetDO Pulse Out"
        /// gives name "SetDO" and template name "Pulse Out". Text with no space that differs from
        /// the name gives false.
        /// </summary>
        private bool campareNameEqual(string comboBoxText, RsActionInstruction rsActionInstruction)
        {
            if (comboBoxText == rsActionInstruction.Name) {//同名
                return true;
            }

            if (!comboBoxText.Contains(" ")) {
                return false;
            }

            StringBuilder stringBuilder = new StringBuilder(comboBoxText);
            int index = stringBuilder.ToString().IndexOf(" ");
            string name = stringBuilder.ToString().Substring(0, index);
            // The length Length - 1 - index takes everything after the first space, so the
            // template name may itself contain spaces.
            string templateName = stringBuilder.ToString().Substring(index + 1, stringBuilder.Length - 1 - index);
            if (name == rsActionInstruction.Name && templateName == rsActionInstruction.InstructionTemplateName) {//且有空格和TemplateName相等
                return true;
            }
            return false;
        }

        /// <summary>
        /// The combo box selection fills the grid through its SelectedIndexChanged handler, and the
        /// loop further down then overwrites the grid values with those stored in the event. Any
        /// exception, including an event with no instructions or a grid without a
        /// DynamicPropertyContainer, is caught and logged, leaving the grid partly filled.
        /// </summary>
        private void writeSelectedItemInPropertyGrid(PathEvent pathEvent, ComboBox comboBox, PropertyGrid propertyGrid)
        {
            try
            {
                foreach (InstructionProcessTemplate item in comboBox.Items)
                {
                    RsActionInstruction rsActionInstruction = ParseActionUC.createInstructionHelper.
                        CreateNewActionInstructionBasedOnTemplate(item, Station.ActiveStation.ActiveTask);
                    
                    // This is a case-insensitive name test against the first event instruction
                    // only. When several templates match, the last one in the list stays
                    // selected. Setting SelectedItem raises SelectedIndexChanged, which fills the
                    // property grid that the code below reads.
                    if (pathEvent.EventInstructions[0].InstructionName.ToUpper() == rsActionInstruction.Name.ToUpper())
                    {
                        comboBox.SelectedItem = item;
                    }
                }
                // Locks the template once the event's own template is shown, so only its arguments
                // and the name and description can be edited.
                comboBox.Enabled = false;

                #region Handle the property grid
                DynamicPropertyContainer dynamicPropertyContainer = (DynamicPropertyContainer)propertyGrid.SelectedObject;
                ReflectionChanger.GetInstanceField(typeof(DynamicPropertyContainer), dynamicPropertyContainer, "m_hashProperties");

                // Arguments from every event instruction are written by name, so a name that
                // recurs in a later instruction overwrites the earlier value.
                foreach (var instruction in pathEvent.EventInstructions)
                {
                    foreach (var arg in instruction.Arguments)
                    {
                        var inarg = EventConverter.ConvertEventInstructionArgument2RsInstructionArgument(arg);
                        // An argument with an empty value is an on/off switch; its Enabled flag is
                        // shown as the text "Enabled" or "Disabled", the same strings
                        // campareDataHasChanged reads back.
                        if (inarg.Value == string.Empty)
                        {
                            //when the argument need be enabled
                            string Contain = inarg.Enabled ? "Enabled" : "Disabled";
                            dynamicPropertyContainer.SetValue(inarg.Name, Contain);
                        }
                        else
                        {
                            dynamicPropertyContainer.SetValue(inarg.Name, inarg.Value);
                        }
                    }
                }

                propertyGrid.Refresh();
                #endregion
            }
            catch (Exception exception)
            {
                Logger.AddMessage(String.Format("CurrentEditor-InstructionGrid error:{0}", exception));
            }
        }

        private void writeSelectedItemInTextBox(PathEvent pathEvent)
        {
            this.textBox_Lib_Description.Text = pathEvent.DescriptionInPathEvent;
            this.textBox_Lib_EventName.Text = pathEvent.Name;
        }

        /// <summary>
        /// Order matters: the rename runs first so the new name is the one stored, the event is
        /// then swapped into the list, listeners are notified, and oldName is moved to the applied
        /// name so later duplicate checks and renames treat it as the event's own.
        /// </summary>
        private void button_Template_Apply_Click(object sender, EventArgs e)
        {
            this.renameIfDataModifiedButNameStill(this.textBox_Lib_EventName.Text);
            RsActionInstruction rsActionInstruction = RobotStudioRetro.CreateActionInstruction(comboBox_Template_Template,
                ParseActionUC.createInstructionHelper, Station.ActiveStation.ActiveTask);
            this.applyChangeIntoPathEvent(rsActionInstruction, textBox_Lib_EventName.Text, textBox_Lib_Description.Text);
            DataUpdate(doneOrNot: true);
            oldName = pathEvent.Name;
            MessageBox.Show(Resources.PathEventApplyNote + " " + textBox_Lib_EventName.Text, Resources.Apply, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Read-only view of the modified flag, which the auto-rename also uses.
        /// </summary>
        public bool EventIsModified
        {
            get
            {
                return this.eventIsModified;
            }
        }

        /// <summary>
        /// 当eventname没有改变但Template改变了，该方法会自动重命名
        /// </summary>
        /// <param name="curEventName"></param>
        private void renameIfDataModifiedButNameStill(string curEventName)
        {
            // Runs only when the name box still holds oldName and something else was edited.
            // Example: "Grip_ID3fa1c" is cut to "Grip" at its first "_ID", then gets "_ID" plus
            // five fresh characters, such as "Grip_ID9b02e".
            if (curEventName == this.oldName && this.EventIsModified)
            {
                if (this.textBox_Lib_EventName.Text.Contains("_ID"))
                {
                    int index = this.textBox_Lib_EventName.Text.IndexOf("_ID");
                    this.textBox_Lib_EventName.Text = this.textBox_Lib_EventName.Text.Remove(index);
                }
                this.textBox_Lib_EventName.Text += "_ID" + this.getUniqueStr(); ;
                this.eventIsModified = false;
            }
        }

        /// <summary>
        /// Takes the first five characters of a new GUID's text, which are hex digits, giving about
        /// a million possible values per call.
        /// </summary>
        private string getUniqueStr()
        {
            return Guid.NewGuid().ToString().Substring(0, 5);
        }


        /// <summary>
        /// Returns true when the name is taken by a library item (first element of each entry) or
        /// by any pre or post event of the owning instruction, whichever list this event lives in.
        /// Comparisons are case-sensitive.
        /// </summary>
        private bool checkDualicate(string eventname)
        {
            // The event's own current name never counts as a clash, so keeping the name passes.
            if (eventname == oldName)//重复当前事件的旧名称
            {
                return false;
            }
            List<string[]> itemStr = new List<string[]>();

            List<string[]> iel = RAPIDEventLibrary.GetAllLibItem();
            List<string[]> eel = ActionEventLibrary.GetAllLibItem(out _);

            if (iel != null && eel != null)
            {
                itemStr.AddRange(iel);
                itemStr.AddRange(eel);
            }
            else if (iel == null && eel != null)
            {
                itemStr.AddRange(eel);
            }
            else if (iel != null && eel == null)
            {
                itemStr.AddRange(iel);
            }
            else//都不存在
            {
                // When both libraries return null the method returns false here, before the
                // instruction's own pre and post events are checked.
                return false;
            }
            foreach (var item in itemStr)
            {
                if (eventname == item[0])
                {
                    return true;
                }
            }

            if (this.robotInstruction.Pre_Events != null)
            {
                foreach (var preE in this.robotInstruction.Pre_Events)
                {
                    if (preE.Name == eventname) return true;
                }
            }
            if (this.robotInstruction.Post_Events != null)
            {
                foreach (var postE in this.robotInstruction.Post_Events)
                {
                    if (postE.Name == eventname) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false when the name contains any character of the class. Inside square brackets
        /// "|" is a literal, so a pipe is rejected too. Example: "Grip-1" fails on "-", while
        /// "Grip_1" passes, as does the "_ID" suffix added by the auto-rename.
        /// </summary>
        private bool isSafeSqlString(string eventName)
        {
            string pattern = @"[-|;|……|！|?|？|&|^|+|,|\/|\(|\)|\[|\]|\}|\{|%|@|\*|!|\']";
            return !System.Text.RegularExpressions.Regex.IsMatch(eventName, pattern);
        }

        /// <summary>
        /// Checks run in order: blank, duplicate, forbidden character, space. The first failure
        /// shows a warning, cancels validation so focus stays in the name box, and returns.
        /// Whitespace-only names are caught by the first check, not the space check.
        /// </summary>
        private void textBox_Lib_Validating(object sender, CancelEventArgs e)
        {
            string eventName = this.textBox_Lib_EventName.Text;
            if (string.IsNullOrWhiteSpace(eventName))
            {
                string warningStr = Resources.TipNoEventName;
                string caption = Resources.Warning + ":" +
                         Resources.EventName; ;
                MessageBox.Show(warningStr, caption, MessageBoxButtons.OK);
                e.Cancel = true;
                this.textBox_Lib_EventName.Focus();
                return;
            }
            if (checkDualicate(eventName))
            {
                string warningStr = Resources.TipEventNameTaken;
                string caption = Resources.Warning + ":" +
                         Resources.Event; ;
                MessageBox.Show(warningStr, caption, MessageBoxButtons.OK);
                e.Cancel = true;
                this.textBox_Lib_EventName.Focus();
                return;
            }
            if (!isSafeSqlString(eventName))
            {
                string warningStr = Resources.TipEventNameHasInvalidChar;
                string caption = Resources.Warning + ":" +
                         Resources.EventName;
                MessageBox.Show(warningStr, caption, MessageBoxButtons.OK);
                e.Cancel = true;
                this.textBox_Lib_EventName.Focus();
                return;
            }
            if (eventName.Contains(" "))
            {
                string warningStr = Resources.TipEventNameHasInvalidChar;
                string caption = Resources.Warning + ":" +
                Resources.EventName;
                MessageBox.Show(warningStr, caption, MessageBoxButtons.OK);
                e.Cancel = true;
                this.textBox_Lib_EventName.Focus();
                return;
            }
        }

        /// <summary>
        /// The stored event is found by the name of the event being edited, not the new name; with
        /// several matches the last index wins. The list must contain that name, because index
        /// stays -1 otherwise and the assignment throws.
        /// </summary>
        private void applyChangeIntoPathEvent(RsActionInstruction rsActionInstruction, String eventName, String eventDes)
        {
            PathEvent pe = EventConverter.ConvertActionInstruction2PathEvent(ref rsActionInstruction, eventName, eventDes);
            List<PathEvent> peList = this.isPre ? this.robotInstruction.Pre_Events : this.robotInstruction.Post_Events;
            int index = -1;
            foreach (var item in peList)
            {
                if (item.Name == this.pathEvent.Name)
                {
                    index = peList.IndexOf(item);
                }
            }
            peList[index] = pe;
            // Reads the stored entry back so pathEvent and the list refer to what was just
            // written.
            this.pathEvent = peList[index];
        }

        public event MyDelegate DataUpdate;


        /// <summary>
        /// Runs for the OK button and for any other close, so pending changes are offered first and
        /// listeners are always notified afterwards.
        /// </summary>
        private void ucEditorAction_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.askApplyOrNot();
            this.DataUpdate(doneOrNot: true);
        }

        private void button_Lib_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A Yes answer clicks Apply, which runs the full apply path, including the auto-rename and
        /// its message box.
        /// </summary>
        private void askApplyOrNot()
        {
            if (this.verifyHasChangeButNotApply())
            {
                string message = Resources.ApplyChangeOrNot;
                string caption = Resources.Warning;
                if (DialogResult.Yes == MessageBox.Show(message, caption, MessageBoxButtons.YesNo))//询问是否apply
                {
                    this.button_Template_Apply.PerformClick();
                }
            }
        }

        /// <summary>
        /// Reports true when the name box, the description box or any grid argument differs from
        /// the last applied event.
        /// </summary>
        private bool verifyHasChangeButNotApply()
        {
            PathEvent pathEventClone = this.pathEvent;
            if (this.textBox_Lib_EventName.Text != pathEventClone.Name) return true;

            if (this.textBox_Lib_Description.Text != pathEventClone.DescriptionInPathEvent) return true;

            if (!this.campareDataHasChanged(pathEventClone, this.propertyGrid_Template_Arguments))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Despite its name, returns true when the grid still matches the event. Each matching
        /// argument adds one entry, and the count must equal the argument count of the first
        /// instruction only. Example: three arguments with two matching gives 2 != 3, so false, and
        /// the caller sees a change. Grid values that are not strings become null and never match a
        /// non-empty value.
        /// </summary>
        private bool campareDataHasChanged(PathEvent pathEvent, PropertyGrid propertyGrid)
        {
            DynamicPropertyContainer dynamicPropertyContainer = propertyGrid.SelectedObject as DynamicPropertyContainer;
            List<bool> isSameArgusSet = new List<bool>();

            foreach (var instruction in pathEvent.EventInstructions)
            {
                foreach (var arg in instruction.Arguments)
                {
                    var inarg = EventConverter.ConvertEventInstructionArgument2RsInstructionArgument(arg);

                    var strObj = dynamicPropertyContainer.GetValue(inarg.Name) as string;
                    if (inarg.Value == "")
                    {
                        if (strObj == "Disabled" && inarg.Enabled == false)
                        {
                            isSameArgusSet.Add(true);
                        }
                        else if (strObj == "Enabled" && inarg.Enabled == true)
                        {
                            isSameArgusSet.Add(true);
                        }
                    }
                    else
                    {
                        if (strObj == inarg.Value)
                        {
                            isSameArgusSet.Add(true);
                        }
                    }
                }
            }
            if (isSameArgusSet.Count != pathEvent.EventInstructions[0].Arguments.Count)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Also raises the form's own TextChanged with these event arguments.
        /// </summary>
        private void textBox_Lib_Description_TextChanged(object sender, EventArgs e)
        {
            this.eventIsModified = true;
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Rebuilds the instruction from the locked template, loads the grid values into the shared
        /// helper, then lets the helper's state adjust mutually exclusive arguments before the grid
        /// is redrawn and the edit is recorded.
        /// </summary>
        private void propertyGrid_Template_Arguments_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            RsActionInstruction rsActionInstruction = RobotStudioRetro.CreateActionInstruction(this.comboBox_Template_Template, ParseActionUC.createInstructionHelper, Station.ActiveStation.ActiveTask);
            DynamicPropertyContainer dynamicPropertyContainer = (DynamicPropertyContainer)this.propertyGrid_Template_Arguments.SelectedObject;

            ParseActionUC.UpdateCreateInstructionHelper(rsActionInstruction, Station.ActiveStation.ActiveTask, dynamicPropertyContainer);
            RobotStudioRetro.CompensateForMutualExclusiveArguments(this.propertyGrid_Template_Arguments, e, ParseActionUC.createInstructionHelper);
            this.propertyGrid_Template_Arguments.Refresh();//防止PG错乱
            this.eventIsModified = true;
        }

        /// <summary>
        /// For templates whose display name contains "CONF" or "SINGAREA", in any case, the last
        /// argument marked as changed is the chosen one and all others are collected. If the chosen
        /// argument's value compares equal to the literal "Enabled", the rest are set "Disabled";
        /// for "CONF" they are otherwise set "Enabled", while "SINGAREA" leaves them as they are.
        /// </summary>
        private void ValidateActionParas()
        {
            InstructionProcessTemplate selectInsTemplate = comboBox_Template_Template.SelectedItem as InstructionProcessTemplate;
            RsActionInstruction rsActionInstruction = ParseActionUC.createInstructionHelper.
                CreateNewActionInstructionBasedOnTemplate(selectInsTemplate, Station.ActiveStation.ActiveTask);

            DynamicPropertyContainer dynamicPropertyContainer = (DynamicPropertyContainer)this.propertyGrid_Template_Arguments.SelectedObject;
            ReflectionChanger.GetInstanceField(typeof(DynamicPropertyContainer), dynamicPropertyContainer, "m_hashProperties");

            if (rsActionInstruction.DisplayName.ToUpper().Contains("CONF"))
            {
                RsInstructionArgument enableArg = null;
                List<RsInstructionArgument> disableArgs = new List<RsInstructionArgument>();
                foreach (var item in rsActionInstruction.InstructionArguments)
                {
                    if (!dynamicPropertyContainer.IsValueChanged(item.Name))
                    {
                        disableArgs.Add(item);
                    }
                    else
                    {
                        enableArg = item;
                    }
                }
                if (dynamicPropertyContainer.GetValue(enableArg.Name) == ("Enabled"))
                {
                    disableArgs.ForEach(arg => dynamicPropertyContainer.SetValue(arg.Name, ("Disabled")));
                }
                else
                {
                    disableArgs.ForEach(arg => dynamicPropertyContainer.SetValue(arg.Name, ("Enabled")));
                }
            }
            else if (rsActionInstruction.DisplayName.ToUpper().Contains("SINGAREA"))
            {
                RsInstructionArgument enableArg = null;
                List<RsInstructionArgument> disableArgs = new List<RsInstructionArgument>();
                foreach (var item in rsActionInstruction.InstructionArguments)
                {
                    if (!dynamicPropertyContainer.IsValueChanged(item.Name))
                    {
                        disableArgs.Add(item);
                    }
                    else
                    {
                        enableArg = item;
                    }
                }
                if (dynamicPropertyContainer.GetValue(enableArg.Name) == ("Enabled"))
                {
                    disableArgs.ForEach(arg => dynamicPropertyContainer.SetValue(arg.Name, ("Disabled")));
                }
            }
        }
    }
}
