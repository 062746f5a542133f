// Stand-in for the GIS host's SDK: the base of the host's cartographic definitions (held, not drawn); written as JSON (a "type"
// field naming the class, then its properties) or XML, and read back from such JSON or XML by CimSerializer.
namespace ArcGIS.Core.CIM {
	public abstract class CIMObject {
		public static CIMObject FromJson(string json, JsonDeserializationSettings settings) => CimSerializer.FromJson(json);
		public static CIMObject FromJson(string json) => CimSerializer.FromJson(json);
		public string ToJson(JsonSerializationSettings settings) => CimSerializer.ToJson(this, settings?.PrettyPrint ?? false);
		public string ToJson() => CimSerializer.ToJson(this, false);
		public string ToXml() => CimSerializer.ToXml(this);
		public static CIMObject FromXml(string xml) => CimSerializer.FromXml(xml);
	}
}
