/*
 * A Windows Forms user control where the user picks which columns the navigation tree views show
 * and in what order. Init splits the known column items between an available list and a selected
 * list, using the preference values and display names from CAMTreeView.FindColumnName. Arrow
 * buttons move the highlighted item between the lists, and the up and down buttons reorder the
 * selected list. UpdateButtons keeps the up and down buttons in step with the current selection.
 * Save converts the selected list back with FindColumnNameWithTranslation, stores it in the
 * preferences and asks the geometry, tool and program views to refresh their columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.MachiningPlus
{
  public class UCMultiColumnNaviTree : UserControl, IUCContentOption
  {
    private System.ComponentModel.IContainer components;
    private ListBox _lbAvailable;
    private ListBox _lbSelected;
    private Button _btnUnselect;
    private Button _btnSelect;
    private Button _btnMoveUp;
    private Button _btnMoveDown;
    private Label _lblAvailable;
    private Label _lblSelected;

    public UCMultiColumnNaviTree(MachiningPreferences prefs)
    {
      InitializeComponent();

      // Fills the lists
      Init(prefs);

      _lblAvailable.Text = DRAVEVIO.Robotics.Process.App.Resources.AvailableColumns;
      _lblSelected.Text = DRAVEVIO.Robotics.Process.App.Resources.SelectedColumns;

      _btnSelect.Image = Resources.move_right;
      _btnUnselect.Image = Resources.move_left;
      _btnMoveUp.Image = ResManager.GetImage("_14_Move_Up_28_28");
      _btnMoveDown.Image = ResManager.GetImage("_15_Move_Down_28_28");

      // Both start disabled because nothing is selected yet; UpdateButtons turns them on once the
      // selected list has exactly one highlighted item.
      _btnMoveUp.Enabled = false;
      _btnMoveDown.Enabled = false;
    }

    #region Button Listeners
    /// <summary>
    /// Move from selected to unselected list
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _btnUnselect_Click(Object sender, EventArgs e)
    {
      if (_lbSelected.SelectedItem != null)
      {
        // The index is kept so the highlight stays in place after removal: removing item 2 of 4
        // highlights the new item 2, and removing the last of 3 highlights the new last index, 1.
        int index = _lbSelected.SelectedIndex;

        string item = _lbSelected.SelectedItem as string;
        _lbSelected.Items.Remove(item);
        _lbAvailable.Items.Add(item);

        if (_lbSelected.Items.Count > 0)
        {
          if (index < _lbSelected.Items.Count)
          {
            _lbSelected.SelectedIndex = index;
          }
          else
          {
            _lbSelected.SelectedIndex = _lbSelected.Items.Count - 1;
          }
        }
      }
    }

    /// <summary>
    /// Mirrors _btnUnselect_Click in the other direction, with the same way of keeping the
    /// highlight in place.
    /// </summary>
    private void _btnSelect_Click(Object sender, EventArgs e)
    {
      if (_lbAvailable.SelectedItem != null)
      {
        int index = _lbAvailable.SelectedIndex;

        string item = _lbAvailable.SelectedItem as string;
        _lbAvailable.Items.Remove(item);
        _lbSelected.Items.Add(item);

        if (_lbAvailable.Items.Count > 0)
        {
          if (index < _lbAvailable.Items.Count)
          {
            _lbAvailable.SelectedIndex = index;
          }
          else
          {
            _lbAvailable.SelectedIndex = _lbAvailable.Items.Count - 1;
          }
        }
      }
    }

    private void UpdateButtons()
    {
      _btnMoveUp.Enabled = false;
      _btnMoveDown.Enabled = false;

      // Up needs an item above the highlighted one and down needs one below it; with none or
      // several highlighted, both stay off.
      if (_lbSelected.SelectedItems.Count == 1)
      {
        int index = _lbSelected.SelectedIndex;

        if (index > 0)
        {
          _btnMoveUp.Enabled = true;
        }
        if (index < (_lbSelected.Items.Count - 1))
        {
          _btnMoveDown.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Removing first shortens the list, so for adjacent indexes the item lands after its old
    /// neighbour: [A,B,C] with (0,1) becomes [B,C] and then [B,A,C].
    /// </summary>
    private void ExchangeItem(int index0, int index1)
    {
      string item = _lbSelected.Items[index0] as string;
      _lbSelected.Items.RemoveAt(index0);
      _lbSelected.Items.Insert(index1, item);
    }

    private void _btnMoveUp_Click(Object sender, EventArgs e)
    {
      int index = _lbSelected.SelectedIndex;

      // The item above is moved below the selected one: with index 2 in [A,B,C], ExchangeItem(1,2)
      // gives [A,C,B].
      ExchangeItem(index - 1, index);

      UpdateButtons();
    }

    private void _btnMoveDown_Click(Object sender, EventArgs e)
    {
      int index = _lbSelected.SelectedIndex;

      ExchangeItem(index, index + 1);

      UpdateButtons();

      // The highlight is set to the item's new slot so it follows the moved entry, clamped to the
      // last index.
      if (index < (_lbSelected.Items.Count - 1))
      {
        _lbSelected.SelectedIndex = index + 1;
      }
      else
      {
        _lbSelected.SelectedIndex = _lbSelected.Items.Count - 1;
      }
    }

    private void _lbAvailable_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_lbAvailable.SelectedItem != null)
      {
        _btnSelect.Enabled = true;
      }
      else
      {
        _btnSelect.Enabled = false;
      }
    }

    private void _lbSelected_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_lbSelected.SelectedItem != null)
      {
        _btnUnselect.Enabled = true;
      }
      else
      {
        _btnUnselect.Enabled = false;
      }

      // The up and down states depend on this list's selection, so they are rebuilt on every
      // change here.
      UpdateButtons();
    }
    #endregion
    #region Layout

    /// <summary>
    /// Sets up the lists etc.
    /// </summary>
    /// <param name="prefs"></param>
    private void Init(MachiningPreferences prefs)
    {
      List<string> available = new List<string>();
      List<string> selected = new List<string>();

      // All known items start as available, and each stored column is moved across in stored
      // order. Stored names that are not known items, or that repeat, fail the Contains check and
      // are dropped.
      available.AddRange(MachiningPreferences.kAvailableItems);
      foreach (string selectedCol in prefs.GetSelectedColumns())
      {
        string item = selectedCol;
        // Stored "Name" is read as "Object", and "Id" as "ID".
        if (item == "Name")
        {
          item = "Object";                //  Name is obsolete, so replace it with Object.
        }

        if (item == "Id")
        {
          item = "ID";
        }

        if (available.Contains(item))
        {
          available.Remove(item);
          selected.Add(item);
        }
      }

      _lbAvailable.Items.Clear();
      foreach (string item in available)
      {
        // The lists hold display names, which Save converts back before storing.
        _lbAvailable.Items.Add(CAMTreeView.FindColumnName(item));
      }

      _lbSelected.Items.Clear();
      foreach (string item in selected)
      {
        _lbSelected.Items.Add(CAMTreeView.FindColumnName(item));
      }
    }

    /// <summary>
    /// Saves into the prefs the selected columns
    /// </summary>
    /// <param name="prefs"></param>
    public void Save(MachiningPreferences prefs)
    {
      // The list is cleared and refilled, so the order of the selected list becomes the stored
      // column order.
      prefs.NaviTreeSelectedColumns.Clear();
      foreach (string item in _lbSelected.Items)
      {
        prefs.NaviTreeSelectedColumns.Add(CAMTreeView.FindColumnNameWithTranslation(item));
      }

      // Notify UI components of change
      ONT.Instance.GeometryView.UpdateColumns();
      ONT.Instance.ToolView.UpdateColumns();
      ONT.Instance.ProgramView.UpdateColumns();
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      _lbAvailable = new ListBox();
      _lbSelected = new ListBox();
      _btnUnselect = new Button();
      _btnSelect = new Button();
      _btnMoveUp = new Button();
      _btnMoveDown = new Button();
      _lblAvailable = new Label();
      _lblSelected = new Label();
      this.SuspendLayout();
      //
      // _lbAvailable
      //
      _lbAvailable.FormattingEnabled = true;
      _lbAvailable.Location = new Point(14, 36);
      _lbAvailable.Name = "_lbAvailable";
      _lbAvailable.Size = new Size(180, 225);
      _lbAvailable.TabIndex = 0;
      _lbAvailable.SelectedIndexChanged += new EventHandler(_lbAvailable_SelectedIndexChanged);
      //
      // _lbSelected
      //
      _lbSelected.FormattingEnabled = true;
      _lbSelected.Location = new Point(250, 36);
      _lbSelected.Name = "_lbSelected";
      _lbSelected.Size = new Size(180, 225);
      _lbSelected.TabIndex = 1;
      _lbSelected.SelectedIndexChanged += new EventHandler(_lbSelected_SelectedIndexChanged);
      //
      // _btnUnselect
      //
      _btnUnselect.Location = new Point(207, 114);
      _btnUnselect.Name = "_btnUnselect";
      _btnUnselect.Size = new Size(30, 30);
      _btnUnselect.TabIndex = 2;
      _btnUnselect.UseVisualStyleBackColor = true;
      _btnUnselect.Click += new EventHandler(_btnUnselect_Click);
      //
      // _btnSelect
      //
      _btnSelect.Location = new Point(207, 150);
      _btnSelect.Name = "_btnSelect";
      _btnSelect.Size = new Size(30, 30);
      _btnSelect.TabIndex = 3;
      _btnSelect.UseVisualStyleBackColor = true;
      _btnSelect.Click += new EventHandler(_btnSelect_Click);
      //
      // _btnMoveUp
      //
      _btnMoveUp.Location = new Point(443, 36);
      _btnMoveUp.Name = "_btnMoveUp";
      _btnMoveUp.Size = new Size(30, 30);
      _btnMoveUp.TabIndex = 4;
      _btnMoveUp.UseVisualStyleBackColor = true;
      _btnMoveUp.Click += new EventHandler(_btnMoveUp_Click);
      //
      // _btnMoveDown
      //
      _btnMoveDown.Location = new Point(443, 72);
      _btnMoveDown.Name = "_btnMoveDown";
      _btnMoveDown.Size = new Size(30, 30);
      _btnMoveDown.TabIndex = 5;
      _btnMoveDown.UseVisualStyleBackColor = true;
      _btnMoveDown.Click += new EventHandler(_btnMoveDown_Click);
      //
      // _lblAvailable
      //
      _lblAvailable.AutoSize = true;
      _lblAvailable.Location = new Point(11, 10);
      _lblAvailable.Name = "_lblAvailable";
      _lblAvailable.Size = new Size(92, 13);
      _lblAvailable.TabIndex = 6;
      _lblAvailable.Text = "Available columns";
      //
      // _lblSelected
      //
      _lblSelected.AutoSize = true;
      _lblSelected.Location = new Point(250, 10);
      _lblSelected.Name = "_lblSelected";
      _lblSelected.Size = new Size(91, 13);
      _lblSelected.TabIndex = 7;
      _lblSelected.Text = "Selected columns";
      //
      // UCMultiColumnNaviTree
      //
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(_lblSelected);
      this.Controls.Add(_lblAvailable);
      this.Controls.Add(_btnMoveDown);
      this.Controls.Add(_btnMoveUp);
      this.Controls.Add(_btnSelect);
      this.Controls.Add(_btnUnselect);
      this.Controls.Add(_lbSelected);
      this.Controls.Add(_lbAvailable);
      this.Name = "UCMultiColumnNaviTree";
      this.Size = new Size(519, 347);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
