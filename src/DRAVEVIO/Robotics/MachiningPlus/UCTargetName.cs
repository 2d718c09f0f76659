/*
 * Lets the user choose which name components make up instruction names, and in what order, using
 * an available list and an ordered selected list. Init fills both lists from the preferences,
 * showing localized labels found under a resource-key prefix. The arrow buttons move labels
 * between the lists and reorder the selected one. Save turns the selected labels back into enum
 * values in list order. Both lists hold only display strings, so Save depends on each label
 * matching its resource text exactly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

    public partial class UCTargetName : System.Windows.Forms.UserControl, IUCContentOption
    {
        /// <summary>
        /// Put in front of an enum name to form the resource key of its display label, e.g.
        /// ProgramId becomes NameComponent_ProgramId.
        /// </summary>
        private const string kStringPrefix = "NameComponent_";

        public UCTargetName(MachiningPreferences prefs)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Init(prefs);
            _lblAvailable.Text = AppResources.AvailableNameComponents;
            _lblSelected.Text = AppResources.SelectedNameComponents;
            _tbNotice.Text = AppResources.NameComponent_Notice;

            _btnSelect.Image = Resources.move_right;
            _btnUnselect.Image = Resources.move_left;

            _btnMoveUp.Image = ResManager.GetImage("_14_Move_Up_28_28");
            _btnMoveDown.Image = ResManager.GetImage("_15_Move_Down_28_28");

            // Reordering stays off until a single entry in the selected list is chosen;
            // UpdateButtons then turns it on.
            _btnMoveUp.Enabled = false;
            _btnMoveDown.Enabled = false;
        }

        #region Init
        private void Init(MachiningPreferences prefs)
        {
            System.Collections.Generic.List<string> availableNameComponents = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> selectedNameComponents = new System.Collections.Generic.List<string>();

            // Starts from every enum name except None, so None is never shown or chosen.
            availableNameComponents.AddRange(Enum.GetNames(typeof(NameComponent)));
            availableNameComponents.Remove(NameComponent.None.ToString());

            string name;
            // Walks the saved components in order, so the selected list keeps the saved order. A
            // name moves only while it is still available, so a repeated component or a None in
            // the preferences is skipped.
            foreach (NameComponent comp in prefs.InstructionNameComponents)
            {
                name = comp.ToString();
                if (availableNameComponents.Contains(name))
                {
                    availableNameComponents.Remove(name);
                    selectedNameComponents.Add(name);
                }
            }

            _lbAvailable.Items.Clear();
            foreach (string comp in availableNameComponents)
            {
                // Available entries follow enum declaration order, minus those already selected.
                _lbAvailable.Items.Add(AppResources.ResourceManager.GetString(kStringPrefix + comp));
            }
            _lbSelected.Items.Clear();
            foreach (string comp in selectedNameComponents)
            {
                _lbSelected.Items.Add(AppResources.ResourceManager.GetString(kStringPrefix + comp));
            }
        }
        #endregion Init

        #region Save
        public void Save(MachiningPreferences prefs)
        {
            // The saved list is rebuilt from scratch, so Save replaces the old components rather
            // than merging with them.
            prefs.InstructionNameComponents.Clear();

            NameComponent component;
            foreach (string nameComponent in _lbSelected.Items)
            {
                // A label that matches none of the six resources stays None and is dropped, so the
                // saved list can be shorter than the selected list.
                component = NameComponent.None;
                if (nameComponent == AppResources.NameComponent_ProgramId)
                {
                    component = NameComponent.ProgramId;
                }
                else if (nameComponent == AppResources.NameComponent_ProgramName)
                {
                    component = NameComponent.ProgramName;
                }
                else if (nameComponent == AppResources.NameComponent_OperationId)
                {
                    component = NameComponent.OperationId;
                }
                else if (nameComponent == AppResources.NameComponent_OperationName)
                {
                    component = NameComponent.OperationName;
                }
                else if (nameComponent == AppResources.NameComponent_ProcessType)
                {
                    component = NameComponent.ProcessType;
                }
                else if (nameComponent == AppResources.NameComponent_InstructionIndex)
                {
                    component = NameComponent.InstructionIndex;
                }

                if (component != NameComponent.None)
                {
                    prefs.InstructionNameComponents.Add(component);
                }
            }
        }
        #endregion Save

        #region Event Handler
        private void _btnUnselect_Click(object sender, EventArgs e)
        {
            if (_lbSelected.SelectedItem != null)
            {
                // the instruction index can't be unselected
                if (_lbSelected.SelectedItem == AppResources.NameComponent_InstructionIndex)
                {
                    RALogger.Warning(AppResources.InstructionIndexCanNotBeRemoved);
                    return;
                }

                // The index is read before removal so the selection can stay at the same position.
                // For example, removing the third of three entries leaves two, index 2 is out of
                // range, and the last entry (index 1) is selected.
                int index = _lbSelected.SelectedIndex;
                string name = _lbSelected.SelectedItem as string;

                _lbSelected.Items.Remove(name);
                // Returned entries go to the end of the available list, not back to their enum
                // position.
                _lbAvailable.Items.Add(name);

                if (_lbSelected.Items.Count > 0)
                {
                    if (index < _lbSelected.Items.Count)
                        _lbSelected.SelectedIndex = index;
                    else
                        _lbSelected.SelectedIndex = _lbSelected.Items.Count - 1;
                }
            }
        }

        private void _btnSelect_Click(object sender, EventArgs e)
        {
            if (_lbAvailable.SelectedItem != null)
            {
                // Follows the same keep-position rule as unselect. The chosen entry is added to
                // the end of the selected list, so it becomes the last name component.
                int index = _lbAvailable.SelectedIndex;
                string name = _lbAvailable.SelectedItem as string;

                _lbAvailable.Items.Remove(name);
                _lbSelected.Items.Add(name);

                if (_lbAvailable.Items.Count > 0)
                {
                    if (index < _lbAvailable.Items.Count)
                        _lbAvailable.SelectedIndex = index;
                    else
                        _lbAvailable.SelectedIndex = _lbAvailable.Items.Count - 1;
                }
            }
        }

        private void UpdateButtons()
        {
            _btnMoveUp.Enabled = false;
            _btnMoveDown.Enabled = false;

            // Moving is offered only for a single selected entry: up when it is not first and down
            // when it is not last. This keeps the indexes used by the move handlers in range.
            if (_lbSelected.SelectedItems.Count == 1)
            {
                int index = _lbSelected.SelectedIndex;
                if (index > 0)
                {
                    _btnMoveUp.Enabled = true;
                }
                if (index < _lbSelected.Items.Count - 1)
                {
                    _btnMoveDown.Enabled = true;
                }
            }
        }

        private void ExchangeItem(int index0, int index1)
        {
            // Removes the entry at index0 and reinserts it at index1, which swaps adjacent
            // entries. For example, [A, B, C] with (0, 1) gives [B, A, C].
            string item0 = _lbSelected.Items[index0] as string;
            _lbSelected.Items.RemoveAt(index0);
            _lbSelected.Items.Insert(index1, item0);
        }

        private void _btnMoveUp_Click(object sender, System.EventArgs e)
        {
            int index = _lbSelected.SelectedIndex;
            // Moves the entry above the selection down one place, which brings the selected entry
            // up one. The index is at least 1, because the button is only enabled then.
            ExchangeItem(index - 1, index);
            UpdateButtons();
        }

        private void _btnMoveDown_Click(object sender, System.EventArgs e)
        {
            int index = _lbSelected.SelectedIndex;
            ExchangeItem(index, index + 1);
            UpdateButtons();
            // The moved entry now sits at index + 1. Selecting it keeps the selection on the entry
            // the user moved, clamped to the last index.
            if (index < _lbSelected.Items.Count - 1)
            {
                _lbSelected.SelectedIndex = index + 1;
            }
            else
            {
                _lbSelected.SelectedIndex = _lbSelected.Items.Count - 1;
            }
        }

        private void _lbAvailable_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Select is enabled only while an available entry is chosen.
            if (_lbAvailable.SelectedItem != null)
            {
                _btnSelect.Enabled = true;
            }
            else
            {
                _btnSelect.Enabled = false;
            }
        }

        private void _lbSelected_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_lbSelected.SelectedItem != null)
            {
                _btnUnselect.Enabled = true;
            }
            else
            {
                _btnUnselect.Enabled = false;
            }
            // Changing the selection also refreshes the move buttons.
            UpdateButtons();
        }
        #endregion Event Handler
    }
}
