// Stand-in for the host's licence service (DRAVEVIO.Robotics.RobotStudio.LicenseValidator).
// It always refuses: no feature is licensed, there is no licence information, and no setting
// changes that.
using System;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public struct LicenseInformation
    {
        public DateTime ExpirationDate { get; private set; }
        public bool IsTrial { get; private set; }
        public bool IsValid { get; private set; }
    }

    public static class LicenseValidator
    {
        public static bool IsValidLicenseAvailable(string feature)
        {
            return false;
        }

        public static bool GetLicenseInformation(string feature, out LicenseInformation info)
        {
            info = default(LicenseInformation);
            return false;
        }

        public static void ReleaseLicense(string feature)
        {
        }
    }
}
