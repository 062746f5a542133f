// Stand-in for the GIS host's SDK: the kind of workspace a data connection opens.
namespace ArcGIS.Core.CIM {
	public enum WorkspaceFactory {
		FileGDB = 0,
		SDE = 1,
		Shapefile = 2,
		Access = 3,
		Raster = 4,
		Custom = 31
	}
}
