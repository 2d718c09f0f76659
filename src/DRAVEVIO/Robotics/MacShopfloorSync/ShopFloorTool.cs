using System;
using System.IO;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.DataExchanger;

namespace DRAVEVIO.Robotics.MacShopfloorSync
{
    /// <summary>
    ///  Shop floor tool
    /// </summary>
    public class ShopFloorTool
    {
        /// <summary>
        /// Can sync flag
        /// </summary>
        private static bool canSync = true;

        /// <summary>
        /// Gets a value indicating whether if sync
        /// </summary>
        public static bool CanSync
        {
            get
            {
                // False from a started sync until its result event fires or the sync is cancelled.
                return canSync;
            }
        }

        /// <summary>
        /// SyncStatusChanged Event
        /// </summary>
        public static event EventHandler<EventArgs> SyncStatusChanged;

        /// <summary>
        /// Data exchanger
        /// </summary>
        private static DataExchanger syncDataExchanger;

        /// <summary>
        /// Handle sync process file event
        /// </summary>
        /// <param name="exchangerType">The exchange type</param>
        public static void Click_SyncProcessFile(ExchangerType exchangerType)
        {
            // Kept in a static field so Click_CancelSyncProcessFile can reach the running
            // exchanger.
            syncDataExchanger = new DataExchangerFactory().CreateDataExchanger(exchangerType);

            // Get data from process file
            var context = syncDataExchanger.MapProcess2Context();
            if (context is null)
            {
                return;
            }

            UCFilter ft = new UCFilter(context.Data);
            // The filter dialog comes first, then the controller choice; cancelling either sends
            // nothing.
            if (ft.ShowDialog() == DialogResult.OK)
            {
                string systemId;
                if (SelectController(out systemId))
                {
                    // Replaces the full process data with the filtered selection only after a
                    // controller is chosen.
                    context.Data = ft.GetSelectedData();
                    if (syncDataExchanger.SyncProcessFile(systemId, context).Result)
                    {
                        // The result handler is attached only when the sync has started, and
                        // cancel detaches it.
                        syncDataExchanger.Result += SyncResultHander;
                        canSync = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handle cancel sync process file event
        /// </summary>
        public static void Click_CancelSyncProcessFile()
        {
            // Nothing to cancel before the first sync has been started.
            if (syncDataExchanger is null)
            {
                return;
            }

            syncDataExchanger.CancelSyncProcessFile();
            syncDataExchanger.Result -= SyncResultHander;
            canSync = true;
        }

        /// <summary>
        /// Handle save process file event
        /// </summary>
        /// <param name="exchangerType">The exchange type</param>
        public static void Click_SaveProcessFile(ExchangerType exchangerType)
        {
            DataExchanger dataExchnager = new DataExchangerFactory().CreateDataExchanger(exchangerType);

            // Get data from process file
            var context = dataExchnager.MapProcess2Context();
            if (context is null)
            {
                return;
            }

            UCFilter ft = new UCFilter(context.Data);
            ft.Text = Resources.SaveAs;
            if (ft.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Save as
            SaveFileDialog dialog = new SaveFileDialog();

            // Set the saving parameters
            dialog.DefaultExt = "mpstn";
            dialog.Filter = "(*.mpstn)|*.mpstn";
            dialog.FilterIndex = 2;
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string filePath = dialog.FileName;
                context.Data = ft.GetSelectedData();
                // The file name without extension becomes the process name. Example: "Part1.mpstn"
                // gives "Part1".
                context.DisplayName = Path.GetFileNameWithoutExtension(filePath);
                dataExchnager.SaveProcessFile(filePath, context);

                // Shown once SaveProcessFile returns; its outcome is not checked here.
                MessageBox.Show(string.Format(Resources.SaveSuccessful, filePath));
            }
        }

        /// <summary>
        /// Handle load process file event
        /// </summary>
        /// <param name="exchangerType">The exchange type</param>
        public static void Click_LoadProcessFile(ExchangerType exchangerType)
        {
            // Open a file
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // Set the loading parameters
                openFileDialog.Filter = "(*.mpstn)|*.mpstn";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // read file path
                    string filePath = openFileDialog.FileName;
                    DataExchanger dataExchnager = new DataExchangerFactory().CreateDataExchanger(exchangerType);
                    // Loads the whole file; no filter dialog is shown on load.
                    dataExchnager.LoadProcessFile(filePath);

                    MessageBox.Show(string.Format(Resources.LoadSuccessful, filePath));
                }
            }
        }

        /// <summary>
        /// Sync result handler
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event data</param>
        private static void SyncResultHander(object sender, EventArgs e)
        {
            canSync = true;
            // Raised with null sender and null event data; handlers must not rely on either.
            SyncStatusChanged?.Invoke(null, null);
        }

        /// <summary>
        /// Select controller
        /// </summary>
        /// <param name="systemId">The target system id</param>
        /// <returns>Result</returns>
        private static bool SelectController(out string systemId)
        {
            // Stays empty when the dialog is cancelled; callers go by the return value.
            systemId = string.Empty;

            // Show the select controller form
            UCSelectController selectController = new UCSelectController();
            selectController.InitialControllerList();
            if (selectController.ShowDialog() == DialogResult.OK)
            {
                systemId = selectController.SelectedSystemId;
                return true;
            }

            return false;
        }
    }
}
