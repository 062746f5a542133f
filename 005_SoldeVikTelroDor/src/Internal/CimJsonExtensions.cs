/*
 * Converts CIM objects to and from JSON through the ArcGIS CIM serializer, writing compact output
 * with no pretty-printing and casting each parsed object to the requested CIM type.
 */
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

internal static class CimJsonExtensions
{
    public static T Deserialize<T>(string json) where T : CIMObject
    {
        var deserializationSettings = new JsonDeserializationSettings();
        return (T)(object)CIMObject.FromJson(json, deserializationSettings);
    }

    public static string Serialize(this CIMObject value)
    {
        var serializationSettings = new JsonSerializationSettings();
        serializationSettings.PrettyPrint = false;
        return value.ToJson(serializationSettings);
    }
}
