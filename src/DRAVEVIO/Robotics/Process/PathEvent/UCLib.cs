/*
 * Edits a library of path events in a dialog, where each event is either RAPID text typed into an
 * editor or an action instruction built from a template and its arguments in a property grid. The
 * list view is filled from both libraries, and each row also carries undisplayed subitems for its
 * type ("RAPID", "ActionInstruction" or "NAN" for a new unsaved row) and a system flag. Selecting
 * a row loads it into the shared name and description boxes and swaps one of two panels into view.
 * The Apply buttons write the row back to the matching library. Closing offers to apply pending
 * edits, drops unsaved blank rows and raises MyEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.RAPID;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIOInternal.ElementToolControls;
using DRAVEVIOInternal.GUISupport;
using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.Process.PathEvent
{
    public partial class UCLib : Form
    {
        #region Declaration

        /// <summary>
        /// Raised with true at the end of a completed close so listeners can reload the library. It
        /// is not raised when the close is cancelled or throws.
        /// </summary>
        public event MyDelegate MyEvent;

        //Store the Event name for better inner or outer switching
        private string selecterEventOldNameRAPID = string.Empty;

        /// <summary>
        /// selecterEventOldNameRAPID and this field hold the name of the last RAPID or action row
        /// selected. The matching Apply handler deletes the library entry under that old name
        /// before adding the renamed event.
        /// </summary>
        private string selecterEventOldNameAction = string.Empty;

        /// <summary>
        /// Designer locations of the typing panel (on screen) and the template panel (x 752, past
        /// the 711-wide client area). checkAndChangePanelVisible moves the active panel to showPos
        /// and parks the other at hidePos.
        /// </summary>
        private Point showPos;
        private Point hidePos;
        //Switch form
        private bool showTypingFlag = true;

        #endregion Declaration

        /// <summary>
        /// InitializeComponent must run first, because initToolTip and initUserControlStatus use
        /// the designer controls. initUserControlStatus also reads the panels' designer positions
        /// before anything moves them.
        /// </summary>
        public UCLib()
        {
            InitializeComponent();
            initToolTip();
            initUserControlStatus();

            #region Language Initial

            //listView header text
            EventNo.Text = App.Resources.No_;
            // Column headers, and below them the labels, buttons and title, take their text from
            // App.Resources, replacing the designer texts.
            EventName.Text = App.Resources.Name;
            EventDes.Text = App.Resources.Description;

            //label text
            label_Lib_Description.Text = App.Resources.Description;
            label_Lib_EventName.Text = App.Resources.EventName;
            button_Lib_Switch.Text = App.Resources.SwitchUseActionInstruction;
            button_Typing_Apply.Text = App.Resources.Apply;
            button_Template_Apply.Text = App.Resources.Apply;
            label_Template_Arguments.Text = App.Resources.InstructionArgus;
            label_Template_Template.Text = App.Resources.InstructionTemplate;

            button_Lib_OK.Text = App.Resources.OK;
            //Title name
            this.Text = App.Resources.EventLibrary;

            #endregion Language Initial
            //Line between the the left splitter and the right TextBox
            this.Paint += form_Paint;
        }

        /// <summary>
        /// Initial the Tips for a more friendly UI
        /// </summary>
        private void initToolTip()
        {
            ToolTipManager.AttachToolTip(label_Lib_EventName);
            ToolTipManager.AttachToolTip(label_Lib_Description);
            ToolTipManager.AttachToolTip(label_Template_Template);
            ToolTipManager.AttachToolTip(label_Template_Arguments);
            ToolTipManager.AttachToolTip(pictureBox_RAPIDTip);
        }

        /// <summary>
        /// Bind data to UI
        /// </summary>
        private void initUserControlStatus()
        {
            // These positions must be read before checkAndChangePanelVisible first runs. After a
            // swap the two panels have exchanged locations, so the original values could no longer
            // be read back.
            showPos = panel_Typing.Location;
            hidePos = panel_Template.Location;

            appendAllLibEvent();
            // RobotStudioRetro fills the template combo box.
            // comboBoxProcessTemplate_SelectedIndexChanged maps its entries back to instructions
            // by their display text.
            RobotStudioRetro.FillData_TemplatesComboBox(comboBox_Template_Template);
            textBox_Typing_TypingArea.InitEditStrategy();

            // Editing stays off until lib_SelectedIndexChanged finds a selected row.
            disableorEnableBindControls(false);
        }

        /// <summary>
        /// Append all the events in Lib to listView
        /// </summary>
        private void appendAllLibEvent()
        {
            // Each library row is a string array. Element 0 is the name, 1 the description, 3 the
            // type and 4 the system flag; they become subitems 1 to 4 below, and element 2 is not
            // placed on the row.
            var es = new List<string[]>();
            var rapidEvents = RAPIDEventLibrary.GetAllLibItem();
            var actionEvents = ActionEventLibrary.GetAllLibItem(out ActionEventLibrary action);
            // Either library may return null, and a null list is skipped. When both are null the
            // list view stays empty.
            if (rapidEvents != null && actionEvents != null)
            {
                es.AddRange(rapidEvents);
                es.AddRange(actionEvents);
            }
            else if (rapidEvents == null && actionEvents != null)
            {
                es.AddRange(actionEvents);
            }
            else if (rapidEvents != null && actionEvents == null)
            {
                es.AddRange(rapidEvents);
            }
            else
            {
                return;
            }
            // Rows are sorted by name with string.CompareTo, which is culture-sensitive. RAPID and
            // action events are therefore interleaved by name rather than grouped by library.
            es.Sort((t1, t2) => t1[0].CompareTo(t2[0]));
            // Numbering starts at 1 after sorting. The delete handler restores the same 1-based
            // numbering after every removal.
            var count = 1;
            foreach (var par in es)
            {
                var item = new ListViewItem(count.ToString());
                item.SubItems.Add(par[0]);
                item.SubItems.Add(par[1]);
                // Subitems 3 and 4 lie beyond the three defined columns, so type and system flag
                // are stored on the row but not displayed.
                item.SubItems.Add(par[3]);
                item.SubItems.Add(par[4]);
                listView_Lib.Items.Add(item);
                count++;
            }
        }

        /// <summary>
        /// Picks the smallest number from 1 to 2000 not used by an automatic name (one that
        /// checkIfUserDefineName returns false for) and writes "Event" plus that number. Example:
        /// with rows Event1, Event3 and MyEvent2, mark 1 is taken, mark 2 is free, and the result
        /// is Event2; MyEvent2 counts as user-defined and is ignored. If 1 to 2000 are all taken,
        /// the loop ends with mark at 2001.
        /// </summary>
        private void refreshEventNameTextBoxContent()
        {
            textBox_Lib_EventName.Text = "Event1";
            var mark = 1;
            var repeatMark = false;

            for (var i = 0; i < 2000; i++)
            {
                foreach (var item in listView_Lib.Items)
                {
                    var eventItem = (ListViewItem)item;

                    // Blank rows count as well, since their names come from this same method.
                    if (!checkIfUserDefineName(eventItem.SubItems[1].Text))
                    {
                        // extractNum joins all digits of the name, so for an automatic name it
                        // returns the trailing number. A name of just "Event" yields 0, which
                        // never equals mark.
                        var eventNum = extractNum(eventItem);
                        if (eventNum.ToString() == mark.ToString())
                        {
                            repeatMark = true;
                        }
                    }
                }

                // No automatic name uses mark, so that number is free.
                if (!repeatMark)
                {
                    break;
                }

                mark++;
                repeatMark = false;
            }

            textBox_Lib_EventName.Text = "Event" + $"{mark}";
        }

        /// <summary>
        /// Turns the name and description editing, both panels and the OK, switch and delete
        /// buttons on or off together. Callers adjust individual buttons afterwards, so it must be
        /// called before those overrides.
        /// </summary>
        private void disableorEnableBindControls(bool status)
        {
            label_Lib_EventName.Enabled = status;
            textBox_Lib_EventName.Enabled = status;
            label_Lib_Description.Enabled = status;
            textBox_Lib_Description.Enabled = status;
            panel_Typing.Enabled = status;
            panel_Template.Enabled = status;
            button_Lib_OK.Enabled = status;
            button_Lib_Switch.Enabled = status;
            button_Lib_DelEvent.Enabled = status;
        }

        /// <summary>
        /// Fill the event contents in the time of SelectionItem changed
        /// </summary>
        private void lib_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView_Lib.SelectedIndices.Count > 0)
            {
                // Only the first selected row is loaded, even when several rows are selected.
                var selectedEventRow = listView_Lib.SelectedIndices[0];
                var listViewItem = listView_Lib.Items[selectedEventRow];
                // Subitem 3 holds the type set by appendAllLibEvent or by the Apply handlers. Any
                // other value, such as "NAN", falls through to the blank-row branch.
                var type = listViewItem.SubItems[3].Text;

                //Show RAPID
                if (type == "RAPID")
                {
                    var nameSelected = listViewItem.SubItems[1].Text;
                    // The old name is kept so that Apply can delete the library entry under it if
                    // the row is renamed.
                    selecterEventOldNameRAPID = nameSelected;
                    // Subitem 4 holds a boolean as text. Convert.ToBoolean throws FormatException
                    // for text other than "True" or "False" in any case.
                    var isSys = Convert.ToBoolean(listViewItem.SubItems[4].Text);
                    string des;
                    string str;
                    RAPIDEventLibrary.GetEventByName(nameSelected, isSys, out des, out str);
                    textBox_Lib_EventName.Text = nameSelected;
                    textBox_Lib_Description.Text = des;
                    textBox_Typing_TypingArea.Text = str;
                    // The editor holds only the procedure body. The labels show the surrounding
                    // PROC p_<name>() and ENDPROC lines.
                    label_Typing_ProcStart.Text = "PROC p_" + nameSelected + "()";

                    showTypingFlag = true;
                    checkAndChangePanelVisible();
                    disableorEnableBindControls(true);
                    // An applied row cannot change between RAPID and action instruction, so the
                    // switch stays off. Only blank rows may switch.
                    button_Lib_Switch.Enabled = false;
                    // System events are read-only, so delete and Apply are turned off for them.
                    if (Convert.ToBoolean(listViewItem.SubItems[4].Text))
                    {
                        button_Lib_DelEvent.Enabled = false;
                        button_Typing_Apply.Enabled = false;
                    }
                    else
                    {
                        button_Lib_DelEvent.Enabled = true;
                        button_Typing_Apply.Enabled = true;
                    }
                    // The template panel is hidden for RAPID rows, so its combo box and grid are
                    // cleared.
                    ClearPropertyGrid();
                    return;
                }

                //Show Action Instruction
                if (type == "ActionInstruction")
                {
                    var nameSelected = listViewItem.SubItems[1].Text;
                    selecterEventOldNameAction = nameSelected;
                    showTypingFlag = false;
                    checkAndChangePanelVisible();
                    // pe is loaded here only for its description. writeSelectedItemInPropertyGrid
                    // reads the same event again by name.
                    var pe = new Machining.PathEvent();
                    ActionEventLibrary.GetEventByName(nameSelected, ref pe);
                    // Selects the matching template, locks the combo box and fills the grid with
                    // the stored argument values.
                    writeSelectedItemInPropertyGrid(nameSelected, comboBox_Template_Template, propertyGrid_Template_Arguments);
                    textBox_Lib_EventName.Text = nameSelected;
                    textBox_Lib_Description.Text = pe.DescriptionInPathEvent;
                    disableorEnableBindControls(true);
                    if (Convert.ToBoolean(listViewItem.SubItems[4].Text))
                    {
                        button_Lib_DelEvent.Enabled = false;
                        button_Template_Apply.Enabled = false;
                    }
                    else
                    {
                        button_Lib_DelEvent.Enabled = true;
                        button_Template_Apply.Enabled = true;
                    }
                    button_Lib_Switch.Enabled = false;
                    return;
                }

                //New blank event instance
                var nameCurrent = listViewItem.SubItems[1].Text;

                // Blank row: the typing panel is shown by default. The combo box is unlocked again
                // after an action row locked it, and the switch and both Apply buttons are
                // enabled.
                textBox_Lib_EventName.Text = nameCurrent;
                showTypingFlag = true;
                checkAndChangePanelVisible();
                comboBox_Template_Template.Enabled = true;
                textBox_Typing_TypingArea.Clear();
                ClearPropertyGrid();
                disableorEnableBindControls(true);
                button_Lib_Switch.Enabled = true;
                button_Lib_DelEvent.Enabled = true;
                button_Template_Apply.Enabled = true;
                button_Typing_Apply.Enabled = true;
            }
            else
            {
                // Reached whenever nothing is selected. This happens between two clicks, because
                // the list view clears the old selection before setting the new one, and also
                // after Apply clears the selection.
                disableorEnableBindControls(false);
                button_Lib_DelEvent.Enabled = false;
                button_Typing_Apply.Enabled = false;
                button_Template_Apply.Enabled = false;
                ClearPropertyGrid();
                textBox_Lib_EventName.Text = "";
                textBox_Lib_Description.Text = "";
                textBox_Typing_TypingArea.Text = "";
                label_Typing_ProcStart.Text = "PROC p_()";
            }
        }

        /// <summary>
        /// Controls are enabled first. addBlankEventInLib then selects the new row, which runs the
        /// blank-row branch of lib_SelectedIndexChanged.
        /// </summary>
        private void button_Lib_AddEvent_Click(object sender, EventArgs e)
        {
            disableorEnableBindControls(true);
            addBlankEventInLib();
        }

        /// <summary>
        /// Appends an unsaved row with type "NAN", an empty description and system flag False. It
        /// reaches a library only through an Apply button; otherwise closing the form removes it.
        /// </summary>
        private void addBlankEventInLib()
        {
            button_Lib_Switch.Enabled = true;
            //Confirm the name and selection
            refreshEventNameTextBoxContent();
            var type = "NAN";
            var description = "";
            var nameCurrent = textBox_Lib_EventName.Text;
            // The number is count+1, which matches the 1-based numbering because new rows are
            // appended at the end.
            var ls = new ListViewItem((listView_Lib.Items.Count + 1).ToString());
            ls.SubItems.Add(nameCurrent);
            ls.SubItems.Add(description);
            ls.SubItems.Add(type);
            ls.SubItems.Add(Convert.ToString(false));

            listView_Lib.Items.Add(ls);

            // Clearing every selection first leaves the new row as the only selection, so
            // lib_SelectedIndexChanged loads it rather than an earlier row.
            foreach (ListViewItem item in listView_Lib.Items)
            {
                item.Selected = false;
            }

            var itemIndex = listView_Lib.Items.IndexOf(ls);
            listView_Lib.Items[itemIndex].Selected = true;

            listView_Lib.HideSelection = false;
            ClearPropertyGrid();
        }

        private void button_Typing_Apply_Click(object sender, EventArgs e)
        {
            if (listView_Lib.Items.Count == 0) return;
            if (listView_Lib.SelectedItems.Count == 0)
            {
                return;
            }

            // Convert.ToString(true) is "True", the text stored for system rows, so system events
            // are refused with a warning.
            if (listView_Lib.SelectedItems[0].SubItems[4].Text == Convert.ToString(true))
            {
                var str = App.Resources.TipIsSysCantApply;
                var warning = App.Resources.Warning;

                MessageBox.Show(str, warning, MessageBoxButtons.OK);
                return;
            }

            // For an applied row whose name was edited, the entry under the old name is removed
            // first so the rename does not leave it behind. Blank "NAN" rows have nothing stored
            // yet. When the name is unchanged nothing is deleted, and the add below receives a
            // name already in the library.
            if ((listView_Lib.SelectedItems[0].SubItems[3].Text != "NAN") &&
                (textBox_Lib_EventName.Text != selecterEventOldNameRAPID))
            {
                RAPIDEventLibrary.DeleteOneEventInUserLib(selecterEventOldNameRAPID);
            }

            //Add new&Updated item
            RAPIDEventLibrary.AddNewEventInUserLib(textBox_Lib_EventName.Text, textBox_Lib_Description.Text,
                textBox_Typing_TypingArea.Text);

            // The row is updated in place, which turns a blank row into a RAPID row.
            listView_Lib.SelectedItems[0].SubItems[1].Text = textBox_Lib_EventName.Text;
            listView_Lib.SelectedItems[0].SubItems[2].Text = textBox_Lib_Description.Text;
            listView_Lib.SelectedItems[0].SubItems[3].Text = "RAPID";

            // Clearing the selection runs the no-selection branch of lib_SelectedIndexChanged,
            // which empties the editors. OK is then turned back on so the dialog can still be
            // closed.
            listView_Lib.SelectedIndices.Clear();
            disableorEnableBindControls(false);
            button_Lib_OK.Enabled = true;
        }

        private void button_Template_Apply_Click(object sender, EventArgs e)
        {
            if (listView_Lib.Items.Count == 0) return;
            if (listView_Lib.SelectedItems.Count == 0)
            {
                return;
            }

            if (listView_Lib.SelectedItems[0].SubItems[4].Text == Convert.ToString(true))
            {
                var str = App.Resources.TipIsSysCantApply;
                var warning = App.Resources.Warning;

                MessageBox.Show(str, warning, MessageBoxButtons.OK);
                return;
            }

            // Same rename rule as the RAPID Apply, using the stored action name instead.
            if ((listView_Lib.SelectedItems[0].SubItems[3].Text != "NAN") &&
                (textBox_Lib_EventName.Text != selecterEventOldNameAction))
            {
                ActionEventLibrary.DeleteEventInUserLib(selecterEventOldNameAction);
            }

            //Add new&Updated item
            ActionEventLibrary.AddNewEventInUserLib(
                RobotStudioRetro.CreateActionInstruction(comboBox_Template_Template,
                    ParseActionUC.createInstructionHelper, Station.ActiveStation.ActiveTask),
                    textBox_Lib_EventName.Text,textBox_Lib_Description.Text);

            // The instruction saved above comes from the selected template through the shared
            // createInstructionHelper and the station's active task. The row is then relabelled as
            // an ActionInstruction row.
            listView_Lib.SelectedItems[0].SubItems[1].Text = textBox_Lib_EventName.Text;
            listView_Lib.SelectedItems[0].SubItems[2].Text = textBox_Lib_Description.Text;
            listView_Lib.SelectedItems[0].SubItems[3].Text = "ActionInstruction";

            listView_Lib.SelectedIndices.Clear();
            disableorEnableBindControls(false);
            button_Lib_OK.Enabled = true;
        }

        private void button_Lib_DelEvent_Click(object sender, EventArgs e)
        {
            if (listView_Lib.SelectedIndices.Count == 0) return;
            // intSelect is the list view's live SelectedIndices collection, which shrinks as
            // selected rows are removed, so index skipped points at the next unprocessed
            // selection. Example with rows 2 (system), 5 and 7 selected: pass 1 reads index 2,
            // warns and sets skipped to 1. Pass 2 reads intSelect[1] = 5 and removes it. Pass 3
            // reads intSelect[1], now 6 (the old row 7), and removes it.
            var intSelect = listView_Lib.SelectedIndices;
            // count is read before the loop because the collection's own Count drops during
            // removal.
            var count = listView_Lib.SelectedIndices.Count;
            var skipped = 0;
            for (var i = 0; i < count; i++)
            {
                //Delete
                var selectItem = listView_Lib.Items[intSelect[skipped]];
                var name = selectItem.SubItems[1].Text;
                if (selectItem.SubItems[4].Text == Convert.ToString(true))
                {
                    var strTip = string.Format("{0}", name) + "\n" + App.Resources.TipIsSysCantDelete;
                    var warning = App.Resources.Warning;

                    MessageBox.Show(strTip, warning, MessageBoxButtons.OK);
                    skipped++;
                }
                else if (selectItem.SubItems[3].Text == "RAPID")
                {
                    // RAPID rows are removed from both the view and the user library, and every
                    // row is then renumbered from 1.
                    listView_Lib.Items.Remove(selectItem);
                    RAPIDEventLibrary.DeleteOneEventInUserLib(name);
                    for (var row = 0; row < listView_Lib.Items.Count; row++)
                    {
                        listView_Lib.Items[row].SubItems[0].Text = (row + 1).ToString();
                    }
                }
                else if (selectItem.SubItems[3].Text == "ActionInstruction")
                {
                    listView_Lib.Items.Remove(selectItem);
                    ActionEventLibrary.DeleteEventInUserLib(name);
                    for (var row = 0; row < listView_Lib.Items.Count; row++)
                    {
                        listView_Lib.Items[row].SubItems[0].Text = (row + 1).ToString();
                    }
                }
                else
                {
                    // Blank rows exist only in the view, so no library is touched.
                    listView_Lib.Items.Remove(selectItem);
                    for (var row = 0; row < listView_Lib.Items.Count; row++)
                    {
                        listView_Lib.Items[row].SubItems[0].Text = (row + 1).ToString();
                    }
                }
            }

            // With the list empty, no selection can re-enable anything, so the editors are
            // disabled and the grid is cleared.
            if (listView_Lib.Items.Count == 0)
            {
                disableorEnableBindControls(false);
                ClearPropertyGrid();
            }
        }

        /// <summary>
        /// Joins every digit of column 1 into one number: "Event12" gives 12, and "E1v2" also gives
        /// 12. A name with no digits, or one whose digits overflow int, gives 0 because TryParse
        /// fails.
        /// </summary>
        private int extractNum(ListViewItem res)
        {
            int num;
            int.TryParse(Regex.Replace(res.SubItems[1].Text, @"[^0-9]+", ""), out num);
            return num;
        }

        /// <summary>
        /// Returns false only for names made of "Event" and digits, such as "Event7" or plain
        /// "Event". "Run" (no "Event") and "MyEvent2" return true.
        /// </summary>
        private bool checkIfUserDefineName(string eventName)
        {
            if (eventName.Contains("Event"))
            {
                if (string.IsNullOrEmpty(Regex.Replace(eventName.Replace("Event", ""), @"\d", "")))
                    return false;
                return true;
            }

            return true;
        }

        /// <summary>
        /// Check whether there's a repeat of EventName
        /// </summary>
        private bool checkDualicate(string eventname)
        {
            // Requires a selected row. That row is the one being edited, so it is excluded. The
            // comparison is exact and case-sensitive, so "event1" and "Event1" may coexist.
            var item = listView_Lib.SelectedItems[0];

            foreach (ListViewItem o in listView_Lib.Items)
            {
                if (!o.Equals(item))
                {
                    if (o.SubItems[1].Text == eventname)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool isSafeSqlString(string eventName)
        {
            // Returns false when the name holds any character of the class. The | separators
            // inside the brackets are members too, so a vertical bar is rejected along with the
            // listed punctuation, including the non-ASCII marks.
            return !Regex.IsMatch(eventName,
                @"[-|;|……|！|?|？|&|^|+|,|\/|\(|\)|\[|\]|\}|\{|%|@|\*|!|\']");
        }

        /// <summary>
        /// After each argument edit, an instruction is built from the current template and the
        /// grid's container is passed with it to the shared helper.
        /// CompensateForMutualExclusiveArguments then receives the change event before the grid is
        /// redrawn. Any failure is only logged.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                var newInstruction =
                    RobotStudioRetro.CreateActionInstruction(comboBox_Template_Template, ParseActionUC.createInstructionHelper, Station.ActiveStation.ActiveTask);
                var dataSourcePrope = (DynamicPropertyContainer)propertyGrid_Template_Arguments.SelectedObject;

                ParseActionUC.UpdateCreateInstructionHelper(newInstruction,
                    DRAVEVIO.Robotics.RobotStudio.Stations.Station.ActiveStation.ActiveTask, dataSourcePrope);

                RobotStudioRetro.CompensateForMutualExclusiveArguments(propertyGrid_Template_Arguments, e,
                    ParseActionUC.createInstructionHelper);
                propertyGrid_Template_Arguments.Refresh();
            }
            catch (Exception exception)
            {
                Logger.AddMessage(string.Format("EventLib-InstructionGrid error:{0}", exception));
            }
        }

        private void comboBoxProcessTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null after ClearPropertyGrid sets SelectedIndex to -1, so that
            // change returns here without touching the grid.
            if (!(comboBox_Template_Template.SelectedItem is InstructionProcessTemplate selectedTemplateInstance))
            {
                return;
            }

            RsActionInstruction matchedInstruction = null;
            RsInstructionDescription matchedDescription = null;
            // rsActionInstructions and rsInstructionDescriptions are parallel lists, so the
            // description is read at the matched instruction's index. The first instruction whose
            // name fits the display text wins. When none fits, both values stay null and are still
            // passed on.
            foreach (var rsActionInstruction in ParseActionUC.rsActionInstructions)
            {
                if (campareNameEqual(selectedTemplateInstance.ToString(), rsActionInstruction))
                {
                    matchedInstruction = rsActionInstruction;
                    matchedDescription =
                        ParseActionUC.rsInstructionDescriptions[
                            ParseActionUC.rsActionInstructions.IndexOf(rsActionInstruction)];
                    break;
                }
            }
            try
            {
                RobotStudioRetro.WriteData2TemplateArea(propertyGrid_Template_Arguments, matchedInstruction,
                    matchedDescription);
            }
            catch (Exception exception)
            {
                Logger.AddMessage(string.Format("EventLib-CommboBox error:{0}", exception));
            }
        }

        /// <summary>
        /// The display text matches either the instruction name alone or "name template" split at
        /// the first space. Example: "ABC T1" has its space at index 3, so instructionName is "ABC"
        /// and templateName is Substring(4, 6-1-3) = "T1". Any further spaces stay in the template
        /// part.
        /// </summary>
        private bool campareNameEqual(string comboBoxText, RsActionInstruction rsActionInstruction)
        {
            if (comboBoxText == rsActionInstruction.Name)
            {
                return true;
            }

            if (!comboBoxText.Contains(" "))
            {
                return false;
            }

            var strTemp = new System.Text.StringBuilder(comboBoxText);
            var pos = strTemp.ToString().IndexOf(" ");
            var instructionName = strTemp.ToString().Substring(0, pos);
            var templateName = strTemp.ToString().Substring(pos + 1, strTemp.Length - 1 - pos);
            if (instructionName == rsActionInstruction.Name && templateName == rsActionInstruction.InstructionTemplateName)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Selects the template whose instruction name is the stored event's first instruction
        /// name, ignoring case, and then copies the stored arguments into the grid. If
        /// several templates match, the last one wins. The combo box is locked because the template
        /// of an applied event cannot change.
        /// </summary>
        private void writeSelectedItemInPropertyGrid(string name, ComboBox comboBox,
            PropertyGrid propertyGrid)
        {
            try
            {
                var actionEvent = new Machining.PathEvent();
                ActionEventLibrary.GetEventByName(name, ref actionEvent);
                // Every combo item is cast to InstructionProcessTemplate. A failed cast, or an
                // event with no instruction at EventInstructions[0], throws into the catch below
                // and is only logged.
                foreach (InstructionProcessTemplate selectedItem in comboBox.Items)
                {
                    var templateInstruction =
                        ParseActionUC.createInstructionHelper.CreateNewActionInstructionBasedOnTemplate(selectedItem,
                            DRAVEVIO.Robotics.RobotStudio.Stations.Station.ActiveStation.ActiveTask);
                    if (actionEvent.EventInstructions[0].InstructionName.ToUpper()
                        == templateInstruction.Name.ToUpper())
                    {
                        // Setting SelectedItem raises
                        // comboBoxProcessTemplate_SelectedIndexChanged, which hands the grid to
                        // WriteData2TemplateArea. The check below needs the grid to hold a
                        // DynamicPropertyContainer afterwards.
                        comboBox.SelectedItem = selectedItem;
                    }
                }

                comboBox.Enabled = false;

                // If there is no container or no selected template, the method throws and the
                // catch logs it, leaving the stored values unwritten.
                if (!(propertyGrid.SelectedObject is DynamicPropertyContainer dataSourcePrope))
                {
                    throw new NullReferenceException("null dynamic property container");
                }

                ReflectionChanger.GetInstanceField(typeof(DRAVEVIOInternal.GUISupport.DynamicPropertyContainer), dataSourcePrope, "m_hashProperties");
                if (!(comboBox_Template_Template.SelectedItem is InstructionProcessTemplate selectedTemplateInstance))
                {
                    throw new NullReferenceException("null Selected Instruction Process Template");
                }

                // Arguments of every stored instruction are written by name into the one grid. If
                // an argument name appears twice, the later value remains.
                foreach (var eventInstruction in actionEvent.EventInstructions)
                {
                    foreach (var eventInstruction2Argument in eventInstruction.Arguments)
                    {
                        var rsInstrucArgument =
                            EventConverter.ConvertEventInstructionArgument2RsInstructionArgument(
                                eventInstruction2Argument);
                        // An empty value marks an on/off argument, which the grid holds as the
                        // text "Enabled" or "Disabled". The grid overload of campareDataHasChanged
                        // reads it back the same way.
                        if (rsInstrucArgument.Value == string.Empty)
                        {
                            var enbaleDisable = rsInstrucArgument.Enabled ? "Enabled" : "Disabled";
                            dataSourcePrope.SetValue(rsInstrucArgument.Name, enbaleDisable);
                        }
                        else
                        {
                            dataSourcePrope.SetValue(rsInstrucArgument.Name, rsInstrucArgument.Value);
                        }
                    }
                }

                propertyGrid.Refresh();
            }
            catch (Exception exception)
            {
                Logger.AddMessage(string.Format("EventLib-InstructionGrid error:{0}", exception));
                return;
            }
        }

        private void ClearPropertyGrid()
        {
            try
            {
                // Setting SelectedIndex to -1 raises the combo box's change handler, which returns
                // at once because nothing is selected. The grid then loses its object. Exceptions
                // here are discarded.
                comboBox_Template_Template.SelectedIndex = -1;
                var lp = propertyGrid_Template_Arguments;
                lp.SelectedObject = null;
                lp.Refresh();
            }
            catch (Exception)
            {
            }
        }

        private void button_Lib_Switch_Click(object sender, EventArgs e)
        {
            try
            {
                //1. switch
                if (showTypingFlag == false)
                {
                    showTypingFlag = true;
                }
                else if (showTypingFlag == true)
                {
                    showTypingFlag = false;
                }

                // With no row selected, SelectedItems[0] below throws and the catch logs it. The
                // switch button is disabled whenever lib_SelectedIndexChanged finds no selection.
                checkAndChangePanelVisible();

                //2. reload
                if (listView_Lib.SelectedItems[0].SubItems[3].Text == "NAN")
                {
                    // Only blank rows clear the grid on switching, since applied rows keep the
                    // switch disabled.
                    ClearPropertyGrid();
                }
            }
            catch (Exception exception)
            {
                Logger.AddMessage(string.Format("EventLib-TemplateSwitch error:{0}", exception));
            }
        }

        /// <summary>
        /// Swaps the panels by location as well as visibility. The active panel moves to showPos
        /// and comes to the front, while the other is hidden, sent back and parked at hidePos. The
        /// switch text names the other mode. The switch button's bottom edge (y 169) overlaps the
        /// panel's top (y 162), so bringing it forward keeps it clickable.
        /// </summary>
        private void checkAndChangePanelVisible()
        {
            if (showTypingFlag == true)
            {
                //Show Textbox
                panel_Typing.Show();
                panel_Typing.Location = showPos;
                panel_Typing.BringToFront();

                //Hide Template
                panel_Template.Hide();
                panel_Template.SendToBack();
                panel_Template.Location = hidePos;

                button_Lib_Switch.Text = App.Resources.SwitchUseActionInstruction;

                button_Lib_Switch.Show();
                button_Lib_Switch.BringToFront();
                label_Lib_EventName.Show();
                label_Lib_Description.Show();
                textBox_Lib_Description.BringToFront();
                textBox_Lib_Description.Show();
                textBox_Lib_EventName.BringToFront();
                textBox_Lib_EventName.Show();
                button_Lib_OK.Show();
                button_Lib_OK.BringToFront();
                return;
            }

            //Hide Textbox
            panel_Typing.Hide();
            panel_Typing.SendToBack();
            panel_Typing.Location = hidePos;

            //Show Template
            panel_Template.Show();
            panel_Template.BringToFront();
            panel_Template.Location = showPos;

            button_Lib_Switch.Text = App.Resources.SwitchUseRAPID;

            button_Lib_Switch.Show();
            button_Lib_Switch.BringToFront();
            label_Lib_EventName.Show();
            label_Lib_EventName.BringToFront();
            label_Lib_Description.Show();
            label_Lib_Description.BringToFront();
            textBox_Lib_Description.Show();
            textBox_Lib_Description.BringToFront();
            textBox_Lib_EventName.Show();
            textBox_Lib_EventName.BringToFront();
            button_Lib_OK.Show();
            button_Lib_OK.BringToFront();
        }

        /// <summary>
        /// Press OK
        /// </summary>
        private void button_Lib_OK_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, where ucLib_FormClosing may still cancel.
            Close();
        }

        /// <summary>
        /// When UC closing, Toggle RAPIDEventLibrary_MyEvent event which refresh the page of main screen
        /// </summary>
        private void ucLib_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Order matters: pending edits are applied first. Apply changes a blank row's type
                // from "NAN", so a row saved here is not removed below as blank.
                askApplyOrNot();

                //Clean Empty Item
                var cleanCheck = false;
                var emptyList = new List<ListViewItem>();
                foreach (ListViewItem item in listView_Lib.Items)
                {
                    if (item.SubItems[3].Text == "NAN")
                    {
                        emptyList.Add(item);
                        cleanCheck = true;
                    }
                }

                if (cleanCheck)
                {
                    var strTip = App.Resources.DelBlankEventItems;
                    var warning = App.Resources.Warning;
                    // Cancel keeps the dialog open with the blank rows in place. OK continues and
                    // removes them.
                    if (DialogResult.Cancel == MessageBox.Show(strTip, warning, MessageBoxButtons.OKCancel))
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                if (emptyList.Count != 0)
                {
                    for (var i = 0; i < emptyList.Count; i++)
                    {
                        // Rows are removed only from the view, because blank rows were never
                        // written to a library.
                        listView_Lib.Items.Remove(emptyList[i]);
                    }
                }

                //Refresh Main screen page reload the lib
                if (MyEvent != null)
                    MyEvent(true);
            }
            catch (Exception exception)
            {
                // The error is logged and then rethrown to the code that started the close.
                Logger.AddMessage(string.Format("EventLib-LibClosing error:{0}", exception));
                throw;
            }
        }

        /// <summary>
        /// Draw line between the the left splitter and the right TextBox
        /// </summary>
        private void form_Paint(object sender, PaintEventArgs e)
        {
            // The x position is halfway across the gap between the list view's right edge and the
            // name box. With the designer layout, (300 - 249 - 12) / 2 = 19 by integer division,
            // plus 249 + 12, gives 280. The line runs from y 23 down 375 pixels to y 398.
            var pt1MarginLeft = ((textBox_Lib_EventName.Location.X - listView_Lib.Width - listView_Lib.Location.X) / 2) +
                                listView_Lib.Width + listView_Lib.Location.X;
            var pt1MarginTop = listView_Lib.Location.Y;
            var pt2Width = 20;
            var pt2High = listView_Lib.Height;

            // from up to bottom
            drawLShapeLine(e.Graphics, pt1MarginLeft, pt1MarginTop, pt2Width, pt2High);
        }

        /// <summary>
        /// Draws a single vertical line from (intMarginLeft, intMarginTop) down intHeight pixels
        /// with a 2-pixel light grey pen.
        /// </summary>
        private void drawLShapeLine(Graphics g, int intMarginLeft, int intMarginTop, int intWidth, int intHeight)
        {
            var p = new Pen(Color.LightGray);
            p.Width = 2;

            Point[] pLine;

            var leftPoint = intMarginLeft;
            var topPoint = intMarginTop;
            var topHeight = intHeight;
            var bottomPoint = intMarginLeft;


            pLine = new Point[]
            {
                new Point(leftPoint, topPoint),
                new Point(bottomPoint, topHeight + topPoint)
            };

            g.DrawLines(p, pLine);
        }

        private void textBoxEventName_Lib_Validating(object sender, CancelEventArgs e)
        {
            //Prohibit name duplicated
            if (listView_Lib.SelectedItems.Count == 0) return;
            // Checks run only while a row is selected, in this order: blank, used by another row,
            // forbidden character, space. The first failure warns, sets Cancel so focus stays in
            // the box, and stops.
            if (listView_Lib.Items.Count == 0) return;
            var nameNow = textBox_Lib_EventName.Text;

            if (string.IsNullOrWhiteSpace(nameNow))
            {
                var tip = App.Resources.TipNoEventName;
                var title = App.Resources.Warning + ":" + App.Resources.EventName;
                MessageBox.Show(tip, title, MessageBoxButtons.OK);
                e.Cancel = true;
                textBox_Lib_EventName.Focus();
                return;
            }

            if (checkDualicate(nameNow))
            {
                var tip = App.Resources.TipEventNameTaken;
                var title = App.Resources.Warning + ":" + App.Resources.EventName;
                MessageBox.Show(tip, title, MessageBoxButtons.OK);
                e.Cancel = true;
                textBox_Lib_EventName.Focus();
                return;
            }

            if (!isSafeSqlString(nameNow))
            {
                var tip = App.Resources.TipEventNameHasInvalidChar;
                var title = App.Resources.Warning + ":" + App.Resources.EventName;
                MessageBox.Show(tip, title, MessageBoxButtons.OK);
                e.Cancel = true;
                textBox_Lib_EventName.Focus();
                return;
            }

            // Spaces need their own check because the character class in isSafeSqlString does not
            // include them.
            if (nameNow.Contains(" "))
            {
                var tip = App.Resources.TipEventNameHasInvalidChar;
                var title = App.Resources.Warning + ":" + App.Resources.EventName;
                MessageBox.Show(tip, title, MessageBoxButtons.OK);
                e.Cancel = true;
                textBox_Lib_EventName.Focus();
                return;
            }
        }

        private void askApplyOrNot()
        {
            if (listView_Lib.SelectedItems.Count == 0) return;
            if (listView_Lib.Items.Count == 0) return;
            // Yes presses the Apply button of the visible panel, so that handler's checks and row
            // update run as for a click. PerformClick does nothing when that button cannot be
            // selected.
            if (verifyHasChangeButNotApply())
            {
                var title = App.Resources.ApplyChangeOrNot;
                var warn = App.Resources.Warning;
                if (DialogResult.Yes == MessageBox.Show(title, warn, MessageBoxButtons.YesNo))
                {
                    if (showTypingFlag) button_Typing_Apply.PerformClick();
                    else button_Template_Apply.PerformClick();
                }
            }
        }

        /// <summary>
        /// Returns true for unapplied edits on a selected, applied user row. Blank and system rows
        /// never count, and a differing name or description counts at once. Otherwise the visible
        /// panel's content is compared with the stored event.
        /// </summary>
        private bool verifyHasChangeButNotApply()
        {
            var item = listView_Lib.SelectedItems[0];
            var name = item.SubItems[1].Text;

            //Empty Instance
            if (item.SubItems[3].Text == "NAN")
            {
                return false;
            }

            //Sys event has not changebele
            if (Convert.ToBoolean(item.SubItems[4].Text))
            {
                return false;
            }

            //Low order condition-simple string
            //Different name or Des
            if (textBox_Lib_EventName.Text != (item.SubItems[1].Text))
            {
                return true;
            }

            if (textBox_Lib_Description.Text != (item.SubItems[2].Text))
            {
                return true;
            }

            //Different content
            //RAPID
            if (showTypingFlag)
            {
                string des;
                string str;
                var isSys = Convert.ToBoolean(item.SubItems[4].Text);
                // The stored text is reloaded by name. campareDataHasChanged returns true when
                // both sides match, so a false result here means the editor was changed.
                RAPIDEventLibrary.GetEventByName(name, isSys, out des, out str);

                //Compare Text
                if (!campareDataHasChanged(str, textBox_Typing_TypingArea.Text))
                {
                    return true;
                }

                return false;
            }

            //Action Instruction
            var pe = new Machining.PathEvent();
            // The stored action event is reloaded and compared with the grid. Again, a false
            // comparison means the grid was changed.
            ActionEventLibrary.GetEventByName(name, ref pe);

            //Campare Action Instruction
            if (!campareDataHasChanged(pe, propertyGrid_Template_Arguments))
            {
                return true;
            }

            return false;
        }

        #region Compare pro/value

        /// <summary>
        /// Returns true when the grid holds the stored values. Each stored argument matching its
        /// grid entry adds one, and the total must equal the argument count of the first
        /// instruction. Example: a first instruction with three arguments, two of which match,
        /// gives 2 against 3, so false. On/off arguments with empty values match only when the grid
        /// text "Enabled" or "Disabled" agrees with the Enabled flag.
        /// </summary>
        private bool campareDataHasChanged(Machining.PathEvent pathEvent, PropertyGrid propertyGrid)
        {
            var dataSourcePrope = propertyGrid.SelectedObject as DynamicPropertyContainer;
            var arrayList = new List<bool>();
            foreach (var evteInstruction in pathEvent.EventInstructions)
            {
                foreach (var evteArgument in evteInstruction.Arguments)
                {
                    var rsInstrucArgument =
                        EventConverter.ConvertEventInstructionArgument2RsInstructionArgument(evteArgument);
                    var containerValue = dataSourcePrope.GetValue(rsInstrucArgument.Name) as string;
                    if (rsInstrucArgument.Value == "")
                    {
                        if (containerValue == "Disabled" && !rsInstrucArgument.Enabled)
                        {
                            arrayList.Add(true);
                        }
                        else if (containerValue == "Enabled" && rsInstrucArgument.Enabled)
                        {
                            //Added
                            arrayList.Add(true);
                        }
                    }
                    else
                    {
                        if (containerValue == rsInstrucArgument.Value)
                        {
                            //Added
                            arrayList.Add(true);
                        }
                    }
                }
            }

            if (arrayList.Count != pathEvent.EventInstructions[0].Arguments.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the texts are equal or both null or empty, so a null stored text and
        /// an empty editor count as unchanged.
        /// </summary>
        private bool campareDataHasChanged(string ins, string rapid)
        {
            if (rapid == ins)
            {
                return true;
            }

            if (string.IsNullOrEmpty(rapid) && string.IsNullOrEmpty(ins))
            {
                return true;
            }

            return false;
        }

        #endregion Compare pro/value

        /// <summary>
        /// Rejects RAPID text that declares its own module or procedure, since the labels show the
        /// editor content inside a PROC and ENDPROC pair.
        /// </summary>
        private void textBoxRAPID_Lib_Validating(object sender, CancelEventArgs e)
        {
            if (listView_Lib.SelectedItems.Count == 0) return;
            if (listView_Lib.Items.Count == 0) return;
            var nameNow = textBox_Typing_TypingArea.Text;
            if (checkExistPROCandMODULE(nameNow))
            {
                var tip = App.Resources.TipNotAllowNest;
                var title = App.Resources.Warning;
                MessageBox.Show(tip, title, MessageBoxButtons.OK);
                e.Cancel = true;
                textBox_Typing_TypingArea.Focus();
            }
        }

        /// <summary>
        /// Both checks are plain case-sensitive substring tests. Because "ENDPROC" contains "PROC",
        /// text holding ENDPROC alone passes both tests and is rejected; the same holds for
        /// ENDMODULE. Lowercase "proc" is not caught.
        /// </summary>
        private bool checkExistPROCandMODULE(string res)
        {
            if (res.Contains("MODULE") && res.Contains("ENDMODULE"))
            {
                return true;
            }

            if (res.Contains("PROC") && res.Contains("ENDPROC"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Verify and keep the input data would be followed the rule of RobotStudio
        /// </summary>
        private void ValidateActionParas()
        {
            //Get selected item
            var instructionSelected = comboBox_Template_Template.SelectedItem as InstructionProcessTemplate;
            // The instruction is built from the selected template only to read its display name
            // and argument list. The values themselves come from the grid's container.
            DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction selectedAction =
                ParseActionUC.createInstructionHelper.CreateNewActionInstructionBasedOnTemplate(instructionSelected,
                    DRAVEVIO.Robotics.RobotStudio.Stations.Station.ActiveStation.ActiveTask);
            var dataSourceProperty = (DynamicPropertyContainer)propertyGrid_Template_Arguments.SelectedObject;

            ReflectionChanger.GetInstanceField(typeof(DynamicPropertyContainer), dataSourceProperty,
                "m_hashProperties");
            // For a template whose display name contains CONF in any case, the argument the
            // container reports as changed decides the rest. If its value is checked against
            // "Enabled" and matches, all unchanged arguments are set to "Disabled"; otherwise they
            // are set to "Enabled". If several arguments report a change, the last one in argument
            // order is used.
            if (selectedAction.DisplayName.ToUpper().Contains("CONF"))
            {
                RsInstructionArgument changedValueArg = null;
                var unchanedduleArg = new List<RsInstructionArgument>();
                foreach (var item in selectedAction.InstructionArguments)
                {
                    if (!dataSourceProperty.IsValueChanged(item.Name))
                    {
                        unchanedduleArg.Add(item);
                    }
                    else
                    {
                        changedValueArg = item;
                    }
                }

                if (dataSourceProperty.GetValue(changedValueArg.Name) == "Enabled")
                {
                    unchanedduleArg.ForEach(a => dataSourceProperty.SetValue(a.Name, "Disabled"));
                }
                else
                {
                    unchanedduleArg.ForEach(a => dataSourceProperty.SetValue(a.Name, "Enabled"));
                }

                return;
            }

            // For SINGAREA only the enabling case is handled: the other arguments are set to
            // "Disabled". Disabling an argument leaves the rest untouched.
            if (selectedAction.DisplayName.ToUpper().Contains("SINGAREA"))
            {
                RsInstructionArgument changedValueArg = null;
                var unchanedduleArg = new List<RsInstructionArgument>();
                foreach (var item in selectedAction.InstructionArguments)
                {
                    if (!dataSourceProperty.IsValueChanged(item.Name))
                    {
                        unchanedduleArg.Add(item);
                    }
                    else
                    {
                        changedValueArg = item;
                    }
                }

                if (dataSourceProperty.GetValue(changedValueArg.Name) == "Enabled")
                {
                    unchanedduleArg.ForEach(a => dataSourceProperty.SetValue(a.Name, "Disabled"));
                }
            }
        }
    }
}
