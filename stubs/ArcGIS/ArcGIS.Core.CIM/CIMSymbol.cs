// Stand-in for the GIS host's SDK: the base of a symbol definition (held, not drawn); a reference to it is made on request.
namespace ArcGIS.Core.CIM {
	public abstract class CIMSymbol : CIMObject {
		public CIMSymbolReference MakeSymbolReference() => new CIMSymbolReference { Symbol = this };
	}
}
