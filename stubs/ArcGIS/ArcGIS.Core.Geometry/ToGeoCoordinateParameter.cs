// Stand-in for the GIS host's SDK: how a point's coordinates are written: the notation, zone mode, digits, spaces and rounding (held).
namespace ArcGIS.Core.Geometry {
	public class ToGeoCoordinateParameter {
		public ToGeoCoordinateParameter(GeoCoordinateType geoCoordType, ToGeoCoordinateMode geoCoordMode = ToGeoCoordinateMode.Default, int numDigits = 8, bool rounding = true, bool addSpaces = true) {
			GeoCoordType = geoCoordType;
			GeoCoordMode = geoCoordMode;
			NumDigits = numDigits;
			Rounding = rounding;
			AddSpaces = addSpaces;
		}

		public GeoCoordinateType GeoCoordType { get; set; }
		public ToGeoCoordinateMode GeoCoordMode { get; set; }
		public int NumDigits { get; set; }
		public bool Rounding { get; set; }
		public bool AddSpaces { get; set; }
	}
}
