// Stand-in for the GIS host's SDK: how grid notations (MGRS, USNG, UTM) name their zones.
namespace ArcGIS.Core.Geometry {
	public enum ToGeoCoordinateMode {
		Default
	}
}
