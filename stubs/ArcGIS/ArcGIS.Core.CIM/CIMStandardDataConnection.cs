// Stand-in for the GIS host's SDK: a data connection by workspace connection string, workspace factory and dataset name.
namespace ArcGIS.Core.CIM {
	public class CIMStandardDataConnection : CIMDataConnection {
		public string WorkspaceConnectionString { get; set; }

		public WorkspaceFactory WorkspaceFactory { get; set; }

		public string Dataset { get; set; }

		public esriDatasetType DatasetType { get; set; }
	}
}
