// Stand-in for the GIS host's SDK: a label class definition (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMLabelClass : CIMObject {
		public string Name { get; set; }

		public string Expression { get; set; }

		public CIMSymbolReference TextSymbol { get; set; }
	}
}
