// Stand-in for the GIS host's SDK: options for reading a geometry from well-known binary.
namespace ArcGIS.Core.Geometry {
	public enum WkbImportFlags { WkbImportDefaults = 0 }
}
