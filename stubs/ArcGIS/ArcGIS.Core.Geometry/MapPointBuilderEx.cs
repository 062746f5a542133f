// Stand-in for the GIS host's SDK: builds points from the coordinates it is given.
namespace ArcGIS.Core.Geometry {
	public static class MapPointBuilderEx {
		public static MapPoint CreateMapPoint(double x, double y, double z, SpatialReference spatialReference = null) =>
			new MapPoint(x, y, z, true, spatialReference);
	}
}
