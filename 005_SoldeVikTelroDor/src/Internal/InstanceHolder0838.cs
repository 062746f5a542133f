using License = ObriNo.Licensing.Core.License;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0838
{
    public static License crpu(LicenseManager manager) => manager.License;
}
