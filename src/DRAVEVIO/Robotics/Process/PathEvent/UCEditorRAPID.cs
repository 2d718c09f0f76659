/*
 * Edits one RAPID path event of a robot instruction in a dialog. The constructor copies the
 * event's name, description and RAPID body into the text boxes. Apply builds a new event from them
 * and puts it in place of the old one in the instruction's pre- or post-event list. Edits to the
 * description or body set a modified flag, and if the name was left unchanged, Apply first gives
 * it a fresh _ID suffix. Validating handlers reject bad names and nested blocks, and closing asks
 * whether to apply pending changes before raising DataUpdate(true).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.Process.PathEvent
{
    using PathEvent = DRAVEVIO.Robotics.Process.Machining.PathEvent;

    public partial class UCEditorRAPID : Form
    {
        /// <summary>
        /// The event being edited; Apply replaces it with the newly built event, so later
        /// comparisons run against the applied state.
        /// </summary>
        private PathEvent pathEvent;
        /// <summary>
        /// Owner of the Pre_Events and Post_Events lists that Apply writes into and the duplicate
        /// check searches.
        /// </summary>
        private RobotInstructionNode robotInstruction;
        /// <summary>
        /// Chooses the list Apply writes into: true for Pre_Events, false for Post_Events.
        /// </summary>
        private bool isPre;
        /// <summary>
        /// Set only by the description and RAPID body TextChanged handlers; name edits do not set
        /// it.
        /// </summary>
        private bool eventIsModified = false;

        public UCEditorRAPID(PathEvent res, RobotInstructionNode rin, bool isPreFlag)
        {
            InitializeComponent();
            // Prepares the RAPID editor before any text is loaded into it by initData.
            this.textBox_Typing_TypingArea.InitEditStrategy();

            this.pathEvent = res;
            this.robotInstruction = rin;
            this.isPre = isPreFlag;
            // Name as of opening or the last Apply; a name equal to it passes the duplicate check
            // and triggers the automatic rename.
            this.oldName = res.Name;

            this.label_Lib_Description.Text = DRAVEVIO.Robotics.Process.App.Resources.Description;
            this.label_Lib_EventName.Text = DRAVEVIO.Robotics.Process.App.Resources.EventName;
            this.button_Lib_OK.Text = DRAVEVIO.Robotics.Process.App.Resources.OK;
            Text = DRAVEVIO.Robotics.Process.App.Resources.EventEditor;

            initData();
        }

        private string oldName = string.Empty;

        private void initData()
        {
            writeSelectedItemInTextBox(pathEvent);
            // Loading the text boxes fires the TextChanged handlers, so the flag is cleared
            // afterwards to start unmodified.
            eventIsModified = false;
        }

        private void writeSelectedItemInTextBox(PathEvent pathEvent)
        {
            textBox_Lib_Description.Text = pathEvent.DescriptionInPathEvent;
            textBox_Lib_EventName.Text = pathEvent.Name;
            textBox_Typing_TypingArea.Text = pathEvent.InsContent;
        }

        private void button_Typing_Apply_Click(object sender, EventArgs e)
        {
            // Must run before the event is built, so a rename made here ends up in the new event's
            // name.
            renameIfDataModifiedButNameStill(textBox_Lib_EventName.Text);
            applyChangeIntoPathEvent();
            DataUpdate(true);
            // Records the applied name so later checks compare against it.
            oldName = pathEvent.Name;
            MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.PathEventApplyNote + " " + textBox_Lib_EventName.Text, DRAVEVIO.Robotics.Process.App.Resources.Apply, MessageBoxButtons.OK);
        }

        public bool EventIsModified
        {
            get { return eventIsModified; }
        }

        private void renameIfDataModifiedButNameStill(string curEventName)
        {
            // data modified but no name change - then automatically rename it 
            if (curEventName == oldName && EventIsModified)
            {
                // Cuts everything from the first "_ID" on, so repeated applies replace the suffix
                // instead of stacking it.
                if (textBox_Lib_EventName.Text.Contains("_ID"))
                {
                    var aa = textBox_Lib_EventName.Text.IndexOf("_ID");
                    textBox_Lib_EventName.Text = textBox_Lib_EventName.Text.Remove(aa);
                }
                // Example: "Drill_ID1a2b3" becomes "Drill", then "Drill_ID" plus the first five
                // characters of a new Guid string, such as "Drill_ID9f0c4".
                this.textBox_Lib_EventName.Text += "_ID" + getUniqueStr();
                // Clears the flag so a second Apply with no new edits does not rename again.
                eventIsModified = false;

                string getUniqueStr()
                {
                    return Guid.NewGuid().ToString().Substring(0, 5);
                }
            }
        }

        /// <summary>
        /// 查重
        /// </summary>
        private bool checkDualicate(string eventname)
        {
            // the same as original name, pass check
            if (eventname == oldName)
                return false;

            // Filled by the out parameter of GetAllLibItem; it is not read here.
            ActionEventLibrary actionLib;
            List<string[]> temp = new List<string[]>();
            List<string[]> rapid = RAPIDEventLibrary.GetAllLibItem();
            List<string[]> action = ActionEventLibrary.GetAllLibItem(out actionLib);

            // The non-null library lists are merged. If both are null the method returns false
            // before the instruction's own events are checked.
            if (rapid != null && action != null)
            {
                temp.AddRange(rapid);
                temp.AddRange(action);
            }
            else if (rapid == null && action != null)
            {
                temp.AddRange(action);
            }
            else if (rapid != null && action == null)
            {
                temp.AddRange(rapid);
            }
            else
            {
                return false;
            }
            foreach (string[] item in temp)
            {
                // Library entries are matched on their first element only.
                if (eventname == item[0])
                    return true;
            }

            // The edited event is still in these lists under oldName, but that name has already
            // returned false above.
            if (robotInstruction.Pre_Events != null)
            {
                foreach (PathEvent item in robotInstruction.Pre_Events)
                {
                    if (item.Name == eventname)
                        return true;
                }
            }
            if (robotInstruction.Post_Events != null)
            {
                foreach (PathEvent item in robotInstruction.Post_Events)
                {
                    if (item.Name == eventname)
                        return true;
                }
            }
            return false;
        }

        private bool isSafeSqlString(string eventName)
        {
            // Inside the character class, "|" is a literal too, so a name holding "|" is also
            // rejected. The result is true only when none of the listed symbols occurs.
            bool b = !Regex.IsMatch(eventName, "[-|;|……|&|^|+|,|\\/|\\(|\\)|\\[|\\]|\\}|\\{|%|@|\\*|!|\\']");
            return b;
        }

        private void textBox_Lib_Validating(object sender, CancelEventArgs e)
        {
            string curEventName = textBox_Lib_EventName.Text;

            //check null;
            if (string.IsNullOrWhiteSpace(curEventName))
            {
                string a = DRAVEVIO.Robotics.Process.App.Resources.TipNoEventName;
                string b = DRAVEVIO.Robotics.Process.App.Resources.Warning + ":" + DRAVEVIO.Robotics.Process.App.Resources.EventName;
                MessageBox.Show(a, b, MessageBoxButtons.OK);
                e.Cancel = true;
                textBox_Lib_EventName.Focus();
                return;
            }
            //check dualicate
            if (checkDualicate(curEventName))
            {
                string a = DRAVEVIO.Robotics.Process.App.Resources.TipEventNameTaken;
                string b = DRAVEVIO.Robotics.Process.App.Resources.Warning + ":" + DRAVEVIO.Robotics.Process.App.Resources.EventName;
                MessageBox.Show(a, b, MessageBoxButtons.OK);
                e.Cancel = true;
                textBox_Lib_EventName.Focus();
                return;
            }
            //check sql
            if (!isSafeSqlString(curEventName))
            {
                string a = DRAVEVIO.Robotics.Process.App.Resources.TipEventNameHasInvalidChar;
                string b = DRAVEVIO.Robotics.Process.App.Resources.Warning + ":" + DRAVEVIO.Robotics.Process.App.Resources.EventName;
                MessageBox.Show(a, b, MessageBoxButtons.OK);
                e.Cancel = true;
                textBox_Lib_EventName.Focus();
                return;
            }
            // check space
            if (curEventName.Contains(" "))
            {
                string a = DRAVEVIO.Robotics.Process.App.Resources.TipEventNameHasInvalidChar;
                string b = DRAVEVIO.Robotics.Process.App.Resources.Warning + ":" + DRAVEVIO.Robotics.Process.App.Resources.EventName;
                MessageBox.Show(a, b, MessageBoxButtons.OK);
                e.Cancel = true;
                textBox_Lib_EventName.Focus();
                return;
            }
        }

        private void applyChangeIntoPathEvent()
        {
            PathEvent newEvt = EventConverter.ConvertTypingRAPID2PathEvent(textBox_Lib_EventName.Text, textBox_Lib_Description.Text, textBox_Typing_TypingArea.Text);
            List<PathEvent> curListEvts = isPre ? robotInstruction.Pre_Events : robotInstruction.Post_Events;
            int idx = -1;
            // The loop does not stop at a match, so the last entry with the current name wins.
            // IndexOf then gives the first index equal to that entry.
            foreach (PathEvent item in curListEvts)
            {
                if (item.Name == pathEvent.Name)
                    idx = curListEvts.IndexOf(item);
            }
            // Replaces the entry in place, so the event keeps its position in the list.
            curListEvts[idx] = newEvt;
            this.pathEvent = curListEvts[idx];
        }

        // delegate variable
        public event MyDelegate DataUpdate;

        /// <summary>
        /// 提示是否apply
        /// </summary>
        private void ucEditorRAPID_FormClosing(object sender, FormClosingEventArgs e)
        {
            // May run Apply before listeners are told that the data was updated.
            askApplyOrNot(e);
            DataUpdate(true);
        }

        private void button_Lib_OK_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the OK button also goes through the unapplied-changes
            // prompt.
            Close();
        }

        // 提示是否保存, 有未应用的改动, 不应用则不改变原始pathEvent
        private void askApplyOrNot(FormClosingEventArgs e)
        {
            if (verifyHasChangeButNotApply())
            {
                string a = DRAVEVIO.Robotics.Process.App.Resources.ApplyChangeOrNot;
                string b = DRAVEVIO.Robotics.Process.App.Resources.Warning;
                if (DialogResult.Yes == MessageBox.Show(a, b, MessageBoxButtons.YesNo))
                {
                    // Runs the full Apply handler, including the automatic rename and its message
                    // box.
                    button_Typing_Apply.PerformClick();
                    // Both answers let the form close; "No" just drops the pending edits.
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        // verify 2~3 data, name verify
        private bool verifyHasChangeButNotApply()
        {
            PathEvent curEvent = pathEvent;
            if (textBox_Lib_EventName.Text != curEvent.Name)
            {
                return true;
            }
            if (textBox_Lib_Description.Text != curEvent.DescriptionInPathEvent)
            {
                return true;
            }
            // campareDataHasChanged returns true when the texts match, so the negation means the
            // RAPID body differs.
            if (!campareDataHasChanged(curEvent.InsContent, textBox_Typing_TypingArea.Text))
            {
                return true;
            }
            return false;
        }

        private bool campareDataHasChanged(string ins, string rapid)
        {
            if (rapid == ins)
                return true;
            // Treats null and empty as equal; for example InsContent null against an empty editor
            // counts as unchanged.
            if (string.IsNullOrEmpty(rapid) && string.IsNullOrEmpty(ins))
                return true;
            return false;
        }

        private void textBoxRAPID_Lib_Validating(object sender, CancelEventArgs e)
        {
            string curRapid = textBox_Typing_TypingArea.Text;
            // The editor text is placed between the fixed "PROC p_()" and "ENDPROC" labels, so it
            // may not open its own PROC or MODULE block.
            if (checkExistPROCandMODULE(curRapid))
            {
                string a = App.Resources.TipNotAllowNest;
                string b = App.Resources.Warning;
                MessageBox.Show(a, b, MessageBoxButtons.OK);
                e.Cancel = true;
                textBox_Typing_TypingArea.Focus();
                return;
            }
        }

        private bool checkExistPROCandMODULE(string res)
        {
            // The match is on substrings and is case-sensitive. A body that only contains
            // "ENDMODULE" or "ENDPROC" is rejected too, because each of those words also holds the
            // shorter keyword.
            if (res.Contains("MODULE") && res.Contains("ENDMODULE"))
                return true;
            if (res.Contains("PROC") && res.Contains("ENDPROC"))
                return true;
            return false;
        }

        private void textBox_Lib_Description_TextChanged(object sender, EventArgs e)
        {
            eventIsModified = true;
            // Raises the form's own TextChanged event, not the text box's.
            base.OnTextChanged(e);
        }

        private void textBox_Typing_TypingArea_TextChanged(object sender, EventArgs e)
        {
            // Edits to the RAPID body count as changes, so the automatic rename can apply to them.
            eventIsModified = true;
            base.OnTextChanged(e);
        }
    }
}
