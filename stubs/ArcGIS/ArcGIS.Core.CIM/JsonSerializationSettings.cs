// Stand-in for the GIS host's SDK: how a cartographic definition is written as JSON.
namespace ArcGIS.Core.CIM {
	public class JsonSerializationSettings {
		public bool PrettyPrint { get; set; }
	}
}
