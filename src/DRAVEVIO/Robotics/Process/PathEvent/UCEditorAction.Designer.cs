using System;
namespace DRAVEVIO.Robotics.Process.PathEvent {
    partial class UCEditorAction {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.button_Lib_OK = new System.Windows.Forms.Button();
            this.textBox_Lib_Description = new System.Windows.Forms.TextBox();
            this.textBox_Lib_EventName = new System.Windows.Forms.TextBox();
            this.label_Lib_Description = new System.Windows.Forms.Label();
            this.label_Lib_EventName = new System.Windows.Forms.Label();
            this.panel_Template = new System.Windows.Forms.Panel();
            this.groupBox_Template = new System.Windows.Forms.GroupBox();
            this.propertyGrid_Template_Arguments = new System.Windows.Forms.PropertyGrid();
            this.button_Template_Apply = new System.Windows.Forms.Button();
            this.comboBox_Template_Template = new System.Windows.Forms.ComboBox();
            this.label_Template_Arguments = new System.Windows.Forms.Label();
            this.label_Template_Template = new System.Windows.Forms.Label();
            this.panel_Template.SuspendLayout();
            this.groupBox_Template.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Lib_OK
            // 
            this.button_Lib_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Lib_OK.Location = new System.Drawing.Point(324, 459);
            this.button_Lib_OK.Name = "button_Lib_OK";
            this.button_Lib_OK.Size = new System.Drawing.Size(90, 28);
            this.button_Lib_OK.TabIndex = 21;
            this.button_Lib_OK.Text = "OK";
            this.button_Lib_OK.UseVisualStyleBackColor = true;
            this.button_Lib_OK.Click += new System.EventHandler(this.button_Lib_OK_Click);
            // 
            // textBox_Lib_Description
            // 
            this.textBox_Lib_Description.Location = new System.Drawing.Point(14, 95);
            this.textBox_Lib_Description.Name = "textBox_Lib_Description";
            this.textBox_Lib_Description.Size = new System.Drawing.Size(407, 22);
            this.textBox_Lib_Description.TabIndex = 18;
            this.textBox_Lib_Description.TextChanged += new System.EventHandler(this.textBox_Lib_Description_TextChanged);
            // 
            // textBox_Lib_EventName
            // 
            this.textBox_Lib_EventName.Location = new System.Drawing.Point(14, 38);
            this.textBox_Lib_EventName.Name = "textBox_Lib_EventName";
            this.textBox_Lib_EventName.Size = new System.Drawing.Size(407, 22);
            this.textBox_Lib_EventName.TabIndex = 19;
            this.textBox_Lib_EventName.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Lib_Validating);
            // 
            // label_Lib_Description
            // 
            this.label_Lib_Description.AutoSize = true;
            this.label_Lib_Description.Location = new System.Drawing.Point(17, 70);
            this.label_Lib_Description.Name = "label_Lib_Description";
            this.label_Lib_Description.Size = new System.Drawing.Size(79, 17);
            this.label_Lib_Description.TabIndex = 16;
            this.label_Lib_Description.Text = "Description";
            // 
            // label_Lib_EventName
            // 
            this.label_Lib_EventName.AutoSize = true;
            this.label_Lib_EventName.Location = new System.Drawing.Point(18, 12);
            this.label_Lib_EventName.Name = "label_Lib_EventName";
            this.label_Lib_EventName.Size = new System.Drawing.Size(85, 17);
            this.label_Lib_EventName.TabIndex = 17;
            this.label_Lib_EventName.Text = "Event Name";
            // 
            // panel_Template
            // 
            this.panel_Template.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_Template.Controls.Add(this.groupBox_Template);
            this.panel_Template.Location = new System.Drawing.Point(14, 143);
            this.panel_Template.Name = "panel_Template";
            this.panel_Template.Size = new System.Drawing.Size(407, 300);
            this.panel_Template.TabIndex = 22;
            // 
            // groupBox_Template
            // 
            this.groupBox_Template.Controls.Add(this.propertyGrid_Template_Arguments);
            this.groupBox_Template.Controls.Add(this.button_Template_Apply);
            this.groupBox_Template.Controls.Add(this.comboBox_Template_Template);
            this.groupBox_Template.Controls.Add(this.label_Template_Arguments);
            this.groupBox_Template.Controls.Add(this.label_Template_Template);
            this.groupBox_Template.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox_Template.Location = new System.Drawing.Point(9, -5);
            this.groupBox_Template.Name = "groupBox_Template";
            this.groupBox_Template.Size = new System.Drawing.Size(390, 299);
            this.groupBox_Template.TabIndex = 2;
            this.groupBox_Template.TabStop = false;
            // 
            // propertyGrid_Template_Arguments
            // 
            this.propertyGrid_Template_Arguments.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.propertyGrid_Template_Arguments.HelpVisible = false;
            this.propertyGrid_Template_Arguments.Location = new System.Drawing.Point(18, 85);
            this.propertyGrid_Template_Arguments.Name = "propertyGrid_Template_Arguments";
            this.propertyGrid_Template_Arguments.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid_Template_Arguments.Size = new System.Drawing.Size(355, 164);
            this.propertyGrid_Template_Arguments.TabIndex = 6;
            this.propertyGrid_Template_Arguments.ToolbarVisible = false;
            this.propertyGrid_Template_Arguments.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_Template_Arguments_PropertyValueChanged);
            // 
            // button_Template_Apply
            // 
            this.button_Template_Apply.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Template_Apply.Location = new System.Drawing.Point(231, 258);
            this.button_Template_Apply.Name = "button_Template_Apply";
            this.button_Template_Apply.Size = new System.Drawing.Size(142, 35);
            this.button_Template_Apply.TabIndex = 0;
            this.button_Template_Apply.Text = "Apply";
            this.button_Template_Apply.UseVisualStyleBackColor = true;
            this.button_Template_Apply.Click += new System.EventHandler(this.button_Template_Apply_Click);
            // 
            // comboBox_Template_Template
            // 
            this.comboBox_Template_Template.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Template_Template.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox_Template_Template.FormattingEnabled = true;
            this.comboBox_Template_Template.Location = new System.Drawing.Point(19, 32);
            this.comboBox_Template_Template.Name = "comboBox_Template_Template";
            this.comboBox_Template_Template.Size = new System.Drawing.Size(355, 24);
            this.comboBox_Template_Template.TabIndex = 4;
            this.comboBox_Template_Template.SelectedIndexChanged += new System.EventHandler(this.comboBoxProcessTemplate_SelectedIndexChanged);
            // 
            // label_Template_Arguments
            // 
            this.label_Template_Arguments.AutoSize = true;
            this.label_Template_Arguments.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Template_Arguments.Location = new System.Drawing.Point(14, 60);
            this.label_Template_Arguments.Name = "label_Template_Arguments";
            this.label_Template_Arguments.Size = new System.Drawing.Size(145, 17);
            this.label_Template_Arguments.TabIndex = 1;
            this.label_Template_Arguments.Text = "Instruction Arguments";
            // 
            // label_Template_Template
            // 
            this.label_Template_Template.AutoSize = true;
            this.label_Template_Template.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Template_Template.Location = new System.Drawing.Point(12, 12);
            this.label_Template_Template.Name = "label_Template_Template";
            this.label_Template_Template.Size = new System.Drawing.Size(136, 17);
            this.label_Template_Template.TabIndex = 1;
            this.label_Template_Template.Text = "Instruction Template";
            // 
            // UCEditorAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(438, 499);
            this.Controls.Add(this.panel_Template);
            this.Controls.Add(this.button_Lib_OK);
            this.Controls.Add(this.textBox_Lib_Description);
            this.Controls.Add(this.textBox_Lib_EventName);
            this.Controls.Add(this.label_Lib_Description);
            this.Controls.Add(this.label_Lib_EventName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "UCEditorAction";
            this.Text = "Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ucEditorAction_FormClosing);
            this.panel_Template.ResumeLayout(false);
            this.groupBox_Template.ResumeLayout(false);
            this.groupBox_Template.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.Button button_Lib_OK;
        private System.Windows.Forms.TextBox textBox_Lib_Description;
        private System.Windows.Forms.TextBox textBox_Lib_EventName;
        private System.Windows.Forms.Label label_Lib_Description;
        private System.Windows.Forms.Label label_Lib_EventName;
        private System.Windows.Forms.Panel panel_Template;
        private System.Windows.Forms.GroupBox groupBox_Template;
        private System.Windows.Forms.PropertyGrid propertyGrid_Template_Arguments;
        private System.Windows.Forms.Button button_Template_Apply;
        private System.Windows.Forms.ComboBox comboBox_Template_Template;
        private System.Windows.Forms.Label label_Template_Arguments;
        private System.Windows.Forms.Label label_Template_Template;
    }
}
