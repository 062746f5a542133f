// Stand-in for the GIS host's SDK: a representation renderer definition: its representations and simple symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRepresentationRenderer : CIMRenderer {
		public CIMObject[] Representations { get; set; }
		public CIMSymbol Simple { get; set; }
	}
}
