// Stand-in for the GIS host's SDK: a reference to a symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMSymbolReference : CIMObject {
		public CIMSymbol Symbol { get; set; }
	}
}
