// Stand-in for the GIS host's SDK: a data connection to a query layer's SQL query (held, not run).
namespace ArcGIS.Core.CIM {
	public class CIMSqlQueryDataConnection : CIMDataConnection {
		public WorkspaceFactory WorkspaceFactory { get; set; }
		public string WorkspaceConnectionString { get; set; }
		public esriDatasetType DatasetType { get; set; }
		public string Dataset { get; set; }
	}
}
