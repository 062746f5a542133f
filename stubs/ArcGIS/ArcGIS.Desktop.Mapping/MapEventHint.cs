// Stand-in for the GIS host's SDK: which property of a map changed (members as the parts name them).
namespace ArcGIS.Desktop.Mapping {
	public enum MapEventHint { None = 0, SpatialReference = 1 }
}
