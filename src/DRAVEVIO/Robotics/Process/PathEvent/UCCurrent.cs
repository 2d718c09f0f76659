/*
 * Dialog for attaching "pre" and "post" path events to the first node in the given robot
 * instruction node list. Its left side shows that node's name and two list views that mirror the
 * node's Pre_Events and Post_Events. Its right side shows a combined library of RAPID and
 * action-instruction events. The add, delete, move and edit handlers change the list view and the
 * node's PathEvent list together, and they match rows to events by the name text in column 1. The
 * move handlers store the list they act on in targetListView, which the renumber and reorder
 * helpers then read. Closing the window by any route raises MyEvent(true).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.UIControls;
using System.Drawing;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Process.PathEvent
{
    using DRAVEVIO.Robotics.Process.Machining;
    using Resources = DRAVEVIO.Robotics.Process.App.Resources;

    public partial class UCCurrent : Form
    {
        /// <summary>
        /// Builds the controls, then replaces the header and label texts set in InitializeComponent
        /// with resource strings. For example, the "Type" headers become Resources.Description.
        /// Only robotInstructionNodes[0] is ever read by this class.
        /// </summary>
        public UCCurrent(List<RobotInstructionNode> robotInstructionNodes)
        {
            this.InitializeComponent();
            this.initToolTip();
            // The current-event lists have four columns (No., Name, Property, Description), but
            // each row carries a fifth sub-item holding the event source, which the edit and
            // delete handlers read.
            this.EventNo_Post.Text = Resources.No_;
            this.EventName_Post.Text = Resources.Name;
            this.EventProperty_Post.Text = Resources.Property;
            this.EventDes_Post.Text = Resources.Description;

            this.EventNo_Pre.Text = Resources.No_;
            this.EventName_Pre.Text = Resources.Name;
            this.EventProperty_Pre.Text = Resources.Property;
            this.EventDes_Pre.Text = Resources.Description;

            this.EventNo.Text = Resources.No_;
            this.EventName.Text = Resources.Name;
            this.EventDes.Text = Resources.Description;

            this.button_Lib_AddPre.Text = Resources.AddToPreEvent;
            this.button_Lib_AddPost.Text = Resources.AddToPostEvent;

            this.label_Lib_EventLiarary.Text = Resources.EventLibrary;
            this.label_Cur_Instruction.Text = Resources.NodeInstruction;
            this.label_Cur_PreEvents.Text = Resources.PreEvents;
            this.label_Cur_PostEvents.Text = Resources.PostEvents;
            this.button_Lib_ManageLibrary.Text = Resources.ManageLibrary;

            this.button_Cur_OK.Text = Resources.OK;
            this.Text = Resources.FrmBindEvent;

            // This must be set before initUserControlStatus, because that method and everything it
            // calls index SelectedInstructions[0].
            this.SelectedInstructions = robotInstructionNodes;
            // The handler is attached here rather than in InitializeComponent, so the separator
            // line is drawn on every repaint of the form.
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.form_Paint);
            this.initUserControlStatus();
        }

        /// <summary>
        /// These controls show only an image and no text, so the tooltips are their only label.
        /// </summary>
        private void initToolTip()
        {
            ToolTipManager.AttachToolTip(this.button_Cur_PreMoveUp);
            ToolTipManager.AttachToolTip(this.button_Cur_PostMoveUp);
            ToolTipManager.AttachToolTip(this.button_Cur_PreMoveDown);
            ToolTipManager.AttachToolTip(this.button_Cur_PostMoveDown);
            ToolTipManager.AttachToolTip(this.button_Cur_PreEdit);
            ToolTipManager.AttachToolTip(this.button_Cur_PostEdit);
            ToolTipManager.AttachToolTip(this.button_Cur_PreDel);
            ToolTipManager.AttachToolTip(this.button_Cur_PostDel);
            ToolTipManager.AttachToolTip(this.pictureBox_PreEventList);
            ToolTipManager.AttachToolTip(this.pictureBox_PostEventList);
        }

        /// <summary>
        /// Fills the read-only instruction box and both sides of the dialog. The library is loaded
        /// first, and then the node's current events.
        /// </summary>
        private void initUserControlStatus()
        {
            // Throws if the list passed to the constructor is empty. Only the first node's name is
            // shown, even when several nodes were passed.
            this.textBox_Cur_Instruction.Text = this.SelectedInstructions[0].Name;
            this.appendAllLibEvent();
            this.appendAllCurrentEvents();
        }

        /// <summary>
        /// Appends, and does not replace, one row per library event, so callers that reload must
        /// clear listView_Lib first. Each library entry is a string array in which index 0 is the
        /// name. Index 2 is not shown.
        /// </summary>
        private void appendAllLibEvent()
        {
            List<string[]> rapidLibEvents = RAPIDEventLibrary.GetAllLibItem();
            List<string[]> actionLibEvents = ActionEventLibrary.GetAllLibItem(out ActionEventLibrary libraryInstanceAction);
            List<string[]> allLibEvents = new List<string[]>();
            // Either library may return null. The four branches add whichever lists exist, and the
            // method returns with no rows only when both are null.
            if (rapidLibEvents != null
                && actionLibEvents != null)
            {
                allLibEvents.AddRange(rapidLibEvents);
                allLibEvents.AddRange(actionLibEvents);
            }
            else if (rapidLibEvents == null
                && actionLibEvents != null)
            {
                allLibEvents.AddRange(actionLibEvents);
            }
            else if (rapidLibEvents != null
                && actionLibEvents == null)
            {
                allLibEvents.AddRange(rapidLibEvents);
            }
            else
            {
                return;
            }
            // Sorts by name with string.CompareTo, so RAPID and action events are interleaved
            // alphabetically and not grouped by library.
            allLibEvents.Sort((t1, t2) =>
            {
                return t1[0].CompareTo(t2[0]);
            });
            int index = 1;
            foreach (string[] ele in allLibEvents)
            {
                // Row layout: sub-item 0 is the running number, 1 the name, 2 ele[1], 3 the source
                // text ("RAPID" or "ActionInstruction"), and 4 ele[4]. The add handlers rely on 3
                // and 4, which are stored but not displayed because the list has only three
                // columns.
                ListViewItem lvi = new ListViewItem(index.ToString());
                lvi.SubItems.Add(ele[0]);
                lvi.SubItems.Add(ele[1]);
                lvi.SubItems.Add(ele[3]);
                lvi.SubItems.Add(ele[4]);
                this.listView_Lib.Items.Add(lvi);
                index++;
            }
        }

        /// <summary>
        /// Nodes being edited. The handlers read and write only index 0 and change its Pre_Events
        /// and Post_Events lists in place.
        /// </summary>
        public List<RobotInstructionNode> SelectedInstructions { get; set; }
        public Action UpdateSelectedItems { get; set; }
        #region Event

        //PreEvents or PostEvents only one can chosen
        private void currentPre_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the other list's selection, so that the edit, delete and move buttons, which
            // each read only their own list, do not see two lists selected at once.
            this.listView_Cur_Post.SelectedItems.Clear();
            this.listView_Cur_Post.SelectedIndices.Clear();
        }

        private void currentPost_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.listView_Cur_Pre.SelectedItems.Clear();
            this.listView_Cur_Pre.SelectedIndices.Clear();
        }

        private void resetCurrentListViewIndexAfterMove()
        {
            //after move sorry item, sequence must be reset according to wanted sequence
            int newIx = 1;
            // Relies on targetListView having been set by the calling move handler. It rewrites
            // column 0 as 1, 2, 3 … in the current row order.
            foreach (ListViewItem ele in this.targetListView.Items)
            {
                ele.SubItems[0].Text = newIx.ToString();
                newIx++;
            }
        }

        #region MoveUp Or MoveDown

        /// <summary>
        /// Rebuilds the node's event list in the order of the rows in targetListView. Each row is
        /// matched by name (column 1), and column 2 ("Pre" or "Post") picks which node list to
        /// search. For example, rows B, A over Pre_Events [A, B] produce [B, A]. Any event whose
        /// name has no row is left out of the rebuilt list.
        /// </summary>
        private void sortRINByCurrentListViewAfterMove()
        {
            //sort pre or post in RIN
            List<PathEvent> newPreItems = new List<PathEvent>();
            List<PathEvent> newPostItems = new List<PathEvent>();
            RobotInstructionNode rin = this.SelectedInstructions[0];
            foreach (ListViewItem ele in this.targetListView.Items)
            {
                string evName = ele.SubItems[1].Text;
                bool isPre = ele.SubItems[2].Text == "Pre" ? true : false;
                if (isPre)
                {
                    // Adds every event with that name, so uniqueness of names within a list, which
                    // the add handlers enforce through checkDuaplicate, is what keeps the rebuilt
                    // list the same length.
                    foreach (PathEvent item in rin.Pre_Events)
                    {
                        if (item.Name == evName)
                        {
                            newPreItems.Add(item);
                        }
                    }
                    continue;
                }

                foreach (PathEvent item in rin.Post_Events)
                {
                    if (item.Name == evName)
                    {
                        newPostItems.Add(item);
                    }
                }
            }
            // A list is replaced only when at least one row matched. An empty or unmatched list
            // view therefore leaves the node's list as it was.
            if (newPreItems.Count > 0)
            {
                rin.Pre_Events = newPreItems;
            }

            if (newPostItems.Count > 0)
            {
                rin.Post_Events = newPostItems;
            }
        }

        private void moveUpOneStepCurrentItemPre(object sender, EventArgs e)
        {
            // Set first, because resetCurrentListViewIndexAfterMove and
            // sortRINByCurrentListViewAfterMove both work on whichever list this field names.
            this.targetListView = this.listView_Cur_Pre;
            var sel = this.listView_Cur_Pre.SelectedItems;
            // Moving several rows at once is refused. The selection is cleared, so the next click
            // starts from nothing selected.
            if (sel.Count > 1)
            {
                MessageBox.Show(Resources.TipOnlyOneItemCanMove);
                sel.Clear();
                return;
            }
            if (sel.Count == 0)
            {
                return;
            }
            //move up
            var item = this.listView_Cur_Pre.SelectedItems[0];
            // For example, the selected row at index 2 is removed and reinserted at index 1. A row
            // already at index 0 stays put.
            int ixSor = this.listView_Cur_Pre.Items.IndexOf(item);
            if (ixSor == 0)
            {
                return;
            }
            this.listView_Cur_Pre.Items.RemoveAt(ixSor);
            this.listView_Cur_Pre.Items.Insert(ixSor - 1, item);
            // The visible numbers are fixed first, and then the node's Pre_Events are reordered to
            // match the new row order.
            this.resetCurrentListViewIndexAfterMove();
            this.sortRINByCurrentListViewAfterMove();

        }

        private void moveDownOneStepCurrentItemPre(object sender, EventArgs e)
        {
            // Same steps as the move-up handler, with the bounds check on the last row instead of
            // the first.
            this.targetListView = this.listView_Cur_Pre;
            var sel = this.listView_Cur_Pre.SelectedItems;
            if (sel.Count > 1)
            {
                MessageBox.Show(Resources.TipOnlyOneItemCanMove);
                sel.Clear();
                return;
            }
            if (sel.Count == 0)
            {
                return;
            }
            //move down
            var item = this.listView_Cur_Pre.SelectedItems[0];
            int ixSor = this.listView_Cur_Pre.Items.IndexOf(item);
            if (ixSor == this.listView_Cur_Pre.Items.Count - 1)
            {
                return;
            }
            // After RemoveAt the list is one shorter, so inserting at ixSor + 1 puts the row one
            // place lower. For example, in four rows the row at index 1 is removed (three left)
            // and inserted at index 2.
            this.listView_Cur_Pre.Items.RemoveAt(ixSor);
            this.listView_Cur_Pre.Items.Insert(ixSor + 1, item);
            this.resetCurrentListViewIndexAfterMove();
            this.sortRINByCurrentListViewAfterMove();
        }

        private void moveUpOneStepCurrentItemPost(object sender, EventArgs e)
        {
            // Post-list counterpart of the pre move-up handler. It sets targetListView to the post
            // list so the helpers renumber and reorder Post_Events.
            this.targetListView = this.listView_Cur_Post;
            var sel = this.listView_Cur_Post.SelectedItems;
            if (sel.Count > 1)
            {
                MessageBox.Show(Resources.TipOnlyOneItemCanMove);
                sel.Clear();
                return;
            }
            if (sel.Count == 0)
            {
                return;
            }
            //move up
            var item = this.listView_Cur_Post.SelectedItems[0];
            int ixSor = this.listView_Cur_Post.Items.IndexOf(item);
            if (ixSor == 0)
            {
                return;
            }
            this.listView_Cur_Post.Items.RemoveAt(ixSor);
            this.listView_Cur_Post.Items.Insert(ixSor - 1, item);
            this.resetCurrentListViewIndexAfterMove();
            this.sortRINByCurrentListViewAfterMove();
        }

        private void moveDownOneStepCurrentItemPost(object sender, EventArgs e)
        {
            // Post-list counterpart of the pre move-down handler, with the same one-row limit and
            // the same last-row check.
            this.targetListView = this.listView_Cur_Post;
            var sel = this.listView_Cur_Post.SelectedItems;
            if (sel.Count > 1)
            {
                MessageBox.Show(Resources.TipOnlyOneItemCanMove);
                sel.Clear();
                return;
            }
            if (sel.Count == 0)
            {
                return;
            }
            //move down
            var item = this.listView_Cur_Post.SelectedItems[0];
            int ixSor = this.listView_Cur_Post.Items.IndexOf(item);
            if (ixSor == this.listView_Cur_Post.Items.Count - 1)
            {
                return;
            }
            this.listView_Cur_Post.Items.RemoveAt(ixSor);
            this.listView_Cur_Post.Items.Insert(ixSor + 1, item);
            this.resetCurrentListViewIndexAfterMove();
            this.sortRINByCurrentListViewAfterMove();
        }
        #endregion

        #region Add,Delete,Edit event to current list view and robot program

        /// <summary>
        /// Adds each selected library event to the node's Pre_Events and to the pre list view,
        /// skipping names already present in Pre_Events. Rows whose source text is neither
        /// "ActionInstruction" nor "RAPID" are ignored.
        /// </summary>
        private void button_Lib_AddPre_Click(object sender, EventArgs e)
        {
            PathEvent aPathEvent = null;
            try
            {
                if (this.listView_Lib.SelectedIndices.Count == 0)
                {
                    return;
                }
                ListView.SelectedIndexCollection ix_sel = this.listView_Lib.SelectedIndices;
                // The count is read once. The loop only reads the library list and does not change
                // its selection.
                for (int i = 0, max = this.listView_Lib.SelectedIndices.Count; i < max; i++)
                {
                    ListViewItem item = this.listView_Lib.Items[ix_sel[i]];
                    // In the library list the source text is in sub-item 3. In the current lists
                    // it is in sub-item 4.
                    if (item.SubItems[3].Text == "ActionInstruction")
                    {
                        string name = item.SubItems[1].Text;
                        #region Check Duaplicate
                        if (this.checkDuaplicate(true, name) == true)
                        {
                            MessageBox.Show(name + " " + Resources.TipEventAlreadyExistInCurrent);
                            continue;
                        }
                        #endregion
#pragma warning disable 612

                        // Fills aPathEvent by reference. The same object is then added both to the
                        // node and to the list view row.
                        ActionEventLibrary.GetEventByName(name, ref aPathEvent);
#pragma warning restore 612
                        //Add PathEvnet Data to RobotInstructionNode SelectedInstructions[0]
                        this.addEventDataInRobotInstructionNode(aPathEvent, isPre: true);
                        this.addEventinEventCurrent(aPathEvent, isPre: true);
                        continue;
                    }

                    if (item.SubItems[3].Text == "RAPID")
                    {
                        string name = item.SubItems[1].Text;
                        #region Check Duaplicate
                        if (this.checkDuaplicate(isPre: true, name: name) == true)
                        {
                            MessageBox.Show(name + " " + Resources.TipEventAlreadyExistInCurrent);
                            continue;
                        }
                        #endregion
#pragma warning disable 612

                        String type = String.Empty, ins = String.Empty;
                        // Sub-item 4 of a library row must read "True" or "False" (any case), or
                        // Convert.ToBoolean throws and the catch below logs and rethrows.
                        bool isStatic = Convert.ToBoolean(item.SubItems[4].Text);
                        RAPIDEventLibrary.GetEventByName(name, isStatic, out type, out ins);
                        // The node gets one PathEvent built from name, type and instruction, and
                        // the list view row is built from a second conversion of the same three
                        // strings.
                        this.addEventDataInRobotInstructionNode(name, type, ins, isPre: true);
                        //Add to Current list view
                        PathEvent rPathEvent = EventConverter.ConvertTypingRAPID2PathEvent(name, type, ins);
                        this.addEventinEventCurrent(rPathEvent, isPre: true);
#pragma warning restore 612
                    }
                }
                // Rewrites column 0 of the pre list as 1..n once all selected events have been
                // added.
                refreshListViewIndexSeq(isPre: true);
            }
            catch (Exception ee)
            {
                // The error is logged and then rethrown, so it reaches the caller of the click
                // handler.
                Logger.AddMessage(String.Format("Add as Pre error:{0}", ee));
                throw;
            }
        }

        /// <summary>
        /// Same flow as the pre add handler, but checks, stores and shows the events in the post
        /// list and in Post_Events.
        /// </summary>
        private void button_Lib_AddPost_Click(object sender, EventArgs e)
        {
            PathEvent aPathEvent = null;
            try
            {
                if (this.listView_Lib.SelectedIndices.Count == 0)
                {
                    return;
                }
                ListView.SelectedIndexCollection ix_sel = this.listView_Lib.SelectedIndices;
                for (int i = 0, max = this.listView_Lib.SelectedIndices.Count; i < max; i++)
                {
                    ListViewItem item = this.listView_Lib.Items[ix_sel[i]];
                    if (item.SubItems[3].Text == "ActionInstruction")
                    {
                        string name = item.SubItems[1].Text;
                        #region Check Duaplicate
                        if (this.checkDuaplicate(isPre: false, name: name) == true)
                        {
                            MessageBox.Show(name + " " + Resources.TipEventAlreadyExistInCurrent);
                            continue;
                        }
                        #endregion
#pragma warning disable 612

                        ActionEventLibrary.GetEventByName(name, ref aPathEvent);
#pragma warning restore 612
                        //Add PathEvnet Data to RobotInstructionNode SelectedInstructions[0]
                        this.addEventDataInRobotInstructionNode(aPathEvent, isPre: false);
                        this.addEventinEventCurrent(aPathEvent, isPre: false);
                        continue;
                    }

                    if (item.SubItems[3].Text == "RAPID")
                    {
                        string name = item.SubItems[1].Text;
                        #region Check Duaplicate
                        if (this.checkDuaplicate(isPre: false, name: name) == true)
                        {
                            MessageBox.Show(name + " " + Resources.TipEventAlreadyExistInCurrent);
                            continue;
                        }
                        #endregion
#pragma warning disable 612

                        String type = String.Empty, ins = String.Empty;
                        bool isStatic = Convert.ToBoolean(item.SubItems[4].Text);
                        RAPIDEventLibrary.GetEventByName(name, isStatic, out type, out ins);
                        this.addEventDataInRobotInstructionNode(name, type, ins, isPre: false);
                        //Add to Current list view
                        PathEvent rPathEvent = EventConverter.ConvertTypingRAPID2PathEvent(name, type, ins);
                        this.addEventinEventCurrent(rPathEvent, isPre: false);
#pragma warning restore 612
                    }
                }
                refreshListViewIndexSeq(isPre: false);
            }
            catch (Exception ee)
            {
                Logger.AddMessage(String.Format("Add as Post error:{0}", ee));
                throw;
            }
        }

        /// <summary>
        /// Converts a RAPID event's strings to a PathEvent and appends it to the chosen list.
        /// Unlike the PathEvent overload below, it does not create a missing list.
        /// </summary>
        private void addEventDataInRobotInstructionNode(string name, string des, string ins, bool isPre)
        {
            //add RAPID event

            PathEvent rPathEvent = EventConverter.ConvertTypingRAPID2PathEvent(name, des, ins);
            RobotInstructionNode rin = this.SelectedInstructions[0];
            if (isPre)
            {
                rin.Pre_Events.Add(rPathEvent);
            }
            else
            {
                rin.Post_Events.Add(rPathEvent);
            }
        }

        /// <summary>
        /// Appends an action-instruction event, first creating either event list when it is null so
        /// that the Add cannot hit a missing list.
        /// </summary>
        private void addEventDataInRobotInstructionNode(PathEvent pathEvent, bool isPre)
        {
            //add Action Instruction event

            RobotInstructionNode rin = this.SelectedInstructions[0];
            if (rin.Pre_Events == null)
            {
                rin.Pre_Events = new List<PathEvent>();
            }

            if (rin.Post_Events == null)
            {
                rin.Post_Events = new List<PathEvent>();
            }

            if (isPre)
            {
                rin.Pre_Events.Add(pathEvent);
            }
            else
            {
                rin.Post_Events.Add(pathEvent);
            }
        }

        /// <summary>
        /// Appends one row to the pre or post list. The layout is number, name, "Pre" or "Post",
        /// description, and source, which is the same layout readAllCurrentEvents produces.
        /// </summary>
        private void addEventinEventCurrent(PathEvent pathEvent, bool isPre)
        {
            try
            {
                string name = pathEvent.Name;
                string des = pathEvent.DescriptionInPathEvent;
                // Any source other than RAPID is labelled "ActionInstruction". The edit handlers
                // pick the editor dialog from this text.
                string isAp = (pathEvent.EventWhence == EventWhence.RAPID ? "RAPID" : "ActionInstruction");
                string whe = (isPre ? "Pre" : "Post");
                //Add to Current list view
                if (isPre)
                {
                    // The number written here is provisional. The add handlers call
                    // refreshListViewIndexSeq afterwards, and that rewrites column 0 for the whole
                    // list.
                    ListViewItem lvi_p = new ListViewItem((this.listView_Cur_Pre.Items.Count + 1).ToString());
                    lvi_p.SubItems.Add(name);
                    lvi_p.SubItems.Add(whe);
                    lvi_p.SubItems.Add(des);
                    lvi_p.SubItems.Add(isAp);
                    this.listView_Cur_Pre.Items.Add(lvi_p);
                }
                else
                {
                    ListViewItem lvi_p = new ListViewItem((this.listView_Cur_Pre.Items.Count + 1).ToString());
                    lvi_p.SubItems.Add(name);
                    lvi_p.SubItems.Add(whe);
                    lvi_p.SubItems.Add(des);
                    lvi_p.SubItems.Add(isAp);
                    this.listView_Cur_Post.Items.Add(lvi_p);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true on the first event in the chosen list whose Name equals name. The source is
        /// not compared, so a RAPID event and an action event with the same name count as
        /// duplicates.
        /// </summary>
        private bool checkDuaplicate(bool isPre, string name)
        {
            bool flag = false;
            RobotInstructionNode rin = this.SelectedInstructions[0];
            if (isPre)
            {
                foreach (PathEvent item in rin.Pre_Events)
                {
                    if (item.Name == name)
                    {
                        flag = true;
                        return flag;
                    }
                }
            }
            else
            {
                foreach (PathEvent item in rin.Post_Events)
                {
                    if (item.Name == name)
                    {
                        flag = true;
                        return flag;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Turns the node's events into row arrays laid out like addEventinEventCurrent rows. The
        /// out flag is false and the result is null when there is nothing to show.
        /// </summary>
        private List<string[]> readAllCurrentEvents(out bool flag)
        {
            try
            {
                //read RIN
                RobotInstructionNode rin = this.SelectedInstructions[0];
                List<string[]> bufLst = new List<string[]>();
                // Both lists null, or both empty as checked next, means there are no rows. flag is
                // false, and the caller then adds nothing.
                if (rin.Post_Events == null
                    && rin.Pre_Events == null)
                {
                    flag = false;
                    return null;
                }
                if (rin.Post_Events.Count == 0
                    && rin.Pre_Events.Count == 0)
                {
                    flag = false;
                    return null;
                }
                // Each list is numbered separately from 1, and pre rows come before post rows. For
                // example, two pre events and one post event give "1", "2" (Pre) and then "1"
                // (Post).
                int preSeq = 1;
                int postSeq = 1;
                if (rin.Pre_Events != null)
                {
                    foreach (PathEvent ele in rin.Pre_Events)
                    {
                        string[] lvi = new string[]{
                            preSeq.ToString(),
                            ele.Name,
                            "Pre",
                            ele.DescriptionInPathEvent,
                            (ele.EventWhence==EventWhence.RAPID? "RAPID":"ActionInstruction")
                        };
                        preSeq++;
                        bufLst.Add(lvi);
                    }
                }
                if (rin.Post_Events != null)
                {
                    foreach (PathEvent ele in rin.Post_Events)
                    {
                        string[] lvi = new string[]{
                            postSeq.ToString(),
                            ele.Name,
                            "Post",
                            ele.DescriptionInPathEvent,
                            (ele.EventWhence==EventWhence.RAPID? "RAPID":"ActionInstruction")
                        };
                        postSeq++;
                        bufLst.Add(lvi);
                    }
                }
                flag = true;
                return bufLst;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Appends the node's events to the two current lists, so callers reloading them must clear
        /// both first. Errors are logged and not rethrown, which leaves whatever rows were already
        /// added.
        /// </summary>
        private void appendAllCurrentEvents()
        {
            try
            {
                // read current events
                List<string[]> flowEvents = this.readAllCurrentEvents(out bool flag);
                if (flag == true)
                {
                    foreach (string[] ele in flowEvents)
                    {
                        // The split uses column 2. Any value other than "Pre" goes to the post
                        // list.
                        if (ele[2] == "Pre")
                        {
                            //temp[0]=No_,temp[1]=Name,temp[2]=Property,temp[3]=Description
                            ListViewItem lvi = new ListViewItem(ele[0]);
                            lvi.SubItems.Add(ele[1]);
                            lvi.SubItems.Add(ele[2]);
                            lvi.SubItems.Add(ele[3]);
                            lvi.SubItems.Add(ele[4]);
                            this.listView_Cur_Pre.Items.Add(lvi);
                        }
                        else
                        {
                            //temp[0]=No_,temp[1]=Name,temp[2]=Property,temp[3]=Description
                            ListViewItem lvi = new ListViewItem(ele[0]);
                            lvi.SubItems.Add(ele[1]);
                            lvi.SubItems.Add(ele[2]);
                            lvi.SubItems.Add(ele[3]);
                            lvi.SubItems.Add(ele[4]);
                            this.listView_Cur_Post.Items.Add(lvi);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                Logger.AddMessage(String.Format("EventCurrent error:{0}", ee));
            }
        }

        /// <summary>
        /// Deletes every selected pre row from both the node and the list view. Errors are logged
        /// and swallowed, so a failure part way leaves earlier deletions in place.
        /// </summary>
        private void button_Cur_PreDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.listView_Cur_Pre.SelectedIndices.Count == 0)
                {
                    return;
                }
                if (this.listView_Cur_Pre.SelectedIndices.Count > 0)
                {

                    ListView.SelectedIndexCollection sel = this.listView_Cur_Pre.SelectedIndices;
                    for (int i = 0, max = this.listView_Cur_Pre.SelectedIndices.Count; i < max; i++)
                    {
                        // Always takes sel[0]. Removing the row also drops it from the live
                        // SelectedIndices collection, so the next pass takes the next selected
                        // row. Selecting rows 1 and 3, for example, removes row 1 and then the
                        // former row 3.
                        ListViewItem del_pathEv = this.listView_Cur_Pre.Items[sel[0]];
                        string name = del_pathEv.SubItems[1].Text;
                        // The node event is matched on both name and source, so an action event is
                        // not removed for a RAPID row of the same name.
                        EventWhence eventWhence = (del_pathEv.SubItems[4].Text == "RAPID" ? EventWhence.RAPID : EventWhence.ActionInstruction);
                        bool isPre = del_pathEv.SubItems[2].Text == "Pre" ? true : false;
                        //Del RobotInstructionNode
                        RobotInstructionNode rin = this.SelectedInstructions[0];
                        // The node is updated before the row is removed, because the name and
                        // source are read from the row.
                        this.deletePathEventByNameInRIN(name, isPre, eventWhence, rin);
                        //Del current Listview item
                        this.listView_Cur_Pre.Items.Remove(del_pathEv);
                        //Reset Listview index
                        int newIx = 1;
                        for (int jIx = 0; jIx < this.listView_Cur_Pre.Items.Count; jIx++)
                        {
                            this.listView_Cur_Pre.Items[jIx].SubItems[0].Text = newIx.ToString();
                            newIx++;
                        }
                    }
                    // Column 0 is already renumbered inside the loop, so this pass finds no
                    // mismatch to correct.
                    this.refreshListViewIndexSeq(isPre: true);
                }

            }
            catch (Exception ee)
            {
                Logger.AddMessage(String.Format("PreEvent Delete error:{0}", ee));
            }
        }

        /// <summary>
        /// Removes one event with the given name and source from the list chosen by isPre. When
        /// none matches, nothing changes.
        /// </summary>
        private void deletePathEventByNameInRIN(string pathEventName, bool isPre, EventWhence EventWhence, RobotInstructionNode rin)
        {
            //Del RobotInstructionNode
            try
            {
                if (isPre)
                {
                    int ix = -1;
                    foreach (PathEvent item in rin.Pre_Events)
                    {
                        if (item.Name == pathEventName
                            && item.EventWhence == EventWhence)
                        {
                            // The loop does not stop at a match, so when several events match, the
                            // index of the last one is kept.
                            ix = rin.Pre_Events.IndexOf(item);
                        }
                    }

                    if (ix != -1)
                    {
                        rin.Pre_Events.RemoveAt(ix);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    int ix = -1;
                    foreach (PathEvent item in rin.Post_Events)
                    {
                        if (item.Name == pathEventName
                            && item.EventWhence == EventWhence)
                        {
                            ix = rin.Post_Events.IndexOf(item);
                        }
                    }
                    if (ix != -1)
                    {
                        rin.Post_Events.RemoveAt(ix);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Post-list counterpart of the pre delete handler, with the same sel[0] loop, the same
        /// name-and-source match and the same error handling.
        /// </summary>
        private void button_Cur_PostDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.listView_Cur_Post.SelectedIndices.Count == 0)
                {
                    return;
                }
                if (this.listView_Cur_Post.SelectedIndices.Count > 0)
                {
                    ListView.SelectedIndexCollection sel = this.listView_Cur_Post.SelectedIndices;
                    for (int i = 0, max = this.listView_Cur_Post.SelectedIndices.Count; i < max; i++)
                    {
                        ListViewItem del_pathEv = this.listView_Cur_Post.Items[sel[0]];
                        string name = del_pathEv.SubItems[1].Text;
                        EventWhence eventWhence = (del_pathEv.SubItems[4].Text == "RAPID" ? EventWhence.RAPID : EventWhence.ActionInstruction);
                        bool isPre = del_pathEv.SubItems[2].Text == "Pre" ? true : false;
                        //Del RobotInstructionNode
                        RobotInstructionNode rin = this.SelectedInstructions[0];
                        this.deletePathEventByNameInRIN(name, isPre, eventWhence, rin);
                        //Del current Listview item
                        this.listView_Cur_Post.Items.Remove(del_pathEv);
                        //Reset Listview index
                        int newIx = 1;
                        for (int jIx = 0; jIx < this.listView_Cur_Post.Items.Count; jIx++)
                        {
                            this.listView_Cur_Post.Items[jIx].SubItems[0].Text = newIx.ToString();
                            newIx++;
                        }
                    }
                    this.refreshListViewIndexSeq(isPre: false);
                }

            }
            catch (Exception ee)
            {
                Logger.AddMessage(String.Format("PostEvent Delete error:{0}", ee));
            }
        }

        /// <summary>
        /// Opens the editor matching the selected post row's source, modally, for the PathEvent
        /// with that row's name. Nothing happens when no event with that name is found.
        /// </summary>
        private void button_Cur_PostEdit_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection sel = this.listView_Cur_Post.SelectedItems;
            if (sel.Count > 1)
            {
                MessageBox.Show(Resources.TipOnlyOneEventCanAdjust);
                sel.Clear();
                return;
            }
            if (sel.Count == 0)
            {
                return;
            }
            ListViewItem item = this.listView_Cur_Post.SelectedItems[0];
            PathEvent selectedPathEvent = null;
            // The lookup uses the name only, and the last match wins.
            foreach (PathEvent ele in this.SelectedInstructions[0].Post_Events)
            {
                if (ele.Name == item.SubItems[1].Text)
                {
                    selectedPathEvent = ele;
                }
            }
            if (selectedPathEvent == null)
            {
                return;
            }
            // Column 4 holds the source text written by addEventinEventCurrent or
            // readAllCurrentEvents. It decides between the action and RAPID editors.
            if (item.SubItems[4].Text == "ActionInstruction")
            {
                bool isPre = item.SubItems[2].Text == "Pre" ? true : false;
                UCEditorAction editor = new UCEditorAction(selectedPathEvent, this.SelectedInstructions[0], isPre);
                // When the editor raises DataUpdate, both current lists are cleared and rebuilt
                // from the node, so edits made on the node show up here.
                editor.DataUpdate += new MyDelegate(this.ucEditClosing_MyEvent);
                editor.ShowDialog();
                return;
            }

            if (item.SubItems[4].Text == "RAPID")
            {
                bool isPre = item.SubItems[2].Text == "Pre" ? true : false;
                UCEditorRAPID editor = new UCEditorRAPID(selectedPathEvent, this.SelectedInstructions[0], isPre);
                editor.DataUpdate += new MyDelegate(this.ucEditClosing_MyEvent);
                editor.ShowDialog();
                return;
            }
        }

        /// <summary>
        /// Pre-list counterpart of the post edit handler. It searches Pre_Events and passes the
        /// row's "Pre" or "Post" text to the editor as isPre.
        /// </summary>
        private void button_Cur_PreEdit_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection sel = this.listView_Cur_Pre.SelectedItems;
            if (sel.Count > 1)
            {
                MessageBox.Show(Resources.TipOnlyOneEventCanAdjust);
                sel.Clear();
                return;
            }
            if (sel.Count == 0)
            {
                return;
            }
            ListViewItem item = this.listView_Cur_Pre.SelectedItems[0];
            PathEvent selectedPathEvent = null;
            foreach (PathEvent ele in this.SelectedInstructions[0].Pre_Events)
            {
                if (ele.Name == item.SubItems[1].Text)
                {
                    selectedPathEvent = ele;
                }
            }
            if (selectedPathEvent == null)
            {
                return;
            }
            if (item.SubItems[4].Text == "ActionInstruction")
            {
                bool isPre = item.SubItems[2].Text == "Pre" ? true : false;
                UCEditorAction editor = new UCEditorAction(selectedPathEvent, this.SelectedInstructions[0], isPre);
                editor.DataUpdate += new MyDelegate(this.ucEditClosing_MyEvent);
                editor.ShowDialog();
                return;
            }

            if (item.SubItems[4].Text == "RAPID")
            {
                bool isPre = item.SubItems[2].Text == "Pre" ? true : false;
                UCEditorRAPID editor = new UCEditorRAPID(selectedPathEvent, this.SelectedInstructions[0], isPre);
                editor.DataUpdate += new MyDelegate(this.ucEditClosing_MyEvent);
                editor.ShowDialog();
                return;
            }
        }

        #endregion


        #endregion

        /// <summary>
        /// Opens the library manager modally. Its MyEvent reloads the library list, so library
        /// changes appear without reopening this dialog.
        /// </summary>
        private void button_Lib_ManageLibrary_Click(object sender, EventArgs e)
        {
            UCLib ucl = new UCLib();
            ucl.MyEvent += new MyDelegate(this.ucLibClosing_MyEvent);
            ucl.ShowDialog();
        }

        /// <summary>
        /// Clears the list before reloading, because appendAllLibEvent only appends. The bool
        /// argument is ignored.
        /// </summary>
        private void ucLibClosing_MyEvent(bool doneOrNot)
        {
            this.listView_Lib.Items.Clear();
            this.appendAllLibEvent();
        }

        /// <summary>
        /// Both lists are cleared because appendAllCurrentEvents appends to both. The node's event
        /// lists are treated as the source of truth after an edit.
        /// </summary>
        private void ucEditClosing_MyEvent(bool doneOrNot)
        {
            this.listView_Cur_Pre.Items.Clear();
            this.listView_Cur_Post.Items.Clear();
            this.appendAllCurrentEvents();
        }

        /// <summary>
        /// Closing from here also runs UCCurrent_FormClosing, which raises MyEvent.
        /// </summary>
        private void button_Cur_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Hooked to FormClosing and not to OK, so subscribers get true however the window is
        /// closed, including the title-bar close button.
        /// </summary>
        private void UCCurrent_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.MyEvent(true);
        }

        //Append for ListView Index numbers sequence.
        private void refreshListViewIndexSeq(bool isPre)
        {
            // Parses each row's number with Convert.ToInt32 and rewrites only the numbers that
            // differ from their position. For example, "1", "3", "4" left after a delete become
            // "1", "2", "3".
            if (isPre)
            {
                if (this.listView_Cur_Pre.Items.Count == 0)
                {
                    return;
                }
                int expSeqNo = 1;
                foreach (ListViewItem item in this.listView_Cur_Pre.Items)
                {
                    if (Convert.ToInt32(item.SubItems[0].Text) != expSeqNo)
                    {
                        item.SubItems[0].Text = expSeqNo.ToString();
                    }
                    expSeqNo++;
                }
            }
            else
            {
                if (this.listView_Cur_Post.Items.Count == 0)
                {
                    return;
                }
                int expSeqNo = 1;
                foreach (ListViewItem item in this.listView_Cur_Post.Items)
                {
                    if (Convert.ToInt32(item.SubItems[0].Text) != expSeqNo)
                    {
                        item.SubItems[0].Text = expSeqNo.ToString();
                    }
                    expSeqNo++;
                }
            }
        }


        /// <summary>
        /// Raised with true from UCCurrent_FormClosing whenever the dialog closes.
        /// </summary>
        public event MyDelegate MyEvent;
        /// <summary>
        /// Draws a light grey vertical separator between the left-hand controls and the library
        /// list, as tall as the library list.
        /// </summary>
        private void form_Paint(object sender, PaintEventArgs e)
        {
            // The x position is midway between the text box's right edge and the library's left
            // edge. With the layout values in InitializeComponent this is (437 − 383 − 12) / 2 +
            // 383 + 12 = 416, and the line runs from y = 74 down to 74 + 374 = 448.
            int marginLeft = (this.listView_Lib.Location.X - this.textBox_Cur_Instruction.Width - this.textBox_Cur_Instruction.Location.X) / 2 + this.textBox_Cur_Instruction.Width + this.textBox_Cur_Instruction.Location.X;
            int marginTop = this.listView_Lib.Location.Y;
            int width = 20;
            int height = this.listView_Lib.Height;
            this.drawLShapeLine(e.Graphics, marginLeft, marginTop, width, height);

        }

        /// <summary>
        /// Draws a single 2-pixel light grey segment from (intMarginLeft, intMarginTop) down by
        /// intHeight pixels.
        /// </summary>
        public void drawLShapeLine(Graphics g, int intMarginLeft, int intMarginTop, int intWidth, int intHeight)
        {
            Pen p = new Pen(Color.LightGray);
            p.Width = 2;
            int x = intMarginLeft;
            int y = intMarginTop;
            int l = intHeight;
            Point[] points = {new System.Drawing.Point(x ,y),new System.Drawing.Point(x,l+y)};
            g.DrawLines(p, points);
        }
    }
}
