namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a KML feature's name.
/// </summary>
internal static class InstanceHolder4122
{
    public static void eemc(KmlFeature feature, string name) => feature.Name = name;
}
