// Stand-in for the GIS host's SDK: options for reading a geometry from JSON.
namespace ArcGIS.Core.Geometry {
	public enum JsonImportFlags { JsonImportDefaults = 0, jsonImportDefaults = 0 }
}
