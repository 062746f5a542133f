using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the time definition of a feature table.
/// </summary>
internal static class InstanceHolder1636
{
    public static void exhm(CIMFeatureTable table, CIMTimeDataDefinition definition) => table.TimeDataDefinition = definition;
}
