// Stand-in for the GIS host's SDK: options for writing a geometry as well-known binary.
namespace ArcGIS.Core.Geometry {
	public enum WkbExportFlags { WkbExportDefaults = 0 }
}
