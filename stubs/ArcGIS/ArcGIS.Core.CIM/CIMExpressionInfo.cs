// Stand-in for the GIS host's SDK: an expression with its title and name (held).
namespace ArcGIS.Core.CIM {
	public class CIMExpressionInfo : CIMObject {
		public string Expression { get; set; }
		public string Title { get; set; }
		public string Name { get; set; }
	}
}
