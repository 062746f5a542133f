// Stand-in for the GIS host's SDK: the kinds of file a folder datastore holds.
namespace ArcGIS.Core.Data {
	public enum FileSystemDatastoreType { Shapefile, Raster, Delimited }
}
