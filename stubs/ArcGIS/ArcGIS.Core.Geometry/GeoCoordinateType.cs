// Stand-in for the GIS host's SDK: the notations a point's coordinates can be written in.
namespace ArcGIS.Core.Geometry {
	public enum GeoCoordinateType {
		DD,
		DDM,
		DMS,
		GARS,
		GeoRef,
		MGRS,
		USNG,
		UTM
	}
}
