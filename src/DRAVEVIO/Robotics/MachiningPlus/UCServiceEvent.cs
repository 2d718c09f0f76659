/*
 * Edits a library of service event .mod files, each holding one module with one procedure,
 * gathered from a system folder and a user folder through EventsHelper. The list is filled at
 * construction. Selecting a row reads its file into the name, description and instruction boxes
 * and records the name in _curEditFfile; Apply later uses that name to find the file and list row
 * to rewrite or rename. Add creates an empty file and selects it, and Remove deletes the selected
 * file. _saveFile writes every file but never one whose name exists in the system folder, and Save
 * leaves the preferences untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using System.IO;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Option page for the service event library
    /// </summary>
    public class UCServiceEvent : UserControl, IUCContentOption
    {
        /// <summary>
        /// Name of the event shown in the editor; it is set by Add and by selecting a row, and
        /// Apply replaces it with the new name after a rename.
        /// </summary>
        private string _curEditFfile = string.Empty;
        /// <summary>
        /// Constructor
        /// </summary>
        public UCServiceEvent()
        {
            // The editors and the Remove and Apply buttons stay disabled until a row is selected.
            // The preview labels start with an empty name, matching what m_textName_TextChanged
            // builds.
            InitializeComponent();
            m_grpEvents.Text = AppResources.ServiceEventLibrary;
            m_labName.Text = AppResources.Name;
            m_labDes.Text = AppResources.Description;
            m_eventList.Columns[0].Text = AppResources.No_;
            m_eventList.Columns[1].Text = AppResources.Name;
            m_btnApply.Text = AppResources.Apply;
            m_textName.Text = "";
            m_textDes.Text = "";
            m_textIns.Text = "";
            m_labModuleStart.Text = "MODULE m_";
            m_labProcStart.Text = "PROC p_()";

            m_textName.Enabled = false;
            m_textDes.Enabled = false;
            m_textIns.Enabled = false;
            m_btnRemove.Enabled = false;
            m_btnApply.Enabled = false;
            m_btnAdd.Image = ResManager.GetImage("_12_Context_Menu_Insert_28_28");
            m_btnRemove.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");

            _checkFolder();
        }

        private void _checkFolder()
        {
            // System events are listed before user events, and one counter runs through both
            // folders so the numbers stay consecutive: two valid system files and one valid user
            // file give rows 1, 2 and 3. Files that CheckEventFile rejects are skipped without
            // using a number, and Directory.GetFiles throws if a folder does not exist.
            string dir = EventsHelper.GetSysEventDir();
            string []files = Directory.GetFiles(dir, "*.mod");
            int i = 1;
            foreach(string file in files)
            {
                string name, des,ins;
                bool ret = EventsHelper.CheckEventFile(file, out name,out des,out ins);
                if(ret)
                {
                    ListViewItem item = new ListViewItem(i.ToString());
                    item.SubItems.Add(name);
                    m_eventList.Items.Add(item);
                    i++;
                }
            }

            dir = EventsHelper.GetUserEventDir();
            files = Directory.GetFiles(dir, "*.mod");
            foreach (string file in files)
            {
                string name, des, ins;
                bool ret = EventsHelper.CheckEventFile(file, out name, out des, out ins);
                if (ret)
                {
                    ListViewItem item = new ListViewItem(i.ToString());
                    item.SubItems.Add(name);
                    m_eventList.Items.Add(item);
                    i++;
                }
            }
        }

        /// <summary>
        /// Takes the first name in event1, event2, ... with no .mod file in either folder. With
        /// event1 and event2 taken, the new event is event3.
        /// </summary>
        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            string dir = EventsHelper.GetUserEventDir();
            string name = "event1";
            int i = 1;
            while (File.Exists(dir + "\\" + name + ".mod") || File.Exists(EventsHelper.GetSysEventDir() + "\\" + name + ".mod"))
            {
                i++;
                name = "event" + i.ToString();
            }

            _curEditFfile = name; 
            // Count+1 continues the consecutive numbering that _checkFolder and Remove keep.
            ListViewItem item = new ListViewItem((m_eventList.Items.Count+1).ToString());
            item.SubItems.Add(name);
            m_eventList.Items.Add(item);
            // The file is written before the row is selected, because selecting raises
            // m_eventList_SelectedIndexChanged, which reads the event back from disk to fill the
            // editors. Clearing first leaves the new row as the only selection.
            _saveFile(name,"","");
            m_eventList.SelectedIndices.Clear();
            m_eventList.SelectedIndices.Add(m_eventList.Items.Count-1);
        }

        private void _saveFile(string name, string des, string ins)
        {
            string syspath = EventsHelper.GetSysEventDir();
            string path = string.Format("{0}\\{1}.mod",syspath,name);
            // A name that exists in the system folder is never written, so Apply with an unchanged
            // name on a system event writes nothing.
            if(File.Exists(path))
            {
                return;
            }
            string dir = EventsHelper.GetUserEventDir();
            path = string.Format("{0}\\{1}.mod", dir, name);

            // StreamWriter replaces any existing user file of that name. The layout matches the
            // preview labels: MODULE m_<name>, a !Description: line, PROC p_<name>(), the
            // instruction text as typed, then ENDPROC and ENDMODULE.
            StreamWriter sw = new StreamWriter(path);
            sw.WriteLine("MODULE m_" + name);
            sw.WriteLine("!Description:" + des);
            sw.WriteLine("PROC p_" + name + "()");
            sw.WriteLine(ins);
            sw.WriteLine("ENDPROC");
            sw.WriteLine("ENDMODULE");
            sw.Close();
        }

        private void m_eventList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(m_eventList.SelectedIndices.Count>0)
            {
                int i =m_eventList.SelectedIndices[0];
                ListViewItem item = m_eventList.Items[i];

                string name = item.SubItems[1].Text;
                // An empty path means no file was found for the name, and the handler returns
                // without changing the editors.
                string path = EventsHelper.GetEventPathByName(name);
                if(path== string.Empty)
                {
                    return;
                }
                _curEditFfile = name;
                string fileName,des,ins;
                // The name shown in the editor is the one CheckEventFile reads from the file, not
                // the list text.
                EventsHelper.CheckEventFile(path,out fileName,out des,out ins);
                m_textName.Text = fileName;
                m_textDes.Text = des;
                m_textIns.Text = ins;
                m_labModuleStart.Text = "MODULE m_" + fileName;
                m_labProcStart.Text = "PROC p_" + fileName + "()";

                m_textName.Enabled = true;
                m_textDes.Enabled = true;
                m_textIns.Enabled = true;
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
                m_btnRemove.Enabled = false;
                m_btnApply.Enabled = false;
            }
        }

        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so this only returns when nothing is selected.
            if (m_eventList.SelectedIndices.Count != 1)
            {
                return;
            }
            int i = m_eventList.SelectedIndices[0];
            ListViewItem item = m_eventList.Items[i];

            string name = item.SubItems[1].Text;
            // The row leaves the list before the file lookup, so it is gone even when no path is
            // found. The renumbering below runs only after a file is deleted.
            m_eventList.Items.Remove(item);
            string path = EventsHelper.GetEventPathByName(name);

            if (path == string.Empty)
            {
                return;
            }
            File.Delete(path);
            // Rows are renumbered from 1, so removing No. 2 of four turns 3 and 4 into 2 and 3.
            for (i = 0; i < m_eventList.Items.Count; i++)
            {
                ListViewItem lvItem = m_eventList.Items[i];
                lvItem.SubItems[0].Text = (i + 1).ToString();
            }
        }

        private void m_btnApply_Click(object sender, EventArgs e)
        {
            string dir = EventsHelper.GetUserEventDir();
            // The file is found by the name recorded at selection, not by m_textName, which may
            // already hold a new name.
            string path = EventsHelper.GetEventPathByName(_curEditFfile);
            if(path==string.Empty)
            {
                return;
            }

            string name = m_textName.Text;
            string des = m_textDes.Text;
            string ins = m_textIns.Text;
            // A null, empty or whitespace-only name is refused before any file is touched.
            if(string.IsNullOrEmpty(name)||string.IsNullOrWhiteSpace(name))
            {
                MessageBox.Show("Name can't be none!", "tip");
                return;
            }
            if (!string.Equals(name, _curEditFfile))
            {
                // A new name is checked against the user and system folders. The old file is deleted
                // before the file under the new name is written.
                string newPath = string.Format("{0}\\{1}.mod", dir, name);
                if(File.Exists(newPath) || File.Exists(string.Format("{0}\\{1}.mod", EventsHelper.GetSysEventDir(), name)))
                {
                    MessageBox.Show("Name already exists!", "tip");
                    return;
                }
                File.Delete(path);
            }
            // Only the first row whose name matches the old name is renamed, and _curEditFfile
            // follows it so that a later Apply finds the new file.
            for(int i=0;i<m_eventList.Items.Count;i++)
            {
                ListViewItem item = m_eventList.Items[i];
                if(string.Equals(item.SubItems[1].Text, _curEditFfile))
                {
                    _curEditFfile = name;
                    item.SubItems[1].Text = name;
                    break;
                }
            }

            // With an unchanged name, this overwrites the existing user file with the edited
            // description and instructions.
            _saveFile(name,des,ins);
        }

        private void m_textName_TextChanged(object sender, EventArgs e)
        {
            // Keeps the preview labels in step with the name as it is typed, before Apply writes
            // it.
            m_labModuleStart.Text = "MODULE m_" + m_textName.Text;
            m_labProcStart.Text = "PROC p_" + m_textName.Text + "()";
        }
        #region Public methods
        /// <summary>
        /// Nothing to save to the prefs; events are written to file on apply
        /// </summary>
        /// <param name="prefs">The machining preferences</param>
        public void Save(MachiningPreferences prefs)
        {
          
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_grpEvents = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_textIns = new System.Windows.Forms.TextBox();
            this.m_btnApply = new System.Windows.Forms.Button();
            this.m_labModuleEnd = new System.Windows.Forms.Label();
            this.m_labModuleStart = new System.Windows.Forms.Label();
            this.m_labProcStart = new System.Windows.Forms.Label();
            this.m_eventList = new System.Windows.Forms.ListView();
            this.EventNo = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.EventName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.m_labProcEnd = new System.Windows.Forms.Label();
            this.m_textName = new System.Windows.Forms.TextBox();
            this.m_btnRemove = new System.Windows.Forms.Button();
            this.m_labName = new System.Windows.Forms.Label();
            this.m_labDes = new System.Windows.Forms.Label();
            this.m_btnAdd = new System.Windows.Forms.Button();
            this.m_textDes = new System.Windows.Forms.TextBox();
            this.m_grpEvents.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpEvents
            // 
            this.m_grpEvents.Controls.Add(this.groupBox2);
            this.m_grpEvents.Controls.Add(this.m_textIns);
            this.m_grpEvents.Controls.Add(this.m_btnApply);
            this.m_grpEvents.Controls.Add(this.m_labModuleEnd);
            this.m_grpEvents.Controls.Add(this.m_labModuleStart);
            this.m_grpEvents.Controls.Add(this.m_labProcStart);
            this.m_grpEvents.Controls.Add(this.m_eventList);
            this.m_grpEvents.Controls.Add(this.m_labProcEnd);
            this.m_grpEvents.Controls.Add(this.m_textName);
            this.m_grpEvents.Controls.Add(this.m_btnRemove);
            this.m_grpEvents.Controls.Add(this.m_labName);
            this.m_grpEvents.Controls.Add(this.m_labDes);
            this.m_grpEvents.Controls.Add(this.m_btnAdd);
            this.m_grpEvents.Controls.Add(this.m_textDes);
            this.m_grpEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grpEvents.Location = new System.Drawing.Point(0, 0);
            this.m_grpEvents.Name = "m_grpEvents";
            this.m_grpEvents.Size = new System.Drawing.Size(519, 343);
            this.m_grpEvents.TabIndex = 17;
            this.m_grpEvents.TabStop = false;
            this.m_grpEvents.Text = "Service Event Library";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(180, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(2, 338);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            // 
            // m_textIns
            // 
            this.m_textIns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textIns.Location = new System.Drawing.Point(193, 115);
            this.m_textIns.Multiline = true;
            this.m_textIns.Name = "m_textIns";
            this.m_textIns.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_textIns.Size = new System.Drawing.Size(317, 156);
            this.m_textIns.TabIndex = 10;
            this.m_textIns.WordWrap = false;
            // 
            // m_btnApply
            // 
            this.m_btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnApply.Location = new System.Drawing.Point(420, 301);
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.Size = new System.Drawing.Size(85, 32);
            this.m_btnApply.TabIndex = 13;
            this.m_btnApply.Text = "Apply";
            this.m_btnApply.UseVisualStyleBackColor = true;
            this.m_btnApply.Click += new System.EventHandler(this.m_btnApply_Click);
            // 
            // m_labModuleEnd
            // 
            this.m_labModuleEnd.AutoSize = true;
            this.m_labModuleEnd.Location = new System.Drawing.Point(192, 287);
            this.m_labModuleEnd.Name = "m_labModuleEnd";
            this.m_labModuleEnd.Size = new System.Drawing.Size(76, 13);
            this.m_labModuleEnd.TabIndex = 15;
            this.m_labModuleEnd.Text = "ENDMODULE";
            // 
            // m_labModuleStart
            // 
            this.m_labModuleStart.AutoSize = true;
            this.m_labModuleStart.Location = new System.Drawing.Point(192, 86);
            this.m_labModuleStart.Name = "m_labModuleStart";
            this.m_labModuleStart.Size = new System.Drawing.Size(96, 13);
            this.m_labModuleStart.TabIndex = 12;
            this.m_labModuleStart.Text = "MODULE m_name";
            // 
            // m_labProcStart
            // 
            this.m_labProcStart.AutoSize = true;
            this.m_labProcStart.Location = new System.Drawing.Point(192, 99);
            this.m_labProcStart.Name = "m_labProcStart";
            this.m_labProcStart.Size = new System.Drawing.Size(78, 13);
            this.m_labProcStart.TabIndex = 13;
            this.m_labProcStart.Text = "PROC p_name";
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
            this.m_eventList.Size = new System.Drawing.Size(164, 281);
            this.m_eventList.TabIndex = 3;
            this.m_eventList.UseCompatibleStateImageBehavior = false;
            this.m_eventList.View = System.Windows.Forms.View.Details;
            this.m_eventList.SelectedIndexChanged += new System.EventHandler(this.m_eventList_SelectedIndexChanged);
            // 
            // EventNo
            // 
            this.EventNo.Text = "NO.";
            this.EventNo.Width = 39;
            // 
            // EventName
            // 
            this.EventName.Text = "Name";
            this.EventName.Width = 124;
            // 
            // m_labProcEnd
            // 
            this.m_labProcEnd.AutoSize = true;
            this.m_labProcEnd.Location = new System.Drawing.Point(192, 274);
            this.m_labProcEnd.Name = "m_labProcEnd";
            this.m_labProcEnd.Size = new System.Drawing.Size(60, 13);
            this.m_labProcEnd.TabIndex = 14;
            this.m_labProcEnd.Text = "ENDPROC";
            // 
            // m_textName
            // 
            this.m_textName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textName.Location = new System.Drawing.Point(257, 19);
            this.m_textName.Name = "m_textName";
            this.m_textName.Size = new System.Drawing.Size(237, 20);
            this.m_textName.TabIndex = 6;
            this.m_textName.TextChanged += new System.EventHandler(this.m_textName_TextChanged);
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.Location = new System.Drawing.Point(139, 301);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(32, 32);
            this.m_btnRemove.TabIndex = 14;
            this.m_btnRemove.UseVisualStyleBackColor = true;
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            // 
            // m_labName
            // 
            this.m_labName.AutoSize = true;
            this.m_labName.Location = new System.Drawing.Point(192, 22);
            this.m_labName.Name = "m_labName";
            this.m_labName.Size = new System.Drawing.Size(33, 13);
            this.m_labName.TabIndex = 7;
            this.m_labName.Text = "name";
            // 
            // m_labDes
            // 
            this.m_labDes.AutoSize = true;
            this.m_labDes.Location = new System.Drawing.Point(192, 58);
            this.m_labDes.Name = "m_labDes";
            this.m_labDes.Size = new System.Drawing.Size(60, 13);
            this.m_labDes.TabIndex = 9;
            this.m_labDes.Text = "Description";
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Location = new System.Drawing.Point(108, 301);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(32, 32);
            this.m_btnAdd.TabIndex = 1;
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // m_textDes
            // 
            this.m_textDes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textDes.Location = new System.Drawing.Point(257, 55);
            this.m_textDes.Name = "m_textDes";
            this.m_textDes.Size = new System.Drawing.Size(237, 20);
            this.m_textDes.TabIndex = 8;
            // 
            // UCServiceEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grpEvents);
            this.Name = "UCServiceEvent";
            this.Size = new System.Drawing.Size(519, 343);
            this.m_grpEvents.ResumeLayout(false);
            this.m_grpEvents.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region private fileds

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox m_grpEvents;
        private ListView m_eventList;
        private ColumnHeader EventNo;
        private ColumnHeader EventName;
        private Button m_btnRemove;
        private Button m_btnAdd;
        private TextBox m_textIns;
        private Label m_labModuleEnd;
        private Label m_labModuleStart;
        private Label m_labProcStart;
        private Label m_labProcEnd;
        private Button m_btnApply;
        private TextBox m_textName;
        private Label m_labName;
        private Label m_labDes;
        private TextBox m_textDes;
        private GroupBox groupBox2;
        #endregion
    }
}
