namespace DRAVEVIO.Robotics.Process.PathEvent
{
    partial class UCLib
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listView_Lib = new System.Windows.Forms.ListView();
            this.EventNo = new System.Windows.Forms.ColumnHeader();
            this.EventName = new System.Windows.Forms.ColumnHeader();
            this.EventDes = new System.Windows.Forms.ColumnHeader();
            this.textBox_Lib_Description = new System.Windows.Forms.TextBox();
            this.textBox_Lib_EventName = new System.Windows.Forms.TextBox();
            this.label_Lib_Description = new System.Windows.Forms.Label();
            this.label_Lib_EventName = new System.Windows.Forms.Label();
            this.button_Lib_Switch = new System.Windows.Forms.Button();
            this.panel_Typing = new System.Windows.Forms.Panel();
            this.groupBox_Typing = new System.Windows.Forms.GroupBox();
            this.label_Typing_ProcEnd = new System.Windows.Forms.Label();
            this.label_Typing_ProcStart = new System.Windows.Forms.Label();
            this.button_Typing_Apply = new System.Windows.Forms.Button();
            this.button_Lib_OK = new System.Windows.Forms.Button();
            this.panel_Template = new System.Windows.Forms.Panel();
            this.groupBox_Template = new System.Windows.Forms.GroupBox();
            this.comboBox_Template_Template = new System.Windows.Forms.ComboBox();
            this.propertyGrid_Template_Arguments = new System.Windows.Forms.PropertyGrid();
            this.button_Template_Apply = new System.Windows.Forms.Button();
            this.label_Template_Arguments = new System.Windows.Forms.Label();
            this.label_Template_Template = new System.Windows.Forms.Label();
            this.textBox_Typing_TypingArea = new DRAVEVIO.Robotics.Process.RAPID.RapidEditor();
            this.pictureBox_RAPIDTip = new System.Windows.Forms.PictureBox();
            this.button_Lib_DelEvent = new System.Windows.Forms.Button();
            this.button_Lib_AddEvent = new System.Windows.Forms.Button();
            this.panel_Typing.SuspendLayout();
            this.groupBox_Typing.SuspendLayout();
            this.panel_Template.SuspendLayout();
            this.groupBox_Template.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_RAPIDTip)).BeginInit();
            this.SuspendLayout();
            // 
            // listView_Lib
            // 
            this.listView_Lib.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.EventNo,
            this.EventName,
            this.EventDes});
            this.listView_Lib.FullRowSelect = true;
            this.listView_Lib.GridLines = true;
            this.listView_Lib.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_Lib.HideSelection = false;
            this.listView_Lib.Location = new System.Drawing.Point(12, 23);
            this.listView_Lib.Name = "listView_Lib";
            this.listView_Lib.Size = new System.Drawing.Size(249, 375);
            this.listView_Lib.TabIndex = 1;
            this.listView_Lib.UseCompatibleStateImageBehavior = false;
            this.listView_Lib.View = System.Windows.Forms.View.Details;
            this.listView_Lib.SelectedIndexChanged += new System.EventHandler(this.lib_SelectedIndexChanged);
            // 
            // EventNo
            // 
            this.EventNo.Text = "NO.";
            this.EventNo.Width = 39;
            // 
            // EventName
            // 
            this.EventName.Text = "Name";
            this.EventName.Width = 100;
            // 
            // EventDes
            // 
            this.EventDes.Text = "Des";
            this.EventDes.Width = 100;
            // 
            // textBox_Lib_Description
            // 
            this.textBox_Lib_Description.Location = new System.Drawing.Point(300, 97);
            this.textBox_Lib_Description.Name = "textBox_Lib_Description";
            this.textBox_Lib_Description.Size = new System.Drawing.Size(376, 22);
            this.textBox_Lib_Description.TabIndex = 6;
            // 
            // textBox_Lib_EventName
            // 
            this.textBox_Lib_EventName.Location = new System.Drawing.Point(300, 42);
            this.textBox_Lib_EventName.Name = "textBox_Lib_EventName";
            this.textBox_Lib_EventName.Size = new System.Drawing.Size(376, 22);
            this.textBox_Lib_EventName.TabIndex = 7;
            this.textBox_Lib_EventName.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxEventName_Lib_Validating);
            // 
            // label_Lib_Description
            // 
            this.label_Lib_Description.AutoSize = true;
            this.label_Lib_Description.Location = new System.Drawing.Point(297, 73);
            this.label_Lib_Description.Name = "label_Lib_Description";
            this.label_Lib_Description.Size = new System.Drawing.Size(79, 17);
            this.label_Lib_Description.TabIndex = 4;
            this.label_Lib_Description.Text = "Description";
            // 
            // label_Lib_EventName
            // 
            this.label_Lib_EventName.AutoSize = true;
            this.label_Lib_EventName.Location = new System.Drawing.Point(297, 20);
            this.label_Lib_EventName.Name = "label_Lib_EventName";
            this.label_Lib_EventName.Size = new System.Drawing.Size(85, 17);
            this.label_Lib_EventName.TabIndex = 5;
            this.label_Lib_EventName.Text = "Event Name";
            // 
            // button_Lib_Switch
            // 
            this.button_Lib_Switch.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Lib_Switch.Location = new System.Drawing.Point(542, 141);
            this.button_Lib_Switch.Name = "button_Lib_Switch";
            this.button_Lib_Switch.Size = new System.Drawing.Size(134, 28);
            this.button_Lib_Switch.TabIndex = 8;
            this.button_Lib_Switch.Text = "Use Action Instruction";
            this.button_Lib_Switch.UseVisualStyleBackColor = true;
            this.button_Lib_Switch.Click += new System.EventHandler(this.button_Lib_Switch_Click);
            // 
            // panel_Typing
            // 
            this.panel_Typing.Controls.Add(this.groupBox_Typing);
            this.panel_Typing.Location = new System.Drawing.Point(286, 162);
            this.panel_Typing.Name = "panel_Typing";
            this.panel_Typing.Size = new System.Drawing.Size(407, 295);
            this.panel_Typing.TabIndex = 9;
            // 
            // groupBox_Typing
            // 
            this.groupBox_Typing.Controls.Add(this.pictureBox_RAPIDTip);
            this.groupBox_Typing.Controls.Add(this.label_Typing_ProcEnd);
            this.groupBox_Typing.Controls.Add(this.label_Typing_ProcStart);
            this.groupBox_Typing.Controls.Add(this.textBox_Typing_TypingArea);
            this.groupBox_Typing.Controls.Add(this.button_Typing_Apply);
            this.groupBox_Typing.Location = new System.Drawing.Point(6, 3);
            this.groupBox_Typing.Name = "groupBox_Typing";
            this.groupBox_Typing.Size = new System.Drawing.Size(390, 286);
            this.groupBox_Typing.TabIndex = 6;
            this.groupBox_Typing.TabStop = false;
            // 
            // label_Typing_ProcEnd
            // 
            this.label_Typing_ProcEnd.AutoSize = true;
            this.label_Typing_ProcEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Typing_ProcEnd.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label_Typing_ProcEnd.Location = new System.Drawing.Point(9, 216);
            this.label_Typing_ProcEnd.Name = "label_Typing_ProcEnd";
            this.label_Typing_ProcEnd.Size = new System.Drawing.Size(76, 17);
            this.label_Typing_ProcEnd.TabIndex = 8;
            this.label_Typing_ProcEnd.Text = "ENDPROC";
            // 
            // label_Typing_ProcStart
            // 
            this.label_Typing_ProcStart.AutoSize = true;
            this.label_Typing_ProcStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Typing_ProcStart.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label_Typing_ProcStart.Location = new System.Drawing.Point(9, 15);
            this.label_Typing_ProcStart.Name = "label_Typing_ProcStart";
            this.label_Typing_ProcStart.Size = new System.Drawing.Size(77, 17);
            this.label_Typing_ProcStart.TabIndex = 8;
            this.label_Typing_ProcStart.Text = "PROC p_()";
            // 
            // button_Typing_Apply
            // 
            this.button_Typing_Apply.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Typing_Apply.Location = new System.Drawing.Point(6, 248);
            this.button_Typing_Apply.Name = "button_Typing_Apply";
            this.button_Typing_Apply.Size = new System.Drawing.Size(89, 28);
            this.button_Typing_Apply.TabIndex = 0;
            this.button_Typing_Apply.Text = "Apply";
            this.button_Typing_Apply.UseVisualStyleBackColor = true;
            this.button_Typing_Apply.Click += new System.EventHandler(this.button_Typing_Apply_Click);
            // 
            // button_Lib_OK
            // 
            this.button_Lib_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Lib_OK.Location = new System.Drawing.Point(610, 463);
            this.button_Lib_OK.Name = "button_Lib_OK";
            this.button_Lib_OK.Size = new System.Drawing.Size(90, 28);
            this.button_Lib_OK.TabIndex = 7;
            this.button_Lib_OK.Text = "OK";
            this.button_Lib_OK.UseVisualStyleBackColor = true;
            this.button_Lib_OK.Click += new System.EventHandler(this.button_Lib_OK_Click);
            // 
            // panel_Template
            // 
            this.panel_Template.Controls.Add(this.groupBox_Template);
            this.panel_Template.Location = new System.Drawing.Point(752, 162);
            this.panel_Template.Name = "panel_Template";
            this.panel_Template.Size = new System.Drawing.Size(407, 300);
            this.panel_Template.TabIndex = 10;
            // 
            // groupBox_Template
            // 
            this.groupBox_Template.Controls.Add(this.comboBox_Template_Template);
            this.groupBox_Template.Controls.Add(this.propertyGrid_Template_Arguments);
            this.groupBox_Template.Controls.Add(this.button_Template_Apply);
            this.groupBox_Template.Controls.Add(this.label_Template_Arguments);
            this.groupBox_Template.Controls.Add(this.label_Template_Template);
            this.groupBox_Template.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox_Template.Location = new System.Drawing.Point(9, -5);
            this.groupBox_Template.Name = "groupBox_Template";
            this.groupBox_Template.Size = new System.Drawing.Size(390, 299);
            this.groupBox_Template.TabIndex = 2;
            this.groupBox_Template.TabStop = false;
            // 
            // comboBox_Template_Template
            // 
            this.comboBox_Template_Template.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Template_Template.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox_Template_Template.FormattingEnabled = true;
            this.comboBox_Template_Template.Location = new System.Drawing.Point(8, 47);
            this.comboBox_Template_Template.Name = "comboBox_Template_Template";
            this.comboBox_Template_Template.Size = new System.Drawing.Size(376, 24);
            this.comboBox_Template_Template.TabIndex = 4;
            this.comboBox_Template_Template.SelectedIndexChanged += new System.EventHandler(this.comboBoxProcessTemplate_SelectedIndexChanged);
            // 
            // propertyGrid_Template_Arguments
            // 
            this.propertyGrid_Template_Arguments.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.propertyGrid_Template_Arguments.HelpVisible = false;
            this.propertyGrid_Template_Arguments.Location = new System.Drawing.Point(8, 105);
            this.propertyGrid_Template_Arguments.Name = "propertyGrid_Template_Arguments";
            this.propertyGrid_Template_Arguments.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid_Template_Arguments.Size = new System.Drawing.Size(376, 145);
            this.propertyGrid_Template_Arguments.TabIndex = 6;
            this.propertyGrid_Template_Arguments.ToolbarVisible = false;
            this.propertyGrid_Template_Arguments.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // button_Template_Apply
            // 
            this.button_Template_Apply.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Template_Apply.Location = new System.Drawing.Point(8, 258);
            this.button_Template_Apply.Name = "button_Template_Apply";
            this.button_Template_Apply.Size = new System.Drawing.Size(89, 28);
            this.button_Template_Apply.TabIndex = 0;
            this.button_Template_Apply.Text = "Apply";
            this.button_Template_Apply.UseVisualStyleBackColor = true;
            this.button_Template_Apply.Click += new System.EventHandler(this.button_Template_Apply_Click);
            // 
            // label_Template_Arguments
            // 
            this.label_Template_Arguments.AutoSize = true;
            this.label_Template_Arguments.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Template_Arguments.Location = new System.Drawing.Point(8, 81);
            this.label_Template_Arguments.Name = "label_Template_Arguments";
            this.label_Template_Arguments.Size = new System.Drawing.Size(145, 17);
            this.label_Template_Arguments.TabIndex = 1;
            this.label_Template_Arguments.Text = "Instruction Arguments";
            // 
            // label_Template_Template
            // 
            this.label_Template_Template.AutoSize = true;
            this.label_Template_Template.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Template_Template.Location = new System.Drawing.Point(9, 24);
            this.label_Template_Template.Name = "label_Template_Template";
            this.label_Template_Template.Size = new System.Drawing.Size(136, 17);
            this.label_Template_Template.TabIndex = 1;
            this.label_Template_Template.Text = "Instruction Template";
            // 
            // textBox_Typing_TypingArea
            // 
            this.textBox_Typing_TypingArea.AutoScroll = true;
            this.textBox_Typing_TypingArea.Highlighting = null;
            this.textBox_Typing_TypingArea.Location = new System.Drawing.Point(8, 43);
            this.textBox_Typing_TypingArea.Name = "textBox_Typing_TypingArea";
            this.textBox_Typing_TypingArea.Size = new System.Drawing.Size(376, 163);
            this.textBox_Typing_TypingArea.TabIndex = 4;
            this.textBox_Typing_TypingArea.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxRAPID_Lib_Validating);
            // 
            // pictureBox_RAPIDTip
            // 
            this.pictureBox_RAPIDTip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox_RAPIDTip.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources.general_help_32;
            this.pictureBox_RAPIDTip.Location = new System.Drawing.Point(356, 10);
            this.pictureBox_RAPIDTip.Name = "pictureBox_RAPIDTip";
            this.pictureBox_RAPIDTip.Size = new System.Drawing.Size(33, 33);
            this.pictureBox_RAPIDTip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_RAPIDTip.TabIndex = 11;
            this.pictureBox_RAPIDTip.TabStop = false;
            // 
            // button_Lib_DelEvent
            // 
            this.button_Lib_DelEvent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button_Lib_DelEvent.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources._09_Context_Menu_Delete_28_28;
            this.button_Lib_DelEvent.Location = new System.Drawing.Point(223, 408);
            this.button_Lib_DelEvent.Name = "button_Lib_DelEvent";
            this.button_Lib_DelEvent.Size = new System.Drawing.Size(38, 38);
            this.button_Lib_DelEvent.TabIndex = 3;
            this.button_Lib_DelEvent.UseVisualStyleBackColor = true;
            this.button_Lib_DelEvent.Click += new System.EventHandler(this.button_Lib_DelEvent_Click);
            // 
            // button_Lib_AddEvent
            // 
            this.button_Lib_AddEvent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button_Lib_AddEvent.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Lib_AddEvent.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources._12_Context_Menu_Insert_28_28;
            this.button_Lib_AddEvent.Location = new System.Drawing.Point(179, 408);
            this.button_Lib_AddEvent.Name = "button_Lib_AddEvent";
            this.button_Lib_AddEvent.Size = new System.Drawing.Size(38, 38);
            this.button_Lib_AddEvent.TabIndex = 2;
            this.button_Lib_AddEvent.UseVisualStyleBackColor = true;
            this.button_Lib_AddEvent.Click += new System.EventHandler(this.button_Lib_AddEvent_Click);
            // 
            // UCLib
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(711, 497);
            this.Controls.Add(this.panel_Template);
            this.Controls.Add(this.button_Lib_Switch);
            this.Controls.Add(this.button_Lib_OK);
            this.Controls.Add(this.panel_Typing);
            this.Controls.Add(this.textBox_Lib_Description);
            this.Controls.Add(this.textBox_Lib_EventName);
            this.Controls.Add(this.label_Lib_Description);
            this.Controls.Add(this.label_Lib_EventName);
            this.Controls.Add(this.button_Lib_DelEvent);
            this.Controls.Add(this.button_Lib_AddEvent);
            this.Controls.Add(this.listView_Lib);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "UCLib";
            this.ShowIcon = false;
            this.Text = "Event Library";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ucLib_FormClosing);
            this.panel_Typing.ResumeLayout(false);
            this.groupBox_Typing.ResumeLayout(false);
            this.groupBox_Typing.PerformLayout();
            this.panel_Template.ResumeLayout(false);
            this.groupBox_Template.ResumeLayout(false);
            this.groupBox_Template.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_RAPIDTip)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listView_Lib;
        private System.Windows.Forms.ColumnHeader EventNo;
        private System.Windows.Forms.ColumnHeader EventName;
        private System.Windows.Forms.ColumnHeader EventDes;
        private System.Windows.Forms.Button button_Lib_AddEvent;
        private System.Windows.Forms.Button button_Lib_DelEvent;
        private System.Windows.Forms.TextBox textBox_Lib_Description;
        private System.Windows.Forms.TextBox textBox_Lib_EventName;
        private System.Windows.Forms.Label label_Lib_Description;
        private System.Windows.Forms.Label label_Lib_EventName;
        private System.Windows.Forms.Button button_Lib_Switch;
        private System.Windows.Forms.Panel panel_Typing;
        private System.Windows.Forms.GroupBox groupBox_Typing;
        private System.Windows.Forms.Label label_Typing_ProcEnd;
        private System.Windows.Forms.Label label_Typing_ProcStart;
        private DRAVEVIO.Robotics.Process.RAPID.RapidEditor textBox_Typing_TypingArea;
        private System.Windows.Forms.Button button_Typing_Apply;
        private System.Windows.Forms.Button button_Lib_OK;
        private System.Windows.Forms.Panel panel_Template;
        private System.Windows.Forms.GroupBox groupBox_Template;
        private System.Windows.Forms.PropertyGrid propertyGrid_Template_Arguments;
        private System.Windows.Forms.Button button_Template_Apply;
        private System.Windows.Forms.ComboBox comboBox_Template_Template;
        private System.Windows.Forms.Label label_Template_Arguments;
        private System.Windows.Forms.Label label_Template_Template;
        private System.Windows.Forms.PictureBox pictureBox_RAPIDTip;
    }
}
