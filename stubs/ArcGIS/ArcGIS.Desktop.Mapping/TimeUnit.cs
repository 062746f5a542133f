// Stand-in for the GIS host's SDK: the unit of a time delta (members as the parts name them).
namespace ArcGIS.Desktop.Mapping {
	public enum TimeUnit { Unknown = 0 }
}
