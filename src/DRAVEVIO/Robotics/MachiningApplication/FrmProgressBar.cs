using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Shows the progress of a background job in percent. The job's owner closes it when the job
    /// is done; the user cannot.
    /// </summary>
    public class FrmProgressBar : Form
    {
        private ProgressBar m_progressBar;

        public FrmProgressBar(string title)
        {
            InitializeComponent();
            this.Text = title;
        }

        /// <summary>
        /// Values outside 0 to 100 are shown as the nearest end.
        /// </summary>
        public void SetBar(int percent)
        {
            m_progressBar.Value = System.Math.Max(m_progressBar.Minimum, System.Math.Min(m_progressBar.Maximum, percent));
        }

        private void InitializeComponent()
        {
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // m_progressBar
            // 
            this.m_progressBar.Location = new System.Drawing.Point(12, 12);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(360, 23);
            this.m_progressBar.TabIndex = 0;
            // 
            // FrmProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 47);
            this.ControlBox = false;
            this.Controls.Add(this.m_progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmProgressBar";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
