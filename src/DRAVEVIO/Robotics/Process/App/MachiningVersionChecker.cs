/*
 * Runs one version check on a BackgroundWorker. DoWork fetches a download page over HTTP,
 * classifies the outcome into Result and reports progress once. ProgressChanged then parses the
 * version from the page, asks the owning RAApp whether it is newer, and invokes OnResult. After
 * reporting, DoWork may send further statistics requests whose responses are discarded. Start
 * while a check is running only cancels that check, and Stop cancels the worker and aborts every
 * in-flight RAHttpGet request.
 */
namespace DRAVEVIO.Robotics.Process.App
{
    public class MachiningVersionChecker
    {
        // Properties
        public System.Action<DRAVEVIO.Robotics.Process.App.MachiningVersionChecker> OnResult { get; set; }
        /// <summary>
        /// None right after Start, then Timeout, Cancelled or Succeed once DoWork has fetched the
        /// page.
        /// </summary>
        public DRAVEVIO.Robotics.Process.App.VersionCheckResult Result { get; set; }
        /// <summary>
        /// Becomes true only when RAApp.NewVersionReady finds the parsed page version strictly
        /// higher than the app's version.
        /// </summary>
        public bool HasNewVersion { get; set; }
        /// <summary>
        /// Empty after Start. It is null when the page did not contain the version pattern.
        /// </summary>
        public string Version { get; set; }

        // Methods
        public MachiningVersionChecker(DRAVEVIO.Robotics.Process.App.RAApp app)
        {
            _app = app;
        }

        /// <summary>
        /// True when the file named by kInternalTestFile sits next to the executing assembly. In
        /// that case Start turns statistics off.
        /// </summary>
        public bool IsInternalTest()
        {
            string folder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            return System.IO.File.Exists(System.IO.Path.Combine(folder, kInternalTestFile));
        }

        /// <summary>
        /// The statistics flag chooses which of two fixed addresses is fetched for the version
        /// page.
        /// </summary>
        private string GetVersionCheckUrl()
        {
            string url = null;
            if (_statisticFlag)
            {
                url = kAllUserUrl;
            }
            else
            {
                url = kNormalUrl;
            }
            return url;
        }

        /// <summary>
        /// Picks the statistic address by license kind. HasInternalLicense also releases the
        /// internal feature as a side effect.
        /// </summary>
        private string GetLicenseStatisticUrl()
        {
            string url = null;
            if (LicenseChecker.HasInternalLicense())
            {
                url = kInternalUseUrl;
            }
            else
            {
                url = kSubscriptionUrl;
            }
            return url;
        }

        /// <summary>
        /// Runs on a worker thread. The order of the checks matters: a reported timeout wins over
        /// cancellation, and a null page also counts as a timeout, so Succeed means some content
        /// was received.
        /// </summary>
        private void _bgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            bool isTimeout;
            _html = RAHttpGet.Get(GetVersionCheckUrl(), kTimeout, out isTimeout);
            if (isTimeout)
            {
                Result = VersionCheckResult.Timeout;
            }
            else if (worker.CancellationPending)
            {
                Result = VersionCheckResult.Cancelled;
            }
            else if (_html == null)
            {
                // The page could not be read (the request failed or timed out on this side).
                Result = VersionCheckResult.Timeout;
            }
            else
            {
                Result = VersionCheckResult.Succeed;
            }
            // Hands the result to _bgWorker_ProgressChanged before the statistics requests below,
            // so OnResult does not wait for them.
            worker.ReportProgress(10);

            // Statistics requests are sent only when enabled and not cancelled. Trial licenses
            // skip the license statistic, and every response is ignored.
            if (_statisticFlag && !worker.CancellationPending)
            {
                if (!LicenseChecker.IsTrial())
                {
                    RAHttpGet.Get(GetLicenseStatisticUrl(), kTimeout, out isTimeout);
                }
                if (!worker.CancellationPending)
                {
                    if (_app.Name == "CAMConverter")
                    {
                        RAHttpGet.Get(kCAMConverterUrl, kTimeout, out isTimeout);
                    }
                    // Compares a localized resource string with a fixed literal to decide whether
                    // to send one more request.
                    if (!worker.CancellationPending && Resources.Delete == "删除")
                    {
                        RAHttpGet.Get(kChineseUrl, kTimeout, out isTimeout);
                    }
                }
            }
        }

