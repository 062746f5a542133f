// Stand-in for the GIS host's SDK: a text symbol: its font, height, the polygon symbols its glyphs and halo are filled with and the
// halo's size and the text's alignment (held, not drawn); its colour is its glyphs' symbol's.
namespace ArcGIS.Core.CIM {
	public class CIMTextSymbol : CIMSymbol {
		public double Height { get; set; }
		public string FontFamilyName { get; set; }
		public CIMPolygonSymbol Symbol { get; set; }
		public CIMPolygonSymbol HaloSymbol { get; set; }
		public double HaloSize { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public VerticalAlignment VerticalAlignment { get; set; }

		public override CIMColor GetColor() => Symbol?.GetColor();

		public override void SetColor(CIMColor color) => Symbol?.SetColor(color);
	}
}
