using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A cartographic definition written as JSON with the given settings.
/// </summary>
internal static class SingletonHolder349
{
    public static string eivq(CIMObject definition, JsonSerializationSettings settings) => definition.ToJson(settings);
}
