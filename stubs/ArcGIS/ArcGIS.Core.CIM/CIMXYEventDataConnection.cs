// Stand-in for the GIS host's SDK: a data connection to points made from a table's x/y fields (held, not opened).
namespace ArcGIS.Core.CIM {
	public class CIMXYEventDataConnection : CIMDataConnection {
		public CIMDataConnection SourceData { get; set; }
	}
}
