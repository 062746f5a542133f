using Licensing;
using ObriNo.Licensing.Desktop.Manager;

namespace SoldeVik.TelroDor.Internal
{
    internal static class LicenseChecker
    {
        // Licensed when the machine's licence store holds a valid licence; without one it refuses (no test or
        // setting passes it).
        public static bool IsLicensed(ILicenseService store, string product, bool silent) =>
            LicenseManipulator.GetLicenseState() == LicenseState.eStatusValid;
    }
}
