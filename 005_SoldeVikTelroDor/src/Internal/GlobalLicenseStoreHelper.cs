using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Refuses to go on without a valid licence of the licence manager.
/// </summary>
internal static class GlobalLicenseStoreHelper
{
    public static void EnsureLicensed(object item)
    {
        if (!LicenseManager.IsLicensed())
            throw new UnauthorizedAccessException("No valid licence.");
    }
}