        /// <summary>
        /// Raised once per check, on the thread that started the worker when that thread has a
        /// synchronization context. Parsing errors are logged and swallowed, so OnResult still runs
        /// with whatever Result and Version hold.
        /// </summary>
        private void _bgWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {
                if (Result == VersionCheckResult.Succeed)
                {
                    if (string.IsNullOrEmpty(_html))
                    {
                        RALogger.Debug("html returns null", new object[0]);
                    }
                    else
                    {
                        // A null Version is treated by RAHelper.ParseVersion as
                        // Resources.CURRENT_VERSION_NUMBER when NewVersionReady compares it.
                        Version = RAApp.ParseVersion(_html);
                        if (_app.NewVersionReady(Version))
                        {
                            HasNewVersion = true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                RALogger.Debug(ex.ToString(), new object[0]);
            }
            RALogger.Debug("Version checking result: {0}, version: {1}", new object[]
            {
                Result,
                Version
            });
            if (OnResult != null)
            {
                OnResult(this);
            }
        }

        private void _bgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) { }

        /// <summary>
        /// False before the first Start and after a run has completed.
        /// </summary>
        public bool IsBusy()
        {
            return _bgWorker != null && _bgWorker.IsBusy;
        }

        /// <summary>
        /// The statistics flag is updated even when a check is running. In that case the worker is
        /// only asked to cancel and no new check begins, so another Start is needed afterwards.
        /// </summary>
        public void Start(bool statistic)
        {
            if (IsInternalTest())
            {
                _statisticFlag = false;
            }
            else
            {
                _statisticFlag = statistic;
            }

            if (IsBusy())
            {
                _bgWorker.CancelAsync();
                return;
            }

            RALogger.Debug("Version Checking start", new object[0]);
            // Resetting before each run keeps OnResult from seeing values left over from the
            // previous check.
            _html = string.Empty;
            Result = VersionCheckResult.None;
            HasNewVersion = false;
            Version = string.Empty;

            // Each run creates a fresh worker. The previous worker is replaced without unhooking
            // its handlers.
            _bgWorker = new System.ComponentModel.BackgroundWorker();
            _bgWorker.WorkerSupportsCancellation = true;
            _bgWorker.WorkerReportsProgress = true;
            _bgWorker.DoWork += _bgWorker_DoWork;
            _bgWorker.ProgressChanged += _bgWorker_ProgressChanged;
            _bgWorker.RunWorkerCompleted += _bgWorker_RunWorkerCompleted;
            _bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Precondition: Start has run, because _bgWorker is null before that. CancelAll also
        /// aborts requests made by any other RAHttpGet.Get caller.
        /// </summary>
        public void Stop()
        {
            RALogger.Debug("Version Checking stop", new object[0]);
            _bgWorker.CancelAsync();
            RAHttpGet.CancelAll();
        }

        private System.ComponentModel.BackgroundWorker _bgWorker;
        private DRAVEVIO.Robotics.Process.App.RAApp _app;
        private string _html;
        /// <summary>
        /// Marker file name that IsInternalTest looks for next to the assembly.
        /// </summary>
        public const string kInternalTestFile = "InternalTest.txt";
        private const string kNormalUrl = "http://www.vendor.example/products/robotics/robotstudio/downloads";
        private const string kAllUserUrl = "http://is.gd/mppall";
        private const string kInternalUseUrl = "http://is.gd/mppint";
        private const string kSubscriptionUrl = "http://is.gd/mppsub";
        private const string kCAMConverterUrl = "http://is.gd/mppcam";
        private const string kChineseUrl = "http://is.gd/mppchi";
        /// <summary>
        /// Per-request timeout in milliseconds (20 s), assigned to HttpWebRequest.Timeout by
        /// RAHttpGet.Get.
        /// </summary>
        private const int kTimeout = 20000;
        public const string kDownloadUrl = "http://www.vendor.example/products/robotics/robotstudio/downloads";
        private bool _statisticFlag;
    }
}
