namespace DRAVEVIO.Robotics.Process.PathEvent
{
    partial class UCEditorRAPID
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
            this.textBox_Lib_Description = new System.Windows.Forms.TextBox();
            this.textBox_Lib_EventName = new System.Windows.Forms.TextBox();
            this.label_Lib_Description = new System.Windows.Forms.Label();
            this.label_Lib_EventName = new System.Windows.Forms.Label();
            this.panel_Typing = new System.Windows.Forms.Panel();
            this.groupBox_Typing = new System.Windows.Forms.GroupBox();
            this.label_Typing_ProcEnd = new System.Windows.Forms.Label();
            this.label_Typing_ProcStart = new System.Windows.Forms.Label();
            this.textBox_Typing_TypingArea = new DRAVEVIO.Robotics.Process.RAPID.RapidEditor();
            this.button_Typing_Apply = new System.Windows.Forms.Button();
            this.button_Lib_OK = new System.Windows.Forms.Button();
            this.panel_Typing.SuspendLayout();
            this.groupBox_Typing.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox_Lib_Description
            // 
            this.textBox_Lib_Description.Location = new System.Drawing.Point(12, 96);
            this.textBox_Lib_Description.Name = "textBox_Lib_Description";
            this.textBox_Lib_Description.Size = new System.Drawing.Size(407, 22);
            this.textBox_Lib_Description.TabIndex = 11;
            this.textBox_Lib_Description.TextChanged += new System.EventHandler(this.textBox_Lib_Description_TextChanged);
            // 
            // textBox_Lib_EventName
            // 
            this.textBox_Lib_EventName.Location = new System.Drawing.Point(12, 39);
            this.textBox_Lib_EventName.Name = "textBox_Lib_EventName";
            this.textBox_Lib_EventName.Size = new System.Drawing.Size(407, 22);
            this.textBox_Lib_EventName.TabIndex = 12;
            this.textBox_Lib_EventName.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Lib_Validating);
            // 
            // label_Lib_Description
            // 
            this.label_Lib_Description.AutoSize = true;
            this.label_Lib_Description.Location = new System.Drawing.Point(15, 71);
            this.label_Lib_Description.Name = "label_Lib_Description";
            this.label_Lib_Description.Size = new System.Drawing.Size(79, 17);
            this.label_Lib_Description.TabIndex = 9;
            this.label_Lib_Description.Text = "Description";
            // 
            // label_Lib_EventName
            // 
            this.label_Lib_EventName.AutoSize = true;
            this.label_Lib_EventName.Location = new System.Drawing.Point(16, 13);
            this.label_Lib_EventName.Name = "label_Lib_EventName";
            this.label_Lib_EventName.Size = new System.Drawing.Size(85, 17);
            this.label_Lib_EventName.TabIndex = 10;
            this.label_Lib_EventName.Text = "Event Name";
            // 
            // panel_Typing
            // 
            this.panel_Typing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_Typing.Controls.Add(this.groupBox_Typing);
            this.panel_Typing.Location = new System.Drawing.Point(12, 143);
            this.panel_Typing.Name = "panel_Typing";
            this.panel_Typing.Size = new System.Drawing.Size(407, 300);
            this.panel_Typing.TabIndex = 14;
            // 
            // groupBox_Typing
            // 
            this.groupBox_Typing.Controls.Add(this.label_Typing_ProcEnd);
            this.groupBox_Typing.Controls.Add(this.label_Typing_ProcStart);
            this.groupBox_Typing.Controls.Add(this.textBox_Typing_TypingArea);
            this.groupBox_Typing.Controls.Add(this.button_Typing_Apply);
            this.groupBox_Typing.Location = new System.Drawing.Point(6, 3);
            this.groupBox_Typing.Name = "groupBox_Typing";
            this.groupBox_Typing.Size = new System.Drawing.Size(390, 291);
            this.groupBox_Typing.TabIndex = 6;
            this.groupBox_Typing.TabStop = false;
            // 
            // label_Typing_ProcEnd
            // 
            this.label_Typing_ProcEnd.AutoSize = true;
            this.label_Typing_ProcEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Typing_ProcEnd.Location = new System.Drawing.Point(9, 230);
            this.label_Typing_ProcEnd.Name = "label_Typing_ProcEnd";
            this.label_Typing_ProcEnd.Size = new System.Drawing.Size(76, 17);
            this.label_Typing_ProcEnd.TabIndex = 8;
            this.label_Typing_ProcEnd.Text = "ENDPROC";
            // 
            // label_Typing_ProcStart
            // 
            this.label_Typing_ProcStart.AutoSize = true;
            this.label_Typing_ProcStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Typing_ProcStart.Location = new System.Drawing.Point(8, 11);
            this.label_Typing_ProcStart.Name = "label_Typing_ProcStart";
            this.label_Typing_ProcStart.Size = new System.Drawing.Size(77, 17);
            this.label_Typing_ProcStart.TabIndex = 8;
            this.label_Typing_ProcStart.Text = "PROC p_()";
            // 
            // textBox_Typing_TypingArea
            // 
            this.textBox_Typing_TypingArea.AutoScroll = true;
            this.textBox_Typing_TypingArea.Highlighting = null;
            this.textBox_Typing_TypingArea.Location = new System.Drawing.Point(9, 34);
            this.textBox_Typing_TypingArea.Name = "textBox_Typing_TypingArea";
            this.textBox_Typing_TypingArea.Size = new System.Drawing.Size(370, 188);
            this.textBox_Typing_TypingArea.TabIndex = 4;
            this.textBox_Typing_TypingArea.TextChanged += new System.EventHandler(this.textBox_Typing_TypingArea_TextChanged);
            this.textBox_Typing_TypingArea.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxRAPID_Lib_Validating);
            // 
            // button_Typing_Apply
            // 
            this.button_Typing_Apply.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Typing_Apply.Location = new System.Drawing.Point(240, 247);
            this.button_Typing_Apply.Name = "button_Typing_Apply";
            this.button_Typing_Apply.Size = new System.Drawing.Size(143, 35);
            this.button_Typing_Apply.TabIndex = 0;
            this.button_Typing_Apply.Text = "Apply";
            this.button_Typing_Apply.UseVisualStyleBackColor = true;
            this.button_Typing_Apply.Click += new System.EventHandler(this.button_Typing_Apply_Click);
            // 
            // button_Lib_OK
            // 
            this.button_Lib_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Lib_OK.Location = new System.Drawing.Point(329, 464);
            this.button_Lib_OK.Name = "button_Lib_OK";
            this.button_Lib_OK.Size = new System.Drawing.Size(90, 28);
            this.button_Lib_OK.TabIndex = 15;
            this.button_Lib_OK.Text = "OK";
            this.button_Lib_OK.UseVisualStyleBackColor = true;
            this.button_Lib_OK.Click += new System.EventHandler(this.button_Lib_OK_Click);
            // 
            // UCEditorRAPID
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(439, 504);
            this.Controls.Add(this.button_Lib_OK);
            this.Controls.Add(this.panel_Typing);
            this.Controls.Add(this.textBox_Lib_Description);
            this.Controls.Add(this.textBox_Lib_EventName);
            this.Controls.Add(this.label_Lib_Description);
            this.Controls.Add(this.label_Lib_EventName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "UCEditorRAPID";
            this.Text = "Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ucEditorRAPID_FormClosing);
            this.panel_Typing.ResumeLayout(false);
            this.groupBox_Typing.ResumeLayout(false);
            this.groupBox_Typing.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBox_Lib_Description;
        private System.Windows.Forms.TextBox textBox_Lib_EventName;
        private System.Windows.Forms.Label label_Lib_Description;
        private System.Windows.Forms.Label label_Lib_EventName;
        private System.Windows.Forms.Panel panel_Typing;
        private System.Windows.Forms.GroupBox groupBox_Typing;
        private System.Windows.Forms.Label label_Typing_ProcEnd;
        private System.Windows.Forms.Label label_Typing_ProcStart;
        private DRAVEVIO.Robotics.Process.RAPID.RapidEditor textBox_Typing_TypingArea;
        private System.Windows.Forms.Button button_Typing_Apply;
        private System.Windows.Forms.Button button_Lib_OK;
    }
}
