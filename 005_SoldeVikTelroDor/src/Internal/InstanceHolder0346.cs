using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Standard label placement properties read from their JSON.
/// </summary>
internal static class InstanceHolder0346
{
    public static CIMStandardLabelPlacementProperties ewxn(string json, JsonDeserializationSettings settings) => (CIMStandardLabelPlacementProperties)CIMObject.FromJson(json, settings);
}
