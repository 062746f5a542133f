// Stand-in for the GIS host's SDK: a relate of a layer or table to another table: its name, the related table's data connection, the key
// field of the layer or table (PrimaryKey) and of the related table (ForeignKey) (held).
namespace ArcGIS.Core.CIM {
	public class CIMRelateInfo : CIMRelateInfoBase {
		public string Name { get; set; }
		public CIMDataConnection DataConnection { get; set; }
		public string PrimaryKey { get; set; }
		public string ForeignKey { get; set; }
	}
}
