using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Maplex label placement properties read from their JSON.
/// </summary>
internal static class InstanceHolder0366
{
    public static CIMMaplexLabelPlacementProperties ewxr(string json, JsonDeserializationSettings settings) => (CIMMaplexLabelPlacementProperties)CIMObject.FromJson(json, settings);
}
