using System.Windows.Forms;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// A message box with a check box under the message, such as "Don't show this again". The
    /// buttons are those of MessageBoxButtons and close the dialog with their DialogResult;
    /// Checked tells afterwards whether the box was ticked.
    /// </summary>
    public class MessageBoxWithCheck : Form
    {
        private Label m_lblMessage;
        private CheckBox m_chkCheck;
        private FlowLayoutPanel m_pnlButtons;

        public MessageBoxWithCheck(string message, string caption, string checkText, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            InitializeComponent();
            this.Text = caption;
            m_lblMessage.Text = message;
            m_chkCheck.Text = checkText;

            // A default past the last button falls back to the last. Button3 (512) with YesNo
            // gives index min(2, 1) = 1, which is No.
            DialogResult[] results = _results(buttons);
            // Button1, Button2 and Button3 are 0, 256 and 512.
            int defaultIndex = System.Math.Min((int)defaultButton / 256, results.Length - 1);
            // The panel flows right to left, so the last button is added first.
            for (int i = results.Length - 1; i >= 0; i--)
            {
                Button button = new Button();
                button.DialogResult = results[i];
                // The shared strings hold OK, Cancel, Yes and No under those names.
                button.Text = AppResources.ResourceManager.GetString(results[i].ToString()) ?? results[i].ToString();
                button.UseVisualStyleBackColor = true;
                // Because they are added backwards into a right-to-left panel, the buttons read on
                // screen in array order, e.g. OK then Cancel.
                m_pnlButtons.Controls.Add(button);
                if (i == defaultIndex)
                {
                    this.AcceptButton = button;
                }
                // Esc closes the dialog only for sets that have a Cancel button; YesNo and
                // AbortRetryIgnore have none.
                if (results[i] == DialogResult.Cancel)
                {
                    this.CancelButton = button;
                }
            }
        }

        /// <summary>
        /// Set before showing the dialog to start with the box ticked; read after it closes.
        /// </summary>
        public bool Checked
        {
            get { return m_chkCheck.Checked; }
            set { m_chkCheck.Checked = value; }
        }

        /// <summary>
        /// OK and any value not listed here give a single OK button.
        /// </summary>
        private static DialogResult[] _results(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel:
                    return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
                default:
                    return new DialogResult[] { DialogResult.OK };
            }
        }

        private void InitializeComponent()
        {
            this.m_lblMessage = new System.Windows.Forms.Label();
            this.m_chkCheck = new System.Windows.Forms.CheckBox();
            this.m_pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // m_lblMessage
            // 
            this.m_lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMessage.Location = new System.Drawing.Point(12, 12);
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.Size = new System.Drawing.Size(340, 60);
            this.m_lblMessage.TabIndex = 0;
            // 
            // m_chkCheck
            // 
            this.m_chkCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_chkCheck.AutoSize = true;
            this.m_chkCheck.Location = new System.Drawing.Point(12, 80);
            this.m_chkCheck.Name = "m_chkCheck";
            this.m_chkCheck.TabIndex = 1;
            this.m_chkCheck.UseVisualStyleBackColor = true;
            // 
            // m_pnlButtons
            // 
            this.m_pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.m_pnlButtons.Location = new System.Drawing.Point(0, 106);
            this.m_pnlButtons.Name = "m_pnlButtons";
            this.m_pnlButtons.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.m_pnlButtons.Size = new System.Drawing.Size(364, 35);
            this.m_pnlButtons.TabIndex = 2;
            // 
            // MessageBoxWithCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 141);
            this.Controls.Add(this.m_lblMessage);
            this.Controls.Add(this.m_chkCheck);
            this.Controls.Add(this.m_pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxWithCheck";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
