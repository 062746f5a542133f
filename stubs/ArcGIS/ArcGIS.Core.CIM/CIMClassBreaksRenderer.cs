// Stand-in for the GIS host's SDK: a renderer by class breaks of a field, of a kind (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMClassBreaksRenderer : CIMClassBreaksRendererBase {
		public ClassBreakType ClassBreakType { get; set; }
		public CIMSymbolReference DefaultSymbol { get; set; }
		public CIMSymbolReference BackgroundSymbol { get; set; }
	}
}
