// Stand-in for the GIS host's SDK: a relate of a layer or table: the connection of the table it relates to (held).
namespace ArcGIS.Core.CIM {
	public class CIMRelateInfoBase : CIMObject {
		public CIMDataConnection TargetConnection { get; set; }
	}
}
