using ObriNo.Licensing;
using ObriNo.Licensing.Core;

namespace Licensing
{
    /// <summary>
    /// Holds one shared, writable ILicenseService2 reference, which stays null until some code
    /// assigns it.
    /// </summary>
    internal static class LicenseHolder
    {
        public static ILicenseService2 Service = null;
    }
}
