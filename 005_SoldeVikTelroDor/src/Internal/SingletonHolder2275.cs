namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether the licence enables a feature (the overlays' edit handling asks it).
/// </summary>
internal static class SingletonHolder2275
{
    public static bool cnxh(LicenseManager manager, string feature, bool silent) => manager.IsFeatureEnabled(feature, silent);
}
