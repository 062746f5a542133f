// Stand-in for the GIS host's SDK: a text graphic: its location, text, symbol and which of its points sits at the location (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMTextGraphic : CIMGraphic {
		public ArcGIS.Core.Geometry.Geometry Shape { get; set; }
		public string Text { get; set; }
		public CIMSymbolReference Symbol { get; set; }
		public Anchor Placement { get; set; }
	}
}
