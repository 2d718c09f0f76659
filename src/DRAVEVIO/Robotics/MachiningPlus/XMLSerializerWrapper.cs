using System;
using Aga.Controls.Tree;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Wrapper class for library import/export, CAMObject import/export
    /// It uses XMLSerializer and has its own file type selection window
    /// </summary>
    class XMLSerializerWrapper
    {
        /// <summary>
        /// Export a NPTLibrary to a user selected file
        /// </summary>
        /// <param name="lib"></param>
        /// <returns></returns>
        public static int ExportNonProcessLibrary(NPTLibrary lib)
        {
            //check target
            if (lib == null)
            {
                // A null library is reported as failure (1) without showing a dialog; callers get
                // 0 only on success or cancel.
                return 1;
            }
            try
            {
                string fileName = string.Empty;
                //select file
                System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
                fileDialog.RestoreDirectory = true;
                fileDialog.Filter = "All XML files (*.xml)|*.xml";
                // Cancelling the dialog leaves nothing exported and still returns 0, so callers
                // cannot tell cancel from success by the return code.
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    fileName = fileDialog.FileName;
                    lib.ExportLibrary(fileName);
                }
            }
            catch
            {
                // log information
                RobotStudio.Logger.AddMessage("Export Failed");
                // Any exception from the dialog or from ExportLibrary is reduced to the return
                // code 1; the exception detail is not logged here.
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Retrieve a NPTLibrary from a user selected file
        /// </summary>
        /// <param name="lib"></param>
        /// <returns></returns>
        public static int RetrieveNonProcessLibrary(out NPTLibrary lib)
        {
            // Set before the try so the out parameter is assigned on every path; it stays null on
            // cancel and on failure.
            lib = null;

            try
            {
                string fileName = string.Empty;
                //select file
                System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
                fileDialog.RestoreDirectory = true;
                fileDialog.Filter = "All XML files (*.xml)|*.xml";

                // On cancel lib stays null and the method returns 0, so callers must check lib for
                // null as well as the return code.
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    fileName = fileDialog.FileName;
                    lib = XMLSerializer<NPTLibrary>.Load(fileName);
                }

            }
            catch
            {
                RobotStudio.Logger.AddMessage("Retrieve Failed");
                return 1;//error
            }

            return 0;//success
        }

        /// <summary>
        /// Export Operation/Group to a user selected file
        /// </summary>
        /// <param name="obj">The Operation/Group</param>
        /// <returns></returns>
        public static int ExportCAMObject(CAMObject obj, string defDir)
        {
            // check target
            if (obj == null)
            {
                // Same convention as the library export: 1 means failure, 0 means success or
                // cancel.
                return 1;
            }

            try
            {
                string fileName = string.Empty;
                // select file
                System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
                // An empty or null defDir keeps the dialog's own starting folder.
                if (defDir != null && defDir.Length > 0)
                {
                    fileDialog.InitialDirectory = defDir;
                }
                fileDialog.RestoreDirectory = true;
                fileDialog.Filter = "All XML files (*.xml)|*.xml";
         
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    fileName = fileDialog.FileName;
                    obj.ExportXML(fileName);
                }
            }
            catch(Exception e)
            {
                // log information
                RALogger.Error("Export Failed: {0}",e.Message);
                return 1;
            }

            return 0; // success
        }

        /// <summary>
        /// Retrieve Operation/Group from a user specified file
        /// </summary>
        /// <param name="obj">The Operation/Group</param>
        /// <returns></returns>
        public static int RetrieveCAMObject(out CAMObject obj, out string path)
        {
            // Both out values start as null so that a cancel returns 0 with obj and path still
            // null.
            obj = null;
            path = null;

            try
            {
                string fileName = string.Empty;
                //select file
                System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
                fileDialog.RestoreDirectory = true;
                fileDialog.Filter = "All XML files (*.xml)|*.xml";

                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    fileName = fileDialog.FileName;
                    // path is set before loading, so if Load throws, the method returns 1 while
                    // path still holds the chosen file.
                    path = fileName;
                    obj = XMLSerializer<CAMObject>.Load(fileName);
                }

            }
            catch(Exception e)
            {
                RobotStudio.Logger.AddMessage("Retrieve Failed: "+ e.Message);
                return 1;//error
            }

            return 0;//success
        }
    }
}
