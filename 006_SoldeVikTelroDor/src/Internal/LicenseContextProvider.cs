using Licensing;
using ObriNo.Licensing.Desktop.Manager;

namespace SoldeVik.TelroDor.Internal
{
    internal static class LicenseContextProvider
    {
        // The licence service of this machine (the licence manager's store of installed licences).
        public static ILicenseService GetContext() => LicenseManipulator.Service;
    }
}
