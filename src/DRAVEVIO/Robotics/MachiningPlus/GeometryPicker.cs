/*
 * Maintains a list of faces, all from the same part, that the user picks in the graphics view, and
 * hands them to ClickOK subscribers. Faces enter from three sources: the constructor's initial
 * list, single clicks through the static GraphicPicker.GraphicPick event, and multi-object or
 * rectangle selections detected through the RobotStudio selection's ObjectAdded event plus a 200
 * ms polling timer. _selObjects and the list box items are kept index-aligned: AddFace and
 * RemoveFace change both together and switch highlighting. BeforeShowToolWindow subscribes to
 * ObjectAdded and AfterHideToolWindow removes both subscriptions, so the tool window host must
 * call them in pairs.
 */
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.PathEdit;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Tool-window content whose OK and Cancel buttons both un-highlight the faces, raise
    /// DialogClosed and hide the window named BtnSpecifyFace.
    /// </summary>
    public class GeometryPicker : UserControl, IToolWindowCtrl
    {
        #region local semantic

        private GeometryElementPreview _prev = new GeometryElementPreview();
        /// <summary>
        /// The active graphic control's picker, switched to face selection mode in the constructor.
        /// </summary>
        private GraphicPicker _picker;
        /// <summary>
        /// Item i here always corresponds to row i of m_lboxSelList, which lets list box indices
        /// address faces directly in the selection and delete handlers.
        /// </summary>
        private List<FaceWrapper> _selObjects = new List<FaceWrapper>();

        /// <summary>
        /// Backing delegate for ClickOK, invoked only from m_btnOK_Click with a fresh list of faces
        /// and false.
        /// </summary>
        private SelectCutAreaOKHandler ClickOKHandler;
        private EventHandler DialogClosedHandler;

        public event SelectCutAreaOKHandler ClickOK
        {
            add { this.ClickOKHandler += value; }
            remove { this.ClickOKHandler -= value; }
        }

        public event EventHandler DialogClosed
        {
            add { this.DialogClosedHandler += value; }
            remove { this.DialogClosedHandler -= value; }
        }
        #endregion

        #region construct & initialize function

        /// <summary>
        /// The static GraphicPick subscription made here is removed only in AfterHideToolWindow.
        /// Initial faces are added without the duplicate and same-part checks that picked faces go
        /// through.
        /// </summary>
        public GeometryPicker(List<Face> originalSelList)
        {
            _picker = GraphicControl.ActiveGraphicControl.Picker;
            this._picker.SelectionMode = SelectionModes.Face;
            GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);

            InitializeComponent();
            m_grpFaces.Text = AppResources.SelectedFaces;
            this.m_btnOK.Text = AppResources.OK;
            this.m_btnCancel.Text = AppResources.Cancel;

            toolTip1.SetToolTip(m_pbInfo, AppResources.Tip_SupportRectangleSelection);
            toolTip1.SetToolTip(m_btnDel, AppResources.Tip_DeleteSelectedFace);
            toolTip1.SetToolTip(m_btnAll, AppResources.SelectAll);

            // Update face wrappers
            this.m_lboxSelList.Items.Clear();
            foreach (Face face in originalSelList)
            {
                AddFace(face);
            }
            RefreshNumLabel();
            m_lboxSelList.ClearSelected();
            // Marks every initial row as selected so the starting faces appear selected in the
            // list.
            for (int i = 0; i < m_lboxSelList.Items.Count; i++)
            {
                m_lboxSelList.SelectedIndices.Add(i);
            }

            m_btnAll.Image = ResManager.GetImage("_13_Select_all_items_in_list_28_28");
            m_btnDel.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");
            m_pbInfo.Image = ResManager.GetImage("info");
        }

        /// <summary>
        /// Adding new face wrapper to the listview
        /// </summary>
        /// <param name="face">target face object</param>
        private void AddFace(Face face)
        {
            // Highlighting is switched on for each face as it enters the list, and the display
            // name is appended so its row index matches its position in _selObjects.
            var newFace = new FaceWrapper(face);
            _selObjects.Add(newFace);
            newFace.Highlight = true;

            m_lboxSelList.Items.Add(newFace.DisplayName);
        }

        /// <summary>
        /// Callers removing several rows must pass indices from highest to lowest, because each
        /// removal shifts later rows up in both collections.
        /// </summary>
        private void RemoveFace(int index)
        {
            var target = _selObjects[index];
            target.Highlight = false;

            _selObjects.RemoveAt(index);
            m_lboxSelList.Items.RemoveAt(index);
        }

        /// <summary>
        /// Handles a single click in the graphics view; empty clicks, faces already listed and
        /// faces from another part are filtered out in that order.
        /// </summary>
        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            // The function will be called when the mouse click on empty space, so check it first.
            if (e.PickedObject == null)
                return;

            // Check whether the target has been selected already
            if (_selObjects.Exists(item => item.Face == e.PickedObject))
                return;

            // Add the new object to the list
            if (_isValidFace(e.PickedObject))
            {
                // The cast cannot give null here because _isValidFace has already confirmed the
                // object is a Face.
                AddFace(e.PickedObject as Face);
                RefreshNumLabel();
            }
            else
            {
                MessageBox.Show("You should select a face and all faces should belong to same part.");
            }
        }

        /// <summary>
        /// Compares only against the first listed face's Body.Parent, so every listed face shares
        /// that parent; with an empty list any face passes. Example: with faces of part A listed, a
        /// face whose body belongs to part B returns false.
        /// </summary>
        private bool _isValidFace(ProjectObject obj)
        {
            Face face = obj as Face;
            if (face == null)
            {
                return false;
            }
            // Check whether if the parents of the selected items are the same.
            if (_selObjects.Count > 0)
            {
                if (_selObjects[0].Face.Body.Parent != face.Body.Parent)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Shows the row count followed by the localized item word, e.g. "3 " plus
        /// AppResources.Item.
        /// </summary>
        private void RefreshNumLabel()
        {
            var count = m_lboxSelList.Items.Count;
            _numLabel.Text = count + " " + AppResources.Item;
        }

        /// <summary>
        /// Switches highlighting off on every listed face; both closing buttons call it before
        /// notifying subscribers.
        /// </summary>
        public void ResumeFaceColor()
        {
            foreach (FaceWrapper f in _selObjects)
            {
                f.Highlight = false;
            }
        }

        /// <summary>
        /// Switches highlighting back on for every listed face.
        /// </summary>
        public void HighlightFaces()
        {
            foreach (FaceWrapper f in _selObjects)
            {
                f.Highlight = true;
            }
        }

        #endregion

        #region Event handler

        /// <summary>
        /// Finish the selection and pass the selected faces to the subscribers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            ResumeFaceColor();

            if (this.ClickOKHandler != null)
                this.ClickOKHandler(_selObjects.Select(item => item.Face).ToList(), false);

            if (this.DialogClosedHandler != null)
                this.DialogClosedHandler(this, EventArgs.Empty);

            ToolWindowManager.Hide("BtnSpecifyFace");
        }

        /// <summary>
        /// Same closing steps as OK, but ClickOK subscribers are not called.
        /// </summary>
        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            ResumeFaceColor();

            if (this.DialogClosedHandler != null)
                this.DialogClosedHandler(this, EventArgs.Empty);

            ToolWindowManager.Hide("BtnSpecifyFace");
        }

        /// <summary>
        /// Mirrors the selected rows into the RobotStudio selection. Returns early on an empty list
        /// or no selected rows, leaving the graphic selection untouched. The faces added here raise
        /// ObjectAdded, but CheckSelection skips them because they are already listed.
        /// </summary>
        private void m_lboxSelList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_lboxSelList.Items.Count == 0 || m_lboxSelList.SelectedIndices.Count == 0)
            {
                return;
            }

            // update graphic selection
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();

            foreach (int index in m_lboxSelList.SelectedIndices)
            {
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(_selObjects[index].Face);
            }

            UIHelper.RefreshGraphicView();
        }

        /// <summary>
        /// Raises DialogClosed, removes both event subscriptions and clears the selection. Removing
        /// a newly created delegate still works because delegate equality compares target and
        /// method. The window is then removed from UIEnvironment.Windows.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(DRAVEVIO.Robotics.RobotStudio.Environment.ToolWindow tw)
        {
            if (this.DialogClosedHandler != null)
                this.DialogClosedHandler(this, EventArgs.Empty);

            DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicPicker.GraphicPick -= new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicPickEventHandler(this.GraphicPicker_GraphicPick);
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded -= new DRAVEVIO.Robotics.RobotStudio.SelectionEventHandler(this.SelectedObjects_ObjectAdded);
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();

            DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows.Remove((DRAVEVIO.Robotics.RobotStudio.Environment.Window)tw);
        }

        void IToolWindowCtrl.BeforeShowToolWindow(DRAVEVIO.Robotics.RobotStudio.Environment.ToolWindow tw)
        {
            // Subscribed here rather than in the constructor so that it pairs with the removal in
            // AfterHideToolWindow.
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded += new DRAVEVIO.Robotics.RobotStudio.SelectionEventHandler(this.SelectedObjects_ObjectAdded);
        }

        /// <summary>
        /// Non-null only while a selection check is pending; CheckSelection sets it back to null
        /// when it finishes.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Selection size seen at the previous tick, used to tell whether the selection is still
        /// growing.
        /// </summary>
        private int _selectedObjectsCount;
        /// <summary>
        /// ObjectAdded fires once per added object; only the first call starts the timer, and later
        /// calls are ignored while a check is pending.
        /// </summary>
        private void SelectedObjects_ObjectAdded(object sender, SelectionEventArgs e)
        {
            if (_timer == null)
            {
                _timer = new Timer();
                _timer.Interval = 200;
                _timer.Tick += CheckSelection;
                _timer.Start();
            }
        }

        /// <summary>
        /// Collect the faces of the RobotStudio selection once it stops growing (checked every 200ms)
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private void CheckSelection(object obj, EventArgs args)
        {
            Logger.AddMessage("Tick" + System.DateTime.Now.ToShortDateString());
            var count = DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Count;
            if (count > _selectedObjectsCount)
            {   // In case the mouse draging event has not been finished.
                // Stopping and starting again restarts the full 200 ms interval.
                _timer.Stop();
                _timer.Start();
                _selectedObjectsCount = count;
                return;
            }
            foreach (var po in DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects)
            {
                // Non-face objects and faces already listed are skipped; faces from another part
                // are dropped without the message box the click path shows.
                if (po is Face && !_selObjects.Exists(item => item.Face == po))
                {
                    var face = po as Face;
                    if (_isValidFace(face))
                        AddFace(face);
                }
            }
            RefreshNumLabel();
            _timer.Stop();
            // Clearing the field lets the next ObjectAdded create a new timer.
            _timer = null;
            _selectedObjectsCount = count;
        }

        private void m_lboxSelList_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // IndexFromPoint returns -1 when the cursor is below the last row, so the menu
                // only opens over an item.
                int index = m_lboxSelList.IndexFromPoint(e.Location);
                if (index != -1 && index >= 0)
                {
                    Point p = new Point();
                    p = m_lboxSelList.PointToScreen(e.Location);
                    m_contextMenu.Dock = DockStyle.Right;
                    m_contextMenu.Show(p);
                }
            }
        }

        /// <summary>
        /// Context-menu Delete; same removal steps as m_btnDel_Click but leaves no row selected
        /// afterwards.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_lboxSelList.SelectedIndices.Count == 0)
            {
                return;
            }

            // Indices are copied because RemoveFace changes the list box items while
            // SelectedIndices is being read.
            List<int> selListIndex = new List<int>();
            foreach (int item in m_lboxSelList.SelectedIndices)
            {
                selListIndex.Add(item);
            }
            selListIndex.Sort();

            // Removing from the highest index down keeps the lower indices valid. Example: rows 1
            // and 3 selected; removing 1 first would move the old row 3 to index 2.
            for (int i = selListIndex.Count - 1; i >= 0; i--)
            {
                RemoveFace(selListIndex[i]);
            }

            RefreshNumLabel();

            // Clear selection
            m_lboxSelList.SelectedIndices.Clear();
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
        }

        /// <summary>
        /// Selects every row; the resulting SelectedIndexChanged events mirror them into the
        /// graphic selection.
        /// </summary>
        private void m_btnAll_Click(object sender, EventArgs e)
        {
            if (m_lboxSelList.Items.Count == 0)
            {
                return;
            }

            m_lboxSelList.SelectedIndices.Clear();
            for (int i = 0; i < m_lboxSelList.Items.Count; i++)
            {
                m_lboxSelList.SelectedIndices.Add(i);
            }
        }

        /// <summary>
        /// Removes the selected rows, then selects the row nearest the first deleted one.
        /// </summary>
        private void m_btnDel_Click(object sender, EventArgs e)
        {
            if (m_lboxSelList.SelectedIndices.Count == 0)
            {
                return;
            }

            List<int> selListIndex = new List<int>();
            foreach (int item in m_lboxSelList.SelectedIndices)
            {
                selListIndex.Add(item);
            }
            selListIndex.Sort();

            for (int i = selListIndex.Count - 1; i >= 0; i--)
            {
                RemoveFace(selListIndex[i]);
            }

            RefreshNumLabel();

            // Clear selection
            m_lboxSelList.SelectedIndices.Clear();
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();

            // Example: 5 rows, delete 1 and 3, leaving 3 rows; 3 > 1, so row 1 is selected. Delete
            // rows 3 and 4 of 5: 3 > 3 is false, so row 2 is selected. Setting SelectedIndex
            // raises SelectedIndexChanged, which selects that face in the graphics view.
            if (m_lboxSelList.Items.Count > 0)
            {
                if (m_lboxSelList.Items.Count > selListIndex[0])
                {
                    m_lboxSelList.SelectedIndex = selListIndex[0];
                }
                else
                {
                    m_lboxSelList.SelectedIndex = selListIndex[0] - 1;
                }
            }
        }

        /// <summary>
        /// Delete key reuses the button handler; passing null is harmless because that handler
        /// never reads its arguments.
        /// </summary>
        private void m_lboxSelList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Delete selected objects.
                m_btnDel_Click(null, null);
            }
        }
        #endregion

        #region component designer variables

        /// <summary>
        /// Owns the tool tip and context menu so Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip m_contextMenu;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.GroupBox m_grpFaces;
        private System.Windows.Forms.Button m_btnAll;
        private System.Windows.Forms.Button m_btnDel;

        /// <summary>
        /// MultiExtended selection lets Shift and Ctrl build index sets, which the delete and sync
        /// handlers treat as sets.
        /// </summary>
        private System.Windows.Forms.ListBox m_lboxSelList;
        private System.Windows.Forms.Label _numLabel;
        private System.Windows.Forms.PictureBox m_pbInfo;
        #endregion

        #region Windows Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the constructor replaces the English Text values on the group box and
        /// buttons with localized resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_contextMenu = new ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_btnDel = new System.Windows.Forms.Button();
            this.m_btnAll = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_grpFaces = new System.Windows.Forms.GroupBox();
            this.m_pbInfo = new System.Windows.Forms.PictureBox();
            this._numLabel = new System.Windows.Forms.Label();
            this.m_lboxSelList = new System.Windows.Forms.ListBox();
            this.m_contextMenu.SuspendLayout();
            this.m_grpFaces.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.deleteToolStripMenuItem });
            this.m_contextMenu.Name = "m_contextMenu";
            this.m_contextMenu.Size = new System.Drawing.Size(108, 26);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // m_btnDel
            // 
            this.m_btnDel.AccessibleDescription = "_refreshListBox";
            this.m_btnDel.Location = new System.Drawing.Point(198, 205);
            this.m_btnDel.Name = "m_btnDel";
            this.m_btnDel.Size = new System.Drawing.Size(32, 32);
            this.m_btnDel.TabIndex = 4;
            this.m_btnDel.UseVisualStyleBackColor = true;
            this.m_btnDel.Click += new System.EventHandler(this.m_btnDel_Click);
            // 
            // m_btnAll
            // 
            this.m_btnAll.AccessibleDescription = "_refreshListBox";
            this.m_btnAll.Location = new System.Drawing.Point(166, 205);
            this.m_btnAll.Name = "m_btnAll";
            this.m_btnAll.Size = new System.Drawing.Size(32, 32);
            this.m_btnAll.TabIndex = 5;
            this.m_btnAll.UseVisualStyleBackColor = true;
            this.m_btnAll.Click += new System.EventHandler(this.m_btnAll_Click);
            // 
            // m_btnOK
            // 
            this.m_btnOK.AccessibleDescription = "_refreshListBox";
            this.m_btnOK.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.m_btnOK.Location = new System.Drawing.Point(83, 251);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.AccessibleDescription = "_refreshListBox";
            this.m_btnCancel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.m_btnCancel.Location = new System.Drawing.Point(161, 251);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 3;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_grpFaces
            // 
            this.m_grpFaces.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.m_grpFaces.Controls.Add(this.m_pbInfo);
            this.m_grpFaces.Controls.Add(this._numLabel);
            this.m_grpFaces.Controls.Add(this.m_btnAll);
            this.m_grpFaces.Controls.Add(this.m_btnDel);
            this.m_grpFaces.Controls.Add(this.m_lboxSelList);
            this.m_grpFaces.Location = new System.Drawing.Point(4, 2);
            this.m_grpFaces.Margin = new System.Windows.Forms.Padding(2);
            this.m_grpFaces.Name = "m_grpFaces";
            this.m_grpFaces.Padding = new System.Windows.Forms.Padding(2);
            this.m_grpFaces.Size = new System.Drawing.Size(234, 244);
            this.m_grpFaces.TabIndex = 4;
            this.m_grpFaces.TabStop = false;
            this.m_grpFaces.Text = "Selected Faces";
            // 
            // m_pbInfo
            // 
            this.m_pbInfo.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.m_pbInfo.Location = new System.Drawing.Point(134, 209);
            this.m_pbInfo.Name = "m_pbInfo";
            this.m_pbInfo.Size = new System.Drawing.Size(24, 24);
            this.m_pbInfo.SizeMode = ((PictureBoxSizeMode)(PictureBoxSizeMode.StretchImage));
            this.m_pbInfo.TabIndex = 7;
            this.m_pbInfo.TabStop = false;
            // 
            // _numLabel
            // 
            this._numLabel.AutoSize = true;
            this._numLabel.Location = new System.Drawing.Point(6, 211);
            this._numLabel.Name = "_numLabel";
            this._numLabel.Size = new System.Drawing.Size(35, 13);
            this._numLabel.TabIndex = 6;
            this._numLabel.Text = "0 item";
            // 
            // m_lboxSelList
            // 
            this.m_lboxSelList.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.m_lboxSelList.FormattingEnabled = true;
            this.m_lboxSelList.Location = new System.Drawing.Point(2, 15);
            this.m_lboxSelList.Name = "m_lboxSelList";
            this.m_lboxSelList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_lboxSelList.Size = new System.Drawing.Size(227, 186);
            this.m_lboxSelList.TabIndex = 1;
            this.m_lboxSelList.SelectedIndexChanged += new System.EventHandler(this.m_lboxSelList_SelectedIndexChanged);
            this.m_lboxSelList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_lboxSelList_KeyDown);
            this.m_lboxSelList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_lboxSelList_MouseUp);
            // 
            // GeometryPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_grpFaces);
            this.Name = "GeometryPicker";
            this.Size = new System.Drawing.Size(240, 280);
            this.m_contextMenu.ResumeLayout(false);
            this.m_grpFaces.ResumeLayout(false);
            this.m_grpFaces.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
