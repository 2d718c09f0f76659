/*
 * Shows the preferences' custom speed entries in a five-column grid and lets the user pick global
 * process and non-process move speeds. Init fills the grid and both combos from
 * MachiningPreferences. The grid events then edit _prefs.CustomSpeedList in place: validating a
 * row updates or appends an entry, deleting a row removes one, and entering the new row fills it
 * with defaults. These events rely on grid row i matching CustomSpeedList[i]. Save writes the
 * combo choices back, and the reset button saves and then pushes those speeds onto every
 * instruction node of all operations.
 */
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;
namespace DRAVEVIO.Robotics.MachiningPlus
{
  public partial class UCSpeedInfoBasic : UserControl, IUCContentOption
  {
    /// <summary>
    /// Kept for every handler. The grid events change its CustomSpeedList directly, so row edits
    /// reach the preferences without waiting for Save.
    /// </summary>
    private MachiningPreferences _prefs;
    public UCSpeedInfoBasic(MachiningPreferences prefs)
    {
      InitializeComponent();
      // Headers are set from resources here. The cell order Name, TCP, Ori, Leax, Reax is the
      // order that RowValidating checks by index.
      _speedDataGrid.Columns[0].HeaderText = AppResources.Name;
      _speedDataGrid.Columns[1].HeaderText = AppResources.SpeedTCP;
      _speedDataGrid.Columns[2].HeaderText = AppResources.SpeedOri;
      _speedDataGrid.Columns[3].HeaderText = AppResources.SpeedLeax;
      _speedDataGrid.Columns[4].HeaderText = AppResources.SpeedReax;
      this.m_grpSpeedSetting.Text = AppResources.GlobalSpeedSettings;
      this.m_lblProcessSpeed.Text = AppResources.ProcessMoveSpeed;
      this.m_lblNonProcessSpeed.Text = AppResources.NonProcessMoveSpeed;
      this._resetButton.Text = AppResources.OverwriteAllTargets;
      Init(prefs);
    }
    private void Init(MachiningPreferences prefs)
    {
      _prefs = prefs;
      foreach (Speedinfo item in prefs.CustomSpeedList)
      {
        object[] data = new object[5];
        data[0] = item.Name;
        // System presets show blank speed cells, and RowValidating skips these rows, so the blanks
        // are never checked as numbers.
        if (item.isSystem)
        {
          data[1] = string.Empty;
          data[2] = string.Empty;
          data[3] = string.Empty;
          data[4] = string.Empty;
        }
        else
        {
          data[1] = item.TCP.ToString();
          data[2] = item.Ori.ToString();
          data[3] = item.Leax.ToString();
          data[4] = item.Reax.ToString();
        }
        _speedDataGrid.Rows.Add(data);
      }
      // Both combos list SpeedList names in SpeedList order, so each combo's SelectedIndex is also
      // an index into SpeedList. Setting Text on a DropDownList selects the item with that text.
      this._motionSpeedCombo.Items.Clear();
      this._motionSpeedCombo.Items.AddRange(_prefs.SpeedList.Select(item => item.Name).ToArray());
      this._motionSpeedCombo.Text = _prefs.MotionSpeed.Name;
      this._nonProcessMotionSpeedCombo.Items.Clear();
      this._nonProcessMotionSpeedCombo.Items.AddRange(_prefs.SpeedList.Select(item => item.Name).ToArray());
      this._nonProcessMotionSpeedCombo.Text = _prefs.NonProcessMotionSpeed.Name;
    }

