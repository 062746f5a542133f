// Stand-in for the GIS host's SDK: the kinds of enterprise database a connection can reach (the ones the parts name).
namespace ArcGIS.Core.Data {
	public enum EnterpriseDatabaseType { Oracle, PostgreSQL, SQLServer, SAPHANA, DB2, Snowflake, SQLite }
}
