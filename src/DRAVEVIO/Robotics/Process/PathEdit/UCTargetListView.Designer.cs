namespace DRAVEVIO.Robotics.Process.PathEdit
{
    partial class UCTargetListView
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._operationComboBox = new System.Windows.Forms.ComboBox();
            this._contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCopyAndInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.insertAboveToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.insertBelowToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._convertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setSpeedInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._jumpHomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.orderByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.speedDataToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.instructionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.setLinearPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setCircularPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.target1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.target2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bothTargetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setToolContactToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rotateAroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.setPositionSmoothToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smoothToolAxisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smoothBeltSanderAngleStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setToolContactSmoothToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rotateToolContactSmoothToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._dataGrid = new System.Windows.Forms.DataGridView();
            this._player = new DRAVEVIO.Robotics.Process.PathEdit.UCPathPlayer();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewImageColumn();
            this._contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _operationComboBox
            // 
            this._operationComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this._operationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._operationComboBox.FormattingEnabled = true;
            this._operationComboBox.Location = new System.Drawing.Point(0, 0);
            this._operationComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._operationComboBox.Name = "_operationComboBox";
            this._operationComboBox.Size = new System.Drawing.Size(413, 24);
            this._operationComboBox.TabIndex = 1;
            this._operationComboBox.SelectedIndexChanged += new System.EventHandler(this._operationComboBox_SelectedIndexChanged);
            // 
            // _contextMenu
            // 
            this._contextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this._contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCopyAndInsert,
            this.menuDelete,
            this._convertToolStripMenuItem,
            this.setSpeedInfoToolStripMenuItem,
            this._jumpHomeToolStripMenuItem,
            this.orderByToolStripMenuItem,
            this.toolStripSeparator1,
            this.setLinearPositionToolStripMenuItem,
            this.setCircularPositionToolStripMenuItem,
            this.setToolContactToolStripMenuItem,
            this.rotateAroundToolStripMenuItem,
            this.toolStripSeparator2,
            this.setPositionSmoothToolStripMenuItem,
            this.smoothToolAxisToolStripMenuItem,
            this.setToolContactSmoothToolStripMenuItem,
            this.rotateToolContactSmoothToolStripMenuItem,
            this.smoothBeltSanderAngleStripMenuItem,
            this.setEventsToolStripMenuItem});
            this._contextMenu.Name = "contextMenuTarget";
            this._contextMenu.Size = new System.Drawing.Size(333, 376);
            // 
            // menuCopyAndInsert
            // 
            this.menuCopyAndInsert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertAboveToolStripMenuItem1,
            this.insertBelowToolStripMenuItem1});
            this.menuCopyAndInsert.Name = "menuCopyAndInsert";
            this.menuCopyAndInsert.Size = new System.Drawing.Size(332, 24);
            this.menuCopyAndInsert.Text = "&Copy";
            // 
            // insertAboveToolStripMenuItem1
            // 
            this.insertAboveToolStripMenuItem1.Name = "insertAboveToolStripMenuItem1";
            this.insertAboveToolStripMenuItem1.Size = new System.Drawing.Size(175, 26);
            this.insertAboveToolStripMenuItem1.Text = "Insert &Above";
            this.insertAboveToolStripMenuItem1.Click += new System.EventHandler(this.menuCopyAndInsert_Click);
            // 
            // insertBelowToolStripMenuItem1
            // 
            this.insertBelowToolStripMenuItem1.Name = "insertBelowToolStripMenuItem1";
            this.insertBelowToolStripMenuItem1.Size = new System.Drawing.Size(175, 26);
            this.insertBelowToolStripMenuItem1.Text = "Insert &Below";
            this.insertBelowToolStripMenuItem1.Click += new System.EventHandler(this.menuCopyAndAppend_Click);
            // 
            // menuDelete
            // 
            this.menuDelete.Name = "menuDelete";
            this.menuDelete.Size = new System.Drawing.Size(332, 24);
            this.menuDelete.Text = "&Delete";
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
            // 
            // _convertToolStripMenuItem
            // 
            this._convertToolStripMenuItem.Name = "_convertToolStripMenuItem";
            this._convertToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this._convertToolStripMenuItem.Text = "Convert";
            this._convertToolStripMenuItem.Click += new System.EventHandler(this._convertToolStripMenuItem_Click);
            // 
            // setSpeedInfoToolStripMenuItem
            // 
            this.setSpeedInfoToolStripMenuItem.Name = "setSpeedInfoToolStripMenuItem";
            this.setSpeedInfoToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.setSpeedInfoToolStripMenuItem.Text = "Set Speed";
            this.setSpeedInfoToolStripMenuItem.Click += new System.EventHandler(this.setSpeedInfoToolStripMenuItem_Click);
            // 
            // _jumpHomeToolStripMenuItem
            // 
            this._jumpHomeToolStripMenuItem.Name = "_jumpHomeToolStripMenuItem";
            this._jumpHomeToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this._jumpHomeToolStripMenuItem.Text = "&Jump Home";
            this._jumpHomeToolStripMenuItem.Click += new System.EventHandler(this._jumpHomeToolStripMenuItem1_Click);
            // 
            // orderByToolStripMenuItem
            // 
            this.orderByToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.speedDataToolStripMenuItem1,
            this.instructionToolStripMenuItem1});
            this.orderByToolStripMenuItem.Name = "orderByToolStripMenuItem";
            this.orderByToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.orderByToolStripMenuItem.Text = "Sort By";
            // 
            // speedDataToolStripMenuItem1
            // 
            this.speedDataToolStripMenuItem1.Name = "speedDataToolStripMenuItem1";
            this.speedDataToolStripMenuItem1.Size = new System.Drawing.Size(229, 26);
            this.speedDataToolStripMenuItem1.Text = "Speed Data";
            this.speedDataToolStripMenuItem1.Click += new System.EventHandler(this.speedDataToolStripMenuItem_Click);
            // 
            // instructionToolStripMenuItem1
            // 
            this.instructionToolStripMenuItem1.Name = "instructionToolStripMenuItem1";
            this.instructionToolStripMenuItem1.Size = new System.Drawing.Size(229, 26);
            this.instructionToolStripMenuItem1.Text = "Instruction Sequence";
            this.instructionToolStripMenuItem1.Click += new System.EventHandler(this.instructionToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(329, 6);
            // 
            // setLinearPositionToolStripMenuItem
            // 
            this.setLinearPositionToolStripMenuItem.Name = "setLinearPositionToolStripMenuItem";
            this.setLinearPositionToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.setLinearPositionToolStripMenuItem.Text = "&Set Position";
            this.setLinearPositionToolStripMenuItem.Click += new System.EventHandler(this.menuSetPosition_Click);
            // 
            // setCircularPositionToolStripMenuItem
            // 
            this.setCircularPositionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.target1ToolStripMenuItem,
            this.target2ToolStripMenuItem,
            this.bothTargetsToolStripMenuItem});
            this.setCircularPositionToolStripMenuItem.Name = "setCircularPositionToolStripMenuItem";
            this.setCircularPositionToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.setCircularPositionToolStripMenuItem.Text = "&Set Position";
            // 
            // target1ToolStripMenuItem
            // 
            this.target1ToolStripMenuItem.Name = "target1ToolStripMenuItem";
            this.target1ToolStripMenuItem.Size = new System.Drawing.Size(166, 26);
            this.target1ToolStripMenuItem.Text = "&CirPoint";
            this.target1ToolStripMenuItem.Click += new System.EventHandler(this.menuSetPositionTarget1_Click);
            // 
            // target2ToolStripMenuItem
            // 
            this.target2ToolStripMenuItem.Name = "target2ToolStripMenuItem";
            this.target2ToolStripMenuItem.Size = new System.Drawing.Size(166, 26);
            this.target2ToolStripMenuItem.Text = "&ToPoint";
            this.target2ToolStripMenuItem.Click += new System.EventHandler(this.menuSetPositionTarget2_Click);
            // 
            // bothTargetsToolStripMenuItem
            // 
            this.bothTargetsToolStripMenuItem.Name = "bothTargetsToolStripMenuItem";
            this.bothTargetsToolStripMenuItem.Size = new System.Drawing.Size(166, 26);
            this.bothTargetsToolStripMenuItem.Text = "&Both Points";
            this.bothTargetsToolStripMenuItem.Click += new System.EventHandler(this.menuSetPositionBothTargets_Click);
            // 
            // setToolContactToolStripMenuItem
            // 
            this.setToolContactToolStripMenuItem.Name = "setToolContactToolStripMenuItem";
            this.setToolContactToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.setToolContactToolStripMenuItem.Text = "Set Tool Contact";
            this.setToolContactToolStripMenuItem.Click += new System.EventHandler(this.setToolContactToolStripMenuItem_Click);
            // 
            // rotateAroundToolStripMenuItem
            // 
            this.rotateAroundToolStripMenuItem.Name = "rotateAroundToolStripMenuItem";
            this.rotateAroundToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.rotateAroundToolStripMenuItem.Text = "Rotate Tool Contact";
            this.rotateAroundToolStripMenuItem.Click += new System.EventHandler(this.rotateAroundToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(329, 6);
            // 
            // setPositionSmoothToolStripMenuItem
            // 
            this.setPositionSmoothToolStripMenuItem.Name = "setPositionSmoothToolStripMenuItem";
            this.setPositionSmoothToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.setPositionSmoothToolStripMenuItem.Text = "Smooth Position";
            this.setPositionSmoothToolStripMenuItem.Click += new System.EventHandler(this.setPositionSmoothToolStripMenuItem_Click);
            // 
            // smoothToolAxisToolStripMenuItem
            // 
            this.smoothToolAxisToolStripMenuItem.Name = "smoothToolAxisToolStripMenuItem";
            this.smoothToolAxisToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.smoothToolAxisToolStripMenuItem.Text = "Smooth Tool Axis";
            this.smoothToolAxisToolStripMenuItem.Click += new System.EventHandler(this.smoothToolAxisToolStripMenuItem_Click);
            // 
            // setToolContactSmoothToolStripMenuItem
            // 
            this.setToolContactSmoothToolStripMenuItem.Name = "setToolContactSmoothToolStripMenuItem";
            this.setToolContactSmoothToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.setToolContactSmoothToolStripMenuItem.Text = "Smooth Tool Contact Height";
            this.setToolContactSmoothToolStripMenuItem.Click += new System.EventHandler(this.setToolContactSmoothToolStripMenuItem_Click);
            // 
            // rotateToolContactSmoothToolStripMenuItem
            // 
            this.rotateToolContactSmoothToolStripMenuItem.Name = "rotateToolContactSmoothToolStripMenuItem";
            this.rotateToolContactSmoothToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.rotateToolContactSmoothToolStripMenuItem.Text = "Smooth Rotation Around Tool Contact";
            this.rotateToolContactSmoothToolStripMenuItem.Click += new System.EventHandler(this.rotateToolContactSmoothToolStripMenuItem_Click);
            // 
            // smoothBeltSanderAngleStripMenuItem
            // 
            this.smoothBeltSanderAngleStripMenuItem.Name = "smoothBeltSanderAngleStripMenuItem";
            this.smoothBeltSanderAngleStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.smoothBeltSanderAngleStripMenuItem.Text = "Smooth BeltSander Angles";
            this.smoothBeltSanderAngleStripMenuItem.Click += new System.EventHandler(this.smoothBeltSanderAngleStripMenuItem_Click);
            // 
            // setEventsToolStripMenuItem
            // 
            this.setEventsToolStripMenuItem.Name = "setEventsToolStripMenuItem";
            this.setEventsToolStripMenuItem.Size = new System.Drawing.Size(332, 24);
            this.setEventsToolStripMenuItem.Text = "&Bind Events";
            this.setEventsToolStripMenuItem.Click += new System.EventHandler(this.menuSetEvents_Click);
            // 
            // _dataGrid
            // 
            this._dataGrid.AllowUserToAddRows = false;
            this._dataGrid.AllowUserToDeleteRows = false;
            this._dataGrid.AllowUserToResizeRows = false;
            this._dataGrid.BackgroundColor = System.Drawing.Color.White;
            this._dataGrid.CausesValidation = false;
            this._dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6});
            this._dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGrid.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._dataGrid.Location = new System.Drawing.Point(0, 24);
            this._dataGrid.Margin = new System.Windows.Forms.Padding(4);
            this._dataGrid.Name = "_dataGrid";
            this._dataGrid.RowHeadersVisible = false;
            this._dataGrid.RowHeadersWidth = 51;
            this._dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dataGrid.Size = new System.Drawing.Size(413, 578);
            this._dataGrid.TabIndex = 2;
            this._dataGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dataGrid_CellMouseDown);
            this._dataGrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._dataGrid_CellValidating);
            this._dataGrid.SelectionChanged += new System.EventHandler(this._dataGrid_SelectionChanged);
            this._dataGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this._dataGrid_KeyDown);
            this._dataGrid.Leave += new System.EventHandler(this._dataGrid_Leave);
            // 
            // _player
            // 
            this._player.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._player.Location = new System.Drawing.Point(0, 602);
            this._player.Margin = new System.Windows.Forms.Padding(5);
            this._player.Maximum = 0;
            this._player.Minimum = 0;
            this._player.Name = "_player";
            this._player.RobotPath = null;
            this._player.Size = new System.Drawing.Size(413, 50);
            this._player.State = DRAVEVIO.Robotics.Process.PathEdit.PathPlayerState.Idle;
            this._player.TabIndex = 6;
            this._player.Value = 0;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "State";
            this.Column1.MinimumWidth = 6;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 40;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Instruction";
            this.Column2.MinimumWidth = 6;
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.Width = 110;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Motion";
            this.Column3.MinimumWidth = 6;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 80;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Speed";
            this.Column4.MinimumWidth = 6;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column4.Width = 80;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "Pre-Event";
            this.Column5.MinimumWidth = 6;
            this.Column5.Name = "Column5";
            this.Column5.Width = 80;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "Post-Event";
            this.Column6.MinimumWidth = 6;
            this.Column6.Name = "Column6";
            this.Column6.Width = 80;
            // 
            // UCTargetListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._dataGrid);
            this.Controls.Add(this._player);
            this.Controls.Add(this._operationComboBox);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "UCTargetListView";
            this.Size = new System.Drawing.Size(413, 652);
            this._contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dataGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox _operationComboBox;
        private System.Windows.Forms.ContextMenuStrip _contextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuCopyAndInsert;
        private System.Windows.Forms.ToolStripMenuItem menuDelete;
        private System.Windows.Forms.ToolStripMenuItem setLinearPositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertAboveToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem insertBelowToolStripMenuItem1;
        private UCPathPlayer _player;
        private System.Windows.Forms.ToolStripMenuItem _convertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _jumpHomeToolStripMenuItem;
        private System.Windows.Forms.DataGridView _dataGrid;
        private System.Windows.Forms.ToolStripMenuItem orderByToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem instructionToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem speedDataToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem setSpeedInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setCircularPositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem target1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem target2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bothTargetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setToolContactToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setPositionSmoothToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setToolContactSmoothToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rotateAroundToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rotateToolContactSmoothToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smoothToolAxisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smoothBeltSanderAngleStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem setEventsToolStripMenuItem;
        private System.Windows.Forms.DataGridViewImageColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewImageColumn Column5;
        private System.Windows.Forms.DataGridViewImageColumn Column6;
    }



}
