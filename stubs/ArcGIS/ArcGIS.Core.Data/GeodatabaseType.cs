// Stand-in for the GIS host's SDK: the kinds of geodatabase.
namespace ArcGIS.Core.Data {
	public enum GeodatabaseType { LocalDatabase, FileSystem, RemoteDatabase, Service, Memory }
}
