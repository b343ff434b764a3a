// Stand-in for the licence activation, which cannot be had here. It always refuses:
// no licence is valid and none is installed, so IsLegalSoftware answers -1.
using System;

namespace OBDAFEN.ActivationControls
{
    public static class vmLicenseVerification
    {
        public static bool IsValid { get { return false; } }

        public static object License { get { return null; } }
    }
}

namespace OBDAFEN.QLicense
{
    public class LicenseEntity
    {
        public DateTime CreateDateTime { get; }
    }
}
