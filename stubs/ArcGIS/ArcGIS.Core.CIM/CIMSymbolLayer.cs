// Stand-in for the GIS host's SDK: a layer of a symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMSymbolLayer : CIMObject {
		public bool ColorLocked { get; set; }
		public bool Overprint { get; set; }
		public string Name { get; set; }
		public bool Enable { get; set; } = true;
	}
}
