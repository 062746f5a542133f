// Stand-in for the GIS host's SDK: a text symbol: its font, height and the polygon symbols its glyphs and halo are filled with (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMTextSymbol : CIMSymbol {
		public double Height { get; set; }
		public string FontFamilyName { get; set; }
		public CIMPolygonSymbol Symbol { get; set; }
		public CIMPolygonSymbol HaloSymbol { get; set; }
	}
}
