/*
 * A summary panel for the last test run, filled from the report held by TestContext.Instance.
 * UpdateInfo sets the result, counts and run time. It also hides the failed row on success and
 * moves the report links under the last visible row. The two links open the report file or the
 * running test-case directory.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DRAVEVIO.Robotics.AutoTest
{
    public class UCLastRunSummary : UserControl
    {
        private const int ControlPadding = 2;

        private Label lblResult;
        private Label label1;
        private Label lblElapsed;
        private Panel panelFailed;
        private PictureBox pbFailed;
        private Label lblFailed;
        private Panel panelPassed;
        private Label lblPassed;
        private PictureBox pbPassed;
        private LinkLabel linkReport;
        private LinkLabel btnFolder;
        private Panel panelReport;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public UCLastRunSummary()
        {
            InitializeComponent();

            this.pbFailed.Image = Resources.test_failed;
            this.pbPassed.Image = Resources.test_passed;
        }

        /// <summary>
        /// Reads TestContext.Instance.Report on every call, so it must run after that report is set
        /// and generated.
        /// </summary>
        public void UpdateInfo()
        {
            if (TestContext.Instance.Report.Passed)
            {
                lblResult.Text = "Last Test Run Passed";
                panelFailed.Visible = false;
                // Passed panel at Y 38 plus height 20 plus padding 2 puts the links at Y 60, where
                // the hidden failed panel sits.
                panelReport.Location = new Point(panelReport.Location.X, panelPassed.Location.Y + panelPassed.Height + ControlPadding);
            }
            else
            {
                lblResult.Text = "Last Test Run Failed";
                panelFailed.Visible = true;
                // Failed panel at Y 60 plus height 20 plus padding 2 puts the links at Y 82.
                panelReport.Location = new Point(panelReport.Location.X, panelFailed.Location.Y + panelFailed.Height + ControlPadding);
            }

            lblFailed.Text = String.Format("{0} Test(s) Failed", TestContext.Instance.Report.FailedCount);
            lblPassed.Text = String.Format("{0} Test(s) Passed", TestContext.Instance.Report.PassedCount);
            lblElapsed.Text = String.Format("(Total Run Time: {0})", TestContext.Instance.Report.ElapsedString);
            // lblResult is AutoSize and its text changes length, so lblElapsed is placed 2 pixels
            // after its current width.
            lblElapsed.Location = new Point(lblResult.Location.X + lblResult.Width + 2, lblElapsed.Location.Y);
        }

        private void linkReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TestHelper.OpenReportInBrower(TestContext.Instance.Report.ReportFile);
        }

        private void btnFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The running test-cases directory path is handed directly to Process.Start.
            System.Diagnostics.Process.Start(TestContext.TestCasesDirInRunning);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblResult = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblElapsed = new System.Windows.Forms.Label();
            this.panelFailed = new System.Windows.Forms.Panel();
            this.lblFailed = new System.Windows.Forms.Label();
            this.pbFailed = new System.Windows.Forms.PictureBox();
            this.panelPassed = new System.Windows.Forms.Panel();
            this.lblPassed = new System.Windows.Forms.Label();
            this.pbPassed = new System.Windows.Forms.PictureBox();
            this.linkReport = new System.Windows.Forms.LinkLabel();
            this.btnFolder = new System.Windows.Forms.LinkLabel();
            this.panelReport = new System.Windows.Forms.Panel();
            this.panelFailed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFailed)).BeginInit();
            this.panelPassed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPassed)).BeginInit();
            this.panelReport.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResult.Location = new System.Drawing.Point(16, 23);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(132, 13);
            this.lblResult.TabIndex = 3;
            this.lblResult.Text = "Last Test Run Passed";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Summary";
            // 
            // lblElapsed
            // 
            this.lblElapsed.AutoSize = true;
            this.lblElapsed.Location = new System.Drawing.Point(148, 22);
            this.lblElapsed.Name = "lblElapsed";
            this.lblElapsed.Size = new System.Drawing.Size(110, 13);
            this.lblElapsed.TabIndex = 4;
            this.lblElapsed.Text = "(Total Run Time 0:08)";
            // 
            // panelFailed
            // 
            this.panelFailed.Controls.Add(this.lblFailed);
            this.panelFailed.Controls.Add(this.pbFailed);
            this.panelFailed.Location = new System.Drawing.Point(17, 60);
            this.panelFailed.Name = "panelFailed";
            this.panelFailed.Size = new System.Drawing.Size(237, 20);
            this.panelFailed.TabIndex = 5;
            // 
            // lblFailed
            // 
            this.lblFailed.AutoSize = true;
            this.lblFailed.Location = new System.Drawing.Point(21, 4);
            this.lblFailed.Name = "lblFailed";
            this.lblFailed.Size = new System.Drawing.Size(68, 13);
            this.lblFailed.TabIndex = 1;
            this.lblFailed.Text = "1 Test Failed";
            // 
            // pbFailed
            // 
            this.pbFailed.Location = new System.Drawing.Point(3, 2);
            this.pbFailed.Name = "pbFailed";
            this.pbFailed.Size = new System.Drawing.Size(16, 16);
            this.pbFailed.TabIndex = 0;
            this.pbFailed.TabStop = false;
            // 
            // panelPassed
            // 
            this.panelPassed.Controls.Add(this.lblPassed);
            this.panelPassed.Controls.Add(this.pbPassed);
            this.panelPassed.Location = new System.Drawing.Point(17, 38);
            this.panelPassed.Name = "panelPassed";
            this.panelPassed.Size = new System.Drawing.Size(237, 20);
            this.panelPassed.TabIndex = 6;
            // 
            // lblPassed
            // 
            this.lblPassed.AutoSize = true;
            this.lblPassed.Location = new System.Drawing.Point(20, 4);
            this.lblPassed.Name = "lblPassed";
            this.lblPassed.Size = new System.Drawing.Size(75, 13);
            this.lblPassed.TabIndex = 1;
            this.lblPassed.Text = "1 Test Passed";
            // 
            // pbPassed
            // 
            this.pbPassed.Location = new System.Drawing.Point(3, 2);
            this.pbPassed.Name = "pbPassed";
            this.pbPassed.Size = new System.Drawing.Size(16, 16);
            this.pbPassed.TabIndex = 0;
            this.pbPassed.TabStop = false;
            // 
            // linkReport
            // 
            this.linkReport.AutoSize = true;
            this.linkReport.Location = new System.Drawing.Point(0, 0);
            this.linkReport.Name = "linkReport";
            this.linkReport.Size = new System.Drawing.Size(63, 13);
            this.linkReport.TabIndex = 7;
            this.linkReport.TabStop = true;
            this.linkReport.Text = "Test Report";
            this.linkReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkReport_LinkClicked);
            // 
            // btnFolder
            // 
            this.btnFolder.AutoSize = true;
            this.btnFolder.Location = new System.Drawing.Point(68, 0);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(80, 13);
            this.btnFolder.TabIndex = 8;
            this.btnFolder.TabStop = true;
            this.btnFolder.Text = "Find In Folder...";
            this.btnFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnFolder_LinkClicked);
            // 
            // panelReport
            // 
            this.panelReport.Controls.Add(this.linkReport);
            this.panelReport.Controls.Add(this.btnFolder);
            this.panelReport.Location = new System.Drawing.Point(16, 83);
            this.panelReport.Name = "panelReport";
            this.panelReport.Size = new System.Drawing.Size(200, 25);
            this.panelReport.TabIndex = 9;
            // 
            // UCLastRunSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelReport);
            this.Controls.Add(this.panelPassed);
            this.Controls.Add(this.panelFailed);
            this.Controls.Add(this.lblElapsed);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.label1);
            this.Name = "UCLastRunSummary";
            this.Size = new System.Drawing.Size(257, 138);
            this.panelFailed.ResumeLayout(false);
            this.panelFailed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFailed)).EndInit();
            this.panelPassed.ResumeLayout(false);
            this.panelPassed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPassed)).EndInit();
            this.panelReport.ResumeLayout(false);
            this.panelReport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
