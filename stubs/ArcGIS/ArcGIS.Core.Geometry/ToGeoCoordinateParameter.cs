// Stand-in for the GIS host's SDK: how a point's coordinates are written: the notation (held); the zone mode, digits, rounding and
// spaces the callers give are not read (the stand-in writes no notation).
namespace ArcGIS.Core.Geometry {
	public class ToGeoCoordinateParameter {
		public ToGeoCoordinateParameter(GeoCoordinateType geoCoordType, ToGeoCoordinateMode geoCoordMode = ToGeoCoordinateMode.Default, int numDigits = 8, bool rounding = true, bool addSpaces = true) {
			GeoCoordType = geoCoordType;
		}

		public GeoCoordinateType GeoCoordType { get; }
	}
}
