using System.Drawing;
using System.Windows.Forms;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// A message with a Yes and a No button whose texts the caller may change. Yes and No close
    /// the dialog with DialogResult.Yes and DialogResult.No; closing it any other way gives Cancel.
    /// </summary>
    public class FmMessageBox : Form
    {
        private const int kMargin = 12;

        private Label m_lblMessage;
        private Button m_btnYes;
        private Button m_btnNo;

        public FmMessageBox(string message, string caption)
        {
            InitializeComponent();
            this.Text = caption;
            m_lblMessage.Text = message;
            m_btnYes.Text = AppResources.Yes;
            m_btnNo.Text = AppResources.No;
        }

        public Button YesButton
        {
            get { return m_btnYes; }
        }

        public Button NoButton
        {
            get { return m_btnNo; }
        }

        /// <summary>
        /// Widens each button to its text and lines them up again at the right, widening the
        /// dialog when they no longer fit. Called after the button texts change.
        /// </summary>
        public void ResizeButtons()
        {
            // The left margin, then each button's width plus the margin after it. With two 75 px
            // buttons: 12 + 87 + 87 = 186.
            int width = kMargin;
            foreach (Button button in new Button[] { m_btnNo, m_btnYes })
            {
                // No button is narrower than the designer's 75 px. A text measuring 90 px gives
                // 102, so the text is not clipped.
                button.Width = System.Math.Max(75, TextRenderer.MeasureText(button.Text, button.Font).Width + kMargin);
                width += button.Width + kMargin;
            }
            // The dialog only ever grows here, so a shorter text never shrinks it.
            if (width > this.ClientSize.Width)
            {
                this.ClientSize = new Size(width, this.ClientSize.Height);
            }
            int right = this.ClientSize.Width;
            // No is placed rightmost and Yes to its left. In the 324 px designer client this puts
            // No at 237 and Yes at 150, as designed.
            foreach (Button button in new Button[] { m_btnNo, m_btnYes })
            {
                right -= kMargin + button.Width;
                button.Left = right;
            }
        }

        private void InitializeComponent()
        {
            this.m_lblMessage = new System.Windows.Forms.Label();
            this.m_btnYes = new System.Windows.Forms.Button();
            this.m_btnNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lblMessage
            // 
            this.m_lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMessage.Location = new System.Drawing.Point(12, 12);
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.Size = new System.Drawing.Size(300, 50);
            this.m_lblMessage.TabIndex = 0;
            // 
            // m_btnYes
            // 
            this.m_btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.m_btnYes.Location = new System.Drawing.Point(150, 72);
            this.m_btnYes.Name = "m_btnYes";
            this.m_btnYes.Size = new System.Drawing.Size(75, 23);
            this.m_btnYes.TabIndex = 1;
            this.m_btnYes.UseVisualStyleBackColor = true;
            // 
            // m_btnNo
            // 
            this.m_btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_btnNo.Location = new System.Drawing.Point(237, 72);
            this.m_btnNo.Name = "m_btnNo";
            this.m_btnNo.Size = new System.Drawing.Size(75, 23);
            this.m_btnNo.TabIndex = 2;
            this.m_btnNo.UseVisualStyleBackColor = true;
            // 
            // FmMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 107);
            this.Controls.Add(this.m_btnNo);
            this.Controls.Add(this.m_btnYes);
            this.Controls.Add(this.m_lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
