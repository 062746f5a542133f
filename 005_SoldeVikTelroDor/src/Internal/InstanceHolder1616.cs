using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the time unit of a feature layer's refresh rate.
/// </summary>
internal static class InstanceHolder1616
{
    public static void exhi(CIMFeatureLayer definition, esriTimeUnits unit) => definition.RefreshRateUnit = unit;
}
