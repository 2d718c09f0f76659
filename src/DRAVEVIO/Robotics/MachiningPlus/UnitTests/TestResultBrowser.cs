/*
 * Shows one TestResult in a grid. The constructor stores the result, builds the designer controls,
 * then calls Init, which fills the filter box and time label and calls _updateResult.
 * _updateResult rebuilds the list from Result.Results using the filter selection and refreshes the
 * pass and fail counters. Changing the filter reruns it through m_cbFilter_SelectedIndexChanged.
 * With a null result the form keeps its designer state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace DRAVEVIO.Robotics.MachiningPlus.UnitTests
{
    /// <summary>
    /// A simple viewer for test result files
    /// </summary>
    public class TestResultBrowser : Form
    {
        /// <summary>
        /// The curreent test result
        /// </summary>
        public TestResult Result { get; set; }
        
        /// <summary>
        /// The filter box is bound to these names and its SelectedIndex is compared against the
        /// cast values, so member order must match box order.
        /// </summary>
        enum FilterType
        {
            ShowFail,
            ShowPass,
            ShowAll
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TestResultBrowser(TestResult tr)
        {
            // Result must be set before Init, which returns early when it is null.
            this.Result = tr;
            InitializeComponent();
            this.Init();
        }

        private void Init()
        {
            if (this.Result == null)
            {
                return;
            }

            // set up the filter combox
            this.m_cbFilter.DataSource = Enum.GetNames(typeof(FilterType));
            // InitializeComponent already attached the SelectedIndexChanged handler, so changing
            // the index here can run _updateResult once before the explicit call below.
            this.m_cbFilter.SelectedIndex = (int)FilterType.ShowAll;

            this.m_time.Text = this.Result.Time;
            this._updateResult();
        }

        /// <summary>
        /// _updateResult skips null entries before calling, so the null return never becomes a row.
        /// </summary>
        private ListViewItem _createListItem(SingleResult sr)
        {
            if (sr == null)
            {
                return null;
            }

            // Sub-items fill the Status and Information columns, so Status shows the text form of
            // Passed.
            var lvi = new ListViewItem(sr.Name)
            {
                SubItems = { sr.Passed.ToString(), sr.Information }
            };

            return lvi;
        }

        private void _updateResult()
        {
            if (Result == null)
            {
                return;
            }

                        
            // Clearing first lets repeated calls from the handler and Init leave one copy of each
            // row.
            this.m_lvResult.Items.Clear();
            int fail = 0;
            int pass = 0;
            foreach (var sr in Result.Results)
            {
                if (sr != null)
                {
                    // Only the visible rows depend on the filter; the counters below always cover
                    // every non-null result.
                    if (this.m_cbFilter.SelectedIndex == (int)FilterType.ShowAll)
                    {
                        this.m_lvResult.Items.Add(this._createListItem(sr));
                    }
                    else if (this.m_cbFilter.SelectedIndex == (int)FilterType.ShowPass && sr.Passed == true)
                    {
                        this.m_lvResult.Items.Add(this._createListItem(sr));
                    }
                    else if (this.m_cbFilter.SelectedIndex == (int)FilterType.ShowFail && sr.Passed == false)
                    {
                        this.m_lvResult.Items.Add(this._createListItem(sr));
                    }


                    // Anything not equal to false counts as a pass. Example: three results with
                    // one failure under ShowFail show one row, but the labels read "Passed 2" and
                    // "Failed 1".
                    if (sr.Passed == false)
                    {
                        fail++;
                    }
                    else
                    {
                        pass++;
                    }
                }
            }

            this.m_pass.Text = "Passed " + pass.ToString();
            this.m_fail.Text = "Failed " + fail.ToString();
        }

        private void m_cbFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            _updateResult();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on explicit disposal, not when disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lvResult = new System.Windows.Forms.ListView();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.status = new System.Windows.Forms.ColumnHeader();
            this.Information = new System.Windows.Forms.ColumnHeader();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.m_cbFilter = new System.Windows.Forms.ComboBox();
            this.m_time = new System.Windows.Forms.Label();
            this.m_pass = new System.Windows.Forms.Label();
            this.m_fail = new System.Windows.Forms.Label();
            this.m_btnOpen = new DRAVEVIO.Robotics.Process.UIControls.MyButton();
            this.SuspendLayout();
            // 
            // m_lvResult
            // 
            this.m_lvResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name,
            this.status,
            this.Information});
            this.m_lvResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_lvResult.GridLines = true;
            this.m_lvResult.HideSelection = false;
            this.m_lvResult.Location = new System.Drawing.Point(0, 44);
            this.m_lvResult.Name = "m_lvResult";
            this.m_lvResult.Size = new System.Drawing.Size(540, 314);
            this.m_lvResult.TabIndex = 0;
            this.m_lvResult.UseCompatibleStateImageBehavior = false;
            this.m_lvResult.View = System.Windows.Forms.View.Details;
            // 
            // name
            // 
            this.name.Text = "Test Name";
            this.name.Width = 103;
            // 
            // status
            // 
            this.status.Text = "Status";
            // 
            // Information
            // 
            this.Information.Text = "Information";
            this.Information.Width = 348;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // m_cbFilter
            // 
            this.m_cbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbFilter.FormattingEnabled = true;
            this.m_cbFilter.Items.AddRange(new object[] {
            "Show Faile",
            "Show Pass",
            "Show All"});
            this.m_cbFilter.Location = new System.Drawing.Point(93, 13);
            this.m_cbFilter.Name = "m_cbFilter";
            this.m_cbFilter.Size = new System.Drawing.Size(121, 21);
            this.m_cbFilter.TabIndex = 2;
            this.m_cbFilter.SelectedIndexChanged += new System.EventHandler(this.m_cbFilter_SelectedIndexChanged);
            // 
            // m_time
            // 
            this.m_time.AutoSize = true;
            this.m_time.Location = new System.Drawing.Point(390, 17);
            this.m_time.Name = "m_time";
            this.m_time.Size = new System.Drawing.Size(35, 13);
            this.m_time.TabIndex = 3;
            this.m_time.Text = "label1";
            // 
            // m_pass
            // 
            this.m_pass.AutoSize = true;
            this.m_pass.Location = new System.Drawing.Point(247, 17);
            this.m_pass.Name = "m_pass";
            this.m_pass.Size = new System.Drawing.Size(35, 13);
            this.m_pass.TabIndex = 4;
            this.m_pass.Text = "label1";
            // 
            // m_fail
            // 
            this.m_fail.AutoSize = true;
            this.m_fail.Location = new System.Drawing.Point(315, 17);
            this.m_fail.Name = "m_fail";
            this.m_fail.Size = new System.Drawing.Size(35, 13);
            this.m_fail.TabIndex = 5;
            this.m_fail.Text = "label2";
            // 
            // m_btnOpen
            // 
            this.m_btnOpen.Location = new System.Drawing.Point(12, 12);
            this.m_btnOpen.Name = "m_btnOpen";
            this.m_btnOpen.Size = new System.Drawing.Size(75, 23);
            this.m_btnOpen.TabIndex = 1;
            this.m_btnOpen.Text = "Open File";
            this.m_btnOpen.UseVisualStyleBackColor = true;
            // 
            // TestResultBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 358);
            this.Controls.Add(this.m_fail);
            this.Controls.Add(this.m_pass);
            this.Controls.Add(this.m_time);
            this.Controls.Add(this.m_cbFilter);
            this.Controls.Add(this.m_btnOpen);
            this.Controls.Add(this.m_lvResult);
            this.Name = "TestResultBrowser";
            this.Text = "TestResultBrowser";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView m_lvResult;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DRAVEVIO.Robotics.Process.UIControls.MyButton m_btnOpen;
        private System.Windows.Forms.ColumnHeader name;
        private System.Windows.Forms.ColumnHeader status;
        private System.Windows.Forms.ColumnHeader Information;
        private System.Windows.Forms.ComboBox m_cbFilter;
        private System.Windows.Forms.Label m_time;
        private System.Windows.Forms.Label m_pass;
        private System.Windows.Forms.Label m_fail;

        #endregion

    }
}
