using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    /// <summary>
    /// Demonstrates the basic form of common user user control.
    /// </summary>
    public class UCBase : UserControl
    {
        #region Fields
        /// <summary>
        /// Parameters of delegates for showing states of Undo.
        /// </summary>
        public EventArgs UndoEventData = null;
        /// <summary>
        /// Identifies the user control is active or inactive.
        /// </summary>
        protected bool _ucActivated = false;
        /// <summary>
        /// Identifies the control is allowed to be redrawn.
        /// </summary>
        protected bool _blockEventFlag = false;
        /// <summary>
        /// Make a backup of scenery before recovering.
        /// </summary>
        private bool _tempBlockEventFlag = false;
        /// <summary>
        /// Identifies if it is being dirty or clean.
        /// </summary>
        private bool m_ucDataChanged = false;
        /// <summary>
        /// Identifies the current type of controller.
        /// </summary>
        private string _controlHeaderText = String.Empty;
        /// <summary>
        /// The url of the help interface that is developed by CHM.
        /// </summary>
        private string m_helpTopic = String.Empty;
        /// <summary>
        /// Identifies the consistency of informations between user interfaces and program files.
        /// </summary>
        protected string m_undoStepName = String.Empty;
        /// <summary>
        /// Reference to the robot or the tool instance with the right of operating. 
        /// </summary>
        private object m_parentObject = null;
        /// <summary>
        /// Identifies the status of enabling picking.
        /// </summary>
        protected bool _GraphicPickModeActive = false;
        /// <summary>
        /// Identifies the panel is forbidden to be set as SelectedProject.
        /// </summary>
        protected bool _programmTreeViewSelectedNodeChange = false;
        /// <summary>
        /// Identifies whether a copy of the data is used for editing.
        /// </summary>
        public bool UseCopyForEditing = true;
        #endregion
        #region GUIActions prototypes

        /// <summary>
        /// 
        /// Represents the method that is invoked when handling message of pressing Ok butoon on the toolbar.
        /// </summary>
        public virtual event EventHandler OKPressed;
        /// <summary>
        /// Represents the method that is invoked when handling message of pressing Apply butoon on the toolbar.
        /// </summary>
        public virtual event EventHandler ApplyPressed;
        /// <summary>
        /// Represents the method that is invoked when handling message of pressing Cancle butoon on the toolbar.
        /// </summary>
        public virtual event EventHandler CancelPressed;
        /// <summary>
        /// Represents the method that is invoked when handling message of pressing Ok butoon on the toolbar.
        /// </summary>
        public virtual event CommonUCEventEnabled OKEnabled;
        /// <summary>
        /// Represents the method that is invoked when handling message of pressing Apply butoon on the toolbar.
        /// </summary>
        public virtual event CommonUCEventEnabled ApplyEnabled;
        /// <summary>
        /// Represents the method that is invoked when handling message of undoing a step.
        /// </summary>
        public virtual event CommonUCEventUndo UndoHandler;
        #endregion
        #region Union delegaates and events of common user controls.

        /// <summary>
        /// Prototype of delegates for handling events occured when Apply or Ok buttons are being pressed.
        /// 
        /// </summary>
        /// <param name="sender">object reference of the caller.</param>
        /// <param name="enable">Identifies if palying the consequent command or not.</param>
        public delegate void CommonUCEventEnabled(object sender, bool enable);
        /// <summary>
        /// Prototype of delegates for handling events occured when some matters about Undo happened.
        /// 
        /// </summary>
        /// <param name="sender">object reference of the caller.</param>
        /// <param name="e">Useless parameters now.</param>
        public delegate void CommonUCEventUndo(object sender, EventArgs e);
        /// <summary>
        /// Prototype of delegates for handling events occured when contact datas changed.
        /// </summary>
        /// <param name="sender">the source that invoke the event.</param>
        /// <param name="enable">Identifies whether the event will happen or not.</param>
        public delegate void UCBaseDataChangedEvent(object sender, Boolean enable);
        /// <summary>
        /// Represents the method that is invoked when handling events about contact datas change.
        /// </summary>
        public event UCBaseDataChangedEvent DataChanged;
        #endregion

        /// <summary>
        /// Sets the data changed event back to temp status.
        /// </summary>
        protected void BlockEventFlagBackup()
        {
            // Save and restore the block flag around work that sets it, so the previous state
            // comes back afterwards instead of being forced to false.
            _tempBlockEventFlag = _blockEventFlag;
        }

        /// <summary>
        /// Remain the specified status of data changed event.
        /// </summary>
        protected void BlockEventFlagRestore()
        {
            _blockEventFlag = _tempBlockEventFlag;
        }


        #region Properties
        /// <summary>
        /// Gets or sets if the control is dirty or not.
        /// 
        /// </summary>
        public bool UcDataChanged
        {
            get { return m_ucDataChanged; }
            set { m_ucDataChanged = value; }
        }

        /// <summary>
        /// Exposes a event of control header text changed to be used outside.
        /// </summary>
        public event EventHandler ControlHeaderTextChanged;
        /// <summary>
        /// Gets or sets the type of the controller.
        /// </summary>
        public string ControlHeaderText
        {
            get { return _controlHeaderText; }
            set
            {
                _controlHeaderText = value;
                if (this.ControlHeaderTextChanged != null)
                {
                    // Raised with null event arguments; handlers must not read them.
                    ControlHeaderTextChanged(this, null);
                }
            }
        }
        private bool _controlVisibleFlag = true;
        /// <summary>
        /// 
        /// Gets or sets if the controller is visible.
        /// </summary>
        public bool ControlVisibleFlag
        {
            get { return _controlVisibleFlag; }
            set { _controlVisibleFlag = value; }
        }
        /// <summary>
        /// 
        /// Gets or sets the last Window size of the control.
        /// </summary>
        public virtual Size LastWindowSize
        {
            // The base class stores nothing, always returning an empty size and ignoring writes,
            // so RememberLastWindowSize has no effect unless this is overridden.
            get { return new Size(0, 0); }
            set { return; }
        }
        /// <summary>
        /// Gets or sets the last position of the control.
        /// A Possible implementation might compare the distance between the top
        /// of the user control and the old factor point of the user control.
        /// </summary>
        public virtual Point LastWindowPosition
        {
            // Same as LastWindowSize: always returns the origin and ignores writes unless
            // overridden.
            get { return new Point(); }
            set { return; }
        }
        private bool m_ucSizable = true;
        /// <summary>
        /// 
        /// Gets or sets if the control is sizable.
        /// </summary>
        public bool UcSizable
        {
            get { return m_ucSizable; }
            set { m_ucSizable = value; }
        }
        /// <summary>
        /// Gets or sets the chm document of help interface. 
        /// </summary>
        public string HelpTopic
        {
            get { return m_helpTopic; }
            set { m_helpTopic = value; }
        }
        /// <summary>
        /// 
        /// Gets or sets the name of the undo step. 
        /// </summary>
        public virtual string UndoStepName
        {
            get { return m_undoStepName; }
            set { m_undoStepName = value; }
        }
        /// <summary>
        /// Gets or sets the reference to the robot or the tool instance with the right of operating. 
        /// </summary>
        public object ParentObject
        {
            get { return m_parentObject; }
            set { m_parentObject = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UCBase"/> class.
        /// </summary>
        public UCBase()
        {

        }
        #endregion
        #region Methods
        #region Methods to update datas to or from the control

        /// <summary>
        /// Updates variables from controls .
        /// </summary>
        public virtual void UpdateDataFromControls()
        {

        }

        /// <summary>
        /// Executes only changes in the robot target.
        /// </summary>
        public virtual void Apply()
        {
            // Apply only copies control values into data; subclasses that override it must call
            // this or do the copy themselves.
            UpdateDataFromControls();
        }

        /// <summary>
        /// Updates current variables to controls.
        /// </summary>
        public virtual void UpdateDataToControls()
        {
            // Ends any event blocking once the controls have been refilled, so later edits raise
            // events again.
            _blockEventFlag = false;
        }

        /// <summary>
        /// Validates current datas in the user control.
        /// </summary>
        /// <param name="errorInfo">Output parameter for trapping error message </param>
        /// <returns>If no error, return true,otherwise return false.</returns>
        public virtual bool ValidateCurrentUC(out string errorInfo)
        {
            bool result = true;
            errorInfo = String.Empty;
            return result;
        }
        /// <summary>
        /// Restores the size of the control when this loses its focus.
        /// </summary>
        public virtual void RememberLastWindowSize()
        {
            this.LastWindowSize = this.Size;
        }

        /// <summary>
        /// 
        /// Installs necessary configuration .
        /// </summary>
        public virtual void ActivateControl()
        {
            this.Text = this.ControlHeaderText;
            _ucActivated = true;
        }
        /// <summary>
        /// 
        /// Uninstalls necessary configuration and prepares for being disposed.
        /// </summary>
        public virtual void DeactivateControl()
        {
            _ucActivated = false;
            // Deactivation always unsubscribes from graphic picking, so a deactivated panel gets
            // no pick events.
            DisableGraphicPick();
        }

        /// <summary>
        /// Enable to pick buttons on graphic views of robot scenery.
        /// </summary>
        public virtual void EnableGraphicPick()
        {
            // The flag stops a second subscription, which would make the handler run twice per
            // pick.
            if (!_GraphicPickModeActive)
            {
                GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                _GraphicPickModeActive = true;
            }
        }


        /// <summary>
        /// Disable to pick buttons on graphic views of robot scenery.
        /// </summary>
        public virtual void DisableGraphicPick()
        {
            if (this._GraphicPickModeActive)
            {
                // Removing with a new delegate instance still works because delegates for the same
                // method and target compare equal.
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                this._GraphicPickModeActive = false;
            }
        }

        /// <summary>
        /// Handles events which status were changed when buttons were picked  from graphic view of robot scenery.
        /// </summary>
        /// <param name="sender">the source with the status picked.</param>
        /// <param name="e">States of robot scenery with picked or not.</param>
        protected virtual void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {

        }

        /// <summary>
        /// Handles events which selected object has been changed.
        /// </summary>
        /// <param name="sender">the source that invoke the event.</param>
        /// <param name="e">parameters of parent class.</param>
        /// <remarks>Overrided in the implentation class.</remarks>
        protected virtual void ProgrammingTWContainer_SelectedObjectChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Handles events occured when current object has been removed from robot scenery.
        /// </summary>
        /// <param name="sender"> the source that invoke the event.</param>
        /// <param name="e">related argumens on removing object.</param>
        /// <remarks>Overrided in the implentation class.</remarks>
        protected virtual void m_refObject_ObjectRemoved(object sender, EventArgs e)
        {
            // Deactivate first so picking stops before listeners react; Cancel and Close both
            // raise CancelPressed, so listeners receive it twice.
            DeactivateControl();
            SendDataChanged(false);
            SendCancelPressed();
            SendClosePressed();
        }
        #endregion
        #region Methods for sending buttons events

        /// <summary>
        /// Invoke the delegate of pressing Ok Button on toolbar.
        /// </summary>
        public virtual void SendOKPressed()
        {
            if (OKPressed != null)
            {
                OKPressed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Invoke the delegate of pressing Apply Button on toolbar.
        /// </summary>
        public virtual void SendApplyPressed()
        {
            if (ApplyPressed != null)
            {
                ApplyPressed(this, new EventArgs());
            }
        }
        /// <summary>
        /// Invoke the delegate of pressing Cancel Button on toolbar.
        /// </summary>
        public virtual void SendCancelPressed()
        {
            if (CancelPressed != null)
            {
                CancelPressed(this, new EventArgs());
            }
        }
        /// <summary>
        /// Invoke the delegate of pressing Close Button on toolbar.
        /// </summary>
        public virtual void SendClosePressed()
        {
            // Close has no event of its own and raises CancelPressed, so Close and Cancel cannot
            // be told apart by listeners.
            if (CancelPressed != null)
            {
                CancelPressed(this, new EventArgs());
            }
        }
        /// <summary>
        /// Invoke the delegate dealing with enabling Ok Button.
        /// </summary>
        /// <param name="enable">Identifies if current step will be sent to executing command or not.</param>
        protected virtual void SendOKEnabled(bool enable)
        {
            if (OKEnabled != null)
            {
                OKEnabled(this, enable);
            }
        }
        /// <summary>
        /// Invoke the delegate dealing with enabling Apply Button.
        /// </summary>
        /// <param name="enable">Identifies if current step will be sent to executing command or not.</param>
        protected virtual void SendApplyEnabled(bool enable)
        {
            if (ApplyEnabled != null)
            {
                ApplyEnabled(this, enable);
            }
        }
        /// <summary>
        /// Invoke the delegate dealing with status of Undo step.
        /// </summary>
        protected virtual void SendUndoHandler()
        {
            if (UndoHandler != null)
            {
                // Passes UndoEventData as the arguments, which is null unless a caller sets it.
                UndoHandler(this, UndoEventData);
            }
        }
        /// <summary>
        /// Invoke the delegate dealing with  data changing event.
        /// </summary>
        /// <param name="enable">Identifies if the event will happen or not.</param>
        public void SendDataChanged(Boolean enable)
        {
            if (this is UCBase)
            {
                // The flag is stored before DataChanged is raised, so handlers that read
                // UcDataChanged see the new value.
                this.UcDataChanged = enable;
                if (DataChanged != null)
                {
                    DataChanged(this, enable);
                }
            }
        }
        #endregion
        #endregion
    }
}
