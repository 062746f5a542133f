// Stand-in for the GIS host's SDK: the base of a symbol definition (held, not drawn); a reference to it is made on request. Its
// colour is read from and written to the symbol layers that carry it (see CIMMultiLayerSymbol and CIMTextSymbol); a symbol of
// another kind has none.
namespace ArcGIS.Core.CIM {
	public abstract class CIMSymbol : CIMObject {
		public CIMSymbolReference MakeSymbolReference() => new CIMSymbolReference { Symbol = this };

		public virtual CIMColor GetColor() => null;

		public virtual void SetColor(CIMColor color) {
		}
	}
}
