using Licensing;
using ObriNo.Licensing.Desktop.Manager;

namespace SoldeVik.TelroDor.Internal
{
    internal static class LicenseKeyProvider
    {
        // The store the licence key is checked against: the licence service of this machine.
        public static ILicenseService GetKey() => LicenseManipulator.Service;
    }
}
