// Stand-in for the GIS host's SDK: options for writing a geometry as JSON.
namespace ArcGIS.Core.Geometry {
	public enum JsonExportFlags { JsonExportDefaults = 0, jsonExportDefaults = 0 }
}
