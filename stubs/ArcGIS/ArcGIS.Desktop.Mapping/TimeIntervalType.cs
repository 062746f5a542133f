// Stand-in for the GIS host's SDK: how a layer's time steps are set (members as the parts name them).
namespace ArcGIS.Desktop.Mapping {
	public enum TimeIntervalType { None = 0 }
}
