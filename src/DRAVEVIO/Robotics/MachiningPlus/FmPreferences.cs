/*
 * Shows a preferences dialog with seven module entries in a list on the left and one editing
 * control in a panel on the right. Selecting an entry builds a new user control for that module
 * and places it through ContentControl; most of these controls get the preferences object read
 * from CAMSetup.Instance.Preferences in Init. OK asks the displayed control to write its values
 * into that same object through IUCContentOption and then closes the form, while Cancel only
 * closes it. The constructor first builds the controls, then replaces their default English texts
 * with resource strings, then calls Init.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// CAM preferences form
    /// </summary>
    public class FmPreferences : Form
    {
        public FmPreferences()
        {
            InitializeComponent();
            // The item positions 0 to 6 set here must keep the order of the items created in
            // InitializeComponent and the cases in m_lvModules_SelectedIndexChanged, or labels and
            // editors will not match.
            m_lvModules.Items[0].Text = DRAVEVIO.Robotics.Process.App.Resources.General;
            m_lvModules.Items[1].Text = DRAVEVIO.Robotics.Process.App.Resources.SpeedInfo;
            m_lvModules.Items[2].Text = DRAVEVIO.Robotics.Process.App.Resources.NonProcessMoveLibrary;
            m_lvModules.Items[3].Text = DRAVEVIO.Robotics.Process.App.Resources.ServiceEventLibrary;
            m_lvModules.Items[4].Text = DRAVEVIO.Robotics.Process.App.Resources.SafePlane;
            m_lvModules.Items[5].Text = DRAVEVIO.Robotics.Process.App.Resources.NavigationTree;
            m_lvModules.Items[6].Text = DRAVEVIO.Robotics.Process.App.Resources.InstructionName;
            Text = DRAVEVIO.Robotics.Process.App.Resources.Preferences;
            m_btnOK.Text = DRAVEVIO.Robotics.Process.App.Resources.OK;
            m_btnCancel.Text = DRAVEVIO.Robotics.Process.App.Resources.Cancel;
            Init();
        }

        private void Init()
        {
            // This single reference is handed to every content control that takes one and is the
            // object passed to Save on OK.
            _pref = CAMSetup.Instance.Preferences;
            m_lvModules.Items[0].Selected = true;
            // -1 matches no list position, so the next handled selection always counts as a change
            // and builds a control.
            _selectedIndex = -1;
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // Only the control on display at the moment of OK is saved; controls of modules
            // visited earlier were replaced in the panel and are not asked to save here.
            if (ContentControl is IUCContentOption)
                (ContentControl as IUCContentOption).Save(_pref);
            else
                throw new NotImplementedException(string.Format("{0} not implements IUCContentOption", ContentControl.Name));
            Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        public UserControl ContentControl
        {
            get { return _contentControl; }
            // Assigning the control already shown does nothing; a new one is moved to the panel
            // origin, sized to the panel and made its only child.
            set
            {
                if (_contentControl != value)
                {
                    _contentControl = value;
                    _contentControl.Location = new Point(0, 0);
                    // Every hosted control is renamed to this fixed name, so the exception text in
                    // m_btnOK_Click always shows it.
                    _contentControl.Name = "_contentControl";
                    _contentControl.Size = _contentPanel.Size;
                    // Layout of the form and the panel is suspended while the old control is
                    // removed and the new one added, and resumed without forcing an immediate
                    // layout pass.
                    SuspendLayout();
                    _contentPanel.SuspendLayout();
                    _contentPanel.Controls.Clear();
                    _contentPanel.Controls.Add(_contentControl);                    
                    _contentPanel.ResumeLayout(false);
                    ResumeLayout(false);
                }
            }
        }

        private void m_lvModules_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Events that fire while no item or several items are selected are ignored, so the
            // current control stays in place.
            if (m_lvModules.SelectedItems.Count == 1)
            {
                int index = m_lvModules.SelectedIndices[0];
                // Selecting the entry already shown keeps its existing control and any unsaved
                // edits in it; only a different entry builds a fresh control.
                if (index != _selectedIndex)
                {
                    _selectedIndex = index;
                    switch (_selectedIndex)
                    {
                        case 0:
                            ContentControl = new UCGeneralPrefs(_pref);
                            break;
                        case 1:
                            ContentControl = new UCSpeedInfoBasic(_pref);
                            break;
                        case 2:
                            // The library entries at positions 2 and 3 are built without the
                            // preferences object.
                            ContentControl = new UCNonprocessLibrary();
                            break;
                        case 3:
                            ContentControl = new UCServiceEvent();
                            break;
                        case 4:
                            ContentControl = new UCSafePlanePrefs(_pref);
                            break;
                        case 5:
                            ContentControl = new UCMultiColumnNaviTree(_pref);
                            break;
                        case 6:
                            ContentControl = new UCTargetName(_pref);
                            break;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the English item and button texts set here are overwritten by resource
        /// strings in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewItem listViewItem1 = new ListViewItem("General");
            ListViewItem listViewItem2 = new ListViewItem("Speed Info");
            ListViewItem listViewItem3 = new ListViewItem("Non-process Move Library");
            ListViewItem listViewItem4 = new ListViewItem("Service Event Library");
            ListViewItem listViewItem5 = new ListViewItem("Safe Plane");
            ListViewItem listViewItem6 = new ListViewItem("Navigation Tree");
            ListViewItem listViewItem7 = new ListViewItem("Instruction Name");
            m_lvModules = new ListView();
            m_btnOK = new Button();
            m_btnCancel = new Button();
            _contentPanel = new FlowLayoutPanel();
            _linePanel = new Panel();
            SuspendLayout();
            // 
            // m_lvModules
            // 
            m_lvModules.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            m_lvModules.Items.AddRange(new ListViewItem[] {
                listViewItem1,
                listViewItem2,
                listViewItem3,
                listViewItem4,
                listViewItem5,
                listViewItem6,
                listViewItem7});
            m_lvModules.Location = new Point(10, 9);
            m_lvModules.Name = "m_lvModules";
            m_lvModules.Size = new Size(175, 388);
            m_lvModules.TabIndex = 0;
            m_lvModules.UseCompatibleStateImageBehavior = false;
            m_lvModules.View = View.Tile;
            m_lvModules.SelectedIndexChanged += new EventHandler(m_lvModules_SelectedIndexChanged);
            // 
            // m_btnOK
            // 
            m_btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_btnOK.Location = new Point(585, 403);
            m_btnOK.Name = "m_btnOK";
            m_btnOK.Size = new Size(75, 23);
            m_btnOK.TabIndex = 3;
            m_btnOK.Text = "OK";
            m_btnOK.UseVisualStyleBackColor = true;
            m_btnOK.Click += new EventHandler(m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_btnCancel.Location = new Point(669, 403);
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.Size = new Size(75, 23);
            m_btnCancel.TabIndex = 4;
            m_btnCancel.Text = "Cancel";
            m_btnCancel.UseVisualStyleBackColor = true;
            m_btnCancel.Click += new EventHandler(m_btnCancel_Click);
            // 
            // _contentPanel
            // 
            _contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _contentPanel.Location = new Point(195, 11);
            _contentPanel.Name = "_contentPanel";
            _contentPanel.Size = new Size(549, 373);
            _contentPanel.TabIndex = 8;
            // 
            // _linePanel
            // 
            _linePanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _linePanel.BackColor = Color.DarkGray;
            _linePanel.BorderStyle = BorderStyle.Fixed3D;
            _linePanel.Location = new Point(195, 396);
            _linePanel.Name = "_linePanel";
            _linePanel.Size = new Size(550, 1);
            _linePanel.TabIndex = 9;
            // 
            // FmPreferences
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(754, 436);
            Controls.Add(_linePanel);
            Controls.Add(m_btnCancel);
            Controls.Add(m_btnOK);
            Controls.Add(m_lvModules);
            Controls.Add(_contentPanel);
            Name = "FmPreferences";
            Text = "Preferences";
            ResumeLayout(false);
        }

        #region Private fields
        MachiningPreferences _pref;
        UserControl _contentControl;
        /// <summary>
        /// Position of the list entry whose control is currently shown, or -1 before the first one.
        /// </summary>
        int _selectedIndex;
        #endregion

        private IContainer components;
        private ListView m_lvModules;
        private Button m_btnOK;
        private Button m_btnCancel;
        private FlowLayoutPanel _contentPanel;
        private Panel _linePanel;
    }
}
