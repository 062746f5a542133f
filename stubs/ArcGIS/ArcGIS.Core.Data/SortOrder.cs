// Stand-in for the GIS host's SDK: the order rows are sorted in by a field.
namespace ArcGIS.Core.Data {
	public enum SortOrder { Ascending, Descending }
}
