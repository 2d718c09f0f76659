using System.Drawing;

namespace DRAVEVIO.Robotics.Process.PathEvent
{
    partial class UCCurrent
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.listView_Cur_Post = new System.Windows.Forms.ListView();
            this.EventNo_Post = new System.Windows.Forms.ColumnHeader();
            this.EventName_Post = new System.Windows.Forms.ColumnHeader();
            this.EventProperty_Post = new System.Windows.Forms.ColumnHeader();
            this.EventDes_Post = new System.Windows.Forms.ColumnHeader();
            this.listView_Cur_Pre = new System.Windows.Forms.ListView();
            this.EventNo_Pre = new System.Windows.Forms.ColumnHeader();
            this.EventName_Pre = new System.Windows.Forms.ColumnHeader();
            this.EventProperty_Pre = new System.Windows.Forms.ColumnHeader();
            this.EventDes_Pre = new System.Windows.Forms.ColumnHeader();
            this.listView_Lib = new System.Windows.Forms.ListView();
            this.EventNo = new System.Windows.Forms.ColumnHeader();
            this.EventName = new System.Windows.Forms.ColumnHeader();
            this.EventDes = new System.Windows.Forms.ColumnHeader();
            this.button_Lib_AddPre = new System.Windows.Forms.Button();
            this.button_Lib_AddPost = new System.Windows.Forms.Button();
            this.label_Lib_EventLiarary = new System.Windows.Forms.Label();
            this.label_Cur_Instruction = new System.Windows.Forms.Label();
            this.textBox_Cur_Instruction = new System.Windows.Forms.TextBox();
            this.label_Cur_PreEvents = new System.Windows.Forms.Label();
            this.label_Cur_PostEvents = new System.Windows.Forms.Label();
            this.button_Lib_ManageLibrary = new System.Windows.Forms.Button();
            this.button_Cur_OK = new System.Windows.Forms.Button();
            this.button_Cur_PreDel = new System.Windows.Forms.Button();
            this.button_Cur_PostDel = new System.Windows.Forms.Button();
            this.button_Cur_PostEdit = new System.Windows.Forms.Button();
            this.button_Cur_PostMoveDown = new System.Windows.Forms.Button();
            this.button_Cur_PostMoveUp = new System.Windows.Forms.Button();
            this.button_Cur_PreEdit = new System.Windows.Forms.Button();
            this.button_Cur_PreMoveDown = new System.Windows.Forms.Button();
            this.button_Cur_PreMoveUp = new System.Windows.Forms.Button();
            this.pictureBox_PreEventList = new System.Windows.Forms.PictureBox();
            this.pictureBox_PostEventList = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_PreEventList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_PostEventList)).BeginInit();
            this.SuspendLayout();
            //
            // listView_Cur_Post
            //
            this.listView_Cur_Post.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.EventNo_Post,
            this.EventName_Post,
            this.EventProperty_Post,
            this.EventDes_Post});
            this.listView_Cur_Post.FullRowSelect = true;
            this.listView_Cur_Post.GridLines = true;
            this.listView_Cur_Post.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_Cur_Post.HideSelection = false;
            this.listView_Cur_Post.Location = new System.Drawing.Point(12, 355);
            this.listView_Cur_Post.Name = "listView_Cur_Post";
            this.listView_Cur_Post.Size = new System.Drawing.Size(383, 150);
            this.listView_Cur_Post.TabIndex = 4;
            this.listView_Cur_Post.UseCompatibleStateImageBehavior = false;
            this.listView_Cur_Post.View = System.Windows.Forms.View.Details;
            this.listView_Cur_Post.SelectedIndexChanged += new System.EventHandler(this.currentPost_SelectedIndexChanged);
            //
            // EventNo_Post
            //
            this.EventNo_Post.Text = "NO.";
            this.EventNo_Post.Width = 39;
            //
            // EventName_Post
            //
            this.EventName_Post.Text = "Name";
            this.EventName_Post.Width = 100;
            //
            // EventProperty_Post
            //
            this.EventProperty_Post.Text = "Property";
            this.EventProperty_Post.Width = 100;
            //
            // EventDes_Post
            //
            this.EventDes_Post.Text = "Type";
            this.EventDes_Post.Width = 100;
            //
            // listView_Cur_Pre
            //
            this.listView_Cur_Pre.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.EventNo_Pre,
            this.EventName_Pre,
            this.EventProperty_Pre,
            this.EventDes_Pre});
            this.listView_Cur_Pre.FullRowSelect = true;
            this.listView_Cur_Pre.GridLines = true;
            this.listView_Cur_Pre.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_Cur_Pre.HideSelection = false;
            this.listView_Cur_Pre.Location = new System.Drawing.Point(12, 137);
            this.listView_Cur_Pre.Name = "listView_Cur_Pre";
            this.listView_Cur_Pre.Size = new System.Drawing.Size(383, 150);
            this.listView_Cur_Pre.TabIndex = 5;
            this.listView_Cur_Pre.UseCompatibleStateImageBehavior = false;
            this.listView_Cur_Pre.View = System.Windows.Forms.View.Details;
            this.listView_Cur_Pre.SelectedIndexChanged += new System.EventHandler(this.currentPre_SelectedIndexChanged);
            //
            // EventNo_Pre
            //
            this.EventNo_Pre.Text = "NO.";
            this.EventNo_Pre.Width = 39;
            //
            // EventName_Pre
            //
            this.EventName_Pre.Text = "Name";
            this.EventName_Pre.Width = 100;
            //
            // EventProperty_Pre
            //
            this.EventProperty_Pre.Text = "Property";
            this.EventProperty_Pre.Width = 100;
            //
            // EventDes_Pre
            //
            this.EventDes_Pre.Text = "Type";
            this.EventDes_Pre.Width = 100;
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
            this.listView_Lib.Location = new System.Drawing.Point(437, 74);
            this.listView_Lib.Name = "listView_Lib";
            this.listView_Lib.Size = new System.Drawing.Size(284, 374);
            this.listView_Lib.TabIndex = 6;
            this.listView_Lib.UseCompatibleStateImageBehavior = false;
            this.listView_Lib.View = System.Windows.Forms.View.Details;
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
            this.EventDes.Text = "Type";
            this.EventDes.Width = 100;
            //
            // button_Lib_AddPre
            //
            this.button_Lib_AddPre.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Lib_AddPre.Location = new System.Drawing.Point(437, 466);
            this.button_Lib_AddPre.Name = "button_Lib_AddPre";
            this.button_Lib_AddPre.Size = new System.Drawing.Size(128, 39);
            this.button_Lib_AddPre.TabIndex = 7;
            this.button_Lib_AddPre.Text = "Add to Pre Events";
            this.button_Lib_AddPre.UseVisualStyleBackColor = true;
            this.button_Lib_AddPre.Click += new System.EventHandler(this.button_Lib_AddPre_Click);
            //
            // button_Lib_AddPost
            //
            this.button_Lib_AddPost.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Lib_AddPost.Location = new System.Drawing.Point(571, 466);
            this.button_Lib_AddPost.Name = "button_Lib_AddPost";
            this.button_Lib_AddPost.Size = new System.Drawing.Size(128, 39);
            this.button_Lib_AddPost.TabIndex = 8;
            this.button_Lib_AddPost.Text = "Add to Post Events";
            this.button_Lib_AddPost.UseVisualStyleBackColor = true;
            this.button_Lib_AddPost.Click += new System.EventHandler(this.button_Lib_AddPost_Click);
            //
            // label_Lib_EventLiarary
            //
            this.label_Lib_EventLiarary.AutoSize = true;
            this.label_Lib_EventLiarary.Location = new System.Drawing.Point(435, 30);
            this.label_Lib_EventLiarary.Name = "label_Lib_EventLiarary";
            this.label_Lib_EventLiarary.Size = new System.Drawing.Size(92, 17);
            this.label_Lib_EventLiarary.TabIndex = 9;
            this.label_Lib_EventLiarary.Text = "Event Library";
            //
            // label_Cur_Instruction
            //
            this.label_Cur_Instruction.AutoSize = true;
            this.label_Cur_Instruction.Location = new System.Drawing.Point(12, 22);
            this.label_Cur_Instruction.Name = "label_Cur_Instruction";
            this.label_Cur_Instruction.Size = new System.Drawing.Size(77, 17);
            this.label_Cur_Instruction.TabIndex = 10;
            this.label_Cur_Instruction.Text = "Instruction:";
            //
            // textBox_Cur_Instruction
            //
            this.textBox_Cur_Instruction.Location = new System.Drawing.Point(12, 55);
            this.textBox_Cur_Instruction.Name = "textBox_Cur_Instruction";
            this.textBox_Cur_Instruction.ReadOnly = true;
            this.textBox_Cur_Instruction.Size = new System.Drawing.Size(383, 22);
            this.textBox_Cur_Instruction.TabIndex = 11;
            //
            // label_Cur_PreEvents
            //
            this.label_Cur_PreEvents.AutoSize = true;
            this.label_Cur_PreEvents.Location = new System.Drawing.Point(12, 100);
            this.label_Cur_PreEvents.Name = "label_Cur_PreEvents";
            this.label_Cur_PreEvents.Size = new System.Drawing.Size(77, 17);
            this.label_Cur_PreEvents.TabIndex = 12;
            this.label_Cur_PreEvents.Text = "Pre Events";
            //
            // label_Cur_PostEvents
            //
            this.label_Cur_PostEvents.AutoSize = true;
            this.label_Cur_PostEvents.Location = new System.Drawing.Point(12, 318);
            this.label_Cur_PostEvents.Name = "label_Cur_PostEvents";
            this.label_Cur_PostEvents.Size = new System.Drawing.Size(83, 17);
            this.label_Cur_PostEvents.TabIndex = 12;
            this.label_Cur_PostEvents.Text = "Post Events";
            //
            // button_Lib_ManageLibrary
            //
            this.button_Lib_ManageLibrary.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Lib_ManageLibrary.Location = new System.Drawing.Point(577, 22);
            this.button_Lib_ManageLibrary.Name = "button_Lib_ManageLibrary";
            this.button_Lib_ManageLibrary.Size = new System.Drawing.Size(118, 33);
            this.button_Lib_ManageLibrary.TabIndex = 13;
            this.button_Lib_ManageLibrary.Text = "Manage Library";
            this.button_Lib_ManageLibrary.UseVisualStyleBackColor = true;
            this.button_Lib_ManageLibrary.Click += new System.EventHandler(this.button_Lib_ManageLibrary_Click);
            //
            // button_Cur_OK
            //
            this.button_Cur_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Cur_OK.Location = new System.Drawing.Point(636, 517);
            this.button_Cur_OK.Name = "button_Cur_OK";
            this.button_Cur_OK.Size = new System.Drawing.Size(85, 33);
            this.button_Cur_OK.TabIndex = 14;
            this.button_Cur_OK.Text = "OK";
            this.button_Cur_OK.UseVisualStyleBackColor = true;
            this.button_Cur_OK.Click += new System.EventHandler(this.button_Cur_OK_Click);
            //
            // button_Cur_PreDel
            //
            this.button_Cur_PreDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button_Cur_PreDel.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources._09_Context_Menu_Delete_28_28;
            this.button_Cur_PreDel.Location = new System.Drawing.Point(363, 92);
            this.button_Cur_PreDel.Name = "button_Cur_PreDel";
            this.button_Cur_PreDel.Size = new System.Drawing.Size(32, 32);
            this.button_Cur_PreDel.TabIndex = 15;
            this.button_Cur_PreDel.UseVisualStyleBackColor = true;
            this.button_Cur_PreDel.Click += new System.EventHandler(this.button_Cur_PreDel_Click);
            //
            // button_Cur_PostDel
            //
            this.button_Cur_PostDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button_Cur_PostDel.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources._09_Context_Menu_Delete_28_28;
            this.button_Cur_PostDel.Location = new System.Drawing.Point(363, 310);
            this.button_Cur_PostDel.Name = "button_Cur_PostDel";
            this.button_Cur_PostDel.Size = new System.Drawing.Size(32, 32);
            this.button_Cur_PostDel.TabIndex = 15;
            this.button_Cur_PostDel.UseVisualStyleBackColor = true;
            this.button_Cur_PostDel.Click += new System.EventHandler(this.button_Cur_PostDel_Click);
            //
            // button_Cur_PostEdit
            //
            this.button_Cur_PostEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button_Cur_PostEdit.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources._08_Context_menu_Edit_28_28;
            this.button_Cur_PostEdit.Location = new System.Drawing.Point(321, 310);
            this.button_Cur_PostEdit.Name = "button_Cur_PostEdit";
            this.button_Cur_PostEdit.Size = new System.Drawing.Size(32, 32);
            this.button_Cur_PostEdit.TabIndex = 15;
            this.button_Cur_PostEdit.UseVisualStyleBackColor = true;
            this.button_Cur_PostEdit.Click += new System.EventHandler(this.button_Cur_PostEdit_Click);
            //
            // button_Cur_PostMoveDown
            //
            this.button_Cur_PostMoveDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button_Cur_PostMoveDown.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources._15_Move_Down_28_28;
            this.button_Cur_PostMoveDown.Location = new System.Drawing.Point(279, 309);
            this.button_Cur_PostMoveDown.Name = "button_Cur_PostMoveDown";
            this.button_Cur_PostMoveDown.Size = new System.Drawing.Size(32, 32);
            this.button_Cur_PostMoveDown.TabIndex = 15;
            this.button_Cur_PostMoveDown.UseVisualStyleBackColor = true;
            this.button_Cur_PostMoveDown.Click += new System.EventHandler(this.moveDownOneStepCurrentItemPost);
            //
            // button_Cur_PostMoveUp
            //
            this.button_Cur_PostMoveUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button_Cur_PostMoveUp.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources._14_Move_Up_28_28;
            this.button_Cur_PostMoveUp.Location = new System.Drawing.Point(237, 309);
            this.button_Cur_PostMoveUp.Name = "button_Cur_PostMoveUp";
            this.button_Cur_PostMoveUp.Size = new System.Drawing.Size(32, 32);
            this.button_Cur_PostMoveUp.TabIndex = 15;
            this.button_Cur_PostMoveUp.UseVisualStyleBackColor = true;
            this.button_Cur_PostMoveUp.Click += new System.EventHandler(this.moveUpOneStepCurrentItemPost);
            //
            // button_Cur_PreEdit
            //
            this.button_Cur_PreEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button_Cur_PreEdit.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources._08_Context_menu_Edit_28_28;
            this.button_Cur_PreEdit.Location = new System.Drawing.Point(321, 91);
            this.button_Cur_PreEdit.Name = "button_Cur_PreEdit";
            this.button_Cur_PreEdit.Size = new System.Drawing.Size(32, 32);
            this.button_Cur_PreEdit.TabIndex = 15;
            this.button_Cur_PreEdit.UseVisualStyleBackColor = true;
            this.button_Cur_PreEdit.Click += new System.EventHandler(this.button_Cur_PreEdit_Click);
            //
            // button_Cur_PreMoveDown
            //
            this.button_Cur_PreMoveDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button_Cur_PreMoveDown.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources._15_Move_Down_28_28;
            this.button_Cur_PreMoveDown.Location = new System.Drawing.Point(279, 91);
            this.button_Cur_PreMoveDown.Name = "button_Cur_PreMoveDown";
            this.button_Cur_PreMoveDown.Size = new System.Drawing.Size(32, 32);
            this.button_Cur_PreMoveDown.TabIndex = 15;
            this.button_Cur_PreMoveDown.UseVisualStyleBackColor = true;
            this.button_Cur_PreMoveDown.Click += new System.EventHandler(this.moveDownOneStepCurrentItemPre);
            //
            // button_Cur_PreMoveUp
            //
            this.button_Cur_PreMoveUp.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources._14_Move_Up_28_28;
            this.button_Cur_PreMoveUp.Location = new System.Drawing.Point(237, 91);
            this.button_Cur_PreMoveUp.Name = "button_Cur_PreMoveUp";
            this.button_Cur_PreMoveUp.Size = new System.Drawing.Size(32, 32);
            this.button_Cur_PreMoveUp.TabIndex = 15;
            this.button_Cur_PreMoveUp.UseVisualStyleBackColor = true;
            this.button_Cur_PreMoveUp.Click += new System.EventHandler(this.moveUpOneStepCurrentItemPre);
            //
            // pictureBox_PreEventList
            //
            this.pictureBox_PreEventList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox_PreEventList.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources.general_help_32;
            this.pictureBox_PreEventList.Location = new System.Drawing.Point(95, 94);
            this.pictureBox_PreEventList.Name = "pictureBox_PreEventList";
            this.pictureBox_PreEventList.Size = new System.Drawing.Size(33, 33);
            this.pictureBox_PreEventList.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_PreEventList.TabIndex = 16;
            this.pictureBox_PreEventList.TabStop = false;
            //
            // pictureBox_PostEventList
            //
            this.pictureBox_PostEventList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox_PostEventList.Image = global::DRAVEVIO.Robotics.Process.PathEvent.Properties.Resources.general_help_32;
            this.pictureBox_PostEventList.Location = new System.Drawing.Point(95, 310);
            this.pictureBox_PostEventList.Name = "pictureBox_PostEventList";
            this.pictureBox_PostEventList.Size = new System.Drawing.Size(33, 33);
            this.pictureBox_PostEventList.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_PostEventList.TabIndex = 16;
            this.pictureBox_PostEventList.TabStop = false;
            //
            // UCCurrent
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 560);
            this.Controls.Add(this.pictureBox_PostEventList);
            this.Controls.Add(this.pictureBox_PreEventList);
            this.Controls.Add(this.button_Cur_PostMoveUp);
            this.Controls.Add(this.button_Cur_PostMoveDown);
            this.Controls.Add(this.button_Cur_PreMoveUp);
            this.Controls.Add(this.button_Cur_PreMoveDown);
            this.Controls.Add(this.button_Cur_PreEdit);
            this.Controls.Add(this.button_Cur_PostEdit);
            this.Controls.Add(this.button_Cur_PostDel);
            this.Controls.Add(this.button_Cur_PreDel);
            this.Controls.Add(this.button_Cur_OK);
            this.Controls.Add(this.button_Lib_ManageLibrary);
            this.Controls.Add(this.label_Cur_PostEvents);
            this.Controls.Add(this.label_Cur_PreEvents);
            this.Controls.Add(this.textBox_Cur_Instruction);
            this.Controls.Add(this.label_Cur_Instruction);
            this.Controls.Add(this.label_Lib_EventLiarary);
            this.Controls.Add(this.button_Lib_AddPost);
            this.Controls.Add(this.button_Lib_AddPre);
            this.Controls.Add(this.listView_Lib);
            this.Controls.Add(this.listView_Cur_Pre);
            this.Controls.Add(this.listView_Cur_Post);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "UCCurrent";
            this.ShowIcon = false;
            this.Text = "Bind Event";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UCCurrent_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_PreEventList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_PostEventList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ListView targetListView;
        private System.Windows.Forms.ListView targeListView_Del;

        private System.Windows.Forms.ListView listView_Cur_Post;
        private System.Windows.Forms.ColumnHeader EventNo_Post;
        private System.Windows.Forms.ColumnHeader EventName_Post;
        private System.Windows.Forms.ColumnHeader EventProperty_Post;
        private System.Windows.Forms.ColumnHeader EventDes_Post;
        private System.Windows.Forms.ListView listView_Cur_Pre;
        private System.Windows.Forms.ColumnHeader EventNo_Pre;
        private System.Windows.Forms.ColumnHeader EventName_Pre;
        private System.Windows.Forms.ColumnHeader EventProperty_Pre;
        private System.Windows.Forms.ColumnHeader EventDes_Pre;
        private System.Windows.Forms.ListView listView_Lib;
        private System.Windows.Forms.ColumnHeader EventNo;
        private System.Windows.Forms.ColumnHeader EventName;
        private System.Windows.Forms.ColumnHeader EventDes;
        private System.Windows.Forms.Button button_Lib_AddPre;
        private System.Windows.Forms.Button button_Lib_AddPost;
        private System.Windows.Forms.Label label_Lib_EventLiarary;
        private System.Windows.Forms.Label label_Cur_Instruction;
        private System.Windows.Forms.TextBox textBox_Cur_Instruction;
        private System.Windows.Forms.Label label_Cur_PreEvents;
        private System.Windows.Forms.Label label_Cur_PostEvents;
        private System.Windows.Forms.Button button_Lib_ManageLibrary;
        private System.Windows.Forms.Button button_Cur_OK;
        private System.Windows.Forms.Button button_Cur_PreDel;
        private System.Windows.Forms.Button button_Cur_PostDel;
        private System.Windows.Forms.Button button_Cur_PostEdit;
        private System.Windows.Forms.Button button_Cur_PostMoveDown;
        private System.Windows.Forms.Button button_Cur_PostMoveUp;
        private System.Windows.Forms.Button button_Cur_PreEdit;
        private System.Windows.Forms.Button button_Cur_PreMoveDown;
        private System.Windows.Forms.Button button_Cur_PreMoveUp;
        private System.Windows.Forms.PictureBox pictureBox_PreEventList;
        private System.Windows.Forms.PictureBox pictureBox_PostEventList;
    }
}
