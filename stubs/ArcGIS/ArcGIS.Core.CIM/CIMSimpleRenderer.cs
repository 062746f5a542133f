// Stand-in for the GIS host's SDK: a renderer drawing every feature with one symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMSimpleRenderer : CIMRenderer {
		public CIMSymbolReference Symbol { get; set; }
		public CIMVisualVariable[] VisualVariables { get; set; }
	}
}
