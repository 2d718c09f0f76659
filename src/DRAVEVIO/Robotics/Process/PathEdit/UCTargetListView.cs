/*
 * Shows the instruction nodes of one operation in a grid, one row per node with a status icon,
 * name, motion type, speed and pre/post event markers, and edits them through a context menu and
 * helper tool windows. When an operation is picked in the combo box, its nodes, task, work object,
 * tool data and lock flag are read from PathEdit.Delegate into RobotPath, and a BackgroundWorker
 * then builds the rows in batches that are appended on the UI thread. Grid selection goes to
 * PathEdit, to the path player and to whichever helper windows (speed, smoothing, tool contact,
 * belt sander, events) are open; those windows call back into UpdateSelectedItems to redraw the
 * selected rows. In sequence order a row index equals its RobotPath index; after sorting by speed
 * each row's Tag holds the RobotPath index, so lookups that honour _sortBy read the Tag instead.
 * Copy, delete and convert change RobotPath and the grid rows together, then report the change to
 * PathEdit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.Process.Motion;
using System.ComponentModel;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Machining;
using System.Text;
using DRAVEVIO.Robotics.Process.App;
using System.Reflection;
using System.Drawing.Drawing2D;
using DRAVEVIO.Robotics.Process.PathEvent;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public partial class UCTargetListView : UserControl, IToolWindowCtrl
    {
        /// <summary>
        /// Width in pixels of every status bitmap that GetImage draws; with kNodeImageHeight it
        /// gives a 40 by 24 cell image. Shapes and the plain block are centred against these sizes.
        /// </summary>
        private const Int32 kNodeImageWidth = 40;
        // The maximum height of status column.
        private const Int32 kNodeImageHeight = 24;
        // The block size of a motion status.
        private const Int32 kStateBlockWidth = 8;
        /// <summary>
        /// Height of that plain block. In a 40 by 24 image the 8 by 8 block starts at ((40-8)/2,
        /// (24-8)/2) = (16, 8).
        /// </summary>
        private const Int32 kStateBlockHeight = 8;
        /// <summary>
        /// Keys that the helper tool windows are registered under with ToolWindowManager. The first
        /// three are looked up before a window is created, so a second click reuses the open
        /// window, and AfterHideToolWindow removes those three when this view is hidden.
        /// </summary>
        private const String kToolWindowSetToolContact = "SetToolContact";
        private const String kToolWindowRotateToolContact = "RotateToolContact";
        private const String kToolWindowSetPosition = "SetPositionSmooth";
        private const String kToolWindowSetToolAxis = "SetToolAxis";
        /// <summary>
        /// Status bitmaps keyed by process type and colour name, e.g. "Process_Linear_Green". Each
        /// type/colour pair is drawn once, and all rows with that pair then share the same Image
        /// object.
        /// </summary>
        private Dictionary<String, Image> _cachedImages = new Dictionary<String, Image>();
        /// <summary>
        /// Backing field for Caption; it keeps the text even before a tool window exists.
        /// </summary>
        private String _caption;
        /// <summary>
        /// Set by BeforeShowToolWindow. While it is null, Caption changes are only stored and show
        /// up the next time the window is shown.
        /// </summary>
        private ToolWindow _toolWindow = null;
        /// <summary>
        /// The numeric values are positions in the colors array in GetImage, so their order must
        /// match that array: Green, Yellow, Red, Blue, Black.
        /// </summary>
        private enum StatusColorIndex
        {
            Green = 0,
            Yellow = 1,
            Red = 2,
            Blue = 3,
            Black = 4,
        }

        // The window which adjust the speend.
        private UCSetSpeed _ucSetSpeed;
        /// <summary>
        /// Open helper windows. Each one is created by its menu handler; the smoothing, tool
        /// contact and belt sander ones are reset to null by their ViewDidClose callbacks. Every
        /// non-null one is refreshed when the grid selection changes.
        /// </summary>
        private UCSmoothToolAxis _ucSmoothToolAxis;
        private UCSetPositionSmooth _ucSetPositionSmooth;
        private UCSetToolContact _ucSetToolContact;
        private UCRotateToolContact _ucRotateToolContact;
        private UCSetBeltSanderAngle _ucSetBeltSanderAngle;
        /// <summary>
        /// Set by menuSetEvents_Click just before its modal dialog opens; selection changes push
        /// the selected nodes into it.
        /// </summary>
        private UCCurrent _ucCurrent;
        // The id of tool window.
        public const String ID = "OperationInstructions";
        /// <summary>
        /// Prefix of the window caption; Update turns it into e.g. "Instructions: Group1" for
        /// operation group "Group1".
        /// </summary>
        public const String CAPTION = "Instructions";

        /// <summary>
        /// Update sets Operation when it is given a concrete operation index, which disables the
        /// combo box. It sets OperationGroup for index -1, which leaves the combo box free to
        /// switch operations.
        /// </summary>
        public enum ActionObjectType
        {
            None = 0,
            OperationGroup = 1,
            Operation = 2
        }
        /// <summary>
        /// Tell whether we can change the contact type or not.
        /// </summary>
        private Boolean _contactChangable;

        #region Mutating
        /// <summary>
        /// Row order of the grid. The choice decides how a grid row is mapped back to a RobotPath
        /// entry.
        /// </summary>
        private enum SortBy
        {
            Sequence = 0,
            Speed = 1,
        };
        /// <summary>
        /// Sequence means row.Index is the RobotPath index. Speed means the rows have been
        /// reordered and row.Tag, set by UpdateInstructionSequence, holds the RobotPath index.
        /// </summary>
        private SortBy _sortBy = SortBy.Sequence;

        /// <summary>
        /// Set to true while menuDelete_Click removes rows, so _dataGrid_SelectionChanged ignores
        /// the selection changes that each removal raises and does not read RobotPath while it and
        /// the grid differ.
        /// </summary>
        private Boolean _rowsDeleting = false;
        #endregion

        /// <summary>
        /// Owner of the edit session. Most handlers dereference it without checking, so it must be
        /// assigned before the combo box selects an operation or the window is shown.
        /// </summary>
        public PathEdit PathEdit { get; set; }

        /// <summary>
        /// The caption of the tool window.
        /// </summary>
        public String Caption
        {
            get { return _caption; }
            // Stores the caption and, if the control is already hosted, pushes it straight into
            // the hosting tool window.
            set
            {
                _caption = value;
                if (_toolWindow != null)
                    _toolWindow.Caption = _caption;
            }
        }
        /// <summary>
        /// The name of current instruction group.
        /// 
        /// Note: to solve the problem that operation name can be renamed in project tree by user.
        /// </summary>
        public String OperationGroup { get; set; }
        /// <summary>
        /// The index of current instruction group.
        /// </summary>
        public Int32 OperationIndex { get; set; }
        /// <summary>
        /// The robot path to display.
        /// </summary>
        public List<RobotInstructionNode> RobotPath { get; set; }
        /// <summary>
        /// The active work object.
        /// </summary>   
        public RsWorkObject WorkObject { get; set; }
        /// <summary>
        /// The active tool data.
        /// </summary>
        public RsToolData ToolData { get; set; }
        /// <summary>
        /// Get the datagridview instance.
        /// Add for the use of Stutter Angle.
        /// </summary>
        public DataGridView DataGrid
        {
            // Exposes the grid so other editors can read its rows and selection directly.
            get { return _dataGrid; }
        }
        /// <summary>
        /// The active list of robot instructions.
        /// </summary>
        public List<RobotInstructionNode> CurrentInstructions
        {
            // Returns the whole RobotPath once an operation is selected, and null while the combo
            // box has no selection (for example before Update fills it).
            get
            {
                if (_operationComboBox.SelectedIndex >= 0)
                {
                    return RobotPath;
                }
                return null;
            }
        }

        /// <summary>
        /// The type of ActionObject
        /// a) 0 - None
        /// b) 1 - OperationGroup
        /// c) 2 - Operation
        /// </summary>
        public ActionObjectType ActionObject { get; set; }

        /// <summary>
        /// Replaces the designer's English texts with localized resource strings, marks the view as
        /// an operation-group view by default and wires the path player: its position drives row
        /// selection and its jump requests go to PathEdit.
        /// </summary>
        public UCTargetListView()
        {
            InitializeComponent();

            // Column indexes 0 to 5 follow the designer order State, Instruction, Motion, Speed,
            // Pre-Event, Post-Event; CreateDataGridRow and UpdateListViewItem write cells in the
            // same order.
            _dataGrid.Columns[0].HeaderText = App.Resources.ColumnState;
            _dataGrid.Columns[1].HeaderText = App.Resources.ColumnInstruction;
            _dataGrid.Columns[2].HeaderText = App.Resources.ColumnMotion;
            _dataGrid.Columns[3].HeaderText = App.Resources.ColumnSpeed;
            _dataGrid.Columns[4].HeaderText = App.Resources.ColumnPreEvent;
            _dataGrid.Columns[5].HeaderText = App.Resources.ColumnPostEvent;
            menuCopyAndInsert.Text = App.Resources.MenuCopy;
            insertAboveToolStripMenuItem1.Text = App.Resources.MenuInsertAbove;
            insertBelowToolStripMenuItem1.Text = App.Resources.MenuInsertBelow;
            menuDelete.Text = App.Resources.MenuDelete;
            _convertToolStripMenuItem.Text = App.Resources.MenuConvert;
            setSpeedInfoToolStripMenuItem.Text = App.Resources.MenuSetSpeed;
            _jumpHomeToolStripMenuItem.Text = App.Resources.MenuJumpHome;
            orderByToolStripMenuItem.Text = App.Resources.MenuSortBy;
            speedDataToolStripMenuItem1.Text = App.Resources.MenuSortBySpeedData;
            instructionToolStripMenuItem1.Text = App.Resources.MenuSortByInstructionSequence;
            setLinearPositionToolStripMenuItem.Text = App.Resources.MenuSetPosition;
            // Both Set Position items get the same label. _dataGrid_CellMouseDown shows only one
            // of them: the submenu for a single circular node, the plain item otherwise.
            setCircularPositionToolStripMenuItem.Text = App.Resources.MenuSetPosition;
            target1ToolStripMenuItem.Text = App.Resources.MenuCirPoint;
            target2ToolStripMenuItem.Text = App.Resources.MenuToPoint;
            bothTargetsToolStripMenuItem.Text = App.Resources.MenuBothPoint;
            setEventsToolStripMenuItem.Text = App.Resources.MenuBindEvents;
            setToolContactToolStripMenuItem.Text = App.Resources.MenuSetToolContact;
            rotateAroundToolStripMenuItem.Text = App.Resources.MenuRotateToolContact;
            setPositionSmoothToolStripMenuItem.Text = App.Resources.MenuSmoothPosition;
            smoothToolAxisToolStripMenuItem.Text = App.Resources.MenuSmoothToolAxis;
            setToolContactSmoothToolStripMenuItem.Text = App.Resources.MenuSmoothToolContactHeight;
            rotateToolContactSmoothToolStripMenuItem.Text = App.Resources.MenuSmoothRotationAroundToolContact;
            smoothBeltSanderAngleStripMenuItem.Text = App.Resources.MenuSmoothBeltSanderAngle;
            // A new view behaves as an operation-group view until Update says otherwise.
            ActionObject = ActionObjectType.OperationGroup;
            // PlayerValueChanged selects the row whose index equals the player's Value, and the
            // player calls JumpToTarget when it needs the robot moved to a target.
            _player.ValueChanged += PlayerValueChanged;
            _player.JumpToTarget = JumpToTarget;
        }

        #region Handle delete-key-hook problem
        // To remove "save-changes" confirmation dialog.

        private void KeyDownHook(object sender, KeyEventArgs e)
        {
            // Only logs when Delete is pressed with rows selected. It is installed by
            // PrintKeyDownEvents in place of the KeyDown handlers it finds.
            if (e.KeyCode == Keys.Delete)
            {
                if (_dataGrid.SelectedRows.Count > 0)
                {
                    Logger.AddMessage("Delete keyDown");
                }
            }
        }

        // For debug only, The method below is to find out all key-down callbacks in or out of this control.
        private void PrintKeyDownEvents(Control control)
        {


            // Walks this control and all its children recursively. For each control whose KeyDown
            // delegate RSHelper.GetKeyDown returns, it logs the control type and delegate, then
            // uses reflection on the private Control.EventKeyDown key and Component.Events list to
            // remove that delegate and add KeyDownHook instead.
            Delegate d = RSHelper.GetKeyDown(control);
            if (d != null)
            {
                Logger.AddMessage("    control: " + control.GetType().FullName);
                Logger.AddMessage("    keyDown: "+ d);
                // EventKeyDown is a static non-public key object, and Events is a non-public
                // instance property. Both are reached by reflection because handlers cannot be
                // removed from outside without the original delegate.
                Object evtKeyDown = typeof(Control).GetField("EventKeyDown", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                System.ComponentModel.EventHandlerList eventHandlerList = (System.ComponentModel.EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control, null);
                eventHandlerList.RemoveHandler(evtKeyDown, d);
                eventHandlerList.AddHandler(evtKeyDown, new KeyEventHandler(KeyDownHook));
            }
            foreach (Control subControl in control.Controls)
            {
                PrintKeyDownEvents(subControl);
            }
        }

        #endregion

        /// <summary>
        /// Stops playback before changing Enabled, so a disabled player is never left running.
        /// </summary>
        public void EnablePlayer(Boolean enabled)
        {
            _player.Stop();
            _player.Enabled = enabled;
        }

        /// <summary>
        /// The player's Value is a row index. Selecting that row raises _dataGrid_SelectionChanged,
        /// which for a single row writes the same index back to the player.
        /// </summary>
        private void PlayerValueChanged()
        {
            // While the view is hidden the grid is left untouched, so playback does not move the
            // selection of an invisible list.
            if (this.Visible)
            {
                Int32 newSelectedIndex = _player.Value;
                _dataGrid.ClearSelection();
                _dataGrid.Rows[newSelectedIndex].Selected = true;
                // Scrolls so that the played row is the top visible row.
                _dataGrid.FirstDisplayedScrollingRowIndex = newSelectedIndex;
            }
        }

        #region Helper Methods

        /// <summary>
        /// Returns nodes in the order of the SelectedRows collection, which need not be the grid
        /// order. In speed order each row's Tag, not its position, gives the RobotPath index.
        /// </summary>
        private List<RobotInstructionNode> GetSelectedInstructions()
        {
            List<RobotInstructionNode> instructions = new List<RobotInstructionNode>();

            if (_sortBy == SortBy.Sequence)
            {
                foreach (DataGridViewRow row in _dataGrid.SelectedRows)
                {
                    instructions.Add(RobotPath[row.Index]);
                }
            }
            else
            {
                foreach (DataGridViewRow row in _dataGrid.SelectedRows)
                {
                    instructions.Add(RobotPath[(Int32)row.Tag]);
                }
            }

            return instructions;
        }

        /// <summary>
        /// Same mapping as GetSelectedInstructions, but the row indexes are sorted first, so the
        /// nodes come back in top-to-bottom grid order. For example, rows selected as 5, 3, 4 give
        /// nodes for rows 3, 4, 5.
        /// </summary>
        public List<RobotInstructionNode> GetSelectedInstructionsContinuous()
        {
            List<RobotInstructionNode> instructions = new List<RobotInstructionNode>();

            // Get indexes of selected rows
            List<Int32> indexes = new List<Int32>();
            foreach (DataGridViewRow row in _dataGrid.SelectedRows)
            {
                indexes.Add(row.Index);
            }
            indexes.Sort();

            if (_sortBy == SortBy.Sequence)
            {
                foreach (Int32 index in indexes)
                {
                    instructions.Add(RobotPath[index]);
                }
            }
            else
            {
                // In speed order the grid order differs from path order, so each sorted row index
                // is turned back into a RobotPath index through that row's Tag.
                foreach (Int32 index in indexes)
                {
                    DataGridViewRow row = _dataGrid.Rows[index];
                    instructions.Add(RobotPath[(Int32)row.Tag]);
                }
            }

            return instructions;
        }

        /// <summary>
        /// Get those targets selected.
        /// </summary>
        /// <returns></returns>
        private List<RobotTarget> GetSelectedTargets()
        {
            // Flattens the selected nodes into their targets: Target1 first, then Target2 when
            // present. Two circular nodes give four targets and two linear nodes give two.
            List<RobotTarget> targets = new List<RobotTarget>();
            foreach (RobotInstructionNode node in GetSelectedInstructions())
            {
                if (node.Target1 != null)
                {
                    targets.Add(node.Target1);
                }
                if (node.Target2 != null)
                {
                    targets.Add(node.Target2);
                }
            }
            return targets;
        }

        /// <summary>
        /// Update the combobox of the window which lists all the operations in operation group.
        /// </summary>
        /// <param name="index"></param>
        private void UpdateOperationCombo(Int32 index)
        {
            // Refills the combo box from the operation names PathEdit.Delegate returns.
            // Items.Clear leaves no selection, so assigning index afterwards raises
            // _operationComboBox_SelectedIndexChanged, which loads that operation. The index must
            // be within the new item count.
            _operationComboBox.Items.Clear();
            foreach (String opName in PathEdit.Delegate.GetOperationNames())
            {
                _operationComboBox.Items.Add(opName);
            }
            // When the delegate returns no names, nothing gets selected and no operation is
            // loaded.
            if (_operationComboBox.Items.Count > 0)
            {
                _operationComboBox.SelectedIndex = index;
            }
        }
        /* Helper Methods, they find out which icon of an instruction to be display */
        private StatusColorIndex GetStatusColorIndex(RobotInstructionNode node)
        {
            // Target1 must be non-null. Its error wins, and Target2's error is used only when
            // Target1 is Ok. For example, Target1 Ok and Target2 MechJointLimitError give Red.
            MotionErrorType mErrorType = node.Target1.ErrorType;
            if (mErrorType == MotionErrorType.Ok && node.Target2 != null)
            {
                mErrorType = node.Target2.ErrorType;
            }
            // Collision follows the same rule: Target2 is checked only when Target1 is free of
            // collision.
            Boolean hasCollision = node.Target1.Collision;
            if (!hasCollision && node.Target2 != null)
            {
                hasCollision = node.Target2.Collision;
            }
            StatusColorIndex c;
            switch (mErrorType)
            {
                // Limit-hit and external-axis errors are shown as yellow warnings, while missing
                // configuration and out-of-limit errors are shown as red.
                case MotionErrorType.ExTargetError:
                case MotionErrorType.MechJointLimitHitError:
                case MotionErrorType.MechOrientationLimitHitError:
                case MotionErrorType.InvalidExtAxisValue:
                    c = StatusColorIndex.Yellow;
                    break;
                case MotionErrorType.Ok:
                    c = StatusColorIndex.Green;
                    break;
                case MotionErrorType.NoValidConfigError:
                case MotionErrorType.MechJointLimitError:
                case MotionErrorType.MechOrientationLimitError:
                    c = StatusColorIndex.Red;
                    break;
                case MotionErrorType.DefaultValueError:
                    c = StatusColorIndex.Blue;
                    break;
                default:
                    c = StatusColorIndex.Black;
                    break;
            }
            // A collision only matters when the motion itself is Ok; it then gives Blue, the same
            // colour as DefaultValueError. A node with both a red error and a collision stays Red.
            if (mErrorType == MotionErrorType.Ok && hasCollision)
            {
                c = StatusColorIndex.Blue;
            }
            return c;
        }

        /// <summary>
        /// Builds or reuses the 40 by 24 status icon: a process icon on the left plus a coloured
        /// shape whose form depends on the process type. Process types outside the
        /// approach/process/depart groups get a plain centred block.
        /// </summary>
        private Image GetImage(RobotInstructionNode node)
        {
            Image image = null;
            // Indexed by StatusColorIndex, so this array's order must match that enum.
            Color[] colors = { Color.Green, Color.Yellow, Color.Red, Color.Blue, Color.Black };
            Color color = colors[(Int32)GetStatusColorIndex(node)];
            // The cache key uses the colour's name, e.g. Color.Green gives "Green", so each
            // process type and colour pair is drawn once.
            String key = String.Format("{0}_{1}", node.ProcessType, color.Name);

            if (_cachedImages.ContainsKey(key))
            {
                image = _cachedImages[key];
            }
            else
            {
                image = new Bitmap(kNodeImageWidth, kNodeImageHeight);
                // Indexed by the ProcessType ordinal: 0 draws a triangle, 1 a round, 2 a diamond.
                // It is only read when pImage was found, so the -1 entry for ordinal 0 draws no
                // shape.
                Int32[] typeToShapeIndex = { -1, 0, 1, 2, 0, 1, 2, 0, 1, 2 };
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    ProcessType pType = node.ProcessType;
                    Image pImage = null;
                    if (pType == ProcessType.Approach_Circular || pType == ProcessType.Approach_Joint || pType == ProcessType.Approach_Linear)
                    {
                        pImage = Resources.process_approach;
                    }
                    else if (pType == ProcessType.Process_Circular || pType == ProcessType.Process_Joint || pType == ProcessType.Process_Linear)
                    {
                        pImage = Resources.process_process;
                    }
                    else if (pType == ProcessType.Depart_Circular || pType == ProcessType.Depart_Joint || pType == ProcessType.Depart_Linear)
                    {
                        pImage = Resources.process_depart;
                    }
                    Brush brush = new SolidBrush(color);
                    if (pImage != null)
                    {
                        // The icon is drawn scaled to 16 by 16 at the left edge. The vertical
                        // offset is computed from the resource's own height, not from 16.
                        graphics.DrawImage(pImage, 0, (image.Height - pImage.Height) / 2, 16, 16);
                        Int32 shapeIndex = typeToShapeIndex[(Int32)pType];
                        if (shapeIndex == 0) // draw a triangle.
                        {
                            // The 14-pixel triangle is moved 17 to the right and down (24-14)/2 =
                            // 5, giving corners (17,5), (17,19) and (31,12), just right of the
                            // 16-pixel icon.
                            Point[] points = { new Point(0, 0), new Point(0, 14), new Point(14, 7) };
                            for (Int32 i = 0; i < points.Length; i++)
                            {
                                points[i].X += 17;
                                points[i].Y += (image.Height - 14) / 2;
                            }
                            graphics.FillPolygon(brush, points);
                        }
                        else if (shapeIndex == 1) // draw a round.
                        {
                            // A full 360-degree pie in a 14 by 14 box at (17,5) fills a circle in
                            // the same place as the triangle.
                            Point point = new Point(17, (image.Height - 14) / 2);
                            graphics.FillPie(brush, new System.Drawing.Rectangle(point, new Size(14, 14)), 0, 360);
                        }
                        else if (shapeIndex == 2) // draw a diamond.
                        {
                            // The diamond is 16 wide and 14 tall. It is moved 16 right and
                            // (24-16)/2 = 4 down, giving (16,11), (24,18), (32,11) and (24,4).
                            Point[] points = { new Point(0, 7), new Point(8, 14), new Point(16, 7), new Point(8, 0) };
                            for (Int32 i = 0; i < points.Length; i++)
                            {
                                points[i].X += 16;
                                points[i].Y += (image.Height - 16) / 2;
                            }
                            graphics.FillPolygon(brush, points);
                        }
                    }
                    else // draw a rectangle.
                    {
                        // No process icon here, so only the 8 by 8 colour block is drawn, at (16,
                        // 8) in the 40 by 24 image.
                        graphics.FillRectangle(brush, (image.Width - kStateBlockWidth) / 2, (image.Height - kStateBlockHeight) / 2, kStateBlockWidth, kStateBlockHeight);
                    }
                }
                // Only newly drawn images reach this point, so each key is added once.
                _cachedImages.Add(key, image);
            }
            return image;
        }

        /// <summary>
        /// Formats one target for the tooltip. The status is "OK", "Collision" or the error name,
        /// and joints are converted from radians to degrees with two decimals, so 1.5708 becomes
        /// "90.00".
        /// </summary>
        private String TargetDescription(String name, RobotTarget target)
        {
            String status = String.Empty;
            if (target.ErrorType == MotionErrorType.Ok)
            {
                if (target.Collision)
                {
                    status = "Collision";
                }
                else
                {
                    status = "OK";
                }
            }
            else
            {
                status = "Configuration error: " + target.ErrorType.ToString();
            }
            String[] jointValues = new String[target.Joints.Length];
            for (Int32 i = 0; i < target.Joints.Length; i++)
            {
                jointValues[i] = String.Format("{0:0.00}", target.Joints[i] * 180 / System.Math.PI);
            }

            // The name is left-aligned in 9 characters, and 9E9 external axis values are written
            // as "9E9" instead of their full digits. A result looks like "ToPoint   OK" followed
            // by lines "    Joints: { 0.00, 90.00 }" and "    Ex-axis: { 9E9 }".
            return String.Format("{0,-9} {1}\n    Joints: {{ {2} }}\n    Ex-axis: {{ {3} }}", name, status,
                    String.Join(", ", jointValues), String.Join(", ", target.ExAxisValues.Select(item => (item == 9E9) ? "9E9" : item.ToString())));
        }

        /// <summary>
        /// Builds the tooltip used on every cell of a row: tool and work object names, speed,
        /// process type, target details, then pre and post event chains.
        /// </summary>
        private String GetToolTipOfInstruction(RobotInstructionNode node)
        {
            StringBuilder toolTip = new StringBuilder();

            // A missing tool or work object is shown as an empty name rather than failing.
            toolTip.AppendFormat("ToolData={0}, WorkObject={1}\n", ToolData != null ? ToolData.Name : "", WorkObject != null ? WorkObject.Name : "");

            Speedinfo speedInfo = node.SpeedInfo;
            // With no Speedinfo the speed falls back to node.Speed's text. A system speed shows
            // only its name, and a user speed also lists TCP, orientation and external axis values
            // in brackets.
            if (speedInfo == null)
            {
                toolTip.AppendFormat("Speed={0}\n", DisplaySpeedInfo(node));
            }
            else if (speedInfo.isSystem)
            {
                toolTip.AppendFormat("Speed={0}\n", node.SpeedName);
            }
            else
            {
                toolTip.AppendFormat("Speed={0} [{1},{2},{3},{4}]\n", node.SpeedName, speedInfo.TCP, speedInfo.Ori, speedInfo.Leax, speedInfo.Reax);
            }

            // Transition nodes get no process type line.
            if (node.ProcessType != ProcessType.Transition)
            {
                toolTip.AppendLine(node.ProcessType.ToString());
            }

            // A circular move labels Target1 as CirPoint and Target2 as ToPoint; every other move
            // has only Target1, labelled ToPoint.
            if (node.MotionType == MoveType.Circular)
            {
                toolTip.Append(TargetDescription("CirPoint", node.Target1));
                if (node.Target2 != null)
                {
                    toolTip.Append("\n");
                    toolTip.Append(TargetDescription("ToPoint", node.Target2));
                }
            }
            else
            {
                toolTip.Append(TargetDescription("ToPoint", node.Target1));
            }
            // Event lines are added only for non-empty lists, e.g. "Pre is Ev1 -> Ev2".
            if (node.Pre_Events != null && node.Pre_Events.Count != 0)
            {
                toolTip.Append("\n");
                toolTip.Append("Pre is " + getEventString(node.Pre_Events));
            }
            if (node.Post_Events != null && node.Post_Events.Count != 0)
            {
                toolTip.Append("\n");
                toolTip.Append("Post is " + getEventString(node.Post_Events));
            }
            return toolTip.ToString();
        }

        /// <summary>
        /// The Speed column shows the Speedinfo name when there is one, otherwise node.Speed's
        /// text.
        /// </summary>
        private String DisplaySpeedInfo(RobotInstructionNode node)
        {
            String displayString = String.Empty;
            if (node.SpeedInfo != null)
            {
                displayString = node.SpeedInfo.Name;
            }
            else
            {
                displayString = node.Speed.ToString();
            }
            return displayString;
        }

        /// <summary>
        /// Returns cell values in column order: status image, name, motion text, speed text,
        /// pre-event image, post-event image.
        /// </summary>
        private object[] CreateDataGridRow(RobotInstructionNode node)
        {
            object[] items = new object[] { GetImage(node), node.Name, getActionName(node), DisplaySpeedInfo(node), null, null };

            // Pre Event insert
            Image preImg = getHasEventImg(node, true);
            items[4] = preImg;

            // Post Event insert
            Image postImg = getHasEventImg(node, false);
            items[5] = postImg;
            return items;
        }

        /// <summary>
        /// index is a grid row index. In speed order the node is found through that row's Tag. All
        /// six cells and the tooltip are rewritten, so changes to a node become visible here.
        /// </summary>
        private void UpdateListViewItem(Int32 index)
        {
            var row = _dataGrid.Rows[index];
            RobotInstructionNode node;
            if (_sortBy == SortBy.Sequence)
            {
                node = RobotPath[index];
            }
            else
            {
                node = RobotPath[(Int32)row.Tag];
            }

            Image image = GetImage(node);
            row.Cells[0].Value = image;
            row.Cells[1].Value = node.Name;
            row.Cells[2].Value = getActionName(node);
            row.Cells[3].Value = DisplaySpeedInfo(node);

            // preEvent insert
            Image preImg = getHasEventImg(node, true);
            row.Cells[4].Value = preImg;

            // postEvent insert
            Image postImg = getHasEventImg(node, false);
            row.Cells[5].Value = postImg;

            // Every cell shares one tooltip, so hovering anywhere in the row shows the node
            // details.
            String toolTip = GetToolTipOfInstruction(node);
            foreach (var cell in row.Cells)
            {
                ((DataGridViewCell)cell).ToolTipText = toolTip;
            }
        }

        /// <summary>
        /// null means refresh every row. Any exception is logged as an error, and the rows after
        /// the failing one are left as they were.
        /// </summary>
        public void UpdateListViewItems(List<int> indexes)
        {
            try
            {
                if (indexes != null)
                {
                    foreach (var index in indexes)
                    {
                        UpdateListViewItem(index);
                    }
                }
                else
                {
                    for (int row = 0; row < _dataGrid.Rows.Count; row++)
                    {
                        UpdateListViewItem(row);
                    }
                }
            }
            catch (System.Exception e)
            {
                Logger.AddMessage(new LogMessage(e.Message, LogMessageSeverity.Error));
            }
        }

        /// <summary>
        /// Reloads the whole list and, once loading finishes, selects the first row.
        /// </summary>
        public void UpdateSpeed()
        {
            _expectedSelectedNodeIndex = 0;
            UpdateInstructionList();
        }

        /// <summary>
        /// Only the locked flag from GetOperationInfo is used: a locked operation disables the
        /// grid, and all other out values are ignored.
        /// </summary>
        public void UpdateForLockStatus()
        {
            String name;
            IEnumerable<RobotInstructionNode> targets;
            RsTask task;
            RsWorkObject workObject;
            RsToolData toolData;
            Int32 actionMask = 0;
            Boolean locked = false;
            this.PathEdit.Delegate.GetOperationInfo(OperationIndex, out name, out targets, out task, out workObject, out toolData, out actionMask, ref locked);
            _dataGrid.Enabled = !locked;
        }

        #endregion

        #region Operation group & operation panel
        /// <summary>
        /// Provide a background job for updating data grid items.
        /// This design is for primarily for reduce the freezing time when program is being loaded.
        /// </summary>
        private BackgroundWorker _bgWorker = null;
        /// <summary>
        /// Set when a reload is requested while a worker is still running. The cancelled worker's
        /// completion handler then clears the grid and starts a fresh load.
        /// </summary>
        private Boolean _needsRestartBgWorker = false;
        /// <summary>
        /// Row to select when a load completes, used to restore or jump to a node after switching
        /// operations. The completion handler resets it to 0.
        /// </summary>
        private Int32 _expectedSelectedNodeIndex = 0;
        /// <summary>
        /// Runs off the UI thread and builds detached DataGridViewRow objects for every node in the
        /// path passed as the argument. Rows go to the UI in batches through ReportProgress, and a
        /// cancel request stops the loop before the next node.
        /// </summary>
        public void _bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            List<RobotInstructionNode> path = e.Argument as List<RobotInstructionNode>;
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            // Batch size. For example, 450 nodes are reported as 200 rows at i = 199, 200 rows at
            // i = 399, and the last 50 rows after the loop.
            const Int32 numItems = 200;
            Int32 numRows = 0;
            for (Int32 i = 0; i < path.Count; i++)
            {
                if (bgWorker.CancellationPending)
                {
                    break;
                }
                RobotInstructionNode node = path[i];
                object[] items = CreateDataGridRow(node);
                DataGridViewRow row = new DataGridViewRow();
                DataGridViewImageCell imgCell = new DataGridViewImageCell();
                DataGridViewImageCell preCell = new DataGridViewImageCell();
                DataGridViewImageCell postCell = new DataGridViewImageCell();
                // Image columns need image cells, so status, pre-event and post-event values are
                // put into DataGridViewImageCell objects, and the text columns get text cells.
                imgCell.Value = items[0];
                preCell.Value = items[4];
                postCell.Value = items[5];
                row.Cells.Add(imgCell);
                // Runs for items 1 to 3 (name, motion, speed); the last two items are the event
                // images added after it.
                for (Int32 index = 1; index < items.Length - 2; index++)
                {
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.Value = items[index];
                    row.Cells.Add(cell);
                }
                row.Cells.Add(preCell);
                row.Cells.Add(postCell);
                String toolTip = GetToolTipOfInstruction(node);
                foreach (var cell in row.Cells)
                {
                    ((DataGridViewCell)cell).ToolTipText = toolTip;
                }
                rows.Add(row);
                numRows++;
                if (numRows >= numItems)
                {
                    // The first argument is just the loop position, not a percentage.
                    // ProgressChanged reads only the row list.
                    bgWorker.ReportProgress(i, rows);
                    rows = new List<DataGridViewRow>();
                    numRows = 0;
                    // Pauses after each batch so the UI thread can add the rows and repaint before
                    // the next batch arrives.
                    System.Threading.Thread.Sleep(100);
                }
            }
            // On cancellation the rows not yet reported are dropped. Batches that were already
            // reported are in the grid, and the completion handler clears them when it restarts.
            if (bgWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            if (rows.Count > 0)
            {
                bgWorker.ReportProgress(100, rows);
            }
        }

        /// <summary>
        /// Runs on the UI thread that started the worker and appends one batch with layout
        /// suspended, so the grid lays out once per batch.
        /// </summary>
        public void _bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            List<DataGridViewRow> rows = e.UserState as List<DataGridViewRow>;
            if (rows != null)
            {
                _dataGrid.SuspendLayout();
                foreach (var row in rows)
                {
                    _dataGrid.Rows.Add(row);
                }
                _dataGrid.ResumeLayout();
            }
        }

        /// <summary>
        /// A cancelled run restarts only when UpdateInstructionList asked for it; otherwise nothing
        /// is done. A finished run selects the expected row if it is in range, sets row Tags and
        /// drops the worker so the next load starts a new one.
        /// </summary>
        public void _bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                if (_needsRestartBgWorker)
                {
                    _needsRestartBgWorker = false;
                    // Rows from the cancelled run are removed before the new load starts, so the
                    // old list's rows never mix with the new ones.
                    _dataGrid.Rows.Clear();
                    LoadDataGridAsync();
                }
            }
            else
            {
                if (_dataGrid.Rows.Count > 0)
                {
                    _dataGrid.ClearSelection();
                    if (_expectedSelectedNodeIndex >= 0 && _expectedSelectedNodeIndex < _dataGrid.Rows.Count)
                    {
                        _dataGrid.Rows[_expectedSelectedNodeIndex].Selected = true;
                        _dataGrid.FirstDisplayedScrollingRowIndex = _expectedSelectedNodeIndex;
                    }
                    _expectedSelectedNodeIndex = 0;
                    // Tags must equal row indexes before any speed sort or delete reads them, so
                    // they are set once all rows exist.
                    UpdateInstructionSequence();
                }
                _bgWorker = null;
            }
        }

        /// <summary>
        /// Creates a new worker for each load. RobotPath is passed as the argument, so the worker
        /// reads the list that was current when the load started.
        /// </summary>
        private void LoadDataGridAsync()
        {
            _bgWorker = new BackgroundWorker();
            _bgWorker.WorkerSupportsCancellation = true;
            _bgWorker.WorkerReportsProgress = true;
            _bgWorker.DoWork += _bgWorker_DoWork;
            _bgWorker.RunWorkerCompleted += _bgWorker_RunWorkerCompleted;
            _bgWorker.ProgressChanged += _bgWorker_ProgressChanged;
            _bgWorker.RunWorkerAsync(RobotPath);
        }

        /// <summary>
        /// Clears the grid at once and, when an operation is selected, loads RobotPath in the
        /// background. If a load is already running, it is cancelled and restarted from its
        /// completion handler rather than run twice.
        /// </summary>
        private void UpdateInstructionList()
        {
            _dataGrid.Rows.Clear();

            if (_operationComboBox.SelectedIndex < 0)
            {
                return;
            }

            List<RobotInstructionNode> path = RobotPath;
            if (path.Count > 0)
            {
                // Only the first node is checked. If it has no NumberName, all nodes are numbered
                // "1", "2", ... in path order and their names are refreshed from that number.
                if (path[0].NumberName == null)
                {
                    Int32 sequence = 1;
                    foreach (RobotInstructionNode node in path)
                    {
                        node.NumberName = sequence.ToString();
                        node.UpdataInsiteName();
                        sequence++;
                    }
                }
                // Cleared first, so only a request made while a worker runs leads to a restart.
                _needsRestartBgWorker = false;
                if (_bgWorker == null)
                {
                    LoadDataGridAsync();
                }
                else
                {
                    _needsRestartBgWorker = true;
                    _bgWorker.CancelAsync();
                }
            }

            // The player gets the new path and rewinds to 0 at once, even though grid rows arrive
            // later.
            _player.RobotPath = path;
            _player.Value = 0;
        }

        /// <summary>
        /// Get targets in the specified robot path.
        /// </summary>
        /// <param name="robotPath"></param>
        /// <returns></returns>
        private List<RobotTarget> GetRobotTargets(List<RobotInstructionNode> robotPath)
        {
            // Same flattening as GetSelectedTargets, applied to a whole path: Target1, then
            // Target2 when present.
            List<RobotTarget> targets = new List<RobotTarget>();
            foreach (RobotInstructionNode node in robotPath)
            {
                if (node.Target1 != null)
                {
                    targets.Add(node.Target1);
                }
                if (node.Target2 != null)
                {
                    targets.Add(node.Target2);
                }
            }
            return targets;
        }

        public void UpdateSelectedNode(Int32 oprIndex, Int32 nodeIndex)
        {
            // An operation index outside the combo box items is ignored.
            if (oprIndex >= 0 && oprIndex < _operationComboBox.Items.Count)
            {
                // Switching operation loads the grid asynchronously, so the node index is stored
                // and selected by _bgWorker_RunWorkerCompleted once the rows exist.
                if (oprIndex != _operationComboBox.SelectedIndex)
                {
                    // Load datagrid later, until the operation gets ready.
                    _expectedSelectedNodeIndex = nodeIndex;
                    // This will set _operationComboBox.SelectedIndex
                    UpdateOperationCombo(oprIndex);
                }
                else if (_dataGrid.Rows.Count == RobotPath.Count)
                {
                    // Reached only when the grid is fully loaded (row count equals path count);
                    // during a load the request is dropped. An out-of-range node index is also
                    // ignored.
                    if (nodeIndex < 0 || nodeIndex >= _dataGrid.Rows.Count)
                        return;
                    // Not selected
                    if (_dataGrid.SelectedRows.Count != 1 || _dataGrid.SelectedRows[0].Index != nodeIndex)
                    {
                        // Reselects only when the row is not already the one and only selection,
                        // so a repeated request raises no extra SelectionChanged.
                        _dataGrid.ClearSelection();
                        _dataGrid.Rows[nodeIndex].Selected = true;
                        _dataGrid.FirstDisplayedScrollingRowIndex = nodeIndex;
                    }
                }
            }
        }

        /// <summary>
        /// operationIndex -1 stands for the whole group: it loads the first operation and, when
        /// changeComboBox is true, lets the user switch operations. Any other index locks the combo
        /// box to that operation.
        /// </summary>
        public void Update(String operationGroup, Int32 operationIndex, Boolean changeComboBox)
        {
            if (changeComboBox)
            {
                if (operationIndex == -1)
                {
                    ActionObject = ActionObjectType.OperationGroup;
                }
                else
                {
                    ActionObject = ActionObjectType.Operation;
                }
            }
            OperationGroup = operationGroup;
            // For group "Group1" the caption becomes "Instructions: Group1", and it reaches the
            // tool window if one is attached.
            Caption = String.Format("{0}: {1}", CAPTION, operationGroup);
            if (operationIndex == -1)
                operationIndex = 0;
            // This raises _operationComboBox_SelectedIndexChanged, which fills RobotPath and the
            // tool, work object and task data before the list below is rebuilt.
            UpdateOperationCombo(operationIndex);
            if (changeComboBox)
            {
                if (ActionObject == ActionObjectType.OperationGroup)
                {
                    _operationComboBox.Enabled = true;
                }
                else
                {
                    _operationComboBox.Enabled = false;
                }
            }
            // Makes the next completed load select the first row, then rebuilds the list; a load
            // already running is cancelled and restarted.
            _expectedSelectedNodeIndex = 0;
            UpdateInstructionList();
        }

        private void _operationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            String name;
            IEnumerable<RobotInstructionNode> targets;
            RsTask tempTask;
            RsWorkObject tempWorkObject;
            RsToolData tempToolData;
            Int32 actionMask = 0;
            Boolean locked = false;
            Part tempPart;
            Boolean hasHLimit; Double hLimit;
            // The selected combo index is also the operation index used for every later
            // PathEdit.Delegate call in this view.
            OperationIndex = _operationComboBox.SelectedIndex;
            this.PathEdit.Delegate.GetOperationInfo(OperationIndex, out name, out targets, out tempTask, out tempWorkObject, out tempToolData, out actionMask, ref locked);
            this.PathEdit.Delegate.GetToolInfo(OperationIndex, out tempPart, out hasHLimit, out hLimit);
            // ToList gives this view its own list, so inserting or deleting nodes here changes
            // that list, while the node objects stay shared with the delegate's sequence.
            RobotPath = targets.ToList<RobotInstructionNode>();
            PathEdit.Task = tempTask;
            WorkObject = tempWorkObject;
            ToolData = tempToolData;
            PathEdit.ToolPart = tempPart;
            PathEdit.ToolHLimit = hLimit;
            // Bit 0 of the action mask enables the tool contact commands: a mask of 3 sets
            // _contactChangable, a mask of 2 clears it.
            if ((actionMask & 1) == 1)
            {
                _contactChangable = true;
            }
            else
            {
                _contactChangable = false;
            }
            UpdateInstructionList();
            // A locked operation still loads and shows its rows, but the grid is disabled so they
            // cannot be edited or selected.
            _dataGrid.Enabled = !locked;
        }

        #endregion

        #region IToolWindowCtrl Members
        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            // Keeping the window lets later Caption changes reach it.
            _toolWindow = tw;
            this.PathEdit.ViewDidOpen();
        }
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            // Cancels a running load and drops the reference. The flag for a restart is not set
            // here, so the cancelled worker's completion handler does not reload.
            if (_bgWorker != null)
            {
                _bgWorker.CancelAsync();
                _bgWorker = null;
            }
            _player.Stop();
            this.PathEdit.ViewDidClose();
            UIEnvironment.Windows.Remove(tw);
            // Closes the speed window and removes three helper windows, so none of them stays open
            // for a list that is no longer shown.
            ToolWindow setspeed = ToolWindowManager.SearchToolWindow("SetSpeed");
            if (setspeed != null)
                setspeed.Close();
            ToolWindowManager.Remove(kToolWindowSetToolContact);
            ToolWindowManager.Remove(kToolWindowRotateToolContact);
            ToolWindowManager.Remove(kToolWindowSetPosition);
        }

        #endregion

        #region Menus of data grid view

        /// <summary>
        /// Inserts into RobotPath and the grid at the same index so both stay aligned, then
        /// renumbers row Tags.
        /// </summary>
        private void InsertNode(Int32 index, RobotInstructionNode node)
        {
            RobotPath.Insert(index, node);
            _dataGrid.Rows.Insert(index, CreateDataGridRow(node));
            UpdateInstructionSequence();
        }

        /// <summary>
        /// Appends at the end of both RobotPath and the grid, then renumbers row Tags.
        /// </summary>
        private void AddNode(RobotInstructionNode node)
        {
            RobotPath.Add(node);
            _dataGrid.Rows.Add(CreateDataGridRow(node));
            UpdateInstructionSequence();
        }

        /// <summary>
        /// Builds the NumberName for a copied node as "&lt;number&gt;_&lt;n&gt;", where n is one
        /// more than the largest suffix already used by rows whose names start with the computed
        /// prefix. Names at least kNodeImageHeight (24) characters long are split at their
        /// underscores; shorter names use the row's text plus "_" as the prefix.
        /// </summary>
        private String _constructNewNodeName(RobotInstructionNode sourceNode, Int32 index)
        {
            String newName = sourceNode.Name;
            String format = String.Empty;
            // Long-name example, not customized: "ProcessingTargetInstr_7_2" has its first
            // underscore at 21 and its last at 23, so the prefix is "ProcessingTargetInstr_7_" and
            // number is "7". If the largest suffix found is 2, the result is "7_3".
            if (newName.Length >= kNodeImageHeight)
            {
                Int32 nameIndex = newName.LastIndexOf("_");
                Int32 ordinalNum = newName.IndexOf("_");

                String str = String.Empty;
                String number = String.Empty;
                // A long name without any underscore uses the whole name plus "_" as the prefix,
                // and the whole name (if customized) or the NumberName as the number.
                if (nameIndex == -1)
                {
                    str = newName + "_";
                    if (sourceNode.CustomizedName)
                    {
                        number = newName;
                    }
                    else
                    {
                        number = sourceNode.NumberName;
                    }
                }
                else
                {
                    str = newName.Substring(0, nameIndex + 1);
                    if (sourceNode.CustomizedName)
                    {
                        // A customized name keeps everything before its last underscore as the
                        // number, while a generated one keeps only the part between the first and
                        // last underscore.
                        number = newName.Substring(0, nameIndex);
                    }
                    else
                    {
                        number = newName.Substring(ordinalNum + 1, nameIndex - ordinalNum - 1);
                    }
                }
                format = String.Format("{0}_{1}", number, GetMaxChildNumber(index, str) + 1);
            }
            else
            {
                // Short-name example: row text "P5" with NumberName "5" gives prefix "P5_". With
                // rows "P5_1" and "P5_2" present, the result is "5_3"; with none, "5_1".
                format = String.Format("{0}_{1}", sourceNode.NumberName, GetMaxChildNumber(index, _dataGrid.Rows[index].Cells[1].Value?.ToString() + "_") + 1);
            }
            return format;
        }

        private void menuCopyAndInsert_Click(object sender, EventArgs e)
        {
            // Works on the last entry of SelectedRows. The clone is inserted at that row's
            // position, so the original moves one row down and the copy is selected.
            Int32 selectedRowIndex = _dataGrid.SelectedRows[_dataGrid.SelectedRows.Count - 1].Index;
            RobotInstructionNode node = RobotPath[selectedRowIndex];
            RobotInstructionNode newNode = node.Clone();
            newNode.NumberName = _constructNewNodeName(node, selectedRowIndex);
            // The new NumberName is pushed into the clone's instruction and target names before it
            // is shown or sent to PathEdit.
            newNode.UpdataInsiteName();
            newNode.UpdataTargetName();
            InsertNode(selectedRowIndex, newNode);
            _player.RobotPath = RobotPath;
            _dataGrid.ClearSelection();
            _dataGrid.Rows[selectedRowIndex].Selected = true;
            // PathEdit is told only after RobotPath, the grid and the player have all been
            // updated.
            PathEdit.AddPoints(selectedRowIndex, newNode);
        }

        private void menuCopyAndAppend_Click(object sender, EventArgs e)
        {
            // Like menuCopyAndInsert_Click, but the copy goes one row below the source. When the
            // source is the last row, the copy is appended instead of inserted.
            Int32 selectedRowIndex = _dataGrid.SelectedRows[_dataGrid.SelectedRows.Count - 1].Index;
            RobotInstructionNode node = RobotPath[selectedRowIndex];
            RobotInstructionNode newNode = node.Clone();
            newNode.NumberName = _constructNewNodeName(node, selectedRowIndex);
            newNode.UpdataInsiteName();
            newNode.UpdataTargetName();
            selectedRowIndex += 1;
            if (selectedRowIndex < _dataGrid.Rows.Count)
            {
                InsertNode(selectedRowIndex, newNode);
            }
            else
            {
                AddNode(newNode);
            }
            _player.RobotPath = RobotPath;
            _dataGrid.ClearSelection();
            _dataGrid.Rows[selectedRowIndex].Selected = true;
            PathEdit.AddPoints(selectedRowIndex, newNode);
        }

        /// <summary>
        /// After a Yes, removes the selected nodes from RobotPath and their rows from the grid,
        /// reselects the row above the first deleted one and hands the removed nodes to
        /// PathEdit.DeletePoints.
        /// </summary>
        private void menuDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(App.Resources.AreYouSureYouWantToDeleteTheSelectedItems, App.Resources.PathEditor, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The nodes are collected before anything is removed, because afterwards the row
                // indexes no longer point to them.
                List<RobotInstructionNode> nodes = GetSelectedInstructions();
                DataGridViewSelectedRowCollection selectedRows = _dataGrid.SelectedRows;
                if (selectedRows.Count > 0)
                {
                    List<Int32> indexes = new List<Int32>();
                    List<Int32> pathIndexes = new List<Int32>();
                    foreach (DataGridViewRow row in selectedRows)
                    {
                        indexes.Add(row.Index);
                        // In speed order the RobotPath index comes from the Tag, so path indexes
                        // and row indexes are collected separately and each list is sorted.
                        pathIndexes.Add(_sortBy == SortBy.Sequence ? row.Index : (Int32)row.Tag);
                    }
                    indexes.Sort();
                    pathIndexes.Sort();
                    // Selects the row above the first deleted one, or row 0. For example, deleting
                    // rows 3, 4 and 7 leaves row 2 selected.
                    Int32 newSelectedIndex = indexes[0] - 1;
                    if (newSelectedIndex < 0) newSelectedIndex = 0;
                    _rowsDeleting = true;
                    // For more than five rows the grid is rebuilt: every row is kept, deleted ones
                    // are marked through ErrorText, the grid is cleared and the unmarked rows are
                    // added back in their old order.
                    if (selectedRows.Count > 5)
                    {
                        List<DataGridViewRow> rows = new List<DataGridViewRow>();
                        foreach (DataGridViewRow row in _dataGrid.Rows)
                        {
                            rows.Add(row);
                        }

                        // Removal goes from the highest path index down, so each RemoveAt leaves
                        // the lower indexes still to be removed unchanged.
                        for (Int32 i = indexes.Count - 1; i >= 0; i--)
                        {
                            Int32 index = indexes[i];
                            // The RobotPath index comes from the row's Tag when sorted by speed.
                            RobotPath.RemoveAt(pathIndexes[i]);
                            rows[index].ErrorText = "Delete";
                        }

                        _dataGrid.Rows.Clear();

                        foreach (DataGridViewRow row in rows)
                        {
                            if (row.ErrorText != "Delete")
                            {
                                _dataGrid.Rows.Add(row);
                            }
                        }
                    }
                    else
                    {
                        // Up to five rows are removed one by one, again from the highest index
                        // down so the remaining indexes stay valid.
                        for (Int32 i = indexes.Count - 1; i >= 0; i--)
                        {
                            Int32 index = indexes[i];
                            RobotPath.RemoveAt(pathIndexes[i]);
                            _dataGrid.Rows.RemoveAt(index);
                        }
                    }

                    _rowsDeleting = false;
                    _player.RobotPath = RobotPath;
                    _dataGrid.ClearSelection();
                    if (_dataGrid.Rows.Count > 0)
                    {
                        // newSelectedIndex is always a surviving row: either a row above the first
                        // deleted one, or 0 when rows remain.
                        _dataGrid.Rows[newSelectedIndex].Selected = true;
                        _dataGrid.CurrentCell = _dataGrid.Rows[newSelectedIndex].Cells[0];
                    }
                    PathEdit.DeletePoints(nodes);
                    // In sequence order Tags are simply renumbered. In speed order each Tag drops
                    // by the number of removed path indexes below it, e.g. with 2 and 5 removed,
                    // Tag 7 becomes 5 and Tag 3 becomes 2.
                    if (_sortBy == SortBy.Sequence)
                    {
                        UpdateInstructionSequence();
                    }
                    else
                    {
                        foreach (DataGridViewRow row in _dataGrid.Rows)
                        {
                            Int32 tag = (Int32)row.Tag;
                            row.Tag = tag - pathIndexes.Count(p => p < tag);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without a selected operation or rows. Otherwise it passes null to
        /// PathEdit.SetPosition instead of a target list.
        /// </summary>
        private void menuSetPosition_Click(object sender, EventArgs e)
        {
            if (_operationComboBox.SelectedIndex < 0 || _dataGrid.Rows.Count <= 0)
                return;
            PathEdit.SetPosition(null);
        }

        /// <summary>
        /// Single selection only. Target1 is the circular point (CirPoint in the tooltip), and only
        /// that target is passed on.
        /// </summary>
        private void menuSetPositionTarget1_Click(object sender, EventArgs e)
        {
            if (_dataGrid.SelectedRows.Count == 1)
            {
                RobotInstructionNode node = RobotPath[_dataGrid.SelectedRows[0].Index];
                PathEdit.SetPosition(new List<RobotTarget>() { node.Target1 });
            }
        }
        /// <summary>
        /// Single selection only. Passes Target2, the end point of a circular move (ToPoint in the
        /// tooltip).
        /// </summary>
        private void menuSetPositionTarget2_Click(object sender, EventArgs e)
        {
            if (_dataGrid.SelectedRows.Count == 1)
            {
                RobotInstructionNode node = RobotPath[_dataGrid.SelectedRows[0].Index];
                PathEdit.SetPosition(new List<RobotTarget>() { node.Target2 });
            }
        }
        /// <summary>
        /// Single selection only. Passes both targets of the node, circular point first.
        /// </summary>
        private void menuSetPositionBothTargets_Click(object sender, EventArgs e)
        {
            if (_dataGrid.SelectedRows.Count == 1)
            {
                RobotInstructionNode node = RobotPath[_dataGrid.SelectedRows[0].Index];
                PathEdit.SetPosition(new List<RobotTarget>() { node.Target1, node.Target2 });
            }
        }

        #endregion

        #region Helper Methos used in contextmenu

        /// <summary>
        /// Texts shown in the Motion column for each MoveType.
        /// </summary>
        private const String ACTION_JOINT_MOVE = "Joint Move";
        private const String ACTION_LINEAR_MOVE = "Linear Move";
        private const String ACTION_CIRCULAR_MOVE = "Circular Move";
        private const String ACTION_ABSJOINT_MOVE = "AbsJoint Move";
        private const String ACTION_UNKNOWN = "Unknown";

        /// <summary>
        /// Maps the node's MoveType to its Motion column text; any unlisted value shows "Unknown".
        /// </summary>
        private String getActionName(RobotInstructionNode node)
        {
            String moveType = null;
            switch (node.MotionType)
            {
                case MoveType.Circular:
                    moveType = ACTION_CIRCULAR_MOVE;
                    break;
                case MoveType.Joint:
                    moveType = ACTION_JOINT_MOVE;
                    break;
                case MoveType.Linear:
                    moveType = ACTION_LINEAR_MOVE;
                    break;
                case MoveType.AbsJoint:
                    moveType = ACTION_ABSJOINT_MOVE;
                    break;
                default:
                    moveType = ACTION_UNKNOWN;
                    break;
            }
            return moveType;
        }

        /// <summary>
        /// Reads the number that follows prefix, up to the next underscore or the end. For example,
        /// ("P5_12_1", "P5_") gives 12 and ("P5_3", "P5_") gives 3. Int32.Parse throws
        /// FormatException when that text is not an integer.
        /// </summary>
        private Int32 GetNumberFromName(String name, String prefix)
        {
            String str = null;
            Int32 index = name.IndexOf("_", prefix.Length);
            if (index == -1)
            {
                str = name.Substring(prefix.Length);
            }
            else
            {
                str = name.Substring(prefix.Length, index - prefix.Length);
            }
            return Int32.Parse(str);
        }

        /// <summary>
        /// Scans the Instruction cell of every row (index down to 0, then the rows after index) and
        /// returns the largest number found after prefix, or 0 when no name starts with it. Every
        /// row's name cell must have a value.
        /// </summary>
        private Int32 GetMaxChildNumber(Int32 index, String prefix)
        {
            List<Int32> numbers = new List<Int32>();
            for (Int32 i = index; i >= 0; i--)
            {
                String name = _dataGrid.Rows[i].Cells[1].Value.ToString();
                if (name.StartsWith(prefix))
                {
                    numbers.Add(GetNumberFromName(name, prefix));
                }
            }
            for (Int32 i = index + 1; i < _dataGrid.Rows.Count; i++)
            {
                String name = _dataGrid.Rows[i].Cells[1].Value.ToString();
                if (name.StartsWith(prefix))
                {
                    numbers.Add(GetNumberFromName(name, prefix));
                }
            }
            if (numbers.Count == 0)
            {
                return 0;
            }
            return numbers.Max();
        }

        /// <summary>
        /// Linear check over all nodes in RobotPath by exact Name match, including the node being
        /// renamed.
        /// </summary>
        private Boolean _isNameAlreadyUsed(String name)
        {
            foreach (RobotInstructionNode node in RobotPath)
            {
                if (node.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Swaps Linear and Joint on the first entry of SelectedRows and redraws that row. Other
        /// motion types keep the -1 sentinel and are left unchanged.
        /// </summary>
        private void _convertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Int32 index = _dataGrid.SelectedRows[0].Index;
            RobotInstructionNode node = RobotPath[index];
            MoveType type = unchecked((MoveType)(-1));
            if (node.MotionType == MoveType.Linear)
            {
                type = MoveType.Joint;
            }
            else if (node.MotionType == MoveType.Joint)
            {
                type = MoveType.Linear;
            }
            if ((Int32)type != -1)
            {
                node.MotionType = type;
                UpdateListViewItem(index);
            }
        }

        private void JumpToTarget(RobotTarget t)
        {
            PathEdit.JumpTo(t);
        }

        private void _jumpHomeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            PathEdit.JumpHome();
        }

        #endregion

        #region Data grid events

        /// <summary>
        /// Redraws only the currently selected rows. Helper windows are given this method as a
        /// callback after they change nodes.
        /// </summary>
        public void UpdateSelectedItems()
        {
            List<Int32> indexes = new List<Int32>();
            foreach (DataGridViewRow row in _dataGrid.SelectedRows)
            {
                indexes.Add(row.Index);
            }
            UpdateListViewItems(indexes);
        }
        /// <summary>
        /// Ignored while rows are being deleted. Otherwise it drops any pending name edit, sends
        /// the selection in grid order to PathEdit, moves the player for a single row and refreshes
        /// every open helper window.
        /// </summary>
        private void _dataGrid_SelectionChanged(object sender, EventArgs e)
        {
            if (!_rowsDeleting)
            {
                _dataGrid.CancelEdit();
                List<RobotInstructionNode> selectedInstructions = GetSelectedInstructionsContinuous();
                PathEdit.SelectedTargetChanged(selectedInstructions);
                if (_dataGrid.SelectedRows.Count == 1)
                {
                    // The player follows only a single selection, because its Value is one row
                    // index.
                    _player.Value = _dataGrid.SelectedRows[0].Index;
                }
                if (_ucSetSpeed != null)
                {
                    _ucSetSpeed.Nodes = selectedInstructions;
                }
                if (_ucSmoothToolAxis != null)
                {
                    _ucSmoothToolAxis.ReloadData();
                }
                if (_ucSetPositionSmooth != null)
                {
                    _ucSetPositionSmooth.ReloadData();
                }
                if (_ucSetToolContact != null)
                {
                    _ucSetToolContact.ReloadData();
                }
                if (_ucRotateToolContact != null)
                {
                    _ucRotateToolContact.ReloadData();
                }
                if (_ucSetBeltSanderAngle != null)
                {
                    _ucSetBeltSanderAngle.InitData();
                }
                if (_ucCurrent != null)
                {
                    _ucCurrent.SelectedInstructions = selectedInstructions;
                }
            }
        }

        /// <summary>
        /// Handles right clicks while the player is not running: it makes sure the clicked row is
        /// selected, then either gives the name editor a cut/copy/paste menu or prepares the row
        /// context menu for the current sort mode and selection.
        /// </summary>
        private void _dataGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right && _player.State != PathPlayerState.Running)
            {
                // A right click on an unselected row replaces a single selection, but an existing
                // multi-row selection is kept so menu commands apply to all of it.
                if (_dataGrid.SelectedRows.Count <= 1 && e.RowIndex >= 0 && !_dataGrid.Rows[e.RowIndex].Selected)
                {
                    _dataGrid.CancelEdit();
                    _dataGrid.EndEdit();
                    _dataGrid.ClearSelection();
                    _dataGrid.Rows[e.RowIndex].Selected = true;
                }
                // Show RMB menu
                if (e.RowIndex >= 0)
                {
                    // While a name cell is being edited, the edit box gets its own cut/copy/paste
                    // menu instead of the row menu.
                    if (e.ColumnIndex == 1 && _dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].IsInEditMode)
                    {
                        TextBox tbox = _dataGrid.EditingControl as TextBox;
                        if (tbox != null)
                        {
                            ContextMenu cm = new ContextMenu();
                            cm.MenuItems.Add(new MenuItem(App.Resources.MenuCut, new EventHandler((s, ea) => { tbox.Cut(); })));
                            cm.MenuItems.Add(new MenuItem(App.Resources.MenuCopy, new EventHandler((s, ea) => { tbox.Copy(); })));
                            cm.MenuItems.Add(new MenuItem(App.Resources.MenuPaste, new EventHandler((s, ea) => { tbox.Paste(); })));
                            tbox.ContextMenu = cm;
                        }
                    }
                    else
                    {
                        // Control what should be display in context menu.
                        foreach (ToolStripItem item in _contextMenu.Items)
                            item.Visible = false;
                        // Every item was hidden just before. In speed order only Set Speed and
                        // Sort By are offered, because the other commands read RobotPath by row
                        // position.
                        if (_sortBy == SortBy.Speed)
                        {
                            setSpeedInfoToolStripMenuItem.Visible = true;
                            orderByToolStripMenuItem.Visible = true;
                        }
                        else
                        {
                            // The node of the first SelectedRows entry decides whether the
                            // circular or the linear Set Position item and the Convert label are
                            // shown.
                            RobotInstructionNode node = RobotPath[_dataGrid.SelectedRows[0].Index];
                            toolStripSeparator1.Visible = true;
                            if (_dataGrid.SelectedRows.Count == 1 && node.MotionType == MoveType.Circular)
                            {
                                menuCopyAndInsert.Visible = true;
                                menuDelete.Visible = true;
                                setCircularPositionToolStripMenuItem.Visible = true;
                                setSpeedInfoToolStripMenuItem.Visible = true;
                                setToolContactToolStripMenuItem.Visible = true;
                                rotateAroundToolStripMenuItem.Visible = true;
                                _jumpHomeToolStripMenuItem.Visible = true;
                                orderByToolStripMenuItem.Visible = true;
                                setEventsToolStripMenuItem.Visible = true;
                            }
                            else
                            {
                                menuCopyAndInsert.Visible = true;
                                menuDelete.Visible = true;
                                setLinearPositionToolStripMenuItem.Visible = true;
                                setSpeedInfoToolStripMenuItem.Visible = true;
                                setToolContactToolStripMenuItem.Visible = true;
                                rotateAroundToolStripMenuItem.Visible = true;
                                _jumpHomeToolStripMenuItem.Visible = true;
                                orderByToolStripMenuItem.Visible = true;
                                setEventsToolStripMenuItem.Visible = true;
                                smoothBeltSanderAngleStripMenuItem.Visible = true;
                                // More than two rows show the smoothing commands. They are enabled
                                // only for a contiguous block; when PathEdit.Delegate reports a
                                // belt sander, the belt sander item replaces tool axis, contact
                                // height and rotation smoothing.
                                if (_dataGrid.SelectedRows.Count > 2)
                                {
                                    toolStripSeparator2.Visible = true;
                                    smoothToolAxisToolStripMenuItem.Visible = true;
                                    setPositionSmoothToolStripMenuItem.Visible = true;
                                    setToolContactSmoothToolStripMenuItem.Visible = true;
                                    rotateToolContactSmoothToolStripMenuItem.Visible = true;
                                    if (IsSelectedRowsContinuous())
                                    {
                                        smoothToolAxisToolStripMenuItem.Enabled = true;
                                        setPositionSmoothToolStripMenuItem.Enabled = true;
                                        setToolContactSmoothToolStripMenuItem.Enabled = true;
                                        rotateToolContactSmoothToolStripMenuItem.Enabled = true;
                                        if (DecideBeltSanderPopup())
                                        {
                                            smoothToolAxisToolStripMenuItem.Visible = false;
                                            smoothToolAxisToolStripMenuItem.Enabled = false;
                                            smoothBeltSanderAngleStripMenuItem.Visible = true;
                                            smoothBeltSanderAngleStripMenuItem.Enabled = true;
                                            setToolContactSmoothToolStripMenuItem.Enabled = false;
                                            setToolContactSmoothToolStripMenuItem.Visible = false;
                                            rotateToolContactSmoothToolStripMenuItem.Enabled = false;
                                            rotateToolContactSmoothToolStripMenuItem.Visible = false;
                                        }
                                        else
                                        {
                                            smoothBeltSanderAngleStripMenuItem.Visible = false;
                                            smoothBeltSanderAngleStripMenuItem.Enabled = false;
                                        }
                                    }
                                    else
                                    {
                                        smoothToolAxisToolStripMenuItem.Enabled = false;
                                        setPositionSmoothToolStripMenuItem.Enabled = false;
                                        setToolContactSmoothToolStripMenuItem.Enabled = false;
                                        rotateToolContactSmoothToolStripMenuItem.Enabled = false;
                                    }
                                }
                                else
                                {
                                    // One or two rows offer Convert, labelled by the first node's
                                    // type: Joint offers Linear and anything else offers Joint.
                                    // The belt sander item is hidden here.
                                    _convertToolStripMenuItem.Visible = true;
                                    if (node.MotionType == MoveType.Joint)
                                    {
                                        _convertToolStripMenuItem.Text = App.Resources.ConvertToLinear;
                                    }
                                    else
                                    {
                                        _convertToolStripMenuItem.Text = App.Resources.ConvertToJoint;
                                    }
                                    smoothBeltSanderAngleStripMenuItem.Visible = false;
                                }
                            }
                            // Tool contact commands need bit 0 of the operation's action mask and
                            // no belt sander. The &= on the smoothing items keeps any disable
                            // already applied above.
                            setToolContactToolStripMenuItem.Enabled = !DecideBeltSanderPopup() && _contactChangable;
                            rotateAroundToolStripMenuItem.Enabled = !DecideBeltSanderPopup() && _contactChangable;
                            setToolContactSmoothToolStripMenuItem.Enabled &= (!DecideBeltSanderPopup() && _contactChangable);
                            rotateToolContactSmoothToolStripMenuItem.Enabled &= (!DecideBeltSanderPopup() && _contactChangable);
                            if (_dataGrid.SelectedRows.Count > 1)
                            {
                                // Item 0 is Copy, which works on one node, so it is disabled for a
                                // multi-row selection.
                                _contextMenu.Items[0].Enabled = false;
                            }
                            else
                            {
                                _contextMenu.Items[0].Enabled = true;
                            }
                        }
                        _dataGrid.CancelEdit();
                        _dataGrid.EndEdit();
                        // Attaching the strip to the clicked row lets the grid open it for this
                        // right click.
                        _dataGrid.Rows[e.RowIndex].ContextMenuStrip = _contextMenu;
                    }
                }
            }
        }
        #region Belt sander and grid helpers


        /// <summary>
        /// Returns whatever PathEdit.Delegate.GetBeltSanderNodesPara returns for the current
        /// operation, passing no node list and discarding every out value. Right-click handling
        /// calls it several times.
        /// </summary>
        private Boolean DecideBeltSanderPopup()
        {
            List<RobotInstructionNode> nodes = null;
            Double[] values;
            List<Double[]> preNodesValue;
            List<Double> TsPngleListIn;
            Boolean showBeltSander = false;
            return PathEdit.Delegate.GetBeltSanderNodesPara(OperationIndex, nodes, out values, out preNodesValue, out TsPngleListIn, out showBeltSander);
        }

        private void _dataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete uses the same path as the Delete menu item, including its confirmation box.
            if (e.KeyCode == Keys.Delete)
            {
                if (_dataGrid.SelectedRows.Count > 0)
                {
                    menuDelete_Click(sender, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Checks a changed name in the Instruction column, in this order: non-empty, unchanged,
        /// valid RAPID symbol in the active task, not used by another node, and at most
        /// kNodeImageHeight (24) characters. A failing check shows a message and reverts the edit.
        /// </summary>
        private void _dataGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Unchanged cells and the new-row placeholder are skipped, so simply moving through
            // cells never shows messages.
            if (_dataGrid.Rows[e.RowIndex].IsNewRow || !_dataGrid.IsCurrentCellDirty) return;
            if (e.ColumnIndex == 1)
            {
                DataGridViewCell cell = _dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                // In speed order the Tag gives the RobotPath index of the edited row.
                RobotInstructionNode node = RobotPath[_sortBy == SortBy.Sequence ? e.RowIndex : (Int32)_dataGrid.Rows[e.RowIndex].Tag];

                if (e == null || cell.Value == null)
                {
                    e.Cancel = true;
                    _dataGrid.CancelEdit();
                    return;
                }
                String formatted = e.FormattedValue.ToString();
                // check whether space of newName is blank
                if (formatted == string.Empty)
                {
                    MessageBox.Show("Empty name is not allowed.");
                    e.Cancel = true;
                    _dataGrid.CancelEdit();
                    return;
                }
                // Re-entering the node's current name is accepted without any further check, which
                // also avoids matching the node against itself in _isNameAlreadyUsed.
                if (formatted == node.Name)
                {
                    return;
                }
                if (!Station.ActiveStation.ActiveTask.IsValidRapidNameInTaskScope(formatted))
                {
                    MessageBox.Show(String.Format("Invalid RAPID symbol: '{0}'", formatted));
                    e.Cancel = true;
                    _dataGrid.CancelEdit();
                }
                else if (_isNameAlreadyUsed(formatted))
                {
                    MessageBox.Show("This name has been used for another instruction node, please input a different name.");
                    e.Cancel = true;
                    _dataGrid.CancelEdit();
                }
                else if (formatted.Length > kNodeImageHeight)
                {
                    MessageBox.Show(App.Resources.InstructionNameLengthLimitMessage);
                    e.Cancel = true;
                    _dataGrid.CancelEdit();
                }
                else
                {
                    // An accepted name marks the node as customized and becomes its NumberName,
                    // which _constructNewNodeName later uses for copies.
                    node.CustomizedName = true;
                    node.NumberName = formatted;
                }
            }
        }

        private void _dataGrid_Leave(object sender, EventArgs e)
        {
            // Any edit still open when focus leaves the grid is cancelled, not committed.
            _dataGrid.CancelEdit();
            _dataGrid.EndEdit();
        }

        /// <summary>
        /// Sets each row's Tag to its current position. Done while rows are in sequence order, this
        /// records each row's RobotPath index, which the speed sort and later lookups rely on.
        /// </summary>
        private void UpdateInstructionSequence()
        {
            DataGridViewRowCollection rows = _dataGrid.Rows;
            for (Int32 i = 0; i < rows.Count; i++)
            {
                rows[i].Tag = i;
            }
        }

        public Boolean IsSelectedRowsContinuous()
        {
            // Zero or one selected row counts as contiguous. Sorted indexes 3, 4, 5 pass; 3, 5, 6
            // fail at the gap between 3 and 5.
            Boolean continuous = true;
            if (_dataGrid.SelectedRows.Count > 1)
            {
                List<Int32> indexes = new List<Int32>();
                foreach (DataGridViewRow row in _dataGrid.SelectedRows)
                {
                    indexes.Add(row.Index);
                }
                indexes.Sort();

                for (int i = 1; i < indexes.Count; i++)
                {
                    if (indexes[i] - indexes[i - 1] != 1)
                    {
                        continuous = false;
                        break;
                    }
                }
            }
            return continuous;
        }
        #endregion
        /* Toolstrip item "instruction" under OrderBy clicked handler */
        private void instructionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sorts back with SequenceComparer only when the grid is currently in speed order.
            if (_sortBy != SortBy.Sequence)
            {
                _sortBy = SortBy.Sequence;
                _dataGrid.Sort(new SequenceComparer());
            }
        }

        private void speedDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Switches to speed order and re-sorts every time it is chosen, comparing rows with
            // SpeedInfoComparer over RobotPath.
            _sortBy = SortBy.Speed;
            _dataGrid.Sort(new SpeedInfoComparer(RobotPath));
        }

        private void setSpeedInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens at most one Set Speed window. Changes made there call UpdateSelectedItems, and
            // later selection changes replace its node list.
            if (ToolWindowManager.SearchToolWindow("SetSpeed") == null)
            {
                _ucSetSpeed = new UCSetSpeed();
                _ucSetSpeed.SetSpeedList(PathEdit.SpeedList);
                _ucSetSpeed.DidUpdate = UpdateSelectedItems;
                ToolWindowManager.Add("SetSpeed", UCSetSpeed.CAPTION, _ucSetSpeed, DockStyle.Left, PathEdit.RIBBON_TAB_ID_POWER_PAC);
                _ucSetSpeed.Nodes = GetSelectedInstructions();
            }
        }

        private void GetOrCreateToolContactUI()
        {
            // Creates the tool contact window only when none is registered; otherwise the instance
            // kept in _ucSetToolContact is reused. Applying in the window goes to
            // PathEdit.ApplyHValueSmoothing.
            if (ToolWindowManager.SearchToolWindow(kToolWindowSetToolContact) == null)
            {
                _ucSetToolContact = new UCSetToolContact();
                _ucSetToolContact.ViewDidClose = SetToolContactViewDidClose;
                _ucSetToolContact.PathEdit = PathEdit;
                _ucSetToolContact.TargetListView = this;
                _ucSetToolContact.OnApply = PathEdit.ApplyHValueSmoothing;
                ToolWindowManager.Add(kToolWindowSetToolContact, _ucSetToolContact.Caption, _ucSetToolContact, DockStyle.Left, PathEdit.RIBBON_TAB_ID_POWER_PAC);
            }
        }

        private void GetOrCreateRotateAroundToolContactUI()
        {
            // Same reuse rule for the rotate-around-contact window.
            if (ToolWindowManager.SearchToolWindow(kToolWindowRotateToolContact) == null)
            {
                _ucRotateToolContact = new UCRotateToolContact();
                _ucRotateToolContact.ViewDidClose = RotateAroundToolViewDidClose;
                _ucRotateToolContact.PathEdit = PathEdit;
                _ucRotateToolContact.TargetListView = this;
                ToolWindowManager.Add(kToolWindowRotateToolContact, _ucRotateToolContact.Caption, _ucRotateToolContact, DockStyle.Left, PathEdit.RIBBON_TAB_ID_POWER_PAC);
            }
        }

        /// <summary>
        /// Each close callback forgets its window and re-enables this list, which the menu handler
        /// disabled while the helper was open.
        /// </summary>
        private void SetToolContactViewDidClose()
        {
            _ucSetToolContact = null;
            this.Enabled = true;
        }

        private void SetPositionSmoothViewDidClose()
        {
            _ucSetPositionSmooth = null;
            this.Enabled = true;
        }
        private void SmoothBeltSanderAngleViewDidClose()
        {
            _ucSetBeltSanderAngle = null;
            this.Enabled = true;
        }
        private void RotateAroundToolViewDidClose()
        {
            _ucRotateToolContact = null;
            this.Enabled = true;
        }

        private void SmoothToolAxisViewDidClose()
        {
            _ucSmoothToolAxis = null;
            this.Enabled = true;
        }

        /// <summary>
        /// Opens or reuses the tool contact window in single mode, then disables this list until
        /// that window closes.
        /// </summary>
        private void setToolContactToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetOrCreateToolContactUI();
            _ucSetToolContact.SmoothMode = false;
            _ucSetToolContact.Caption = App.Resources.MenuSetToolContact;
            _ucSetToolContact.ReloadData();
            this.Enabled = false;
        }

        /// <summary>
        /// Same window as Set Tool Contact, switched to smoothing mode with the matching caption.
        /// </summary>
        private void setToolContactSmoothToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetOrCreateToolContactUI();
            _ucSetToolContact.SmoothMode = true;
            _ucSetToolContact.Caption = App.Resources.MenuSmoothToolContactHeight;
            _ucSetToolContact.ReloadData();
            this.Enabled = false;
        }

        /// <summary>
        /// Creates the position smoothing window only if none is open, and disables this list until
        /// SetPositionSmoothViewDidClose runs.
        /// </summary>
        private void setPositionSmoothToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ToolWindowManager.SearchToolWindow(kToolWindowSetPosition) == null)
            {
                _ucSetPositionSmooth = new UCSetPositionSmooth();
                _ucSetPositionSmooth.ViewDidClose = SetPositionSmoothViewDidClose;
                _ucSetPositionSmooth.PathEdit = PathEdit;
                _ucSetPositionSmooth.TargetListView = this;
                _ucSetPositionSmooth.ReloadData();
                ToolWindowManager.Add(kToolWindowSetPosition, "Set Position Smooth", _ucSetPositionSmooth, DockStyle.Left, PathEdit.RIBBON_TAB_ID_POWER_PAC);
                this.Enabled = false;
            }
        }

        /// <summary>
        /// Opens or reuses the rotation window in single mode and disables this list until it
        /// closes.
        /// </summary>
        private void rotateAroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetOrCreateRotateAroundToolContactUI();
            _ucRotateToolContact.SmoothMode = false;
            _ucRotateToolContact.Caption = App.Resources.MenuRotateToolContact;
            _ucRotateToolContact.ReloadData();
            this.Enabled = false;
        }

        /// <summary>
        /// Same rotation window in smoothing mode with the smoothing caption.
        /// </summary>
        private void rotateToolContactSmoothToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetOrCreateRotateAroundToolContactUI();
            _ucRotateToolContact.SmoothMode = true;
            _ucRotateToolContact.Caption = App.Resources.MenuSmoothRotationAroundToolContact;
            _ucRotateToolContact.ReloadData();
            this.Enabled = false;
        }

        /// <summary>
        /// The belt sander window gets PathEdit and this view through its constructor; the list
        /// stays disabled until SmoothBeltSanderAngleViewDidClose runs.
        /// </summary>
        private void smoothBeltSanderAngleStripMenuItem_Click(object sender, EventArgs e)
        {
            const String ToolWindowSmoothBeltSanderAngle = "SmoothBeltSanderAngle";
            if (ToolWindowManager.SearchToolWindow(ToolWindowSmoothBeltSanderAngle) == null)
            {
                _ucSetBeltSanderAngle = new UCSetBeltSanderAngle(PathEdit, this);
                _ucSetBeltSanderAngle.ViewDidClose = SmoothBeltSanderAngleViewDidClose;
                ToolWindowManager.Add(ToolWindowSmoothBeltSanderAngle, "Smooth BeltSander Angle", _ucSetBeltSanderAngle, DockStyle.Left, PathEdit.RIBBON_TAB_ID_POWER_PAC);
                this.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the tool axis smoothing window once, loads its data before showing it and disables
        /// this list until SmoothToolAxisViewDidClose runs.
        /// </summary>
        private void smoothToolAxisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            const String ToolWindowSmoothToolAxis = "SmoothToolAxis";
            if (ToolWindowManager.SearchToolWindow(ToolWindowSmoothToolAxis) == null)
            {
                _ucSmoothToolAxis = new UCSmoothToolAxis();
                _ucSmoothToolAxis.ViewDidClose = SmoothToolAxisViewDidClose;
                _ucSmoothToolAxis.PathEdit = PathEdit;
                _ucSmoothToolAxis.TargetListView = this;
                _ucSmoothToolAxis.ReloadData();
                ToolWindowManager.Add(ToolWindowSmoothToolAxis, UCSmoothToolAxis.CAPTION, _ucSmoothToolAxis, DockStyle.Left, PathEdit.RIBBON_TAB_ID_POWER_PAC);
                this.Enabled = false;
            }
        }

        private void menuSetEvents_Click(object sender, EventArgs e)
        {
            // Needs a selected operation and rows. The events dialog is modal, and its MyEvent
            // callback redraws the selected rows.
            if (_operationComboBox.SelectedIndex < 0 || _dataGrid.Rows.Count <= 0)
                return;
            UCCurrent uCCurrent = new UCCurrent(GetSelectedInstructions());
            uCCurrent.MyEvent += ucCurrentClosing_MyEvent;
            _ucCurrent = uCCurrent;
            uCCurrent.UpdateSelectedItems = UpdateSelectedItems;
            uCCurrent.ShowDialog();
        }

        /// <summary>
        /// Picks the "hasevent" or "noevent" resource image for the pre or post column. A null list
        /// and an empty list both count as no events.
        /// </summary>
        private Image getHasEventImg(RobotInstructionNode node, Boolean isPre)
        {
            Image img = null;
            object hasEventImage = Resources.ResourceManager.GetObject("hasevent");
            object noEventImage = Resources.ResourceManager.GetObject("noevent");
            if (isPre)
            {
                if (node.Pre_Events == null || node.Pre_Events.Count == 0)
                {
                    img = (Image)noEventImage;
                }
                else
                {
                    img = (Image)hasEventImage;
                }
            }
            else
            {
                if (node.Post_Events == null || node.Post_Events.Count == 0)
                {
                    img = (Image)noEventImage;
                }
                else
                {
                    img = (Image)hasEventImage;
                }
            }
            return img;
        }

        // Adjust the size of the image before setting in datagridview
        private Image adjustImageSize(Bitmap orignalImg, Size size)
        {
            // Scales to fit inside size while keeping the aspect ratio, using the smaller of the
            // two scales. For example, 100 by 50 into 40 by 24 gives scales 0.4 and 0.48, so the
            // result is 40 by 20.
            int imgWidth = orignalImg.Width,
                imgHeight = orignalImg.Height;
            float scale = 0f;
            float wScale = 0f, hScale = 0f;
            wScale = (float)size.Width / (float)imgWidth;
            hScale = (float)size.Height / (float)imgHeight;
            if (hScale < wScale)
            {
                scale = hScale;
            }
            else
            {
                scale = wScale;
            }
            int truedWidth = (int)(imgWidth * scale);
            int truedHeight = (int)(imgHeight * scale);
            Bitmap newImg = new Bitmap(truedWidth, truedHeight);
            Graphics g = Graphics.FromImage(newImg);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(orignalImg, 0, 0, truedWidth, truedHeight);
            g.Dispose();
            return newImg;
        }

        /// <summary>
        /// Joins event names with " -&gt; ", e.g. "Open -&gt; Close". A name gets no arrow after it
        /// when IndexOf puts it last in the list.
        /// </summary>
        private String getEventString(List<Machining.PathEvent> res)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Machining.PathEvent item in res)
            {
                if (res.IndexOf(item) == (res.Count - 1))
                {
                    sb.AppendFormat("{0}", item.Name);
                }
                else
                {
                    sb.AppendFormat("{0} -> ", item.Name);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The flag from the dialog is not used; the selected rows are redrawn in every case.
        /// </summary>
        private void ucCurrentClosing_MyEvent(Boolean doneOrNot)
        {
            UpdateSelectedItems();
        }
        #endregion
    }
}
