/*
 * Edits a library of tool templates in a grid, working on a copy of CAMSetup.Instance.ToolLib so
 * nothing changes until OK. The filter combo fills _displayTemplates with all templates or those
 * of one tool type, and UpdateListView rebuilds the grid from that list, so a grid row index is
 * also an index into _displayTemplates. Validated row edits are written into the template at that
 * index, while delete and move change the grid, _displayTemplates and the library copy together.
 * OK either saves the copy and installs it as the application library, or, after
 * EnterRetrieveMode, returns the chosen template in SelectedTemplate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Tool template library management dialog
    /// </summary>
    public class FmToolTemplateLibrary : System.Windows.Forms.Form
    {
        public FmToolTemplateLibrary()
        {
            InitializeComponent();

            this.Text = DRAVEVIO.Robotics.Process.App.Resources.ToolLibrary;
            _dataGridView.Columns[0].HeaderText = DRAVEVIO.Robotics.Process.App.Resources.No_;
            _dataGridView.Columns[1].HeaderText = DRAVEVIO.Robotics.Process.App.Resources.Name;
            _dataGridView.Columns[2].HeaderText = DRAVEVIO.Robotics.Process.App.Resources.Type;
            _dataGridView.Columns[3].HeaderText = DRAVEVIO.Robotics.Process.App.Resources.MachiningMethod;
            _dataGridView.Columns[4].HeaderText = DRAVEVIO.Robotics.Process.App.Resources.Tooldata;
            _dataGridView.Columns[5].HeaderText = DRAVEVIO.Robotics.Process.App.Resources.ColumnHL;
            _dataGridView.Columns[6].HeaderText = DRAVEVIO.Robotics.Process.App.Resources.ColumnHD;
            _dataGridView.Columns[7].HeaderText = DRAVEVIO.Robotics.Process.App.Resources.ColumnTL;
            _dataGridView.Columns[8].HeaderText = DRAVEVIO.Robotics.Process.App.Resources.ColumnTD;
            _dataGridView.Columns[9].HeaderText = DRAVEVIO.Robotics.Process.App.Resources.ColumnCH;
            _filterLabel.Text = DRAVEVIO.Robotics.Process.App.Resources.Filter;
            _okButton.Text = DRAVEVIO.Robotics.Process.App.Resources.OK;
            _cancelButton.Text = DRAVEVIO.Robotics.Process.App.Resources.Cancel;

            _deleteButton.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");
            _moveUpButton.Image = ResManager.GetImage("_14_Move_Up_28_28");
            _moveDownButton.Image = ResManager.GetImage("_15_Move_Down_28_28");

            Init();

            _typeColumn.DataSource = Enum.GetNames(typeof(CAMToolTypes));
            m_comFilter.Items.Clear();
            // Combo position 0 is "All" and position k+1 holds the k-th name of CAMToolTypes;
            // m_comFilter_SelectedIndexChanged depends on this layout.
            m_comFilter.Items.Add("All");
            m_comFilter.Items.AddRange(Enum.GetNames(typeof(CAMToolTypes)));

            UpdateButtons();
        }

        /// <summary>
        /// Uses the current culture, matching the culture-dependent parsing in the validation
        /// methods and RowValidating.
        /// </summary>
        private string FormatDouble(double value)
        {
            return value.ToString();
        }

        /// <summary>
        /// Rebuilds every row from _displayTemplates in order; column 0 is a 1-based row number, so
        /// the third template shows "3".
        /// </summary>
        private void UpdateListView()
        {
            _dataGridView.Rows.Clear();
            for (int i = 0; i < _displayTemplates.Count; i++)
            {
                ToolTemplate tmpl = _displayTemplates[i];
                object[] values = new object[_dataGridView.ColumnCount];
                values[0] = (i + 1).ToString();
                values[1] = tmpl.Name;
                values[2] = tmpl.Type.ToString();
                // These two strings are the items of the process column and are compared again in
                // _dataGridView_RowValidating to restore SideMachining.
                values[3] = tmpl.SideMachining ? "Side Machining" : "Face Machining";
                values[4] = tmpl.RsToolDataName;
                values[5] = FormatDouble(tmpl.HL);
                values[6] = FormatDouble(tmpl.HD);
                values[7] = FormatDouble(tmpl.TL);
                values[8] = FormatDouble(tmpl.TD);
                values[9] = FormatDouble(tmpl.CH);
                _dataGridView.Rows.Add(values);
            }
            if (_dataGridView.Rows.Count > 0)
            {
                _dataGridView.ClearSelection();
                _dataGridView.Rows[0].Selected = true;
            }
        }

        private void Init()
        {
            // Editing a copy leaves the live library untouched until OK assigns this copy back to
            // CAMSetup.
            _lib = CAMSetup.Instance.ToolLib.Copy();
            _displayTemplates = new ToolTemplateCollection();
            m_comFilter.SelectedIndex = 0;
            UpdateListView();
        }

        public ToolTemplate SelectedTemplate { get; set; }

        /// <summary>
        /// Meant to be called before the dialog is shown; UpdateButtons does nothing in retrieve
        /// mode, so the three editing buttons stay disabled.
        /// </summary>
        public void EnterRetrieveMode()
        {
            _retrieveMode = true;
            Text = "Please choose a tool template";
            _deleteButton.Enabled = false;
            _moveUpButton.Enabled = false;
            _moveDownButton.Enabled = false;
            _okButton.Text = "Retrieve";
        }

        private void _deleteButton_Click(object sender, EventArgs e)
        {
            // Row indices are collected first because removing rows while walking SelectedRows
            // would change that collection.
            List<int> rowIndices = new List<int>();
            foreach (DataGridViewRow row in _dataGridView.SelectedRows)
            {
                rowIndices.Add(row.Index);
            }
            //sort ascending, remove from the end
            rowIndices.Sort();
            // Removing from the highest index down keeps the lower indices still to be removed
            // valid; with rows 1 and 3 selected, row 3 goes first, then row 1.
            for (int i = rowIndices.Count - 1; i >= 0; i--)
            {
                int index = rowIndices[i];
                ToolTemplate tmpl = _displayTemplates[index];
                _displayTemplates.RemoveAt(index);
                // The same template also leaves the library copy, so the deletion is saved on OK.
                _lib.ToolTemplateCol.Remove(tmpl);
                _dataGridView.Rows.RemoveAt(index);
            }
            _dataGridView.ClearSelection();
            if (_dataGridView.Rows.Count > 0)
            {
                // Selects the row that moved into the lowest removed position, or the row before
                // it if that position is now past the end; with 5 rows and rows 3 and 4 deleted, 3
                // rows remain and row 2 is selected.
                if (_dataGridView.Rows.Count > rowIndices[0])
                {
                    _dataGridView.Rows[rowIndices[0]].Selected = true;
                }
                else
                {
                    _dataGridView.Rows[rowIndices[0] - 1].Selected = true;
                }
            }
        }

        /// <summary>
        /// Swaps two neighbouring rows: removing the row at index0 shifts the other row into its
        /// place, and inserting at index1 puts the removed row after it.
        /// </summary>
        private void ExchangeItem(int index0, int index1)
        {
            DataGridViewRow row = _dataGridView.Rows[index0];
            _dataGridView.Rows.RemoveAt(index0);
            _dataGridView.Rows.Insert(index1, row);

            //update internal tool template collection
            ToolTemplate tmpl0 = _displayTemplates[index0];
            ToolTemplate tmpl1 = _displayTemplates[index1];
            _displayTemplates[index0] = tmpl1;
            _displayTemplates[index1] = tmpl0;

            // Positions are looked up again in the library because a filtered view can show
            // templates that are not neighbours there; with library A, B, C and a filter showing A
            // and C, moving C up makes the library C, B, A.
            index0 = _lib.ToolTemplateCol.IndexOf(tmpl0);
            index1 = _lib.ToolTemplateCol.IndexOf(tmpl1);
            _lib.ToolTemplateCol[index0] = tmpl1;
            _lib.ToolTemplateCol[index1] = tmpl0;
        }

        private void _moveUpButton_Click(object sender, EventArgs e)
        {
            // UpdateButtons only enables this button with exactly one selected row that is not the
            // first, so index - 1 is at least 0.
            int index = _dataGridView.SelectedRows[0].Index;
            ExchangeItem(index - 1, index);
            UpdateButtons();
        }

        private void _moveDownButton_Click(object sender, EventArgs e)
        {
            int index = _dataGridView.SelectedRows[0].Index;
            // Enabled only when the single selected row is not the last, so index + 1 is a valid
            // row.
            ExchangeItem(index, index + 1);
            UpdateButtons();
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            if (_retrieveMode)
            {
                // A template is returned only for exactly one selected row, taken from
                // _displayTemplates at that row's index.
                if (_dataGridView.SelectedRows.Count == 1)
                {
                    DialogResult = DialogResult.OK;
                    SelectedTemplate = _displayTemplates[_dataGridView.SelectedRows[0].Index];                    
                    Close();
                }
                else
                {
                    MessageBox.Show("None tool template selected!");
                }
            }
            else
            {
                // The edited copy is saved first and then replaces the application's library
                // instance.
                _lib.Save();
                CAMSetup.Instance.ToolLib = _lib;
            }
            Close();
        }

        /// <summary>
        /// Delete needs any selection; up and down need exactly one selected row that is not at the
        /// top or bottom respectively.
        /// </summary>
        private void UpdateButtons()
        {
            if (!_retrieveMode)
            {
                _moveUpButton.Enabled = false;
                _moveDownButton.Enabled = false;
                _deleteButton.Enabled = _dataGridView.SelectedRows.Count > 0;
                if (_dataGridView.SelectedRows.Count == 1)
                {
                    DataGridViewRow row = _dataGridView.SelectedRows[0];
                    if (row.Index > 0)
                        _moveUpButton.Enabled = true;
                    if (row.Index < _dataGridView.Rows.Count - 1)
                        _moveDownButton.Enabled = true;
                }
            }
        }

        private void _listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Rebuilds the displayed subset from the library copy; choosing combo position 2 keeps
        /// templates whose Type casts to 1, which assumes the tool type values run 0, 1, 2 in the
        /// order of their names.
        /// </summary>
        private void m_comFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            _displayTemplates.Clear();
            int index = m_comFilter.SelectedIndex;
            if (index == 0)
            {
                _displayTemplates.AddRange(_lib.ToolTemplateCol);
            }
            else
            {
                foreach (ToolTemplate tmpl in _lib.ToolTemplateCol)
                {
                    if ((int)tmpl.Type == m_comFilter.SelectedIndex - 1)
                    {
                        _displayTemplates.Add(tmpl);
                    }
                }
            }
            UpdateListView();
        }

        private void _dataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// False for an empty cell or text that does not parse as a number; "0" fails here but
        /// passes IsCellValueGEZero.
        /// </summary>
        private Boolean IsCellValueGTZero(DataGridViewCell cell)
        {
            double d = 0.0;
            return ((cell.Value != null) && double.TryParse(cell.Value.ToString(), out d) && (d > 0.0));
        }

        private Boolean IsCellValueGEZero(DataGridViewCell cell)
        {
            Double d = 0.0;
            return ((cell.Value != null) && Double.TryParse(cell.Value.ToString(), out d) && (d >= 0.0));
        }
        private void _dataGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewRow row = _dataGridView.Rows[e.RowIndex];
            string msg = null;
            // Rows the user has not edited are left without checks and are not written back.
            if (_dataGridView.IsCurrentRowDirty)
            {
                if ((row.Cells[1].Value == null) || String.IsNullOrEmpty(row.Cells[1].Value.ToString()))
                {
                    msg = "Please input name!";
                }
                else
                {
                    // These labels name cells 5 to 8, the HL, HD, TL and TD columns, in order.
                    String[] strs = new[] { "Holder Length", "Holder Diameter", "Tip Length", "Tip Diameter" };
                    for (int i = 0; i < strs.Length; i++)
                    {
                        if (!IsCellValueGTZero(row.Cells[5 + i]))
                        {
                            msg = string.Format("{0} should be a decimal.", strs[i]);
                            break;
                        }
                    }
                    // This check runs even after an earlier failure, so when both fail the contact
                    // height message replaces the other one.
                    if (!IsCellValueGEZero(row.Cells[9]))
                    {
                        msg = string.Format("{0} should not be negative.", "Contact Height");
                    }
                }
                if (msg != null)
                {
                    MessageBox.Show(msg);
                    // Cancelling keeps the user in the invalid row until it is corrected.
                    e.Cancel = true;
                }
                else
                {
                    //update internal tool template
                    ToolTemplate tmpl = _displayTemplates[row.Index];
                    tmpl.Name = row.Cells[1].Value.ToString();
                    tmpl.Type = (CAMToolTypes)Enum.Parse(typeof(CAMToolTypes), row.Cells[2].Value.ToString());
                    tmpl.SideMachining = row.Cells[3].Value.ToString() == "Side Machining";
                    // A non-string cell value leaves RsToolDataName null.
                    tmpl.RsToolDataName = row.Cells[4].Value as string;
                    tmpl.HL = Double.Parse(row.Cells[5].Value.ToString());
                    tmpl.HD = Double.Parse(row.Cells[6].Value.ToString());
                    tmpl.TL = Double.Parse(row.Cells[7].Value.ToString());
                    tmpl.TD = Double.Parse(row.Cells[8].Value.ToString());
                    tmpl.CH = Double.Parse(row.Cells[9].Value.ToString());
                }
            }
        }

        private void _dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            UpdateButtons();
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
        /// Designer layout; the column order here fixes the cell indices 0 to 9 used by
        /// UpdateListView and RowValidating, and the filter items set here are replaced in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            _okButton = new Button();
            _cancelButton = new Button();
            _moveDownButton = new Button();
            _moveUpButton = new Button();
            _deleteButton = new Button();
            groupBox2 = new GroupBox();
            m_comFilter = new ComboBox();
            _filterLabel = new Label();
            _dataGridView = new DataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            _typeColumn = new DataGridViewComboBoxColumn();
            _sideMachiningColumn = new DataGridViewComboBoxColumn();
            _rotateDirectionColumn = new DataGridViewTextBoxColumn();
            Column5 = new DataGridViewTextBoxColumn();
            Column6 = new DataGridViewTextBoxColumn();
            Column7 = new DataGridViewTextBoxColumn();
            Column8 = new DataGridViewTextBoxColumn();
            Column9 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)_dataGridView).BeginInit();
            SuspendLayout();
            // 
            // _okButton
            // 
            _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _okButton.Location = new Point(690, 317);
            _okButton.Name = "_okButton";
            _okButton.Size = new Size(75, 23);
            _okButton.TabIndex = 10;
            _okButton.Text = "OK";
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += new EventHandler(_okButton_Click);
            // 
            // _cancelButton
            // 
            _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _cancelButton.Location = new Point(771, 317);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new Size(75, 23);
            _cancelButton.TabIndex = 11;
            _cancelButton.Text = "Cancel";
            _cancelButton.UseVisualStyleBackColor = true;
            _cancelButton.Click += new EventHandler(_cancelButton_Click);
            // 
            // _moveDownButton
            // 
            _moveDownButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _moveDownButton.Location = new Point(817, 270);
            _moveDownButton.Name = "_moveDownButton";
            _moveDownButton.Size = new Size(32, 32);
            _moveDownButton.TabIndex = 14;
            _moveDownButton.UseVisualStyleBackColor = true;
            _moveDownButton.Click += new EventHandler(_moveDownButton_Click);
            // 
            // _moveUpButton
            // 
            _moveUpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _moveUpButton.Location = new Point(785, 270);
            _moveUpButton.Name = "_moveUpButton";
            _moveUpButton.Size = new Size(32, 32);
            _moveUpButton.TabIndex = 13;
            _moveUpButton.UseVisualStyleBackColor = true;
            _moveUpButton.Click += new EventHandler(_moveUpButton_Click);
            // 
            // _deleteButton
            // 
            _deleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _deleteButton.Location = new Point(753, 270);
            _deleteButton.Name = "_deleteButton";
            _deleteButton.Size = new Size(32, 32);
            _deleteButton.TabIndex = 12;
            _deleteButton.UseVisualStyleBackColor = true;
            _deleteButton.Click += new EventHandler(_deleteButton_Click);
            // 
            // groupBox2
            // 
            groupBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.Location = new Point(1, 304);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(849, 5);
            groupBox2.TabIndex = 24;
            groupBox2.TabStop = false;
            // 
            // m_comFilter
            // 
            m_comFilter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_comFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comFilter.FormattingEnabled = true;
            m_comFilter.Items.AddRange(new object[] {
                "All",
                "T_Cutter",
                "Chamfer_Cutter",
                "Flame_Cutter"});
            m_comFilter.Location = new Point(64, 277);
            m_comFilter.Name = "m_comFilter";
            m_comFilter.Size = new Size(121, 21);
            m_comFilter.TabIndex = 25;
            m_comFilter.SelectedIndexChanged += new EventHandler(m_comFilter_SelectedIndexChanged);
            // 
            // _filterLabel
            // 
            _filterLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _filterLabel.AutoSize = true;
            _filterLabel.Location = new Point(6, 280);
            _filterLabel.Name = "_filterLabel";
            _filterLabel.Size = new Size(29, 13);
            _filterLabel.TabIndex = 26;
            _filterLabel.Text = "Filter";
            // 
            // _dataGridView
            // 
            _dataGridView.AllowUserToAddRows = false;
            _dataGridView.AllowUserToDeleteRows = false;
            _dataGridView.AllowUserToResizeRows = false;
            _dataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                Column1,
                Column2,
                _typeColumn,
                _sideMachiningColumn,
                _rotateDirectionColumn,
                Column5,
                Column6,
                Column7,
                Column8,
                Column9});
            _dataGridView.Location = new Point(0, 0);
            _dataGridView.Name = "_dataGridView";
            _dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _dataGridView.Size = new Size(854, 264);
            _dataGridView.TabIndex = 27;
            _dataGridView.RowEnter += new DataGridViewCellEventHandler(_dataGridView_RowEnter);
            _dataGridView.RowValidating += new DataGridViewCellCancelEventHandler(_dataGridView_RowValidating);
            _dataGridView.SelectionChanged += new EventHandler(_dataGridView_SelectionChanged);
            // 
            // Column1
            // 
            Column1.HeaderText = "No.";
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            Column1.Width = 40;
            // 
            // Column2
            // 
            Column2.HeaderText = "Name";
            Column2.Name = "Column2";
            Column2.Width = 120;
            // 
            // _typeColumn
            // 
            _typeColumn.HeaderText = "Type";
            _typeColumn.Name = "_typeColumn";
            // 
            // _sideMachiningColumn
            // 
            _sideMachiningColumn.HeaderText = "Process";
            _sideMachiningColumn.Items.AddRange(new object[] {
                "Side Machining",
                "Face Machining"});
            _sideMachiningColumn.Name = "_sideMachiningColumn";
            // 
            // _rotateDirectionColumn
            // 
            _rotateDirectionColumn.HeaderText = "Tooldata";
            _rotateDirectionColumn.Name = "_rotateDirectionColumn";
            _rotateDirectionColumn.Resizable = DataGridViewTriState.True;
            _rotateDirectionColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            _rotateDirectionColumn.Width = 120;
            // 
            // Column5
            // 
            Column5.HeaderText = "HL";
            Column5.Name = "Column5";
            Column5.Width = 65;
            // 
            // Column6
            // 
            Column6.HeaderText = "HD";
            Column6.Name = "Column6";
            Column6.Width = 65;
            // 
            // Column7
            // 
            Column7.HeaderText = "TL";
            Column7.Name = "Column7";
            Column7.Width = 65;
            // 
            // Column8
            // 
            Column8.HeaderText = "TD";
            Column8.Name = "Column8";
            Column8.Width = 65;
            // 
            // Column9
            // 
            Column9.HeaderText = "CH/CD";
            Column9.Name = "Column9";
            Column9.Width = 65;
            // 
            // FmToolTemplateLibrary
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(854, 350);
            Controls.Add(_filterLabel);
            Controls.Add(m_comFilter);
            Controls.Add(groupBox2);
            Controls.Add(_moveDownButton);
            Controls.Add(_moveUpButton);
            Controls.Add(_deleteButton);
            Controls.Add(_okButton);
            Controls.Add(_cancelButton);
            Controls.Add(_dataGridView);
            Name = "FmToolTemplateLibrary";
            Text = "Tool Library";
            ((ISupportInitialize)_dataGridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Copy of the application library; receives deletions, reorderings and row edits and is
        /// saved on OK.
        /// </summary>
        private ToolTemplateLibrary _lib;
        private bool _retrieveMode;
        /// <summary>
        /// Templates currently shown, in grid row order.
        /// </summary>
        private ToolTemplateCollection _displayTemplates;

        private IContainer components;
        private Button _okButton;
        private Button _cancelButton;
        private Button _deleteButton;
        private Button _moveUpButton;
        private Button _moveDownButton;
        private GroupBox groupBox2;
        private ComboBox m_comFilter;
        private Label _filterLabel;
        private DataGridView _dataGridView;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewComboBoxColumn _typeColumn;
        private DataGridViewComboBoxColumn _sideMachiningColumn;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewTextBoxColumn Column9;
        /// <summary>
        /// Column index 4, filled from and written back to RsToolDataName.
        /// </summary>
        private DataGridViewTextBoxColumn _rotateDirectionColumn;
    }
}
