using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets how often a feature layer is refreshed.
/// </summary>
internal static class InstanceHolder1606
{
    public static void exhg(CIMFeatureLayer definition, double refreshRate) => definition.RefreshRate = refreshRate;
}
