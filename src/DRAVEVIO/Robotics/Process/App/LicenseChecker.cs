/*
 * Asks the platform license validator about the machining feature and reports results to the
 * platform logger. Validity is queried on every call, but static flags limit the found/not-found
 * message and the release message to one appearance each per process. Every method catches
 * exceptions and answers false or does nothing instead of throwing.
 */
namespace DRAVEVIO.Robotics.Process.App
{
    public class LicenseChecker
    {
        /// <summary>
        /// Returns whether the feature license is available. Only the first call logs a message:
        /// the expiration date when valid, otherwise a not-found note. An exception thrown after
        /// result is assigned is logged, and the result already obtained is returned.
        /// </summary>
        public static bool IsValidLicense()
        {
            bool result = false;
            try
            {
                result = DRAVEVIO.Robotics.RobotStudio.LicenseValidator.IsValidLicenseAvailable("Machining_PowerPac");
                if (!LicenseChecker._LicenseInfoDisplayed)
                {
                    if (result)
                    {
                        DRAVEVIO.Robotics.RobotStudio.LicenseInformation info = default(DRAVEVIO.Robotics.RobotStudio.LicenseInformation);
                        DRAVEVIO.Robotics.RobotStudio.LicenseValidator.GetLicenseInformation("Machining_PowerPac", out info);
                        LicenseChecker._ExpirationDate = info.ExpirationDate.ToShortDateString();
                        DRAVEVIO.Robotics.RobotStudio.Logger.AddMessage(new DRAVEVIO.Robotics.RobotStudio.LogMessage("Found license: Machining_PowerPac License valid until: " + LicenseChecker._ExpirationDate, "License", DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information));
                    }
                    else
                    {
                        DRAVEVIO.Robotics.RobotStudio.Logger.AddMessage(new DRAVEVIO.Robotics.RobotStudio.LogMessage("Not Found license: Machining_PowerPac", "License", DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information));
                    }
                    // Set after either branch. As a result, a license that becomes valid after a
                    // first not-found check is never logged.
                    LicenseChecker._LicenseInfoDisplayed = true;
                }
            }
            catch (System.Exception ex)
            {
                DRAVEVIO.Robotics.RobotStudio.Logger.AddMessage(new DRAVEVIO.Robotics.RobotStudio.LogMessage(ex.Message, "License", DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information));
            }
            return result;
        }

        /// <summary>
        /// True only when license information is found and it is both a trial and valid. A missing
        /// license or an exception gives false.
        /// </summary>
        public static bool IsTrial()
        {
            DRAVEVIO.Robotics.RobotStudio.LicenseInformation info = default(DRAVEVIO.Robotics.RobotStudio.LicenseInformation);
            try
            {
                if (DRAVEVIO.Robotics.RobotStudio.LicenseValidator.GetLicenseInformation("Machining_PowerPac", out info))
                {
                    return info.IsTrial && info.IsValid;
                }
            }
            catch (System.Exception ex)
            {
                RALogger.Debug("IsTrail: {0}", new object[]
                {
                    ex.Message
                });
            }
            return false;
        }

        /// <summary>
        /// Requires the machining license first. Only then is the separate internal feature read
        /// and its validity returned. The internal feature is released afterwards whether or not it
        /// was read.
        /// </summary>
        public static bool HasInternalLicense()
        {
            bool result = false;
            DRAVEVIO.Robotics.RobotStudio.LicenseInformation info = default(DRAVEVIO.Robotics.RobotStudio.LicenseInformation);
            try
            {
                result = DRAVEVIO.Robotics.RobotStudio.LicenseValidator.IsValidLicenseAvailable("Machining_PowerPac");
                if (result)
                {
                    DRAVEVIO.Robotics.RobotStudio.LicenseValidator.GetLicenseInformation("Internal", out info);
                    result = info.IsValid;
                }
                DRAVEVIO.Robotics.RobotStudio.LicenseValidator.ReleaseLicense("Internal");
            }
            catch (System.Exception ex)
            {
                RALogger.Debug(ex.Message, new object[0]);
            }
            return result;
        }

        /// <summary>
        /// Releases the feature and clears the cached expiration date. The release message is
        /// logged only on the first call per process.
        /// </summary>
        public static void ReleaseLicense()
        {
            try
            {
                DRAVEVIO.Robotics.RobotStudio.LicenseValidator.ReleaseLicense("Machining_PowerPac");
                LicenseChecker._ExpirationDate = string.Empty;
                if (!LicenseChecker._LicenseReleaseDisplayed)
                {
                    DRAVEVIO.Robotics.RobotStudio.Logger.AddMessage(new DRAVEVIO.Robotics.RobotStudio.LogMessage("LicenseRelease: Machining_PowerPac", "License", DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information));
                    LicenseChecker._LicenseReleaseDisplayed = true;
                }
            }
            catch (System.Exception ex)
            {
                DRAVEVIO.Robotics.RobotStudio.Logger.AddMessage(new DRAVEVIO.Robotics.RobotStudio.LogMessage(ex.Message, "License", DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information));
            }
        }

        /// <summary>
        /// Set once by IsValidLicense after its first log message. No shown code resets it.
        /// </summary>
        private static bool _LicenseInfoDisplayed = false;

        private static bool _LicenseReleaseDisplayed = false;

        /// <summary>
        /// Expiration date as short-date text. It is filled when IsValidLicense first finds a valid
        /// license and cleared by ReleaseLicense.
        /// </summary>
        private static string _ExpirationDate = string.Empty;

        private const string kFeatureMachining = "Machining_PowerPac";

        private const string kFeatureInternal = "Internal";
    }
}
