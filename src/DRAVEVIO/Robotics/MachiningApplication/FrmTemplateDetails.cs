using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Routine;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Shows what an export template writes: one row per rule with its behavior, the RAPID lines
    /// and the placeholders they fill, and, when a CNC rule library is given, the CNC keyword and
    /// attributes read for that behavior.
    /// </summary>
    public class FrmTemplateDetails : Form
    {
        private Label m_lblExportLib;
        private Label m_lblCncLib;
        private DataGridView m_grdRules;
        private Button m_btnClose;

        public FrmTemplateDetails(ExportRuleLibrary exportLib, GcodeRuleLibrary cncLib)
        {
            InitializeComponent();
            this.Text = AppResources.DETAIL_TITLE;
            m_lblExportLib.Text = AppResources.DETAIL_EXPORT_LIB + ": " + exportLib._name;
            // With no CNC rule library, the label shows only its caption and the CNC columns stay
            // empty in every row.
            m_lblCncLib.Text = AppResources.DETAIL_CNC_RULE_LIB + ": " + (cncLib == null ? string.Empty : cncLib._name);
            m_btnClose.Text = AppResources.Close;
            m_grdRules.Columns.Add("Behavior", AppResources.DETAIL_BEHAVIOR_COL);
            m_grdRules.Columns.Add("CncInstruction", AppResources.DETAIL_CNC_INSTRUCTION_COL);
            m_grdRules.Columns.Add("CncParameter", AppResources.DETAIL_CNC_PARAMETER_COL);
            m_grdRules.Columns.Add("RapidRoutine", AppResources.DETAIL_RAPID_ROUTINE_COL);
            // The column order here must match the order of the values passed to Rows.Add below.
            m_grdRules.Columns.Add("RapidParameter", AppResources.DETAIL_RAPID_PARAMMETER_COL);

            foreach (ExportRule rule in exportLib._rules)
            {
                // A user defined element's rule is named and written by its UDE fields.
                bool ude = rule._behavior == e_CNCBehavior.UDE.ToString();
                List<ExportInstruction> lines = ude ? rule._UDEinstructions : rule._instructions;
                // A UDE rule must match the CNC rule on both behavior and UDE behavior; any other
                // rule matches on behavior alone. Find takes the first match.
                GcodeRule cncRule = cncLib == null ? null
                    : cncLib._rules.Find(item => item._behavior.ToString() == rule._behavior && (!ude || item._UDEbehavior == rule._UDEbehavior));
                m_grdRules.Rows.Add(
                    ude ? rule._UDEbehavior : rule._behavior,
                    cncRule == null ? null : cncRule._keyWord,
                    cncRule == null ? null : string.Join(", ", (ude ? cncRule._UDEatts : cncRule._atts).Select(att => att._keyWord)),
                    string.Join(Environment.NewLine, lines.Select(line => line._Instruction)),
                    string.Join(", ", lines.SelectMany(line => line._paras.Concat(line._udeparas)).Select(para => para._paraStr).Distinct()));
            }
        }

        private void InitializeComponent()
        {
            this.m_lblExportLib = new System.Windows.Forms.Label();
            this.m_lblCncLib = new System.Windows.Forms.Label();
            this.m_grdRules = new System.Windows.Forms.DataGridView();
            this.m_btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdRules)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblExportLib
            // 
            this.m_lblExportLib.AutoSize = true;
            this.m_lblExportLib.Location = new System.Drawing.Point(12, 12);
            this.m_lblExportLib.Name = "m_lblExportLib";
            this.m_lblExportLib.TabIndex = 0;
            // 
            // m_lblCncLib
            // 
            this.m_lblCncLib.AutoSize = true;
            this.m_lblCncLib.Location = new System.Drawing.Point(12, 32);
            this.m_lblCncLib.Name = "m_lblCncLib";
            this.m_lblCncLib.TabIndex = 1;
            // 
            // m_grdRules
            // 
            this.m_grdRules.AllowUserToAddRows = false;
            this.m_grdRules.AllowUserToDeleteRows = false;
            this.m_grdRules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grdRules.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.m_grdRules.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.m_grdRules.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdRules.Location = new System.Drawing.Point(12, 56);
            this.m_grdRules.Name = "m_grdRules";
            this.m_grdRules.ReadOnly = true;
            this.m_grdRules.RowHeadersVisible = false;
            this.m_grdRules.Size = new System.Drawing.Size(660, 360);
            this.m_grdRules.TabIndex = 2;
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnClose.Location = new System.Drawing.Point(597, 426);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.TabIndex = 3;
            this.m_btnClose.UseVisualStyleBackColor = true;
            // 
            // FrmTemplateDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnClose;
            this.ClientSize = new System.Drawing.Size(684, 461);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_grdRules);
            this.Controls.Add(this.m_lblCncLib);
            this.Controls.Add(this.m_lblExportLib);
            this.Name = "FrmTemplateDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.m_grdRules)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
