using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The time definition of a feature table.
/// </summary>
internal static class TimeDefinitionParser
{
    public static CIMTimeDataDefinition eewu(CIMFeatureTable table) => table?.TimeDataDefinition;
}