    public void Save(MachiningPreferences prefs)
    {
      // Looks up by index because the combo items were added in the same order as SpeedList.
      prefs.MotionSpeed = prefs.SpeedList[this._motionSpeedCombo.SelectedIndex];
      prefs.NonProcessMotionSpeed = prefs.SpeedList[this._nonProcessMotionSpeedCombo.SelectedIndex];
    }
    private bool IsEmptyRow(DataGridViewRow row)
    {
      bool isEmpty = true;
      foreach (DataGridViewCell cell in row.Cells)
      {
        if (cell.Value != null)
        {
          isEmpty = false;
          break;
        }
      }
      return isEmpty;
    }
    /// <summary>
    /// Checks every entry except the one at rowIndex, so a row that keeps its own name is not
    /// flagged. A new row has rowIndex equal to Count, so all entries are compared.
    /// </summary>
    private bool HasDuplicatedNameInSpeedList(int rowIndex, string name)
    {
      for (int i = 0; i < _prefs.CustomSpeedList.Count; i++)
      {
        if (i == rowIndex)
        {
          continue;
        }
        if (_prefs.CustomSpeedList[i].Name == name)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Accepts only a value that parses as a double above zero: "2.5" passes, while "0", "-5",
    /// "abc" and null fail.
    /// </summary>
    private bool IsCellValueGTZero(DataGridViewCell cell)
    {
      double v = 0.0;
      if (cell.Value == null) { return false; }
      if (!double.TryParse(cell.Value.ToString(), out v)) { return false; }
      if (v <= 0.0) { return false; }
      return true;
    }
    /// <summary>
    /// Checks run in order: name syntax, duplicate name, then TCP, Ori, Leax and Reax. The first
    /// failure sets the message, and the remaining checks are not run.
    /// </summary>
    private void _speedDataGrid_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
    {
      DataGridViewRow row = this._speedDataGrid.Rows[e.RowIndex];
      // System presets keep blank speed cells and unedited existing rows have nothing to apply.
      if (e.RowIndex < _prefs.CustomSpeedList.Count && (_prefs.CustomSpeedList[e.RowIndex].isSystem || !this._speedDataGrid.IsCurrentRowDirty))
      {
        return;
      }
      string errorInfo = null;
      if (row.Cells[0].Value == null || RASyntaxChecker.Check(InputType.String, row.Cells[0].Value.ToString()) != String.Empty)
      {
        errorInfo = AppResources.EXPORT_SPEED_NAME_ERROR;
      }
      else if (HasDuplicatedNameInSpeedList(e.RowIndex, row.Cells[0].Value.ToString()))
      {
        errorInfo = AppResources.EXPORT_SPEED_NAME_SAME;
      }
      else if (!IsCellValueGTZero(row.Cells[1]))
      {
        errorInfo = AppResources.EXPORT_SPEED_TCP_ERROR;
      }
      else if (!IsCellValueGTZero(row.Cells[2]))
      {
        errorInfo = AppResources.EXPORT_SPEED_ORI_ERROR;
      }
      else if (!IsCellValueGTZero(row.Cells[3]))
      {
        errorInfo = AppResources.EXPORT_SPEED_LEAX_ERROR;
      }
      else if (!IsCellValueGTZero(row.Cells[4]))
      {
        errorInfo = AppResources.EXPORT_SPEED_REAX_ERROR;
      }

      if (errorInfo != null)
      {
        MessageBox.Show(errorInfo);

        e.Cancel = true;
        // e.Cancel keeps the user in the row, and CancelEdit throws away the uncommitted text of
        // the current cell.
        this._speedDataGrid.CancelEdit();
        return;
      }

      if (e.RowIndex < _prefs.CustomSpeedList.Count)
      {
        Speedinfo speed = _prefs.CustomSpeedList[e.RowIndex];
        // Instruction nodes hold this same Speedinfo object, so SetData would change their speed
        // as well. That is why the user is asked first.
        if (IsSpeedinfoUsed(speed))
        {
          if (MessageBox.Show("This speed data is being used, Do you want to apply the change?", "Machining Plus", MessageBoxButtons.YesNo) == DialogResult.Yes)
          {
            speed.SetData(row);
            if (MainClass.PathEditBridge.Active)
            {
              MainClass.PathEditBridge.PathEdit.UpdateSpeed();
            }
          }
          else
          {
            // If the user declines, the entry stays unchanged and the row stays in edit mode.
            e.Cancel = true;
          }
        }
        else
        {
          speed.SetData(row);
        }
      }
      else
      {
        // A row index at or beyond Count means a new row, and appending it keeps row index and
        // list index aligned.
        Speedinfo newSpeed = new Speedinfo();
        newSpeed.SetData(row);
        _prefs.CustomSpeedList.Add(newSpeed);
      }
    }

    private void _resetButton_Click(object sender, EventArgs e)
    {
      // Saving first puts the combo selections into _prefs before they are assigned to nodes.
      Save(this._prefs);

      // Each node in a path gets MotionSpeed when CAMOperation.IsProcessMotion is true, and
      // NonProcessMotionSpeed otherwise.
      CAMOperation[] operations = ((CAMGroup)CAMSetup.Instance.GeomRoot).GetAllOperations();
      foreach (CAMOperation operation in operations)
      {
        if (operation.CAMPath != null)
        {
          foreach (RobotInstructionNode node in operation.CAMPath)
          {
            if (CAMOperation.IsProcessMotion(node))
            {
              node.SpeedInfo = this._prefs.MotionSpeed;
            }
            else
            {
              node.SpeedInfo = this._prefs.NonProcessMotionSpeed;
            }
          }
        }
      }
      if (MainClass.PathEditBridge.Active)
      {
        MainClass.PathEditBridge.PathEdit.UpdateSpeed();
      }
    }

    /// <summary>
    /// Walks only the GeometryGroup children of the root and their operations. It returns at the
    /// first node whose SpeedInfo is the same object reference; equal values in a different object
    /// do not count.
    /// </summary>
    private bool IsSpeedinfoUsed(Speedinfo speed)
    {
      foreach (CAMObject geomItem in ((CAMGroup)CAMSetup.Instance.GeomRoot).Children)
      {
        if (geomItem is GeometryGroup)
        {
          GeometryGroup group = geomItem as GeometryGroup;
          foreach (CAMOperation operation in ((CAMGroup)group).Children)
          {
            if (operation != null && operation.CAMPath != null)
            {
              List<CAMInstructionNode> camPath = operation.CAMPath;
              if (camPath.Exists(node => ((RobotInstructionNode)node).SpeedInfo == speed))
              {
                return true;
              }
            }
          }
        }
      }
      return false;
    }

    private void _speedDataGrid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
    {
      // Removes the entry at the deleted row's index so the remaining rows stay aligned with the
      // list.
      _prefs.CustomSpeedList.RemoveAt(e.Row.Index);
    }

    private void _speedDataGrid_CellEnter(object sender, DataGridViewCellEventArgs e)
    {
      DataGridView dgv = sender as DataGridView;
      if (dgv == null) { return; }
      DataGridViewRow lastRow = dgv.Rows[e.RowIndex];
      // Fills the new-row placeholder with defaults. The name is the first free "vNC_UDSPEED" + i,
      // so if vNC_UDSPEED0 and vNC_UDSPEED1 already exist, the row gets vNC_UDSPEED2.
      if (lastRow.IsNewRow)
      {
        string name = string.Empty;
        int i = 0;
        while (true)
        {
          name = "vNC_UDSPEED" + i;
          if (!_prefs.CustomSpeedList.Exists(item => item.Name == name)) { break; }
          i++;
        }
        lastRow.Cells[0].Value = name;
        lastRow.Cells[1].Value = "50";
        lastRow.Cells[2].Value = "100";
        lastRow.Cells[3].Value = "5000";
        lastRow.Cells[4].Value = "50";
        // Marks the current cell dirty so the defaults count as an edit, and the row is committed
        // and validated when the user leaves it.
        dgv.NotifyCurrentCellDirty(true);
      }
    }
  }
}
