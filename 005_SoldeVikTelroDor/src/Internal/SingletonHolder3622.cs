using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a cartographic definition from its JSON.
/// </summary>
internal static class SingletonHolder3622
{
    public static CIMObject elus(string json, JsonDeserializationSettings settings) => CIMObject.FromJson(json, settings);
}
