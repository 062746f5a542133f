// Stand-in for the GIS host's SDK: a stroke of a symbol: colour and width (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMStroke : CIMSymbolLayer {
		public double Width { get; set; }
	}
}
