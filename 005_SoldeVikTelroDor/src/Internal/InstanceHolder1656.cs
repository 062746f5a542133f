using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The time unit of a feature layer's refresh rate.
/// </summary>
internal static class InstanceHolder1656
{
    public static esriTimeUnits exhq(CIMFeatureLayer definition) => definition.RefreshRateUnit;
}
