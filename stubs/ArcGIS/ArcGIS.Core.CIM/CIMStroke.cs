// Stand-in for the GIS host's SDK: a stroke of a symbol: width, caps, joins and 3D line style (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMStroke : CIMSymbolLayer {
		public double Width { get; set; }
		public LineCapStyle CapStyle { get; set; }
		public LineJoinStyle JoinStyle { get; set; }
		public Simple3DLineStyle LineStyle3D { get; set; }
		public double MiterLimit { get; set; }
		public bool CloseCaps3D { get; set; }
	}
}
