// Stand-in for the GIS host's SDK: the definition of a standalone table: its data connection (held).
namespace ArcGIS.Core.CIM {
	public class CIMStandaloneTable : CIMDefinition {
		public CIMDataConnection DataConnection { get; set; }
	}
}
