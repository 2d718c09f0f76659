/*
 * Describes one add-in: its name, display name and running version, plus the version last recorded
 * on the station's active task under an attribute key derived from the name. The constructor reads
 * that recorded version and creates a MachiningVersionChecker, which calls back into
 * NewVersionReady. ParseVersion pulls a version number out of a download page, and NewVersionReady
 * compares versions numerically through RAHelper.ParseVersion.
 */
namespace DRAVEVIO.Robotics.Process.App
{
    public class RAApp
    {
        // Properties
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Version { get; set; }
        public string RecordVersion { get; set; }
        /// <summary>
        /// Fixed in the constructor from the name passed in. Later changes to Name do not update
        /// it, whereas AppVersionKey is recomputed on each access.
        /// </summary>
        public string AddinId => _addinId;
        public DRAVEVIO.Robotics.Process.App.MachiningVersionChecker VersionChecker { get; set; }

        // Methods
        public RAApp(string name, string displayName, string version)
        {
            Name = name;
            DisplayName = displayName;
            Version = version;
            _addinId = "__Addin__" + name;
            // Reads from the active station's task, so a station should be open at construction.
            // On failure, the error is logged and RecordVersion is an empty string.
            RecordVersion = ReadRecordVersion();
            // The checker keeps this instance to read Name and to call NewVersionReady.
            VersionChecker = new MachiningVersionChecker(this);
        }

        /// <summary>
        /// Attribute key for the recorded version. For example, Name "Foo" gives "__RA__Foo".
        /// </summary>
        private string AppVersionKey => "__RA__" + Name;

        private string ReadRecordVersion()
        {
            string recordVersion = "";
            try
            {
                object value = ObjAttributes.Read(DRAVEVIO.Robotics.RobotStudio.Stations.Station.ActiveStation.ActiveTask, AppVersionKey);
                if (value != null)
                {
                    recordVersion = System.Convert.ToString(value);
                }
            }
            catch (System.Exception ex)
            {
                RALogger.Error("ReadRecordVersion Failed: {0}", new object[]
                {
                    ex.Message
                });
            }
            return recordVersion;
        }

        /// <summary>
        /// Writes Version to the active task's attribute and updates RecordVersion only after the
        /// write succeeds. Failures are logged, not thrown.
        /// </summary>
        public void SaveVersion()
        {
            try
            {
                ObjAttributes.WriteString(DRAVEVIO.Robotics.RobotStudio.Stations.Station.ActiveStation.ActiveTask, AppVersionKey, Version);
                RecordVersion = Version;
            }
            catch (System.Exception ex)
            {
                RALogger.Error("SaveVersion Failed: {0}", new object[]
                {
                    ex.Message
                });
            }
        }

        /// <summary>
        /// Looks for "&gt;", the fixed download label, whitespace, a run of digits and dots, then
        /// "&lt;", and returns that run. For example, the label followed by " 6.08&lt;" yields
        /// "6.08". Returns null when nothing matches.
        /// </summary>
        public static string ParseVersion(string html)
        {
            string version = null;
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\>Download Machining PowerPac\s+(?<v>[\d\.]+)\<");
            System.Text.RegularExpressions.Match match = regex.Match(html);
            if (match.Success)
            {
                version = match.Groups["v"].ToString();
            }
            return version;
        }

        /// <summary>
        /// True only when the given version is strictly higher. With Version "6.8" and version
        /// "6.10", 6.0008 &lt; 6.0010 gives true, whereas an ordinal string comparison would put
        /// "6.10" first.
        /// </summary>
        public bool NewVersionReady(string version)
        {
            return RAHelper.ParseVersion(Version) < RAHelper.ParseVersion(version);
        }

        /// <summary>
        /// Passes the URL to the shell for its default handler. Exceptions are not caught here.
        /// </summary>
        public static void OpenURL(string url)
        {
            System.Diagnostics.Process.Start(url);
        }

        private string _addinId;
    }
}
