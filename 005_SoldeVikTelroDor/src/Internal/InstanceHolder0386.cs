using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A text symbol read from its JSON.
/// </summary>
internal static class InstanceHolder0386
{
    public static CIMTextSymbol ewxv(string json, JsonDeserializationSettings settings) => (CIMTextSymbol)CIMObject.FromJson(json, settings);
}
