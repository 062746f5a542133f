// Stand-in for the GIS host's SDK: how a cartographic definition is read from JSON (no options are stood in).
namespace ArcGIS.Core.CIM {
	public class JsonDeserializationSettings {
	}
}
