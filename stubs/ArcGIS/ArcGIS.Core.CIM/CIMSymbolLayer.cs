// Stand-in for the GIS host's SDK: a layer of a symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMSymbolLayer : CIMObject {
		public bool Enable { get; set; } = true;
	}
}
