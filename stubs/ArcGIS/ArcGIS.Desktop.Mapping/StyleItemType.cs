// Stand-in for the GIS host's SDK: the kinds of style items the parts name.
namespace ArcGIS.Desktop.Mapping {
	public enum StyleItemType {
		PointSymbol
	}
}
