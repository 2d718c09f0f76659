using System;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.AutoTest
{
    /// <summary>
    /// Summary panel for one test case of the last run: its result and the messages the run
    /// wrote into it.
    /// </summary>
    public class UCTestCaseSummary : UserControl
    {
        private Label lblName;
        private PictureBox pbStatus;
        private Label lblStatus;
        private TextBox txtMessage;

        public UCTestCaseSummary()
        {
            InitializeComponent();
        }

        public void UpdateInfo(TestCase testCase)
        {
            lblName.Text = testCase.Name;
            // Any status other than Passed or Failed is shown as Not Run, with the matching icon.
            switch (testCase.Status)
            {
                case TestCaseStatus.Passed:
                    pbStatus.Image = Resources.test_passed;
                    lblStatus.Text = "Passed";
                    break;
                case TestCaseStatus.Failed:
                    pbStatus.Image = Resources.test_failed;
                    lblStatus.Text = "Failed";
                    break;
                default:
                    pbStatus.Image = Resources.test_notrun;
                    lblStatus.Text = "Not Run";
                    break;
            }
            // Message is turned into one block of text through ToString, so it must not be null
            // here.
            txtMessage.Text = testCase.Message.ToString();
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.pbStatus = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(4, 4);
            this.lblName.Name = "lblName";
            this.lblName.TabIndex = 0;
            // 
            // pbStatus
            // 
            this.pbStatus.Location = new System.Drawing.Point(16, 24);
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Size = new System.Drawing.Size(16, 16);
            this.pbStatus.TabIndex = 1;
            this.pbStatus.TabStop = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(36, 26);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.TabIndex = 2;
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessage.Location = new System.Drawing.Point(16, 46);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMessage.Size = new System.Drawing.Size(280, 120);
            this.txtMessage.TabIndex = 3;
            this.txtMessage.WordWrap = false;
            // 
            // UCTestCaseSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.pbStatus);
            this.Controls.Add(this.lblName);
            this.Name = "UCTestCaseSummary";
            this.Size = new System.Drawing.Size(300, 170);
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
