using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Sub-dialog of the operation window: the service moves, the event modules of the service move
    /// libraries (system and user) that the exported program calls before and after the
    /// operation's path. OK writes the choice into the operation; closing raises DialogClosed.
    /// </summary>
    public class UCServiceMove : UserControl, IToolWindowCtrl
    {
        private CAMOperation _opr;
        private Label m_lblStart;
        private Label m_lblEnd;
        private ComboBox m_comStart;
        private ComboBox m_comEnd;
        private Button m_btnOK;
        private Button m_btnCancel;

        public event EventHandler DialogClosed;

        public UCServiceMove(CAMOperation opr)
        {
            _opr = opr;
            InitializeComponent();
            m_lblStart.Text = AppResources.StartServiceMove;
            m_lblEnd.Text = AppResources.EndServiceMove;
            m_btnOK.Text = AppResources.OK;
            m_btnCancel.Text = AppResources.Cancel;

            // The first entry, empty, is no service move.
            List<string> names = new List<string>() { string.Empty };
            // The system directory is scanned before the user one, so when both hold a module with
            // the same event name, only the first one found is listed.
            foreach (string dir in new string[] { EventsHelper.GetSysEventDir(), EventsHelper.GetUserEventDir() })
            {
                foreach (string file in Directory.GetFiles(dir, "*.mod"))
                {
                    string name, des, ins;
                    // Files that fail the check are left out. Only the event name is used; the
                    // description and the other output are ignored here.
                    if (EventsHelper.CheckEventFile(file, out name, out des, out ins) && !names.Contains(name))
                    {
                        names.Add(name);
                    }
                }
            }
            m_comStart.Items.AddRange(names.ToArray());
            m_comEnd.Items.AddRange(names.ToArray());
            // A stored name that is null or found in neither directory selects the empty entry.
            // The drop-down list accepts only existing items.
            m_comStart.SelectedItem = names.Contains(opr.StartEventName ?? string.Empty) ? opr.StartEventName ?? string.Empty : string.Empty;
            m_comEnd.SelectedItem = names.Contains(opr.EndEventName ?? string.Empty) ? opr.EndEventName ?? string.Empty : string.Empty;
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // Choosing the empty entry stores an empty string rather than null.
            _opr.StartEventName = m_comStart.SelectedItem as string;
            _opr.EndEventName = m_comEnd.SelectedItem as string;
            ToolWindowManager.Hide("BtnProcessMove");
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            ToolWindowManager.Hide("BtnProcessMove");
        }

        /// <summary>
        /// This runs for both OK and Cancel. The tool window is removed from the environment after
        /// subscribers are notified.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }
            UIEnvironment.Windows.Remove(tw);
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
        }

        private void InitializeComponent()
        {
            this.m_lblStart = new System.Windows.Forms.Label();
            this.m_lblEnd = new System.Windows.Forms.Label();
            this.m_comStart = new System.Windows.Forms.ComboBox();
            this.m_comEnd = new System.Windows.Forms.ComboBox();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.m_lblStart.Location = new System.Drawing.Point(6, 12);
            this.m_lblStart.Size = new System.Drawing.Size(100, 20);
            this.m_comStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comStart.Location = new System.Drawing.Point(110, 9);
            this.m_comStart.Name = "m_comStart";
            this.m_comStart.Size = new System.Drawing.Size(120, 21);
            this.m_lblEnd.Location = new System.Drawing.Point(6, 40);
            this.m_lblEnd.Size = new System.Drawing.Size(100, 20);
            this.m_comEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comEnd.Location = new System.Drawing.Point(110, 37);
            this.m_comEnd.Name = "m_comEnd";
            this.m_comEnd.Size = new System.Drawing.Size(120, 21);
            this.m_btnOK.Location = new System.Drawing.Point(74, 70);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            this.m_btnCancel.Location = new System.Drawing.Point(155, 70);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            this.Controls.AddRange(new Control[] { this.m_lblStart, this.m_comStart, this.m_lblEnd, this.m_comEnd, this.m_btnOK, this.m_btnCancel });
            this.Name = "UCServiceMove";
            this.Size = new System.Drawing.Size(240, 100);
            this.ResumeLayout(false);
        }
    }
}
