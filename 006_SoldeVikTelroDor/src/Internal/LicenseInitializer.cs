using Licensing;

namespace SoldeVik.TelroDor.Internal
{
    internal static class LicenseInitializer
    {
        // Opens the licence store: reads how many licences it holds.
        public static int Initialize(ILicenseService service) => service.GetCount();
    }
}
