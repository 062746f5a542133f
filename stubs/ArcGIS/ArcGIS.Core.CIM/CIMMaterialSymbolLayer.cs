// Stand-in for the GIS host's SDK: a material symbol layer of a mesh symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMMaterialSymbolLayer : CIMSymbolLayer {
		public CIMColor Color { get; set; }
	}
}
