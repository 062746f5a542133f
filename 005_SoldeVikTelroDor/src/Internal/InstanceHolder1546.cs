using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a pop-up definition from its JSON.
/// </summary>
internal static class InstanceHolder1546
{
    public static CIMPopupInfo exgu(string json, JsonDeserializationSettings settings) => CIMObject.FromJson(json, settings) as CIMPopupInfo;
}
