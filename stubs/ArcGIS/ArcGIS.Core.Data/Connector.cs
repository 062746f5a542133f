// Stand-in for the GIS host's SDK: what a datastore is connected with (a file geodatabase path, a connection file, a folder, ...).
namespace ArcGIS.Core.Data {
	public abstract class Connector {
	}
}
