/*
 * Edits a private copy of the non-process move library, which holds approach and departing
 * templates, each with an ordered list of target poses. The combo box picks which collection is
 * shown, and the template list mirrors that collection row for row. Selecting a template fills the
 * target list, and selecting a target loads its pose into the position and orientation controls.
 * Edits in those controls are written straight back into the selected template and its list rows.
 * Programmatic selections fire the list views' change events, so each refresh cascades down to the
 * next level. Save publishes the copy as the application's temporary library and writes to the
 * user database path the templates whose names are absent from the system database.
 */
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Process.App;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
	public class UCNonprocessLibrary : UserControl, IUCContentOption
	{
        /// <summary>
        /// Working library that every edit goes into. It starts as a copy of the setup's temporary
        /// library and is replaced wholesale on import.
        /// </summary>
        private NPTLibrary _nptLib = null;
        /// <summary>
        /// Point into _nptLib's approach and depart collections. _init must rebind them whenever
        /// _nptLib is replaced, or edits would land in the discarded library.
        /// </summary>
        private DRAVEVIO.Robotics.MachiningApplication.NonProcessCollection _appCol = null;
        private DRAVEVIO.Robotics.MachiningApplication.NonProcessCollection _depCol = null;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox m_grp;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox m_comboType;
        private System.Windows.Forms.Button m_btnAddTem;
        private System.Windows.Forms.Button m_btnExport;
        private System.Windows.Forms.Button m_btnDelTem;
        private System.Windows.Forms.Button m_btnImport;
        private System.Windows.Forms.Button m_btnModify;
        private System.Windows.Forms.Button m_btnAddTarget;
        private PositionControl positionControl1;
        private OrientationControl orientationControl1;
        private System.Windows.Forms.Label m_lblOrientation;
        private System.Windows.Forms.ListView m_lvTemplates;
        private System.Windows.Forms.ColumnHeader _name;
        private System.Windows.Forms.ColumnHeader _number;
        private System.Windows.Forms.ColumnHeader _note;
        private System.Windows.Forms.Label m_lblPosition;
        private System.Windows.Forms.ListView m_lvTargets;
        private System.Windows.Forms.ColumnHeader number2;
        private System.Windows.Forms.ColumnHeader targetPosition;
        private System.Windows.Forms.ColumnHeader targetOrientation;
        private System.Windows.Forms.Button m_btnMoveUp;
        private System.Windows.Forms.Button m_btnMoveDown;
        private System.Windows.Forms.Button m_btnDelTarget;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox1;

        /// <summary>
        /// Wraps the orientation control in degrees. For example, a control value of π/2 reads back
        /// as 90, and setting 180 stores π.
        /// </summary>
        private Vector3 OrientationInDegree
        {
            //Control.Value sets to radians.
            get { return orientationControl1.Value * 180 / System.Math.PI; }
            set { orientationControl1.Value = value * System.Math.PI / 180; }
        }

        public UCNonprocessLibrary()
        {
            InitializeComponent();
            m_grp.Text = AppResources.NonProcessMoveLibrary;
            // Item positions must match _getCurrentCollection: index 0 is approach and index 1 is
            // departing.
            m_comboType.Items[0] = AppResources.Approach;
            m_comboType.Items[1] = AppResources.Departing;
            // The columns are in the order name, number, note. The designer swaps their display
            // order so "No." appears first, which is why index 1 gets the number header here.
            m_lvTemplates.Columns[1].Text = AppResources.No_;
            m_lvTemplates.Columns[0].Text = AppResources.Name;
            m_lvTargets.Columns[0].Text = AppResources.No_;
            m_lvTargets.Columns[1].Text = AppResources.Positionmm;
            m_lvTargets.Columns[2].Text = AppResources.Orientationdeg;
            m_lblPosition.Text = AppResources.Positionmm;
            m_lblOrientation.Text = AppResources.Orientationdeg;
            this.m_btnAddTem.Image = ResManager.GetImage("_12_Context_Menu_Insert_28_28");
            this.m_btnDelTem.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");
            this.m_btnExport.Image = ResManager.GetImage("_20_Template_Export_button_28_28");
            this.m_btnImport.Image = ResManager.GetImage("_21_Template_Import_button_28_28");
            this.m_btnAddTarget.Image = ResManager.GetImage("_12_Context_Menu_Insert_28_28");
            this.m_btnDelTarget.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");
            this.m_btnModify.Image = ResManager.GetImage("_08_Context_menu_Edit_28_28");
            this.m_btnMoveUp.Image = ResManager.GetImage("_14_Move_Up_28_28");
            this.m_btnMoveDown.Image = ResManager.GetImage("_15_Move_Down_28_28");
            //make a copy of the setup library. changes to it will not be reflected until setup is saved.
            _nptLib = CAMSetup.Instance.TempLib.Copy();
            // Runs after _nptLib is set so that the collection fields and lists reflect the copy.
            _init();
        }

        /// <summary>
        /// Rebinds the collections, then shows the approach collection. Setting SelectedIndex to 0
        /// fires the combo's change event only if the index actually changes, which is not the case
        /// on import. The explicit refresh that follows therefore covers that case.
        /// </summary>
        private void _init()
        {
            _appCol = _nptLib.ApproachCol;
            _depCol = _nptLib.DepartCol;

            m_comboType.SelectedIndex = 0;
            _refreshTemplateList();

            _updateSensitivity();
        }

        /// <summary>
        /// Starts with everything disabled and enables buttons only for the lists that have a
        /// selection. Move up and move down are enabled for any selected target; the first-row and
        /// last-row limits are checked in their click handlers.
        /// </summary>
        private void _updateSensitivity()
        {
            m_btnDelTem.Enabled = false;
            m_btnDelTarget.Enabled = false;
            m_btnMoveUp.Enabled = false;
            m_btnMoveDown.Enabled = false;
            if (m_lvTemplates.SelectedIndices.Count > 0)
                m_btnDelTem.Enabled = true;
            if (m_lvTargets.SelectedIndices.Count > 0)
            {
                m_btnDelTarget.Enabled = true;
                m_btnMoveUp.Enabled = true;
                m_btnMoveDown.Enabled = true;
            }
        }

        private void m_comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            _refreshTemplateList();
            _updateSensitivity();
        }

        /// <summary>
        /// Rebuilds the template rows from the current collection, so row i always corresponds to
        /// collection index i. Each row holds the name in column 0, the 1-based number in subitem 1
        /// and the note in subitem 2, whose column has zero width. Selecting row 0 fires the
        /// template selection event, which in turn fills the target list.
        /// </summary>
        private void _refreshTemplateList()
        {
            m_lvTemplates.Items.Clear();
            NonProcessCollection selectedCol = _getCurrentCollection();
            if (selectedCol == null || selectedCol.Count <= 0)
                return;
            for (int i = 0; i < selectedCol.Count; i++)
            {
                NonProcessTemplate tem = selectedCol[i];
                ListViewItem item = new ListViewItem(tem.Name);
                item.SubItems.Add((i + 1).ToString());
                item.SubItems.Add(tem.Note);
                m_lvTemplates.Items.Add(item);
            }
            if (m_lvTemplates.Items.Count > 0)
            {
                m_lvTemplates.SelectedIndices.Clear();
                m_lvTemplates.SelectedIndices.Add(0);
            }
        }

        private void m_lvTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            _refreshTargetList();
            _updateSensitivity();
        }

        /// <summary>
        /// e.Label is null when the edit is cancelled or leaves the text unchanged, so nothing is
        /// written then. e.Item indexes the collection directly because the rows mirror it.
        /// </summary>
        private void m_lvTemplates_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			if (e.Label != null)
			{
                NonProcessCollection curCol = _getCurrentCollection();
                curCol[e.Item].Name = e.Label;
			}
		}

        /// <summary>
        /// Shows the targets of the single selected template, or nothing when no template is
        /// selected. The index is range-checked against the collection before posList is read.
        /// Selecting row 0 then loads that target's pose into the edit controls.
        /// </summary>
        private void _refreshTargetList()
        {
            m_lvTargets.Items.Clear();
            if (m_lvTemplates.SelectedIndices.Count != 1)
                return;
            int index = m_lvTemplates.SelectedIndices[0];

            NonProcessCollection selectedCol = _getCurrentCollection();
            if (selectedCol != null && index >= 0 && index < selectedCol.Count)
            {
                NonProcessTemplate tmpl = selectedCol[index];
                for (int i = 0; i < tmpl.posList.Count; i++)
                {
                    ListViewItem item = _createItemForTarget(i, tmpl.posList[i]);
                    m_lvTargets.Items.Add(item);
                }
            }
            if (m_lvTargets.Items.Count > 0)
            {
                m_lvTargets.SelectedIndices.Clear();
                m_lvTargets.SelectedIndices.Add(0);
            }
        }

        /// <summary>
        /// Builds a target row with a 1-based number, the raw translation, and the ZYX Euler angles
        /// converted from radians to degrees. For example, an angle of π shows as 180.
        /// </summary>
        private ListViewItem _createItemForTarget(int index, Matrix4 mtx)
        {
            ListViewItem item = new ListViewItem((index + 1).ToString());
            item.SubItems.Add(mtx.Translation.ToString());
            item.SubItems.Add((mtx.EulerZYX * 180 / System.Math.PI).ToString());
            return item;
        }

        /// <summary>
        /// Returns null for any combo index other than 0 or 1, such as -1 before the first
        /// selection.
        /// </summary>
        private NonProcessCollection _getCurrentCollection()
        {
            if (m_comboType.SelectedIndex == 0)
            {
                return _appCol;
            }
            else if (m_comboType.SelectedIndex == 1)
                return _depCol;
            else
                return null;
        }

        private void m_lvTargets_SelectedIndexChanged(object sender, EventArgs e)
        {
            _refreshTargetParam();
            _updateSensitivity();
        }

        /// <summary>
        /// Raised while _refreshTargetParam loads values into the controls. This keeps the
        /// controls' ValueChanged handlers from writing those values straight back into the
        /// template.
        /// </summary>
        private bool lockParam = false;

        /// <summary>
        /// Given the selected target, update pos and orientation on page.
        /// </summary>
        private void _refreshTargetParam()
        {
            // Requires exactly one selected template and one selected target. Both indices are
            // range-checked against the model before it is read.
            if (m_lvTargets.SelectedIndices.Count != 1 || m_lvTemplates.SelectedIndices.Count != 1)
                return;
            int index = m_lvTemplates.SelectedIndices[0];
            int targetIndex = m_lvTargets.SelectedIndices[0];

            NonProcessCollection col = _getCurrentCollection();
            if (col == null || col.Count == 0 || index >= col.Count || index < 0)
                return;
            NonProcessTemplate tem = col[index];
            if (targetIndex < 0 || targetIndex >= tem.posList.Count)
                return;
            lockParam = true;
            Matrix4 mtx = col[index].posList[targetIndex];
            // The control holds the stored translation divided by 1000, and the write-back
            // handlers multiply by 1000 again. For example, a translation of 250 appears as 0.25
            // and is stored back as 250. Orientation is passed through unchanged in radians.
            positionControl1.Value = mtx.Translation / 1000;
            orientationControl1.Value = mtx.EulerZYX;
            textBox1.Text = tem.Note;
            lockParam = false;
        }

        /// <summary>
        /// Each of the three handlers sends the full note, position and orientation, because
        /// _setTemplateParam rebuilds the whole target matrix from them.
        /// </summary>
        private void positionControl1_ValueChanged(object sender, EventArgs e)
        {
            if (lockParam)
                return;
            _setTemplateParam(textBox1.Text, positionControl1.Value * 1000, orientationControl1.Value);
        }

        private void orientationControl1_ValueChanged(object sender, EventArgs e)
        {
            if (lockParam)
                return;
            _setTemplateParam(textBox1.Text, positionControl1.Value * 1000, orientationControl1.Value);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (lockParam)
                return;
            _setTemplateParam(textBox1.Text, positionControl1.Value * 1000, orientationControl1.Value);
        }

        /// <summary>
        /// Set selected target's value as how it shows in parameter page
        /// </summary>
        private void _setTemplateParam(string note, Vector3 pos, Vector3 ori)
        {
            // Uses the same selection and range checks as _refreshTargetParam, so edits made with
            // nothing selected are dropped.
            if (m_lvTargets.SelectedIndices.Count != 1 || m_lvTemplates.SelectedIndices.Count != 1)
                return;
            int index = m_lvTemplates.SelectedIndices[0];
            int targetIndex = m_lvTargets.SelectedIndices[0];

            NonProcessCollection col = _getCurrentCollection();
            if (col == null || col.Count == 0 || index >= col.Count || index < 0)
                return;
            NonProcessTemplate tem = col[index];
            if (targetIndex < 0 || targetIndex >= tem.posList.Count)
                return;
            // Replaces the stored matrix rather than modifying it, with pos already scaled back by
            // 1000 and ori in radians.
            Matrix4 mtx = new Matrix4(pos, ori);
            tem.posList[targetIndex] = mtx;
            tem.Note = note;

            // Refreshes the note in subitem 2 by removing it and re-appending the new one, which
            // lands at the same position.
            ListViewItem templateItem = m_lvTemplates.Items[index];
            templateItem.SubItems.RemoveAt(2);
            templateItem.SubItems.Add(tem.Note);
            ListViewItem targItem = m_lvTargets.Items[targetIndex];
            // Subitems are removed from the highest index down, so index 1 is still valid after
            // index 2 is gone. Position and orientation (converted to degrees) are then appended
            // in column order.
            targItem.SubItems.RemoveAt(2);
            targItem.SubItems.RemoveAt(1);
            targItem.SubItems.Add(pos.ToString());
            targItem.SubItems.Add((ori * 180 / System.Math.PI).ToString());
        }

        /// <summary>
        /// Add a new target to current Template, copy from selected item if any, or initialize otherwise.
        /// </summary>
        private void m_btnAddTarget_Click(object sender, EventArgs e)
        {
            //copy the value
            Matrix4 mtx = Matrix4.Identity;
            // Does nothing unless exactly one template is selected. When a target is selected, the
            // new target copies its matrix; otherwise it starts as the identity matrix.
            if (m_lvTemplates.SelectedIndices.Count != 1)
                return;
            NonProcessCollection col = _getCurrentCollection();
            NonProcessTemplate tem = col[m_lvTemplates.SelectedIndices[0]];
            if (m_lvTargets.SelectedIndices.Count == 1)
            {
                mtx = tem.posList[m_lvTargets.SelectedIndices[0]];
            }
            // Appends the target to the model and the list at the same index. Selecting the new
            // row then loads its pose into the edit controls.
            tem.posList.Add(mtx);
            //update UI
            ListViewItem item = _createItemForTarget(tem.posList.Count - 1, mtx);
            m_lvTargets.Items.Add(item);
            m_lvTargets.SelectedIndices.Clear();
            m_lvTargets.SelectedIndices.Add(m_lvTargets.Items.Count - 1);
        }

        /// <summary>
        /// Deletes the selected target from both the template and the list at the same index, then
        /// renumbers the remaining rows.
        /// </summary>
        private void m_btnDelTarget_Click(object sender, EventArgs e)
        {
            if (m_lvTemplates.SelectedIndices.Count != 1)
                return;
            NonProcessCollection col = _getCurrentCollection();
            NonProcessTemplate tem = col[m_lvTemplates.SelectedIndices[0]];

            if (m_lvTargets.SelectedIndices.Count != 1)
                return; 
            int deleteIndex = m_lvTargets.SelectedIndices[0];

            tem.posList.RemoveAt(m_lvTargets.SelectedIndices[0]);
            m_lvTargets.Items.RemoveAt(m_lvTargets.SelectedIndices[0]);
            //update index number
            for (int i = 0; i < m_lvTargets.Items.Count; i++)
            {
                // Replaces each row's first column with its new 1-based number, so numbers stay
                // consecutive after the removal.
                m_lvTargets.Items[i].SubItems.RemoveAt(0);
                ListViewItem.ListViewSubItem subitem = new ListViewItem.ListViewSubItem(m_lvTargets.Items[i], (i + 1).ToString());
                m_lvTargets.Items[i].SubItems.Insert(0, subitem);
            }
            if (m_lvTargets.Items.Count <= 0) 
                return;
            m_lvTargets.SelectedIndices.Clear();
            // Selects the row above the deleted one, or row 0 when the first row was deleted. For
            // example, deleting index 3 of 5 leaves 4 rows and selects index 2. The bound check
            // always holds when deleteIndex is above 0.
            if (deleteIndex > 0 && deleteIndex - 1 < m_lvTargets.Items.Count)
                m_lvTargets.SelectedIndices.Add(deleteIndex - 1);
            else
                m_lvTargets.SelectedIndices.Add(0);
        }

        /// <summary>
        /// Swaps the selected target with the one above it in the model, then moves the list row to
        /// match. The first row cannot move up.
        /// </summary>
        private void m_btnMoveUp_Click(object sender, EventArgs e)
        {
            if (m_lvTemplates.SelectedIndices.Count != 1)
                return;
            NonProcessCollection col = _getCurrentCollection();
            NonProcessTemplate tem = col[m_lvTemplates.SelectedIndices[0]];

            if (m_lvTargets.SelectedIndices.Count != 1 || m_lvTargets.SelectedIndices[0] <= 0)
                return;
            //update list 
            Matrix4 mtx = tem.posList[m_lvTargets.SelectedIndices[0] - 1];
            // The three-step swap goes through mtx, so neither pose is lost.
            tem.posList[m_lvTargets.SelectedIndices[0] - 1] = tem.posList[m_lvTargets.SelectedIndices[0]];
            tem.posList[m_lvTargets.SelectedIndices[0]] = mtx;
            //update UI
            int newIndex = m_lvTargets.SelectedIndices[0];
            ListViewItem item = m_lvTargets.Items[newIndex];
            m_lvTargets.Items.Remove(item);
            m_lvTargets.Items.Insert(newIndex - 1, item);
            //update UI-showing index number
            ListViewItem.ListViewSubItem subitem = item.SubItems[0];
            // After the row moves, the number cells are exchanged with the neighbour now at
            // newIndex so numbering follows row order. For example, moving row 2 (No. 3) up gives
            // row 1 "2" and row 2 "3".
            item.SubItems[0] = m_lvTargets.Items[newIndex].SubItems[0];
            m_lvTargets.Items[newIndex].SubItems[0] = subitem;

            m_lvTargets.SelectedIndices.Clear();
            // Keeps the moved target selected in its new position, which reloads its pose.
            m_lvTargets.SelectedIndices.Add(newIndex - 1);
        }

        /// <summary>
        /// Mirror of move up: swaps the selected target with the one below it. The last row cannot
        /// move down.
        /// </summary>
        private void m_btnMoveDown_Click(object sender, EventArgs e)
        {
            if (m_lvTemplates.SelectedIndices.Count != 1)
                return;
            NonProcessCollection col = _getCurrentCollection();
            NonProcessTemplate tem = col[m_lvTemplates.SelectedIndices[0]];

            if (m_lvTargets.SelectedIndices.Count != 1 || m_lvTargets.SelectedIndices[0] >= m_lvTargets.Items.Count - 1)
                return;
            //update the list.
            Matrix4 mtx = tem.posList[m_lvTargets.SelectedIndices[0] + 1];
            tem.posList[m_lvTargets.SelectedIndices[0] + 1] = tem.posList[m_lvTargets.SelectedIndices[0]];
            tem.posList[m_lvTargets.SelectedIndices[0]] = mtx;

            //update the UI
            int newIndex = m_lvTargets.SelectedIndices[0];
            ListViewItem item = m_lvTargets.Items[newIndex];
            m_lvTargets.Items.Remove(item);
            m_lvTargets.Items.Insert(newIndex + 1, item);
            //update UI-showing index number
            ListViewItem.ListViewSubItem subitem = item.SubItems[0];
            // Exchanges the number cells with the row that now sits at the old index, so the
            // numbers stay in order.
            item.SubItems[0] = m_lvTargets.Items[newIndex].SubItems[0];
            m_lvTargets.Items[newIndex].SubItems[0] = subitem;

            m_lvTargets.SelectedIndices.Clear();
            m_lvTargets.SelectedIndices.Add(newIndex + 1);
        }

        /// <summary>
        /// Appends a copy of the selected template, or a new template when none is selected, to the
        /// current collection.
        /// </summary>
        private void m_btnAddTem_Click(object sender, EventArgs e)
        {
            NonProcessTemplate tem = null;
            
            NonProcessCollection col = _getCurrentCollection();
            if (m_lvTemplates.SelectedIndices.Count != 1)
                tem = new NonProcessTemplate();
            else
                tem = col[m_lvTemplates.SelectedIndices[0]].Copy();

            //update list
            col.Add(tem);
            //update UI
            ListViewItem item = new ListViewItem(tem.Name);
            // The number is computed before the row is added, so it equals the new row count. For
            // example, with 3 rows the new row shows 4.
            item.SubItems.Add((m_lvTemplates.Items.Count + 1).ToString());
            item.SubItems.Add(tem.Note);
            m_lvTemplates.Items.Add(item);

            m_lvTemplates.SelectedIndices.Clear();
            // Selecting the new row fills the target list with its targets.
            m_lvTemplates.SelectedIndices.Add(m_lvTemplates.Items.Count - 1);
        }
        /// <summary>
        /// Removes the selected template from the collection and the list at the same index, then
        /// renumbers the rows.
        /// </summary>
        private void m_btnDelTem_Click(object sender, EventArgs e)
        {
            NonProcessCollection col = _getCurrentCollection();
            
            if (m_lvTemplates.SelectedIndices.Count != 1)
                return;
            int deleteIndex = m_lvTemplates.SelectedIndices[0];

            col.RemoveAt(m_lvTemplates.SelectedIndices[0]);
            m_lvTemplates.Items.RemoveAt(m_lvTemplates.SelectedIndices[0]);
            
            //update UI - showing Index number
            for (int i = 0; i < m_lvTemplates.Items.Count; i++)
            {
                // The number lives in subitem 1, so it is removed and re-inserted at index 1 to
                // keep the name and note columns in place.
                m_lvTemplates.Items[i].SubItems.RemoveAt(1);
                ListViewItem.ListViewSubItem subitem = new ListViewItem.ListViewSubItem(m_lvTemplates.Items[i], (i + 1).ToString());
                m_lvTemplates.Items[i].SubItems.Insert(1, subitem);
            }
            if (m_lvTemplates.Items.Count <= 0) 
                return;
            m_lvTemplates.SelectedIndices.Clear();
            // Uses the same selection rule as target deletion: the previous row, or row 0 when the
            // first row was deleted.
            if (deleteIndex > 0 && deleteIndex - 1 < m_lvTemplates.Items.Count)
                m_lvTemplates.SelectedIndices.Add(deleteIndex - 1);
            else
                m_lvTemplates.SelectedIndices.Add(0);
        }

        /// <summary>
        /// A non-null result replaces the working library, and _init rebinds both collections and
        /// reloads the lists. On null, the current edits are kept.
        /// </summary>
        private void m_btnImport_Click(object sender, EventArgs e)
        {
            NPTLibrary newLib = null;
            XMLSerializerWrapper.RetrieveNonProcessLibrary(out newLib);
            if (newLib != null)
            {
                _nptLib = newLib;
                _init();
            }
        }

        private void m_btnExport_Click(object sender, EventArgs e)
        {
            // Exports the working copy as it stands, including changes not yet saved.
            XMLSerializerWrapper.ExportNonProcessLibrary(_nptLib);
        }

        #region IUCContentOption Members
        /// <summary>
        /// Hands _nptLib itself, not a copy, to the setup. Later edits in this control therefore
        /// affect the setup's library directly until a new copy is made.
        /// </summary>
        public void Save(MachiningPreferences prefs)
        {
            //change the application level temp library.
            CAMSetup.Instance.TempLib = _nptLib;

            //save out to db
            NPTLibrary org = Process.App.XMLSerializer<NPTLibrary>.Load(NPTLibrary.GetSysDatabasePath());
            // Works on a copy so that filtering out system templates does not remove them from the
            // library just assigned to the setup.
            NPTLibrary nptToSave = _nptLib.Copy();
            //do not save out those that from db
            for (int i = nptToSave.ApproachCol.Count - 1; i >= 0; i--)
            {
                NonProcessTemplate tmpl = nptToSave.ApproachCol[i];
                // Matching is by name only, so a template that keeps a system name is not written
                // even if its targets were edited. The loop runs backwards so removals do not skip
                // the next entry.
                if (org.ApproachCol.FindTemplate(tmpl.Name) != null)
                    nptToSave.ApproachCol.Remove(tmpl);
            }
            for (int i = nptToSave.DepartCol.Count - 1; i >= 0; i--)
            {
                NonProcessTemplate tmpl = nptToSave.DepartCol[i];
                if (org.DepartCol.FindTemplate(tmpl.Name) != null)
                    nptToSave.DepartCol.Remove(tmpl);
            }

            //to avoid access denied error when save to program files, save to user document
            nptToSave.ExportLibrary(NPTLibrary.GetUserDatabasePath());
        }
        #endregion

        #region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes designer components only on an explicit Dispose. The base class is always
			// called so the control's own handle and children are released.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_grp = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_comboType = new System.Windows.Forms.ComboBox();
            this.m_btnAddTem = new System.Windows.Forms.Button();
            this.m_btnExport = new System.Windows.Forms.Button();
            this.m_btnDelTem = new System.Windows.Forms.Button();
            this.m_btnImport = new System.Windows.Forms.Button();
            this.m_btnModify = new System.Windows.Forms.Button();
            this.m_btnAddTarget = new System.Windows.Forms.Button();
            this.positionControl1 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this.orientationControl1 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.OrientationControl();
            this.m_lblOrientation = new System.Windows.Forms.Label();
            this.m_lvTemplates = new System.Windows.Forms.ListView();
            this._name = new System.Windows.Forms.ColumnHeader();
            this._number = new System.Windows.Forms.ColumnHeader();
            this._note = new System.Windows.Forms.ColumnHeader();
            this.m_lblPosition = new System.Windows.Forms.Label();
            this.m_lvTargets = new System.Windows.Forms.ListView();
            this.number2 = new System.Windows.Forms.ColumnHeader();
            this.targetPosition = new System.Windows.Forms.ColumnHeader();
            this.targetOrientation = new System.Windows.Forms.ColumnHeader();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.m_btnMoveUp = new System.Windows.Forms.Button();
            this.m_btnMoveDown = new System.Windows.Forms.Button();
            this.m_btnDelTarget = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.m_grp.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grp
            // 
            this.m_grp.Controls.Add(this.groupBox2);
            this.m_grp.Controls.Add(this.m_comboType);
            this.m_grp.Controls.Add(this.m_btnAddTem);
            this.m_grp.Controls.Add(this.m_btnExport);
            this.m_grp.Controls.Add(this.m_btnDelTem);
            this.m_grp.Controls.Add(this.m_btnImport);
            this.m_grp.Controls.Add(this.m_btnModify);
            this.m_grp.Controls.Add(this.m_btnAddTarget);
            this.m_grp.Controls.Add(this.positionControl1);
            this.m_grp.Controls.Add(this.orientationControl1);
            this.m_grp.Controls.Add(this.m_lblOrientation);
            this.m_grp.Controls.Add(this.m_lvTemplates);
            this.m_grp.Controls.Add(this.m_lblPosition);
            this.m_grp.Controls.Add(this.m_lvTargets);
            this.m_grp.Controls.Add(this.textBox1);
            this.m_grp.Controls.Add(this.m_btnMoveUp);
            this.m_grp.Controls.Add(this.m_btnMoveDown);
            this.m_grp.Controls.Add(this.m_btnDelTarget);
            this.m_grp.Controls.Add(this.label3);
            this.m_grp.Location = new System.Drawing.Point(0, 0);
            this.m_grp.Name = "m_grp";
            this.m_grp.Size = new System.Drawing.Size(516, 343);
            this.m_grp.TabIndex = 24;
            this.m_grp.TabStop = false;
            this.m_grp.Text = "Non-process Move Library";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(182, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(2, 338);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            // 
            // m_comboType
            // 
            this.m_comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboType.FormattingEnabled = true;
            this.m_comboType.Items.AddRange(new object[] {
            "Approach",
            "Departing"});
            this.m_comboType.Location = new System.Drawing.Point(6, 19);
            this.m_comboType.Name = "m_comboType";
            this.m_comboType.Size = new System.Drawing.Size(165, 21);
            this.m_comboType.TabIndex = 19;
            this.m_comboType.SelectedIndexChanged += new System.EventHandler(this.m_comboType_SelectedIndexChanged);
            // 
            // m_btnAddTem
            // 
            this.m_btnAddTem.Location = new System.Drawing.Point(46, 297);
            this.m_btnAddTem.Name = "m_btnAddTem";
            this.m_btnAddTem.Size = new System.Drawing.Size(32, 32);
            this.m_btnAddTem.TabIndex = 22;
            this.m_btnAddTem.UseVisualStyleBackColor = true;
            this.m_btnAddTem.Click += new System.EventHandler(this.m_btnAddTem_Click);
            // 
            // m_btnExport
            // 
            this.m_btnExport.Location = new System.Drawing.Point(139, 297);
            this.m_btnExport.Name = "m_btnExport";
            this.m_btnExport.Size = new System.Drawing.Size(32, 32);
            this.m_btnExport.TabIndex = 4;
            this.m_btnExport.UseVisualStyleBackColor = true;
            this.m_btnExport.Click += new System.EventHandler(this.m_btnExport_Click);
            // 
            // m_btnDelTem
            // 
            this.m_btnDelTem.Location = new System.Drawing.Point(77, 297);
            this.m_btnDelTem.Name = "m_btnDelTem";
            this.m_btnDelTem.Size = new System.Drawing.Size(32, 32);
            this.m_btnDelTem.TabIndex = 21;
            this.m_btnDelTem.UseVisualStyleBackColor = true;
            this.m_btnDelTem.Click += new System.EventHandler(this.m_btnDelTem_Click);
            // 
            // m_btnImport
            // 
            this.m_btnImport.Location = new System.Drawing.Point(108, 297);
            this.m_btnImport.Name = "m_btnImport";
            this.m_btnImport.Size = new System.Drawing.Size(32, 32);
            this.m_btnImport.TabIndex = 5;
            this.m_btnImport.UseVisualStyleBackColor = true;
            this.m_btnImport.Click += new System.EventHandler(this.m_btnImport_Click);
            // 
            // m_btnModify
            // 
            this.m_btnModify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnModify.Location = new System.Drawing.Point(347, 232);
            this.m_btnModify.Name = "m_btnModify";
            this.m_btnModify.Size = new System.Drawing.Size(32, 32);
            this.m_btnModify.TabIndex = 18;
            this.m_btnModify.UseVisualStyleBackColor = true;
            this.m_btnModify.Visible = false;
            // 
            // m_btnAddTarget
            // 
            this.m_btnAddTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnAddTarget.Location = new System.Drawing.Point(378, 232);
            this.m_btnAddTarget.Name = "m_btnAddTarget";
            this.m_btnAddTarget.Size = new System.Drawing.Size(32, 32);
            this.m_btnAddTarget.TabIndex = 17;
            this.m_btnAddTarget.UseVisualStyleBackColor = true;
            this.m_btnAddTarget.Click += new System.EventHandler(this.m_btnAddTarget_Click);
            // 
            // positionControl1
            // 
            this.positionControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.positionControl1.ErrorProviderControl = null;
            this.positionControl1.ExpressionErrorString = "Bad Expression";
            this.positionControl1.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.positionControl1.LabelText = "Position";
            this.positionControl1.Location = new System.Drawing.Point(305, 274);
            this.positionControl1.MaxValueErrorString = "Value exceeds maximum";
            this.positionControl1.MinValueErrorString = "Value is below minimum";
            this.positionControl1.Name = "positionControl1";
            this.positionControl1.NumTextBoxes = 3;
            this.positionControl1.ReadOnly = false;
            this.positionControl1.RefCoordSys = null;
            this.positionControl1.ShowLabel = false;
            this.positionControl1.Size = new System.Drawing.Size(197, 20);
            this.positionControl1.TabIndex = 7;
            this.positionControl1.Text = "positionControl1";
            this.positionControl1.VerticalLayout = false;
            this.positionControl1.ValueChanged += new System.EventHandler(this.positionControl1_ValueChanged);
            // 
            // orientationControl1
            // 
            this.orientationControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.orientationControl1.ErrorProviderControl = null;
            this.orientationControl1.ExpressionErrorString = "Bad Expression";
            this.orientationControl1.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Angle;
            this.orientationControl1.LabelText = "Orientation";
            this.orientationControl1.Location = new System.Drawing.Point(305, 311);
            this.orientationControl1.MaxValueErrorString = "Value exceeds maximum";
            this.orientationControl1.MinValueErrorString = "Value is below minimum";
            this.orientationControl1.Name = "orientationControl1";
            this.orientationControl1.NumTextBoxes = 3;
            this.orientationControl1.ReadOnly = false;
            this.orientationControl1.ShowLabel = false;
            this.orientationControl1.Size = new System.Drawing.Size(197, 20);
            this.orientationControl1.TabIndex = 3;
            this.orientationControl1.Text = "orientationControl1";
            this.orientationControl1.VerticalLayout = false;
            this.orientationControl1.ValueChanged += new System.EventHandler(this.orientationControl1_ValueChanged);
            // 
            // m_lblOrientation
            // 
            this.m_lblOrientation.AutoSize = true;
            this.m_lblOrientation.Location = new System.Drawing.Point(193, 315);
            this.m_lblOrientation.Name = "m_lblOrientation";
            this.m_lblOrientation.Size = new System.Drawing.Size(85, 13);
            this.m_lblOrientation.TabIndex = 15;
            this.m_lblOrientation.Text = "Orientation (deg)";
            // 
            // m_lvTemplates
            // 
            this.m_lvTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._name,
            this._number,
            this._note});
            this.m_lvTemplates.FullRowSelect = true;
            this.m_lvTemplates.GridLines = true;
            this.m_lvTemplates.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_lvTemplates.HideSelection = false;
            this.m_lvTemplates.LabelEdit = true;
            this.m_lvTemplates.LabelWrap = false;
            this.m_lvTemplates.Location = new System.Drawing.Point(7, 43);
            this.m_lvTemplates.MultiSelect = false;
            this.m_lvTemplates.Name = "m_lvTemplates";
            this.m_lvTemplates.Size = new System.Drawing.Size(164, 251);
            this.m_lvTemplates.TabIndex = 8;
            this.m_lvTemplates.UseCompatibleStateImageBehavior = false;
            this.m_lvTemplates.View = System.Windows.Forms.View.Details;
            this.m_lvTemplates.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.m_lvTemplates_AfterLabelEdit);
            this.m_lvTemplates.SelectedIndexChanged += new System.EventHandler(this.m_lvTemplates_SelectedIndexChanged);
            // 
            // _name
            // 
            this._name.DisplayIndex = 1;
            this._name.Text = "Name";
            this._name.Width = 160;
            // 
            // _number
            // 
            this._number.DisplayIndex = 0;
            this._number.Text = "No.";
            this._number.Width = 38;
            // 
            // _note
            // 
            this._note.Text = "Note";
            this._note.Width = 0;
            // 
            // m_lblPosition
            // 
            this.m_lblPosition.AutoSize = true;
            this.m_lblPosition.Location = new System.Drawing.Point(193, 278);
            this.m_lblPosition.Name = "m_lblPosition";
            this.m_lblPosition.Size = new System.Drawing.Size(69, 13);
            this.m_lblPosition.TabIndex = 14;
            this.m_lblPosition.Text = "Position (mm)";
            // 
            // m_lvTargets
            // 
            this.m_lvTargets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lvTargets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.number2,
            this.targetPosition,
            this.targetOrientation});
            this.m_lvTargets.FullRowSelect = true;
            this.m_lvTargets.GridLines = true;
            this.m_lvTargets.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_lvTargets.HideSelection = false;
            this.m_lvTargets.Location = new System.Drawing.Point(194, 16);
            this.m_lvTargets.MultiSelect = false;
            this.m_lvTargets.Name = "m_lvTargets";
            this.m_lvTargets.Size = new System.Drawing.Size(309, 213);
            this.m_lvTargets.TabIndex = 9;
            this.m_lvTargets.UseCompatibleStateImageBehavior = false;
            this.m_lvTargets.View = System.Windows.Forms.View.Details;
            this.m_lvTargets.SelectedIndexChanged += new System.EventHandler(this.m_lvTargets_SelectedIndexChanged);
            // 
            // number2
            // 
            this.number2.Text = "No.";
            this.number2.Width = 39;
            // 
            // targetPosition
            // 
            this.targetPosition.Text = "Position (mm)";
            this.targetPosition.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.targetPosition.Width = 120;
            // 
            // targetOrientation
            // 
            this.targetOrientation.Text = "Orientation (deg)";
            this.targetOrientation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.targetOrientation.Width = 125;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(216, 71);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(216, 20);
            this.textBox1.TabIndex = 13;
            this.textBox1.Visible = false;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // m_btnMoveUp
            // 
            this.m_btnMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnMoveUp.Location = new System.Drawing.Point(440, 232);
            this.m_btnMoveUp.Name = "m_btnMoveUp";
            this.m_btnMoveUp.Size = new System.Drawing.Size(32, 32);
            this.m_btnMoveUp.TabIndex = 10;
            this.m_btnMoveUp.UseVisualStyleBackColor = true;
            this.m_btnMoveUp.Click += new System.EventHandler(this.m_btnMoveUp_Click);
            // 
            // m_btnMoveDown
            // 
            this.m_btnMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnMoveDown.Location = new System.Drawing.Point(471, 232);
            this.m_btnMoveDown.Name = "m_btnMoveDown";
            this.m_btnMoveDown.Size = new System.Drawing.Size(32, 32);
            this.m_btnMoveDown.TabIndex = 12;
            this.m_btnMoveDown.UseVisualStyleBackColor = true;
            this.m_btnMoveDown.Click += new System.EventHandler(this.m_btnMoveDown_Click);
            // 
            // m_btnDelTarget
            // 
            this.m_btnDelTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDelTarget.Location = new System.Drawing.Point(409, 232);
            this.m_btnDelTarget.Name = "m_btnDelTarget";
            this.m_btnDelTarget.Size = new System.Drawing.Size(32, 32);
            this.m_btnDelTarget.TabIndex = 11;
            this.m_btnDelTarget.UseVisualStyleBackColor = true;
            this.m_btnDelTarget.Click += new System.EventHandler(this.m_btnDelTarget_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(275, 126);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Note";
            this.label3.Visible = false;
            // 
            // UCNonprocessLibrary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grp);
            this.Name = "UCNonprocessLibrary";
            this.Size = new System.Drawing.Size(519, 347);
            this.m_grp.ResumeLayout(false);
            this.m_grp.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
