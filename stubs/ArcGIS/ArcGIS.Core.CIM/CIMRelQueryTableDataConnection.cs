// Stand-in for the GIS host's SDK: a data connection to a join of two tables (held, not opened).
namespace ArcGIS.Core.CIM {
	public class CIMRelQueryTableDataConnection : CIMDataConnection {
		public CIMDataConnection SourceTable { get; set; }
		public CIMDataConnection DestinationTable { get; set; }
		public bool JoinForward { get; set; }
	}
}
