// Stand-in for the GIS host's SDK: which side of a curve a point lies on.
namespace ArcGIS.Core.Geometry {
	public enum LeftOrRightSide { LeftSide, RightSide }
}
