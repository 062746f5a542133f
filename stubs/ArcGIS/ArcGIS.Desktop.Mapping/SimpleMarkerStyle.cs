// Stand-in for the GIS host's SDK: the shapes of a simple marker symbol.
namespace ArcGIS.Desktop.Mapping {
	public enum SimpleMarkerStyle {
		Circle = 0,
		Square = 1,
		Cross = 2,
		X = 3,
		Diamond = 4,
		Triangle = 5,
		Pushpin = 6,
		Star = 7,
		RoundedSquare = 8,
		RoundedTriangle = 9,
		Rod = 10,
		Rectangle = 11,
		RoundedRectangle = 12,
		Hexagon = 13,
		StretchedHexagon = 14,
		RaceTrack = 15,
		HalfCircle = 16,
		Cloud = 17
	}
}
