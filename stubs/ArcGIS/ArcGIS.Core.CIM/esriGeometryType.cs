// Stand-in for the GIS host's SDK: the shape type of a feature class in the cartographic definitions.
namespace ArcGIS.Core.CIM {
	public enum esriGeometryType {
		esriGeometryNull = 0,
		esriGeometryPoint = 1,
		esriGeometryMultipoint = 2,
		esriGeometryPolyline = 3,
		esriGeometryPolygon = 4,
		esriGeometryEnvelope = 5,
		esriGeometryMultiPatch = 9
	}
}
