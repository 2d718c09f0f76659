/*
 * Edits the non-process motion settings of one CAM operation inside a tool window: the approach,
 * departing and transfer moves, the buffer distance and two flags. The constructor sets localized
 * captions, and Init then copies the operation's values into the controls. After that, every combo
 * or collapse change reruns _updateSensitivity, which shows the matching editor and restacks the
 * group boxes. OK validates the inputs and writes them back onto the same operation object.
 * Preview writes them onto a detached clone, generates its path and draws it as temporary graphics
 * held in _previewer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Remoting.Lifetime;
using System.Security.Policy;
using System.Windows.Forms;

using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Process.UIControls;

using Matrix4 = DRAVEVIO.Robotics.Math.Matrix4;
using System.Linq;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Control form of non process move, including approach, departing, transfer.
    /// </summary>
    public partial class UCNonProcessMove : UserControl, IToolWindowCtrl
    {
        /// <summary>
        /// Init reads from this operation and OK writes straight into it, so the caller's object
        /// changes only when OK passes validation; Preview never touches it.
        /// </summary>
        private CAMOperation _localOpr;
        /// <summary>
        /// Holds the graphics of the latest preview. Preview clears it only after generation
        /// succeeds, so a failed preview leaves the earlier drawing in place; hiding the window
        /// clears it.
        /// </summary>
        private PathPreviewBase _previewer=new PathPreviewBase();
        /// <summary>
        /// Contruct a NonProcessMove form, and update the controls with operation parameters
        /// </summary>
        /// <param name="opr">Operation which is to be set in UI</param>
        public UCNonProcessMove(CAMOperation opr)
        {
            _localOpr = opr;
 
            InitializeComponent();

            // Replaces the designer's fixed captions with resource strings. The combo item lists
            // are replaced separately in Init through DataSource.
            m_grpApproach.Text = DRAVEVIO.Robotics.Process.App.Resources.Approach;     		
            m_lblApproachType.Text = DRAVEVIO.Robotics.Process.App.Resources.ApproachType;	
            m_lblApproachLength.Text = DRAVEVIO.Robotics.Process.App.Resources.Lengthmm; 
            m_lblApproachRy.Text = DRAVEVIO.Robotics.Process.App.Resources.Rydeg; 
            m_lblApproachRz.Text = DRAVEVIO.Robotics.Process.App.Resources.Rzdeg; 
            m_grpDeparting.Text = DRAVEVIO.Robotics.Process.App.Resources.Departing;  
            m_lblDepartingType.Text = DRAVEVIO.Robotics.Process.App.Resources.DepartingType;
            m_lblDepartingLength.Text = DRAVEVIO.Robotics.Process.App.Resources.Lengthmm; 
            m_lblDepartingRy.Text = DRAVEVIO.Robotics.Process.App.Resources.Rydeg; 
            m_lblDepartingRz.Text = DRAVEVIO.Robotics.Process.App.Resources.Rzdeg;
            m_grpTransfer.Text = DRAVEVIO.Robotics.Process.App.Resources.Transfer;   		
            m_lblTransferType.Text = DRAVEVIO.Robotics.Process.App.Resources.TransferType;	
            m_lblSafeHeight.Text = DRAVEVIO.Robotics.Process.App.Resources.SafeHeightmm; 
            m_grpOther.Text = DRAVEVIO.Robotics.Process.App.Resources.Other;   		
            m_lblBufferDistance.Text = DRAVEVIO.Robotics.Process.App.Resources.BufferDistancemm;
            m_cbNonProcessMove.Text = DRAVEVIO.Robotics.Process.App.Resources.AddNonProcessMoveAtBreakpoint;
            m_btnPreview.Text = DRAVEVIO.Robotics.Process.App.Resources.Preview;
            m_btnOK.Text = DRAVEVIO.Robotics.Process.App.Resources.OK;	
            m_btnCancel.Text = DRAVEVIO.Robotics.Process.App.Resources.Cancel;

            // Must follow InitializeComponent, because it fills the controls that the designer
            // code creates.
            Init();
        }

        private void Init()
        {
            // With MoveCSupport the combos list every name of the two enums, which is what the
            // ApproachType and DepartingType getters map back by position.
            if (CAMSetup.Instance.MoveCSupport)
            {
                m_comApproach.DataSource = Enum.GetNames(typeof(ApproachType));
                m_comDepart.DataSource = Enum.GetNames(typeof(DepartingType));
            }
            else
            {
                // Without MoveCSupport the lists are fixed strings that leave out Arc. The getters
                // still look each string up among the enum names.
                m_comApproach.DataSource = new String[] { "Linear", "Select_Template", "NONE" };
                m_comDepart.DataSource = new String[] { "Linear", "Select_Template", "Same_as_Approach", "NONE" };
            }
            // Filled with TransferType names in declaration order, which is why SelectedIndex is
            // cast directly to and from TransferType here, in OK and in Preview.
            m_cbTransfer.DataSource = Enum.GetNames(typeof(TransferType));
            // Selects items by enum name through the property setters below.
            ApproachType = _localOpr.Approach;
            DepartingType = _localOpr.Departing;
            m_cbTransfer.SelectedIndex = (int)_localOpr.Transfer;
            m_numSafeZ.Value = _localOpr.SafeZ;
            m_numDistance.Value = _localOpr.BufferDistance;

            // Linear and arc parameters for both sides are loaded whatever type is chosen, so
            // switching type in the UI keeps the stored values of the other mode.
            m_numLength1.Value = _localOpr.ApproachLength;
            m_numAngle1.Value = _localOpr.ApproachAngle;
            m_numAngle12.Value = _localOpr.ApproachAngle2;

            m_numArcRadius1.Value = _localOpr.ApproachRadius;
            m_numArcAngle1.Value = _localOpr.ApproachArcAngle;

            m_numLength2.Value = _localOpr.DepartingLength;
            m_numAngle2.Value = _localOpr.DepartingAngle;
            m_numAngle22.Value = _localOpr.DepartingAngle2;

            m_numArcRadius2.Value = _localOpr.DepartingRadius;
            m_numArcAngle2.Value = _localOpr.DepartingArcAngle;

            m_cbMoveJ.Checked = _localOpr.UseMoveJForNonProcess;
            m_cbNonProcessMove.Checked = _localOpr.AddNonProcessAtBreakpoint;

            // The lists must be filled before the selection step, because _initSelectedTemplate
            // searches the rows' Name column.
            _refreshTemplateList(m_lvApproach, CAMSetup.Instance.TempLib.ApproachCol);
            _refreshTemplateList(m_lvDeparting, CAMSetup.Instance.TempLib.DepartCol);

            _initSelectedTemplate(m_lvApproach, _localOpr.ApproachTemplate);
            _initSelectedTemplate(m_lvDeparting, _localOpr.DepartingTemplate);

            // The departing group starts collapsed here, and _updateSensitivity then leaves its
            // height alone because it checks Collapsed first.
            if (DepartingType == DRAVEVIO.Robotics.MachiningApplication.DepartingType.Same_as_Approach)
            {
                m_grpDeparting.Collapsed = true;
            }
            // Applies visibility and stacking for the values just loaded.
            _updateSensitivity();
        }

        /// <summary>
        /// Get the appraoch type in UI
        /// </summary>
        public ApproachType ApproachType
        {
            get
            {
                // Decodes the combo text by its position in Enum.GetNames, so the enum values must
                // be 0, 1, 2… in declaration order; text equal to the third name gives
                // (ApproachType)2.
                int iIndex=Array.IndexOf(Enum.GetNames(typeof(ApproachType)), m_comApproach.SelectedItem);
                return (ApproachType)iIndex;
            }
            set
            {
               // Selects the item whose text equals the enum name, matching the strings the combo
               // was filled with in Init.
               m_comApproach.SelectedItem =Enum.GetName(typeof(ApproachType), value);
            }
        }
        /// <summary>
        /// Get the departing type in UI
        /// </summary>
        public DepartingType DepartingType
        {
            get
            {
                // Same position-based decoding as ApproachType, over DepartingType names.
                int iIndex=Array.IndexOf(Enum.GetNames(typeof(DepartingType)), m_comDepart.SelectedItem);
                return (DepartingType)iIndex;
            }
            set
            {
                m_comDepart.SelectedItem = Enum.GetName(typeof(DepartingType), value);
            }
        }

        private void _updateSensitivity()
        {
            // Every optional editor is hidden first, so each branch below shows only the one it
            // needs; a type with no branch leaves them all hidden.
            m_lvApproach.Visible = false;
            m_lvDeparting.Visible = false;
            m_numSafeZ.Visible = false;
            m_panApproach.Visible = false;
            m_panDeparting.Visible = false;

            // Read once through the properties, which decode the combo text.
            ApproachType approachType = this.ApproachType;
            DepartingType departingType = this.DepartingType;

            if (approachType == ApproachType.Select_Template)
            {
                if (!m_grpApproach.Collapsed)
                {
                    // The group ends one pixel below the linear panel: Y 43 plus height 138 plus 1
                    // gives 182. While the group is collapsed the height is left alone, so its
                    // collapsed height is kept.
                    m_grpApproach.Size = new System.Drawing.Size(m_grpApproach.Size.Width, m_panApproach.Location.Y + m_panApproach.Size.Height + 1);
                }
                m_lvApproach.Visible = true;
                // The template list sits at the same place and size as the linear panel (43, 138),
                // so the same height formula fits it.
                m_panApproachArc.Visible = false;
            }
            else if (approachType == ApproachType.Linear)
            {
                if (!m_grpApproach.Collapsed)
                {
                    m_grpApproach.Size = new System.Drawing.Size(m_grpApproach.Size.Width, m_panApproach.Location.Y + m_panApproach.Size.Height + 1);
                }
                m_panApproach.Visible = true;
                m_panApproachArc.Visible = false;
                m_pbApproach.Image = ResManager.GetImage("_54_Approach_type___linear_218_64");
            }
            else if (approachType == ApproachType.Arc)
            {
                if (!m_grpApproach.Collapsed)
                {
                    // Both panels sit at Y 43, so the arc height is 43 + 108 + 1 = 152.
                    m_grpApproach.Size = new System.Drawing.Size(m_grpApproach.Size.Width, m_panApproach.Location.Y + m_panApproachArc.Size.Height + 1);
                }
                m_panApproach.Visible = false;
                m_panApproachArc.Visible = true;
                m_pbApproachArc.Image = ResManager.GetImage("Arc_Approach");
            }
            else if (approachType == ApproachType.NONE)
            {
                if (!m_grpApproach.Collapsed)
                {
                    // Only the type combo remains, so the group ends 5 pixels under it: 16 + 21 +
                    // 5 = 42.
                    m_grpApproach.Size = new System.Drawing.Size(m_grpApproach.Size.Width, m_comApproach.Location.Y + m_comApproach.Size.Height + 5);
                   
                }
                m_panApproachArc.Visible = false;
            }
            
            if (departingType == DRAVEVIO.Robotics.MachiningApplication.DepartingType.Select_Template)
            {
                m_lvDeparting.Visible = true;
                m_panDepartingArc.Visible = false;
                if (!m_grpDeparting.Collapsed)
                {
                    // The departing list at Y 43 with height 137 gives 43 + 137 + 5 = 185.
                    m_grpDeparting.Size = new System.Drawing.Size(m_grpDeparting.Width, m_lvDeparting.Location.Y + m_lvDeparting.Size.Height + 5);
                }
            }
            else if (departingType == DRAVEVIO.Robotics.MachiningApplication.DepartingType.Same_as_Approach)
            {
                if (!m_grpDeparting.Collapsed)
                {
                    // No editor is shown for Same_as_Approach, so the group shrinks to the combo:
                    // 16 + 21 + 5 = 42.
                    m_grpDeparting.Size = new System.Drawing.Size(m_grpDeparting.Width, m_comDepart.Location.Y + m_comDepart.Size.Height + 5);
                }
            }
            else if (departingType == DRAVEVIO.Robotics.MachiningApplication.DepartingType.Linear)
            {
                this.m_pbDeparting.Image = ResManager.GetImage("_56_Departing_type___Linear_218_64");
                m_panDeparting.Visible = true;
                m_panDepartingArc.Visible = false;
                if (!m_grpDeparting.Collapsed)
                {
                    // Uses the list's position and height, which equal the linear panel's (43 and
                    // 137).
                    m_grpDeparting.Size = new System.Drawing.Size(m_grpDeparting.Width, m_lvDeparting.Location.Y + m_lvDeparting.Size.Height + 5);
                }
            }
            else if (departingType == DRAVEVIO.Robotics.MachiningApplication.DepartingType.NONE)
            {
                if (!m_grpDeparting.Collapsed)
                {
                    m_grpDeparting.Size = new System.Drawing.Size(m_grpDeparting.Width, m_comDepart.Location.Y + m_comDepart.Size.Height + 5);
                }
                m_panDepartingArc.Visible=false;
            }
            else if (departingType == DRAVEVIO.Robotics.MachiningApplication.DepartingType.Arc)
            {
                m_pbDepartingArc.Image = ResManager.GetImage("Arc_Departing");
                m_panDeparting.Visible = false;
                m_panDepartingArc.Visible = true;
                if (!m_grpDeparting.Collapsed)
                {
                    // The arc panel's height with the list's Y gives 43 + 108 + 5 = 156.
                    m_grpDeparting.Size = new System.Drawing.Size(m_grpDeparting.Width, m_lvDeparting.Location.Y + m_panDepartingArc.Size.Height + 5);
                }
            }

            // The safe-height input appears only for LiftAndSafeHeight, and the group then ends
            // below it: 43 + 20 + 5 = 68.
            if (m_cbTransfer.SelectedIndex == (int)DRAVEVIO.Robotics.MachiningApplication.TransferType.LiftAndSafeHeight)
            {
                if (!m_grpTransfer.Collapsed)
                {
                    m_grpTransfer.Size = new System.Drawing.Size(m_grpTransfer.Width, m_numSafeZ.Location.Y + m_numSafeZ.Size.Height + 5);
                }
                m_numSafeZ.Visible = true;
            }
            else
            {
                if (!m_grpTransfer.Collapsed)
                {
                    // Other transfer types end under the combo: 17 + 21 + 5 = 43.
                    m_grpTransfer.Size = new System.Drawing.Size(m_grpTransfer.Width, m_cbTransfer.Location.Y + m_cbTransfer.Size.Height + 5);
                }
            }

            // Groups are stacked top to bottom, each one pixel below the previous group's current
            // height. This must run after all the heights above are set, and the order matters
            // because each line reads the location set by the one before.
            m_grpDeparting.Location = new Point(m_grpDeparting.Location.X, m_grpApproach.Location.Y + m_grpApproach.Size.Height + 1);
            m_grpTransfer.Location = new Point(m_grpTransfer.Location.X, m_grpDeparting.Location.Y + m_grpDeparting.Size.Height + 1);
            m_grpOther.Location = new Point(m_grpOther.Location.X, m_grpTransfer.Location.Y + m_grpTransfer.Size.Height + 1);

            // All three buttons share one row, 6 pixels under the Other group.
            m_btnPreview.Location = new Point(m_btnPreview.Location.X, m_grpOther.Location.Y + m_grpOther.Size.Height + 6);
            m_btnOK.Location = new Point(m_btnOK.Location.X,m_grpOther.Location.Y + m_grpOther.Size.Height + 6);
            m_btnCancel.Location = new Point(m_btnCancel.Location.X, m_grpOther.Location.Y + m_grpOther.Size.Height + 6);

            // Transfer type cannot be changed for FCOperation instances; this is re-evaluated on
            // every refresh.
            m_cbTransfer.Enabled = !(_localOpr is FCOperation);
        }

        private void _initSelectedTemplate(ListView lv,string name)
        {
            // A null name leaves the list's current selection untouched.
            if (lv == null || name == null)
            {
                return;
            }
           // Matches on the Name subitem (index 1) written by _refreshTemplateList, and only the
           // first matching row is selected.
           lv.SelectedIndices.Clear();
           for(int i=0; i<lv.Items.Count; i++)
           {
               ListViewItem item = lv.Items[i];
               if (item.SubItems[1].Text == name)
               {
                   lv.SelectedIndices.Add(i);
                   break;
               }
           }
        }

        private void _refreshTemplateList(ListView lv,NonProcessCollection col)
        {
            // An empty or null collection returns before Clear, so rows already in the list stay.
            if (lv == null || col == null || col.Count <= 0)
            {
                return;
            }
            lv.Items.Clear();
            for (int i = 0; i < col.Count; i++)
            {
                NonProcessTemplate tmp = col[i];
                // Column 0 is a 1-based row number, column 1 the template name used for matching
                // and saving, and column 2 the note.
                ListViewItem lvi = new ListViewItem((i + 1).ToString());
                lvi.SubItems.Add(tmp.Name);
                lvi.SubItems.Add(tmp.Note);
                lv.Items.Add(lvi);
            }
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {

            // All checks run before any field is written, so a rejected OK leaves the operation
            // unchanged and the window open.
            if (ApproachType == ApproachType.Linear)
            {
                if (m_numLength1.Value < 0)
                {
                   System.Windows.Forms.MessageBox.Show("Approach length can't be negative");
                   return;
                }
                // The buffer must fit inside a linear approach: a length of 10 with a buffer of 15
                // is rejected, while a buffer equal to the length passes.
                if (m_numDistance.Value > m_numLength1.Value)
                {
                    System.Windows.Forms.MessageBox.Show("Buffering distance can't bigger than approach length");
                    return;
                }
            }
            // Applies the same limit against the safe height, but only when lifting; other
            // transfer types skip it.
            if (m_cbTransfer.SelectedIndex == (int)DRAVEVIO.Robotics.MachiningApplication.TransferType.LiftAndSafeHeight)
            {
                if (m_numSafeZ.Value < 0)
                {
                    System.Windows.Forms.MessageBox.Show("Safe height can't be negative");
                    return;
                }
                if (m_numDistance.Value > m_numSafeZ.Value)
                {
                    System.Windows.Forms.MessageBox.Show("Buffering distance can't bigger than transfer safe height");
                    return;
                }
            }
            // This check applies to every approach and transfer type.
            if (m_numDistance.Value < 0)
            {
                System.Windows.Forms.MessageBox.Show("Buffering distance can't be negative");
                return;
            }

            _localOpr.Approach = ApproachType;
            _localOpr.Departing = DepartingType;
            // A template name is stored only when exactly one row is selected; otherwise null is
            // stored.
            _localOpr.ApproachTemplate = (m_lvApproach.SelectedIndices.Count == 1) ? m_lvApproach.SelectedItems[0].SubItems[1].Text : null;
            _localOpr.DepartingTemplate = (m_lvDeparting.SelectedIndices.Count == 1) ? m_lvDeparting.SelectedItems[0].SubItems[1].Text : null;
            _localOpr.Transfer = (TransferType)m_cbTransfer.SelectedIndex;
            _localOpr.SafeZ = m_numSafeZ.Value;
            _localOpr.BufferDistance = m_numDistance.Value;

            // Every parameter is written whatever types are chosen, mirroring Init.
            _localOpr.ApproachLength = m_numLength1.Value;
            _localOpr.ApproachAngle = m_numAngle1.Value;
            _localOpr.ApproachAngle2 = m_numAngle12.Value;

            _localOpr.ApproachRadius = m_numArcRadius1.Value;
            _localOpr.ApproachArcAngle = m_numArcAngle1.Value;

            _localOpr.DepartingLength =m_numLength2.Value;
            _localOpr.DepartingAngle = m_numAngle2.Value;
            _localOpr.DepartingAngle2 = m_numAngle22.Value;

            _localOpr.DepartingRadius = m_numArcRadius2.Value;
            _localOpr.DepartingArcAngle = m_numArcAngle2.Value;

            _localOpr.UseMoveJForNonProcess = m_cbMoveJ.Checked;
            _localOpr.AddNonProcessAtBreakpoint = m_cbNonProcessMove.Checked;

            // Listeners are notified before the window is hidden.
            if (DialogClosed != null)
            {
                DialogClosed(this,EventArgs.Empty);
            }
            Robotics.Process.UIControls.ToolWindowManager.Hide("BtnNonProcessMove");
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel writes nothing back to the operation.
            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }
            Robotics.Process.UIControls.ToolWindowManager.Hide("BtnNonProcessMove");
        }

        #region IToolWindowCtrl 成员

        /// <summary>
        /// Notifies listeners, removes the preview graphics and drops the tool window from
        /// UIEnvironment.Windows.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }

            _previewer.Clear();

            UIEnvironment.Windows.Remove(tw);
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
        }

        #endregion

        /// <summary>
        /// Raised from OK, Cancel and AfterHideToolWindow. It carries no data, so listeners read
        /// the operation themselves.
        /// </summary>
        public event EventHandler DialogClosed;

        //event change
        private void m_comApproach_SelectedIndexChanged(object sender, EventArgs e)
        {
            _updateSensitivity();
        }

        private void m_comDepart_SelectedIndexChanged(object sender, EventArgs e)
        {
            _updateSensitivity();
        }

        private void m_cbTransfer_SelectedIndexChanged(object sender, EventArgs e)
        {
            _updateSensitivity();
        }

        private void collapsibleGroupBox1_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateSensitivity();
        }

        private void collapsibleGroupBox2_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateSensitivity();
        }

        private void collapsibleGroupBox3_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateSensitivity();
        }

        private void collapsibleGroupBox4_CollapseChanged(CollapsibleGroupBox sender, bool bCollapsed)
        {
            _updateSensitivity();
        }

        private void m_btnPreview_Click(object sender, EventArgs e)
        {
            // There is nothing to preview without an operation.
            if(_localOpr==null)
            {
                return;
            }

            // Path generation runs on a clone, and the clone is taken out of the child lists of
            // its geometry, tool and program parents before it is used.
            CAMOperation previewOpr = (_localOpr as CAMOperation).Clone() as CAMOperation;  
            previewOpr.GeomParent.Children.Remove(previewOpr);
            previewOpr.ToolParent.Children.Remove(previewOpr);
            previewOpr.ProgramParent.Children.Remove(previewOpr);

            // The same field copy as in OK, but without OK's validation.
            previewOpr.Approach = ApproachType;
            previewOpr.Departing = DepartingType;
            previewOpr.ApproachTemplate = (m_lvApproach.SelectedIndices.Count == 1) ? m_lvApproach.SelectedItems[0].SubItems[1].Text : null;
            previewOpr.DepartingTemplate = (m_lvDeparting.SelectedIndices.Count == 1) ? m_lvDeparting.SelectedItems[0].SubItems[1].Text : null;
            previewOpr.Transfer = (TransferType)m_cbTransfer.SelectedIndex;
            previewOpr.SafeZ = m_numSafeZ.Value;
            previewOpr.BufferDistance = m_numDistance.Value;

            previewOpr.ApproachLength = m_numLength1.Value;
            previewOpr.ApproachAngle = m_numAngle1.Value;
            previewOpr.ApproachAngle2 = m_numAngle12.Value;

            previewOpr.ApproachRadius = m_numArcRadius1.Value;
            previewOpr.ApproachArcAngle = m_numArcAngle1.Value;

            previewOpr.DepartingLength = m_numLength2.Value;
            previewOpr.DepartingAngle = m_numAngle2.Value;
            previewOpr.DepartingAngle2 = m_numAngle22.Value;

            previewOpr.DepartingRadius = m_numArcRadius2.Value;
            previewOpr.DepartingArcAngle = m_numArcAngle2.Value;

            previewOpr.UseMoveJForNonProcess = m_cbMoveJ.Checked;
            previewOpr.AddNonProcessAtBreakpoint = m_cbNonProcessMove.Checked;
           
            // A nonzero result is an error code, shown as text through ErrorsManager, and the
            // earlier preview is kept.
            int iRes=previewOpr.GenerateOperation();

            if (iRes != 0)
            {
                System.Windows.Forms.MessageBox.Show(ErrorsManager.GetTextOfError(iRes));
                return;
            }
            _previewer.Clear();

            // Translations are divided by 1000 before drawing; matFirst tracks the start point of
            // the next segment.
            PosInfoCollection PosInfoList = previewOpr.PosInfoList;
            Matrix4 matFirst = PosInfoList[0].RCSMat;
            // Counts drawn segments so that an arrow is added on segments 0, 20, 40 and so on: at
            // 20 it is reset to 0 and then incremented to 1.
            int iTmp = 0;
            // The index advances inside the body, by 1 for a line and by 2 for an arc, which uses
            // the next two points.
            for (int i = 0; i < PosInfoList.Count - 1; )
            {
                Color color = ToolPathPreview.GetLineColor(PosInfoList[i], PosInfoList[i + 1]);
                Matrix4 matPos4 = PosInfoList[i + 1].RCSMat;

                if (iTmp == 0 || iTmp == 20)
                {
                    _previewer.DrawArrow(matFirst.Translation /1000, matPos4.Translation / 1000, 1, color);
                    iTmp = 0;
                }

                // A CIRCULAR point is used as the arc's middle point and the point after it as the
                // end, so the arc runs from matFirst through both.
                if (PosInfoList[i + 1].MotionType == e_MotionType.CIRCULAR)
                {
                    color=ToolPathPreview.GetLineColor(PosInfoList[i+1],PosInfoList[i+2]);
                    Matrix4 matPos2=PosInfoList[i+1].RCSMat;
                    matPos4 = PosInfoList[i + 2].RCSMat;
                    _previewer.DrawArc(matFirst.Translation / 1000, matPos2.Translation / 1000, matPos4.Translation / 1000, 1, color);
                    i = i + 2;
                }
                else
                {
                   _previewer.DrawLine(matFirst.Translation / 1000, matPos4.Translation / 1000, 1, color);
                   i++;
                }
                // The end of each drawn segment becomes the start of the next one.
                matFirst = matPos4;
                iTmp++;
            }
            // Every graphic's matrix is premultiplied by the clone's WorkobjectMtx.
            foreach (TemporaryGraphic tmpG in _previewer._tgList)
            {
                tmpG.Matrix = previewOpr.WorkobjectMtx * tmpG.Matrix;
            }
            
            // When the geometry group has a container part, each graphic is moved into that part's
            // local frame through the inverse of its global matrix and then attached to it.
            Part Container = (previewOpr.GeomParent as GeometryGroup).GetGeomContainer();
            if (Container != null)
            {
                Matrix4 invtransformMat = (previewOpr.GeomParent as GeometryGroup).GetGeomContainer().Transform.GlobalMatrix.Inverse();
                foreach (TemporaryGraphic tmpG in _previewer._tgList)
                {
                    tmpG.Matrix = invtransformMat.Multiply(tmpG.Matrix);
                    tmpG.Attach(Container);
                }
            }
        }
        
    }
}
