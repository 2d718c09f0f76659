/*
 * Static helpers for checking folder access and cleaning file names.
 */
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    public class FileHelper
    {
        public static bool HasWriteAccessToFolder(string folderPath)
        {
            try
            {
                // Only UnauthorizedAccessException is caught and shown in a message box; other
                // exceptions, such as a missing folder, reach the caller.
                Directory.GetAccessControl(folderPath);
                return true;
            }
            catch (System.UnauthorizedAccessException exception)
            {
                MessageBox.Show(exception.Message);
                return false;
            }
        }

        public static string ReplaceInvalidChars(string filename)
        {
            // Each invalid character splits the name and the pieces are joined again with "_", so
            // "a:b?c" becomes "a_b_c".
            return string.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
        }

        public static string ReplaceBlankChars(string filename)
        {
            return filename.Replace(" ", "");
        }
    }
}
