// Stand-in for the GIS host's SDK: the direction an arc turns.
namespace ArcGIS.Core.Geometry {
	public enum ArcOrientation { ArcClockwise, ArcCounterClockwise }
}
