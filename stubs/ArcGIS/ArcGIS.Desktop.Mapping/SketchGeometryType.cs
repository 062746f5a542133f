// Stand-in for the GIS host's SDK: the shape a map tool sketches.
namespace ArcGIS.Desktop.Mapping {
	public enum SketchGeometryType {
		Point = 0,
		Line = 1,
		Polygon = 2,
		Rectangle = 3,
		Circle = 4,
		Ellipse = 5,
		Lasso = 6,
		Multipoint = 7
	}
}
