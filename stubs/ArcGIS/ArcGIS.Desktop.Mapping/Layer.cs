// Stand-in for the GIS host's SDK: a layer of a map.
namespace ArcGIS.Desktop.Mapping {
	public class Layer : MapMember {
	}
}
