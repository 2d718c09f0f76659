using System;
using System.Collections.Generic;
using System.IO;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.Calibration
{
    /// <summary>
    /// Writes the calibrations as RAPID data: one module a calibration, named after it, with its
    /// points as pos data and its work objects as wobjdata, in millimetres.
    /// </summary>
    public class CCCalibrationFormatter
    {
        private readonly CCCalibrationCollection _calibrationCollection;

        public CCCalibrationFormatter(CCCalibrationCollection calibrationCollection)
        {
            _calibrationCollection = calibrationCollection;
        }

        /// <summary>
        /// Returns true when every module was written; files lists the modules written, errMsg
        /// tells why the export stopped.
        /// </summary>
        public bool ToFiles(string folder, out List<string> files, out string errMsg)
        {
            // Files are added as they are written, so after a failure the list holds the modules
            // written before the one that failed.
            files = new List<string>();
            errMsg = string.Empty;
            try
            {
                // This does nothing when the folder already exists.
                Directory.CreateDirectory(folder);
                foreach (CCCalibration calibration in _calibrationCollection)
                {
                    // An existing file with this name is overwritten.
                    string file = Path.Combine(folder, calibration.Name + ".mod");
                    File.WriteAllLines(file, ToRapid(calibration));
                    files.Add(file);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Only the message is kept, and the export stops at the first failing module.
                errMsg = ex.Message;
                return false;
            }
        }

        private static List<string> ToRapid(CCCalibration calibration)
        {
            List<string> lines = new List<string>();
            lines.Add("MODULE " + calibration.Name);
            foreach (CCCalibPoint point in calibration.CalibPoints)
            {
                // Metres are scaled to millimetres, so 0.25 becomes 250. Every point is written
                // before any work object.
                lines.Add("\tPERS pos " + point.Name + " := " + ExportHelper.GetStringFromVector3(point.Position * 1000) + ";");
            }
            // A null work object list gives a module with points only.
            foreach (RsWorkObject wobj in calibration.WorkObjects ?? new List<RsWorkObject>())
            {
                WorkObjectInfo info = new WorkObjectInfo();
                info.Name = wobj.Name;
                info.RobotHold = wobj.RobotHold;
                info.UserFrameProgrammed = wobj.UserFrameProgrammed;
                info.MechanicalUnit = wobj.UserFrameMechanicalUnit ?? string.Empty;
                info.UserFramePos = wobj.UserFrame.Matrix.Translation * 1000;
                info.UserFrameRotate = wobj.UserFrame.Matrix.Quaternion;
                info.ObjectFramePos = wobj.ObjectFrame.Matrix.Translation * 1000;
                info.ObjectFrameRotate = wobj.ObjectFrame.Matrix.Quaternion;
                lines.Add("\t" + info + ";");
            }
            lines.Add("ENDMODULE");
            return lines;
        }
    }
}
