/*
 * Manages event modules stored as *.mod files in two folders, one for the user and one for the
 * system. Each file holds a "MODULE m_<name>" line, a "!Description:" line, a "PROC p_<name>()"
 * header, the instruction body, then ENDPROC and ENDMODULE. On construction the form lists every
 * valid file from both folders. The user can then add a skeleton event, select a row to load it
 * into the editor, apply edits (including a rename), or delete it. _curEditFfile holds the name
 * being edited. _getDirFromName resolves which folder holds a name, and an empty result means the
 * name is free in both folders.
 */
namespace DRAVEVIO.Robotics.MachiningPlus
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class FmShowEvents : Form
    {
        private IContainer components = null;
        private ListView m_eventList;
        private Button m_btnAdd;
        private ColumnHeader EventName;
        private ColumnHeader EventNo;
        private Label m_labIns;
        private TextBox m_textIns;
        private Label m_labDes;
        private TextBox m_textDes;
        private Label m_labName;
        private TextBox m_textName;
        private GroupBox m_grpEvent;
        private Button m_btnApply;
        private Button m_btnRemove;
        private GroupBox m_grpEvents;
        private GroupBox groupBox1;
        private Label m_labModuleEnd;
        private Label m_labModuleStart;
        private Label m_labProcStart;
        private Label m_labProcEnd;
        /// <summary>
        /// File name, without extension, of the event shown in the editor; it is set by Add and by
        /// selection and updated on rename.
        /// </summary>
        private string _curEditFfile = string.Empty;
        public FmShowEvents()
        {
            this.InitializeComponent();
            this.Text = DRAVEVIO.Robotics.Process.App.Resources.Events;
            m_grpEvents.Text = DRAVEVIO.Robotics.Process.App.Resources.Events;
            m_eventList.Columns[0].Text = DRAVEVIO.Robotics.Process.App.Resources.No_;
            m_eventList.Columns[1].Text = DRAVEVIO.Robotics.Process.App.Resources.Name;
            m_grpEvent.Text = DRAVEVIO.Robotics.Process.App.Resources.Event;
            m_labName.Text = DRAVEVIO.Robotics.Process.App.Resources.Name;
            m_labDes.Text = DRAVEVIO.Robotics.Process.App.Resources.Description;
            m_labIns.Text = DRAVEVIO.Robotics.Process.App.Resources.Instruction;
            m_btnApply.Text = DRAVEVIO.Robotics.Process.App.Resources.Apply;
            m_textName.Text = "";
            m_textDes.Text = "";
            m_textIns.Text= "";
            m_labModuleStart.Text = "MODULE m_";
            m_labProcStart.Text = "PROC p_()";


            // The editor and the Remove and Apply buttons stay disabled until a row is selected.
            m_textName.Enabled = false;
            m_textDes.Enabled = false;
            m_textIns.Enabled = false;
            m_grpEvent.Text = "";
            m_btnRemove.Enabled = false;
            m_btnApply.Enabled = false;

            m_btnAdd.Image = ResManager.GetImage("add_icon");
            m_btnRemove.Image = ResManager.GetImage("delete_icon");

            _checkFolder();
        }
        //Checks the folder for existing events
        private void _checkFolder()
        {
            //Get all User event
            string dir = EventsHelper.GetUserEventDir();
            // Creating the folder up front keeps Directory.GetFiles from throwing on a missing
            // folder, and later lookups rely on both folders existing.
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            var modFiles = Directory.GetFiles(dir, "*.mod");
            // The counter advances only for files that CheckEventFile accepts, so rejected files
            // leave no gaps in the numbering.
            int c = 1;
            foreach (var f in modFiles)
            {
                string name, des, ins;
                bool isfile = EventsHelper.CheckEventFile(f, out name, out des, out ins);
                if (isfile)
                {
                    ListViewItem item = new ListViewItem(c.ToString());
                    item.SubItems.Add(name);
                    m_eventList.Items.Add(item);
                    c++;
                }
            }

            //Get Sytem's events
            dir = EventsHelper.GetSysEventDir();
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            var modFiles2 = Directory.GetFiles(dir, "*.mod");
            // The numbering starts again at 1 for the system events.
            c = 1;
            foreach (var f in modFiles2)
            {
                string name, des, ins;
                bool isfile = EventsHelper.CheckEventFile(f, out name, out des, out ins);
                if (isfile)
                {
                    ListViewItem item = new ListViewItem(c.ToString());
                    item.SubItems.Add(name);
                    m_eventList.Items.Add(item);
                    c++;
                }
            }
        }

        //Add event
        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            //Create a new event file name 
            string dir = EventsHelper.GetUserEventDir();
            // Picks the first name that is free in both folders. For example, with event1.mod and
            // event2.mod present it yields event3.
            string name = "event1";
            int i = 1;
            while (File.Exists(dir + "\\" + name + ".mod") || !string.IsNullOrEmpty(_getDirFromName(name)))
            {
                i++;
                name = "event" + i.ToString();
            }
            _curEditFfile = name;

            //Add a item
            ListViewItem item = new ListViewItem((m_eventList.Items.Count + 1).ToString());
            item.SubItems.Add(name);
            m_eventList.Items.Add(item);

            //Create the file
            _saveFile(name, "", "");

            //select the new event
            m_eventList.SelectedIndices.Clear();
            m_eventList.SelectedIndices.Add(m_eventList.Items.Count - 1);
        }

        /// <summary>
        /// Updates the list rows that match the name, then rewrites the event file through
        /// _saveFile.
        /// </summary>
        private void _editEventFile(string name, string des, string ins)
        {
            //Change the events file list
            for (int i = 0; i < m_eventList.Items.Count; i++)
            {
                var it = m_eventList.Items[i];
                string rowName = it.SubItems[0].Text;
                if (string.Equals(rowName, name))
                {
                    it.SubItems[1].Text = des;
                }
            }

            _saveFile(name, des, ins);
        }

        /// <summary>
        /// The system folder is searched first, so a name present in both folders resolves to the
        /// system folder. Returns an empty string when neither folder holds the name.
        /// </summary>
        private string _getDirFromName(string name)
        {
            string dir;

            //Get sys event directory
            dir = EventsHelper.GetSysEventDir();
            var modFileNames = Directory.GetFiles(dir, "*.mod");
            foreach (var f in modFileNames)
            {
                if (Path.GetFileNameWithoutExtension(f) == name)
                {
                    dir = EventsHelper.GetSysEventDir();
                    return dir;
                }
            }

            //Get user event diectory
            dir = EventsHelper.GetUserEventDir();
            modFileNames = Directory.GetFiles(dir, "*.mod");
            foreach (var f in modFileNames)
            {
                if (Path.GetFileNameWithoutExtension(f) == name)
                {
                    dir = EventsHelper.GetUserEventDir();
                    return dir;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Rewrites the event's file in the folder that already holds it, or creates it in the user
        /// folder. StreamWriter replaces any existing contents. For name "event3", description "x"
        /// and body "a", it writes MODULE m_event3, !Description:x, PROC p_event3(), a, ENDPROC and
        /// ENDMODULE on separate lines.
        /// </summary>
        private void _saveFile(string name, string des, string ins)
        {
            string dir = _getDirFromName(name);
            if (string.IsNullOrEmpty(dir))
            {
                dir = EventsHelper.GetUserEventDir();
            }
            string filepath = string.Format("{0}\\{1}.mod", dir, name);
            StreamWriter writer = new StreamWriter(filepath);
            writer.WriteLine("MODULE m_" + name);
            writer.WriteLine("!Description:" + des);
            writer.WriteLine("PROC p_" + name + "()");
            //write the code here
            writer.WriteLine(ins);

            writer.WriteLine("ENDPROC");
            writer.WriteLine("ENDMODULE");
            writer.Close();
        }
        //Selection event
        private void m_eventList_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Check current selection
            if (m_eventList.SelectedIndices.Count > 0)
            {
                var sel = m_eventList.SelectedIndices[0];
                ListViewItem it = m_eventList.Items[sel];
                // Column 1 holds the event name and column 0 holds its row number.
                string name = it.SubItems[1].Text;
                string dir = _getDirFromName(name);
                _curEditFfile = name;
                string filePath = string.Format("{0}\\{1}.mod", dir, name);
                string nameInFile, des, ins;
                // The return value is ignored; the editor is filled from the out values.
                EventsHelper.CheckEventFile(filePath, out nameInFile, out des, out ins);

                m_textName.Text = nameInFile;
                m_textDes.Text = des;
                m_textIns.Text = ins;
                // The header labels use the name read from the file, not the name shown in the
                // list.
                m_labModuleStart.Text = "MODULE m_" + nameInFile;
                m_labProcStart.Text = "PROC p_" + nameInFile + "()";

                m_textName.Enabled = true;
                m_textDes.Enabled = true;
                m_textIns.Enabled = true;
                m_grpEvent.Text = nameInFile;

                m_btnRemove.Enabled = true;
                m_btnApply.Enabled = true;
            }
            else
            {
                m_textName.Text = "";
                m_textDes.Text = "";
                m_textIns.Text = "";
                m_labModuleStart.Text = "MODULE m_";
                m_labProcStart.Text = "PROC p_()";

                m_textName.Enabled = false;
                m_textDes.Enabled = false;
                m_textIns.Enabled = false;
                m_grpEvent.Text = "";
                m_btnRemove.Enabled = false;
                m_btnApply.Enabled = false;

            }
        }

        /// <summary>
        /// Acts only when exactly one row is selected. It removes the row, deletes that event's
        /// file from whichever folder holds it, then renumbers the rows.
        /// </summary>
        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            if (m_eventList.SelectedIndices.Count != 1)
            {
                return;
            }

            var sel = m_eventList.SelectedIndices[0];
            ListViewItem it = m_eventList.Items[sel];
            // The name is read before the row is removed, because the folder lookup needs it.
            string name = it.SubItems[1].Text;
            m_eventList.Items.Remove(it);
            string dir = _getDirFromName(name);
            string filePath = string.Format("{0}\\{1}.mod", dir, name);
            File.Delete(filePath);

            // Renumbers column 0 from 1 upward. For example, rows 1, 2, 3 with row 2 removed
            // become 1 and 2.
            for (int i = 0; i < m_eventList.Items.Count; i++)
            {
                var t = m_eventList.Items[i];
                t.SubItems[0].Text = (i + 1).ToString();
            }
        }

        /// <summary>
        /// Saves the editor contents. A new name is checked against both the user and system
        /// folders.
        /// </summary>
        private void m_btnApply_Click(object sender, EventArgs e)
        {
            // The folder and path are resolved from the old name, before any rename changes
            // _curEditFfile.
            string dir = _getDirFromName(_curEditFfile);
            string filePath = string.Format("{0}\\{1}.mod", dir, _curEditFfile);
            string name = m_textName.Text;
            string des = m_textDes.Text;
            string ins = m_textIns.Text;
            // IsNullOrWhiteSpace also covers the empty case, so names made only of blanks are
            // rejected too.
            if (string.IsNullOrEmpty(name) || string.IsNullOrWhiteSpace(name))
            {
                MessageBox.Show("Name can't be none!" , "tip");
                return;
            }
            //Change the name
            if (!string.Equals(name, _curEditFfile))
            {
                //Check if the event with the name exists
                string newpath= string.Format("{0}\\{1}.mod", dir, name);
                // The new name is refused if either folder already holds it.
                if (File.Exists(newpath) || !string.IsNullOrEmpty(_getDirFromName(name)))
                {
                    MessageBox.Show("Name already exists!" , "tip");

                    return;
                }
                // Deletes the old file. The new name exists in neither folder, so _saveFile then
                // writes the renamed event to the user folder.
                File.Delete(filePath);//Original file
            }

            //Change the events file list
            for (int i = 0; i < m_eventList.Items.Count; i++)
            {
                var it = m_eventList.Items[i];
                string rowName = it.SubItems[1].Text;
                if (string.Equals(rowName, _curEditFfile))
                {
                    _curEditFfile = name;
                    it.SubItems[1].Text = name;
                    break;
                }
            }

            // Writes the editor contents under the possibly new name.
            _saveFile(name, des, ins);
        }

        /// <summary>
        /// Mirrors the name into the header labels as the user types, before the change is applied.
        /// </summary>
        private void m_textName_TextChanged(object sender, EventArgs e)
        {
            m_labModuleStart.Text = "MODULE m_" + m_textName.Text;
            m_labProcStart.Text = "PROC p_" + m_textName.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_eventList = new System.Windows.Forms.ListView();
            this.EventName = new System.Windows.Forms.ColumnHeader();
            this.m_btnAdd = new System.Windows.Forms.Button();
            this.EventNo = new System.Windows.Forms.ColumnHeader();
            this.m_labIns = new System.Windows.Forms.Label();
            this.m_textIns = new System.Windows.Forms.TextBox();
            this.m_labDes = new System.Windows.Forms.Label();
            this.m_textDes = new System.Windows.Forms.TextBox();
            this.m_labName = new System.Windows.Forms.Label();
            this.m_textName = new System.Windows.Forms.TextBox();
            this.m_grpEvent = new System.Windows.Forms.GroupBox();
            this.m_btnApply = new System.Windows.Forms.Button();
            this.m_btnRemove = new System.Windows.Forms.Button();
            this.m_grpEvents = new System.Windows.Forms.GroupBox();
            this.m_labModuleStart = new System.Windows.Forms.Label();
            this.m_labProcStart = new System.Windows.Forms.Label();
            this.m_labProcEnd = new System.Windows.Forms.Label();
            this.m_labModuleEnd = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_grpEvent.SuspendLayout();
            this.m_grpEvents.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_eventList
            // 
            this.m_eventList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.EventNo,
            this.EventName});
            this.m_eventList.FullRowSelect = true;
            this.m_eventList.GridLines = true;
            this.m_eventList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_eventList.HideSelection = false;
            this.m_eventList.Location = new System.Drawing.Point(6, 19);
            this.m_eventList.MultiSelect = false;
            this.m_eventList.Name = "m_eventList";
            this.m_eventList.Size = new System.Drawing.Size(163, 281);
            this.m_eventList.TabIndex = 3;
            this.m_eventList.UseCompatibleStateImageBehavior = false;
            this.m_eventList.View = System.Windows.Forms.View.Details;
            this.m_eventList.SelectedIndexChanged += new System.EventHandler(this.m_eventList_SelectedIndexChanged);
            // 
            // EventName
            // 
            this.EventName.Text = "Name";
            this.EventName.Width = 74;
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Location = new System.Drawing.Point(95, 306);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(33, 35);
            this.m_btnAdd.TabIndex = 1;
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // EventNo
            // 
            this.EventNo.Text = "NO.";
            this.EventNo.Width = 69;
            // 
            // m_labIns
            // 
            this.m_labIns.AutoSize = true;
            this.m_labIns.Location = new System.Drawing.Point(20, 93);
            this.m_labIns.Name = "m_labIns";
            this.m_labIns.Size = new System.Drawing.Size(56, 13);
            this.m_labIns.TabIndex = 11;
            this.m_labIns.Text = "Instruction";
            // 
            // m_textIns
            // 
            this.m_textIns.Location = new System.Drawing.Point(10, 44);
            this.m_textIns.Multiline = true;
            this.m_textIns.Name = "m_textIns";
            this.m_textIns.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_textIns.Size = new System.Drawing.Size(532, 131);
            this.m_textIns.TabIndex = 10;
            this.m_textIns.WordWrap = false;
            // 
            // m_labDes
            // 
            this.m_labDes.AutoSize = true;
            this.m_labDes.Location = new System.Drawing.Point(19, 62);
            this.m_labDes.Name = "m_labDes";
            this.m_labDes.Size = new System.Drawing.Size(60, 13);
            this.m_labDes.TabIndex = 9;
            this.m_labDes.Text = "Description";
            // 
            // m_textDes
            // 
            this.m_textDes.Location = new System.Drawing.Point(101, 55);
            this.m_textDes.Name = "m_textDes";
            this.m_textDes.Size = new System.Drawing.Size(532, 20);
            this.m_textDes.TabIndex = 8;
            // 
            // m_labName
            // 
            this.m_labName.AutoSize = true;
            this.m_labName.Location = new System.Drawing.Point(20, 21);
            this.m_labName.Name = "m_labName";
            this.m_labName.Size = new System.Drawing.Size(33, 13);
            this.m_labName.TabIndex = 7;
            this.m_labName.Text = "name";
            // 
            // m_textName
            // 
            this.m_textName.Location = new System.Drawing.Point(101, 18);
            this.m_textName.Name = "m_textName";
            this.m_textName.Size = new System.Drawing.Size(140, 20);
            this.m_textName.TabIndex = 6;
            this.m_textName.TextChanged += new System.EventHandler(this.m_textName_TextChanged);
            // 
            // m_grpEvent
            // 
            this.m_grpEvent.Controls.Add(this.groupBox1);
            this.m_grpEvent.Controls.Add(this.m_btnApply);
            this.m_grpEvent.Controls.Add(this.m_labIns);
            this.m_grpEvent.Controls.Add(this.m_textName);
            this.m_grpEvent.Controls.Add(this.m_labName);
            this.m_grpEvent.Controls.Add(this.m_labDes);
            this.m_grpEvent.Controls.Add(this.m_textDes);
            this.m_grpEvent.Location = new System.Drawing.Point(193, 12);
            this.m_grpEvent.Name = "m_grpEvent";
            this.m_grpEvent.Size = new System.Drawing.Size(655, 347);
            this.m_grpEvent.TabIndex = 12;
            this.m_grpEvent.TabStop = false;
            this.m_grpEvent.Text = "EventName";
            // 
            // m_btnApply
            // 
            this.m_btnApply.Location = new System.Drawing.Point(222, 306);
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.Size = new System.Drawing.Size(253, 36);
            this.m_btnApply.TabIndex = 13;
            this.m_btnApply.Text = "Apply";
            this.m_btnApply.UseVisualStyleBackColor = true;
            this.m_btnApply.Click += new System.EventHandler(this.m_btnApply_Click);
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.Location = new System.Drawing.Point(134, 306);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(35, 35);
            this.m_btnRemove.TabIndex = 14;
            this.m_btnRemove.UseVisualStyleBackColor = true;
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            // 
            // m_grpEvents
            // 
            this.m_grpEvents.Controls.Add(this.m_eventList);
            this.m_grpEvents.Controls.Add(this.m_btnRemove);
            this.m_grpEvents.Controls.Add(this.m_btnAdd);
            this.m_grpEvents.Location = new System.Drawing.Point(12, 12);
            this.m_grpEvents.Name = "m_grpEvents";
            this.m_grpEvents.Size = new System.Drawing.Size(175, 347);
            this.m_grpEvents.TabIndex = 15;
            this.m_grpEvents.TabStop = false;
            this.m_grpEvents.Text = "Events";
            // 
            // m_labModuleStart
            // 
            this.m_labModuleStart.AutoSize = true;
            this.m_labModuleStart.Location = new System.Drawing.Point(7, 15);
            this.m_labModuleStart.Name = "m_labModuleStart";
            this.m_labModuleStart.Size = new System.Drawing.Size(96, 13);
            this.m_labModuleStart.TabIndex = 12;
            this.m_labModuleStart.Text = "MODULE m_name";
            // 
            // m_labProcStart
            // 
            this.m_labProcStart.AutoSize = true;
            this.m_labProcStart.Location = new System.Drawing.Point(7, 28);
            this.m_labProcStart.Name = "m_labProcStart";
            this.m_labProcStart.Size = new System.Drawing.Size(78, 13);
            this.m_labProcStart.TabIndex = 13;
            this.m_labProcStart.Text = "PROC p_name";
            // 
            // m_labProcEnd
            // 
            this.m_labProcEnd.AutoSize = true;
            this.m_labProcEnd.Location = new System.Drawing.Point(7, 178);
            this.m_labProcEnd.Name = "m_labProcEnd";
            this.m_labProcEnd.Size = new System.Drawing.Size(60, 13);
            this.m_labProcEnd.TabIndex = 14;
            this.m_labProcEnd.Text = "ENDPROC";
            // 
            // m_labModuleEnd
            // 
            this.m_labModuleEnd.AutoSize = true;
            this.m_labModuleEnd.Location = new System.Drawing.Point(7, 191);
            this.m_labModuleEnd.Name = "m_labModuleEnd";
            this.m_labModuleEnd.Size = new System.Drawing.Size(76, 13);
            this.m_labModuleEnd.TabIndex = 15;
            this.m_labModuleEnd.Text = "ENDMODULE";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_textIns);
            this.groupBox1.Controls.Add(this.m_labModuleEnd);
            this.groupBox1.Controls.Add(this.m_labModuleStart);
            this.groupBox1.Controls.Add(this.m_labProcStart);
            this.groupBox1.Controls.Add(this.m_labProcEnd);
            this.groupBox1.Location = new System.Drawing.Point(91, 93);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(558, 207);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            // 
            // FmShowEvents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 366);
            this.Controls.Add(this.m_grpEvents);
            this.Controls.Add(this.m_grpEvent);
            this.Name = "FmShowEvents";
            this.Text = "Events";
            this.m_grpEvent.ResumeLayout(false);
            this.m_grpEvent.PerformLayout();
            this.m_grpEvents.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
