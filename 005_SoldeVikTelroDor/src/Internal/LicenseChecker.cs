using ArcGIS.Core.Licensing;

namespace SoldeVik.TelroDor.Internal;

internal static class LicenseChecker
{
    /// <summary>
    /// Returns true if the current ArcGIS Pro session is licensed as at least Standard.  
    /// </summary>
    /// <returns>true, if license is Standard or Advanced</returns>
    public static bool HasRequiredLicense()
    {
        var licenseLvl = LicenseInformation.Level;

        return licenseLvl ==
          LicenseLevels.Standard || licenseLvl == LicenseLevels.Advanced;
    }
}
