using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.App;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Help › Check for updates. Given the text of a check that already succeeded, it shows that;
    /// without one it runs the add-in's version check and shows its result when it comes. Update
    /// opens the download page when a newer version exists. Checked is the "don't show this on
    /// start-up" box.
    /// </summary>
    public class FmCheckForUpdates : Form
    {
        private RAApp _app;
        private bool _runCheck;
        /// <summary>
        /// The checker's own result handler, put back when the dialog closes. Null while the
        /// dialog runs no check.
        /// </summary>
        private Action<MachiningVersionChecker> _previousOnResult;

        private Label m_lblInfo;
        private CheckBox m_chkDontShow;
        private Button m_btnUpdate;
        private Button m_btnClose;

        public FmCheckForUpdates(RAApp app, string info)
        {
            InitializeComponent();
            _app = app;
            // A null text means run a check; any other text is shown as it is.
            _runCheck = info == null;
            this.Text = AppResources.CheckForUpdates;
            m_chkDontShow.Text = AppResources.DontShowThisMessageOnStartup;
            m_btnUpdate.Text = AppResources.Update;
            m_btnClose.Text = AppResources.Close;
            // While a check runs, Update stays hidden until its result decides.
            m_btnUpdate.Visible = info != null && app.VersionChecker.HasNewVersion;
            m_lblInfo.Text = info ?? AppResources.CheckingVersion;
        }

        public bool Checked
        {
            get { return m_chkDontShow.Checked; }
            set { m_chkDontShow.Checked = value; }
        }

        /// <summary>The text for a finished check.</summary>
        private static string ResultText(MachiningVersionChecker checker)
        {
            if (checker.Result == VersionCheckResult.Succeed && checker.HasNewVersion)
            {
                return string.Format(AppResources.NewVersionIsReadyDoYouWantToUpdate, checker.Version);
            }
            if (checker.Result == VersionCheckResult.Succeed)
            {
                return AppResources.TheCurrentVersionIsTheLatest;
            }
            if (checker.Result == VersionCheckResult.Cancelled)
            {
                return AppResources.VersionCheckingIsCancelled;
            }
            // Any result other than Succeed or Cancelled is shown as a timeout.
            return AppResources.VersionCheckingIsTimeout;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_runCheck)
            {
                // A check still running from start-up is cancelled by Start; its result then
                // arrives here as Cancelled.
                _previousOnResult = _app.VersionChecker.OnResult;
                // The handler is swapped in before Start, so a result that comes straight away is
                // not missed.
                _app.VersionChecker.OnResult = this.OnVersionCheckResult;
                _app.VersionChecker.Start(false);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // If the checker had no handler before, none is put back, and later results still
            // reach OnVersionCheckResult; the IsDisposed test there covers that case.
            if (_previousOnResult != null)
            {
                _app.VersionChecker.OnResult = _previousOnResult;
            }
            base.OnFormClosed(e);
        }

        private void OnVersionCheckResult(MachiningVersionChecker checker)
        {
            // A result can arrive after the dialog has closed.
            if (this.IsDisposed)
            {
                return;
            }
            m_lblInfo.Text = ResultText(checker);
            m_btnUpdate.Visible = checker.HasNewVersion;
        }

        private void m_btnUpdate_Click(object sender, EventArgs e)
        {
            RAApp.OpenURL(MachiningVersionChecker.kDownloadUrl);
            this.Close();
        }

        private void InitializeComponent()
        {
            this.m_lblInfo = new System.Windows.Forms.Label();
            this.m_chkDontShow = new System.Windows.Forms.CheckBox();
            this.m_btnUpdate = new System.Windows.Forms.Button();
            this.m_btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lblInfo
            // 
            this.m_lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblInfo.Location = new System.Drawing.Point(12, 12);
            this.m_lblInfo.Name = "m_lblInfo";
            this.m_lblInfo.Size = new System.Drawing.Size(340, 50);
            this.m_lblInfo.TabIndex = 0;
            // 
            // m_chkDontShow
            // 
            this.m_chkDontShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_chkDontShow.AutoSize = true;
            this.m_chkDontShow.Location = new System.Drawing.Point(12, 70);
            this.m_chkDontShow.Name = "m_chkDontShow";
            this.m_chkDontShow.TabIndex = 1;
            this.m_chkDontShow.UseVisualStyleBackColor = true;
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnUpdate.Location = new System.Drawing.Point(196, 96);
            this.m_btnUpdate.Name = "m_btnUpdate";
            this.m_btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.m_btnUpdate.TabIndex = 2;
            this.m_btnUpdate.UseVisualStyleBackColor = true;
            this.m_btnUpdate.Click += new System.EventHandler(this.m_btnUpdate_Click);
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnClose.Location = new System.Drawing.Point(277, 96);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.TabIndex = 3;
            this.m_btnClose.UseVisualStyleBackColor = true;
            // 
            // FmCheckForUpdates
            // 
            this.AcceptButton = this.m_btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 131);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_btnUpdate);
            this.Controls.Add(this.m_chkDontShow);
            this.Controls.Add(this.m_lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmCheckForUpdates";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
