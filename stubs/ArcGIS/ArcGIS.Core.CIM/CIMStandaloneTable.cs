// Stand-in for the GIS host's SDK: the definition of a standalone table: its data connection and relates (held).
namespace ArcGIS.Core.CIM {
	public class CIMStandaloneTable : CIMDefinition {
		public CIMDataConnection DataConnection { get; set; }
		public CIMRelateInfoBase[] Relates { get; set; }
	}
}
