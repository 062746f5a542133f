using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// How often a feature layer is refreshed.
/// </summary>
internal static class InstanceHolder1646
{
    public static double exho(CIMFeatureLayer definition) => definition.RefreshRate;
}
