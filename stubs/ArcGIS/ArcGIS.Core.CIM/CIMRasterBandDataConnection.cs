// Stand-in for the GIS host's SDK: a data connection to a band of a raster dataset (held, not opened).
namespace ArcGIS.Core.CIM {
	public class CIMRasterBandDataConnection : CIMDataConnection {
		public WorkspaceFactory WorkspaceFactory { get; set; }
		public string WorkspaceConnectionString { get; set; }
		public esriDatasetType DatasetType { get; set; }
		public string Dataset { get; set; }
		public string RasterBandName { get; set; }
	}
}
