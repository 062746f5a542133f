// Stand-in for the GIS host's SDK: a table of a map.
namespace ArcGIS.Desktop.Mapping {
	public class StandaloneTable : MapMember {
	}
}
