// Stand-in for the GIS host's SDK: the properties of a connection to an enterprise database (no database is reached here).
namespace ArcGIS.Core.Data {
	public class DatabaseConnectionProperties : Connector {
	}
}
