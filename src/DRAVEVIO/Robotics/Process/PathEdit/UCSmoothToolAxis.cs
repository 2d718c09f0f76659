/*
 * Provides a WinForms tool-window panel that smooths tool orientation across a continuous run of
 * selected robot instruction nodes. ReloadData takes the selection from TargetListView, checks it,
 * and lists the nodes with checkboxes that mirror each node's KeyNode flag, so checked nodes act
 * as anchors. Smoothing linearly interpolates ZYX Euler angles between consecutive anchors and
 * stores the result in PathEdit.PreviewMatrices, which the buttons then preview or apply through
 * PathEdit. Selecting a row moves the tool part to that node's first preview matrix, whose index
 * depends on whether the matrices are laid out per Target1 or per target. ReloadData must run
 * before smoothing because it sizes the orientation buffer.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public class UCSmoothToolAxis : UserControl, IToolWindowCtrl
    {
        public const string ID = @"SmoothToolAxis";
        public static string CAPTION = App.Resources.MenuSmoothToolAxis;
        ToolWindow _toolWindow;
        public PathEdit PathEdit { get; set; }
        public UCTargetListView TargetListView { get; set; }
        public System.Action ViewDidClose { get; set; }
        List<RobotInstructionNode> _nodes;
        /// <summary>
        /// Setting the node list also rebuilds the preview as one matrix per node that has a
        /// Target1, skipping nodes without one, and clears the preview on a null or empty list.
        /// </summary>
        public List<RobotInstructionNode> Nodes
        {
            get { return _nodes; }
            set
            {
                _nodes = value;
                // The rebuilt preview below is laid out per Target1, so row selection must count
                // matrices that way until smoothing runs again.
                _previewPerTarget = false;
                if (_nodes != null && _nodes.Count > 0)
                {
                    List<Matrix4> matrixs = new List<Matrix4>();
                    foreach (var node in _nodes)
                    {
                        if (node.Target1 != null)
                        {
                            matrixs.Add(node.Target1.MatInActiveWobj);
                        }
                    }
                    PathEdit.PreviewMatrices = matrixs;
                }
                else
                {
                    PathEdit.PreviewMatrices = null;
                }
            }
        }

        /// <summary>
        /// Holds one Euler ZYX orientation per entry in Nodes, at the same index, and is
        /// reallocated on each ReloadData.
        /// </summary>
        Vector3[] _orientations;
        TransparentPanel _maskPanel;
        Label _infoLabel;

        public UCSmoothToolAxis()
        {
            // The mask and label are added before InitializeComponent, so they sit in front of the
            // designer controls in z-order and cover them while editing is disabled.
            _maskPanel = new TransparentPanel();
            _maskPanel.Dock = DockStyle.Fill;
            _maskPanel.BackColor = Color.Black;
            _maskPanel.Alpha = 60;
            Controls.Add(_maskPanel);
            _maskPanel.Visible = false;

            _infoLabel = new Label();
            _infoLabel.Dock = DockStyle.Fill;
            _infoLabel.BackColor = Color.Transparent;
            Controls.Add(_infoLabel);
            _infoLabel.Visible = false;
            InitializeComponent();
            label4.Text = App.Resources.SelectedTargets;
            _dynamicPreviewButton.Text = App.Resources.DynamicPreview;
            _applyButton.Text = App.Resources.Apply;
            _closeButton.Text = App.Resources.Close;
        }

        public void ReloadData()
        {
            Nodes = TargetListView.GetSelectedInstructionsContinuous();
            int nodeCount = Nodes.Count;
            _orientations = new Vector3[nodeCount];
            // Fewer than three nodes leave no interior node to interpolate, so editing is blocked.
            if (nodeCount <= 2)
            {
                DisableEdit(@"Please select more than 2 robot instruction nodes!");
            }
            else if (!TargetListView.IsSelectedRowsContinuous())
            {
                DisableEdit(@"Please ensure the selected rows are continuous!");
            }
            else
            {
                EnableEdit();
                // Suppresses the ItemChecked write-back while the rows are being filled.
                _listViewCreating = true;
                _listView.Items.Clear();
                // 创建 ListView
                foreach (var node in Nodes)
                {
                    ListViewItem item = _listView.Items.Add(node.Name);
                    if (node.KeyNode)
                    {
                        item.Checked = true;
                    }
                    else
                    {
                        item.Checked = false;
                    }
                }
                _listViewCreating = false;
            }
            // The caption is updated even when editing was disabled, so a single selected node
            // still shows its name.
            if (_toolWindow != null)
            {
                if (nodeCount == 1)
                {
                    _toolWindow.Caption = $"{CAPTION}: {_nodes[0].Name}";
                }
                else if (nodeCount > 1)
                {
                    _toolWindow.Caption = $"{CAPTION}: {@"Multiple"}";
                }
                else
                {
                    _toolWindow.Caption = $"{CAPTION}: {@"None Selection"}";
                }
            }
        }

        private void DisableEdit(string msg)
        {
            _maskPanel.Visible = true;
            _infoLabel.Visible = true;
            _infoLabel.Text = msg;
        }

        private void EnableEdit()
        {
            _maskPanel.Visible = false;
            _infoLabel.Visible = false;
        }

        #region IToolWindowCtrl 成员

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            _toolWindow = tw;
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            // Removes the window from the environment's window list, then notifies the owner
            // through ViewDidClose if a callback was set.
            DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows.Remove(tw);
            if (ViewDidClose != null)
            {
                ViewDidClose();
            }
        }

        #endregion

        #region 局部光顺刀具姿态
        /// <summary>
        /// Fills only the interior indices between two anchors, so both anchors keep their own
        /// orientations. Example: startIndex 0 and endIndex 4 with a yaw difference of 40 give a
        /// step of 10, so nodes 1, 2 and 3 get +10, +20 and +30.
        /// </summary>
        private void SmoothToolAxis(List<RobotInstructionNode> nodes, int startIndex, int endIndex)
        {
            Matrix4 mat1 = nodes[startIndex].Target1.MatInActiveWobj;
            Matrix4 mat2 = nodes[endIndex].Target1.MatInActiveWobj;

            Vector3 dif = (mat2.EulerZYX - mat1.EulerZYX) / (endIndex - startIndex);
            for (int i = startIndex + 1; i < endIndex; i++)
            {
                _orientations[i] = mat1.EulerZYX + dif * (i - startIndex);
            }
        }

        /// <summary>
        /// Node 0 and the last node always act as anchors, whether or not they are checked.
        /// Example: with six nodes and only row 3 checked, nodes 1 and 2 are interpolated between 0
        /// and 3, then the tail pass interpolates node 4 between 3 and 5.
        /// </summary>
        private void SmoothToolAxis()
        {
            int startIndex = 0;
            // Seeds every slot with the node's own orientation, so anchors and nodes outside any
            // span keep their current values.
            for (int i = 0; i < Nodes.Count; i++)
            {
                if (Nodes[i].Target1 != null)
                {
                    _orientations[i] = Nodes[i].Target1.MatInActiveWobj.EulerZYX;
                }
            }
            //分段光顺
            for (int i = 1; i < Nodes.Count; i++)
            {
                if (_listView.Items[i].Checked)
                {
                    SmoothToolAxis(Nodes, startIndex, i);
                    startIndex = i;
                }
            }
            // Closes the last span when the final node is not itself a checked anchor.
            if (Nodes.Count - 1 - startIndex > 0)
            {
                SmoothToolAxis(Nodes, startIndex, Nodes.Count - 1);
            }

            // Every target of a node receives that node's smoothed orientation while keeping its
            // own position, so this list has one matrix per target.
            List<Matrix4> mats = new List<Matrix4>();
            for (int i = 0; i < Nodes.Count; i++)
            {
                foreach (var target in Nodes[i].Targets)
                {
                    Matrix4 mat = target.MatInActiveWobj;
                    mat.EulerZYX = _orientations[i];
                    mats.Add(mat);
                }
            }

            PathEdit.PreviewMatrices = mats;
            // The preview now has one matrix per target, which changes how row selection finds its
            // offset.
            _previewPerTarget = true;
        }

        #endregion

        #region 按钮事件

        private void _dynamicPreviewButton_Click(object sender, System.EventArgs e)
        {
            // SmoothToolAxis must run first, because it fills the PreviewMatrices that are passed
            // on next.
            SmoothToolAxis();
            PathEdit.GetRobotTargets(Nodes);
            PathEdit.DynamicPreview(PathEdit.PreviewMatrices);
        }

        private void _applyButton_Click(object sender, System.EventArgs e)
        {
            // The smoothed matrices are applied together with the targets gathered from the same
            // nodes.
            SmoothToolAxis();
            List<RobotTarget> targets = PathEdit.GetRobotTargets(Nodes);
            PathEdit.ApplyPositionSmoothing(targets, PathEdit.PreviewMatrices, Nodes);
        }

        private void _closeButton_Click(object sender, System.EventArgs e)
        {
            if (_toolWindow != null)
            {
                ToolWindowManager.Hide(_toolWindow);
            }
        }

        private bool _listViewCreating;

        // True when PreviewMatrices holds one matrix per target, false when it holds one per Target1.
        private bool _previewPerTarget;

        /// <summary>
        /// Counts how many matrices a node contributes to PreviewMatrices under the current layout.
        /// </summary>
        private int MatrixCount(RobotInstructionNode node)
        {
            if (!_previewPerTarget)
            {
                return node.Target1 != null ? 1 : 0;
            }
            return node.Targets.Count;
        }

        private void _listView_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            if (!_listViewCreating)
            {
                // Writes the user's checkbox change back to the node, so anchors persist as
                // KeyNode flags.
                Nodes[e.Item.Index].KeyNode = e.Item.Checked;
            }
        }

        private void _listView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_listView.SelectedIndices.Count == 1)
            {
                var index = _listView.SelectedIndices[0];
                if (PathEdit.PreviewMatrices != null && Nodes != null && index < Nodes.Count && MatrixCount(Nodes[index]) > 0)
                {
                    // Sums the matrix counts of the preceding rows to find this row's first
                    // matrix. Example: in per-target mode, nodes with 2, 1 and 3 targets place row
                    // 2 at offset 3.
                    int offset = 0;
                    for (int j = 0; j < index; j++)
                    {
                        offset += MatrixCount(Nodes[j]);
                    }
                    PathEdit.MoveToolPart(PathEdit.PreviewMatrices[offset]);
                }
            }
        }

        #endregion
        #region 设计器生成代码区域

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this._dynamicPreviewButton = new System.Windows.Forms.Button();
            this._applyButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this._listView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _dynamicPreviewButton
            // 
            this._dynamicPreviewButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._dynamicPreviewButton.Location = new System.Drawing.Point(7, 316);
            this._dynamicPreviewButton.Name = "_dynamicPreviewButton";
            this._dynamicPreviewButton.Size = new System.Drawing.Size(295, 23);
            this._dynamicPreviewButton.TabIndex = 15;
            this._dynamicPreviewButton.Text = "Dynamic Preview";
            this._dynamicPreviewButton.UseVisualStyleBackColor = true;
            this._dynamicPreviewButton.Click += new System.EventHandler(this._dynamicPreviewButton_Click);
            // 
            // _applyButton
            // 
            this._applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._applyButton.Location = new System.Drawing.Point(146, 346);
            this._applyButton.Name = "_applyButton";
            this._applyButton.Size = new System.Drawing.Size(75, 23);
            this._applyButton.TabIndex = 14;
            this._applyButton.Text = "Apply";
            this._applyButton.UseVisualStyleBackColor = true;
            this._applyButton.Click += new System.EventHandler(this._applyButton_Click);
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._closeButton.Location = new System.Drawing.Point(227, 346);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 13;
            this._closeButton.Text = "Close";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
            // 
            // _listView
            // 
            this._listView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._listView.CheckBoxes = true;
            this._listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._listView.FullRowSelect = true;
            this._listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._listView.Location = new System.Drawing.Point(7, 27);
            this._listView.Name = "_listView";
            this._listView.Size = new System.Drawing.Size(295, 283);
            this._listView.TabIndex = 16;
            this._listView.UseCompatibleStateImageBehavior = false;
            this._listView.View = System.Windows.Forms.View.Details;
            this._listView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._listView_ItemChecked);
            this._listView.SelectedIndexChanged += new System.EventHandler(this._listView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 250;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Selected targets:";
            // 
            // UCSmoothToolAxis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this._listView);
            this.Controls.Add(this._dynamicPreviewButton);
            this.Controls.Add(this._applyButton);
            this.Controls.Add(this._closeButton);
            this.Name = "UCSmoothToolAxis";
            this.Size = new System.Drawing.Size(310, 379);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Button _dynamicPreviewButton;
        private Button _applyButton;
        private Button _closeButton;
        private ColumnHeader columnHeader1;
        private ListView _listView;
        private Label label4;

        #endregion
    }
}
