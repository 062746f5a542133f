// Stand-in for the GIS host's SDK: whether a map member's data source can be reached.
namespace ArcGIS.Desktop.Mapping {
	public enum ConnectionStatus {
		Connected = 0,
		Broken = 1
	}
}
