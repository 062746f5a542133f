using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a time definition from its JSON.
/// </summary>
internal static class InstanceHolder1626
{
    public static CIMTimeDataDefinition exhk(string json, JsonDeserializationSettings settings) => CIMObject.FromJson(json, settings) as CIMTimeDataDefinition;
}
