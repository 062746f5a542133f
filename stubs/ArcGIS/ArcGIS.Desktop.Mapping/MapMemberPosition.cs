// Stand-in for the GIS host's SDK: where a new layer goes in its map.
namespace ArcGIS.Desktop.Mapping {
	public enum MapMemberPosition {
		AutoArrange,
		AddToTop,
		AddToBottom
	}
}
