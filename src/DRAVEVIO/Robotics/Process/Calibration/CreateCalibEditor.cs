/*
 * A tool window control for creating a calibration: the user names it, enters five point positions
 * and checks at least one work object, then Create builds a CCCalibration, adds it to the
 * collection and refreshes the explorer tree. A constructor flag selects one of two modes, listing
 * either robot-held or fixed work objects. In robot-held mode it also converts point values that
 * arrive outside the focused control. Init resets name, points, list and button after each Create
 * that passes the name check. Closing or hiding the window removes it from the environment.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;

// Application specific namespaces.
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Process.UIControls;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Calibration
{
    public class CreateCalibEditor : System.Windows.Forms.UserControl, DRAVEVIO.Robotics.Process.UIControls.IToolWindowCtrl
    {
        #region private members
        /// <summary>
        /// Tool window ids for the two modes; the close handler picks one by _robotHoldWobj.
        /// </summary>
        public const string kCalibrationCreateEditorIdRobotHoldWobj = "CalibrationCreateEditorIdRobotHoldWobj";
        public const string kCalibrationCreateEditorIdRobotHoldTool = "CalibrationCreateEditorIdRobotHoldTool";
        /// <summary>
        /// Mode flag set once by the constructor; it drives which work objects FillList keeps and
        /// whether point values are transformed.
        /// </summary>
        bool _robotHoldWobj = false;
        /// <summary>
        /// Fixed order pt1 to pt5, so control i fills CalibPoints[i] on Create.
        /// </summary>
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl[] _positionControls;
        /// <summary>
        /// The control that currently has focus; PositionControl_ValueChanged leaves its typed
        /// values untransformed.
        /// </summary>
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl _highlightPositionControl;
        CCCalibrationCollection _calibrationCollection;
        /// <summary>
        /// Kept parallel to the list box items, so a checked index in the list box is also the
        /// index of its work object here.
        /// </summary>
        List<RsWorkObject> _wobjList;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _gbName;
        private System.Windows.Forms.TextBox _tbName;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.GroupBox _positonZone;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl _pt3;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl _pt2;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl _pt1;
        private System.Windows.Forms.CheckedListBox _wobjListBox;
        private System.Windows.Forms.GroupBox _gbwobjs;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl _pt4;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl _pt5;
        public System.Windows.Forms.Button _btnCreate;

        #endregion

        #region constructor & initial
        public CreateCalibEditor(CCCalibrationCollection calibrationCollection , bool robotHoldWobj)
        {
            InitializeComponent();

            _gbName.Text = DRAVEVIO.Robotics.Process.App.Resources.Name;
            _positonZone.Text = DRAVEVIO.Robotics.Process.App.Resources.PointPosition;
            _gbwobjs.Text = DRAVEVIO.Robotics.Process.App.Resources.WorkObject;
            _btnCreate.Text = DRAVEVIO.Robotics.Process.App.Resources.Create;
            _btnClose.Text = DRAVEVIO.Robotics.Process.App.Resources.Close;
            _calibrationCollection = calibrationCollection;
            _robotHoldWobj = robotHoldWobj;

            Init();
        }

        private void Init()
        {
            // Proposes a fresh name with prefix "Calib", separator "_" and start number 1, asked
            // from the collection each time the form resets.
            _tbName.Text = _calibrationCollection.GetValidRapidName("Calib", "_", 1);

            _positionControls = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl[] { _pt1, _pt2, _pt3, _pt4, _pt5 };

            for (int i = 0; i < _positionControls.Length; i++)
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl positionControl = _positionControls[i];
                positionControl.LabelText = "CalibPoint" + (i + 1).ToString();
                // Zeroes each point without firing ValueChanged, so the reset never passes through
                // the robot-held transform.
                SetPositionControlValueWithoutEvent(positionControl, new Vector3());
            }
            _wobjList = new List<RsWorkObject>();
            FillList();
            // Create stays disabled until a work object is checked, since unchecked items are not
            // carried over by the refreshed list.
            _btnCreate.Enabled = false;
        }

        private void SetPositionControlValueWithoutEvent(DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl pc, DRAVEVIO.Robotics.Math.Vector3 value)
        {
            // Detaching and re-attaching the handler around the assignment stops the write from
            // raising ValueChanged again, which would otherwise loop when the handler itself
            // writes back a transformed value. The handler ends up attached exactly once.
            pc.ValueChanged -= PositionControl_ValueChanged;
            pc.Value = value;
            pc.ValueChanged += PositionControl_ValueChanged;
        }
        #endregion
        private void PositionControl_ValueChanged(object sender, EventArgs e)
        {
            if(_robotHoldWobj)
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl pc = sender as DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl;
                // Only values changed from outside the focused control are converted, such as ones
                // set while the user is not typing in it; values the user types keep their entered
                // coordinates.
                if (pc != _highlightPositionControl)
                {
                    Vector3 value = CalibrationHelper.TransformPointInWobj0RobotHold(pc.Value);
                    SetPositionControlValueWithoutEvent(pc, value);
                }
            }
        }

        private void _btnCreate_Click(object sender, EventArgs e)
        {
            CCCalibration calibration;
            // An invalid name disables Create and returns without resetting, so the typed name
            // stays for correction; the button re-enables on the next list selection change.
            if (!_calibrationCollection.IsValidRapidName(_tbName.Text))
            {
                MessageBox.Show("Invalid rapid name!", "Machining Plus", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                _btnCreate.Enabled = false;
                return;
            }
            try
            {
                // The calibration is added to the collection before its points are filled, and
                // each point gets its own valid name from the collection.
                StationEntity.GetWorkObject(DRAVEVIO.Robotics.RobotStudio.Stations.Station.ActiveStation.ActiveTask, "wobj0");
                calibration = new CCCalibration(_tbName.Text);
                _calibrationCollection.Add(calibration);
                for (int i = 0; i < _positionControls.Length; i++)
                {
                    calibration.CalibPoints[i] = new CCCalibPoint(_calibrationCollection.GetValidRapidName("CalibPoint", "_", 1));
                    calibration.CalibPoints[i].Position = _positionControls[i].Value;
                }
                calibration.WorkObjects = new List<RsWorkObject>();
                // CheckedIndices index both the list box and _wobjList, so each checked row maps
                // straight to its work object.
                foreach (int index in _wobjListBox.CheckedIndices)
                {
                    calibration.WorkObjects.Add(_wobjList[index]);
                }
                CalibrationExplorer.Instance.UpdateTreeView();
            }
            catch (Exception ex)
            {
                // Errors are logged rather than shown or rethrown, and the form is still reset
                // below.
                Logger.AddMessage(new DRAVEVIO.Robotics.RobotStudio.LogMessage(
                    "Create calibration failed: " + ex.ToString(),
                    DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error));
            }
            Init();
        }

        /// <summary>
        /// Bound to the list's SelectedIndexChanged; with CheckOnClick a click both selects and
        /// toggles an item. Create is enabled while at least one item is checked; the name is
        /// checked only at click time.
        /// </summary>
        private void EnableCreate(object sender, EventArgs e)
        {
            if (_wobjListBox.CheckedItems.Count > 0)
            {
                _btnCreate.Enabled = true;
            }
            else
                _btnCreate.Enabled = false;
        }
        /// <summary>
        /// Scans the station's attachments for one whose child is this work object and whose parent
        /// is a Part, returning the first match or null.
        /// </summary>
        private Part FindAttachedPartForWobj(RsWorkObject rw)
        {
            foreach (Attachment att in Station.ActiveStation.Attachments)
            {
                if (att.AttachmentParent != null && att.AttachmentChild != null)
                {
                    ProjectObject parent = att.AttachmentParent;
                    ProjectObject child = att.AttachmentChild;
                    if (child.Equals(rw) && parent as Part != null)
                    {
                        return parent as Part;
                    }
                }
            }
            return null;
        }

        private string GetWobjName(RsWorkObject wobj)
        {
            string strRtn = string.Empty;
            Part part = FindAttachedPartForWobj(wobj);
            if (part != null)
            {
                // E.g. work object W1 attached to part P is shown as "W1( Attacheded to:P; )";
                // unattached ones show their plain name.
                strRtn = wobj.Name + "( Attacheded to:" + part.Name + "; )";
            }
            else
            {
                strRtn = wobj.Name;
            }
            return strRtn;
        }

        /// <summary>
        /// Both lists are cleared together so they stay parallel. Work objects from every task are
        /// gathered, any named wobj0 in any letter case is dropped, and only those whose RobotHold
        /// matches the editor's mode are kept.
        /// </summary>
        private void FillList()
        {
            _wobjListBox.Items.Clear();
            _wobjList.Clear();
            List<RsTask> taskList = StationEntity.GetAllTasks();
            List<RsWorkObject> wobjList = new List<RsWorkObject>();
            if(_robotHoldWobj)
            {
                foreach (RsTask task in taskList)
                {
                    wobjList.AddRange(StationEntity.GetAllWorkObjects(task));
                }
                foreach (RsWorkObject wobj in wobjList)
                {
                    if (wobj.Name.ToLower() != "wobj0" && wobj.RobotHold)
                    {
                        _wobjListBox.Items.Add(GetWobjName(wobj));
                        _wobjList.Add(wobj);
                    }
                }
            }
            else
            {
                foreach (RsTask task in taskList)
                {
                    wobjList.AddRange(StationEntity.GetAllWorkObjects(task));
                }
                foreach (RsWorkObject wobj in wobjList)
                {
                    if (wobj.Name.ToLower() != "wobj0" && !wobj.RobotHold)
                    {
                        _wobjListBox.Items.Add(GetWobjName(wobj));
                        _wobjList.Add(wobj);
                    }
                }
            }
        }

        private void PositionControl_Enter(object sender, EventArgs e)
        {
            DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl pc = sender as DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl;
            // Recording the focused control lets ValueChanged tell user edits from outside
            // changes; the dark red background marks which point is being edited.
            _highlightPositionControl = pc;
            pc.BackColor = System.Drawing.Color.DarkRed;
        }

        private void PositionControl_Leave(object sender, EventArgs e)
        {
            Control pc = sender as DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl;
            // Clearing the field on leave means later changes to this control count as outside
            // changes again.
            _highlightPositionControl = null;
            pc.ResetBackColor();
            pc.ResetForeColor();
        }

        private void _btnClose_Click(object sender, EventArgs e)
        {
            // The id must match the one this window was registered under for the current mode, or
            // the search finds another window or none.
            string toolWindowText = _robotHoldWobj ? kCalibrationCreateEditorIdRobotHoldWobj : kCalibrationCreateEditorIdRobotHoldTool;
            ToolWindow tw = ToolWindowManager.SearchToolWindow(toolWindowText);
            DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows.Remove(tw);
        }
        #region Implement IToolWindowCtrl interface
        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            // Hiding the window removes it entirely, so it is not kept for reuse.
            DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows.Remove(tw);
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateCalibEditor));
            this._gbName = new System.Windows.Forms.GroupBox();
            this._tbName = new System.Windows.Forms.TextBox();
            this._btnCreate = new System.Windows.Forms.Button();
            this._btnClose = new System.Windows.Forms.Button();
            this._positonZone = new System.Windows.Forms.GroupBox();
            this._pt5 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this._pt4 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this._pt3 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this._pt2 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this._pt1 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this._gbwobjs = new System.Windows.Forms.GroupBox();
            this._wobjListBox = new System.Windows.Forms.CheckedListBox();
            this._gbName.SuspendLayout();
            this._positonZone.SuspendLayout();
            this._gbwobjs.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gbName
            // 
            resources.ApplyResources(this._gbName, "_gbName");
            this._gbName.Controls.Add(this._tbName);
            this._gbName.Name = "_gbName";
            this._gbName.TabStop = false;
            // 
            // _tbName
            // 
            resources.ApplyResources(this._tbName, "_tbName");
            this._tbName.Name = "_tbName";
            // 
            // _btnCreate
            // 
            resources.ApplyResources(this._btnCreate, "_btnCreate");
            this._btnCreate.Name = "_btnCreate";
            this._btnCreate.UseVisualStyleBackColor = true;
            this._btnCreate.Click += new System.EventHandler(this._btnCreate_Click);
            // 
            // _btnClose
            // 
            resources.ApplyResources(this._btnClose, "_btnClose");
            this._btnClose.Name = "_btnClose";
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
            // 
            // _positonZone
            // 
            resources.ApplyResources(this._positonZone, "_positonZone");
            this._positonZone.Controls.Add(this._pt5);
            this._positonZone.Controls.Add(this._pt4);
            this._positonZone.Controls.Add(this._pt3);
            this._positonZone.Controls.Add(this._pt2);
            this._positonZone.Controls.Add(this._pt1);
            this._positonZone.Name = "_positonZone";
            this._positonZone.TabStop = false;
            // 
            // _pt5
            // 
            resources.ApplyResources(this._pt5, "_pt5");
            this._pt5.ErrorProviderControl = null;
            this._pt5.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this._pt5.Name = "_pt5";
            this._pt5.NumTextBoxes = 3;
            this._pt5.ReadOnly = false;
            this._pt5.RefCoordSys = null;
            this._pt5.ShowLabel = true;
            this._pt5.VerticalLayout = false;
            this._pt5.ValueChanged += new System.EventHandler(this.PositionControl_ValueChanged);
            this._pt5.Enter += PositionControl_Enter;
            this._pt5.Leave += PositionControl_Leave;
            // 
            // _pt4
            // 
            resources.ApplyResources(this._pt4, "_pt4");
            this._pt4.ErrorProviderControl = null;
            this._pt4.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this._pt4.Name = "_pt4";
            this._pt4.NumTextBoxes = 3;
            this._pt4.ReadOnly = false;
            this._pt4.RefCoordSys = null;
            this._pt4.ShowLabel = true;
            this._pt4.VerticalLayout = false;
            this._pt4.ValueChanged += new System.EventHandler(this.PositionControl_ValueChanged);
            this._pt4.Enter += PositionControl_Enter;
            this._pt4.Leave += PositionControl_Leave;
            // 
            // _pt3
            // 
            resources.ApplyResources(this._pt3, "_pt3");
            this._pt3.ErrorProviderControl = null;
            this._pt3.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this._pt3.Name = "_pt3";
            this._pt3.NumTextBoxes = 3;
            this._pt3.ReadOnly = false;
            this._pt3.RefCoordSys = null;
            this._pt3.ShowLabel = true;
            this._pt3.VerticalLayout = false;
            this._pt3.ValueChanged += new System.EventHandler(this.PositionControl_ValueChanged);
            this._pt3.Enter += PositionControl_Enter;
            this._pt3.Leave += PositionControl_Leave;
            // 
            // _pt2
            // 
            resources.ApplyResources(this._pt2, "_pt2");
            this._pt2.ErrorProviderControl = null;
            this._pt2.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this._pt2.Name = "_pt2";
            this._pt2.NumTextBoxes = 3;
            this._pt2.ReadOnly = false;
            this._pt2.RefCoordSys = null;
            this._pt2.ShowLabel = true;
            this._pt2.VerticalLayout = false;
            this._pt2.ValueChanged += new System.EventHandler(this.PositionControl_ValueChanged);
            this._pt2.Enter += PositionControl_Enter;
            this._pt2.Leave += PositionControl_Leave;
            // 
            // _pt1
            // 
            resources.ApplyResources(this._pt1, "_pt1");
            this._pt1.ErrorProviderControl = null;
            this._pt1.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this._pt1.Name = "_pt1";
            this._pt1.NumTextBoxes = 3;
            this._pt1.ReadOnly = false;
            this._pt1.RefCoordSys = null;
            this._pt1.ShowLabel = true;
            this._pt1.VerticalLayout = false;
            this._pt1.ValueChanged += new System.EventHandler(this.PositionControl_ValueChanged);
            this._pt1.Enter += PositionControl_Enter;
            this._pt1.Leave += PositionControl_Leave;
            // 
            // _gbwobjs
            // 
            resources.ApplyResources(this._gbwobjs, "_gbwobjs");
            this._gbwobjs.Controls.Add(this._wobjListBox);
            this._gbwobjs.Name = "_gbwobjs";
            this._gbwobjs.TabStop = false;
            // 
            // _wobjListBox
            // 
            resources.ApplyResources(this._wobjListBox, "_wobjListBox");
            this._wobjListBox.CheckOnClick = true;
            this._wobjListBox.FormattingEnabled = true;
            this._wobjListBox.Name = "_wobjListBox";
            this._wobjListBox.SelectedIndexChanged += new System.EventHandler(this.EnableCreate);
            // 
            // CreateCalibEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScrollMinSize = this.Size;
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._btnCreate);
            this.Controls.Add(this._gbwobjs);
            this.Controls.Add(this._positonZone);
            this.Controls.Add(this._gbName);
            this.Name = "CreateCalibEditor";
            this._gbName.ResumeLayout(false);
            this._gbName.PerformLayout();
            this._positonZone.ResumeLayout(false);
            this._gbwobjs.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
