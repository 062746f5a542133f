// Stand-in for the GIS host's SDK: the point of a graphic placed at its location.
namespace ArcGIS.Core.CIM {
	public enum Anchor { BottomLeftCorner, TopLeftCorner, TopRightCorner, BottomRightCorner, CenterPoint, LeftMidPoint, TopMidPoint, RightMidPoint, BottomMidPoint }
}
