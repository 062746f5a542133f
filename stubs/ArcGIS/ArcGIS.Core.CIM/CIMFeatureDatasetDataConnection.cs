// Stand-in for the GIS host's SDK: a data connection to a dataset in a feature dataset of a workspace (held, not opened).
namespace ArcGIS.Core.CIM {
	public class CIMFeatureDatasetDataConnection : CIMDataConnection {
		public string WorkspaceConnectionString { get; set; }

		public string FeatureDataset { get; set; }

		public string Dataset { get; set; }

		public esriDatasetType DatasetType { get; set; }

		public WorkspaceFactory WorkspaceFactory { get; set; }
	}
}
