/*
 * Converts between CIM objects and JSON text: parses into a requested CIM type and writes compact,
 * unindented JSON.
 */
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
	internal static class CimJson
	{
		public static T FromJson<T>(string mtsJson)
			where T : CIMObject
		{
			var settings = new JsonDeserializationSettings();
			// The explicit cast throws if the JSON describes another CIM type.
			return (T)CIMObject.FromJson(mtsJson, settings);
		}

		public static string ToJson(this CIMObject obj)
		{
			var serializationSettings = new JsonSerializationSettings
			{
				PrettyPrint = false,
			};

			return obj.ToJson(serializationSettings);
		}
	}
}
