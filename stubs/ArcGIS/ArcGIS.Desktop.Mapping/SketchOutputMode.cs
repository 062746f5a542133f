// Stand-in for the GIS host's SDK: whether a sketch is handed back in map or screen coordinates.
namespace ArcGIS.Desktop.Mapping {
	public enum SketchOutputMode {
		Map = 0,
		Screen = 1
	}
}
