using License = ObriNo.Licensing.Core.License;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder148
{
    public static global::Licensing.ILicenseData cqha(License license) => license._License.Data;
}
