using SoldeVik.TelroDor;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2025
{
    public static LicenseManager cnvj() => LicenseManager.Instance;
}
