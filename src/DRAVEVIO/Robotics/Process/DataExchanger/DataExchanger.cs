/*
 * Packs machining process data into a .mpstn zip and sends it to a robot controller through a
 * signal handshake, or unpacks such a file back into the application. SaveProcessFile writes glb
 * models and then split JSON streams into the zip. SyncProcessFile saves that zip to the temp
 * folder, connects, resets the five handshake signals, subscribes to accept and decline, uploads a
 * config.json header and raises the sync signal. The controller's answer then runs AccepSycn or
 * DeclineSycn, which upload or delete the temp file, and CancelSyncProcessFile ends the exchange
 * from this side. Each of these paths ends in UnSubscribeIOSignals, which raises Result and
 * disposes the controller.
 */
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.FileSystemDomain;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    /// <summary>
    /// Mapping between ProcessEntity and the application is left to subclasses through the two
    /// virtual methods, whose base versions do nothing.
    /// </summary>
    public class DataExchanger
    {

        /// <summary>
        /// Set by SyncProcessFile and used by every signal and controller file call until
        /// UnSubscribeIOSignals disposes it, so the handshake methods need a prior connect.
        /// </summary>
        private Controller _controller;


        /// <summary>
        /// Digital signals that must exist on the controller; if any one of them fails in
        /// ResetIOSIgnals, the sync is refused.
        /// </summary>
        private const string _syncSignal = "HMISYNC";
        private const string _acceptSignal = "HMISYNCACCEPT";
        private const string _declineSignal = "HMISYNCDECLINE";
        private const string _completeSignal = "HMISYNCCOMPLETE";
        private const string _cancelSignal = "HMISYNCCANCEL";

        /// <summary>
        /// The same fixed names are used for the local temp copy and inside the controller's sync
        /// folder, so the controller finds the package and the header under known names.
        /// </summary>
        private const string _processFileName = "process.mpstn";
        private const string _configFileName = "config.json";
        private const string _syncFolder = "sync";

        private string _tempFolder = Path.GetTempPath();

        /// <summary>
        /// 以 ProcessEntity（Mapper） 格式实体 从当前项目读取得程序数据
        /// </summary>
        /// <returns></returns>
        public virtual ProcessEntity MapProcess2Context()
        {
            // The base class gives no entity; subclasses such as MPPDataExchanger supply the real
            // extraction.
            return null;
        }

        /// <summary>
        /// 将 ProcessEntity （Mapper）格式实体 转换为cam/mpp的应用对象
        /// </summary>
        /// <param name="entity"></param>
        public virtual void MapContext2Process(ProcessEntity entity)
        {

        }

        /// <summary>
        /// Only the extension is checked; the first entry whose name contains ".json" is read as
        /// the process, with the parts it names put back in their places.
        /// </summary>
        public void LoadProcessFile(string filePath)
        {
            // The check is an exact, case-sensitive match on ".mpstn", and any other name gets the
            // exception below.
            if (CheckFileExtension(filePath))
            {
                string jsonString = ZipHelper.GetJsonfronZip(filePath);
                var res = SerializeHelper.JsonDeserializeintoMachProcess(jsonString);

                // On the base class this call does nothing, so only a subclass applies the loaded
                // entity.
                this.MapContext2Process(res);
            }
            else
            {
                throw new Exception("Not support the file format. Please select a Machining Process File(.mpstn)");
            }
        }


        public long SaveProcessFile(string filePath, ProcessEntity ProcessEntity)
        {
            FileInfo fileInfo = new FileInfo(filePath);

            //创建包含glb文件的压缩包
            var glbfilePathLists = GltfConvert.GltfConvertFunc(fileInfo.Directory.FullName, ProcessEntity.Data.Layout.ModelData);
            // The zip is created with the glb files first, and the JSON streams are then appended
            // one by one to the same file.
            ZipHelper.CreateZipFile(filePath, glbfilePathLists, true);

            //将程序的所有信息分割序列化，然后写入压缩包
            var exportStreams = EnhanceHelper.SplitProcess(ProcessEntity);
            foreach (var exportStream in exportStreams)
            {
                ZipHelper.AddStreamtoZipFile(filePath, exportStream);
            }

            // The caller puts this size into the sync header as FileSize.
            return fileInfo.Length;
        }


        public async Task<bool> SyncProcessFile(string systemId, ProcessEntity ProcessEntity)
        {
            string destPath = Path.Combine(_tempFolder, _processFileName);

            long fileSize = SaveProcessFile(destPath, ProcessEntity);

            // systemId must parse as a Guid, and a malformed string throws FormatException before
            // any connection is made.
            var guid = new System.Guid(systemId);

            _controller = Controller.Connect(guid, ConnectionType.Standalone);

            // On false, no handler is attached, no header is sent and the sync signal stays low.
            if (ResetIOSIgnals())
            {
                // Handlers are attached before the sync signal goes up, so an immediate accept or
                // decline is not missed.
                SubscribeIOSignals();

                var syncHeader = new SyncHeader(ProcessEntity.Data);
                syncHeader.FileSize = fileSize;
                // The header is uploaded before the sync signal, so it is already on the
                // controller when the request appears.
                SendHeaderFile(syncHeader);

                SetIOSignal(_syncSignal);

                // True only means the request was posted; the outcome arrives later through the
                // signal handlers and Result.
                return true;
            }
            return false;
        }

        public void CancelSyncProcessFile()
        {
            // Needs the connection made by SyncProcessFile, and the cancel signal is left set for
            // the controller to see.
            SetIOSignal(_cancelSignal);
            UnSubscribeIOSignals();
        }

        /// <summary>
        /// Raised with null args on accept, decline and cancel alike, so it tells subscribers the
        /// exchange is over but not how it ended.
        /// </summary>
        public event EventHandler<EventArgs> Result;

        private void SubscribeIOSignals()
        {
            var DosomeSignal = _controller.IOSystem;
            DosomeSignal.GetSignal(_acceptSignal).Changed += AccepSycn;
            DosomeSignal.GetSignal(_declineSignal).Changed += DeclineSycn;
        }

        private void UnSubscribeIOSignals()
        {
            var DosomeSignal = _controller.IOSystem;
            DosomeSignal.GetSignal(_acceptSignal).Changed -= AccepSycn;
            DosomeSignal.GetSignal(_declineSignal).Changed -= DeclineSycn;
            // Result fires before Dispose, so its handlers run while the controller is still
            // connected.
            Result?.Invoke(this, null);
            _controller.Dispose();
        }

        private void DeclineSycn(object sender, SignalChangedEventArgs e)
        {
            // Only a change to a nonzero value counts; the Reset below raises Changed again with
            // 0, and that call does nothing here.
            if (e.NewSignalState.Value > 0)
            {
                string sourcePath = Path.Combine(_tempFolder, _processFileName);
                if (File.Exists(sourcePath))
                { File.Delete(sourcePath); }

                ReSetIOSignal(_declineSignal);
                UnSubscribeIOSignals();
            }


        }

        private void AccepSycn(object sender, SignalChangedEventArgs e)
        {
            if (e.NewSignalState.Value > 0)
            {
                var fileSystem = _controller.FileSystem;
                if (!fileSystem.DirectoryExists(_syncFolder))
                {
                    fileSystem.CreateDirectory(_syncFolder);
                }

                string sourcePath = Path.Combine(_tempFolder, _processFileName);
                string destinationFile = Path.Combine(_syncFolder, _processFileName);
                // The upload overwrites any earlier package, and the local temp copy is deleted
                // only after it.
                fileSystem.PutFile(sourcePath, destinationFile, true);

                File.Delete(sourcePath);

                // Accept is cleared and complete is raised so the controller sees the transfer has
                // finished.
                ReSetIOSignal(_acceptSignal);
                SetIOSignal(_completeSignal);

                UnSubscribeIOSignals();

            }
        }

        private void SetIOSignal(string signalName)
        {
            ((DigitalSignal)_controller.IOSystem.GetSignal(signalName)).Set();
        }

        private void ReSetIOSignal(string signalName)
        {
            ((DigitalSignal)_controller.IOSystem.GetSignal(signalName)).Reset();
        }

        private void SendHeaderFile(SyncHeader syncHeader)
        {
            string filePath = Path.Combine(_tempFolder, _configFileName);
            string jsonString = JsonConvert.SerializeObject(syncHeader);
            byte[] data = Encoding.UTF8.GetBytes(jsonString);
            // FileMode.Create truncates an existing temp config, and the using block closes the
            // file before it is uploaded.
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                fs.Write(data, 0, data.Length);
            }

            var fileSystem = _controller.FileSystem;
            if (!fileSystem.DirectoryExists(_syncFolder))
            {
                fileSystem.CreateDirectory(_syncFolder);
            }

            string destFile = Path.Combine(_syncFolder, _configFileName);
            fileSystem.PutFile(filePath, destFile, true);
            File.Delete(filePath);
        }



        private bool ResetIOSIgnals()
        {
            try
            {
                ((DigitalSignal)_controller.IOSystem.GetSignal(_syncSignal)).Reset();
                ((DigitalSignal)_controller.IOSystem.GetSignal(_acceptSignal)).Reset();
                ((DigitalSignal)_controller.IOSystem.GetSignal(_declineSignal)).Reset();
                ((DigitalSignal)_controller.IOSystem.GetSignal(_completeSignal)).Reset();
                ((DigitalSignal)_controller.IOSystem.GetSignal(_cancelSignal)).Reset();
                return true;
            }
            catch (Exception)
            {
                // Any exception lands here, for example a missing signal or one that is not a
                // DigitalSignal.
                DRAVEVIO.Robotics.RobotStudio.Logger.AddMessage("The selected controller is missing some signals. Sync failed! Try to reinstall shopfloor for this controller", LogMessageSeverity.Error);
                return false;
            }
        }

        public bool CheckFileExtension(string filename)
        {
            FileInfo fileInfo = new FileInfo(filename);

            // Extension includes the dot, so "job.MPSTN" and "job.mpstn.bak" both give false.
            if (fileInfo.Extension == ".mpstn")
            {
                return true;
            }

            return false;
        }
    }
}
