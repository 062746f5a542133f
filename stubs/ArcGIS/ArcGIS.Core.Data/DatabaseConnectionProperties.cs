// Stand-in for the GIS host's SDK: the properties of a connection to an enterprise database: the kind of database, as given (no database is reached here).
namespace ArcGIS.Core.Data {
	public class DatabaseConnectionProperties : Connector {
		public DatabaseConnectionProperties(EnterpriseDatabaseType dbms) {
			DBMS = dbms;
		}

		public EnterpriseDatabaseType DBMS { get; }
	}
}
